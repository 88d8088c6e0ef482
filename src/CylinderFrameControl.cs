/*
 * Drives a revolver's cylinder frame and cylinder from player input, based on the gun state held
 * by GameManagerScript. Each frame, Update routes on GunState. Vertical touch drags swing the
 * frame open until it reaches the swivel limit and switches to LoadingBullet. They also swing it
 * back until it closes, which switches to ReadyToSpin and unparents the cylinder. In ReadyToSpin,
 * a vertical mouse drag sets a spin speed that decays and then snaps the cylinder onto a 60-degree
 * chamber angle, with sounds and pitch following that speed. The angle field and spin flags carry
 * state between frames; OnEnable clears the flags.
 */
using UnityEngine;

public class CylinderFrameControl : MonoBehaviour {


    /// <summary>
    /// Found by the object name GameManager; every handler reads GunState, FreezeControls, the
    /// swivel angle and the audio component through it.
    /// </summary>
    private GameManagerScript GameManagerScriptComponent;
    /// <summary>
    /// Cached in Start; the close handler unparents it, and the spin handler reads and writes its
    /// rotation every frame from then on.
    /// </summary>
    private Transform CylinderChildObject;

    /// <summary>
    /// speed and friction both scale a touch's vertical delta into degrees of swing. For example, a
    /// delta of -20 with speed 0.5 and friction 0.8 moves angle by -8. lerpSpeed sets how fast the
    /// frame eases toward that angle.
    /// </summary>
    public float speed, friction, lerpSpeed;

    /// <summary>
    /// Frame swing in degrees around z: 0 is closed and -CylinderSwivelOutAngle is fully open, and
    /// both drag handlers clamp it to that range.
    /// </summary>
    [HideInInspector]
    public float angle;

    /// <summary>
    /// Only z is used; spinSpeed.z times spinRotationSpeed gives the degrees the cylinder turns
    /// each frame.
    /// </summary>
    Vector3 spinSpeed;

    /// <summary>
    /// Smoothed drag speed, which becomes spinSpeed on the first frame after the drag ends.
    /// </summary>
    Vector3 avgSpeed;
    /// <summary>
    /// Set while a qualifying spin drag is held; the first non-drag frame in ReadyToSpin consumes
    /// it to launch the spin.
    /// </summary>
    bool dragging;
    /// <summary>
    /// The Rotate call using this is not scaled by Time.deltaTime, so the turn rate follows the
    /// frame rate.
    /// </summary>
    public float spinRotationSpeed = 10;
    /// <summary>
    /// Each frame spinSpeed moves toward zero by the fraction Time.deltaTime * spinLerpSpeed; at
    /// 0.016 s with 1 that removes 1.6 percent.
    /// </summary>
    public float spinLerpSpeed = 1;
    /// <summary>
    /// A multiple of 60 chosen from the cylinder's current z angle and spin direction; the cylinder
    /// snaps there when it slows down.
    /// </summary>
    float nextChamberAtAngle;
    // This bool is basically true if it's spinning right, false if it's spinning left;
    // This is needed so when I slow the Cylinder, it gets precise angles
    bool spinDirection;
    /// <summary>
    /// Once the absolute spin speed drops below this, the cylinder starts homing on a chamber angle
    /// while it keeps turning.
    /// </summary>
    public float CylinderStoppingSpeed;

    Quaternion fromRotation; 
	Quaternion toRotation;

    /// <summary>
    /// Gates all spinning, snapping and spin sounds. Every new press clears it, so rotation and
    /// decay pause until that press passes the swipe distance.
    /// </summary>
    bool cylinderSpinReady;
    /// <summary>
    /// Set by the first release seen in the spin handler and cleared only in OnEnable.
    /// </summary>
    bool spinStateReady;
    /// <summary>
    /// Screen y where the current press began, used as the origin for the swipe-distance test.
    /// </summary>
    float yPosition;
    /// <summary>
    /// On first enable this runs before Start, so it looks up the manager itself. On later
    /// re-enables Start does not run again, and clearing both flags makes spinning wait for a fresh
    /// release and swipe.
    /// </summary>
    void OnEnable()
    {
        if (GameManagerScriptComponent == null)
        {
            GameManagerScriptComponent = GameObject.Find("GameManager").GetComponent<GameManagerScript>();
        }
        cylinderSpinReady = false;
        spinStateReady = false;

        // With TriggerPulledOnce set, angle starts at the fully open limit. On the very first
        // enable, Start runs afterwards and resets angle to 0.
        if (GameManagerScriptComponent.TriggerPulledOnce == true)
        {
            angle = -(GameManagerScriptComponent.CylinderSwivelOutAngle);
        }
    }

