using UnityEngine;

public class StarRotation : MonoBehaviour {
}
