// Stand-in for the Realistic Car Controller asset, which can't be had here: plain fields that the
// game's scripts set and read; the driving itself is the host's. The camera follows playerCar.
using UnityEngine;

public class RCCCarControllerV2 : MonoBehaviour
{
	public bool canControl;
	public Texture2D steeringWheelTexture;
	public bool useAccelerometerForSteer;
	public bool steeringWheelControl;
	public float engineTorque;
	public float maxspeed;
	/// <summary>Km/h.</summary>
	public float speed;
}

public class RCCUIController : MonoBehaviour
{
	/// <summary>The pedal's press, 0 to 1.</summary>
	public float input;
}

public class RCCCarCamera : MonoBehaviour
{
	public Transform playerCar;
	public float height, heightOffset, distance;

	// Behind the car by distance, above it by height, looking at the car raised by heightOffset.
	void LateUpdate()
	{
		if (playerCar == null) return;
		transform.position = playerCar.position - playerCar.forward * distance + Vector3.up * height;
		transform.rotation = Quaternion.LookRotation(playerCar.position + Vector3.up * heightOffset - transform.position);
	}
}
