/*
 * Holds static game state shared across scenes, such as the current level index and the unlock
 * threshold, plus a helper that builds audio sources.
 */
using System;
using UnityEngine;

#pragma warning disable 168
#pragma warning disable 219

[Serializable]
public class GameConstants
{
	[NonSerialized]
	public static int ExcavatorNo;

	[NonSerialized]
	public static int LevelNo;

	[NonSerialized]
	public static int TotalLevel = 8;

	[NonSerialized]
	public static int LevelLockFrom = 1;

	[NonSerialized]
	public static float LevelTime;

	public virtual void ResetAll()
	{
		PlayerPrefs.SetInt("FirstTime", 0);
	}

	/// <summary>
	/// Adds a new AudioSource to the given object that stays silent until Play is called and does
	/// not loop.
	/// </summary>
	public static AudioSource CreateAudioSource(AudioClip clip, GameObject gameObject)
	{
		AudioSource audioSource = gameObject.AddComponent<AudioSource>();
		audioSource.clip = clip;
		audioSource.playOnAwake = false;
		audioSource.loop = false;
		audioSource.rolloffMode = AudioRolloffMode.Linear;
		audioSource.Stop();
		return audioSource;
	}

	public virtual void Main()
	{
	}
}
