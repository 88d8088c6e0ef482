/*
 * Drives the gun through its states. ChangeState stores the state being left, then for the new
 * state enables or disables helper components, moves the camera, re-parents the bullet or
 * cylinder, swaps tutorial hints and updates the banner and pull-trigger button. Start caches the
 * helpers, instantiates the UI and begins in ReadyToOpen with controls frozen. ReadyToFire
 * schedules DisableCylinderScript, which snaps the cylinder before the chamber check.
 * DisplayBulletThenLoadAgain hands control to DisplayBulletAnimation, which calls ChangeState back
 * with LoadingBullet.
 */
using UnityEngine;

public class GameManagerScript : MonoBehaviour
{
    [HideInInspector]
    public enum state : int
    {
        ReadyToOpen = 0,
        LoadingBullet = 1,
        ReadyToClose = 2,
        ReadyToSpin = 3,
        ReadyToFire = 4,
        DisplayBulletThenLoadAgain = 5,
    }

    public GameObject CylinderFrame;
    public GameObject Cylinder;
    public GameObject Bullet;
    public GameObject GunSmoke;
    public GameObject UIPrefab;

    [HideInInspector]
    public AudioScript AudioScriptComponent;
    CylinderFrameControl CylinderFrameScriptComponent;
    ChamberSelection ChamberSelectionScriptComponent;
    BarrelMovement BarrelMovementScriptComponent;
    /// <summary>
    /// TweenPosition on the bullet, played only when the state goes from ReadyToOpen to
    /// LoadingBullet.
    /// </summary>
    TweenPosition BulletAnimationScriptComponent;
    [HideInInspector]
    public CameraAngleController CameraAngleScript;
    [HideInInspector]
    public ChamberWhenFiringController ChamberWhenFiringScriptComponent;
    DisplayBulletAnimation DisplayBulletAnimComponent;

    [HideInInspector]
    public int GunState;
    [HideInInspector]
    public int GunPreviousState;

    public Transform BulletDetector;

    public int CylinderSwivelOutAngle;
    public int ScreenSwipeThreshold;

    public Transform BulletOverChamberPosition;
    public Transform BulletInChamberLimit;

    //For Camera
    public Transform Camera_StartingAngle;
    public Transform Camera_BulletWritingAngle;
    public Transform Camera_DisplayGun;
    public Transform Camera_ChamberControlAngle;
    public Transform Camera_CylinderSpinAngle;
    public Transform Camera_BulletLoadingAngle;
    public Transform Camera_FiringAngle;
    
    [HideInInspector]
    public bool FreezeControls;
    
    [HideInInspector]
    public bool ShowTutorial;
    [HideInInspector]
    public bool TriggerPulledOnce;

    public string _______ = "______";

	public string ______ = "______";
    

    public float testvalue =295;

    [HideInInspector]
	public GameObject UI;

	[HideInInspector]
	public string ChallengeText;
    /// <summary>
    /// Static, so one value is shared across instances; LoadingBullet clears it and ReadyToFire
    /// sets it.
    /// </summary>
    public static bool isShowBanner = false;

    private float PullTriggerButtonYPosition;

	void OnEnable()
    {
        TriggerPulledOnce = false;
    }

    // Use this for initialization
    void Start()
    {
        // Later steps depend on these references; CylinderFrameControl is the only helper left
        // enabled at the start.
        CylinderFrameScriptComponent = CylinderFrame.GetComponent<CylinderFrameControl>();
        ChamberSelectionScriptComponent = Bullet.GetComponent<ChamberSelection>();
        BulletAnimationScriptComponent = Bullet.GetComponent<TweenPosition>();
        BarrelMovementScriptComponent = Camera.main.GetComponent<BarrelMovement>();
        CameraAngleScript = Camera.main.GetComponent<CameraAngleController>();
        ChamberWhenFiringScriptComponent = Cylinder.GetComponent<ChamberWhenFiringController>();
        DisplayBulletAnimComponent = transform.GetComponent<DisplayBulletAnimation>();
        AudioScriptComponent = GameObject.Find("GameAudio").GetComponent<AudioScript>();

        GunState = (int)state.ReadyToOpen;
        GunPreviousState = (int)state.ReadyToOpen;
        FreezeControls = true;

        // GetInt returns 0 for a missing key, so the tutorial stays off unless the key holds
        // exactly 1.
        if (PlayerPrefs.GetInt("ShowTutorial") == 1)
        { ShowTutorial = true; }
        else { ShowTutorial = false; }

        CylinderFrameScriptComponent.enabled = true;
        ChamberSelectionScriptComponent.enabled = false;
        BarrelMovementScriptComponent.enabled = false;
        BulletAnimationScriptComponent.enabled = false;
        ChamberWhenFiringScriptComponent.enabled = false;
        DisplayBulletAnimComponent.enabled = false;

        //Instantiate the UI
        UI = Instantiate(UIPrefab, new Vector3(0, 10, 0), Quaternion.identity) as GameObject;

        if (RevmobManager.isadDisable)
        {
            UI.GetComponent<RevmobManager>().DisableAds();
        }
    }

