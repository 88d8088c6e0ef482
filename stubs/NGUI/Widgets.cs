// Stand-in for NGUI (a paid Unity UI package that no registry serves): the widgets, the button
// message and the input field, with only what the game's scripts and the example call.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;

	public float alpha { get { return color.a; } set { color.a = value; } }
}

public class UILabel : UIWidget
{
	public string text = "";
}

public class UISprite : UIWidget
{
	public string spriteName = "";
}

// A click sends functionName to target, or to its own object when target is unset.
public class UIButtonMessage : MonoBehaviour
{
	public GameObject target;
	public string functionName;

	void OnClick()
	{
		if (!enabled || string.IsNullOrEmpty(functionName)) return;
		(target != null ? target : gameObject).SendMessage(functionName);
	}
}

// Typing sets the label's text, then sends functionName to eventReceiver.
public class UIInput : MonoBehaviour
{
	public UILabel label;
	public GameObject eventReceiver;
	public string functionName;

	public void Type(string typed)
	{
		label.text = typed;
		if (eventReceiver != null && !string.IsNullOrEmpty(functionName)) eventReceiver.SendMessage(functionName);
	}
}
