/*
 * Walks a character to a target transform with its NavMeshAgent and reports arrival.
 * ResetDestination sets the target and starts walking; Update raises OnReachedDestination once
 * when within closeEnough, switches the agent off, and then keeps turning the character toward the
 * target's rotation.
 */
using UnityEngine;

public class PassengerMove : MonoBehaviour
{    
    public UnityEngine.Events.UnityEvent OnReachedDestination;

    private UnityEngine.AI.NavMeshAgent agent;
    private Animator agentAnim;

    private bool reached = false;
    private bool walking = false;

    private Transform destination;
    private GameObject playerBus;
    private bool temp;    

    public float closeEnough = 0.5f;


    void Awake()
    {
        agent = GetComponent<UnityEngine.AI.NavMeshAgent>();
        agentAnim = GetComponent<Animator>();

        // The threshold includes the agent's stopping distance: 0.5 plus a stopping distance of 1
        // gives 1.5.
        closeEnough += agent.stoppingDistance;
        Debug.Log("Stoping Distance " + closeEnough);
        reached = false;
    }

    void Update()
    {
        if(playerBus == null)
        {
            playerBus = GameObject.FindGameObjectWithTag("PlayerCar");
        }

        if (!reached && walking)
        {
            if (IsReachedOnDestination())
            {
                // Listeners run before the agent is disabled, and setting reached keeps this from
                // firing again.
                OnReachedDestination.Invoke();
                agent.enabled = false;
                reached = true;
                walking = false;
            }

            agentAnim.SetFloat("Speed", agent.velocity.magnitude);
        }

        // Match rotation
        if (!walking && reached && agent.transform.rotation != destination.transform.rotation)
        {
            // Each frame closes 20% of the remaining angle, so the speed of the turn depends on
            // the frame rate.
            agent.transform.rotation = Quaternion.Slerp(agent.transform.rotation, destination.transform.rotation, 0.2f);
        }
    }

    public void ResetDestination(Transform dest)
    {
        destination = dest;
        agent.SetDestination(dest.position);
        walking = true;
        reached = false;
    }

    bool IsReachedOnDestination()
    {
        float distance = Vector3.Distance(agent.transform.position, destination.position);

        if (distance <= closeEnough)
        {
            return true;
        }

        return false;
    }

    void OnReachingSeat()
    {
        agent.transform.SetParent(playerBus.transform);
        agentAnim.SetBool("ReachedDestination", true);
    }
}
