/*
 * Drives the in-game overlay for a gun scene by routing button taps to one of two controllers: a
 * ColtController in the Gun_Colt scene, or a GameManagerScript in any other scene. Start picks the
 * controller once and records the choice in isCurrentGunColt. Each handler reads the controller's
 * state, freeze flag and chamber result, then shows or hides widgets, plays the click sound and
 * schedules follow-ups with Invoke. The challenge typed at the start is stored in the controller
 * and in PlayerPrefs, shown on the game-over screen and reused when sharing. Pause, resume,
 * restart and the exit to the menu are handled here as well.
 */
using UnityEngine;

public class UI_Gameplay : MonoBehaviour 
{
	/// <summary>
	/// After Start only one of this field and ColtGunScriptComponent is non-null, so every use must
	/// sit behind an isCurrentGunColt check.
	/// </summary>
	private GameManagerScript GameManagerScriptComponent;
	private ColtController ColtGunScriptComponent; 
	
	private AudioSource ButtonPressSound;
	
	public GameObject GunFlash;
	/// <summary>
	/// One of these images is picked at random on each fatal shot; see ShowScreenCrack.
	/// </summary>
	public GameObject[] ScreenCrackImage;
	/// <summary>
	/// The camera position is scaled by the negated limits and then these offsets are added, giving
	/// the crack's local position.
	/// </summary>
	public float ScreenCrackOffsetX;
	public float ScreenCrackOffsetY;
	public float ScreenCrackLimitX;
	public float ScreenCrackLimitY;

	public GameObject PullTriggerButton;
	public GameObject ProceedButton;
	public GameObject PauseButton;	
	public GameObject CheckboxTick;
	
	public GameObject Panel_Pause;
		
	public GameObject InputBox;
	public GameObject InputText;

	public GameObject GameOverScreen;
	public GameObject LuckyText;
	public GameObject Blood;
	public GameObject Panel_SendingMail;

	public GameObject Tutorial_OpenCylinder;
	public GameObject Tutorial_LoadBullet;
	public GameObject Tutorial_CloseCylinder;
	public GameObject Tutorial_SpinCylinder;
	public GameObject Tutorial_MoveBarrel;

	public GameObject Tutorial_Colt_OpenCover;
	public GameObject Tutorial_Colt_LoadBullet;
	public GameObject Tutorial_Colt_CloseCover;
	private bool isCurrentGunColt = false;
	/// <summary>
	/// Set once the challenge is submitted. Until then the open hint stays hidden, even if hints
	/// are turned on while the input box is up.
	/// </summary>
	private bool proceededFromChallengeInput = false;

	public string _____ = "_____";
	public string ______ = "_____";
	
	void Start () 
	{
		// The scene name decides which controller drives this UI.
		if(Application.loadedLevelName == "Gun_Colt")
		{
			isCurrentGunColt = true;
		}
		
		if(isCurrentGunColt)
		{
			ColtGunScriptComponent =  GameObject.Find("GameManager").GetComponent(typeof(ColtController)) as ColtController;
			GameManagerScriptComponent = null;
		}
		else
		{
			GameManagerScriptComponent =  GameObject.Find("GameManager").GetComponent(typeof(GameManagerScript)) as GameManagerScript;
			ColtGunScriptComponent = null;
		}

		ButtonPressSound = GetComponent<AudioSource>();
		
		// The checkbox mirrors the stored setting. A missing key reads as 0, so the box starts
		// unticked.
		if(PlayerPrefs.GetInt("ShowTutorial") == 1)
		{
			CheckboxTick.SetActive(true);
		}
		else
		{
			CheckboxTick.SetActive(false);
		}
		
		// The box appears at 1.8 s and the proceed collider is enabled at 2.0 s, so a tap cannot
		// submit before the input box is visible.
		Invoke("ShowInputChallengeBox", 1.8f);
		
		ProceedButton.collider.enabled = false;
		Invoke("EnableProceedButtonCollider", 2.0f);
	}
	
	private void ShowInputChallengeBox()
	{
		InputBox.SetActive(true);
	}
	
	private void EnableProceedButtonCollider()
	{
		ProceedButton.collider.enabled = true;
	}
	
