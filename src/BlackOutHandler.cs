/*
 * Shows and hides a blackout and an objective panel. When the "FreeMode" preference is 0, showing
 * the objective also slows the game to one tenth speed.
 */
using UnityEngine;
[System.Serializable]
public class BlackOutHandler : MonoBehaviour
{
    virtual   public void HideBO()
    {
        gameObject.SetActive(false);
    }
    public GameObject Objective;
    virtual   public void ShowO()
    {
        if (PlayerPrefs.GetInt("FreeMode") == 0)
        {
            Time.timeScale = 0.1f;
            if (Objective)
                Objective.SetActive(true);
        }
    }
    virtual   public void HideO()
    {
        // Restores normal speed even when FreeMode is set, so a call here always ends any
        // slowdown.
        Time.timeScale = 1;
        if (PlayerPrefs.GetInt("FreeMode") == 0)
            if (Objective)
                Objective.SetActive(false);
    }
    public GameObject Image;
    virtual   public void ShowBOImge()
    {
        if (Image)
            Image.SetActive(true);
    }
    virtual   public void Main()
    {
    }
}
