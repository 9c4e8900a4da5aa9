using UnityEngine;

public abstract class PowerDownGeneric : MonoBehaviour {
	protected PlayerControlScript player;
	protected PlayerManager gameManager;
	protected float duration;

	public void startPowerdown(PlayerControlScript a_player) {
		throw new System.NotImplementedException();
	}

	public void stopPowerdown() {
		throw new System.NotImplementedException();
	}

	public virtual void stopPowerdownAutomatic() {
		throw new System.NotImplementedException();
	}

	public virtual void pausePowerDown(float a_duration) {
		throw new System.NotImplementedException();
	}

	protected abstract void performPowerdown();

	protected abstract void unperformPowerdown();
}