	/// <summary>
	/// In the input state, Proceed copies the label text into the controller, blanks the untouched
	/// placeholder and saves the result under Challenge. In the spin state it asks the controller
	/// to go on to shooting. Both paths fade the button out and hide it 0.5 s later.
	/// </summary>
	private void Proceed()
	{
		// Only the challenge input and spin states react. In any other state the tap
		// only plays the click sound.
		if(GetStateForProceed() == "InputChallenge")
		{
			if(isCurrentGunColt)
			{
				ColtGunScriptComponent.CameraControlScriptComponent.ProceedAfterWriting();
				ColtGunScriptComponent.ChallengeText = InputText.GetComponent<UILabel>().text;
				
				// The placeholder text means nothing was typed, so an empty challenge is stored
				// instead.
				if(ColtGunScriptComponent.ChallengeText == "Enter Challenge here")
				{
					ColtGunScriptComponent.ChallengeText = string.Empty;
				}
				
				PlayerPrefs.SetString("Challenge", ColtGunScriptComponent.ChallengeText);
				
				InputBox.SetActive(false);
				proceededFromChallengeInput = true;
				
				// Play(false) runs the alpha tween in reverse to fade the button, and
				// DisableProceedButton deactivates it once the 0.5 s fade has run.
				ProceedButton.GetComponent<TweenAlpha>().Play(false);
				Invoke("DisableProceedButton", 0.5f);
			}
			else
			{
				GameManagerScriptComponent.CameraAngleScript.ProceedAfterWriting();
				GameManagerScriptComponent.ChallengeText = InputText.GetComponent<UILabel>().text;
				
				if(GameManagerScriptComponent.ChallengeText == "Enter Challenge here")
				{
					GameManagerScriptComponent.ChallengeText = string.Empty;
				}
				
				PlayerPrefs.SetString("Challenge", GameManagerScriptComponent.ChallengeText);
				
				InputBox.SetActive(false);
				proceededFromChallengeInput = true;
			
				ProceedButton.GetComponent<TweenAlpha>().Play(false);
				Invoke("DisableProceedButton", 0.5f);
			}
		}
		else if(GetStateForProceed() == "SpinCylinder")
		{
			if(isCurrentGunColt)
			{
				// While controls are frozen (for example while paused), the tap only plays the
				// click sound.
				if(!ColtGunScriptComponent.FreezeControls)
				{
					ColtGunScriptComponent.ProceedToShoot();
					
					ProceedButton.GetComponent<TweenAlpha>().Play(false);
					Invoke("DisableProceedButton", 0.5f);
				}
			}
			else
			{
				if(!GameManagerScriptComponent.FreezeControls)
				{
					GameManagerScriptComponent.ProceedToShoot();
					
					ProceedButton.GetComponent<TweenAlpha>().Play(false);
					Invoke("DisableProceedButton", 0.5f);
				}
			}
		}
		
		ButtonPressSound.Play();
	}
	
	/// <summary>
	/// Maps the controller's numeric state to a Proceed action. Returns null for every state other
	/// than the first (challenge input) and the spin state.
	/// </summary>
	private string GetStateForProceed()
	{
		if(isCurrentGunColt)
		{
			if(ColtGunScriptComponent.CurrentState == (int)ColtController.State.OpeningCover)
			{
				return "InputChallenge";
			}
			else if(ColtGunScriptComponent.CurrentState == (int)ColtController.State.SpinningCylinder)
			{
				return "SpinCylinder";
			}
		}
		else
		{
			if(GameManagerScriptComponent.GunState == (int)GameManagerScript.state.ReadyToOpen)
			{
				return "InputChallenge";
			}
			else if(GameManagerScriptComponent.GunState == (int)GameManagerScript.state.ReadyToSpin)
			{
				return "SpinCylinder";
			}
		}
		
		return null;
	}
	
