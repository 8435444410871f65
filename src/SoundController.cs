/*
 * Plays each game sound through its own method and AudioSource. A call made while that sound is
 * still playing restarts it, as AudioSource.Play does. UIManager looks it up with FindObjectOfType
 * for the crash sound.
 */
using UnityEngine;

/// <summary>
/// Each sound has its own AudioSource holding its clip.
/// </summary>
public class SoundController : MonoBehaviour {

	public AudioSource animationSound;
	public AudioSource buttonSound;
	public AudioSource greenRingSound;
	public AudioSource starsSound;
	public AudioSource carCrashSound;
	public AudioSource crashSound;

	public void PlayAnimationSound()
	{
		animationSound.Play();
	}

	public void ButtonSoundPlay()
	{
		buttonSound.Play();
	}

	public void GreenRingSoundPlay()
	{
		greenRingSound.Play();
	}

	public void StarsSoundPlay()
	{
		starsSound.Play();
	}

	public void CarCrashSoundPlay()
	{
		carCrashSound.Play();
	}

	public void CrashSound()
	{
		crashSound.Play();
	}
}
