using UnityEngine;

/// <summary>
/// Has no logic; its empty Start and Update do nothing.
/// </summary>
public class cubeMission : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
}
