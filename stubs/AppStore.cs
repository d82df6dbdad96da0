// Stand-in for the app store's in-app purchase of "remove ads": it answers unpaid, unless a test's
// own call has set Paid, and only a paid answer calls NewMainMenu.OnRemoveAdsSuccess. Not the store;
// see README.md.
using System;
using UnityEngine;

public class AppStore : MonoBehaviour
{
    /// <summary>Set only by the tests.</summary>
    internal static bool Paid;

    public NewMainMenu menu;

    public void BuyRemoveAds()
    {
        if (!Paid)
        {
            Console.WriteLine("store: remove ads not paid");
            return;
        }
        Console.WriteLine("store: remove ads paid");
        menu.OnRemoveAdsSuccess();
    }
}
