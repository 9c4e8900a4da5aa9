/*
 * Drives a pooled thrown weapon that flies out and then returns. It flies out until m_duration has
 * passed or it touches a collectable. It then turns and each frame steers toward its origin at 1.5
 * times the speed it had when it turned. Collectables it touches become kinematic children and
 * travel with it. When it reaches its owner they are passed on through Pickup, and if the owner is
 * gone or dead they are released. OnPoolActivate resets the throw state so a reused instance
 * starts fresh.
 */
using UnityEngine;
using System.Collections.Generic;

public class BoomarangScript : ContactWeaponScript,IPooledObject {

	public float speedRotation=50;
	public float m_duration = 2;


	private bool m_back;
	private float endTime;
	private Rigidbody2D m_body;
	private Transform m_sprite;
	private float m_backSpeed=200;
	private List< CollectableItemScript> m_items;
	private int m_direction;

	public override void Awake(){
		base.Awake ();
		m_body = GetComponentInChildren<Rigidbody2D> ();

		endTime = Time.time + m_duration;
		m_sprite = transform.FindChild ("Sprite");

		m_items = new List< CollectableItemScript> ();
	}

	void Update () {
		// m_direction stays 0 until the squared speed exceeds 0.5, then records the sign of the
		// horizontal motion; it offsets the hit point by 32 units per direction.
		if (m_direction == 0) {
			if( m_body.velocity.sqrMagnitude > 0.5f )
				m_direction = m_body.velocity.x > 0? 1:-1;
		}
		m_sprite.Rotate(Vector3.forward * Time.deltaTime*speedRotation*(m_back?1:-1));
		if ((!m_back) && (Time.time > endTime))
			goBack ();
		if (m_back) {
			if (origin == null || origin.isDead()) {
				foreach (CollectableItemScript c in m_items) {
					c.transform.parent = null;
					c.GetComponent<Rigidbody2D> ().isKinematic = false;
					c.m_processed = false;
				}
				PoolManager.instance.DestroyPooled (gameObject);
				return;
			}
			m_body.velocity = (origin.transform.position - transform.position).normalized * m_backSpeed*1.5f;
		}
	}

	void goBack(){
		// Flipping the sign moves the reported hit point to the other side on the return trip.
		m_direction = - m_direction;
		// Collision with the owner's box collider is switched back on here so the owner can catch
		// the weapon on its way back.
		if (origin != null)
			Physics2D.IgnoreCollision(GetComponentInChildren<Collider2D>(),origin.GetComponentInChildren<BoxCollider2D>(),false);
		// The return speed is fixed at the speed when turning, so a throw at 200 comes back at
		// 300.
		m_backSpeed = m_body.velocity.magnitude;
		m_back = true;
	}

	protected override void OnTriggerEnter2D(Collider2D collision){
		ShootableScript target = collision.gameObject.GetComponentInParent<ShootableScript> ();

		if (target) {
			bool isOwner = (origin == target.GetComponent<PlayerControlScript> ());
			if (!isOwner){
				if (target.hit (this, transform.position - Vector3.right * 32*m_direction, collision.bounds.center) &&
			    	(target.gameObject.GetComponent<ShootablePlayerScript>() != null)){
					soundManager.play (10);
					// A player hit removes the weapon only when it carries nothing, so carried
					// items still reach the owner.
					if (m_items.Count == 0)
						PoolManager.instance.DestroyPooled (gameObject);
				}
			}

			if (m_back && isOwner) {
				bool hasPermanent=false;
				foreach (CollectableItemScript c in m_items) {
					if( c.GetType () == typeof(CollectablePermanentItemScript) )
						hasPermanent = true;
					c.m_processed = false;
					c.Pickup( collision );
				}
				// The owner gets one boomerang item back unless a carried item is permanent or the
				// owner already holds an item.
				if(!hasPermanent && ! origin.hasItemAttached())
					origin.attachItem(Resources.Load("BoomarangItem"),1);
				PoolManager.instance.DestroyPooled (gameObject);
			}
		}
		CollectableItemScript itemScript = collision.gameObject.GetComponentInParent<CollectableItemScript> ();
		if (itemScript != null) {
			if (!m_back)
				goBack();
			m_items.Add(itemScript);
			itemScript.GetComponent<Rigidbody2D> ().isKinematic = true;
			itemScript.m_stationary = false;
			itemScript.transform.parent = this.transform;
			itemScript.m_processed = true;
		}
	}

	public void OnPoolActivate()
	{
		m_back = false;
		endTime = Time.time + m_duration;
		m_direction=0;
		m_items.Clear ();
	}

	public void OnPoolDeactivate()
	{
		m_items.Clear ();
	}
}
