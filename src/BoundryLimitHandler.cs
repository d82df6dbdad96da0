/*
 * Fails the level when a collider tagged PlayerColider enters this trigger, by messaging the
 * assigned GameController. ResetCar calls LevelFailed directly, but only when a controller is
 * assigned.
 */
using System;
using UnityEngine;

#pragma warning disable 168
#pragma warning disable 219

[Serializable]
public class BoundryLimitHandler : MonoBehaviour
{
	public GameController gController;

	public virtual void Start()
	{
	}

	public virtual void OnTriggerEnter(Collider otherObj)
	{
		if (otherObj.CompareTag("PlayerColider"))
		{
			gController.SendMessage("LevelFailed");
		}
	}

	public virtual void ResetCar()
	{
		Debug.Log("player car");
		if (gController)
		{
			gController.LevelFailed();
		}
	}

	public virtual void Main()
	{
	}
}
