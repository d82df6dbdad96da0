/*
 * Holds the color palette and the chosen color in one object that survives scene loads. Whenever a
 * vehicle tagged PlayerCar appears after none was held, Update paints it once with the chosen
 * color; ApplyColor recolors the body and the doors.
 */
using UnityEngine;

public class VehicleColors : MonoBehaviour
{
    public static VehicleColors Instance { get; set; }

    [SerializeField]
    private Color[] availableColors;
    private Color selectedClr;

    private GameObject playerBus;

    public Color[] AvailableColors { get { return availableColors; } }
    public Color SelectedColor { get { return selectedClr; } set { selectedClr = value; } }

    void Awake()
    {
        // The first copy is kept alive across loads; a copy that a later load of its scene makes
        // is destroyed.
        if (Instance != null)
        {
            Destroy(gameObject);
            return;
        }
        Instance = this;
        DontDestroyOnLoad(gameObject);
    }

    void Update()
    {
        // A destroyed bus compares equal to null in Unity, so after a scene load the new bus is
        // found and painted once.
        if (playerBus == null)
        {
            playerBus = GameObject.FindGameObjectWithTag("PlayerCar");
            if (playerBus != null)
            {
                ApplyColor(playerBus, selectedClr);
            }
        }
    }

    public void ApplyColor(GameObject bus, Color clr)
    {
        // The bus must have a child tagged BusBody; only the first one found is painted.
        GameObject busBody = CustomUtilities.FindGameObjectsInChilderenWithTag(bus, "BusBody")[0];

        foreach (Material material in busBody.GetComponent<MeshRenderer>().materials)
        {
            // Only materials whose names contain "outside" change, and both their main and
            // reflection colors are set.
            if (material.name.Contains("outside"))
            {
                material.SetColor("_Color", clr);
                material.SetColor("_ReflectColor", clr);
            }
        }

        GameObject[] doors = CustomUtilities.FindGameObjectsInChilderenWithTag(bus, "VehicleDoor");
        foreach (GameObject door in doors)
        {
            Debug.Log("ahmasfhaf asbfbaskfanms fnmbfjka");
            foreach (Material material in door.GetComponent<MeshRenderer>().materials)
            {
                if (material.name.Contains("outside"))
                {
                    material.SetColor("_Color", clr);
                    material.SetColor("_ReflectColor", clr);
                }
            }
        }
    }
}
