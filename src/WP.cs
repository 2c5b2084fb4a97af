/*
 * A waypoint node that keeps links to the waypoints after it. In the editor it draws magenta lines
 * to each non-null next waypoint, raised 0.2 units above the points.
 */
using System.Collections.Generic;
using UnityEngine;

public class WP : MonoBehaviour
{
    public List<Transform> next_wps;
    public GameObject wpPrefab;
    public Transform prev_wps;

    private void OnDrawGizmos()
    {
        foreach (Transform wp in next_wps)
        {
            if(wp != null)
            {
                Gizmos.color = Color.magenta;
                Gizmos.DrawLine(new Vector3(transform.position.x, transform.position.y + .2f, transform.position.z), new Vector3(wp.position.x, wp.position.y + .2f, wp.position.z));
            }
        }
    }
}