    /// <summary>
    /// The ReadyToOpen check sits outside the chain below, which has no branch for it, so that
    /// state only shows its tutorial hint. A value with no branch still updates GunState and
    /// GunPreviousState.
    /// </summary>
    public void ChangeState(int newState)
    {
        GunPreviousState = GunState;
        GunState = newState;

        if (newState == (int)state.ReadyToOpen)
        {
            if (ShowTutorial)
            {
                UI.GetComponent<UI_Gameplay>().Tutorial_OpenCylinder.SetActive(true);
            }
        }

        if (newState == (int)state.LoadingBullet)
        {
            isShowBanner = false;
            AdjustPullTriggerButtonWithAds();

            CylinderFrameScriptComponent.enabled = false;

            // Only the first load, straight from ReadyToOpen, tweens the bullet in from 10 units
            // along z from the cylinder. From any other state, chamber selection is enabled at
            // once and controls unfreeze.
            if (GunPreviousState == (int)state.ReadyToOpen)
            {
                CameraAngleScript.CameraMoveTo(Camera_BulletLoadingAngle);
                BulletAnimationScriptComponent.from = new Vector3(Cylinder.transform.position.x, Cylinder.transform.position.y, Cylinder.transform.position.z + 10);
                BulletAnimationScriptComponent.to = new Vector3(BulletOverChamberPosition.position.x, BulletOverChamberPosition.position.y, BulletOverChamberPosition.position.z);
                BulletAnimationScriptComponent.Play(true);
                BulletAnimationScriptComponent.Reset();
            }
            else
            {
                StartLoadingBullet();
                FreezeControls = false;
            }

            if (ShowTutorial)
            {
                UI.GetComponent<UI_Gameplay>().Tutorial_OpenCylinder.SetActive(false);
                UI.GetComponent<UI_Gameplay>().Tutorial_LoadBullet.SetActive(true);
            }
        }

        else if (newState == (int)state.ReadyToClose)
        {
            CylinderFrameScriptComponent.enabled = true;
            ChamberSelectionScriptComponent.enabled = false;
            CameraAngleScript.CameraMoveTo(Camera_ChamberControlAngle);
            // Parenting the bullet to the cylinder makes later cylinder rotations carry it along.
            Bullet.transform.parent = Cylinder.transform;

            if (ShowTutorial)
            {
                UI.GetComponent<UI_Gameplay>().Tutorial_LoadBullet.SetActive(false);
                UI.GetComponent<UI_Gameplay>().Tutorial_CloseCylinder.SetActive(true);
            }
        }

        else if (newState == (int)state.ReadyToSpin)
        {
            CameraAngleScript.CameraMoveTo(Camera_CylinderSpinAngle);
            UI.GetComponent<UI_Gameplay>().ProceedButton.GetComponent<TweenAlpha>().Reset();
            UI.GetComponent<UI_Gameplay>().ProceedButton.SetActive(true);
            UI.GetComponent<UI_Gameplay>().ProceedButton.GetComponent<TweenAlpha>().Play(true);

            if (ShowTutorial)
            {
                UI.GetComponent<UI_Gameplay>().Tutorial_CloseCylinder.SetActive(false);
                UI.GetComponent<UI_Gameplay>().Tutorial_SpinCylinder.SetActive(true);
            }
        }

        else if (newState == (int)state.ReadyToFire)
        {
            // Invoke finds the method by name, so renaming DisableCylinderScript breaks this
            // without a compile error. The delay is half the camera move's duration.
            Invoke("DisableCylinderScript", CameraAngleScript.duration / 2);
                      
            BarrelMovementScriptComponent.enabled = true;
            CameraAngleScript.CameraMoveTo(Camera_FiringAngle);
            isShowBanner = true;
            AdjustPullTriggerButtonWithAds();
            UI.GetComponent<UI_Gameplay>().PullTriggerButton.SetActive(true);
            UI.GetComponent<UI_Gameplay>().PullTriggerButton.GetComponent<TweenAlpha>().Play(true);

            if (ShowTutorial)
            {
                UI.GetComponent<UI_Gameplay>().Tutorial_SpinCylinder.SetActive(false);
                UI.GetComponent<UI_Gameplay>().Tutorial_MoveBarrel.SetActive(true);
            }
        }

        else if (newState == (int)state.DisplayBulletThenLoadAgain)
        {
            BarrelMovementScriptComponent.enabled = false;
            ChamberWhenFiringScriptComponent.enabled = false;
            CameraAngleScript.CameraMoveTo(Camera_BulletLoadingAngle);
            // Puts the cylinder back under the frame, with the bullet still its child, so the
            // frame swing in DisplayBulletAnimation carries both.
            Cylinder.transform.parent = CylinderFrame.transform;
            DisplayBulletAnimComponent.enabled = true;

            if (ShowTutorial)
            {
                UI.GetComponent<UI_Gameplay>().Tutorial_MoveBarrel.SetActive(false);
            }
        }

    }

