/*
 * Gives each ad trigger a public instance method that UI events can target. Each method only
 * forwards to the static method of the same name on AdInitializerJS. Start, Update and Main are
 * empty.
 */
using UnityEngine;
using UnityEngine.UI;
[System.Serializable]
public class AdCallingTestJS : MonoBehaviour
{
    virtual   public void Start()
    {
    }
    virtual   public void Update()
    {
    }
    virtual   public void ShowStartButtonPressAdd()
    {
        // Works only after an AdInitializerJS has run Start, because the static call uses the
        // object that Start stored.
        AdInitializerJS.ShowStartButtonPressAdd();
    }
    virtual   public void ShowGamePlayStartAdd()
    {
        AdInitializerJS.ShowGamePlayStartAdd();
    }
    virtual   public void ShowGamePausedAdd()
    {
        AdInitializerJS.ShowGamePausedAdd();
    }
    virtual   public void ShowGameCompleteScreenAdd()
    {
        AdInitializerJS.ShowGameCompleteScreenAdd();
    }
    virtual   public void ShowGameFaillScreenAdd()
    {
        AdInitializerJS.ShowGameFaillScreenAdd();
    }
    virtual   public void ShowBackToMainMenuScreenAdd()
    {
        AdInitializerJS.ShowBackToMainMenuScreenAdd();
    }
    virtual   public void ShowSelectionScreenEntredAd()
    {
        AdInitializerJS.ShowSelectionScreenEntredAd();
    }
    virtual   public void ShowGameStartedAdd()
    {
        AdInitializerJS.ShowGameStartedAdd();
    }
    virtual   public void Main()
    {
    }
}
