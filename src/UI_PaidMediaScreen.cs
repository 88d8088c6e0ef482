/*
 * Runs a sharing panel where each channel button plays a click sound and records its choice in
 * PlayerPrefs under SocialMediaChosen, and the field handlers copy label text into PlayerPrefs.
 * OnEnable clears the stored mail keys, finds the Facebook and Twitter listener objects by name
 * and resets the field labels. The static isChallengeImgLoaded flag, cleared on enable, is checked
 * every frame and, once true, swaps this panel for gun selection. Opening the mail dialog points
 * the shared Back button at Back_btn_DialogBox, which points it back to Back_btn_ChallengeScreen.
 */
using UnityEngine;


public class UI_PaidMediaScreen : MonoBehaviour {
	public GameObject Challenge_Panel;
	public GameObject youtubeBtn;
	public GameObject youtubeTextField;
	public GameObject mailDialogBox;
	public GameObject email_DialogBox;
	public GameObject email_DialogBoxMsg;
	public GameObject facebookManager;
	public GameObject twitterManager;


	public GameObject Back_btn;
	public GameObject Gunselection_Panel;
	public GameObject PaidMedia_panel;
	

	public GameObject facebookLabel;
	public GameObject mailLabel;
	public GameObject emailidField;
	public GameObject passwordField;
	public GameObject recipentField;
	public static bool isChallengeImgLoaded;

	public string _______________ = "_____";
	public string ___________ = "_____";





	void OnEnable()
	{
		// Deleting these keys means the field handlers must run again before the values exist in
		// PlayerPrefs.
		PlayerPrefs.DeleteKey ("Username");
		PlayerPrefs.DeleteKey ("Password");
		PlayerPrefs.DeleteKey ("SenderID");
		// Twitter_btn and Facebook_btn use these references, so a listener object missing from the
		// scene leaves them null.
		facebookManager = GameObject.Find("FacebookEventListener");
		twitterManager = GameObject.Find("TwitterEventListener");
		emailidField.GetComponent<UILabel>().text = "Enter User ID";
		passwordField.GetComponent<UILabel>().text = "Password";
		recipentField.GetComponent<UILabel>().text = "Enter Recipient ID";

		isChallengeImgLoaded = false;
	}
	void Update()
	{
		// Mail_btn hides both labels; showing them each frame while the dialog is inactive
		// restores them however it was closed.
		if (!mailDialogBox.activeSelf)
		{
			mailLabel.SetActive(true);
			facebookLabel.SetActive(true);
		}
		if(isChallengeImgLoaded)
		{
			Play_btn();
		}
		
	}
	void Play_btn()
	{
		Gunselection_Panel.SetActive (true);
		// Deactivating this object stops Update, so a true flag triggers the switch once per
		// enable.
		this.gameObject.SetActive (false);

	}
	void Twitter_btn()
	{
		UI_ButtonAudio.ButtonPressAudio.Play();
		twitterManager.SetActive(true);
		twitterManager.GetComponent<TwitterManagerAndroid>().Twitter_Btn();
		PlayerPrefs.SetString("SocialMediaChosen","Twitter");
		
	}
	void Facebook_btn()
	{
		UI_ButtonAudio.ButtonPressAudio.Play();
		facebookManager.GetComponent<FacebookManagerAndroid>().facebook_Btn();
		PlayerPrefs.SetString("SocialMediaChosen", "Facebook");
	
	}
	void Mail_btn()
	{
		UI_ButtonAudio.ButtonPressAudio.Play();
		mailDialogBox.SetActive(true);
		email_DialogBoxMsg.SetActive(false);
		email_DialogBox.SetActive(true);
		mailLabel.SetActive(false);
		facebookLabel.SetActive(false);
		youtubeTextField.transform.GetChild(0).gameObject.SetActive(false);
		// UIButtonMessage calls the method by this name, so the Back button now closes the dialog
		// instead of leaving the screen.
		Back_btn.GetComponent<UIButtonMessage>().functionName = "Back_btn_DialogBox";
		PlayerPrefs.SetString("SocialMediaChosen", "Mail");
	}


	void Youtube_btn()
	{
		UI_ButtonAudio.ButtonPressAudio.Play(); 
		// The sprite name is the toggle state: any name other than the on sprite counts as off, so
		// a press stores isYoutubeOn as 1.
		if(youtubeBtn.GetComponent<UISprite>().spriteName != "PaidMedia Screen_Youtube btn_on" )
		{
			youtubeBtn.GetComponent<UISprite>().spriteName = "PaidMedia Screen_Youtube btn_on";
			youtubeTextField.SetActive(true);
			PlayerPrefs.SetInt("isYoutubeOn", 1);
		}
		else
		{
			youtubeBtn.GetComponent<UISprite>().spriteName = "PaidMedia Screen_Youtube btn_off";
			youtubeTextField.SetActive(false);
			PlayerPrefs.SetInt("isYoutubeOn", 0);
		}
		PlayerPrefs.SetString("SocialMediaChosen", "Youtube");


	}
	void YoutubeTextField()
	{
		PlayerPrefs.SetString("Youtube_Link", youtubeTextField.transform.GetComponentInChildren<UILabel>().text);
	}
	void EmailidField()
	{
		PlayerPrefs.SetString("Username", emailidField.GetComponent<UILabel>().text);
	}
	void PasswordField()
	{
		PlayerPrefs.SetString("Password", passwordField.GetComponent<UILabel>().text);
	}
	void RecipentField()
	{
		// The recipient text is stored under SenderID, the key OnEnable deletes.
		PlayerPrefs.SetString("SenderID", recipentField.GetComponent<UILabel>().text);
	}

	void Back_btn_ChallengeScreen()
	{
		UI_ButtonAudio.ButtonPressAudio.Play(); 
		this.gameObject.SetActive (false);
		Challenge_Panel.SetActive (true);
	}
	void Back_btn_DialogBox()
	{
		UI_ButtonAudio.ButtonPressAudio.Play(); 
		mailDialogBox.SetActive(false);
		mailLabel.SetActive(true);
		facebookLabel.SetActive(true);
		youtubeTextField.transform.GetChild(0).gameObject.SetActive(true);
		Back_btn.GetComponent<UIButtonMessage>().functionName = "Back_btn_ChallengeScreen";
	
	}
	void Back_PaidMedia()
	{
		UI_ButtonAudio.ButtonPressAudio.Play(); 
		this.gameObject.SetActive (false);
		Challenge_Panel.SetActive (true);
	}
}
