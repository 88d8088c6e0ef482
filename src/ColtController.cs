/*
 * Runs a revolver-loading interaction as a five-step state machine: the cover is swiped open, the
 * bullet is swiped in, the cover is swiped shut, the cylinder is flicked to spin, and then the gun
 * is fired. Update calls one handler per frame based on CurrentState. The handlers move to the
 * next step only through ChangeState, which also switches the tutorial panels, the proceed and
 * trigger buttons, banner ads and camera moves for the new step. Each swipe that finishes a step
 * sets FreezeControls, and only UnfreezeControls clears it. PullTrigger and ProceedToShoot are
 * public and are not reached from Update; an empty chamber sends play back to LoadingBullet.
 */
using UnityEngine;

public class ColtController : MonoBehaviour
{
	/// <summary>
	/// Z angle in degrees of the fully open cover; opening completes once the tracked angle passes
	/// this value minus 2.
	/// </summary>
	public float CoverRotationLimit = 45f;
	/// <summary>
	/// Pixel distance the pointer must move right to load the bullet; the spin check uses two
	/// thirds of it vertically.
	/// </summary>
	public int ScreenSwipeThreshold = 20;
	[HideInInspector]
	public enum State {OpeningCover, LoadingBullet, ClosingCover, SpinningCylinder, Firing};
	
	public GameObject Cylinder;
	public GameObject Bullet;
	public GameObject ChamberCover;
	public Transform Camera_StartingAngle;
	public Transform Camera_BulletWritingAngle;
	public Transform Camera_DisplayGun;
	public Transform Camera_BulletLoadingAngle;
	public Transform Camera_CylinderSpinAngle;
	public Transform Camera_FiringAngle;
	public GameObject UIPrefab;
	public Transform BulletDetector;
	public Transform BulletInChamberLimit;//the lowest point where the bullet can be before it pushes the colt cover open
	public Transform BulletOverChamberPosition;
	public GameObject GunSmoke;

	[HideInInspector]
	public AudioScript AudioScriptComponent;
	/// <summary>
	/// speed and friction multiply the touch delta into cover degrees, and lerpSpeed sets how fast
	/// the cover eases toward that angle.
	/// </summary>
	public float speed;
	public float friction;
	public float lerpSpeed;
	/// <summary>
	/// Only z is used; its sign gives the spin direction and its size gives the degrees per frame
	/// after spinRotationSpeed.
	/// </summary>
	private Vector3 spinSpeed;
	private Vector3 avgSpeed;
	private bool dragging = false;
	/// <summary>
	/// cylinderSpinReady and spinStateReady are two gates that must both open before a drag can
	/// turn the cylinder.
	/// </summary>
	private bool cylinderSpinReady;
	private bool spinStateReady;
	private bool spinDirection;
	/// <summary>
	/// Speed band around zero inside which the cylinder picks a chamber to settle on.
	/// </summary>
	public float CylinderStoppingSpeed;
	private float nextChamberAtAngle;//this will tell the script where to stop the cylinder when it's spinning
	private float angle;//this is the angle of the cover at which it will stop
	private Quaternion fromRotation;
	private Quaternion toRotation;
	private BarrelMovement BarrelMovementScriptComponent;
	[HideInInspector]
	public ColtCameraController CameraControlScriptComponent;
	private TweenPosition BulletTweenComponent;
	[HideInInspector]
	public bool FreezeControls;
	[HideInInspector]
	public bool ShowTutorial;
	[HideInInspector]
	public int CurrentState;
	private float xPosition;
	private float yPosition;
	[HideInInspector]
	public bool nextChamberHasBullet;
	/// <summary>
	/// Only ever set to true, so a release must be seen in LoadingBullet before a right swipe can
	/// load the bullet.
	/// </summary>
	private bool MouseButtonLifted;
	
	public string _____ = "_____";
	public string ______ = "______";
	public string _______ = "_______";
	public float spinRotationSpeed = 10f;
	public float spinLerpSpeed = 1f;

	[HideInInspector]
	public GameObject UI;

