using UnityEngine;

public class SoundManager : MonoBehaviour
{
	private static SoundManager Instance = null;
	public AudioSource ButtonAudioSource;
	public AudioSource FootstepsAudioSource;

	public static SoundManager instance
	{
		get
		{
			return Instance;
		}
	}

	void Awake()
	{
		Instance = this;
	}

	public void PlayerRunning(float moveForward)
	{
		// Footsteps play while the player moves forward and stop when it stands.
		if (moveForward > 0)
		{
			if (!FootstepsAudioSource.isPlaying)
			{
				FootstepsAudioSource.Play();
			}
		}
		else
		{
			FootstepsAudioSource.Stop();
		}
	}
}
