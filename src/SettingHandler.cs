/*
 * Runs the settings panel: the sound toggle, the choice among three controls, and opening and
 * closing the panel. The "SoundOn" preference uses 3 for on and 2 for off. A value of 0 means it
 * was never saved, and Start turns that into 3. The toggle knob sits at x = 40 for on and -40 for
 * off. Button clicks play a sound only while "SoundOn" is 3.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class SettingHandler : MonoBehaviour
{
    public GameObject Setting;//setting panel
    //toggle button handler
	public int isSoundOn = 3;
	public Transform soundImage;//toggle button

	virtual public void  Start ()
	{
		Debug.Log ("setting start");
	     isSoundOn = PlayerPrefs.GetInt ("SoundOn");
         // GetInt returns 0 for a missing key, so a first run starts with sound on.
         if (PlayerPrefs.GetInt("SoundOn") == 0)
         {
             PlayerPrefs.SetInt("SoundOn", 3);
             isSoundOn = 3;
         }

		if (isSoundOn == 3)
			soundImage.localPosition=new Vector3(40,soundImage.localPosition.y,soundImage.localPosition.z);
		else
			soundImage.localPosition=new Vector3(-40,soundImage.localPosition.y,soundImage.localPosition.z);
		int no = PlayerPrefs.GetInt ("ControllSelect");
		// Restores the saved control choice, which defaults to 0. This also plays the button sound
		// when sound is on.
		ControllSelect (no);
	}
    //sound ON/OFF
	virtual public void  SoundClick ()
	{

		isSoundOn = PlayerPrefs.GetInt ("SoundOn");
		Debug.Log ("isSoundOn " + isSoundOn);
		// Flips between 3 and 2 and moves the knob to match. The new value is saved before the
		// audio step reads it back.
		if ( isSoundOn== 3)
		{
			soundImage.localPosition=new Vector3(-40,soundImage.localPosition.y,soundImage.localPosition.z);
			isSoundOn = 2;
			Debug.Log ("isSoundOn " + isSoundOn +" -40f ");
		}
		else
		{
			
			soundImage.localPosition=new Vector3(40,soundImage.localPosition.y,soundImage.localPosition.z);
			isSoundOn = 3;
			Debug.Log ("isSoundOn " + isSoundOn + " 40f ");
		}
		PlayerPrefs.SetInt ("SoundOn", isSoundOn);

		if (PlayerPrefs.GetInt ("SoundOn") == 3) {
			GameSounds.ButtonAudioSource.Play ();
			// Starts the looping background only when it is not already playing, so it never
			// restarts.
			if (!GameSounds.BackGAudioSource.isPlaying) {
				GameSounds.BackGAudioSource.Play ();
				GameSounds.BackGAudioSource.loop = true; 
			}
		} else {
			if (GameSounds.BackGAudioSource.isPlaying)
				GameSounds.BackGAudioSource.Stop ();
		}
	}

    //controlsystem switch
	virtual public void  ControllSelect (int no)
	{
		if (PlayerPrefs.GetInt ("SoundOn") == 3)
			GameSounds.ButtonAudioSource.Play ();
		// Grays all three buttons, then whitens only the chosen one. A value outside 0 to 2 leaves
		// all three gray but is still saved.
		C0.GetComponent<Image>().color = Color.gray;
		C1.GetComponent<Image>().color = Color.gray;
		C2.GetComponent<Image>().color = Color.gray;
		if (no == 0)
			C0.GetComponent<Image>().color = Color.white;
		
		if (no == 1)
			C1.GetComponent<Image>().color = Color.white;

		if (no == 2)
			C2.GetComponent<Image>().color = Color.white;

		PlayerPrefs.SetInt ("ControllSelect", no);

		// Skipped when no GameController is assigned.
		if (gameController)
			gameController.SwitchButtonClick ();
	}
    
    //setting click
	virtual public void  SettingClick ()
	{
		if (PlayerPrefs.GetInt ("SoundOn") == 3)
			GameSounds.ButtonAudioSource.Play ();

		Setting.SetActive (true);
	}

    //back button 
	virtual public void  BackClick ()
	{
		if (PlayerPrefs.GetInt ("SoundOn") == 3)
			GameSounds.ButtonAudioSource.Play ();

		Setting.SetActive (false);
	}

    //controlls (left 0,right 1 , forward 2) 
	public Transform C0;
	/// <summary>
	/// C0 to C2 are the left, right and forward control buttons.
	/// </summary>
	public Transform C1;
	public Transform C2;
	public GameController gameController;
	public SoundController GameSounds;
	virtual public void  Main ()
	{
	}
}
