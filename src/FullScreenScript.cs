/*
 * Hides the system mouse cursor when this object awakes.
 */
using UnityEngine;

public class FullScreenScript : MonoBehaviour {
    void Awake() {
        Cursor.visible = false;
    }
}
