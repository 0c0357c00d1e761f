/*
 * Runs a crocodile along its waypoints with a NavMeshAgent. It chases the boat while it is within
 * aggroRadius and bites on trigger contact, which ends the run through the continue screen. Its
 * height is set directly each frame to a submerged sine bob, overriding the agent.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(Animator))]
[RequireComponent(typeof(NavMeshAgent))]
public class CrocodileBehaviour : MonoBehaviour {

    public CrocodileWaypoint[] waypoints;

    [Range(0.4f, 0.8f)]
    public float submersionHeight = 0.6f;

    [Range(0.05f, 0.08f)]
    public float submersionAmplitude = 0.075f;

    [Range(7.5f, 15f)]
    public float aggroRadius = 9f;

    private int currentWaypoint;
    private NavMeshAgent agent;
    private Animator animator;
    private Vector3 position;
    private Transform player;
    private bool bitten;
    private bool biting;

	void Awake () {
        agent = GetComponent<NavMeshAgent>();
        // The croc starts at a random waypoint, and Warp teleports the agent there without
        // pathing.
        currentWaypoint = Random.Range(0, waypoints.Length);
        if (waypoints.Length > 0) agent.Warp(waypoints[currentWaypoint].position);
        animator = GetComponent<Animator>();

        if (waypoints.Length < 1) 
        {
            Debug.LogError("You need to add waypoints to the croc.");
            enabled = false;
        }
	}

    void Start()
    {
        player = BoatManager.instance.currentBoat.transform;
    }
	
	void Update () {
        position = transform.position;
        // The height oscillates around -submersionHeight by submersionAmplitude, with a period of
        // about 5 seconds (2π / 1.25).
        position.y = Mathf.Sin(Time.time * 1.25f) * submersionAmplitude - submersionHeight;
        transform.position = position;

        // After a bite the croc keeps its last destination, the player's position at bite time.
        if (bitten) return;

        // Waypoints sit at y = 0, so the croc's depth counts toward this distance. At depth 0.6,
        // the horizontal gap must be under 0.8.
        if (Vector3.Distance(transform.position, waypoints[currentWaypoint].position) < 1)
        {
            currentWaypoint = (currentWaypoint + 1) % waypoints.Length;
            agent.SetDestination(waypoints[currentWaypoint].position);
        }

        if (Vector3.Distance(player.position, transform.position) < aggroRadius)
        {
            agent.SetDestination(player.position);
            Debug.DrawLine(transform.position, player.position);
            agent.angularSpeed = 300;
        }
        else if (Vector3.Distance(agent.destination - agent.destination.y * Vector3.up, waypoints[currentWaypoint].position) > 0)
        {
            // Leaving the aggro radius sends the croc back to its current waypoint with slower
            // turning, but only when the flattened destination differs from that waypoint.
            agent.angularSpeed = 45;
            agent.SetDestination(waypoints[currentWaypoint].position);
        }
	}

    void OnDrawGizmos()
    {
        Gizmos.color = Color.red;
        Gizmos.DrawWireSphere(transform.position, aggroRadius);
    }

    /// <summary>
    /// Unity runs this trigger handler as a coroutine. Matching on root lets any child collider of
    /// the boat count. The biting flag allows only one bite.
    /// </summary>
    IEnumerator OnTriggerEnter(Collider other)
    {
        if (other.transform.root == player && !biting)
        {
            biting = true;
            agent.angularSpeed = 2000;
            agent.acceleration = agent.acceleration * 6;
            Debug.Log("Biting");
            // The bite flag is held for a single frame.
            animator.SetBool("bite", true);
            yield return new WaitForEndOfFrame();
            animator.SetBool("bite", false);
            bitten = true;
            agent.SetDestination(player.position);
            yield return new WaitForSeconds(0.5f);
            // The continue screen appears half a second after the bite.
            GUIController.instance.ShowContinue();
        }
    }
}
