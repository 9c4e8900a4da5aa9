/*
 * An empty behaviour component with no members of its own.
 */
using UnityEngine;

public class SuperFoxShield : MonoBehaviour {

}
