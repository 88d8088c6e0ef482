/*
 * Shows a loading panel for 1.75 s and then switches to the rules panel, unless the InGameExist
 * flag shows a return from a game.
 */
using UnityEngine;

public class UI_LoadingScreen : MonoBehaviour
{
	public GameObject RuleScreen_Panel;
	public GameObject MainMenu_Panel;
	
	private void Awake()
	{
		// Clearing the flag makes the skip happen only once. Start is not called on an object
		// deactivated in Awake, so Load never runs on this path.
		if(PlayerPrefs.GetInt("InGameExist") == 1)
		{
			this.gameObject.SetActive(false);
			MainMenu_Panel.SetActive(true);	
			PlayerPrefs.SetInt("InGameExist", 0);
		}
	}
	
	private void Start()
	{
		if(PlayerPrefs.GetInt("InGameExist") == 0) //Dont delay if In Game already exists
			Invoke("Load", 1.75f);
	}
	
	private void Load()
	{
		this.gameObject.SetActive(false);
		RuleScreen_Panel.SetActive(true);
	}
	
}
