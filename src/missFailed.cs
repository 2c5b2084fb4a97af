/*
 * A banner that waits 2 seconds after being enabled, then slides up at 200 units per second until
 * its anchored y reaches 722, where it turns itself off.
 */
using UnityEngine;

public class missFailed : MonoBehaviour
{
    public bool failed;
    float timer;
    // Start is called before the first frame update
    void Start()
    {
        timer = 2;
    }

    private void OnEnable()
    {
        // Every enable restarts the sequence; the reset in Update has already returned the
        // position and timer to their starting values.
        failed = true;
    }

    // Update is called once per frame
    void Update()
    {
        if (GetComponent<RectTransform>().anchoredPosition.y >= 722)
        {
            failed = false;
            // The rest of this Update still runs after SetActive(false), so the else branch below
            // resets the timer and position in the same frame.
            gameObject.SetActive(false);
        }

        if (failed)
        {
            gameObject.SetActive(true);
            if (timer <= 0)
            {
                // Vector3.down multiplied by a negative delta moves the banner upward by 200 ×
                // deltaTime.
                transform.Translate(Vector3.down * 200 * -Time.deltaTime);
            }
            else 
            {
                timer -= Time.deltaTime; 
            }
        }
        else
        {
            timer = 2;
            GetComponent<RectTransform>().anchoredPosition = new Vector2(0,0);
        }
    }
}
