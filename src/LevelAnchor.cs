/*
 * Per-anchor opacity and scale, defaulting to 1 and 0.5.
 */
using UnityEngine;

public class LevelAnchor : MonoBehaviour {
	
	public float opacity = 1;
	public float scale = 0.5f;
}
