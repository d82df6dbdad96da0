// Stand-in for the ad network's SDK: the component on the "AdInitializer" object that receives
// AdInitializerJS's "...NonStatic" messages. It prints the placement it would show; after
// DisableAllAdsNonStatic it shows none. Not the ad network; see README.md.
using System;
using UnityEngine;

public class AdNetwork : MonoBehaviour
{
    bool disabled;

    void Show(string placement)
    {
        if (!disabled)
            Console.WriteLine("ad: " + placement);
    }

    void ShowStartButtonPressAddNonStatic() { Show("start button"); }
    void ShowGamePlayStartAddNonStatic() { Show("gameplay start"); }
    void ShowGamePausedAddNonStatic() { Show("game paused"); }
    void ShowGameCompleteScreenAddNonStatic() { Show("level complete"); }
    void ShowGameFaillScreenAddNonStatic() { Show("level failed"); }
    void ShowBackToMainMenuScreenAddNonStatic() { Show("back to main menu"); }
    void ShowSelectionScreenEntredAdNonStatic() { Show("selection screen"); }
    void ShowGameStartedAddNonStatic() { Show("game started"); }

    void DisableAllAdsNonStatic()
    {
        disabled = true;
        Console.WriteLine("ads: all off");
    }

    /// <summary>A rewarded video watched to the end: the game's reset reward is stored.</summary>
    void WatchVideo()
    {
        Console.WriteLine("ad: rewarded video watched");
        PlayerPrefs.SetInt("VideoWatched", 1);
    }
}
