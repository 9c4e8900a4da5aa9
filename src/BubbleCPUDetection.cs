/*
 * A trigger on a CPU player that lets the CPU raise its bubble in reaction to danger. It tracks
 * enemy players inside the trigger and subscribes to their onShoot event, and it unsubscribes when
 * they leave. An enemy shot, or a laser beam or explosive entering the trigger, runs the same
 * random check, which may make the CPU press Action2 after a delay.
 */
using UnityEngine;
using System.Collections.Generic;

public class BubbleCPUDetection : MonoBehaviour {
	
	PlayerCPUControlScript m_cpu;
	public List<PlayerControlScript> m_targets;
	PlayerManager m_playerManager;
	
	void Awake(){
		m_playerManager = FindObjectOfType<PlayerManager>();
		m_targets = new List<PlayerControlScript>();
	}
	
	// Use this for initialization
	void Start () {
		m_cpu = GetComponentInParent<PlayerCPUControlScript>();
	}
	
	void OnTriggerEnter2D(Collider2D a_collider) {
		PlayerControlScript target = a_collider.GetComponentInParent<PlayerControlScript>();
		
		if (target != null) {
			// Each enemy is added and subscribed only once. The CPU itself and its teammates are
			// skipped, so onShoot handlers never stack up on the same player.
			if (m_targets.IndexOf(target) == -1 && target != m_cpu && !m_playerManager.AreOnSameTeam(m_cpu, target)) {
				m_targets.Add(target);
				target.onShoot += processDamageDetection;
			}
		}
		
		LaserbeamWeaponScript lbws = a_collider.GetComponentInParent<LaserbeamWeaponScript>();
		if (lbws != null) {
			processDamageDetection(null);
		}
		
		ExplosiveWeaponScript ews = a_collider.GetComponentInParent<ExplosiveWeaponScript>();
		if (ews != null) {
			processDamageDetection(null);
		}
	}
	
	void OnTriggerExit2D(Collider2D a_collider) {
		PlayerControlScript target = a_collider.GetComponentInParent<PlayerControlScript>();
		if (target != null) {
			if (m_targets.IndexOf(target) != -1) {
				// Unsubscribing before removal matches the subscription made on entry, so a
				// departed player no longer triggers reactions.
				target.onShoot -= processDamageDetection;
				m_targets.Remove(target);
			}
		}
	}
	
	void processDamageDetection(Object a_object) {
		// The CPU reacts when a roll in 0–100 is at least the level's BUBBLE_PROBABILITY entry, so
		// a higher entry means fewer reactions; an entry of 70 reacts about 30% of the time. The
		// call passes one random value from 0.1 up to the level's BUBBLELAG_PROBABILITY entry and
		// another from 0.3 to 2.
		if (Random.Range(0f, 100) >= PlayerCPUControlScript.BUBBLE_PROBABILITY[(int)m_cpu.m_level]) {
			m_cpu.PressKeyDelayed(
				Random.Range(0.1f, PlayerCPUControlScript.BUBBLELAG_PROBABILITY[(int)m_cpu.m_level]),
				CPUAction.Action2,
				Random.Range(0.3f, 2f));
		}
	}
}
