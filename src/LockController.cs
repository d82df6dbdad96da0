using UnityEngine;

/// <summary>
/// Lock over a locked bus's toggle. Pressing it opens the showroom's Purchase dialog when the saved
/// XP covers the price, else DontPurchase. The price is paid in XP.
/// </summary>
public class LockController : MonoBehaviour
{
    public int busIndex;
    public float price;

    public void LockClicked()
    {
        NewSelectionMenu menu = FindObjectOfType<NewSelectionMenu>();
        menu.SelectedObj = gameObject;
        menu.SelectedObjContent = FindObjectOfType<ContentHandler>().gameObject;
        menu.buses.SetActive(false);

        if (PlayerPrefs.GetFloat(ConstantIdentifiers.XP_PREF) >= price)
        {
            menu.Purchase.SetActive(true);
        }
        else
        {
            menu.DontPurchase.SetActive(true);
        }
    }

    /// <summary>
    /// Takes the price off the saved XP and writes the flag that NewSelectionMenu.IsBusUnlocked
    /// reads.
    /// </summary>
    public void Purchased()
    {
        ScoreManager.Instance.AddXP(-price);
        PlayerPrefs.SetInt("Bus_" + busIndex, 1);
        PlayerPrefs.Save();
    }
}
