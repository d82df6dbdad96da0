/*
 * Spawns the vehicle chosen in PlayerPrefs at the current level's spawn point, and moves it back
 * to a checkpoint on reset. ReSETClick places the vehicle at the first child of the first ring
 * that is still active. If the rings it scans are inactive, it uses the level spawn point instead.
 * WaterScript calls Refresh, which schedules that reset after 8 seconds, and StopRefresh cancels
 * it. A VideoWatched preference of 1 also triggers one reset.
 */
using System;
using UnityEngine;

#pragma warning disable 168
#pragma warning disable 219

[Serializable]
public class ControllerScript : MonoBehaviour
{
	public GameObject newVehicle;

	public GameController Controller;

	public GameObject ResetButton;

	public bool isInWater;

	public RectTransform Arrow;

	public GameObject RingCamera;

	public GameObject waterDrops;

	public int SelectedVehicle;

	[NonSerialized]
	public static Transform spawnPoint;

	public Transform[] spawnPointSet;

	public GameObject[] Cars;

	public GameObject LevelFailed;

	public bool isStartGame;

	public ControllerScript()
	{
		SelectedVehicle = 12;
	}

	public virtual void Start()
	{
		if (waterDrops)
		{
			waterDrops.SetActive(false);
		}
		initCars();
		Controller = GetComponent<GameController>();
	}

	public virtual void ToggleGear()
	{
		newVehicle.SendMessage("ToggleGear");
	}

	public virtual void Update()
	{
		// Polled every frame; clearing the flag straight afterwards limits this to one reset each
		// time the flag is set.
		if (PlayerPrefs.GetInt("VideoWatched") == 1)
		{
			ReSETClick();
			PlayerPrefs.SetInt("VideoWatched", 0);
		}
	}

	public virtual void initCars()
	{
		// SelectedVehicleNum indexes Cars directly and LevelNo indexes spawnPointSet, so both
		// arrays must cover every stored value.
		int vehicleIndex = PlayerPrefs.GetInt("SelectedVehicleNum");
		newVehicle = UnityEngine.Object.Instantiate(Cars[vehicleIndex]) as GameObject;
		newVehicle.transform.position = spawnPointSet[GameConstants.LevelNo].position;
		newVehicle.transform.rotation = spawnPointSet[GameConstants.LevelNo].rotation;
	}

	public virtual void Refresh()
	{
		Invoke("ReSETClick", 8f);
	}

	public virtual void StopRefresh()
	{
		waterDrops.SetActive(false);
		isInWater = false;
		CancelInvoke("ReSETClick");
	}

	public virtual void ReSETClick()
	{
		LevelFailed.SetActive(false);
		Time.timeScale = 1f;
		if (PlayerPrefs.GetInt("SoundOn") == 3)
		{
			Controller.GameSounds.ButtonAudioSource.Play();
		}
		waterDrops.SetActive(false);
		CancelInvoke("ReSETClick");
		isInWater = false;
		Debug.Log(" GameConstants.LevelNo " + GameConstants.LevelNo);
		Transform respawnPoint = null;
		int ringIndex = 0;
		while (true)
		{
			if (ringIndex < Controller.LevelDetails.RingsArr.Length)
			{
				Debug.Log(" Controller level details");
				if (Controller.LevelDetails.RingsArr[ringIndex].activeSelf)
				{
					Debug.Log("What type of Ring: " + Controller.LevelDetails.RingsArr[ringIndex]);
					respawnPoint = Controller.LevelDetails.RingsArr[ringIndex].transform.GetChild(0);
					// A FinalRing found as the first active ring sends the vehicle to the
					// second-to-last ring's child instead. For example, with 6 rings it uses index
					// 4.
					if (Controller.LevelDetails.RingsArr[ringIndex].tag == "FinalRing")
					{
						respawnPoint = Controller.LevelDetails.RingsArr[Controller.LevelDetails.RingsArr.Length - 2].transform.GetChild(0);
					}
					break;
				}
				respawnPoint = spawnPointSet[GameConstants.LevelNo];
				ringIndex++;
				continue;
			}
			break;
		}
		newVehicle.transform.position = respawnPoint.position;
		newVehicle.transform.rotation = respawnPoint.rotation;
	}

	public virtual void Main()
	{
	}
}
