/*
 * Drives a child "Platform" body along points taken from a child "Path" object, optionally
 * starting at this object's own position. A coroutine places the platform at a point, sets its
 * velocity toward the next one and waits until it arrives, then picks the following point by
 * cycling back to the start or reversing at the end. Without m_StartOnAwake each call moves only
 * one leg, and MoveToNext starts a leg only when none is running.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MovingPlatform : MonoBehaviour {
	public PlatformMovementType m_MovementType;
	private Transform m_Platform;
	private Movable m_PlatformMovable;
	public float m_Speed;
	public int m_CurrentIndex;
	public bool m_StartOnAwake;
	public LeanTweenType m_EaseType = LeanTweenType.linear;
	private Coroutine m_Coroutine;
	private List<Vector3> m_path = new List<Vector3>();
	private Color m_LightGreen = new Color(0.0f, 1.0f, 0.0f, 0.25f);
	private WaitForEndOfFrame m_wait = new WaitForEndOfFrame();
	public bool m_AddDefaultPosition = true;
	public bool m_Moving { get; private set; }
	
	#region Methods
	private void Awake()	{
		m_Platform = transform.FindChild("Platform");
		m_PlatformMovable = m_Platform.GetComponent<Movable>();
		if(m_AddDefaultPosition)
			m_path.Add(transform.position);
		// Path points are read once here, so moving path children later does not change the route.
		for(int i = 0; i < transform.FindChild("Path").childCount; i++ ) {
			m_path.Add(transform.FindChild("Path").GetChild(i).position);
		}
	}
	
	private void Start() {
		if(m_StartOnAwake)
			processMovement();
	}
	
	private void OnDrawGizmos() {
		// The editor drawing mirrors how Awake builds the path: a yellow sphere on each point, a
		// red one on the last and a faint line closing a cycle.
		Vector3 lastVertice = m_AddDefaultPosition ? transform.position : transform.FindChild("Path").GetChild(0).position; 
		Gizmos.color = Color.green;
		Gizmos.DrawWireSphere(lastVertice, 4.0f);
		for(int i = m_AddDefaultPosition ? 0 : 1; i < transform.FindChild("Path").childCount; i++) {
			Vector3 nextVertice = transform.FindChild("Path").GetChild(i).position;
			Gizmos.color = i == transform.FindChild("Path").childCount - 1 ? Color.red : Color.yellow;
			Gizmos.DrawWireSphere(nextVertice,  4.0f);
			Gizmos.color = Color.green;
			Gizmos.DrawLine(lastVertice, nextVertice);
			lastVertice = nextVertice;
		}
		if(m_MovementType == PlatformMovementType.Cycle) {
			Gizmos.color = m_LightGreen;
			Gizmos.DrawLine(
				m_AddDefaultPosition ? transform.position : transform.FindChild("Path").GetChild(0).position,  
				transform.FindChild("Path").GetChild(transform.FindChild("Path").childCount - 1).position);
		}
	}
	
	public void MoveToNext(int a_delta) {
		// Adding the count keeps negative steps in range: with 4 points, index 0 and delta -1 give
		// (0 - 1 + 4) % 4 = 3.
		int newIndex = (m_CurrentIndex + a_delta + m_path.Count) % m_path.Count;
		if(m_CurrentIndex != newIndex && m_Coroutine == null)
			m_Coroutine = StartCoroutine(cr_reachNextTarget(m_CurrentIndex, newIndex, 0));
	}
	
	protected void processMovement() {
		m_Coroutine = StartCoroutine(cr_reachNextTarget(0, 1, 1));
	}
	
	protected IEnumerator cr_reachNextTarget( int a_CurrentIndex, int a_NextIndex, int a_NextDelta ) {
		int curIndex = a_CurrentIndex, nextIndex = a_NextIndex, nextDelta = a_NextDelta;
		while(true) {
			Vector3 origin = m_path[curIndex]; Vector3 dest = m_path[nextIndex];
			m_PlatformMovable.SetPosition(origin);
			// The platform is snapped to the leg's start each time, so any drift from the previous
			// leg is removed.
			m_PlatformMovable.m_Velocity = (dest - origin).normalized * m_Speed;
			m_Moving = true;
			// A leg ends when the platform is within 2 units of the target or has passed it, seen
			// as velocity no longer pointing toward it.
			while(Vector3.Distance(dest, m_PlatformMovable.transform.position) > 2.0f && Vector3.Dot(dest - m_PlatformMovable.transform.position, m_PlatformMovable.m_Velocity) > 0.0f ) {
				yield return m_wait;
			}
			
			//Check next destinantion
			int nextDest = nextIndex + nextDelta;
			int nextNextDelta = nextDelta;
			// With three points and ping-pong movement the order runs 0, 1, 2, 1, 0, 1: reaching
			// the end turns back to the previous point and going below 0 turns forward to 1.
			if(nextDest == -1) { //Reached start, go to end
				nextDest = 1;
				nextNextDelta = 1;
			} else if (nextDest == m_path.Count) { //Reached end. Depends on movement Type
				if(m_MovementType == PlatformMovementType.Cycle) { //Go to start
					nextNextDelta = 1;
					nextDest = 0;	
				} else {
					nextDest = curIndex;
					nextNextDelta = -1;
				}
			}
			curIndex = nextIndex;
			nextIndex = nextDest;
			nextDelta = nextNextDelta;
			m_CurrentIndex = curIndex;
			// A single-leg run stops the platform and clears m_Coroutine so MoveToNext can start
			// another leg.
			if(!m_StartOnAwake) {
				m_PlatformMovable.ResetVelocity();
				m_Moving = false;
				break;
			}
		}
		m_Coroutine  = null;
	}
	#endregion
}
