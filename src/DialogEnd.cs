/*
 * Hide deactivates the assigned dialogController object; it is the only behaviour here.
 */
using System;
using UnityEngine;

#pragma warning disable 168
#pragma warning disable 219

[Serializable]
public class DialogEnd : MonoBehaviour
{
	public GameObject dialogController;

	public virtual void Hide()
	{
		dialogController.SetActive(false);
	}

	public virtual void Main()
	{
	}
}
