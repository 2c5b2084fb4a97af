/*
 * On Start, turns off every GameObject listed in testGameObjects so that test objects placed in
 * the scene are hidden when the game runs.
 */
using UnityEngine;

public class TestActivator : MonoBehaviour
{
    [SerializeField] private GameObject[] testGameObjects;

    private void Start()
    {
        foreach (var testObject in testGameObjects)
        {
            testObject.SetActive(false);
        }
    }
}
