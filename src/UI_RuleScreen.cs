/*
 * Shows the rules panel, starts the SoundManager audio if it is silent, and returns to the main
 * menu on a click.
 */
using UnityEngine;

public class UI_RuleScreen : MonoBehaviour {
	public GameObject MainMenu_Panel;
	
	void Start()
	{
		if(!GameObject.Find("SoundManager").GetComponent<AudioSource>().isPlaying)
		{
			GameObject.Find("SoundManager").GetComponent<AudioSource>().Play();
		}
		
	}
	
	void Update () {
		
		
		if(Input.GetMouseButtonDown(0))
		{
			this.gameObject.SetActive(false);
			MainMenu_Panel.SetActive (true);
		}
	}
}
