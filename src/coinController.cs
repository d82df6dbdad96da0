/*
 * Counts the level's coins up on screen after a level. Every tick it moves LevelCoinsText toward
 * the level total in steps that shrink as the gap closes. CoinsText shows the saved total plus the
 * level count. When the count reaches the level total, it adds the level coins to "TotalCoins"
 * once.
 */
using UnityEngine;
using UnityEngine.UI;
[System.Serializable]
public class coinController : MonoBehaviour
{
	public Text CoinsText;
	public Text LevelCoinsText;
	public GameController gameController;
	private float Delay = 0.055f;
	public float CurrentTime;
	public  bool done;

	virtual   public void Start()
	{

		CoinsText.text = "0";
			LevelCoinsText.text = "0";
	
	}

	virtual   public void Update()
	{
		if (done)
			return;

		CurrentTime += Time.deltaTime;
	

		Debug.Log ("time " + CurrentTime);

		// The threshold scales with timeScale, so at a timeScale of 0.1 a step happens after about
		// 0.0055 seconds.
		if (CurrentTime > Delay * Time.timeScale) {
			CurrentTime = 0;
		

			// Reads the count back from the label, which Start set to "0", so the label must keep
			// a plain integer.
			int currentLCoin = int.Parse (LevelCoinsText.text);


			int maxLCoins = gameController.LevelDetails.levelCoin;


			if ((maxLCoins - currentLCoin) != 0) {
                SetLevelTextWithCounter(LevelCoinsText, maxLCoins, currentLCoin);


			} else {
				done = true;
           

                // The done flag stops Update from running again, so this adds the coins only once.
                int maxCoin = PlayerPrefs.GetInt ("TotalCoins") + currentLCoin;
				

				 PlayerPrefs.SetInt ("TotalCoins", maxCoin);
			}



		}
	}
    virtual   public void SetLevelTextWithCounter(Text label, int valueMax, int currentValue)
	{
		Debug.Log ("loggggoogog");
		int gap = valueMax - currentValue;

		// For a gap of 250 the steps are +100, +100, then +10 for each of the next five, then +1
		// until the gap closes. Only steps of 10 or less play the counter sound.
		if (gap > 1000)
			currentValue = currentValue + 1000;
		if (gap > 100 && gap <= 1000)
			currentValue = currentValue + 100;
		else if (gap > 10 && gap <= 100) {
			currentValue = currentValue + 10;
			if (PlayerPrefs.GetInt ("SoundOn") == 3)
				gameController.GameSounds.CoinsCounterAudioSource.Play ();

		} else if (gap <= 10) {
			if (PlayerPrefs.GetInt ("SoundOn") == 3)
				gameController.GameSounds.CoinsCounterAudioSource.Play ();
        
			currentValue = currentValue + 1;

		}
        
        // Adds the stored total, which does not change until counting ends, so the display shows
        // the total the player is heading toward.
        int totalCoins = currentValue + PlayerPrefs.GetInt ("TotalCoins");

        CoinsText.text =""+ totalCoins;
		label.text = "" + currentValue;

	}
	virtual public void Main()
	{
	}
}




public enum DestinationPointType
{
    ObjectiveTypeDirtLoad,
    ObjectiveTypeDirtUnload
}
