/*
 * Handles a trigger pull. If a bullet was found at the detector, it shows smoke and plays the shot
 * sound. Otherwise it plays the empty-hammer sound and, one second later, switches the game to
 * DisplayBulletThenLoadAgain. Controls are frozen in both cases, and the chamber is checked again
 * at the end of every pull.
 */
using UnityEngine;

public class ChamberWhenFiringController : MonoBehaviour {

	private GameManagerScript GameManagerScriptComponent;

	private Transform Bullet;
	private Transform BulletDetector;

	[HideInInspector]
	public bool nextChamberHasBullet;

	// Use this for initialization
	void Start () {
		GameManagerScriptComponent = GameObject.Find("GameManager").GetComponent<GameManagerScript>();

		Bullet = GameManagerScriptComponent.Bullet.transform.GetChild(0);
		BulletDetector = GameManagerScriptComponent.BulletDetector;

	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void PullTrigger() {
		// The decision uses the value left by the last CheckChamberForBullet call or other write,
		// which is false by default. The check at the end of this method updates it for the next
		// pull.
		if (nextChamberHasBullet == true) {
			GameManagerScriptComponent.GunSmoke.SetActive(true);
			// Five seconds after the shot, the smoke keeps emitting at a lower rate instead of
			// stopping.
			Invoke("ReduceGunSmoke", 5f);
			GameManagerScriptComponent.FreezeControls = true;
			GameManagerScriptComponent.AudioScriptComponent.PlayGunShotSound();
		} else if (nextChamberHasBullet == false) {
			Invoke("ChangeStateToDisplayBullet", 1f);
			GameManagerScriptComponent.FreezeControls = true;
			GameManagerScriptComponent.AudioScriptComponent.PlayHammerClearChamberSound();
		}

		GameManagerScriptComponent.UI.GetComponent<UI_Gameplay>().Tutorial_MoveBarrel.SetActive(false);

		CheckChamberForBullet();

		if (GameManagerScriptComponent.TriggerPulledOnce == false) {
			GameManagerScriptComponent.TriggerPulledOnce = true;
		}
	}

	private void ChangeStateToDisplayBullet() {
		GameManagerScriptComponent.ChangeState((int)GameManagerScript.state.DisplayBulletThenLoadAgain);
		GameManagerScriptComponent.AudioScriptComponent.PlayBulletTakenOutSound();
	}

	public void CheckChamberForBullet() {

		// A distance under 0.2 counts as loaded, so 0.15 gives true and 0.25 gives false. Bullet
		// is the first child of the manager's Bullet object.
		if (Vector3.Distance(Bullet.position, BulletDetector.position) < 0.2f) {
			nextChamberHasBullet = true;
		} else {
			nextChamberHasBullet = false;
		}
	}

	private void ReduceGunSmoke() {
		GameManagerScriptComponent.GunSmoke.GetComponent<ParticleEmitter>().minEmission = 1f;
		GameManagerScriptComponent.GunSmoke.GetComponent<ParticleEmitter>().maxEmission = 20f;
	}

	/// <summary>
	/// Whenever the object is disabled, its rotation is reset to zero.
	/// </summary>
	void OnDisable() {
		gameObject.transform.rotation = Quaternion.Euler(0, 0, 0);
	}
}
