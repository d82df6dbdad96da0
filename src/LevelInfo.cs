/*
 * Holds one level's rings and its target counter. Start shows every ring except the last, which
 * stays hidden. ResetText counts one more target and shows current over total.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

#pragma warning disable 168
#pragma warning disable 219

[Serializable]
public class LevelInfo : MonoBehaviour
{
	public GameObject[] RingsArr;

	[HideInInspector]
	public int currentTargetCount;

	[HideInInspector]
	public int totalTargetCount;

	public Text targetText;

	public int levelCoin;

	public LevelInfo()
	{
		levelCoin = 200;
	}

	public virtual void Start()
	{
		for (int i = 0; i < RingsArr.Length; i++)
		{
			if (i == RingsArr.Length - 1)
			{
				RingsArr[i].SetActive(false);
			}
			else
			{
				RingsArr[i].SetActive(true);
			}
		}
	}

	public virtual void ResetText()
	{
		currentTargetCount++;
		// Pads both numbers with a leading zero, so 3 of 5 shows 03/05; totals above 9 drop the
		// padding.
		targetText.text = "0" + currentTargetCount + "/" + "0" + totalTargetCount;
		if (totalTargetCount > 9)
		{
			targetText.text = string.Empty + currentTargetCount + "/" + string.Empty + totalTargetCount;
		}
	}

	public virtual void Main()
	{
	}
}
