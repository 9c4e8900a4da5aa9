using UnityEngine;

/// <summary>
/// A body moved by its own velocity each physics step: collisions are checked first, then the
/// movement is processed. The base moves freely; MovableController adds rays and gravity.
/// </summary>
public class Movable : MonoBehaviour {
	public Vector2 m_Velocity;
	/// <summary>
	/// Push-out left to apply in LateUpdate; cleared by each collision pass.
	/// </summary>
	public Vector2 m_Compensation;
	/// <summary>
	/// Kinematic bodies skip collision checks and gravity but still move by their velocity.
	/// </summary>
	public bool m_Kinematic;

	public virtual void Awake() {
		m_Velocity = Vector2.zero;
		m_Compensation = Vector2.zero;
	}

	public virtual void FixedUpdate() {
		checkCollisions();
		processMovement();
	}

	public virtual void LateUpdate() {
		if (m_Compensation != Vector2.zero) {
			transform.localPosition += (Vector3)m_Compensation;
			m_Compensation = Vector2.zero;
		}
	}

	public virtual void ResetVelocity() {
		m_Velocity = Vector2.zero;
	}

	public void SetPosition(Vector3 a_position) {
		transform.position = a_position;
		m_Compensation = Vector2.zero;
	}

	protected virtual void checkCollisions() {
	}

	protected virtual void processMovement() {
		limitVelocity();
		transform.localPosition += (Vector3)(m_Velocity * Time.deltaTime);
	}

	/// <summary>
	/// Clamps to the PhysicsConstants maxima: horizontal both ways, vertical falling only. Rising
	/// speed is capped by what gives it (the jump, the jetpack), so a double jump's impulse stands.
	/// </summary>
	protected void limitVelocity() {
		m_Velocity.x = Mathf.Clamp(m_Velocity.x, -PhysicsConstants.MAX_X_VELOCITY, PhysicsConstants.MAX_X_VELOCITY);
		m_Velocity.y = Mathf.Max(m_Velocity.y, -PhysicsConstants.MAX_Y_VELOCITY_DSC);
	}
}
