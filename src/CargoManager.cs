/*
 * Declares a component that has no members.
 */
using UnityEngine;
using UnityEngine.UI;

public class CargoManager : MonoBehaviour {

}