	// Use this for initialization
	void Start () {

        GameManagerScriptComponent = GameObject.Find("GameManager").GetComponent<GameManagerScript>();

        // Cached so the spin handler can read and rotate the cylinder each frame without looking
        // it up.
        CylinderChildObject = GameManagerScriptComponent.Cylinder.transform;

        angle = 0;

        fromRotation = transform.rotation;
        toRotation = transform.rotation;
	}
	
	// Update is called once per frame
	void Update () {
        // ReadyToSpin and ReadyToFire share the spin handler. Inside it, they differ by checking
        // GunState.
        switch (GameManagerScriptComponent.GunState)
        {
            // Ready to open State:
            case (int)GameManagerScript.state.ReadyToOpen:
                State_ReadyToOpen();
            break;
            
            // Loading Bullet State:
            case (int)GameManagerScript.state.LoadingBullet:
                State_LoadingBullet();
            break;

            // Ready to Close State:
            case (int)GameManagerScript.state.ReadyToClose:
                State_ReadyToClose();
            break;

            // Ready to Spin State:
            case (int)GameManagerScript.state.ReadyToSpin:
                State_ReadyToSpin();
            break;

            //Player Just Shot and can Spin the Cylinder again:
            case (int)GameManagerScript.state.ReadyToFire:
                State_ReadyToSpin();
            break;
        }

	}

