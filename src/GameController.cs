/*
 * Runs a gameplay level. Start reads levelNo, activates only that entry of Levels and keeps its
 * LevelInfo. After 0.6 seconds it finds the named cameras and police lights and enables the
 * control scheme stored under ControllSelect. FixedUpdate watches the pick and drop counters and,
 * once both reach their targets, schedules GameCompleted, which raises the saved unlock threshold.
 * Fail paths show the blackout for half a second, then a popup, and nearly freeze time. The button
 * handlers restore timeScale to 1 before loading a scene.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

#pragma warning disable 168
#pragma warning disable 219

[Serializable]
public class GameController : MonoBehaviour
{
	public GameObject blackOut;

	public GameObject policeOnLight;

	public GameObject policeOffLight;

	/// <summary>
	/// Position in CameraClick's three-step cycle; it starts at 0, so the first click shows
	/// GCCamera1.
	/// </summary>
	private int cameraCount;

	private int switchCount;

	public GameTimer gameTimerController;

	/// <summary>
	/// These four objects are found by name in Initializing, so they stay unset until that delayed
	/// call has run. They must exist before CameraClick or PoliceLightClick is used.
	/// </summary>
	private GameObject GCCamera1;

	private GameObject GCCamera2;

	private GameObject GCPoliceLight1;

	private GameObject GCPoliceLight2;

	[HideInInspector]
	public LevelInfo LevelDetails;

	public Text ObjectiveText;

	public GameObject[] Levels;

	public int NoOfPickPeoples;

	public int NoOfDropPeoples;

	public GameObject ObjectiveDia;

	public GameObject PauseController;

	public GameObject GameCompletedController;

	public GameObject GameFailedController;

	public GameObject KidsLeftBehindPopup;

	public SoundController GameSounds;

	public int CurrentPickPeople;

	public int CurrentDropPeople;

	public bool isGameCompleted;

	public GameObject TiltController;

	public GameObject StreeingController;

	public GameObject ArrowController;

	public GameObject TiltImage;

	public GameObject StreeingImage;

	public GameObject ArrowImage;

	public Text CashText;

	public GameObject DolarShowing;

	public GameObject Dollar;

	public GameObject Setting;

	public Text CoinsText;

	public GameObject[] Cars;

	public GameObject SelectedCar;

	/// <summary>
	/// Both targets default to 5, so a level completes after five pickups and five drop-offs unless
	/// the Inspector changes them.
	/// </summary>
	public GameController()
	{
		NoOfPickPeoples = 5;
		NoOfDropPeoples = 5;
	}

	public virtual void Start()
	{
		Setting.SetActive(false);
		DolarShowing.SetActive(false);
		// LevelNo has to be read before initLevels, which chooses the active level from it.
		GameConstants.LevelNo = PlayerPrefs.GetInt("levelNo");
		ObjectiveDia.SetActive(false);
		PauseController.SetActive(false);
		GameCompletedController.SetActive(false);
		initLevels();
		ManageCash();
		CoinsText.text = PlayerPrefs.GetInt("TotalCoins").ToString();
		blackOut.SetActive(true);
		// Initializing hides the blackout again, so the screen stays covered for 0.6 seconds.
		Invoke("Initializing", 0.6f);
	}

	public virtual void ManageCash()
	{
		// Concatenating with the empty string turns the stored Cash integer into text.
		CashText.text = string.Empty + PlayerPrefs.GetInt("Cash");
	}

	public virtual void ManageDrivingControl()
	{
		SwitchButtonClick();
	}

	public virtual void SwitchButtonClick()
	{
		// 0 enables only ArrowController, 1 only StreeingController and 2 only TiltController. Any
		// other value leaves all three as they were.
		int controlScheme = PlayerPrefs.GetInt("ControllSelect");
		if (controlScheme == 0)
		{
			TiltController.SetActive(false);
			StreeingController.SetActive(false);
			ArrowController.SetActive(true);
			return;
		}
		if (controlScheme == 1)
		{
			TiltController.SetActive(false);
			StreeingController.SetActive(true);
			ArrowController.SetActive(false);
			return;
		}
		if (controlScheme == 2)
		{
			TiltController.SetActive(true);
			StreeingController.SetActive(false);
			ArrowController.SetActive(false);
		}
	}

	public virtual void DialogApearing()
	{
		// Starts a chain: the objective dialog hides 0.5 seconds later, and after another 0.5
		// seconds InitializeValues starts the timer.
		Invoke("DialogDisApearing", 0.5f);
	}

	public virtual void DialogDisApearing()
	{
		ObjectiveDia.SetActive(false);
		Invoke("InitializeValues", 0.5f);
	}

	public virtual void initLevels()
	{
		Debug.Log("level no => " + GameConstants.LevelNo);
		// Exactly one level stays active when LevelNo is in range. Otherwise all levels are
		// disabled and LevelDetails keeps its previous value.
		for (int i = 0; i < Levels.Length; i++)
		{
			if (i == GameConstants.LevelNo)
			{
				Levels[i].SetActive(true);
				LevelDetails = Levels[i].GetComponent<LevelInfo>();
			}
			else
			{
				Levels[i].SetActive(false);
			}
		}
	}

	public virtual void InitializeValues()
	{
		// GameTimer counts only while this flag is set, so the countdown begins here rather than
		// at scene load.
		gameTimerController.isGameStart = true;
	}

	public virtual void Initializing()
	{
		blackOut.SetActive(false);
		GCCamera1 = GameObject.Find("GCCamera1");
		GCCamera2 = GameObject.Find("GCCamera2");
		GCPoliceLight1 = GameObject.Find("GCPoliceLight1");
		GCPoliceLight2 = GameObject.Find("GCPoliceLight2");
		if (GCCamera1)
		{
			GCCamera1.SetActive(false);
		}
		if (GCCamera2)
		{
			GCCamera2.SetActive(false);
		}
		if (GCPoliceLight1)
		{
			GCPoliceLight1.SetActive(false);
		}
		if (GCPoliceLight2)
		{
			GCPoliceLight2.SetActive(false);
		}
		ManageDrivingControl();
	}

	public virtual void HornClick()
	{
		Debug.Log("ppppppoooooooooppppp");
	}

	public virtual void HornClickEnd()
	{
		Debug.Log("ooooooo");
	}

	public virtual void PoliceLightClick()
	{
		Debug.Log("PoliceLightClick");
		// When policeOnLight is visible, the scene lights are off. Clicking then shows
		// policeOffLight and turns both lights on; the other branch reverses this.
		if (policeOnLight.activeSelf)
		{
			policeOffLight.SetActive(true);
			policeOnLight.SetActive(false);
			GCPoliceLight1.SetActive(true);
			GCPoliceLight2.SetActive(true);
		}
		else
		{
			policeOffLight.SetActive(false);
			policeOnLight.SetActive(true);
			GCPoliceLight1.SetActive(false);
			GCPoliceLight2.SetActive(false);
		}
	}

	public virtual void CameraClick()
	{
		if (cameraCount == 0)
		{
			cameraCount++;
			GCCamera1.SetActive(true);
			GCCamera2.SetActive(false);
		}
		else if (cameraCount == 1)
		{
			cameraCount++;
			GCCamera1.SetActive(false);
			GCCamera2.SetActive(true);
		}
		else if (cameraCount == 2)
		{
			cameraCount = 0;
			GCCamera1.SetActive(false);
			GCCamera2.SetActive(false);
		}
	}

	public virtual void FixedUpdate()
	{
		if (!isGameCompleted)
		{
			// Both counters must equal their targets on the same step. isGameCompleted then stops
			// GameCompleted from being scheduled again on later steps.
			if (CurrentPickPeople == NoOfPickPeoples && CurrentDropPeople == NoOfDropPeoples)
			{
				isGameCompleted = true;
				Invoke("GameCompleted", 2f);
			}
			// Only the pick count is shown; it is refreshed every physics step until completion.
			ObjectiveText.text = "\tPick Passengers : " + CurrentPickPeople + " / " + NoOfPickPeoples;
		}
	}

	public virtual void GameCompleted()
	{
		int levelLockFrom = PlayerPrefs.GetInt("levelLockFrom");
		// Each completion unlocks one more level, capped at TotalLevel + 1. For example, with
		// TotalLevel 8, a stored 9 becomes 10 and is clamped back to 9.
		levelLockFrom++;
		Debug.Log("Level Lock From: " + levelLockFrom);
		Debug.Log("Total levels are : " + GameConstants.TotalLevel);
		if (levelLockFrom > GameConstants.TotalLevel + 1)
		{
			levelLockFrom = GameConstants.TotalLevel + 1;
		}
		PlayerPrefs.SetInt("levelLockFrom", levelLockFrom);
		GameConstants.LevelLockFrom = PlayerPrefs.GetInt("levelLockFrom");
		GameObject.Find("AdInitializer").SendMessage("ShowGameCompleteScreenAddNonStatic");
		GameCompletedController.SetActive(true);
		// Slows gameplay behind the completion popup; the Next, Restart and Home handlers set
		// timeScale back to 1.
		Time.timeScale = 0.01f;
		Debug.Log("Game Completed");
	}

	public virtual void Update()
	{
	}

	public virtual void okClick()
	{
		if (PlayerPrefs.GetInt("SoundOn") == 3)
		{
			GameSounds.ButtonAudioSource.Play();
		}
		DialogDisApearing();
	}

	public virtual void PauseClick()
	{
		if (PlayerPrefs.GetInt("SoundOn") == 3)
		{
			GameSounds.ButtonAudioSource.Play();
		}
		// Pause slows time to a tenth instead of stopping it; ResumeClick restores 1.
		Time.timeScale = 0.1f;
		PauseController.SetActive(true);
		GameObject.Find("AdInitializer").SendMessage("ShowGamePausedAddNonStatic");
	}

	public virtual void ResumeClick()
	{
		if (PlayerPrefs.GetInt("SoundOn") == 3)
		{
			GameSounds.ButtonAudioSource.Play();
		}
		Time.timeScale = 1f;
		PauseController.SetActive(false);
	}

	public virtual void RestartClick()
	{
		if (PlayerPrefs.GetInt("SoundOn") == 3)
		{
			GameSounds.ButtonAudioSource.Play();
		}
		Time.timeScale = 1f;
		Debug.Log("Restart Level Num " + GameConstants.LevelNo);
		Application.LoadLevel("GamePlay");
	}

	public virtual void NextClick()
	{
		if (PlayerPrefs.GetInt("SoundOn") == 3)
		{
			GameSounds.ButtonAudioSource.Play();
		}
		Time.timeScale = 1f;
		// Clamped to TotalLevel, so with TotalLevel 8, pressing Next on level 8 reloads level 8.
		// The value is saved so the next Start reads it.
		GameConstants.LevelNo++;
		if (GameConstants.LevelNo > GameConstants.TotalLevel)
		{
			GameConstants.LevelNo = GameConstants.TotalLevel;
		}
		PlayerPrefs.SetInt("levelNo", GameConstants.LevelNo);
		Debug.Log("Next Level Num " + GameConstants.LevelNo + "GameConstants.TotalLevel " + GameConstants.TotalLevel);
		Application.LoadLevel("GamePlay");
	}

	public virtual void HomeClick()
	{
		if (PlayerPrefs.GetInt("SoundOn") == 3)
		{
			GameSounds.ButtonAudioSource.Play();
		}
		Time.timeScale = 1f;
		Debug.Log("Level Num " + GameConstants.LevelNo);
		Debug.Log("Level Lock From " + GameConstants.LevelLockFrom);
		Application.LoadLevel("MainMenu");
		GameObject.Find("AdInitializer").SendMessage("ShowBackToMainMenuScreenAddNonStatic");
	}

	public virtual void LevelFailed()
	{
		Debug.Log("Game controller level failed");
		blackOut.SetActive(true);
		// BoundryLimitHandler reaches this by message; the blackout shows for 0.5 seconds before
		// the fail popup.
		Invoke("LevelFailedController", 0.5f);
	}

	public virtual void LevelFailedController()
	{
		blackOut.SetActive(false);
		GameObject.Find("AdInitializer").SendMessage("ShowGameFaillScreenAddNonStatic");
		GameFailedController.SetActive(true);
		// Nearly freezes time; only the button handlers set timeScale back to 1.
		Time.timeScale = 0.0001f;
	}

	public virtual void KidsLeftBehind()
	{
		Debug.Log("Game controller level failed");
		blackOut.SetActive(true);
		// Same blackout-then-popup sequence as LevelFailed, but it ends on KidsLeftBehindPopup.
		Invoke("KidsLeftBehindController", 0.5f);
	}

	public virtual void KidsLeftBehindController()
	{
		blackOut.SetActive(false);
		GameObject.Find("AdInitializer").SendMessage("ShowGameFaillScreenAddNonStatic");
		KidsLeftBehindPopup.SetActive(true);
		Time.timeScale = 0.0001f;
	}

	public virtual void Main()
	{
	}
}
