/*
 * Lets the player pick the bus color from VehicleColors' palette on a row of toggle buttons. Start
 * restores the saved color index, marks its button and only then attaches the handlers, so the
 * restore does not repaint or save; each later toggle change paints busModel and saves the color's
 * palette index.
 */
using UnityEngine;
using UnityEngine.UI;

public class VehicleColorSelection : MonoBehaviour
{
    public static VehicleColorSelection Instance { get; set; }

    [SerializeField]
    private GameObject[] _btns;
    public GameObject busModel;

    private GameObject playerBus;


    void Awake()
    {
        // Each new instance replaces the static reference, so Instance returns the most recently
        // awakened one.
        Instance = this;
    }

    void Update()
    {
    }

    // Start is called before the first frame update
    void Start()
    {
        // The saved index is used without a range check, so it must fit both AvailableColors and
        // _btns.
        Debug.Log(_btns.Length + " buttons found");
        if (PlayerPrefs.HasKey(ConstantIdentifiers.Pref_SelectedBusColor))
        {
            int savedColorIndex = PlayerPrefs.GetInt(ConstantIdentifiers.Pref_SelectedBusColor);
            Debug.Log(savedColorIndex + " prefs");

            VehicleColors.Instance.SelectedColor = VehicleColors.Instance.AvailableColors[savedColorIndex];
            _btns[savedColorIndex].GetComponent<Toggle>().isOn = true;
        }                
        else
        {
            VehicleColors.Instance.SelectedColor = VehicleColors.Instance.AvailableColors[0];
            _btns[0].GetComponent<Toggle>().isOn = true;
        }

        UpdateButtonsListeners();
    }



    void UpdateButtonsListeners()
    {
        int i = 0;
        foreach (GameObject _btn in _btns)
        {
            _btn.GetComponent<Image>().color = VehicleColors.Instance.AvailableColors[i];

            Color color = VehicleColors.Instance.AvailableColors[i];

            _btn.GetComponent<Toggle>().onValueChanged.RemoveAllListeners();
            
            // The on flag is ignored, so turning a toggle off runs this handler too.
            _btn.GetComponent<Toggle>().onValueChanged.AddListener((bool on) => {
                VehicleColors.Instance.ApplyColor(busModel, color);
                VehicleColors.Instance.SelectedColor = color;

                int colorIndex = GetIndexByValue(VehicleColors.Instance.AvailableColors, VehicleColors.Instance.SelectedColor);
                Debug.Log("Pref Val: " + colorIndex);
                PlayerPrefs.SetInt(ConstantIdentifiers.Pref_SelectedBusColor, colorIndex);
                PlayerPrefs.Save();
            });

            
            
            i++;
        }
    }


    int GetIndexByValue(Color[] arr, Color value)
    {
        for (int i = 0; i < arr.Length; i++)
        {
            if (value.Equals(arr[i]))
            {
                return i;
            }
        }

        // Returns -1 when no palette entry equals the color component for component.
        return -1;
    }

}
