using UnityEngine;

/// <summary>
/// A drop-off stop. When the player's collider enters, every passenger riding the bus whose drop
/// stop is this one gets off and walks to a child tagged "StationDropPosition".
/// </summary>
public class DropStopController : MonoBehaviour
{
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("PlayerColider"))
        {
            GameObject playerVehicle = GameObject.FindGameObjectWithTag("PlayerCar");
            foreach (PassengerController p in playerVehicle.GetComponentsInChildren<PassengerController>())
            {
                if (p.DropStop == gameObject)
                {
                    p.DoDropFromBus();
                }
            }
        }
    }
}
