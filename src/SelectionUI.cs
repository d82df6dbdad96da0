/*
 * Drives the level selection screen. Each entry in Levels needs a child 2 that acts as a lock
 * overlay and a child 0 that acts as a selection highlight. Start sets TotalLevel from the entry
 * count. LockedLevels then reads levelNo and levelLockFrom, defaulting the threshold to 1, locks
 * each level at or above it and highlights the saved one. LevelBPressed stores a new levelNo only
 * for unlocked entries, and NextClick loads gameplay with it.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

#pragma warning disable 168
#pragma warning disable 219

[Serializable]
public class SelectionUI : MonoBehaviour
{
	public GameObject[] Levels;

	public Text CoinsText;

	[HideInInspector]
	public bool isSelectedHoverChange;

	public SoundController GameSounds;

	public GameObject Loading;

	public virtual void Start()
	{
		CoinsText.text = PlayerPrefs.GetInt("TotalCoins").ToString();
		// TotalLevel is the last valid index, so 9 entries give 8. GameController uses it to clamp
		// the next level and the unlock count.
		GameConstants.TotalLevel = Levels.Length - 1;
		Loading.SetActive(false);
		LockedLevels();
	}

	public virtual void LockedLevels()
	{
		GameConstants.LevelNo = PlayerPrefs.GetInt("levelNo");
		GameConstants.LevelLockFrom = PlayerPrefs.GetInt("levelLockFrom");
		if (PlayerPrefs.GetInt("levelLockFrom") == 0)
		{
			PlayerPrefs.SetInt("levelLockFrom", 1);
			GameConstants.LevelLockFrom = PlayerPrefs.GetInt("levelLockFrom");
		}
		Debug.Log("Lock From " + GameConstants.LevelLockFrom);
		for (int i = 0; i < Levels.Length; i++)
		{
			// With threshold 1, only index 0 is playable.
			if (i >= GameConstants.LevelLockFrom)
			{
				Levels[i].transform.GetChild(2).gameObject.SetActive(true);
			}
			else
			{
				Levels[i].transform.GetChild(2).gameObject.SetActive(false);
			}
			if (i == GameConstants.LevelNo)
			{
				Levels[i].transform.GetChild(0).gameObject.SetActive(true);
			}
			else
			{
				Levels[i].transform.GetChild(0).gameObject.SetActive(false);
			}
		}
	}

	public virtual void LevelBPressed(int LNo)
	{
		if (PlayerPrefs.GetInt("SoundOn") == 3)
		{
			GameSounds.ButtonAudioSource.Play();
		}
		// Pressing a locked level sets isSelectedHoverChange, which keeps the existing highlights
		// and leaves levelNo unchanged.
		if (Levels[LNo].transform.GetChild(2).gameObject.activeSelf)
		{
			isSelectedHoverChange = true;
		}
		else
		{
			isSelectedHoverChange = false;
		}
		for (int i = 0; i < Levels.Length; i++)
		{
			if (i == LNo)
			{
				if (Levels[i].transform.GetChild(2).gameObject.activeSelf)
				{
					continue;
				}
				Levels[i].transform.GetChild(0).gameObject.SetActive(true);
				PlayerPrefs.SetInt("levelNo", LNo);
				GameConstants.LevelNo = PlayerPrefs.GetInt("levelNo");
			}
			else if (!isSelectedHoverChange)
			{
				Levels[i].transform.GetChild(0).gameObject.SetActive(false);
			}
		}
		Debug.Log("selectedlevelNo " + GameConstants.LevelNo);
	}

	public virtual void NextClick()
	{
		if (PlayerPrefs.GetInt("SoundOn") == 3)
		{
			GameSounds.ButtonAudioSource.Play();
		}
		Loading.SetActive(true);
		Application.LoadLevel("GamePlay");
		GameObject.Find("AdInitializer").SendMessage("ShowGamePlayStartAdd");
	}

	public virtual void HomeClick()
	{
		if (PlayerPrefs.GetInt("SoundOn") == 3)
		{
			GameSounds.ButtonAudioSource.Play();
		}
		Loading.SetActive(true);
		Application.LoadLevel("MainMenu");
	}

	public virtual void Main()
	{
	}
}
