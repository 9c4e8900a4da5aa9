using UnityEngine;

public class TrainGroundDestroyingBound : WeaponScript {
	public override int getDamage(Vector3 aPosition) {
		throw new System.NotImplementedException();
	}

	public override float getShotDuration(Vector3 aPosition) {
		throw new System.NotImplementedException();
	}

	public override Vector3 getImpactForce(Rigidbody2D aBody, Vector3 aPosition) {
		throw new System.NotImplementedException();
	}
}
