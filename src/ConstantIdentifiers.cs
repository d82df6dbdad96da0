/// <summary>
/// PlayerPrefs keys shared by the showroom, the colour pickers and the XP award.
/// </summary>
public static class ConstantIdentifiers
{
    // The bus toggles write this key and ControllerScript.initCars reads it.
    public const string Pref_SelectedBus = "SelectedVehicleNum";
    public const string Pref_SelectedBusColor = "SelectedBusColor";
    public const string XP_PREF = "XP";
}
