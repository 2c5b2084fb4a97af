using UnityEngine;

public class loadingTimer : MonoBehaviour
{
    public float timer;
    public GControler gc;
    // Start is called before the first frame update
    void Start()
    {
        // Needs a scene object named "GameControler" carrying GControler.
        gc = GameObject.Find("GameControler").GetComponent<GControler>();
    }

    // Update is called once per frame
    void Update()
    {
        // The steering wheel is hidden during the countdown; at zero it is restored from gc.steer
        // and the object disables itself.
        timer -= Time.deltaTime;
        if(timer <= 0)
        {
            gc.truckChanger[gc.idTruck].GetComponent<RCCCarControllerV2>().steeringWheelTexture = gc.steer;
            gameObject.SetActive(false);
        }
        else
        {
            gc.truckChanger[gc.idTruck].GetComponent<RCCCarControllerV2>().steeringWheelTexture = null;
        }
    }
}
