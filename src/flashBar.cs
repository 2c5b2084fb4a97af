/*
 * Makes a UI Image pulse between its starting colour and colorFlash while needFlash is true, then
 * restores the starting colour once when needFlash is cleared. TruckManager switches needFlash on
 * its bars and stop signal during refuelling, repair and garage speeding.
 */
using UnityEngine;
using UnityEngine.UI;

public class flashBar : MonoBehaviour
{
    Image thisIm;
    public bool needFlash;
    float timer;
    bool up;
    Color startColor;
    /// <summary>
    /// Remembers that a pulse has run, so the reset to startColor happens only once and not every
    /// frame.
    /// </summary>
    bool colorOne;
    public Color colorFlash;
    // Start is called before the first frame update
    void Start()
    {
        thisIm = GetComponent<Image>();
        timer = 0;
        startColor = thisIm.color;
    }

    // Update is called once per frame
    void Update()
    {
        if (needFlash)
        {
            colorOne = true;
            if (up)
            {
                timer += Time.deltaTime;
                // The timer climbs from 0 to 0.6 s and back down, so one full pulse takes about
                // 1.2 s; Lerp clamps t to the 0–1 range.
                thisIm.color = Color.Lerp(startColor, colorFlash, timer / .6f);
                if (timer >= 0.6f)
                {
                    up = false;
                }
            }
            else
            {
                timer -= Time.deltaTime;
                thisIm.color = Color.Lerp(startColor, colorFlash, timer / .6f);
                if (timer <= 0f)
                {
                    up = true;
                }
            }
        }
        else if(colorOne)
        {
            thisIm.color = startColor;
            colorOne = false;
        }
    }
}
