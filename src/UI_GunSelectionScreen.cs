/*
 * Runs the gun selection panel, where each button's label text ("Locked", "Unlocked" or "Equip")
 * holds its unlock state. OnEnable builds the labels from PlayerPrefs and OnDisable writes them
 * back. A tap plays the shared click sound and then opens the locked dialog, loads the gun's
 * scene, or does nothing for Equip. The back button's target method is read from the Backbutton
 * preference each time the panel opens.
 */
using UnityEngine;

public class UI_GunSelectionScreen : MonoBehaviour
{
	public GameObject Challenge_Panel;
	public GameObject MainMenu_Panel;
	public GameObject Store_Panel;
	/// <summary>
	/// Indexes: 0 Magnum, 1 Colt, 2 Raging Bull, 3 Pink Lady, 4 Snubnosed.
	/// </summary>
	public GameObject[] GunSelection_btn;
	public GameObject[] gunsBackround;
	public GameObject PaidMedia_Panel;
	
	public GameObject Back_Btn;
	public GameObject dialogBox;
	public GameObject leveldialogBox;

	public GameObject ColtLabel;
	public GameObject RagingBullLabel;
	
	private void OnEnable()
	{
		dialogBox.SetActive(false);
		leveldialogBox.SetActive(false);
		
		// The back button calls whichever method name is stored, such as Back_btn_MainMenu or
		// Back_btn_ChallengeScreen.
		Back_Btn.GetComponent<UIButtonMessage>().functionName = PlayerPrefs.GetString("Backbutton");
		
		GunSelection_btn[2].GetComponent<UILabel>().text = BtnLabel_Getter(PlayerPrefs.GetInt("RagingBull_Purchase"));
		GunSelection_btn[1].GetComponent<UILabel>().text = BtnLabel_Getter(PlayerPrefs.GetInt("ColtSSA_Purchase"));
		GunSelection_btn[3].GetComponent<UILabel>().text = BtnLabel_Getter(PlayerPrefs.GetInt("Pinklady_Purchase"));
		GunSelection_btn[4].GetComponent<UILabel>().text = BtnLabel_Getter(PlayerPrefs.GetInt("Snubnosed_Purchase"));
		
		if(PlayerPrefs.GetInt("Magnum_Purchase") < 0)
		GunSelection_btn[0].GetComponent<UILabel>().text = BtnLabel_Getter(PlayerPrefs.GetInt("Magnum_Purchase"));
	}
	
	private void OnDisable()
	{
		
		PlayerPrefs.SetInt("RagingBull_Purchase", BtnLabel_Setter(GunSelection_btn[2].GetComponent<UILabel>().text));
		PlayerPrefs.SetInt("ColtSSA_Purchase", BtnLabel_Setter(GunSelection_btn[1].GetComponent<UILabel>().text));
		PlayerPrefs.SetInt("Magnum_Purchase", BtnLabel_Setter(GunSelection_btn[0].GetComponent<UILabel>().text));
		PlayerPrefs.SetInt("Pinklady_Purchase", BtnLabel_Setter(GunSelection_btn[3].GetComponent<UILabel>().text));
		PlayerPrefs.SetInt("Snubnosed_Purchase", BtnLabel_Setter(GunSelection_btn[4].GetComponent<UILabel>().text));
		
	}
	
	private void Back_btn_MainMenu()
	{
		UI_ButtonAudio.ButtonPressAudio.Play();
		this.gameObject.SetActive(false);
		PaidMedia_Panel.SetActive (true);
	}
	
	private void Back_btn_ChallengeScreen()
	{
		UI_ButtonAudio.ButtonPressAudio.Play();
		this.gameObject.SetActive(false);	
		Challenge_Panel.SetActive (true);
	}
	
	private void RagingBull_button()
	{
		UI_ButtonAudio.ButtonPressAudio.Play();
		ButtonState(GunSelection_btn[2].gameObject, "Gun_RagingBull");
	}	
		
	private void COLTSSA()
	{
		UI_ButtonAudio.ButtonPressAudio.Play();
		ButtonState(GunSelection_btn[1].gameObject, "Gun_Colt");
	}
	
	/// <summary>
	/// Magnum bypasses ButtonState, so it loads without checking its label.
	/// </summary>
	private void Magnum_button() 
	{
		UI_ButtonAudio.ButtonPressAudio.Play();
		LoadingDialog("Gun_Magnum");
	
	}
	
	private void Pinklady_button()
	{
		UI_ButtonAudio.ButtonPressAudio.Play();
		ButtonState(GunSelection_btn[3].gameObject, "Gun_PinkLady");
	
	}
	
	private void Snubnosed_button()
	{
		
		UI_ButtonAudio.ButtonPressAudio.Play();
		ButtonState(GunSelection_btn[4].gameObject, "Gun_Snubnosed");
	}
	
	/// <summary>
	/// The label text decides the action. Locked opens the dialog and hides the gun labels,
	/// Unlocked loads the scene, and any other text, such as Equip, does nothing.
	/// </summary>
	private void ButtonState(GameObject temp, string name)
	{
		if(temp.GetComponent<UILabel>().text == "Locked")
		{
			
			dialogBox.SetActive(true);
			ColtLabel.SetActive(false);
			RagingBullLabel.SetActive(false);
		}
		else if(temp.GetComponent<UILabel>().text == "Unlocked")
		LoadingDialog(name);
		
	}
	
	/// <summary>
	/// Any stored value other than 0 or 1, such as 2 or 3, reads as Equip.
	/// </summary>
	private string BtnLabel_Getter(int temp_Label)
	{
		if(temp_Label == 0 )
			return "Locked";
		else if(temp_Label == 1)
		return "Unlocked";
		else
		return "Equip";
	}
	
	/// <summary>
	/// Equip and any unexpected text are saved as 3, which the getter reads back as Equip, so a
	/// save-and-load round trip keeps the label.
	/// </summary>
	private int BtnLabel_Setter(string temp_Label)
	{
		if(temp_Label == "Locked")
			return 0;
		else if(temp_Label == "Unlocked")
		return 1;
		else
		return 3;
	}
	
	/// <summary>
	/// OK on the locked dialog leaves for the store and restores the gun labels that ButtonState
	/// hid.
	/// </summary>
	private void Dialog_GunSelection_OK()
	{
		UI_ButtonAudio.ButtonPressAudio.Play();
		this.gameObject.SetActive(false);
		Store_Panel.SetActive(true);
		ColtLabel.SetActive(true);
		RagingBullLabel.SetActive(true);
	}
	
	private void Dialog_GunSelection_Cancel()
	{
		UI_ButtonAudio.ButtonPressAudio.Play();
		dialogBox.SetActive(false);
		ColtLabel.SetActive(true);
		RagingBullLabel.SetActive(true);
	}
	
	/// <summary>
	/// Hides the gun labels and shows the loading dialog before the scene load is requested.
	/// </summary>
	private void LoadingDialog(string levelName)
	{
		ColtLabel.SetActive(false);
		RagingBullLabel.SetActive(false);
		leveldialogBox.SetActive(true);
		Application.LoadLevel(levelName);
	}
}
