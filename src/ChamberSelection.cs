/*
 * Handles cylinder input in three paths that share xDeg, ClosestSlotAngle, toRotation and a set of
 * flags. A sideways drag spins the cylinder freely and tracks the nearest slot. A tap on a Quad
 * collider picks a slot directly. A downward drag, or a tap once the cylinder has reached its
 * slot, starts the slide into the chamber. The first drag direction to pass ScreenSwipeThreshold
 * decides whether the gesture is a spin or a slide, and all input waits while FreezeControls is
 * set.
 */
using UnityEngine;

/// <summary>
/// Rotates the cylinder through six 60-degree slots by swipe or by tapping a Quad, then slides it
/// back until BulletInChamberLimit's z, which enters the ReadyToClose state.
/// </summary>
public class ChamberSelection : MonoBehaviour {

	private GameManagerScript GameManagerScriptComponent;

	public int speed;
	public float friction;
	public float lerpSpeed;

	//Value used for rotation.
	private float xDeg;
	private Quaternion fromRotation;
	private Quaternion toRotation;
	private Quaternion bulletFromRotation;
	private Quaternion bulletToRotation;
	private float ClosestSlotAngle;
	private float xPosition;
	private float yPosition;
	
	//Control switches
	private bool swipeDown;
	private bool swipeSide;
	private bool chamberSelect;
	private bool slidingIntoChamber;
	public bool tapDown;

	private float BulletInChamberLimitZvalue;

	public GameObject Quad0;
	public GameObject Quad60;
	public GameObject Quad120;
	public GameObject Quad180;
	public GameObject Quad240;
	public GameObject Quad360;
	public GameObject[] Quad;
	/// <summary>
	/// The first frame of a sideways spin turns this off, and only OnEnable turns it back on, so
	/// Quad taps are ignored after a spin until the object is enabled again.
	/// </summary>
	private bool isTouchOn = true;

	void OnEnable() {
		isTouchOn = true;

		// OnEnable can run before Start, so the manager is also looked up here for the first
		// enable.
		if (GameManagerScriptComponent == null) {
			GameManagerScriptComponent = GameObject.Find("GameManager").GetComponent<GameManagerScript>();
		}

		swipeDown = false;

		// Once the trigger has been pulled, the current z angle is snapped to the nearest multiple
		// of 60, with each slot covering 30 degrees on either side. For example, z = 100 falls
		// between 90 and 150 and gives 120, and z = 345 gives 0.
		if (GameManagerScriptComponent.TriggerPulledOnce == true) {
			if (this.transform.eulerAngles.z > 30f && this.transform.eulerAngles.z <= 90f) {
				xDeg = 60;
				toRotation = Quaternion.Euler (0, 0, 60);
			} else if (this.transform.eulerAngles.z > 90f && this.transform.eulerAngles.z <= 150f) {
				xDeg = 120;
				toRotation = Quaternion.Euler (0, 0, 120);
			} else if (this.transform.eulerAngles.z > 150f && this.transform.eulerAngles.z <= 210f) {
				xDeg = 180;
				toRotation = Quaternion.Euler (0, 0, 180);
			} else if (this.transform.eulerAngles.z > 210f && this.transform.eulerAngles.z <= 270f) {
				xDeg = 240;
				toRotation = Quaternion.Euler (0, 0, 240);
			} else if (this.transform.eulerAngles.z > 270f && this.transform.eulerAngles.z <= 330f) {
				xDeg = 300;
				toRotation = Quaternion.Euler (0, 0, 300);
			} else if (this.transform.eulerAngles.z > 330f || this.transform.eulerAngles.z <= 30) {
				xDeg = 0;
				toRotation = Quaternion.Euler (0, 0, 0);
			}
		}
	}
	
	// Use this for initialization
	void Start () {
		GameManagerScriptComponent = GameObject.Find("GameManager").GetComponent<GameManagerScript>();

		BulletInChamberLimitZvalue = GameManagerScriptComponent.BulletInChamberLimit.position.z;

		xDeg = 0;
		
		fromRotation = this.transform.rotation;
		toRotation = this.transform.rotation;
	}
	
