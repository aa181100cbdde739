using UnityEngine;

/// <summary>
/// Plays the music tracks and the named sound effects. It is kept across scene loads, so the
/// music goes on when the game scene reloads.
/// </summary>
public class AudioManager : MonoBehaviour
{
	private static AudioManager audioManager;

	public AudioSource musicSource;
	public AudioSource sfxSource;
	public AudioSource ballSfx;
	public AudioSource menuSfx;

	public AudioClip[] musicClips;
	public AudioClip[] soundClips;

	public static AudioManager instance
	{
		get
		{
			if (audioManager == null)
			{
				audioManager = FindObjectOfType<AudioManager>();
			}

			return audioManager;
		}
	}

	void Awake()
	{
		DontDestroyOnLoad(gameObject);
	}

	public void PlayMusic(int track)
	{
		musicSource.clip = musicClips[track];
		musicSource.Play();
	}

	public void PlaySound(string sound)
	{
		for (int i = 0; i < soundClips.Length; i++)
		{
			if (soundClips[i].name == sound)
			{
				sfxSource.PlayOneShot(soundClips[i]);
			}
		}
	}

	public void ChangeVolume(float volume)
	{
		musicSource.volume = volume;
	}
}
