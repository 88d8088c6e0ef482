/*
 * Runs the same camera sequence as CameraAngleController, but against the ColtController on the
 * GameManager object. Start snaps to the starting angle, and one second later the camera eases to
 * the bullet-writing angle while the proceed button fades in. ProceedAfterWriting then eases to
 * the gun display angle and chains a move to the bullet-loading angle. Every CameraMoveTo call
 * freezes controls and a finished move releases them, except during the opening chain. In that
 * chain only the end of the bullet-loading move releases them, and it may also show the open-cover
 * tutorial. Pressing Q also calls ProceedAfterWriting.
 */
using UnityEngine;

public class ColtCameraController : MonoBehaviour {

	private ColtController ColtControllerScriptComponent;

	public float duration;
	private float TimerForLerp;

	private Vector3 PositionFrom;
	private Vector3 PositionTo;
	private Quaternion RotationFrom;
	private Quaternion RotationTo;

	bool animating = true;
	bool enableControlsAfterNextLerp;

	bool goIntoChamberControls;
	bool startSequenceFinished;

	void Start() {
		ColtControllerScriptComponent = GameObject.Find("GameManager").GetComponent<ColtController>();

		animating = false;
		// Do initial camera angle positioning at starting to avoid problems with lerping position to starting position
		// That Lerping issue was noticeable every time camera moved to starting position
		this.transform.position = ColtControllerScriptComponent.Camera_StartingAngle.position;
		this.transform.rotation = ColtControllerScriptComponent.Camera_StartingAngle.rotation;

		Invoke("MoveFromStartingToBulletWriting", 1f);
	}

	void Update() {
		if (animating == true) {
			// A move lasts about duration seconds, and SmoothStep eases both its start and its
			// end.
			TimerForLerp += Time.deltaTime / duration;
			if (TimerForLerp <= 1) {
				this.transform.position = Vector3.Lerp(PositionFrom, PositionTo, Mathf.SmoothStep(0f, 1f, TimerForLerp));
				this.transform.rotation = Quaternion.Lerp(RotationFrom, RotationTo, Mathf.SmoothStep(0f, 1f, TimerForLerp));
			} else if (TimerForLerp > 1) {
				TimerForLerp = 0;
				
				animating = false;

				// This is false during the opening chain, so the display-gun move ends with
				// controls still frozen.
				if (startSequenceFinished == true) {
					ColtControllerScriptComponent.FreezeControls = false;
				}

				// This flag is checked before the branch below sets it, so controls are released
				// only when the bullet-loading move finishes, not in the frame that starts it.
				if (enableControlsAfterNextLerp == true) {
					ColtControllerScriptComponent.FreezeControls = false;
					enableControlsAfterNextLerp = false;
					startSequenceFinished = true;

					if (ColtControllerScriptComponent.ShowTutorial == true) {
						ColtControllerScriptComponent.UI.GetComponent<UI_Gameplay>().Tutorial_Colt_OpenCover.SetActive(true);
					}
				}

				if (goIntoChamberControls == true) {
					CameraMoveTo(ColtControllerScriptComponent.Camera_BulletLoadingAngle);
					goIntoChamberControls = false;
					enableControlsAfterNextLerp = true;
				}
			}
		}

		// Q works at any time, even during a move, and starts the display-gun move from the
		// camera's current pose.
		if (Input.GetKeyDown ("q")) {
			ProceedAfterWriting();
		}
	}

	/// <summary>
	/// Starts from the current pose, so a call made during a move carries on smoothly from where
	/// the camera is.
	/// </summary>
	public void CameraMoveTo(Transform target) {
		PositionFrom = this.transform.position;
		PositionTo = target.position;
		RotationFrom = this.transform.rotation;
		RotationTo = target.rotation;
		TimerForLerp = 0;
		
		animating = true;
		
		ColtControllerScriptComponent.FreezeControls = true;
	}

	private void MoveFromStartingToBulletWriting() {
		CameraMoveTo(ColtControllerScriptComponent.Camera_BulletWritingAngle);
		ColtControllerScriptComponent.UI.GetComponent<UI_Gameplay>().ProceedButton.GetComponent<TweenAlpha>().Reset();
		ColtControllerScriptComponent.UI.GetComponent<UI_Gameplay>().ProceedButton.SetActive(true);
		ColtControllerScriptComponent.UI.GetComponent<UI_Gameplay>().ProceedButton.GetComponent<TweenAlpha>().Play(true);
	}

	public void ProceedAfterWriting() {
		CameraMoveTo(ColtControllerScriptComponent.Camera_DisplayGun);
		goIntoChamberControls = true;
	}
}
