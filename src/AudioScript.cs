/*
 * Each method plays one source, except the spinning sound, which is forced to loop, can be stopped
 * and polled, and follows the spin speed in pitch. A field left unset makes its method throw a
 * NullReferenceException.
 */
using UnityEngine;

/// <summary>
/// Plays the gun's sounds, one AudioSource for each, on the GameAudio object.
/// </summary>
public class AudioScript : MonoBehaviour {

	public AudioSource BulletLoadInChamberSound;
	public AudioSource ColtCoverSound;
	public AudioSource ChamberOpenSound;
	public AudioSource ChamberClosedSound;
	public AudioSource CylinderSpinningSound;
	public AudioSource CylinderStopSound;
	public AudioSource GunShotSound;
	public AudioSource HammerClearChamberSound;
	public AudioSource BulletTakenOutSound;

	public void PlayBulletLoadInChamberSound() {
		BulletLoadInChamberSound.Play();
	}

	public void PlayColtCoverSound() {
		ColtCoverSound.Play();
	}

	public void PlayChamberOpenSound() {
		ChamberOpenSound.Play();
	}

	public void PlayChamberClosedSound() {
		ChamberClosedSound.Play();
	}

	public void PlayCylinderSpinningSound() {
		// Set on every call, so the spin keeps sounding until StopCylinderSpinningSound, whatever
		// the inspector held.
		CylinderSpinningSound.loop = true;
		CylinderSpinningSound.Play();
	}

	public void StopCylinderSpinningSound() {
		CylinderSpinningSound.Stop();
	}

	public bool isSpinningSoundPlaying() {
		return CylinderSpinningSound.isPlaying;
	}

	public void PlayCylinderStopSound() {
		CylinderStopSound.Play();
	}

	// The spinning sound's pitch follows the spin speed, either way round.
	public void AdjustPitch(float speed) {
		// A speed of -3 gives pitch 2, 1.2 gives 1.2, and 0.1 gives 0.5.
		CylinderSpinningSound.pitch = Mathf.Clamp(Mathf.Abs(speed), 0.5f, 2f);
	}

	public void PlayGunShotSound() {
		GunShotSound.Play();
	}

	public void PlayHammerClearChamberSound() {
		HammerClearChamberSound.Play();
	}

	public void PlayBulletTakenOutSound() {
		BulletTakenOutSound.Play();
	}
}
