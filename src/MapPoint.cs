using UnityEngine;

/// <summary>
/// Map marker under a stop. PickStopController finds it and destroys its object once parking ends.
/// </summary>
public class MapPoint : MonoBehaviour
{
}
