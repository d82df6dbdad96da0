/*
 * Tracks the player's collection of rings for a level. Start fills in the ring total, writes the
 * counter text and points the arrow at the first active ring. Each ring the player enters is
 * retagged and hidden. CollisionSettings then either shows the final ring, finishes the game after
 * a delay, or moves the arrow to the next ring. Entering the final ring also starts the fireworks
 * and schedules the brakes.
 */
using UnityEngine;
using System;
using UnityEngine.SceneManagement;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;
using UnityEngine.EventSystems;

[System.Serializable]
public class RingCollisions : MonoBehaviour
{
	public LevelInfo levelDetails;
    virtual public void  Start()
    {
        // The fireworks stay silent until the final ring is entered.
        ParticleSystem.EmissionModule em = FireWorks.emission;
        em.enabled=false;
		arrowHandler = ArrowController.GetComponent<ArrowController>();
		levelDetails.totalTargetCount = levelDetails.RingsArr.Length;
		// Pads both numbers with one zero, so 0 of 5 rings shows "00/05". With more than 9 rings
		// the padding is dropped, so 3 of 12 shows "3/12".
		levelDetails.targetText.text="0" + levelDetails.currentTargetCount + "/" + "0" + levelDetails.totalTargetCount;
		if (levelDetails.totalTargetCount > 9)
			levelDetails.targetText.text="" + levelDetails.currentTargetCount + "/" + "" + levelDetails.totalTargetCount;
     
        CheckArrowPointer ();
    }

    //On collision call 
    virtual public void  OnTriggerEnter(Collider other)
    {
        // Braking and fireworks trigger when the player enters the final ring, before the ring is
        // retagged below.
        if (this.gameObject.tag == ("FinalRing") && other.gameObject.tag == ("Player"))
        {
            // Making the vehicle body kinematic half a second later freezes the car in place.
            Invoke("CarBrakesHandler", 0.5f);
            ParticleSystem.EmissionModule em = FireWorks.emission;
            em.enabled = true;
        }
       
		if (other.gameObject.tag == ("Player"))
			if (this.gameObject.tag == ("Ring") || this.gameObject.tag == ("FinalRing"))
			{
				controller.GameSounds.RingCollectAudioSource.Play();
				// After retagging, a second entry into the same ring fails the tag test, so each
				// ring is counted only once.
				this.gameObject.tag = ("Collect");
				CollisionSettings(this.gameObject);
			}
    }

    public virtual void CarBrakesHandler()
    {
        CarController.newVehicle.GetComponent<Rigidbody>().isKinematic = true;

    }

    public GameObject ArrowController; 
    [HideInInspector]//Declear Arrow Controller
	public ArrowController arrowHandler;
    virtual public void CollisionSettings(GameObject go)
	{
		Debug.Log("adfadfad" + gameObject.name);
		// Runs before the count checks below, which read levelDetails.currentTargetCount.
		levelDetails.ResetText ();
		go.SetActive (false);    // hide ring

		// Shows the last array entry when the count reaches one less than the array length. With 5
		// rings, a count of 4 activates RingsArr[4].
		if (levelDetails.currentTargetCount == levelDetails.RingsArr.Length - 1)	// spawn final ring in level
		{
			Debug.Log(" levelDetails.RingsArr.Length "+ levelDetails.RingsArr.Length);
			levelDetails.RingsArr[levelDetails.RingsArr.Length - 1].SetActive (true);
		}
        Debug.Log("levelDetails.currentTargetCount " + levelDetails.currentTargetCount + " levelDetails.totalTargetCount " + levelDetails.totalTargetCount+" levelDetails.RingsArr.Length "+ levelDetails.RingsArr.Length );
        if (levelDetails.currentTargetCount >= levelDetails.totalTargetCount)//game finished
        {

            // The 3 second delay gives the fireworks time to play before
            // GameController.GameCompleted is called.
            Invoke("GameComplete", 3f);
        }
        else
            CheckArrowPointer();//check arrow pointer 

    }

    [HideInInspector]
    public int arrowPointer;//arrow pointer variable declear
    //Check arrow Point for rings collect sequence
    virtual public void CheckArrowPointer()
    {
        // Picks the first active ring in array order. Every inactive ring before it sets the
        // pointer to the last index. With rings 0 and 1 hidden and ring 2 active, the pointer ends
        // at 2. With none active, it stays on the final ring.
        for (int i = 0; i < levelDetails.RingsArr.Length; i++)
        {
            if (levelDetails.RingsArr[i].activeSelf)//check false if ring is false means collected
            {
                arrowPointer = i;
                arrowHandler.Target = levelDetails.RingsArr[arrowPointer].transform;
                break;
            }
            else//same for final ring 
            {
                arrowPointer = levelDetails.RingsArr.Length-1;
                arrowHandler.Target = levelDetails.RingsArr[arrowPointer].transform;
                


            }
            

        }
    }

    public GameController controller ;//game controller in scene
    public ControllerScript CarController;
    public ParticleSystem FireWorks;//win fireworks
    virtual public void GameComplete()
    {
        ArrowController.SetActive(false);
       arrowHandler.gameController.GameCompleted();//game win
        Debug.Log("game completed");
    }
    virtual public void Main()
    {
    }
}
