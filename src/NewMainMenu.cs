/*
 * Drives the main menu: Start shows only the main canvas, and Next swaps to the vehicle selection
 * canvas with its garage camera and fires the start-button ad hook; the other methods open links
 * or turn ads off.
 */
using UnityEngine;

public class NewMainMenu : MonoBehaviour
{
    public GameObject GarageCam;
    public GameObject selMenuCanvas;
    public GameObject mainMenuCanvas;

    private void Start()
    {
        mainMenuCanvas.SetActive(true);
        selMenuCanvas.SetActive(false);
        GarageCam.SetActive(false);
    }

    public void Next()
    {
        mainMenuCanvas.SetActive(false);
        selMenuCanvas.SetActive(true);
        GarageCam.SetActive(true);
        AdInitializerJS.ShowStartButtonPressAdd();
    }

    public void MoreApps_ZalteNex()
    {
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio");
    }

    public void OpenLink(string url)
    {
        Application.OpenURL(url);
    }

    public void OnRemoveAdsSuccess()
    {
        AdInitializerJS.DisableAllAds();
    }
}