	[HideInInspector]
	public string ChallengeText; 
	private float PullTriggerButtonYPosition;
	
	
	void Start ()
	{
		CameraControlScriptComponent = Camera.main.GetComponent<ColtCameraController>();
		CurrentState = (int)State.OpeningCover;
		FreezeControls = true;
		AudioScriptComponent = GameObject.Find("GameAudio").GetComponent<AudioScript>();
		BarrelMovementScriptComponent = Camera.main.GetComponent<BarrelMovement>();
		BulletTweenComponent = Bullet.GetComponent<TweenPosition>();
		BarrelMovementScriptComponent.enabled=false;
		// PlayerPrefs.GetInt returns 0 for a missing key, so the tutorial shows only when the key
		// is stored as 1.
		if(PlayerPrefs.GetInt("ShowTutorial") == 1)
		{
			ShowTutorial = true;
		}
		else
		{
			ShowTutorial = false;
		}
		
		UI = Instantiate(UIPrefab, new Vector3(0,10,0), Quaternion.identity) as GameObject;
	}
	
	
	void Update ()
	{
		switch (CurrentState)
		{
			case (int)State.OpeningCover:
				State_OpeningCover();
				break;
			case (int)State.LoadingBullet:
				State_LoadingBullet();
				break;
			case (int)State.ClosingCover:
				State_ClosingCover();
				break;
			case (int)State.SpinningCylinder:
				State_SpinningCylinder();
				break;
			case (int)State.Firing:
				State_Firing();
				break;
		}
	}
	
	
	/// <summary>
	/// Stores the new state first, then runs that state's entry actions; OpeningCover has none.
	/// </summary>
	private void ChangeState(int newState)
	{
		CurrentState = newState;

		if (newState == (int)State.OpeningCover)
		{
		}
		else if (newState == (int)State.LoadingBullet)
		{
			GameManagerScript.isShowBanner = false;
			AdjustPullTriggerButtonWithAds();
			
			// Plays the bullet tween forward with whatever from/to values it currently holds.
			BulletTweenComponent.Play(true);
			
			if (ShowTutorial == true)
			{
				UI.GetComponent<UI_Gameplay>().Tutorial_Colt_OpenCover.SetActive(false);
				UI.GetComponent<UI_Gameplay>().Tutorial_Colt_LoadBullet.SetActive(true);
			}
		}
		else if(newState == (int)State.ClosingCover)
		{
			if (ShowTutorial == true)
			{
				UI.GetComponent<UI_Gameplay>().Tutorial_Colt_LoadBullet.SetActive(false);
				UI.GetComponent<UI_Gameplay>().Tutorial_Colt_CloseCover.SetActive(true);
			}
		}
		else if(newState == (int)State.SpinningCylinder)
		{
			// Cleared so that the release ending the cover-closing swipe is needed before spin
			// input counts.
			spinStateReady = false;
			UI.GetComponent<UI_Gameplay>().ProceedButton.SetActive(true);
			UI.GetComponent<UI_Gameplay>().ProceedButton.GetComponent<TweenAlpha>().Reset();
			UI.GetComponent<UI_Gameplay>().ProceedButton.GetComponent<TweenAlpha>().Play(true);
			
			if (ShowTutorial == true)
			{
				UI.GetComponent<UI_Gameplay>().Tutorial_Colt_CloseCover.SetActive(false);
				UI.GetComponent<UI_Gameplay>().Tutorial_SpinCylinder.SetActive(true);
			}
		}
		else if(newState == (int)State.Firing)
		{
			UI.GetComponent<UI_Gameplay>().PullTriggerButton.SetActive(true);
			UI.GetComponent<UI_Gameplay>().PullTriggerButton.GetComponent<TweenAlpha>().Play(true);
			CameraControlScriptComponent.CameraMoveTo(Camera_FiringAngle);
			BarrelMovementScriptComponent.enabled=true;
			
			GameManagerScript.isShowBanner = true;
			AdjustPullTriggerButtonWithAds();
			
			if (ShowTutorial == true)
			{
				UI.GetComponent<UI_Gameplay>().Tutorial_SpinCylinder.SetActive(false);
				UI.GetComponent<UI_Gameplay>().Tutorial_MoveBarrel.SetActive(true);
			}
		}		 
	}
	
	
	private void State_OpeningCover()
	{
		if (Input.touchCount > 0)
		{
			if (Input.GetTouch(0).phase == TouchPhase.Moved && !FreezeControls)
			{
				// Dragging up lowers the angle and dragging down raises it; with speed 1, friction
				// 0.5 and a delta of -10, the angle grows by 5.
				angle -= Input.touches[0].deltaPosition.y * speed * friction;
				
				if (angle < 0)
				{
					angle = 0;
				}
				else if (angle > CoverRotationLimit-2)
				{
					angle = CoverRotationLimit;
					ChangeState((int)State.LoadingBullet);
					FreezeControls = true;
					AudioScriptComponent.PlayColtCoverSound();
				}
				
				fromRotation = ChamberCover.transform.rotation;
				toRotation = Quaternion.Euler(0,0,angle);
				// The cover eases toward the target only on frames where the finger moves, so it
				// can rest short of the target.
				ChamberCover.transform.rotation = Quaternion.Lerp(fromRotation,toRotation,Time.deltaTime * lerpSpeed);
			}
		}
	}
		
	
	private void UnfreezeControls()
	{
		FreezeControls = false;
		
		if (CurrentState == (int)State.ClosingCover)
		{
			// Parenting the bullet to the cylinder makes it turn with the spin, which
			// CheckChamberForBullet later relies on.
			Bullet.transform.parent = Cylinder.transform;
		}
	}
	
	
	private void State_LoadingBullet()
	{
		if (Input.GetMouseButtonUp(0))
		{
			MouseButtonLifted = true;
		}
		
		if (Input.GetMouseButtonDown(0) && FreezeControls == false && MouseButtonLifted == true)
		{
			// Records the press position as the start of the swipe.
			xPosition = Input.mousePosition.x;
		}
		
		if (Input.GetMouseButton(0) && FreezeControls == false && MouseButtonLifted == true)
		{
			// Example: a press at x=100 held at x=125 gives 25, which is more than the threshold
			// of 20 and loads the bullet.
			if (Input.mousePosition.x - xPosition > ScreenSwipeThreshold)
			{
				BulletTweenComponent.Reset();
				// Moves the bullet from z 5.35 to 2.16, into the chamber;
				// ChangeStateToDisplayBullet plays the reverse.
				BulletTweenComponent.from.z = 5.35f;
				BulletTweenComponent.to.z = 2.16f;
				BulletTweenComponent.Play(true);
				ChangeState((int)State.ClosingCover);
				FreezeControls = true;
				AudioScriptComponent.PlayBulletLoadInChamberSound();
			}
		}
	}
	
	
	private void State_ClosingCover()
	{
		if (Input.touchCount > 0)
		{
			if (Input.GetTouch(0).phase == TouchPhase.Moved && !FreezeControls)
			{
				angle -= Input.touches[0].deltaPosition.y * speed * friction;
				
				if (angle > CoverRotationLimit)
				{
					angle = CoverRotationLimit;
				}
				else if (angle < 2)
				{
					angle = 0;
					ChangeState((int)State.SpinningCylinder);
					CameraControlScriptComponent.CameraMoveTo(Camera_CylinderSpinAngle);
					FreezeControls = true;
					AudioScriptComponent.PlayColtCoverSound();
				}
				
				fromRotation = ChamberCover.transform.rotation;
				toRotation = Quaternion.Euler(0,0,angle);
				ChamberCover.transform.rotation = Quaternion.Lerp(fromRotation,toRotation,Time.deltaTime * lerpSpeed);
			}
		}
	}
	
	
	private void State_SpinningCylinder()
	{
		if (Input.GetMouseButtonUp(0) && !spinStateReady)
		{
			spinStateReady = true;
			// The first release after entering this state arms spinning and clears any stale
			// average so no old speed carries over.
			avgSpeed = new Vector3(0, 0, 0);//the pull ends here if avg not added .may need to adjust
			dragging = false;
		}	
					
		if (spinStateReady == true)
		{
			if (Input.GetMouseButtonDown(0))
			{
				// Each new press records its y and disarms the spin until the pointer moves far
				// enough.
				yPosition = Input.mousePosition.y;
				cylinderSpinReady = false;
			}
						
			if (Input.GetMouseButton(0))
			{
				// With a threshold of 20, a vertical move of more than about 13.3 pixels in either
				// direction arms the spin.
				if (yPosition - Input.mousePosition.y > ScreenSwipeThreshold/1.5f || Input.mousePosition.y - yPosition > ScreenSwipeThreshold/1.5f)
				{
					cylinderSpinReady = true;
					dragging = true;
				}
			}			
		}
				
		if (cylinderSpinReady == true)
		{
			if (Input.GetMouseButtonDown(0) && !FreezeControls)
			{
				dragging = true;
			}
	
			if (Input.GetMouseButton(0) && dragging == true && !FreezeControls)
			{
				spinSpeed = new Vector3(0, 0, Input.GetAxis("Mouse Y"));
				// Smooths the drag speed; at 60 fps the blend factor is about 0.83, so avgSpeed
				// follows the pointer closely.
				avgSpeed = Vector3.Lerp(avgSpeed, spinSpeed, Time.deltaTime * 50);
			}
			else
			{
				if (dragging == true)
				{		
					spinSpeed = avgSpeed;//the speed of the motion is stored so that during release the velocity can be automatically adjusted
					dragging = false;
				}				
 				// Exponential decay: each frame keeps 1 - deltaTime*spinLerpSpeed of the speed,
 				// about 98.3% at 60 fps with the default of 1.
 				float lerpVelocity = Time.deltaTime * spinLerpSpeed;
  				spinSpeed = Vector3.Lerp(spinSpeed, Vector3.zero, lerpVelocity);
				
				if (spinSpeed.z > -CylinderStoppingSpeed && spinSpeed.z < CylinderStoppingSpeed)
				{
					// At exactly zero speed no new target is chosen, so the last
					// nextChamberAtAngle and spinDirection remain.
					if (spinSpeed.z != 0)
					{
						if (spinSpeed.z > 0)
						{
							spinDirection = true;
							//this portion checks for the angles and sets the cylinder to stop at the right chamber
							if (Cylinder.transform.eulerAngles.z < 360 && Cylinder.transform.eulerAngles.z > 299)
							{
								nextChamberAtAngle = 300;
							}
							else if (Cylinder.transform.eulerAngles.z < 300 && Cylinder.transform.eulerAngles.z > 239)
							{
								nextChamberAtAngle = 240;
							}
							else if (Cylinder.transform.eulerAngles.z < 240 && Cylinder.transform.eulerAngles.z > 179)
							{
								nextChamberAtAngle = 180;
							}
							else if (Cylinder.transform.eulerAngles.z < 180 && Cylinder.transform.eulerAngles.z > 119)
							{
								nextChamberAtAngle = 120;
							}
							else if (Cylinder.transform.eulerAngles.z < 120 && Cylinder.transform.eulerAngles.z > 59)
							{
								nextChamberAtAngle = 60;
							}
							else if (Cylinder.transform.eulerAngles.z < 60 && Cylinder.transform.eulerAngles.z >= 0)
							{
								nextChamberAtAngle = 0;
							}
						}
						else if (spinSpeed.z < 0)
						{
							spinDirection = false;
							//this portion checks for the angles and sets the cylinder to stop at the right chamber
							if (Cylinder.transform.eulerAngles.z > 0 && Cylinder.transform.eulerAngles.z <= 60)
							{
								nextChamberAtAngle = 60;
							}
							else if (Cylinder.transform.eulerAngles.z > 60 && Cylinder.transform.eulerAngles.z <= 120)
							{
								nextChamberAtAngle = 120;
							}
							else if (Cylinder.transform.eulerAngles.z > 120 && Cylinder.transform.eulerAngles.z <= 180)
							{
								nextChamberAtAngle = 180;
							}
							else if (Cylinder.transform.eulerAngles.z > 180 && Cylinder.transform.eulerAngles.z <= 240)
							{
								nextChamberAtAngle = 240;
							}
							else if (Cylinder.transform.eulerAngles.z > 240 && Cylinder.transform.eulerAngles.z <= 300)
							{
								nextChamberAtAngle = 300;
							}
							else if (Cylinder.transform.eulerAngles.z > 300 && Cylinder.transform.eulerAngles.z <= 360)
							{
								nextChamberAtAngle = 360;
							}
						}
					}
					if(spinDirection == true)
					{
						//this portion actually stops the cylinder at the right chamber (nextChamberAtAngle) we get from above
						if (Cylinder.transform.eulerAngles.z-nextChamberAtAngle < 1.5f)
						{
							spinSpeed.z = 0;
							Cylinder.transform.rotation = Quaternion.Euler(0,0,nextChamberAtAngle);
							
							if (AudioScriptComponent.isSpinningSoundPlaying())
							{
								AudioScriptComponent.StopCylinderSpinningSound();
								AudioScriptComponent.PlayCylinderStopSound();
							}
						}
					}
					else if(spinDirection == false)
					{
						// Mirror check for negative spin: a target of 300 at 298.8 gives 1.2 and
						// snaps; a target of 360 gives the same pose as 0.
						if (nextChamberAtAngle-Cylinder.transform.eulerAngles.z < 1.5f)
						{
							spinSpeed.z = 0;
							Cylinder.transform.rotation = Quaternion.Euler(0,0,nextChamberAtAngle);
							
							if (AudioScriptComponent.isSpinningSoundPlaying())
							{
								AudioScriptComponent.StopCylinderSpinningSound();
								AudioScriptComponent.PlayCylinderStopSound();
							}
						}
					}
				}
			}
					
			// Turns by spinSpeed.z*spinRotationSpeed degrees each frame; the step is not scaled by
			// deltaTime.
			Cylinder.transform.Rotate (-Cylinder.transform.forward * spinSpeed.z * spinRotationSpeed);
			
			if ((spinSpeed.z <= -0.07f || spinSpeed.z >= 0.07f) && !AudioScriptComponent.isSpinningSoundPlaying())
			{
				AudioScriptComponent.PlayCylinderSpinningSound();
			}
			
			// Below 0.07 the cylinder is treated as stopped for sound: the spinning sound starts
			// only above it, and below it a playing spinning sound gives way to the stop sound once.
			if (spinSpeed.z > -0.07f && spinSpeed.z < 0.07f && AudioScriptComponent.isSpinningSoundPlaying())
			{
				AudioScriptComponent.StopCylinderSpinningSound();
				AudioScriptComponent.PlayCylinderStopSound();
			}
			
			// Pitch follows the signed spin speed each frame.
			AudioScriptComponent.AdjustPitch(spinSpeed.z);
		}
	}
	
	
	private void State_Firing()
	{
		// The cylinder can still be coasting when ProceedToShoot switches states, so its sound is
		// stopped here.
		if (AudioScriptComponent.isSpinningSoundPlaying() && CurrentState == (int)State.Firing)
		{
			AudioScriptComponent.StopCylinderSpinningSound();
			AudioScriptComponent.PlayCylinderStopSound();
		}
	}
	
	
	public void PullTrigger()
	{
		// Whether the shot fires depends on where the cylinder has left the bullet at the moment
		// the trigger is pulled.
		CheckChamberForBullet();
				
		if (nextChamberHasBullet == true)
		{
			GunSmoke.SetActive(true);
			// Smoke starts at full emission and is lowered after 5 seconds.
			Invoke("ReduceGunSmoke", 5f);
			FreezeControls = true;
			AudioScriptComponent.PlayGunShotSound();
		}
		else if (nextChamberHasBullet == false)
		{
			// After a 1-second pause on an empty chamber, the gun goes back to loading.
			Invoke("ChangeStateToDisplayBullet", 1f);
			FreezeControls = true;
			AudioScriptComponent.PlayHammerClearChamberSound();
		}
		
		UI.GetComponent<UI_Gameplay>().Tutorial_MoveBarrel.SetActive(false);
	}
	
	
	public void CheckChamberForBullet()
	{
		// The bullet counts as chambered if it lies within 0.2 units of BulletDetector.
		if (Vector3.Distance(Bullet.transform.position, BulletDetector.position) < 0.2f)
		{
			nextChamberHasBullet = true;
		}
		else
		{
			nextChamberHasBullet = false;
		}
	}
	
	
	public void ProceedToShoot()
	{
		ChangeState((int)State.Firing);
		// 0.3 seconds after firing begins, the cylinder is snapped to the nearest chamber angle.
		Invoke("CorrectCylinderAngle",0.3f);
	}
	
	
	private void AdjustPullTriggerButtonWithAds()
	{
		// The stored counter cycles 0, 1, 2. At 2 or more it shows ShowBanner(200) and resets to
		// 0; otherwise it shows ShowBanner(100) and adds one. ChangeState calls this on entering
		// both LoadingBullet and Firing.
		if (PlayerPrefs.GetInt("ShowAd") >= 2)
		{
			UI.GetComponent<RevmobManager>().ShowBanner(200);
			PlayerPrefs.SetInt("ShowAd", 0);
		}
		else if (PlayerPrefs.GetInt("ShowAd") < 2)
		{
			UI.GetComponent<RevmobManager>().ShowBanner(100);
			PlayerPrefs.SetInt("ShowAd", PlayerPrefs.GetInt("ShowAd")+1);
		}
		
		
		// Reads the counter after it was updated: 0 gives -260, 1 gives -330 and 2 gives -260.
		SetPullTriggerButtonYPosition();
		UI.GetComponent<UI_Gameplay>().PullTriggerButton.transform.localPosition = new Vector3(0,PullTriggerButtonYPosition,40);
	}

	
	private void SetPullTriggerButtonYPosition()
	{
		// Any other stored value leaves the previous Y position in place.
		if(PlayerPrefs.GetInt("ShowAd") == 0)
		{
			PullTriggerButtonYPosition = -260;
		}
		else if(PlayerPrefs.GetInt("ShowAd") == 1)
		{
			PullTriggerButtonYPosition = -330;
		}
		else if(PlayerPrefs.GetInt("ShowAd") == 2)
		{
			PullTriggerButtonYPosition = -260;
		}
	}
	
	
	private void OnDisable()
	{
		UI.GetComponent<RevmobManager>().DisableAds();
	}
	
	
	private void CorrectCylinderAngle()
	{
		// Each range spans 30 degrees on either side of a chamber angle: 95 snaps to 120 and 340
		// snaps to 0.
		if (Cylinder.transform.eulerAngles.z > 30 && Cylinder.transform.eulerAngles.z <= 90)
		{
			Cylinder.transform.rotation = Quaternion.Euler(0, 0, 60);
		}
		else if (Cylinder.transform.eulerAngles.z > 90 && Cylinder.transform.eulerAngles.z <= 150)
		{
			Cylinder.transform.rotation = Quaternion.Euler(0, 0, 120);
		}
		else if (Cylinder.transform.eulerAngles.z > 150 && Cylinder.transform.eulerAngles.z <= 210)
		{
			Cylinder.transform.rotation = Quaternion.Euler(0, 0, 180);
		}
		else if (Cylinder.transform.eulerAngles.z > 210 && Cylinder.transform.eulerAngles.z <= 270)
		{
			Cylinder.transform.rotation = Quaternion.Euler(0, 0, 240);
		}
		else if (Cylinder.transform.eulerAngles.z > 270 && Cylinder.transform.eulerAngles.z <= 330)
		{
			Cylinder.transform.rotation = Quaternion.Euler(0, 0, 300);
		}
		else if (Cylinder.transform.eulerAngles.z > 330 || Cylinder.transform.eulerAngles.z <= 30)
		{
			Cylinder.transform.rotation = Quaternion.Euler(0, 0, 0);
		}
	}
	
	
	private void ChangeStateToDisplayBullet()
	{
		// Reverses the load so the player can try again: the state returns to LoadingBullet, and
		// the cover angle is set to the limit so the next closing swipe starts from open.
		ChangeState((int)State.LoadingBullet);
		CameraControlScriptComponent.CameraMoveTo(Camera_BulletLoadingAngle);
		BarrelMovementScriptComponent.enabled=false;
		angle = CoverRotationLimit;
		// The cover opens by tween from 0 to the limit rather than by touch.
		ChamberCover.GetComponent<TweenRotation>().Reset();
		ChamberCover.GetComponent<TweenRotation>().from.z = 0;
		ChamberCover.GetComponent<TweenRotation>().to.z = CoverRotationLimit;
		ChamberCover.GetComponent<TweenRotation>().Play(true);
		Cylinder.transform.rotation = Quaternion.Euler(0, 0, 0);
		// Unparenting stops the bullet following the reset cylinder, and it slides back out from z
		// 2.16 to 5.35.
		Bullet.transform.parent = null;
		BulletTweenComponent.Reset();
		BulletTweenComponent.from.z = 2.16f;
		BulletTweenComponent.to.z = 5.35f;
		BulletTweenComponent.Play(true);
		AudioScriptComponent.PlayBulletTakenOutSound();
	}
	
	
	private void ReduceGunSmoke()
	{
		// Lowers the legacy ParticleEmitter output to between 1 and 20 particles per second.
		GunSmoke.GetComponent<ParticleEmitter>().minEmission = 1f;
		GunSmoke.GetComponent<ParticleEmitter>().maxEmission = 20f;
	}
}
