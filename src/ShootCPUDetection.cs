/*
 * A trigger on a CPU player that tracks shootable targets in range: enemy players, crates and
 * zombies. Each in-game frame, while the CPU is reactive and controllable and has targets, it may
 * use its held item and shoot. It sometimes fires a super shot when an enemy player is tracked and
 * its gauge is mid-range. With no targets, it uses its item less often. Destroyed or inactive
 * targets are pruned after each shooting frame.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ShootCPUDetection : MonoBehaviour {
	
	PlayerCPUControlScript m_cpu;
	public List<ShootableScript> m_targets;
	PlayerManager m_playerManager;
	ShootablePlayerScript shootablePlayerScript;
	bool itemCooldown;
	
	void Awake() {
		m_playerManager = FindObjectOfType<PlayerManager>();
		m_targets = new List<ShootableScript>();
	}
	
	// Use this for initialization
	void Start () {
		m_cpu = GetComponentInParent<PlayerCPUControlScript>();
		shootablePlayerScript = GetComponentInParent<ShootablePlayerScript>();
	}
	
	void OnTriggerEnter2D(Collider2D a_collider) {
		ShootableScript target = a_collider.GetComponentInParent<ShootableScript>();
		if (target != null) {
			// Skips duplicates and the CPU's own shootable component.
			if (m_targets.IndexOf(target) == -1 && shootablePlayerScript != target) {
				// The player check accepts subclasses of ShootablePlayerScript, while crates and
				// zombies must match their exact types. Players are kept only if they are not
				// teammates.
				if (target.GetType() == typeof(ShootablePlayerScript) || target.GetType().IsSubclassOf(typeof(ShootablePlayerScript)))	{
					if (!m_playerManager.AreOnSameTeam(m_cpu, target.GetComponent<PlayerControlScript>())) {
						m_targets.Add(target);
					}
				}
				else if (target.GetType() == typeof(ShootableCrateScript) || target.GetType() == typeof(ShootableZombieScript)) {
					m_targets.Add(target);
				}
			}
		}
	}
	
	void OnTriggerExit2D(Collider2D a_collider) {
		ShootableScript target = a_collider.GetComponentInParent<ShootableScript>();
		if (target != null) {
			if (m_targets.IndexOf(target) != -1) {
				m_targets.Remove(target);
			}
		}
	}
	
	void Update() {
		if (m_playerManager.getCurrentState() == ConstantDefs._MATCH_MAKING_STATES.IN_GAME && shootablePlayerScript.isReactive() && !m_cpu.preventControlHandling) {
			if (m_targets.Count > 0) {
				// The item is used when a roll exceeds the level's ITEM_PROBABILITY; an entry of
				// 60 gives about a 40% chance per frame.
				if (m_cpu.hasItemAttached() && Random.Range(0f, 100) > PlayerCPUControlScript.ITEM_PROBABILITY[(int)m_cpu.m_level]) {
					m_cpu.PressKey(CPUAction.Action4, 0.5f);
				}
				
				if (Random.Range(0f, 100) > PlayerCPUControlScript.SHOOT_PROBABILITY[(int)m_cpu.m_level] && !m_cpu.preventShooting) {
					// A super shot also needs the gauge ratio in (0.25, 0.75]: 0.5 qualifies, 0.8
					// does not. LeftBumper is pressed before Action3 in the same frame.
					if (hasEnemyInSight() &&
						m_cpu.superGaugeManager.getGaugeRatio() > 0.25f &&
						m_cpu.superGaugeManager.getGaugeRatio() <= 0.75f &&
						Random.Range(0f, 100) < PlayerCPUControlScript.SUPERSHOT_PROBABILITY[(int)m_cpu.m_level]) {
							m_cpu.PressKey(CPUAction.LeftBumper, 0.2f);
					}
					m_cpu.PressKey(CPUAction.Action3, 0.2f);
				}
				// Removes targets that were destroyed or deactivated while inside the trigger,
				// since they never raise an exit event.
				m_targets.RemoveAll(x => x == null || !x.gameObject.activeInHierarchy);
			}
			else {
				// The threshold rises to p + 0.75 × (100 − p). With p = 60 it becomes 90, about a
				// 10% chance per frame, a quarter of the in-combat chance.
				if (m_cpu.hasItemAttached() && Random.Range(0f, 100) > PlayerCPUControlScript.ITEM_PROBABILITY[(int)m_cpu.m_level] + 0.75f * (100f-PlayerCPUControlScript.ITEM_PROBABILITY[(int)m_cpu.m_level])) {
					m_cpu.PressKey(CPUAction.Action4, 0.5f);
				}
			}
		}
	}
	
	bool hasEnemyInSight() {
		if (m_targets != null && m_targets.Count > 0) {
			foreach(ShootableScript ss in m_targets) {
				if (ss.GetType() == typeof(ShootablePlayerScript) || ss.GetType().IsSubclassOf(typeof(ShootablePlayerScript)))	{
					return true;
				}
			}
		}
		return false;
	}
	
	void performthrowItem() {
		// itemCooldown blocks further throws until cr_throwItem clears it 2 to 4 s later.
		if (!itemCooldown) {
			itemCooldown = true;
			m_cpu.PressKey(CPUAction.Action4, Random.Range(0.5f, 1.5f));
			StartCoroutine(cr_throwItem());
		}
	}
	
	IEnumerator cr_throwItem() {
		yield return new WaitForSeconds(Random.Range(2f, 4f));
		itemCooldown = false;
	}
}
