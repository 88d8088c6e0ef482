// Stand-in for the Twitter sign-in and posting plug-in: it reaches no service, it prints what it
// did. One listener is kept across scene loads.
using UnityEngine;

public class TwitterManagerAndroid : MonoBehaviour
{
	static TwitterManagerAndroid kept;

	void Awake()
	{
		if (kept != null && kept != this) { Destroy(gameObject); return; }
		kept = this;
		DontDestroyOnLoad(gameObject);
	}

	public void Twitter_Btn()
	{
		Engine.Print("twitter: signed in");
	}

	public void PostToTwitter()
	{
		Engine.Print("twitter: posted \"" + PlayerPrefs.GetString("Challenge") + "\"");
	}
}
