/*
 * Each sound method plays its AudioSource only when the saved "SOUND" setting equals "ON"; an
 * unset setting reads as an empty string, so nothing plays.
 */
using UnityEngine;

public class SoundManger : MonoBehaviour
{
	public static SoundManger instance;
	public AudioSource engineSound, starSound;

	void Awake ()
	{
		instance = this;
	}

	public void EngineSound ()
	{
		PlayIfOn (engineSound);
	}

	public void StarSound ()
	{
		PlayIfOn (starSound);
	}

	// "SOUND" is the setting that UIManager.OnSoundOnOff saves.
	void PlayIfOn (AudioSource sound)
	{
		if (PlayerPrefs.GetString ("SOUND") == "ON")
		{
			sound.Play ();
		}
	}
}
