/*
 * Sets sound on by default on first run, then starts the looping background music when "SoundOn"
 * is 3.
 */
using UnityEngine;
[System.Serializable]
public class Sounds : MonoBehaviour
{
	public SoundController GameSounds;
	virtual   public void Start()
	{
		Debug.Log (" PlayerPrefs " + PlayerPrefs.GetInt ("SoundOn"));
        if (PlayerPrefs.GetInt("SoundOn") == 0)
        {
            PlayerPrefs.SetInt("SoundOn", 3);
        }

        
            if (PlayerPrefs.GetInt ("SoundOn") == 3)
            {
                GameSounds.BackGAudioSource.Play();
                GameSounds.BackGAudioSource.loop = true;


            }
        
	}
    
    virtual public void Main()
	{
	}
}
