/*
 * Handles parking at a pick-up stop and boarding there. When the player's collider enters this
 * trigger, it readies the loadingParking sequence, whose end snaps the bus to VehiclePosition,
 * switches to the park camera and shows the doors button. The button alternates: opening the doors
 * starts boarding for every PassengerController on this stop or its children and locks the button
 * for 12 seconds, while closing them hides the button and returns to driving after 3 seconds.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class PickStopController : MonoBehaviour
{
    public LoadingParking loadingParking;
    public GameObject MainCamera;
    public GameObject ParkCamera;
    public GameObject GameUI;

    public GameObject VehiclePosition;
    public Button busDoorsBtn;

    private GameObject playerVehicle;
    private bool areDoorsOpen;


    void Start()
    {
        busDoorsBtn.gameObject.SetActive(false);
        ParkCamera.SetActive(false);


        playerVehicle = GameObject.FindGameObjectWithTag("PlayerCar");
    }

    void Update()
    {
        if (playerVehicle == null)
        {
            playerVehicle = GameObject.FindGameObjectWithTag("PlayerCar");
        }
    }

    public void ParkedVehicle() {
        GameUI.SetActive(false);
        // Disabling the trigger collider stops a parked bus from starting the sequence again.
        GetComponent<BoxCollider>().enabled = false;
        ParkCamera.SetActive(true);
        // The body is made kinematic so physics leaves the snapped bus in place while it is
        // parked.
        playerVehicle.GetComponent<Rigidbody>().isKinematic = true;
        playerVehicle.transform.position = VehiclePosition.transform.position;
        playerVehicle.transform.rotation = VehiclePosition.transform.rotation;
        busDoorsBtn.gameObject.SetActive(true);
    }

    public void BackToGame() {
        GameUI.SetActive(true);        
        ParkCamera.SetActive(false);        
        MainCamera.SetActive(true);        
        playerVehicle.GetComponent<Rigidbody>().isKinematic = false;
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("PlayerColider"))
        {
            loadingParking.gameObject.SetActive(true);
            // The stop must have a child named ParkingImage and a MapPoint child; both are removed
            // once parking ends.
            GameObject parkingImage = CustomUtilities.FindGameObjectsInChilderenWithName(gameObject, "ParkingImage")[0];
            GameObject mapPoint = GetComponentInChildren<MapPoint>().gameObject;

            // Clearing first means re-entering the trigger leaves a single end handler, bound to
            // this stop.
            loadingParking.OnParkingEnd.RemoveAllListeners();

            loadingParking.OnParkingEnd.AddListener(() =>
            {
                ParkedVehicle();
                parkingImage.SetActive(false);
                Destroy(mapPoint);
            });

            loadingParking.parkingPoint = gameObject;

            Debug.Log("playercolider");
            AssignListenerToDoorsBtn();
        }
        else
        {
            Debug.Log("othercolider");
        }
    }


    public void AssignListenerToDoorsBtn()
    {
        // Clearing keeps a single handler even when several stops assign the same button.
        busDoorsBtn.onClick.RemoveAllListeners();
        busDoorsBtn.onClick.AddListener(() =>
        {
            GameObject[] busDoors = CustomUtilities.FindGameObjectsInChilderenWithTag(playerVehicle, "VehicleDoor");

            // areDoorsOpen starts false, so the first press opens the doors.
            if (areDoorsOpen)
            {
                busDoorsBtn.gameObject.SetActive(false);

                foreach (GameObject door in busDoors)
                {
                    door.GetComponent<Animator>().SetBool("Close", true);
                    door.GetComponent<Animator>().SetBool("Open", false);
                }

                areDoorsOpen = false;

                // Invoke finds BackToGame by name; it restores the game UI, the main camera and
                // physics.
                Invoke("BackToGame", 3f);


            }
            else
            {                
                busDoorsBtn.interactable = false;
                // The button stays locked for 12 seconds while passengers board;
                // MakeInteractableDoorsBtn then unlocks it and awards 200 XP, once per door
                // opening.
                Invoke("MakeInteractableDoorsBtn", 12f);
                foreach (GameObject door in busDoors)
                {
                    door.GetComponent<Animator>().SetBool("Open", true);
                    door.GetComponent<Animator>().SetBool("Close", false);
                }

                
                areDoorsOpen = true;

                PassengerController[] p_list = GetComponentsInChildren<PassengerController>();
                foreach (PassengerController p in p_list)
                {
                    p.DoBoardOnBus();
                }
            }
        });
    }

    void MakeInteractableDoorsBtn()
    {
        busDoorsBtn.interactable = true;
        ScoreManager.Instance.AddXP(200);
    }
}
