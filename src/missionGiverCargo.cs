using UnityEngine;

public class missionGiverCargo : MonoBehaviour
{
    public GameObject[] cargos;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Hides every cargo and this giver, then tells GControler a new point may be picked.
    /// </summary>
    public void Invis()
    {
        foreach (var item in cargos)
        {
            item.SetActive(false);
        }
        gameObject.SetActive(false);

        GControler.Instance.isNewPoint = true;
    }
}
