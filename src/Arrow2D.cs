/*
 * Rotates an on-screen arrow about its z axis so it points from the player's car toward the
 * destination cube, as seen from the main camera. Its first child is kept facing the camera.
 */
using UnityEngine;

public class Arrow2D : MonoBehaviour {

	public Transform pCamera;
	public Transform target;
	[SerializeField]
	private float smoothRotation = 5f;
	// Use this for initialization
	void Start () {
		pCamera = Camera.main.transform;
	}
	
	// Update is called once per frame
	void Update () {
      transform.GetChild(0).LookAt(pCamera);
        // Below 1 there is no destination, so the arrow keeps its last rotation.
        if (GControler.Instance.truckChanger[GControler.Instance.idTruck].GetComponent<TruckManager>().finishCity < 1) {
            return;
        }
        target = GControler.Instance.truckChanger[GControler.Instance.idTruck].GetComponent<TruckManager>().misCube[GControler.Instance.truckChanger[GControler.Instance.idTruck].GetComponent<TruckManager>().finishCity - 1];
        Transform player = pCamera.GetComponent<RCCCarCamera>().playerCar;
        if(target != null && player != null){

            Vector3 dirPlayerAll = player.position - pCamera.position;
            Vector3 targetDirAll = target.position - player.position;
            // Both directions are flattened to the XZ plane. DeltaAngle gives their signed
            // difference in -180..180; for example, a camera direction along +z (90) and a target
            // along +x (0) give -90, so z becomes 0.
            var atan2A = Mathf.Atan2(dirPlayerAll.z, dirPlayerAll.x) * Mathf.Rad2Deg;
            var atan2B = Mathf.Atan2(targetDirAll.z, targetDirAll.x) * Mathf.Rad2Deg;
            var angle = Mathf.DeltaAngle(atan2A, atan2B);
            transform.localEulerAngles = new Vector3(0f, 0f, angle + 90);

        }
	}
}
