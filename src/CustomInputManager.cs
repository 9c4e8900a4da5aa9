/*
 * Keeps its GameObject alive across scene loads.
 */
using InControl;
using UnityEngine;
 
public class CustomInputManager : MonoBehaviour {
    void Awake() {
        DontDestroyOnLoad( gameObject );
    }
}
