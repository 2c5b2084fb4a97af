/*
 * Picks up the cargo when the active truck is within 10 units and its forward points within 90
 * degrees of this object's backward direction. This city's cityId becomes the truck's startCity,
 * MissionSet runs, and the parent giver's Invis is called.
 */
using UnityEngine;

public class CargoCheck : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	// Update is called once per frame
	void Update () {
		if (Vector3.Distance(transform.position, GControler.Instance.truckChanger[GControler.Instance.idTruck].transform.position) <= 10
            && Vector3.Dot(-transform.forward, GControler.Instance.truckChanger[GControler.Instance.idTruck].transform.forward) > 0) {
			TakeCargo ();
		}
	}

	public void TakeCargo () {
		GControler.Instance.truckChanger[GControler.Instance.idTruck].GetComponent<TruckManager>().startCity = GetComponent<CityInfo>().cityId;
		GControler.Instance.truckChanger[GControler.Instance.idTruck].GetComponent<TruckManager>().MissionSet();
        transform.parent.GetComponent<missionGiverCargo>().Invis();
	}
}
