/*
 * Drives the main menu: on start it seeds PlayerPrefs flags, and each button handler plays the
 * click sound, hides this menu and shows one panel. Quit opens a dialog whose label depends on
 * GameRated and on an AskToRate counter, which steps 1, 2, 3, 4, 0 on successive quits. Dialog_OK
 * and Dialog_Cancel read the same two prefs to choose between opening the rating page, hiding the
 * dialog, or setting quitting, which Update turns into Application.Quit.
 */
using UnityEngine;

public class UI_MainMenu:MonoBehaviour
{
	public GameObject Store_Panel;
	public GameObject Credit_Panel;
	public GameObject Challenge_Panel;
	
	public GameObject DialogBox;

	private bool quitting;

	void Start()
	{		
		// GetInt returns 0 for a missing key, so this block runs only until the flag has been
		// saved.
		if (PlayerPrefs.GetInt ("LaunchingFirstTime") == 0) {
			PlayerPrefs.SetInt ("LaunchingFirstTime", 1);
			PlayerPrefs.SetInt ("ShowTutorial",1);
			PlayerPrefs.SetInt ("ShowAd", 0);
			PlayerPrefs.SetInt ("AskToRate", 0);
			PlayerPrefs.SetInt("GameRated", 0);
		}
		
		// Unlike the block above, these two are reset on every start.
		PlayerPrefs.SetString ("SocialMediaChosen", "none");
		PlayerPrefs.SetInt ("isYoutubeOn", 0);
	}
	
	void Update()
	{
		// The quit happens on the next frame after a dialog handler sets the flag.
		if (quitting) {
			Application.Quit ();
		}
	}

	void Play()
	{
		UI_ButtonAudio.ButtonPressAudio.Play ();
		gameObject.SetActive (false);
		Challenge_Panel.SetActive (true);
	}
	
	void Store()
	{
		UI_ButtonAudio.ButtonPressAudio.Play ();
		gameObject.SetActive (false);
		Store_Panel.SetActive (true);
	}
	
	void Credit()
	{
		UI_ButtonAudio.ButtonPressAudio.Play ();
		gameObject.SetActive (false);
		Credit_Panel.SetActive (true);
	}
	
	void Quit()
	{
		if(PlayerPrefs.GetInt("GameRated") == 0)
		{
			if(PlayerPrefs.GetInt("AskToRate") == 0)
			{
				UI_ButtonAudio.ButtonPressAudio.Play ();
				DialogBox.gameObject.SetActive(true);
				// Child 0 of the dialog is expected to carry the UILabel.
				DialogBox.transform.GetChild(0).GetComponent<UILabel>().text = "Rate this Game?";
				DialogBox.transform.GetChild(0).transform.localScale = Vector3.one;
			}
			
			else
			{
				UI_ButtonAudio.ButtonPressAudio.Play ();
				DialogBox.gameObject.SetActive(true);
				DialogBox.transform.GetChild(0).GetComponent<UILabel>().text = "Quit?";
				DialogBox.transform.GetChild(0).transform.localScale = new Vector3(1.39f, 1.39f, 1);
			}
		}
		
		else
		{
			// Once rated, the label keeps whatever text it was last given.
			UI_ButtonAudio.ButtonPressAudio.Play ();
			DialogBox.gameObject.SetActive(true);
		}
		
		// The counter advances after the dialog is shown, so while the game is not rated, Dialog_OK
		// and Dialog_Cancel see 1 exactly when this quit showed the rate prompt (it was 0 on entry).
		PlayerPrefs.SetInt("AskToRate", PlayerPrefs.GetInt("AskToRate") + 1);
		// Example: the counter at 4 shows "Quit?", becomes 5 and is reset to 0, so the next quit
		// shows the rate prompt again.
		if(PlayerPrefs.GetInt("AskToRate") >= 5)
		{
			PlayerPrefs.SetInt("AskToRate", 0);
		}
	}
	
	void Dialog_Cancel()
	{
		if(PlayerPrefs.GetInt("AskToRate") == 1 && PlayerPrefs.GetInt("GameRated") == 0)
		{
			UI_ButtonAudio.ButtonPressAudio.Play ();
			quitting = true;
		}
		
		else
		{
			UI_ButtonAudio.ButtonPressAudio.Play ();
			DialogBox.gameObject.SetActive(false);
		}
	}
	
	void Dialog_OK()
	{
		// Accepting the rate prompt marks the game rated but leaves the app open.
		if(PlayerPrefs.GetInt("AskToRate") == 1 && PlayerPrefs.GetInt("GameRated") == 0)
		{
			UI_ButtonAudio.ButtonPressAudio.Play ();
			Application.OpenURL("https://play.google.com/store/apps/details?id=com.CALREZO.LifeRoulette");
			PlayerPrefs.SetInt("GameRated", 1);
		}
		
		else
		{
			UI_ButtonAudio.ButtonPressAudio.Play ();
			quitting = true;
		}
	}
}
