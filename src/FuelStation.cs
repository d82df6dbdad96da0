/*
 * Declares a component whose only method, Main, has an empty body.
 */
using System;
using UnityEngine;

#pragma warning disable 168
#pragma warning disable 219

[Serializable]
public class FuelStation : MonoBehaviour
{
	public virtual void Main()
	{
	}
}
