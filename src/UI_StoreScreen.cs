/*
 * Store panel whose home button plays the click sound and switches back to the main menu panel.
 */
using UnityEngine;

public class UI_StoreScreen : MonoBehaviour {
	public GameObject MainMenu_Panel;

	void Start () {
		
	}	
	void Update () {
		
	}

	void Home_btn_MainMenu()
	{
		UI_ButtonAudio.ButtonPressAudio.Play(); 
		this.gameObject.SetActive(false);
		MainMenu_Panel.SetActive (true);
	}
}
