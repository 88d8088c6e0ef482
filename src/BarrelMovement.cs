/*
 * Moves the object it is attached to around a look-at target when the player drags the mouse.
 * Start picks the GameManager's ColtController when the loaded level is "Gun_Colt", and its
 * GameManagerScript otherwise. GetFreezeControls reads FreezeControls from whichever one was
 * picked, and input is ignored while that flag is set. A drag has no effect until the pointer has
 * moved more than SwipeThreshold pixels on either axis. After that, each frame shifts the object
 * in world X and Y, clamps both to the range -1 to 1, and turns it to face CameraLookAtTransform.
 */
using UnityEngine;

public class BarrelMovement : MonoBehaviour {

	private GameManagerScript GameManagerScriptComponent;
	private ColtController ColtGunScriptComponent;

	public Transform CameraLookAtTransform;
	public float speed;

	private float xDegrees;
	private float yDegrees;
	private Quaternion lookRotation;
	private Transform CameraTransform;

	/// <summary>
	/// Set to 7 in Start, so pressing at x = 100 and dragging to x = 108 gives 8 &gt; 7 and starts
	/// the drag.
	/// </summary>
	private int SwipeThreshold;
	private float xPosition;
	private float yPosition;
	private bool swipe;
	private bool isCurrentGunColt;

	/// <summary>
	/// Clearing swipe here makes a re-enabled object wait for a new drag past the threshold instead
	/// of moving at once.
	/// </summary>
	void OnEnable() {
		swipe = false;
	}

	// Use this for initialization
	void Start () {
		if (Application.loadedLevelName == "Gun_Colt") {
			isCurrentGunColt = true;
		}

		// Only one of the two references is filled in, and GetFreezeControls uses isCurrentGunColt
		// to pick the one that is not null.
		if (isCurrentGunColt == true) {
			ColtGunScriptComponent = GameObject.Find ("GameManager").GetComponent<ColtController> ();
			GameManagerScriptComponent = null;
		} else {
			GameManagerScriptComponent = GameObject.Find ("GameManager").GetComponent<GameManagerScript> ();
			ColtGunScriptComponent = null;
		}
		
		CameraTransform = this.transform;
		SwipeThreshold = 7;
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetMouseButtonDown(0) && GetFreezeControls() == false) {
			xPosition = Input.mousePosition.x;
			yPosition = Input.mousePosition.y;
		}

		if (Input.GetMouseButton(0) && GetFreezeControls() == false) {
			if (swipe == false) {
				if (xPosition - Input.mousePosition.x > SwipeThreshold || Input.mousePosition.x - xPosition > SwipeThreshold) {	
					swipe = true;
				} else if (yPosition - Input.mousePosition.y > SwipeThreshold || Input.mousePosition.y - yPosition > SwipeThreshold) {
					swipe = true;
				}
			} 

			

			if (swipe == true) {
				// The mouse axis deltas are negated so the object moves against the drag
				// direction, and speed scales them into world units per frame.
				xDegrees = -Input.GetAxis ("Mouse X") * speed;
				yDegrees = -Input.GetAxis ("Mouse Y") * speed;

				CameraTransform.Translate(xDegrees, yDegrees, 0, Space.World);

				// Clamping after the move keeps the position inside the square from -1 to 1; for
				// example, a move to x = 1.3 is pulled back to x = 1 while y and z stay as they
				// are.
				if (CameraTransform.position.x < -1f) {
					CameraTransform.position = new Vector3(-1f, CameraTransform.position.y, CameraTransform.position.z);
				} else if (CameraTransform.position.x > 1f) {
					CameraTransform.position = new Vector3(1f, CameraTransform.position.y, CameraTransform.position.z);
				}

				if (CameraTransform.position.y < -1f) {
					CameraTransform.position = new Vector3(CameraTransform.position.x, -1f, CameraTransform.position.z);
				} else if (CameraTransform.position.y > 1f) {
					CameraTransform.position = new Vector3(CameraTransform.position.x, 1f, CameraTransform.position.z);
				}

				// Aiming again after the clamp keeps the target centred, however the position was
				// limited.
				CameraTransform.LookAt (CameraLookAtTransform);
			}
		}
		
		if (Input.GetMouseButtonUp(0) && GetFreezeControls() == false) {
			swipe = false;
		}
	}



	private bool GetFreezeControls() {
		if (isCurrentGunColt == true) {
			return ColtGunScriptComponent.FreezeControls;
		} else {
			return GameManagerScriptComponent.FreezeControls;
		}
	}
}
