using UnityEngine;

/// <summary>
/// Leads on from the challenge screen, storing in "Backbutton" the handler that gun selection's
/// Back button then sends.
/// </summary>
public class UI_ChallengeScreen : MonoBehaviour {
	public GameObject PaidMedia_Panel;
	public GameObject Gunselection_Panel;

	void PaidMedia_btn()
	{
		UI_ButtonAudio.ButtonPressAudio.Play();
		PlayerPrefs.SetString("Backbutton", "Back_btn_MainMenu");
		this.gameObject.SetActive(false);
		PaidMedia_Panel.SetActive(true);
	}

	void Gunselection_btn()
	{
		UI_ButtonAudio.ButtonPressAudio.Play();
		PlayerPrefs.SetString("Backbutton", "Back_btn_ChallengeScreen");
		this.gameObject.SetActive(false);
		Gunselection_Panel.SetActive(true);
	}
}
