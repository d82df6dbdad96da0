/*
 * Creates an AudioSource on this object in Awake for each clip that is assigned, so other
 * components can play button, background, ring and coin sounds through the public sources. Any
 * source whose clip is missing stays unset. ButtonClickSound plays the button source only when
 * SoundOn equals 3, the same check the menu and game controllers use.
 */
using System;
using UnityEngine;

#pragma warning disable 168
#pragma warning disable 219

[Serializable]
public class SoundController : MonoBehaviour
{
	[HideInInspector]
	public AudioSource ButtonAudioSource;

	public AudioClip ButtonAudioClip;

	[HideInInspector]
	public AudioSource BackGAudioSource;

	public AudioClip BackGAudioClip;

	[HideInInspector]
	public AudioSource RingCollectAudioSource;

	public AudioClip RingCollectAudioClip;

	[HideInInspector]
	public AudioSource CoinsCounterAudioSource;

	public AudioClip CoinsCounterAudioClip;

	public virtual void Awake()
	{
		Debug.Log("sound controller Awake");
		if (ButtonAudioClip)
		{
			ButtonAudioSource = GameConstants.CreateAudioSource(ButtonAudioClip, gameObject);
		}
		if (BackGAudioClip)
		{
			BackGAudioSource = GameConstants.CreateAudioSource(BackGAudioClip, gameObject);
		}
		if (RingCollectAudioClip)
		{
			RingCollectAudioSource = GameConstants.CreateAudioSource(RingCollectAudioClip, gameObject);
		}
		if (CoinsCounterAudioClip)
		{
			CoinsCounterAudioSource = GameConstants.CreateAudioSource(CoinsCounterAudioClip, gameObject);
		}
	}

	public virtual void ButtonClickSound()
	{
		if (PlayerPrefs.GetInt("SoundOn") == 3)
		{
			ButtonAudioSource.Play();
		}
	}

	public virtual void Main()
	{
	}
}
