using UnityEngine;

/// <summary>
/// A spent shell thrown out of the shotgun as it reloads; it stays in the level as a decal until
/// the round is cleaned.
/// </summary>
public class ShotgunShellGenerationScript : MonoBehaviour {
	/// <summary>
	/// Thrown backward and up from the gun, spinning.
	/// </summary>
	public Vector2 m_EjectVelocity = new Vector2(-60f, 150f);
	public float m_EjectSpin = 720f;

	public void Eject(int a_direction) {
		Rigidbody2D body = GetComponent<Rigidbody2D>();
		body.velocity = new Vector2(m_EjectVelocity.x * a_direction, m_EjectVelocity.y);
		body.angularVelocity = m_EjectSpin * a_direction;
	}
}
