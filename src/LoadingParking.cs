using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Parking loader panel. Each time it is shown it waits for the loading time, hides itself and
/// fires OnParkingEnd once.
/// </summary>
public class LoadingParking : MonoBehaviour
{
    public UnityEvent OnParkingEnd;
    public GameObject parkingPoint;

    void OnEnable()
    {
        Invoke("EndParking", 2f);
    }

    void EndParking()
    {
        gameObject.SetActive(false);
        OnParkingEnd.Invoke();
    }
}
