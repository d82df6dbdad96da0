/*
 * Runs the vehicle selection screen, where the player picks a bus and a paint color from the
 * shared VehicleColors palette. Start unlocks bus 0, restores the saved bus and color from
 * PlayerPrefs, shows and paints that bus, and only afterwards attaches the toggle handlers, so
 * setting the restored toggles on does not run them. Later toggle changes show and recolor the
 * chosen bus and save its index and its color index.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class NewSelectionMenu : MonoBehaviour {

    public Text TotalScore;
    private float xp = 0;
    private bool xpUpdated = false;

    public GameObject SelectedObj;

    [HideInInspector]
    public GameObject SelectedObjContent;
    public GameObject loadingScr;
    public GameObject mainMenuCanvas;
    public GameObject selMenuCanvas;

    public GameObject[] busModels;
    public Toggle[] busSelectionBtns;
    public Transform stagePosition;

    public GameObject Purchase;
    public GameObject DontPurchase;
    public GameObject buses;

    private int index;

    [SerializeField]
    private GameObject[] color_btns;


    public GameObject selectedBus;
    private Color selectedClr;

    /// <summary>
    /// Every write through tScore, the one in ResetScore included, also sets xpUpdated.
    /// </summary>
    public float tScore { get { return xp; } set { xp = value; xpUpdated = true; } }
    public GameObject SelectedBus { get { return selectedBus; } }

    void OnEnable()
    {
        // Reloading on each enable shows the XP stored in PlayerPrefs at that moment, not a value
        // cached from an earlier visit.
        ResetScore();
    }

    void Start()
    {
        // Read here, since the engine forbids PlayerPrefs while it constructs the component.
        index = PlayerPrefs.GetInt("SelectedVehicleNum");
        // Bus 0 is written as unlocked before the saved choice is checked, so the fallback to bus
        // 0 in CheckSelectedBusPref always finds an unlocked bus.
        UnlockBus(0);
        DisableAllBusesInShowroom();
        CheckSelectedBusPref();
        CheckSelectedColorPref();
        selectedBus.SetActive(true);
        VehicleColors.Instance.ApplyColor(selectedBus, selectedClr);
        UpdateBusSelButtonsListener();
        UpdateColorButtonsListeners();
    }

    void ResetScore()
    {
        tScore = PlayerPrefs.GetFloat(ConstantIdentifiers.XP_PREF);
        TotalScore.text = tScore.ToString();
    }

    public void OkClicked()
    {
        DontPurchase.SetActive(false);
        buses.SetActive(true);
    }
    public void YesClicked()
    {
        if (SelectedObj) Debug.Log("game object is " + gameObject.name);
        // SelectedObj must be set and carry a LockController; the content handler, when present,
        // refreshes before the dialogs close and the score label rereads the stored XP.
        SelectedObj.GetComponent<LockController>().Purchased();
        buses.SetActive(true);
        if (SelectedObjContent)
        {
            SelectedObjContent.GetComponent<ContentHandler>().RefreshAfterPurchase(SelectedObj);
            SelectedObjContent.GetComponent<ContentHandler>().RefreshIgnorePurchase();
        }
        ResetValues();
    }
    public void NoClicked()
    {
        if (SelectedObjContent)
            SelectedObjContent.GetComponent<ContentHandler>().RefreshIgnorePurchase();
        buses.SetActive(true);
        ResetDialouges();
    }
    public void ResetValues()
    {
        ResetScore();
        ResetDialouges();
    }

    private void ResetDialouges()
    {
        if(Purchase.activeSelf)
        {
            Purchase.SetActive(false);
        }
        if(DontPurchase.activeSelf)
        {
            DontPurchase.SetActive(false);
        }
        
    }

    void DisableAllBusesInShowroom()
    {
        foreach(GameObject bus in busModels)
        {
            bus.SetActive(false);
        }
    }

    /// <summary>
    /// Returns the first matching index or -1; value must not be null, because Equals is called on
    /// it.
    /// </summary>
    int GetIndexByValue(GameObject[] arr, GameObject value)
    {
        for(int i=0; i<arr.Length;i++)
        {
            if(value.Equals(arr[i]))
            {
                return i;
            }
        }

        return -1;
    }

    /// <summary>
    /// Color.Equals compares the four components exactly, so a color that differs from every
    /// palette entry by any rounding returns -1.
    /// </summary>
    int GetIndexByValue(Color[] arr, Color value)
    {
        for (int i = 0; i < arr.Length; i++)
        {
            if (value.Equals(arr[i]))
            {
                return i;
            }
        }

        return -1;
    }


    /// <summary>
    /// For each unlocked bus the button becomes clickable and its first child tagged Lock is
    /// destroyed; an unlocked button without such a child makes the [0] lookup throw.
    /// </summary>
    void CheckUnlockedBusesPref()
    {
        for (int i=0; i<busSelectionBtns.Length; i++)
        {
            if (IsBusUnlocked(i))
            {
                GameObject lockObj = CustomUtilities.FindGameObjectsInChilderenWithTag(busSelectionBtns[i].gameObject, "Lock")[0];

                busSelectionBtns[i].interactable = true;
                Destroy(lockObj);
            }
            
        }
    }

    /// <summary>
    /// Unlocked only when the "Bus_" + index key exists and holds 1; for example "Bus_3" missing or
    /// set to 0 gives false.
    /// </summary>
    bool IsBusUnlocked(int index)
    {
        if(PlayerPrefs.HasKey("Bus_" + index))
        {
            if(PlayerPrefs.GetInt("Bus_" + index)==1)
            {
                return true;
            }

            return false;

        }

        return false;
    }


    void CheckSelectedBusPref()
    {
        // With the selected-bus key present, the index stored under "SelectedVehicleNum" is used
        // if that bus is unlocked; a missing key or a locked bus falls back to bus 0.
        if(PlayerPrefs.HasKey(ConstantIdentifiers.Pref_SelectedBus))
        {
            int savedSelectedBusIndex = PlayerPrefs.GetInt("SelectedVehicleNum");
            Debug.Log(savedSelectedBusIndex + " prefs");

            if (IsBusUnlocked(savedSelectedBusIndex))
            {
                selectedBus = busModels[savedSelectedBusIndex];
                busSelectionBtns[savedSelectedBusIndex].GetComponent<Toggle>().isOn = true;
            }
            else
            {
                selectedBus = busModels[0];
                busSelectionBtns[0].GetComponent<Toggle>().isOn = true;
            }            
        }
        else
        {
            selectedBus = busModels[0];
            busSelectionBtns[0].GetComponent<Toggle>().isOn = true;
        }
    }



    void UpdateBusSelButtonsListener()
    {
        int i = 0;
        foreach (Toggle btn in busSelectionBtns)
        {
            // A fresh local on each pass gives every handler its own model; capturing i instead
            // would leave all handlers with its final value.
            GameObject busToEnable = busModels[i];
            // The on flag is not checked, so the handler runs when the toggle turns off as well as
            // when it turns on.
            btn.onValueChanged.AddListener((bool on) => {
                DisableAllBusesInShowroom();
                busToEnable.SetActive(true);
                selectedBus = busToEnable;

                int savedIndex = GetIndexByValue(busModels, busToEnable);
                PlayerPrefs.SetInt("SelectedVehicleNum", savedIndex);
                PlayerPrefs.Save();

                // The new bus's body color is matched against the palette: if it equals
                // AvailableColors[3], 3 is saved and CheckSelectedColorPref then turns color
                // toggle 3 on; no match keeps the old saved index.
                int colorIndex = GetIndexByValue(VehicleColors.Instance.AvailableColors, GetCurrentBusColor());
                if (colorIndex >= 0)
                {
                    PlayerPrefs.SetInt(ConstantIdentifiers.Pref_SelectedBusColor, colorIndex);
                    PlayerPrefs.Save();
                }
                CheckSelectedColorPref();
            });

            i++;
        }
    }


    /// <summary>
    /// A saved index below zero falls back to color 0; any other index is used directly, so it must
    /// fit both AvailableColors and color_btns.
    /// </summary>
    void CheckSelectedColorPref()
    {
        if (PlayerPrefs.HasKey(ConstantIdentifiers.Pref_SelectedBusColor))
        {
            int savedColorIndex = PlayerPrefs.GetInt(ConstantIdentifiers.Pref_SelectedBusColor);
            Debug.Log(savedColorIndex + " prefs");

            if (savedColorIndex >= 0)
            {
                VehicleColors.Instance.SelectedColor = VehicleColors.Instance.AvailableColors[savedColorIndex];
                selectedClr = VehicleColors.Instance.AvailableColors[savedColorIndex];
                // Once the color handlers are attached, turning on a toggle that was off also runs
                // its handler, which repaints selectedBus and saves the index again.
                color_btns[savedColorIndex].GetComponent<Toggle>().isOn = true;                
            }
            else
            {
                VehicleColors.Instance.SelectedColor = VehicleColors.Instance.AvailableColors[0];
                selectedClr = VehicleColors.Instance.AvailableColors[0];
                color_btns[0].GetComponent<Toggle>().isOn = true;
            }
        }
        else
        {
            VehicleColors.Instance.SelectedColor = VehicleColors.Instance.AvailableColors[0];
            selectedClr = VehicleColors.Instance.AvailableColors[0];
            color_btns[0].GetComponent<Toggle>().isOn = true;
        }
    }

    Color GetCurrentBusColor()
    {
        GameObject busBody = CustomUtilities.FindGameObjectsInChilderenWithTag(selectedBus, "BusBody")[0];

        return busBody.GetComponent<MeshRenderer>().materials[0].color;
    }


    void UpdateColorButtonsListeners()
    {
        int i = 0;
        foreach (GameObject _btn in color_btns)
        {
            // Buttons are painted from the palette by position, so AvailableColors needs at least
            // as many entries as color_btns.
            _btn.GetComponent<Image>().color = VehicleColors.Instance.AvailableColors[i];

            Color color = VehicleColors.Instance.AvailableColors[i];
            
            _btn.GetComponent<Toggle>().onValueChanged.RemoveAllListeners();

            _btn.GetComponent<Toggle>().onValueChanged.AddListener((bool on) => {
                VehicleColors.Instance.ApplyColor(selectedBus, color);
                VehicleColors.Instance.SelectedColor = color;
                selectedClr = color;

                int colorIndex = GetIndexByValue(VehicleColors.Instance.AvailableColors, VehicleColors.Instance.SelectedColor);
                Debug.Log("Pref Val: " + colorIndex);
                PlayerPrefs.SetInt(ConstantIdentifiers.Pref_SelectedBusColor, colorIndex);
                PlayerPrefs.Save();
            });

            i++;
        }
        
    }

    void UnlockBus(int index)
    {
        PlayerPrefs.SetInt("Bus_" + index, 1);
        PlayerPrefs.Save();
    }

    public void Next()
    {
        Application.LoadLevel("LevelSelection");

    }

    public void Back()
    {
        // Back hides the selection canvas and deactivates the object holding the camera tagged
        // MainCamera.
        mainMenuCanvas.SetActive(true);
        selMenuCanvas.SetActive(false);
        Camera.main.gameObject.SetActive(false);
    }
}
