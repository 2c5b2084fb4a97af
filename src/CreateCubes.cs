/*
 * Runs in the editor too. CreateCube spawns a waypoint prefab here as a sibling named Node and
 * stores it as this node's first next waypoint.
 */
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]
public class CreateCubes: MonoBehaviour { 
    public GameObject wpPrefab;   
 
    public void CreateCube () {  
        GameObject point = Instantiate(wpPrefab, transform.position, transform.rotation); 
        point.transform.parent = transform.parent;  
        GetComponent<WP>().next_wps[0] = point.transform;
        point.name = "Node";  
    }	    
}
