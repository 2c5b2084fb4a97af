/*
 * Holds a single public integer, Bonuzzz, and has no behaviour.
 */
using UnityEngine;

public class tgTG : MonoBehaviour
{
    public int Bonuzzz;
}