	/// <summary>
	/// Fires through the active controller: the Colt directly, other guns through their
	/// ChamberWhenFiring component. It then branches on nextChamberHasBullet as read right after
	/// the pull. A loaded chamber shows the flash, a crack and blood, vibrates the device, starts
	/// sharing and opens the game-over screen 2.5 s later. An empty chamber recolours the lucky
	/// text and plays its tween after 1 s.
	/// </summary>
	private void PullTrigger()
	{
		if(isCurrentGunColt)
		{
			if(!ColtGunScriptComponent.FreezeControls)
			{
				ColtGunScriptComponent.PullTrigger();
				if(ColtGunScriptComponent.nextChamberHasBullet)
				{
					GunFlash.GetComponent<TweenAlpha>().Play(true);
					ShowScreenCrack();
					Blood.SetActive(true);
					Handheld.Vibrate();
					
					ReadyToPostOnSocialMedia();
					
					Invoke("ShowGameOverScreen", 2.5f);
				}
				else
				{
					LuckyText.GetComponent<UILabel>().color = new Color32(137,57,49,255);
					Invoke("FadeLuckyText", 1.0f);
				}
				
				// The trigger button fades either way and is deactivated after 0.5 s.
				PullTriggerButton.GetComponent<TweenAlpha>().Play(false);
				Invoke("DisablePullTriggerButton", 0.5f);
			}
		}
		else
		{
			if(!GameManagerScriptComponent.FreezeControls)
			{
				GameManagerScriptComponent.ChamberWhenFiringScriptComponent.PullTrigger();
				if(GameManagerScriptComponent.ChamberWhenFiringScriptComponent.nextChamberHasBullet)
				{
					GunFlash.GetComponent<TweenAlpha>().Play(true);
					ShowScreenCrack();
					Blood.SetActive(true);
					Handheld.Vibrate();
					
					ReadyToPostOnSocialMedia();
					
					Invoke("ShowGameOverScreen", 2.5f);
				}
				else
				{
					LuckyText.GetComponent<UILabel>().color = new Color32(137,57,49,255);
					Invoke("FadeLuckyText", 1.0f);
				}
				
				PullTriggerButton.GetComponent<TweenAlpha>().Play(false);
				Invoke("DisablePullTriggerButton", 0.5f);
			}
		}
	}
	
	/// <summary>
	/// Places one random crack image at local x = cameraX * -ScreenCrackLimitX +
	/// ScreenCrackOffsetX. For example, camera x 0.5, limit 200 and offset 10 give -90. The y axis
	/// works the same way, and z is fixed at 100.
	/// </summary>
	private void ShowScreenCrack()
	{
		// The integer overload excludes the upper bound, so ran is a valid index whenever the
		// array is non-empty.
		int ran = Random.Range(0,ScreenCrackImage.Length);
		
		ScreenCrackImage[ran].transform.localPosition = new Vector3(((Camera.main.transform.position.x/1.0f)*-ScreenCrackLimitX)+ScreenCrackOffsetX, 
																	((Camera.main.transform.position.y/1.0f)*-ScreenCrackLimitY)+ScreenCrackOffsetY, 
																	100.0f);
		// The integer overload rolls a whole-degree angle from 0 to 359.
		ScreenCrackImage[ran].transform.eulerAngles = new Vector3(0.0f,0.0f,Random.Range(0,360));
		ScreenCrackImage[ran].SetActive(true);
		
	}
	
	private void ShowGameOverScreen()
	{
		if(isCurrentGunColt)
		{
			// The game-over label shows the stored challenge, which is empty if the placeholder
			// was never replaced.
			GameOverScreen.transform.FindChild("ChallengeText").GetComponent<UILabel>().text = ColtGunScriptComponent.ChallengeText;
		}
		else
		{
			GameOverScreen.transform.FindChild("ChallengeText").GetComponent<UILabel>().text = GameManagerScriptComponent.ChallengeText;
		}
		
		GameOverScreen.SetActive(true);
	}
	
	private void DisableProceedButton()
	{
		// Resetting the tween before deactivating puts it back at its start for any later
		// activation.
		ProceedButton.GetComponent<TweenAlpha>().Reset();
		ProceedButton.SetActive(false);
	}
	
	private void DisablePullTriggerButton()
	{
		PullTriggerButton.GetComponent<TweenAlpha>().Reset();
		PullTriggerButton.SetActive(false);
	}
	
	private void FadeLuckyText()
	{
		LuckyText.GetComponent<TweenAlpha>().Reset();
		LuckyText.GetComponent<TweenAlpha>().Play(true);
	}
	
	private void Pause()
	{
		// A zero time scale also halts pending Invoke timers, which run on scaled time, until
		// Resume, Restart or ExitToMenu sets the scale back to 1.
		Time.timeScale = 0.0f;
		
		if(isCurrentGunColt)
		{
			ColtGunScriptComponent.FreezeControls = true;
			// Changing the time scale does not stop audio that is already playing, so the spin
			// sound is stopped explicitly.
			if(ColtGunScriptComponent.AudioScriptComponent.isSpinningSoundPlaying())
			{
				ColtGunScriptComponent.AudioScriptComponent.StopCylinderSpinningSound();
			}
		}
		else
		{
			GameManagerScriptComponent.FreezeControls = true;
			if(GameManagerScriptComponent.AudioScriptComponent.isSpinningSoundPlaying())
			{
				GameManagerScriptComponent.AudioScriptComponent.StopCylinderSpinningSound();
			}
		}
		
		Panel_Pause.SetActive(true);
		PauseButton.SetActive(false);	
		ButtonPressSound.Play();
	}
	
