using UnityEngine;

public class CityInfo : MonoBehaviour {
	/// <summary>
	/// Copied into the active TruckManager's startCity when cargo is taken at this object.
	/// </summary>
	public int cityId;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
