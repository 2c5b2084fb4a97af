/*
 * Steers this object along a graph of waypoints. At Start, if no node is assigned, the nearest
 * object tagged WP becomes curNode. Each frame the object turns toward curNode and moves forward
 * until it is within 1.5 units. It then picks a random entry from that node's WP next_wps list and
 * records the old node in preNode.
 */
using UnityEngine;
using System.Collections;


public class AI : MonoBehaviour
{

    public GameObject ragdoll;
    public GameObject[] possibleNodes;
    public GameObject curNode;
    public GameObject preNode;
    private GameObject newNode;
    public bool doesActions;
    public bool dontBackTrack;
    public bool animanim;
    public bool male;
    public float speed = 0.04f;
    public float damping = 6.0f;
    public bool doesAnimations = true;
    private Animator animator;

    // Use this for initialization
    void Start()
    {
        if (curNode == null)
        {
            curNode = FindStartNode();
        }
    }

    void Awake()
    {
    }

    // Update is called once per frame
    public void Update()
    {
        if (curNode != null)
        {
            // Rotation updates only on frames whose count is divisible by 3, and the slerp factor
            // is tripled: with damping 6 and deltaTime 0.02 it is 0.02*3*6 = 0.36.
            if (Time.frameCount % 3 == 0)
            {
                var rotation = Quaternion.LookRotation(curNode.transform.position - transform.position);
                transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * 3 * damping);
            }

            // Translate moves along local forward, so the object travels the way it faces rather
            // than straight at the node.
            if (Vector3.Distance(curNode.transform.position, transform.position) > 1.5)
            {
                transform.Translate(Vector3.forward * speed * Time.deltaTime);
            }
            else
            {
                curNode = FindNewNode();
                newNode = null;
            }


        }
        if (curNode == null) return;
    }

    public GameObject FindNewNode()
    {
        // The integer Random.Range excludes its upper bound, so the index runs from 0 to Count-1.
        int i = Random.Range(0, curNode.GetComponent<WP>().next_wps.Count);
        newNode = curNode.GetComponent<WP>().next_wps[i].gameObject;
        preNode = curNode;
        return newNode;
    }

    public GameObject FindStartNode()
    {
        // Starts as this object, so this object is returned when no tagged waypoint exists;
        // squared distances keep the same ordering without a square root.
        GameObject point = gameObject;
        GameObject[] waypoints = GameObject.FindGameObjectsWithTag("WP");
        float curDist = Mathf.Infinity;
        Vector3 position = transform.position;
        foreach (GameObject obj in waypoints)
        {
            float sqrDist = (obj.transform.position - position).sqrMagnitude;
            if (sqrDist < curDist)
            {
                point = obj;
                curDist = sqrDist;
            }
        }
        return point;
    }

    void LateUpdate()
    {
    }
    /// <summary>
    /// Holds speed at 0 for 3 to 11 whole seconds (integer Random.Range), then sets it to 2.
    /// </summary>
    IEnumerator DoAction()
    {
        speed = 0f;
        yield return new WaitForSeconds(Random.Range(3, 12));
        speed = 2f;
    }
}