    void StartLoadingBullet()
    {
        ChamberSelectionScriptComponent.enabled = true;
    }

    /// <summary>
    /// Runs through Invoke after ReadyToFire. It stops cylinder control, snaps the z angle, then
    /// enables and runs the chamber check on the snapped angle.
    /// </summary>
    void DisableCylinderScript()
    {
        CylinderFrameScriptComponent.enabled = false;

        //The if conditions below are to fix angles by making angle multiples of 60 as required by the angle updater script

        if (Cylinder.transform.eulerAngles.z > 30 && Cylinder.transform.eulerAngles.z <= 90)
        { Cylinder.transform.rotation = Quaternion.Euler(0, 0, 60); }

        else if (Cylinder.transform.eulerAngles.z > 90 && Cylinder.transform.eulerAngles.z <= 150)
        { Cylinder.transform.rotation = Quaternion.Euler(0, 0, 120); }

        else if (Cylinder.transform.eulerAngles.z > 150 && Cylinder.transform.eulerAngles.z <= 210)
        { Cylinder.transform.rotation = Quaternion.Euler(0, 0, 180); }

        else if (Cylinder.transform.eulerAngles.z > 210 && Cylinder.transform.eulerAngles.z <= 270)
        { Cylinder.transform.rotation = Quaternion.Euler(0, 0, 240); }

        else if (Cylinder.transform.eulerAngles.z > 270 && Cylinder.transform.eulerAngles.z <= 330)
        { Cylinder.transform.rotation = Quaternion.Euler(0, 0, 300); }

        else if (Cylinder.transform.eulerAngles.z > 330 || Cylinder.transform.eulerAngles.z <= 30)
        { Cylinder.transform.rotation = Quaternion.Euler(0, 0, 0); }

        ChamberWhenFiringScriptComponent.enabled = true;
        ChamberWhenFiringScriptComponent.CheckChamberForBullet();

    }

    public void ProceedToShoot()
    {
        ChangeState((int)GameManagerScript.state.ReadyToFire);
    }

    /// <summary>
    /// Keeps a counter in PlayerPrefs under "ShowAd". At 2 or more, it calls ShowBanner(200) and
    /// resets the counter to 0; otherwise it calls ShowBanner(100) and adds one. The button's y is
    /// then read from the updated counter, so starting at 0, calls give counters 1, 2, 0 and y
    /// values -330, -260, -260.
    /// </summary>
    void AdjustPullTriggerButtonWithAds()
    {

        if (PlayerPrefs.GetInt("ShowAd") >= 2)
        {
            UI.GetComponent<RevmobManager>().ShowBanner(200);
            PlayerPrefs.SetInt("ShowAd", 0);
        }
        else if (PlayerPrefs.GetInt("ShowAd") < 2)
        {
            UI.GetComponent<RevmobManager>().ShowBanner(100);
            PlayerPrefs.SetInt("ShowAd", PlayerPrefs.GetInt("ShowAd") + 1);
        }

        SetPullTriggerButtonYPosition();


        UI.GetComponent<UI_Gameplay>().PullTriggerButton.transform.localPosition = new Vector3(0, PullTriggerButtonYPosition, 40);
       
    }

   

    void ShowAd()
    { }

    /// <summary>
    /// A counter outside 0 to 2 leaves the previous y unchanged. A negative stored count, for
    /// instance, keeps increasing through the else branch above.
    /// </summary>
    void SetPullTriggerButtonYPosition()
    {

        if (PlayerPrefs.GetInt("ShowAd") == 0)
        {
            PullTriggerButtonYPosition = -260;
        }
        else if (PlayerPrefs.GetInt("ShowAd") == 1)
        {
            PullTriggerButtonYPosition = -330;
        }
        else if (PlayerPrefs.GetInt("ShowAd") == 2)
        {
            PullTriggerButtonYPosition = -260;
        }
        
        
    }

    /// <summary>
    /// Turns ads off on the UI object whenever this manager is disabled.
    /// </summary>
    void OnDisable()
    {
        UI.GetComponent<RevmobManager>().DisableAds();
    }


}
