using UnityEngine;

public class Movable : MonoBehaviour {
	public Vector2 m_Velocity;
	public Vector2 m_Compensation;
	public bool m_Kinematic;

	public virtual void Awake() {
		throw new System.NotImplementedException();
	}

	public virtual void FixedUpdate() {
		throw new System.NotImplementedException();
	}

	public virtual void LateUpdate() {
		throw new System.NotImplementedException();
	}

	public virtual void ResetVelocity() {
		throw new System.NotImplementedException();
	}

	public void SetPosition(Vector3 a_position) {
		throw new System.NotImplementedException();
	}

	protected virtual void checkCollisions() {
		throw new System.NotImplementedException();
	}

	protected virtual void processMovement() {
		throw new System.NotImplementedException();
	}

	protected void limitVelocity() {
		throw new System.NotImplementedException();
	}
}
