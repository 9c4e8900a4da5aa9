using UnityEngine;

public class ShotgunShellGenerationScript : MonoBehaviour {
}
