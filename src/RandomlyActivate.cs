/*
 * Plays a random clip from zombieSounds on this object's AudioSource at start, looping when
 * isPlayOnLoop is set. HitSound swaps in the single hit clip without looping, and calling
 * ActivateRandom again restores looping.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class RandomlyActivate : MonoBehaviour
{
	public AudioSource zombieAD;
	public AudioClip[] zombieSounds;
	public bool isPlayOnLoop;
	public AudioClip hitSound;
	// Use this for initialization
	void Start()
	{
		zombieAD = GetComponent<AudioSource>();

		if (isPlayOnLoop)
		{
			zombieAD.loop = true;
		}
		ActivateRandom();
	}

	// Update is called once per frame
	void Update()
	{

	}

	public void ActivateRandom()
	{
		if (isPlayOnLoop)
		{
			zombieAD.loop = true;
		}

		int tempAudioClipNo;
		tempAudioClipNo = Random.Range(0, zombieSounds.Length);
		zombieAD.clip = zombieSounds[tempAudioClipNo];
		zombieAD.Play();
	}

	public void HitSound()
	{
		zombieAD.loop = false;
		zombieAD.clip = hitSound;
		zombieAD.Play();
	}
}
