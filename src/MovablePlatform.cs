/*
 * Moves a body by its own velocity each fixed step and carries other bodies by making them its
 * children. AddOnTop stores each rider's previous parent so RemoveOnTop and RemoveAllOnTops can
 * restore it, and resetting velocity also resets every rider.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MovablePlatform : Movable {
		private Dictionary<Movable, Transform> m_onTop;
	
		public override void FixedUpdate() {
			Vector2 vel = m_Velocity * Time.deltaTime;
			transform.localPosition += (Vector3)vel;
		}
		
		/// <summary>
		/// Left empty, so this body does no late-update work.
		/// </summary>
		public override void LateUpdate() {
			
		}
		
		public override void Awake() {
			base.Awake();
			m_onTop = new Dictionary<Movable, Transform>();
		}
	
		public void AddOnTop(Movable a_Movable ){
			// Adding a rider twice is ignored, so its saved parent is never overwritten by this
			// platform.
			if(!m_onTop.ContainsKey(a_Movable)) {
				m_onTop.Add(a_Movable, a_Movable.transform.parent);
				a_Movable.transform.parent = transform;
			}
		}
		
		public void RemoveOnTop( Movable a_Movable ) {
			if(m_onTop.ContainsKey(a_Movable)) {
				a_Movable.transform.parent = m_onTop[a_Movable];
				m_onTop.Remove(a_Movable);
			}
		}
		
		public void RemoveAllOnTops(  ) {
			IEnumerable<Movable> movables = m_onTop.Keys;
			foreach(Movable movable in movables) {
				movable.transform.parent = m_onTop[movable];
			}
			m_onTop.Clear();
		}
		
		public override void ResetVelocity()
		{
			base.ResetVelocity();
			foreach(Movable movable in m_onTop.Keys)
			{
				movable.ResetVelocity();
			}
		}
}
