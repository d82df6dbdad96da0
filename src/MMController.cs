/*
 * Runs the main menu. Start plays looping background music when SoundOn equals 3, hides the
 * settings and loading panels and shows the saved coins. On the first launch it sets FirstTime and
 * clears ShowHelp. Each button plays a click sound under the same check, then loads the car
 * selection scene or opens a store page in the browser.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

#pragma warning disable 168
#pragma warning disable 219

[Serializable]
public class MMController : MonoBehaviour
{
	public SoundController GameSounds;

	public Text CoinsText;

	public GameObject Loading;

	public GameObject Setting;

	public virtual void Start()
	{
		Debug.Log(" PlayerPrefs " + PlayerPrefs.GetInt("SoundOn"));
		if (PlayerPrefs.GetInt("SoundOn") == 3)
		{
			GameSounds.BackGAudioSource.Play();
			GameSounds.BackGAudioSource.loop = true;
		}
		Setting.SetActive(false);
		Loading.SetActive(false);
		CoinsText.text = PlayerPrefs.GetInt("TotalCoins").ToString();
		// A missing key also counts as 0, because GetInt returns 0 by default;
		// GameConstants.ResetAll sets FirstTime back to 0.
		if (PlayerPrefs.GetInt("FirstTime") == 0)
		{
			PlayerPrefs.SetInt("FirstTime", 1);
			PlayerPrefs.SetInt("ShowHelp", 0);
		}
	}

	public virtual void PlayClick()
	{
		if (PlayerPrefs.GetInt("SoundOn") == 3)
		{
			GameSounds.ButtonAudioSource.Play();
		}
		Loading.SetActive(true);
		GameObject.Find("AdInitializer").SendMessage("ShowStartButtonPressAddNonStatic");
		Application.LoadLevel("CarSelection");
	}

	public virtual void MoreAppClick()
	{
		if (PlayerPrefs.GetInt("SoundOn") == 3)
		{
			GameSounds.ButtonAudioSource.Play();
		}
		Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio");
		Debug.Log("MoreApp ......click");
	}

	public virtual void RateUsClick()
	{
		if (PlayerPrefs.GetInt("SoundOn") == 3)
		{
			GameSounds.ButtonAudioSource.Play();
		}
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.citybus.driver.police");
		Debug.Log("MoreApp ......click");
	}

	public virtual void Main()
	{
	}
}