	private void Resume()
	{
		Time.timeScale = 1.0f;
		
		if(isCurrentGunColt)
		{
			// Controls stay frozen while gun smoke is showing, so resuming after a shot does not
			// re-enable input.
			if(!ColtGunScriptComponent.GunSmoke.activeSelf)
			{
				ColtGunScriptComponent.FreezeControls = false;
			}
		}
		else
		{
			if(!GameManagerScriptComponent.GunSmoke.activeSelf)
			{
				GameManagerScriptComponent.FreezeControls = false;
			}
		}
		
		Panel_Pause.SetActive(false);
		PauseButton.SetActive(true);	
		ButtonPressSound.Play();
	}
	
	private void Restart()
	{
		// Time scale is global and survives a level load, so it is reset before the scene reloads
		// from the pause panel.
		Time.timeScale = 1.0f;
		ButtonPressSound.Play();
		Application.LoadLevel(Application.loadedLevel);
	}
	
	private void ExitToMenu()
	{
		Time.timeScale = 1.0f;
		gameObject.GetComponent<RevmobManager>().DisableAds();
		
		Destroy(GameObject.Find("Email_Manager")); //Destroy mail object when returning to main menu
		ButtonPressSound.Play();
		
		//Function for disabling the UI for loading screen
		Panel_Pause.transform.FindChild("Restart_Text").GetComponent<UILabel>().text = "Loading...";
		Panel_Pause.transform.FindChild("Button_Resume").gameObject.SetActive(false);
		Panel_Pause.transform.FindChild("Resume_Text").gameObject.SetActive(false);
		Panel_Pause.transform.FindChild("Button_Restart").gameObject.SetActive(false);
		Panel_Pause.transform.FindChild("Button_ExitToMenu").gameObject.SetActive(false);
		Panel_Pause.transform.FindChild("ExitToMenu_Text").gameObject.SetActive(false);
		Panel_Pause.transform.FindChild("Button_Tutorial").gameObject.SetActive(false);	
		Panel_Pause.transform.FindChild("Tutorial_Text").gameObject.SetActive(false);	
		Panel_Pause.transform.FindChild("Checkbox").gameObject.SetActive(false);	
		Panel_Pause.transform.FindChild("Checkbox_Tick").gameObject.SetActive(false);	
		
		
		// UI_LoadingScreen.Awake reads this flag in the menu scene to skip the loading panel and
		// open the main menu directly.
		PlayerPrefs.SetInt("InGameExist", 1);
		Application.LoadLevel("MainMenu");	
	}
	
	/// <summary>
	/// The first tap on the input box clears the placeholder and disables its button message, so
	/// later taps keep the typed text. If the box is never tapped, Proceed sees the placeholder and
	/// stores an empty challenge.
	/// </summary>
	private void ClearText()
	{	
		if(InputBox.GetComponent<UIButtonMessage>().enabled)
		{
			InputText.GetComponent<UILabel>().text = string.Empty;
			InputBox.GetComponent<UIButtonMessage>().enabled = false;
		}
	}
	
