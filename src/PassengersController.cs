/*
 * Moves a whole group of passengers, the children tagged Passenger, between the player bus and the
 * scene's DropStopController. Boarding shuffles the free seats on the vehicle tagged PlayerCar and
 * sends one passenger to each; dropping makes everyone stand, then after 2.7 seconds sends them to
 * shuffled drop points. Each arrival reparents the passenger and raises a GameController count.
 */
using UnityEngine;

public class PassengersController : MonoBehaviour
{
    private GameObject[] allPassengers;
    private GameObject playerVehicle;
    private GameObject dropStop;
    

    void Start()
    {
        // The passenger list is fixed here, so passengers added later are not moved.
        allPassengers = CustomUtilities.FindGameObjectsInChilderenWithTag(gameObject, "Passenger");
        playerVehicle = GameObject.FindGameObjectWithTag("PlayerCar");
        // Only the first DropStopController found is used for every drop.
        dropStop = FindObjectOfType<DropStopController>().gameObject;
        EnablePassengerAgents(false);
    }

    void Update()
    {
        if (playerVehicle == null)
        {
            playerVehicle = GameObject.FindGameObjectWithTag("PlayerCar");
        }

    }

    public void EnablePassengerAgents(bool check)
    {
        foreach(GameObject passenger in allPassengers)
        {
            passenger.GetComponent<UnityEngine.AI.NavMeshAgent>().enabled = check;
        }
    }

    public void DoBoardOnBus()
    {
        // For example, five free seats and three passengers pair three seats and leave two empty.
        GameObject[] arr = CustomUtilities.FindGameObjectsInChilderenWithTag(playerVehicle, "Available Seat");
        Debug.Log("Before: " + arr);
        arr = CustomUtilities.Randomize(arr);
        Debug.Log("After: " + arr);

        // Seats are shuffled and paired with passengers by index, until either runs out.
        for (int i = 0; i<arr.Length && i<allPassengers.Length; i++)
        {
            PassengerMove _passenger = allPassengers[i].GetComponent<PassengerMove>();
            _passenger.ResetDestination(arr[i].transform);

            _passenger.OnReachedDestination.AddListener(() => {
                _passenger.GetComponent<Animator>().SetBool("ReachedDestination", true);
                // Parenting on arrival rather than at dispatch lets the passenger walk freely
                // until seated and then ride with the bus.
                _passenger.transform.SetParent(playerVehicle.transform);
                FindObjectOfType<GameController>().CurrentPickPeople++;
            });
        }
    }


    public void DoDropFromBus()
    {
        // Every passenger is told to stand, including any that got no seat when the seats ran out.
        foreach (GameObject p in allPassengers)
        {
            Animator _anim = p.GetComponent<Animator>();
            _anim.SetBool("ReachedDestination", false);
            _anim.SetBool("Stand", true);
        }

        // Invoke finds DropFromBus by name, leaving time for the stand animation to play.
        Invoke("DropFromBus", 2.7f);        
    }

    void DropFromBus()
    {
        GameObject[] arr = CustomUtilities.FindGameObjectsInChilderenWithTag(dropStop, "StationDropPosition");

        arr = CustomUtilities.Randomize(arr);
        // Drop points pair with passengers by index, until either runs out.
        for (int i = 0; i < arr.Length && i < allPassengers.Length; i++)
        {
            PassengerMove _passenger = allPassengers[i].GetComponent<PassengerMove>();
            _passenger.ResetDestination(arr[i].transform);
            // The seat handler is removed first, so arriving here does not count as boarding again.
            _passenger.OnReachedDestination.RemoveAllListeners();
            _passenger.OnReachedDestination.AddListener(() => {
                _passenger.GetComponent<Animator>().SetBool("Stand", false);
                
                _passenger.transform.SetParent(dropStop.transform);
                FindObjectOfType<GameController>().CurrentDropPeople++;
            });
        }
    }
}
