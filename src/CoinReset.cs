/*
 * Shows the saved "TotalCoins" preference, which defaults to 0, in a UI text at start.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class CoinReset : MonoBehaviour
{
	
	public Text CoinsText;
	virtual public void Start ()
	{

		int Coins = PlayerPrefs.GetInt ("TotalCoins");
		CoinsText.text = ""+Coins;
	}
	virtual public void Main ()
	{
	}
}
