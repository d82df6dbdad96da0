/*
 * Turns this object every frame to face Target on the horizontal plane, so it yaws without
 * pitching. InitValues is scheduled one second after Start.
 */
using System;
using UnityEngine;

#pragma warning disable 168
#pragma warning disable 219

[Serializable]
public class ArrowController : MonoBehaviour
{
	public Transform Target;

	public GameController gameController;

	[HideInInspector]
	public GameObject[] stationArr;

	public int stationNo;

	public virtual void Start()
	{
		Invoke("InitValues", 1f);
	}

	public virtual void InitValues()
	{
	}

	public virtual void ResetArrow()
	{
	}

	public virtual void Update()
	{
		if (Target != null)
		{
			Vector3 position = Target.position;
			// Using its own y for the look point keeps the arrow level, whatever the target's
			// height.
			transform.LookAt(new Vector3(position.x, transform.position.y, position.z));
		}
	}

	public virtual void Main()
	{
	}
}
