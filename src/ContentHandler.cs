using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds the bus toggles. Each locked bus's toggle has a LockController child, which is removed
/// once that bus is unlocked.
/// </summary>
public class ContentHandler : MonoBehaviour
{
    void Start()
    {
        // A bus bought on an earlier visit is unlocked again here.
        RefreshIgnorePurchase();
    }

    /// <summary>
    /// Switches the bought bus's toggle on, so the showroom's own listener shows and saves it.
    /// </summary>
    public void RefreshAfterPurchase(GameObject lockObj)
    {
        lockObj.transform.parent.GetComponent<Toggle>().isOn = true;
    }

    public void RefreshIgnorePurchase()
    {
        foreach (LockController lockCtrl in GetComponentsInChildren<LockController>())
        {
            if (PlayerPrefs.GetInt("Bus_" + lockCtrl.busIndex) == 1)
            {
                lockCtrl.transform.parent.GetComponent<Toggle>().interactable = true;
                Destroy(lockCtrl.gameObject);
            }
        }
    }
}
