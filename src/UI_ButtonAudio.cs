using UnityEngine;

/// <summary>
/// Holds the menu's button sound, the AudioSource on this object, for every menu button to play.
/// </summary>
public class UI_ButtonAudio : MonoBehaviour {
	public static AudioSource ButtonPressAudio;

	void Awake()
	{
		ButtonPressAudio = GetComponent<AudioSource>();
	}
}
