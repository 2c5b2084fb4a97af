/*
 * Holds no data or behaviour; TruckManager keeps a reference to one as mySpawnPoint.
 */
using UnityEngine;

public class Res_Car : MonoBehaviour
{
}