	// Update is called once per frame
	void Update () {

		if (Input.GetMouseButtonDown(0) && GameManagerScriptComponent.FreezeControls == false) {
			xPosition = Input.mousePosition.x;
			yPosition = Input.mousePosition.y;
		}

		if (Input.GetMouseButton(0) && GameManagerScriptComponent.FreezeControls == false) {
			if (swipeDown == false && swipeSide == false) {
				// The sideways test runs first, so a diagonal drag past the threshold on both axes
				// counts as a spin. Only a downward move can start a slide.
				if (xPosition - Input.mousePosition.x > GameManagerScriptComponent.ScreenSwipeThreshold || Input.mousePosition.x - xPosition > GameManagerScriptComponent.ScreenSwipeThreshold) {
					swipeSide = true;
				} else if (yPosition - Input.mousePosition.y > GameManagerScriptComponent.ScreenSwipeThreshold) {	//Only below, cause there is no change in X as the barrel should swipe down.
					swipeDown = true;
					this.transform.rotation = Quaternion.Euler (0, ClosestSlotAngle, 0);
					slidingIntoChamber = true;
				}
			}
			
			if (swipeSide == true && tapDown == false) {
				Debug.Log ("SwipeMovment");
				isTouchOn = false;

				xDeg -= Input.GetAxis ("Mouse X") * speed * friction;
				
				// Only one wrap is applied per frame; for example, -5 becomes 355 and 370 becomes
				// 10.
				if (xDeg > 360) {
					xDeg = xDeg - 360;
				} else if (xDeg < 0) {
					xDeg = 360 + xDeg;
				}
				
				fromRotation = this.transform.rotation;
				toRotation = Quaternion.Euler (0, 0, xDeg);
				
				// Lerping by Time.deltaTime * lerpSpeed makes the cylinder trail the dragged angle
				// instead of jumping to it.
				this.transform.rotation = Quaternion.Lerp (fromRotation, toRotation, Time.deltaTime * lerpSpeed);

				// Maps the dragged angle to the nearest slot for use on release or when sliding;
				// for example, xDeg 95 gives 120 and xDeg 355 gives 0.
				if (xDeg > 30 && xDeg <= 90f) {
					ClosestSlotAngle = 60;
				} else if (xDeg > 90f && xDeg <= 150f) {
					ClosestSlotAngle = 120;
				} else if (xDeg > 150f && xDeg <= 210f) {
					ClosestSlotAngle = 180;
				} else if (xDeg > 210f && xDeg <= 270f) {
					ClosestSlotAngle = 240;
				} else if (xDeg > 270f && xDeg <= 330f) {
					ClosestSlotAngle = 300;
				} else if (xDeg > 330f || xDeg <= 30) {
					ClosestSlotAngle = 0;
				}
			}
			
			
			// A ray is cast on every held frame until a tap is registered. Any hit updates
			// fromRotation, but only a collider whose name starts with "Quad" selects a slot.
			RaycastHit touch; 
			Ray cast = Camera.main.ScreenPointToRay(Input.mousePosition); 
			if(Physics.Raycast(cast,out touch) && tapDown == false) { 
				fromRotation = this.transform.rotation;
				if(touch.collider.gameObject.name.StartsWith("Quad") && isTouchOn == true) { 
					tapDown = true;
					ClosestSlotAngle = TouchAngle(touch.collider.gameObject);
					toRotation = Quaternion.Euler(0, 0, ClosestSlotAngle);
				}
			}
		}
		
		if (tapDown == true) {
			this.transform.rotation = Quaternion.Lerp(this.transform.rotation, toRotation , Time.deltaTime * lerpSpeed);
			// Rounded euler z must equal the slot exactly, so the lerp must approach it within 0.5
			// degrees; a z that rounds to 360 counts as slot 0.
			if (Mathf.Round (this.transform.eulerAngles.z) % 360 == ClosestSlotAngle) {
				chamberSelect = true;
				slidingIntoChamber = true;
				swipeDown = true;
			}
		} else if (tapDown == false && Input.GetMouseButtonUp(0) && GameManagerScriptComponent.FreezeControls == false) {
			// On release, the target and xDeg are set to the slot. This frame does not rotate the
			// cylinder; from the next frame the branch below eases it onto the slot at five times
			// lerpSpeed.
			toRotation = Quaternion.Euler (0, 0, ClosestSlotAngle);
			xDeg = ClosestSlotAngle;
			swipeSide = false;
		} else if (this.swipeDown == false) {
			fromRotation = this.transform.rotation;
			this.transform.rotation = Quaternion.Lerp (fromRotation, toRotation, Time.deltaTime * (lerpSpeed * 5f));
		}
		
		if (swipeDown == true && slidingIntoChamber == true) {
			this.transform.rotation = Quaternion.Euler (0, 0, ClosestSlotAngle);
			// Translate works in local space here and moves 10 units per second. The rotation is
			// set to the exact slot each frame, so the cylinder keeps the slot angle while it
			// slides.
			this.transform.Translate (Vector3.back * Time.deltaTime * 10f);
			
			if (this.transform.position.z <= BulletInChamberLimitZvalue) {
				slidingIntoChamber = false;

				// Clamping to the limit removes any overshoot left by the last frame's step before
				// the state change.
				this.transform.position = new Vector3(this.transform.position.x, this.transform.position.y, BulletInChamberLimitZvalue);

				GameManagerScriptComponent.ChangeState((int)GameManagerScript.state.ReadyToClose);
				GameManagerScriptComponent.AudioScriptComponent.PlayBulletLoadInChamberSound();
				tapDown = false;
				chamberSelect = false;
				slidingIntoChamber = false;
				swipeDown = false;
			}
		}
		
		// Keeps xDeg on the chosen slot so that a later spin starts from that slot.
		if (chamberSelect == true) {
			fromRotation = this.transform.rotation;
			toRotation = Quaternion.Euler (0, 0, ClosestSlotAngle);
			this.transform.rotation = Quaternion.Lerp (fromRotation, toRotation, Time.deltaTime * lerpSpeed);
			xDeg = ClosestSlotAngle;
		}
	}
	
	/// <summary>
	/// The angle comes from the object's position in the Quad array, not from the number in its
	/// name. A match at index 2 gives 120, and no match gives 0.
	/// </summary>
	int TouchAngle (GameObject obj)  {
		for (int i = 0; i < Quad.Length ; i++) {
			if (obj.name == Quad[i].name) {
				return i*60;
			}	
		}
		return 0;
	}
}
