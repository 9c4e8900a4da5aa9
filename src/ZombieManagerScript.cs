/*
 * Spawns pooled zombies at random ZombieAnchor objects, every 3.5 s after a 2 s delay, while fewer
 * than 15 zombie movers exist. Other code can pick a random active zombie. Each anchor remembers
 * the last zombie spawned at it.
 */
using UnityEngine;
using System.Collections.Generic;

public class ZombieManagerScript : MonoBehaviour {

	const int ZOMBIE_LIMIT = 15;
	public static ZombieManagerScript instance;

	private ZombieAnchor[] m_anchors;

	// Use this for initialization
	void Start () {
		m_anchors = FindObjectsOfType<ZombieAnchor>();
		
		InvokeRepeating ("generateZombie", 2f, 3.5f);
	}

	void Awake(){
		instance = this;
	}

	void generateZombie() {

		if (FindObjectsOfType<ZombieMovementScript>().Length < ZOMBIE_LIMIT) {


			ZombieAnchor anchor = null;
			int attempts = 0;
			// Up to 20 random picks look for a ready anchor. If none is ready, the last pick is
			// still used.
			do{
				anchor = m_anchors[Random.Range(0,m_anchors.Length)];
				if(anchor.IsReady())break;
			}while(++attempts <20);

			if(anchor == null)return;

			Vector3 position = anchor.transform.FindChild("GenerationPoint").position;
			position.z = -2.1f;
			GameObject zombieGo = PoolManager.instance.InstantiatePooled ("Zombie", position , Quaternion.identity);
			ZombieMovementScript zombieScript = zombieGo.GetComponent<ZombieMovementScript>();

			zombieScript.GetComponentInChildren<ZombieContactScript>().origin = null;
			zombieScript.rise ();

			anchor.m_zombie = zombieScript;


		}
	}

	public Transform GetRandomZombie(){
		// Only zombies remembered by anchors count, and only while they are active.
		List<Transform> zombies = new List<Transform>();
		foreach(var anchor in m_anchors){
			if(anchor.m_zombie != null && anchor.m_zombie.gameObject.activeInHierarchy){
				zombies.Add(anchor.m_zombie.transform);
			}
		}
		
		if(zombies.Count>0){
			return zombies[Random.Range(0, zombies.Count)];
		}
		
		return null;
	}
}