	/// <summary>
	/// Flips the stored ShowTutorial flag (1 is on, anything else is off) and mirrors it into the
	/// active controller and the checkbox. Turning hints off hides all eight hint objects. Turning
	/// them on shows only the hint for the gun's current state.
	/// </summary>
	private void ToggleTutorial()
	{
		if(PlayerPrefs.GetInt("ShowTutorial") == 1)
		{
			PlayerPrefs.SetInt("ShowTutorial", 0);
			
			if(isCurrentGunColt)
			{
				ColtGunScriptComponent.ShowTutorial = false;
			}
			else
			{
			
				GameManagerScriptComponent.ShowTutorial = false;
			}
			
			DisableAllTutorials();
			
			CheckboxTick.SetActive(false);
		}
		else
		{
			PlayerPrefs.SetInt("ShowTutorial", 1);
			
			if(isCurrentGunColt)
			{
				ColtGunScriptComponent.ShowTutorial = true;
			}
			else
			{
				GameManagerScriptComponent.ShowTutorial = true;
			}
			CheckboxTick.SetActive(true);
			
			// Turning hints on shows only the hint for the current state. The Colt reuses the
			// revolver spin and barrel hints for its spin and firing states.
			if(isCurrentGunColt)
			{
				if(ColtGunScriptComponent.CurrentState == (int)ColtController.State.OpeningCover)
				{
					// While the challenge box is still up, the open hint stays hidden.
					if(proceededFromChallengeInput)
					{
						Tutorial_Colt_OpenCover.SetActive(true);
					}
				}
				else if(ColtGunScriptComponent.CurrentState == (int)ColtController.State.LoadingBullet)
				{
					Tutorial_Colt_LoadBullet.SetActive(true);
				}
				else if(ColtGunScriptComponent.CurrentState == (int)ColtController.State.ClosingCover)
				{
					Tutorial_Colt_CloseCover.SetActive(true);
				}
				else if(ColtGunScriptComponent.CurrentState == (int)ColtController.State.SpinningCylinder)
				{
					Tutorial_SpinCylinder.SetActive(true);
				}
				else if(ColtGunScriptComponent.CurrentState == (int)ColtController.State.Firing)
				{
					// No barrel hint is shown while gun smoke is active.
					if(!ColtGunScriptComponent.GunSmoke.activeSelf)
					{
						Tutorial_MoveBarrel.SetActive(true);
					}	
				}
			}
			else
			{
				if(GameManagerScriptComponent.GunState == (int)GameManagerScript.state.ReadyToOpen)
				{
					if(proceededFromChallengeInput)
					{
						Tutorial_OpenCylinder.SetActive(true);
						Debug.Log("Testing");
					}
				}
				else if(GameManagerScriptComponent.GunState == (int)GameManagerScript.state.ReadyToClose)
				{
					Tutorial_CloseCylinder.SetActive(true);
				}
				else if(GameManagerScriptComponent.GunState == (int)GameManagerScript.state.LoadingBullet)
				{
					Tutorial_LoadBullet.SetActive(true);
				}
				else if(GameManagerScriptComponent.GunState == (int)GameManagerScript.state.ReadyToSpin)
				{
					Tutorial_SpinCylinder.SetActive(true);
				}
				else if(GameManagerScriptComponent.GunState == (int)GameManagerScript.state.ReadyToFire)
				{
					if(!GameManagerScriptComponent.GunSmoke.activeSelf)
					{
						Tutorial_MoveBarrel.SetActive(true);
					}	
				}
				
			}
		}
		
		ButtonPressSound.Play();
	}
	
	private void DisableAllTutorials()
	{
		Tutorial_OpenCylinder.SetActive(false);
		Tutorial_CloseCylinder.SetActive(false);
		Tutorial_LoadBullet.SetActive(false);
		Tutorial_SpinCylinder.SetActive(false);
		Tutorial_MoveBarrel.SetActive(false);
		
		Tutorial_Colt_OpenCover.SetActive(false);
		Tutorial_Colt_LoadBullet.SetActive(false);
		Tutorial_Colt_CloseCover.SetActive(false);
	}
	
	/// <summary>
	/// For mail, the sending panel appears at 4.5 s and the post goes out at 5.0 s, both after the
	/// game-over screen opens at 2.5 s. Facebook and Twitter post at once; any other value posts
	/// nothing.
	/// </summary>
	private void ReadyToPostOnSocialMedia()
	{
		if(PlayerPrefs.GetString("SocialMediaChosen") == "Mail")
		{
			Invoke("EnableSendingMailScreen", 4.5f);
			Invoke("PostOnSocialMedia", 5.0f);
		}else{
			PostOnSocialMedia();
		}
	}
	
	private void EnableSendingMailScreen()
	{
		Panel_SendingMail.SetActive(true);
	}
	
	/// <summary>
	/// Dispatches on the SocialMediaChosen preference. An unset or unrecognised value posts
	/// nothing.
	/// </summary>
	private void PostOnSocialMedia()
	{
		if(PlayerPrefs.GetString("SocialMediaChosen") == "Facebook")
		{
			GameObject.Find("FacebookEventListener").GetComponent<FacebookManagerAndroid>().PostToFacebook();
		}
		else if(PlayerPrefs.GetString("SocialMediaChosen") == "Twitter")
		{
			GameObject.Find("TwitterEventListener").GetComponent<TwitterManagerAndroid>().PostToTwitter();
		}
		else if(PlayerPrefs.GetString("SocialMediaChosen") == "Mail")
		{
			//Routines for Email sending
			if(PlayerPrefs.GetInt("isYoutubeOn") == 1)
			{
				GameObject.Find("Email_Manager").GetComponent<EmailManager>().Mail("I am playing Life Roulette! Checkout this video: "+PlayerPrefs.GetString("Youtube_Link")); 
			}
			if(PlayerPrefs.GetInt("isYoutubeOn") != 1)
			{
				GameObject.Find("Email_Manager").GetComponent<EmailManager>().Mail(PlayerPrefs.GetString("Challenge")); 
			}
		}
	}
}
