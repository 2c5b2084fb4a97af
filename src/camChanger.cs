/*
 * Switches an RCCCarCamera between two follow presets and logs a message every frame while the
 * player car steers by accelerometer.
 */
using UnityEngine;

public class camChanger : MonoBehaviour
{
    
    int idCam = 1;
    
        RCCCarControllerV2 rcc;
    
    public void CamChange()
    {
        // ++idCam % 2 produces only 0 or 1, alternating on each call. From the starting value 1 it
        // goes to 0, giving height 6 and distance 8, then back to 1, giving height 11 and distance
        // 12.
        idCam = ++idCam % 2;
        if (idCam == 1)
        {
            GetComponent<RCCCarCamera>().height = 11;
            GetComponent<RCCCarCamera>().heightOffset = 6;
            GetComponent<RCCCarCamera>().distance = 12;
        }
        else if (idCam == 0)
        {
            GetComponent<RCCCarCamera>().height = 6;
            GetComponent<RCCCarCamera>().heightOffset = 4;
            GetComponent<RCCCarCamera>().distance = 8;
        }

        else if(idCam == 2)
        {
            GetComponent<RCCCarCamera>().height = 10;
            GetComponent<RCCCarCamera>().heightOffset = 8;
            GetComponent<RCCCarCamera>().distance = 5;
        }

    }

    // Start is called before the first frame update
    void Start()
    {
         // The car is read from the camera's playerCar once, at Start.
         rcc = GetComponent<RCCCarCamera>().playerCar.GetComponent<RCCCarControllerV2>();
    }

    // Update is called once per frame
    void Update()
    {
        if(rcc != null)
            if (rcc.useAccelerometerForSteer)
                Debug.Log("Use accel");
    }
}
