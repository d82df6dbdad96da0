/*
 * Routes static ad requests to one scene object. Start stores this component's GameObject in a
 * static field. Each static method then calls SendMessage on that object with a method name ending
 * in "NonStatic", and any component on the object that defines that method handles it. A call made
 * before any Start leaves the field null. SendMessage uses the default options here, so Unity
 * reports an error when no component on the object has the named method.
 */
using UnityEngine;
[System.Serializable]
public class AdInitializerJS : MonoBehaviour
{
    [System.NonSerialized]
    static public GameObject CurrentgameObject;
    virtual   public void Start()
    {
        CurrentgameObject = this.gameObject;
    }
    virtual   public void Update()
    {
    }
    static public void ShowStartButtonPressAdd()
    {
        CurrentgameObject.SendMessage("ShowStartButtonPressAddNonStatic");
    }
    static public void ShowGamePlayStartAdd()
    {
        CurrentgameObject.SendMessage("ShowGamePlayStartAddNonStatic");
    }
    static public void ShowGamePausedAdd()
    {
        CurrentgameObject.SendMessage("ShowGamePausedAddNonStatic");
    }
    static public void ShowGameCompleteScreenAdd()
    {
        CurrentgameObject.SendMessage("ShowGameCompleteScreenAddNonStatic");
    }
    static public void ShowGameFaillScreenAdd()
    {
        CurrentgameObject.SendMessage("ShowGameFaillScreenAddNonStatic");
    }
    static public void ShowBackToMainMenuScreenAdd()
    {
        CurrentgameObject.SendMessage("ShowBackToMainMenuScreenAddNonStatic");
    }
    static public void ShowSelectionScreenEntredAd()
    {
        CurrentgameObject.SendMessage("ShowSelectionScreenEntredAdNonStatic");
    }
    static public void ShowGameStartedAdd()
    {
        CurrentgameObject.SendMessage("ShowGameStartedAddNonStatic");
    }
    static public void DisableAllAds()
    {
        CurrentgameObject.SendMessage("DisableAllAdsNonStatic");
    }
    virtual   public void Main()
    {
    }
}
