using UnityEngine;

/// <summary>
/// Plays the spoken prompts and the effects through the AudioSource on its object. Reached through
/// a static instance that Awake sets.
/// </summary>
public class SoundController : MonoBehaviour {

	public AudioClip MyJewlery;
	public AudioClip ChooseADress;
	public AudioClip ColorOfMyEyes;
	public AudioClip HowMyHairLooking;
	public AudioClip IWantToWearNiceShoes;
	public AudioClip AppearSound;
	public AudioClip DisappearSound;
	public AudioClip TapSound;
	public AudioClip ApplauseSound;

	private AudioSource audioSource;

	static SoundController SharedInstance;

	void Awake()
	{
		SharedInstance = this;
		audioSource = GetComponent<AudioSource>();
	}

	public static SoundController SharedController()
	{
		return SharedInstance;
	}

	public static void PlayFX(AudioClip clip)
	{
		SharedInstance.audioSource.PlayOneShot(clip);
	}

	public static void PlayTapFX()
	{
		PlayFX(SharedInstance.TapSound);
	}

	public static void PlayApplauseFX(float volume)
	{
		SharedInstance.audioSource.PlayOneShot(SharedInstance.ApplauseSound, volume);
	}
}
