using UnityEngine;

/// <summary>
/// The rays behind the victory portrait: they turn about their centre. VictorySceneManager gives
/// them the winner's arrow sprite.
/// </summary>
public class StarRotation : MonoBehaviour {
	public float speedRotation = 20f;

	void Update () {
		transform.Rotate(Vector3.forward * Time.deltaTime * speedRotation);
	}
}
