/*
 * Plays, pauses and resumes sounds by SoundList, each found at its enum number in Sounds, which
 * must hold one source per entry in order.
 */
using UnityEngine;
using System.Collections.Generic;

public class SoundManager : MonoBehaviour
{
	public enum SoundList
	{
		MenuMusic,
		SirenStinger,
		SirenWail,
		SirenYelp
	}

	public static SoundManager Instance;
	// One source a SoundList entry, in the enum's order.
	public List<AudioSource> Sounds= new List<AudioSource>();

	void Awake()
	{
		Instance= (Instance!=null)?Instance:this;
	}

	public void PlaySound(SoundList Sound, float Volume, float Pitch, bool Loop)
	{
		// Volume, pitch and loop are set on each play, replacing what the last call set.
		AudioSource Source= Sounds[(int)Sound];
		Source.volume= Volume;
		Source.pitch= Pitch;
		Source.loop= Loop;
		Source.Play();
	}

	public void PauseSound(SoundList Sound)
	{
		Sounds[(int)Sound].Pause();
	}

	public void UnPauseSound(SoundList Sound)
	{
		Sounds[(int)Sound].UnPause();
	}
}
