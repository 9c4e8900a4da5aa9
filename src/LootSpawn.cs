/*
 * Empty MonoBehaviour with no members.
 */
using UnityEngine;

public class LootSpawn : MonoBehaviour
{

}
