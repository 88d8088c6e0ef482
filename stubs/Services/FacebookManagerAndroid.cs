// Stand-in for the Facebook sign-in and posting plug-in: it reaches no service, it prints what it
// did. One listener is kept across scene loads.
using UnityEngine;

public class FacebookManagerAndroid : MonoBehaviour
{
	static FacebookManagerAndroid kept;

	void Awake()
	{
		if (kept != null && kept != this) { Destroy(gameObject); return; }
		kept = this;
		DontDestroyOnLoad(gameObject);
	}

	public void facebook_Btn()
	{
		Engine.Print("facebook: signed in");
	}

	public void PostToFacebook()
	{
		Engine.Print("facebook: posted \"" + PlayerPrefs.GetString("Challenge") + "\"");
	}
}
