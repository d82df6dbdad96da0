/*
 * While a collider stays in this trigger, starts the water reset once: it shows the water drops,
 * plays the reset button animation and has ControllerScript reset the vehicle after 8 seconds. The
 * isInWater flag and the running animation stop this from repeating on every physics step until
 * ControllerScript clears the flag.
 */
using System;
using UnityEngine;

#pragma warning disable 168
#pragma warning disable 219

[Serializable]
public class WaterScript : MonoBehaviour
{
	public GameObject resetButton;

	public ControllerScript controller;

	public virtual void OnTriggerStay(Collider trig)
	{
		if (!controller.isInWater && !controller.ResetButton.GetComponent<Animation>().IsPlaying("ResetBtnAnim"))
		{
			if (controller.waterDrops && !controller.waterDrops.activeSelf)
			{
				controller.waterDrops.SetActive(true);
			}
			Debug.Log(" ResetBtnAnim ");
			controller.isInWater = true;
			controller.ResetButton.GetComponent<Animation>().Play("ResetBtnAnim");
			controller.Refresh();
		}
	}

	public virtual void OnTriggerExit(Collider other)
	{
	}

	public virtual void Main()
	{
	}
}
