/*
 * Drives a bot car with a NavMeshAgent along a waypoint chain running from pustWP to currentWP.
 * While the car is within 4 units of the line between them it heads for currentWP; otherwise it
 * aims at a point on that line to rejoin it. On reaching a waypoint it advances to that waypoint's
 * first next_wps entry. At Start and at each waypoint change, the bot is destroyed and the
 * spawner's currentCountBot is reduced if it is farther than maxDistanse from the spawner's car.
 */
using UnityEngine;

public class Car : MonoBehaviour {
	public NavMeshAgent agent;
	public int MaxDistance;
	public Transform currentWP;
	public Transform pustWP;
     public spawnbotonwp spawner;
     private bool OnRoad;
     private Vector3 currentVector;
     private float distanceToLine;
     private bool once;

    void Awake(){
        agent = GetComponent<NavMeshAgent>();
    }
    void Start () {
        if (Vector3.Distance(transform.position, spawner.car.transform.position) > spawner.maxDistanse)
        {
            spawner.currentCountBot--;
            Destroy(gameObject);
        }
	}
	
	// Update is called once per frame
	void Update () {
        Vector3 line = currentWP.position - pustWP.position;
        Vector3 fromLineOrigin = transform.position - pustWP.position;

        // This is the squared distance from the car to its projection on the waypoint line, so the
        // threshold of 16 equals 4 units.
        distanceToLine = Vector3.SqrMagnitude(transform.position - (Vector3.Project(fromLineOrigin, line) + pustWP.position));

        Debug.DrawLine(transform.position, Vector3.Project(fromLineOrigin, line) + pustWP.position, Color.green);

        if (distanceToLine > 16f)
        {
            OnRoad = false;
        }
        else
        {
            OnRoad = true;
        }

        if (!OnRoad)
        {
           
            // Project gives the offset along the line from pustWP; scaling by 1.25 moves the aim
            // point a quarter further along, so 8 units along becomes 10.
            currentVector = Vector3.Project(fromLineOrigin, line) * 1.25f + pustWP.position;
            // Within 3 units of that aim point the car counts as back on the road.
            if (agent.remainingDistance < 3.0f)
            {
                OnRoad = true;
            }
        }
        else
        {
            currentVector = currentWP.position;
            // Waypoints count as reached inside 4.5 units, and the car then advances along the
            // first link.
            if (Vector3.Distance(transform.position, currentWP.position) < 4.5f)
            {
                pustWP = currentWP;
                currentWP = currentWP.GetComponent<WP>().next_wps[0];
                if (Vector3.Distance(transform.position, spawner.car.transform.position) > spawner.maxDistanse)
                {
                    spawner.currentCountBot--;
                    Destroy(gameObject);
                }
            }
        }
        // The destination is reset every frame to whichever target was chosen above.
        agent.SetDestination(currentVector);
    }
}