    void State_ReadyToOpen()
    {
        // Only the first touch counts, and only on frames where it moved, so the easing below also
        // halts when the finger stops.
        if (Input.touchCount > 0)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Moved && !GameManagerScriptComponent.FreezeControls)
            {
                // With positive speed and friction, a downward drag (negative delta y) swings the
                // frame toward negative, open angles.
                angle += Input.touches[0].deltaPosition.y * speed * friction;
                if (angle > 0)
                {
                    angle = 0;
                }
                else if (angle < -(GameManagerScriptComponent.CylinderSwivelOutAngle - 2))
                {
                    // The open test sits 2 degrees short of the limit and then snaps to it. For
                    // example, with a swivel angle of 90, passing -88 sets -90 and switches to
                    // LoadingBullet.
                    angle = -(GameManagerScriptComponent.CylinderSwivelOutAngle);
                    GameManagerScriptComponent.ChangeState((int)GameManagerScript.state.LoadingBullet);
                    GameManagerScriptComponent.AudioScriptComponent.PlayChamberOpenSound();

                }

                fromRotation = transform.localRotation;
                toRotation = Quaternion.Euler(0, 0, angle);

                // Moves only part of the way each frame: at deltaTime 0.016 and lerpSpeed 10 it
                // covers 16 percent of the gap; Quaternion.Lerp clamps a t above 1.
                transform.localRotation = Quaternion.Lerp(fromRotation, toRotation, (Time.deltaTime) * lerpSpeed);
            }
        }
    }

    void State_LoadingBullet()
    {
        // Loading Bullet state, doesn't do anything, other GameObjects control the Loading process.
    }

    void State_ReadyToClose()
    {
        if (Input.touchCount > 0)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Moved && !GameManagerScriptComponent.FreezeControls)
            {
                // Same drag mapping as opening, but reaching the open limit here only clamps, with
                // no state change.
                angle += Input.touches[0].deltaPosition.y * speed * friction;
                if (angle > 0)
                {
                    angle = 0;
                }
                else if (angle < -(GameManagerScriptComponent.CylinderSwivelOutAngle))
                {

                    angle = -(GameManagerScriptComponent.CylinderSwivelOutAngle);
                }

                fromRotation = transform.localRotation;
                toRotation = Quaternion.Euler(0, 0, angle);

                transform.localRotation = Quaternion.Lerp(fromRotation, toRotation, (Time.deltaTime) * lerpSpeed);

                // Closes once angle is within 2 degrees of 0; the snap to identity overrides the
                // partial Lerp just applied.
                if (angle > -2)
                {
                    // Reset all rotation vars:

                    transform.localRotation = Quaternion.Euler(0, 0, 0);
                    GameManagerScriptComponent.ChangeState((int)GameManagerScript.state.ReadyToSpin);

                    // From here on the cylinder has no parent, so the spin handler's rotation and
                    // eulerAngles are its world values.
                    CylinderChildObject.transform.parent = null;
                    GameManagerScriptComponent.AudioScriptComponent.PlayChamberClosedSound();
                }
            }
        }
    }

    void State_ReadyToSpin()
    {
        // A release is needed before a spin gesture counts. This keeps the touch that closed the
        // cylinder from being read as a flick. Only that first release resets the smoothed speed,
        // so a drag from the last round cannot leak into this one; later releases launch below.
        if (Input.GetMouseButtonUp(0) && !spinStateReady)
        {
            spinStateReady = true;
            avgSpeed = new Vector3(0, 0, 0);
            dragging = false;
        }
        if (spinStateReady == true)
        {
            // A press records its start height and suspends spinning until it travels far enough.
            if (Input.GetMouseButtonDown(0))
            {
                yPosition = Input.mousePosition.y;
                cylinderSpinReady = false;
            }
            if (Input.GetMouseButton(0))
            {
                // The press must move more than ScreenSwipeThreshold / 1.5 pixels up or down; a
                // threshold of 60 needs 40 pixels.
                if (yPosition - Input.mousePosition.y > GameManagerScriptComponent.ScreenSwipeThreshold / 1.5f || Input.mousePosition.y - yPosition > GameManagerScriptComponent.ScreenSwipeThreshold / 1.5f)
                {
                    cylinderSpinReady = true;
                    dragging = true;
                }
            }
        }

        if (cylinderSpinReady == true)
        {
            if (Input.GetMouseButtonDown(0) && !GameManagerScriptComponent.FreezeControls)
            {
                dragging = true;
            }

            // Spin input is only read in ReadyToSpin. ReadyToFire shares this method but blocks new
            // drags.
            if (Input.GetMouseButton(0) && dragging && !GameManagerScriptComponent.FreezeControls && GameManagerScriptComponent.GunState == (int)GameManagerScript.state.ReadyToSpin)
            {

                // During the drag the cylinder follows the pointer directly: the negated vertical
                // mouse movement is applied by the Rotate call below.
                spinSpeed = new Vector3(0, 0, -Input.GetAxis("Mouse Y"));
                // Vector3.Lerp clamps t to 1, so at deltaTime 0.02 or more avgSpeed copies the
                // latest sample; at 0.016 it moves 80 percent.
                avgSpeed = Vector3.Lerp(avgSpeed, spinSpeed, Time.deltaTime * 50f);

            }
            else if (GameManagerScriptComponent.GunState == (int)GameManagerScript.state.ReadyToSpin)
            {
                // Runs on the first frame after the drag ends, whether by release or by
                // FreezeControls; the smoothed drag speed becomes the launch speed.
                if (dragging)
                {
                    spinSpeed = avgSpeed;
                    dragging = false;
                }
                float t = Time.deltaTime * spinLerpSpeed;
                spinSpeed = Vector3.Lerp(spinSpeed, Vector3.zero, t);

                // For example, with CylinderStoppingSpeed 0.3, a speed of 0.25 either way starts
                // homing.
                if (spinSpeed.z > -(CylinderStoppingSpeed) && spinSpeed.z < CylinderStoppingSpeed)
                {
                    // The target is recomputed each slow frame while speed is nonzero. After a
                    // snap sets it to 0, the stored direction and target are re-applied every
                    // frame.
                    if (spinSpeed.z != 0)
                    {
                        if (spinSpeed.z > 0)
                        {
                            spinDirection = true;
                            // Euler angles are always reported between 0 and 360, also when rotating counter clockwise.
                            if (CylinderChildObject.transform.eulerAngles.z < 360 && CylinderChildObject.transform.eulerAngles.z > 299)
                            {
                                // The positive branch targets the lower edge of the current
                                // 60-degree sector, so 315 targets 300. The ranges overlap that
                                // edge by one degree, so an overshoot to 299.5 still targets 300.
                                nextChamberAtAngle = 300;
                            }
                            else if (CylinderChildObject.transform.eulerAngles.z < 300 && CylinderChildObject.transform.eulerAngles.z > 239)
                            {
                                nextChamberAtAngle = 240;
                            }
                            else if (CylinderChildObject.transform.eulerAngles.z < 240 && CylinderChildObject.transform.eulerAngles.z > 179)
                            {
                                nextChamberAtAngle = 180;
                            }
                            else if (CylinderChildObject.transform.eulerAngles.z < 180 && CylinderChildObject.transform.eulerAngles.z > 119)
                            {
                                nextChamberAtAngle = 120;
                            }
                            else if (CylinderChildObject.transform.eulerAngles.z < 120 && CylinderChildObject.transform.eulerAngles.z > 59)
                            {
                                nextChamberAtAngle = 60;
                            }
                            else if (CylinderChildObject.transform.eulerAngles.z < 60 && CylinderChildObject.transform.eulerAngles.z >= 0)
                            {
                                nextChamberAtAngle = 0;
                            }
                        }
                        else if (spinSpeed.z < 0)
                        {

                            spinDirection = false;

                            if (CylinderChildObject.transform.eulerAngles.z > 0 && CylinderChildObject.transform.eulerAngles.z <= 60)
                            {
                                // The negative branch targets the upper edge instead, so 45
                                // targets 60. An angle of exactly 0 matches no range here, so the
                                // previous target is kept.
                                nextChamberAtAngle = 60;
                            }
                            else if (CylinderChildObject.transform.eulerAngles.z > 60 && CylinderChildObject.transform.eulerAngles.z <= 120)
                            {
                                nextChamberAtAngle = 120;
                            }
                            else if (CylinderChildObject.transform.eulerAngles.z > 120 && CylinderChildObject.transform.eulerAngles.z <= 180)
                            {
                                nextChamberAtAngle = 180;
                            }
                            else if (CylinderChildObject.transform.eulerAngles.z > 180 && CylinderChildObject.transform.eulerAngles.z <= 240)
                            {
                                nextChamberAtAngle = 240;
                            }
                            else if (CylinderChildObject.transform.eulerAngles.z > 240 && CylinderChildObject.transform.eulerAngles.z <= 300)
                            {
                                nextChamberAtAngle = 300;
                            }
                            else if (CylinderChildObject.transform.eulerAngles.z > 300 && CylinderChildObject.transform.eulerAngles.z <= 360)
                            {
                                // 360 is the same orientation as 0, so this meets the other
                                // branch's 0 target.
                                nextChamberAtAngle = 360;
                            }

                        }
                    }
                    if (spinDirection == true)
                    {
                        // Snaps once the angle is within 1 degree above the lower-edge target,
                        // such as 300.8 for 300, or at once if it is already at or below it.
                        if (CylinderChildObject.transform.eulerAngles.z - nextChamberAtAngle < 1)
                        {
                            spinSpeed.z = 0;
                            // Writing the exact angle removes any sub-degree remainder so the
                            // chamber lines up.
                            CylinderChildObject.transform.rotation = Quaternion.Euler(0, 0, nextChamberAtAngle);
                            // The sound check stops the repeated snap on later frames from
                            // replaying the stop sound.
                            if (GameManagerScriptComponent.AudioScriptComponent.isSpinningSoundPlaying() == true)
                            {
                                GameManagerScriptComponent.AudioScriptComponent.StopCylinderSpinningSound();
                                GameManagerScriptComponent.AudioScriptComponent.PlayCylinderStopSound();
                            }
                        }
                    }
                    else if (spinDirection == false)
                    {
                        // Mirror test for the upper-edge target: 59.2 against 60 snaps.
                        if (nextChamberAtAngle - CylinderChildObject.transform.eulerAngles.z < 1)
                        {
                            spinSpeed.z = 0;
                            CylinderChildObject.transform.rotation = Quaternion.Euler(0, 0, nextChamberAtAngle);
                            if (GameManagerScriptComponent.AudioScriptComponent.isSpinningSoundPlaying() == true)
                            {
                                GameManagerScriptComponent.AudioScriptComponent.StopCylinderSpinningSound();
                                GameManagerScriptComponent.AudioScriptComponent.PlayCylinderStopSound();
                            }
                        }
                    }
                }
            }

            // Turns spinSpeed.z * spinRotationSpeed degrees this frame, for example 0.5 * 10 = 5.
            // This also runs during drags and in ReadyToFire.
            CylinderChildObject.transform.Rotate(-CylinderChildObject.transform.forward * spinSpeed.z * spinRotationSpeed);

            // This dead zone runs every frame while cylinderSpinReady is set. While the speed stays
            // near zero, a playing spinning sound gives way to the stop sound once.
            if (spinSpeed.z > -0.1f && spinSpeed.z < 0.1f)
            {
                if (GameManagerScriptComponent.AudioScriptComponent.isSpinningSoundPlaying())
                {
                    GameManagerScriptComponent.AudioScriptComponent.StopCylinderSpinningSound();
                    GameManagerScriptComponent.AudioScriptComponent.PlayCylinderStopSound();
                }
            }
            else if (spinSpeed.z != 0 && GameManagerScriptComponent.AudioScriptComponent.isSpinningSoundPlaying() == false)
            {
                // A speed of 0.1 or more in either direction starts the spinning sound if it is
                // silent.
                GameManagerScriptComponent.AudioScriptComponent.PlayCylinderSpinningSound();
            }
            // The signed speed drives pitch on every frame in which spinning is active.
            GameManagerScriptComponent.AudioScriptComponent.AdjustPitch(spinSpeed.z);
        }

        // In ReadyToFire any leftover spin is cut off, and its sound is stopped when a shot is taken.
        if (GameManagerScriptComponent.AudioScriptComponent.isSpinningSoundPlaying() == true && GameManagerScriptComponent.GunState == (int)GameManagerScript.state.ReadyToFire)
        {
            spinSpeed.z = 0;
            GameManagerScriptComponent.AudioScriptComponent.StopCylinderSpinningSound();
            GameManagerScriptComponent.AudioScriptComponent.PlayCylinderStopSound();
        }
    } // End of State_ReadyToSpin();

    public void ProceedToShoot()
    {
        // In ReadyToFire, Update still routes to State_ReadyToSpin, but new drags and the
        // decay-and-snap branch no longer run there.
        GameManagerScriptComponent.ChangeState((int)GameManagerScript.state.ReadyToFire);
    }

}
