/*
 * Counts down the current level's time limit once GameController sets isGameStart. Start loads the
 * limit from LevelTime by LevelNo and polls every second. Each tick adds a second and redraws the
 * time as mm:ss. When the remaining time drops below zero, TimeOver shows the time-up panel and
 * stops time.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

#pragma warning disable 168
#pragma warning disable 219

[Serializable]
public class GameTimer : MonoBehaviour
{
	private int time;

	private int RoundedRestSeconds;

	private int countDownSeconds;

	private int displaySeconds;

	private int displayMinutes;

	public GameObject TimeController;

	public bool isGameStart;

	public Text DisplayTimeText;

	public int[] LevelTime;

	public GameTimer()
	{
		countDownSeconds = 45;
	}

	public virtual void Start()
	{
		Reset(LevelTime[GameConstants.LevelNo]);
		TimeController.SetActive(false);
		InvokeRepeating("UpdateTime", 1f, 1f);
	}

	public virtual void UpdateTime()
	{
		if (isGameStart)
		{
			time++;
			Calculation();
		}
	}

	public virtual void Calculation()
	{
		// TimeOver comes one tick after zero is shown. For example, with 45 seconds, tick 45 shows
		// 00:00 and tick 46 ends the level.
		if (countDownSeconds - time >= 0)
		{
			RoundedRestSeconds = Mathf.CeilToInt(countDownSeconds - time);
			displaySeconds = RoundedRestSeconds % 60;
			displayMinutes = RoundedRestSeconds / 60;
			DisplayTimeText.text = $"{displayMinutes:00}:{displaySeconds:00}";
		}
		else
		{
			TimeOver();
		}
	}

	public virtual void Reset(int tim)
	{
		time = 0;
		displaySeconds = 0;
		displayMinutes = 0;
		countDownSeconds = tim;
		Calculation();
	}

	public virtual void TimeOver()
	{
		DisplayTimeText.text = string.Format("{0:00}:{1:00}", 0, 0);
		GameObject.Find("AdInitializer").SendMessage("ShowGameFaillScreenAddNonStatic");
		TimeController.SetActive(true);
		Time.timeScale = 0f;
	}

	public virtual void Main()
	{
	}
}
