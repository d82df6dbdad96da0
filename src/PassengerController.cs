/*
 * Moves one passenger between a pick stop and the player bus. DoBoardOnBus walks it to a random
 * free seat on the vehicle tagged PlayerCar and raises GameController's pickup count on arrival;
 * DoDropFromBus plays the stand-up animation, then after 2.7 seconds DropFromBus walks it to a
 * random drop point under its assigned DropStopController and raises the drop count on arrival.
 * Seat tags record which seats are taken.
 */
using UnityEngine;

public class PassengerController : MonoBehaviour
{
    [SerializeField]
    private DropStopController dropStop;
    private GameObject playerVehicle;    

    public GameObject DropStop { get { return dropStop.gameObject; } }

    void Start()
    {
        playerVehicle = GameObject.FindGameObjectWithTag("PlayerCar");
        // The nav agent stays off until a boarding or drop order turns it on.
        EnablePassengerAgent(false);
    }    

    
    void Update()
    {
        // The vehicle may appear after this passenger starts, so the lookup repeats each frame
        // while it is missing.
        if(playerVehicle == null)
        {
            playerVehicle = GameObject.FindGameObjectWithTag("PlayerCar");
        }

        if(dropStop == null)
        {
            Debug.LogError("No drop stop assigned to '" + gameObject.name + "' passenger");
        }
    }

    public void EnablePassengerAgent(bool check)
    {
        GetComponent<UnityEngine.AI.NavMeshAgent>().enabled = check;
    }

    public void DoBoardOnBus()
    {
        GameObject[] availableSeats = CustomUtilities.FindGameObjectsInChilderenWithTag(playerVehicle, "Available Seat");
        if(availableSeats.Length>0)
        {
            EnablePassengerAgent(true);

            // Random.Range with ints excludes the upper bound, so with three free seats it picks
            // 0, 1 or 2; retagging keeps other passengers from choosing the same seat.
            GameObject destSeat = availableSeats[Random.Range(0, availableSeats.Length)];
            destSeat.tag = "Occupied Seat";

            PassengerMove _passenger = GetComponent<PassengerMove>();
            _passenger.ResetDestination(destSeat.transform);
            // Parenting to the seat makes the passenger ride along and lets DropFromBus find that
            // seat later.
            _passenger.transform.SetParent(destSeat.transform);

            _passenger.OnReachedDestination.AddListener(() => {
                _passenger.GetComponent<Animator>().SetBool("ReachedDestination", true);
                FindObjectOfType<GameController>().CurrentPickPeople++;
            });
        }        
    }

    public void DoDropFromBus()
    {
        Animator _anim = GetComponent<Animator>();
        _anim.SetBool("ReachedDestination", false);
        _anim.SetBool("Stand", true);

        // Invoke looks the method up by name, so renaming DropFromBus would stop the drop.
        Invoke("DropFromBus", 2.7f);        
    }

    void DropFromBus()
    {
        GameObject[] availableDrops = CustomUtilities.FindGameObjectsInChilderenWithTag(dropStop.gameObject, "StationDropPosition");

        if (availableDrops.Length>0)
        {
            EnablePassengerAgent(true);

            GameObject destDrop = availableDrops[Random.Range(0, availableDrops.Length)];
            // Untagging keeps later passengers away from this drop point.
            destDrop.tag = "Untagged";

            PassengerMove _passenger = GetComponent<PassengerMove>();
            _passenger.ResetDestination(destDrop.transform);
            // The seat the passenger rode on is freed for later passengers.
            _passenger.transform.parent.tag = "Available Seat";
            _passenger.transform.SetParent(dropStop.transform);

            // The seat handler is removed first, so arriving here does not count as boarding again.
            _passenger.OnReachedDestination.RemoveAllListeners();
            _passenger.OnReachedDestination.AddListener(()=>{
                _passenger.GetComponent<Animator>().SetBool("Stand", false);
                FindObjectOfType<GameController>().CurrentDropPeople++;
            });
        }
    }
}
