/*
 * Turns this object every frame to face the active truck's mission target in its TruckManager
 * misCube array. When GControler's isNewPoint is set it uses entry finishCity-1, since cities
 * count from 1; otherwise it uses entry MisNumber.
 */
using UnityEngine;

public class Arrow : MonoBehaviour {
	void Update () {
		if (GControler.Instance.isNewPoint)
			gameObject.GetComponent<Transform>().LookAt(GControler.Instance.truckChanger[GControler.Instance.idTruck].
                                                            GetComponent<TruckManager>().misCube[GControler.Instance.truckChanger
                                                                                                 [GControler.Instance.idTruck]
                                                                                                 .GetComponent<TruckManager>().finishCity - 1]);
		else
			gameObject.GetComponent<Transform>().LookAt(GControler.Instance.truckChanger[GControler.Instance.idTruck].
                                                            GetComponent<TruckManager>().misCube[GControler.Instance.MisNumber]);

	}
}
