using UnityEngine;
using UnityEngine.UI;

public class hideme : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Hides and disables the button while the object stays active.
        GetComponent<Image>().enabled = false;
        GetComponent<Button>().enabled = false;
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
