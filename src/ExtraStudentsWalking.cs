/*
 * Sends a NavMesh agent around a loop of waypoints, setting its destination every frame. The
 * walking animation pauses while a Player-tagged collider is inside its trigger.
 */
using UnityEngine;
using UnityEngine.AI;

public class ExtraStudentsWalking : MonoBehaviour {

    public Transform[] waypoints;
    private int currentWaypoint;
    private Transform currentTarget;

    private NavMeshAgent agent;
    private Animator anim;
	// Use this for initialization
	void Start () {
        agent = gameObject.GetComponent<NavMeshAgent>();
        currentTarget = waypoints[currentWaypoint];
        anim = gameObject.GetComponent<Animator>();
	}
	
	// Update is called once per frame
	void Update () {
        if(currentTarget != null)
        {
            agent.SetDestination(currentTarget.position);
        }
        
	}

    void OnTriggerEnter(Collider coll)
    {
        if (coll.gameObject.CompareTag("Player"))
        {
            anim.SetBool("Walking", false);
        }
        
        if (coll.gameObject.CompareTag("Waypoint"))
        {
            // After the last waypoint it wraps to the first, so with 3 waypoints the index goes 0,
            // 1, 2, 0. Any Waypoint-tagged trigger moves it on, not just the current target.
            if(currentWaypoint >= (waypoints.Length - 1))
            {
                currentWaypoint = 0;
            }
            else
            {
                currentWaypoint++;
            }
            currentTarget = waypoints[currentWaypoint];
        }
    }

    void OnTriggerExit(Collider coll)
    {
        if (coll.gameObject.CompareTag("Player"))
        {
            anim.SetBool("Walking", true);
        }
    }
}
