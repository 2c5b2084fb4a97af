using UnityEngine;
using UnityEngine.UI;

public class fader : MonoBehaviour
{
    Image thisImage;
    public bool damage;
    float fadeTime;
    // Start is called before the first frame update
    void Start()
    {
        thisImage = GetComponent<Image>();
    }

    // Update is called once per frame
    void Update()
    {
        if (damage)
        {
            // fadeTime falls from 1 to 0 over one second of scaled time, so it stalls while
            // timeScale is 0.
            fadeTime -= Time.deltaTime;
            if(fadeTime <= 0) { 
            damage = false;
        }

            thisImage.color = Color.Lerp(thisImage.color,new Color(1,0,0,0),1 - fadeTime);
        }
    }

    public void damageShow()
    {
        // Restarts the one-second countdown even when one is running.
        fadeTime = 1;
        damage = true;
    }


}
