/*
 * Runs a day-night cycle in which colorTimer climbs from 0 to 720 seconds and then falls back. Its
 * fraction of 720 blends the fog color and skybox tint from nightCol to dayCol and sets the light
 * intensity from 0 to 1.
 */
using UnityEngine;

public class DayNight : MonoBehaviour {
    public Material skyBox;
    float seconds;
    float colorTimer;
    bool toDay;
    public UnityEngine.UI.Text timeTEXT;
    public Color dayCol;
    public Color nightCol;
    private Light dirLight;

	void Start () {
        transform.parent = null;
        dirLight = GetComponent<Light>();
        // Random start phase: the integer Range gives 0 to 719.
        seconds = Random.Range(0 , 720);
        colorTimer = seconds;
        toDay = true;
	}
	        
	// Update is called once per frame
	void Update () {
        seconds += Time.deltaTime;
        // seconds wraps at 1440, the length of one rise plus one fall.
        if (seconds >= 1440f){
            seconds = 0f;
        }

        if (toDay) {
            colorTimer += Time.deltaTime;

        }else {
            colorTimer -= Time.deltaTime;
        }

        // Clamping at either end reverses direction; for example, at 360 the blend and the
        // intensity are both 0.5.
        if (colorTimer >= 720f) {
            toDay = false;
            colorTimer = 720f;
        }
        if (colorTimer <= 0f) {
            toDay = true;
            colorTimer = 0f;
        }
        RenderSettings.fogColor = Color.Lerp(nightCol, dayCol, colorTimer / 720f);
        skyBox.SetColor("_Tint", Color.Lerp(nightCol, dayCol, colorTimer /720f));
        dirLight.intensity = colorTimer / 720f;
    }
}
