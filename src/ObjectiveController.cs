/*
 * Loads the saved levelNo into GameConstants.LevelNo in Awake, ahead of the Start methods of
 * objects loaded with the scene. Its other fields are not used here.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

#pragma warning disable 168
#pragma warning disable 219

[Serializable]
public class ObjectiveController : MonoBehaviour
{
	public GameObject[] Objectives;

	public Text[] Description;

	[HideInInspector]
	public LevelInfo LevelDetails;

	public GameObject[] Levels;

	public virtual void Awake()
	{
		GameConstants.LevelNo = PlayerPrefs.GetInt("levelNo");
	}

	public virtual void Main()
	{
	}
}
