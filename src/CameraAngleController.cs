/*
 * Takes the camera through a chain of eased moves between angle transforms held by
 * GameManagerScript, and freezes player controls during each move. Start snaps the camera to the
 * starting angle. One second later it eases to the bullet-writing angle while the proceed button
 * fades in. ProceedAfterWriting then moves to the gun display angle, and when that move ends,
 * Update chains a further move to the chamber-control angle. When that last move ends, controls
 * are unfrozen and the open-cylinder tutorial may appear.
 */
using UnityEngine;

public class CameraAngleController : MonoBehaviour {

	private GameManagerScript GameManagerScriptComponent;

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
		GameManagerScriptComponent = GameObject.Find("GameManager").GetComponent<GameManagerScript>();

		animating = false;
		// Do initial camera angle positioning at starting to avoid problems with lerping position to starting position
		// That Lerping issue was noticeable every time camera moved to starting position
		this.transform.position = GameManagerScriptComponent.Camera_StartingAngle.position;
		this.transform.rotation = GameManagerScriptComponent.Camera_StartingAngle.rotation;

		Invoke("MoveFromStartingToBulletWriting", 1f);
	}

	void Update() {
		if (animating == true) {
			// Dividing by duration makes a move last about duration seconds; with duration 2 at 60
			// frames per second the timer gains 1/120 each frame. SmoothStep eases both the start
			// and the end of the move.
			TimerForLerp += Time.deltaTime / duration;
			if (TimerForLerp <= 1) {
				this.transform.position = Vector3.Lerp(PositionFrom, PositionTo, Mathf.SmoothStep(0f, 1f, TimerForLerp));
				this.transform.rotation = Quaternion.Lerp(RotationFrom, RotationTo, Mathf.SmoothStep(0f, 1f, TimerForLerp));
			} else if (TimerForLerp > 1) {
				TimerForLerp = 0;
				
				animating = false;

				// This is false during the opening chain, so the moves in that chain leave
				// controls frozen; after the chain, every finished move unfreezes them.
				if (startSequenceFinished == true) {
					GameManagerScriptComponent.FreezeControls = false;
				}
				
				// This flag is checked before the goIntoChamberControls branch sets it. As a
				// result, the frame that ends the gun display move does not unfreeze controls;
				// that happens only when the following chamber-control move ends.
				if (enableControlsAfterNextLerp == true) {
					GameManagerScriptComponent.FreezeControls = false;
					enableControlsAfterNextLerp = false;
					startSequenceFinished = true;

					if (GameManagerScriptComponent.ShowTutorial == true) {
						GameManagerScriptComponent.UI.GetComponent<UI_Gameplay>().Tutorial_OpenCylinder.SetActive(true);
					}
				}

				if (goIntoChamberControls == true) {
					CameraMoveTo(GameManagerScriptComponent.Camera_ChamberControlAngle);
					goIntoChamberControls = false;
					enableControlsAfterNextLerp = true;
				}
			}
		}
	}

	/// <summary>
	/// Takes the current pose as the start point, so a call made during a move carries on from
	/// wherever the camera is. Every call freezes controls, and only the completion branch in
	/// Update releases them.
	/// </summary>
	public void CameraMoveTo(Transform target) {
		PositionFrom = this.transform.position;
		PositionTo = target.position;
		RotationFrom = this.transform.rotation;
		RotationTo = target.rotation;
		TimerForLerp = 0;
		
		animating = true;
		
		GameManagerScriptComponent.FreezeControls = true;
	}

	private void MoveFromStartingToBulletWriting() {
		CameraMoveTo(GameManagerScriptComponent.Camera_BulletWritingAngle);
		GameManagerScriptComponent.UI.GetComponent<UI_Gameplay>().ProceedButton.GetComponent<TweenAlpha>().Reset();
		GameManagerScriptComponent.UI.GetComponent<UI_Gameplay>().ProceedButton.SetActive(true);
		GameManagerScriptComponent.UI.GetComponent<UI_Gameplay>().ProceedButton.GetComponent<TweenAlpha>().Play(true);
	}

	public void ProceedAfterWriting() {
		CameraMoveTo(GameManagerScriptComponent.Camera_DisplayGun);
		goIntoChamberControls = true;
	}
}
