/*
 * Moves a box-shaped body through a 2D level by casting rays from its edges each physics step and
 * clamping its motion against what they hit. Awake builds the ray layout and a per-direction scan
 * order, checkCollisions fills per-direction hit flags, objects and distances, and processMovement
 * compares them with the previous frame to raise enter/exit events, clips the step, applies
 * gravity and moves the transform. The four direction slots are shared by these arrays: 0 is
 * filled by upward rays, 1 by rightward, 2 by downward and 3 by leftward. Landing on a
 * MovablePlatform parents the body to it until the bottom contact ends.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MovableController : Movable  {
	/// <summary>
	/// Raised from processMovement with the contacted object and the slot it was seen in; Awake
	/// subscribes processEnterCollision and processExitCollision.
	/// </summary>
	public delegate void MovableEvent(GameObject a_Object, Direction a_Direction);
	[HideInInspector]
	public MovableEvent OnEnterCollision;
	[HideInInspector]
	public MovableEvent OnExitCollision;
	/// <summary>
	/// Ray start points relative to the collision box center, laid out by BuildRays as top, right,
	/// bottom and left runs followed by four corner rays.
	/// </summary>
	protected Vector2[] m_RayOrigins;
	/// <summary>
	/// Same indexes as m_RayOrigins but with the top and bottom runs reversed, so a body moving
	/// right tests its right-hand top and bottom rays first.
	/// </summary>
	public int[] m_RayOriginsIndexesToRight;
	public int[] m_RayOriginsIndexesToLeft;
	protected Vector2[] m_RayDirections;
	
	[Range(2,64)]
	public int m_HorizontalRayCount = 2;
	[Range(2,64)]
	public int m_VerticalRayCount = 2;
	
	[Space(1.0f)]
	[Header ("Raycasting settings")]
	[Space(1.0f)]
	public SingleUnityLayer[] m_StrongCollisionLayers;
	public SingleUnityLayer[] m_OneWayCollisionLayers;
	
	public Vector2 m_CollisionBoxCenter;
	public Vector2 m_CollisionBoxSize;
	public float m_CollisionMargin;
	
	/// <summary>
	/// One entry per direction slot; true when a ray in that slot reaches a surface within this
	/// frame's step.
	/// </summary>
	public bool[] m_CollisionFlags = new bool[System.Enum.GetValues(typeof(Direction)).Length];
	/// <summary>
	/// History of the flags for COLLISION_FRAMES_SAVED frames; row 0 is the previous frame and
	/// higher rows are older.
	/// </summary>
	protected bool[][] m_CollisionFlagsOld;
	protected int[] m_CollisionLayers = new int[System.Enum.GetValues(typeof(Direction)).Length];
	public GameObject[] m_CollisionObjectsOld = new GameObject[System.Enum.GetValues(typeof(Direction)).Length];
	public GameObject[] m_CollisionObjects = new GameObject[System.Enum.GetValues(typeof(Direction)).Length];
	public float[] m_CollisionDistances = new float[System.Enum.GetValues(typeof(Direction)).Length];
	public float[] m_CollisionDistancesOld = new float[System.Enum.GetValues(typeof(Direction)).Length];	
	/// <summary>
	/// Colliders ignored as a first hit: when one is the nearest hit, the next hit along the same
	/// ray is used instead.
	/// </summary>
	public List<Collider2D> m_CollisionByPassedObjects;
	
	//Masks
	public int m_strongCollisionLayerMask;
	public int m_oneWayCollisionLayerMask;
	public int m_extraCollisionLayerMask;
	private int[] m_collisionLayerMask = new int[System.Enum.GetValues(typeof(Direction)).Length];
	/// <summary>
	/// Exclusive end index of each run in m_RayOrigins, set by initialize; with 3 vertical and 2
	/// horizontal rays it holds 3, 5, 8 and 10.
	/// </summary>
	private int[] m_RaysIndexes = new int[System.Enum.GetValues(typeof(Direction)).Length];
	[HideInInspector]
	public bool m_StrongCollides = true;
	public MovablePlatform m_OnObject;
	public bool m_AffectedByGravity = true;
	
	[Space(1.0f)]
	[Header ("Other settings")]
	[Space(4.0f)]
	public bool m_Debug;
	public bool m_bypassPenetrationCompensation;
	public float m_SlopeAngleTolerance = 45.0f;
	
	private WaitForEndOfFrame m_Wait = new WaitForEndOfFrame();
	#region Methods
	/// <summary>
	/// Order matters here: initialize sizes the ray arrays and end indexes before BuildRays fills
	/// them and before the mirrored index table is derived from them.
	/// </summary>
	public override void Awake() {
		base.Awake();
		initialize();
		m_CollisionFlagsOld = new bool[PhysicsConstants.COLLISION_FRAMES_SAVED][];
		for(int i = 0; i < PhysicsConstants.COLLISION_FRAMES_SAVED; i++) {
			m_CollisionFlagsOld[i] = new bool[System.Enum.GetValues(typeof(Direction)).Length];
		}
		OnEnterCollision += processEnterCollision;
		OnExitCollision += processExitCollision;
		BuildRays( ref m_RayOrigins, ref m_RayDirections );
		m_RayOriginsIndexesToRight = new int[m_RayOrigins.Length];
		m_RayOriginsIndexesToLeft = new int[m_RayOrigins.Length];
		
		// With 3 vertical and 2 horizontal rays the right-moving order begins 2,1,0,3,4,7,6,5,8,9:
		// the top and bottom runs are reversed, the side runs and corner rays keep their place.
		for( int i = 0; i < m_RayOriginsIndexesToRight.Length; ++i ) {
			m_RayOriginsIndexesToLeft[i] = i;
			if( i < m_RaysIndexes[0]) {
				m_RayOriginsIndexesToRight[i] = m_RaysIndexes[0] - i - 1;
			} else if ( i < m_RaysIndexes[2] && i >= m_RaysIndexes[1] ) {
				m_RayOriginsIndexesToRight[i] = m_RaysIndexes[1] + m_RaysIndexes[2] - i - 1;	
			} else {
				m_RayOriginsIndexesToRight[i] = i;
			}
		}
	}
	
	public void ResetRays() {
		initialize();
		BuildRays( ref m_RayOrigins, ref m_RayDirections );
	}
	
	/// <summary>
	/// Recomputes run boundaries, reallocates the ray arrays and rebuilds both layer masks from the
	/// configured layers, so it must run before BuildRays whenever ray counts change.
	/// </summary>
	protected virtual void initialize() {
		m_RaysIndexes[0] = m_VerticalRayCount;
		m_RaysIndexes[1] = m_VerticalRayCount + m_HorizontalRayCount;
		m_RaysIndexes[2] = 2 * m_VerticalRayCount + m_HorizontalRayCount;
		m_RaysIndexes[3] = 2 * m_VerticalRayCount + 2 * m_HorizontalRayCount;
		// Four more than the edge rays, one slot for each corner ray.
		m_RayOrigins = new Vector2[m_HorizontalRayCount * 2 + m_VerticalRayCount * 2 + 4 ];
		m_RayDirections = new Vector2[m_HorizontalRayCount * 2 + m_VerticalRayCount * 2 + 4 ];
		m_strongCollisionLayerMask = 0;
		m_oneWayCollisionLayerMask = 0;
		if( m_StrongCollisionLayers != null ) { 
			foreach(SingleUnityLayer layer in m_StrongCollisionLayers) {
				m_strongCollisionLayerMask |= (layer.Mask);
			}
		}
		if( m_OneWayCollisionLayers != null ) {
			foreach(SingleUnityLayer layer in m_OneWayCollisionLayers) {
				m_oneWayCollisionLayerMask |= (layer.Mask);
			}
		}
		
		m_collisionLayerMask[0] = m_strongCollisionLayerMask;
		m_collisionLayerMask[1] = m_strongCollisionLayerMask;
		m_collisionLayerMask[2] = m_strongCollisionLayerMask | m_oneWayCollisionLayerMask;
		m_collisionLayerMask[3] = m_strongCollisionLayerMask;
		m_CollisionByPassedObjects = new List<Collider2D>();
	}
	
	/// <summary>
	/// Zero while kinematic or when gravity is switched off, otherwise the shared constant
	/// subtracted from vertical velocity per second.
	/// </summary>
	protected virtual float GetGravity() {
		return ( m_AffectedByGravity && !m_Kinematic  ) ? PhysicsConstants.GRAVITY : 0.0f;	
	}

	/// <summary>
	/// Casts every edge ray once per call and records, for each direction slot, the nearest hit,
	/// its distance past the box edge and whether this frame's step would reach it.
	/// </summary>
	protected override void checkCollisions() {
		if( m_Kinematic ) {
			return;
		}
		Vector2 backupedVelocity = m_Velocity;
		m_Compensation = Vector2.zero;
		RaycastHit2D result;
		// Choosing the order by horizontal velocity makes the leading corner's ray in a run the
		// first to be tested.
		int[] raysDir = (m_Velocity.x > 0.0f ) ? m_RayOriginsIndexesToRight : m_RayOriginsIndexesToLeft;
		
		// The last four entries are the corner rays; they are built but never cast here.
		for( int i = 0; i < raysDir.Length - 4; ++i ) {
			// Each ray reports its own hit, or none.
			result = new RaycastHit2D();
			var origin = m_RayOrigins[raysDir[i]];
			var dir = m_RayDirections[raysDir[i]];
			var pos = (Vector2)transform.position + m_CollisionBoxCenter;
			// Slot comes from the scan position, which matches the ray's own run because the
			// reordering only swaps indexes within the top and bottom runs.
			int index = (i < m_RaysIndexes[0] ) ? 0 : i < m_RaysIndexes[1] ? 1 : i < m_RaysIndexes[2] ? 2 : 3;
			// The ray starts behind its origin by one small delta plus three frames of motion
			// along it, so a surface the body has already reached or slightly entered is still
			// hit.
			float repulsion = PhysicsConstants.RAYCAST_DELTA + Vector2.Dot( 3.0f * m_Velocity * Time.deltaTime, dir );
			RaycastHit2D[] results = Physics2D.RaycastAll( pos + origin - repulsion * dir, dir, 
				PhysicsConstants.RAYCAST_MAXDISTANCE, 
				m_strongCollisionLayerMask | m_extraCollisionLayerMask | ((backupedVelocity.y <= 0.0f && index == 2) ? m_oneWayCollisionLayerMask : 0));
			// Only the first or second hit is considered, so a bypassed collider is skipped but a
			// second bypassed collider behind it would still be used.
			if(results != null && results.Length > 0)
				if(m_CollisionByPassedObjects.IndexOf(results[0].collider) != -1) {
					if( results.Length > 1) {
						result = results[1];
					} else {
						continue;
					}
				} else {
					result = results[0];
				}
			
			if( result.collider != null ) {
				m_CollisionObjects[index] = result.collider.gameObject;
				m_CollisionLayers[index] = m_CollisionObjects[index].layer;
				// Removing the pull-back leaves the gap from the box edge; it can be negative when
				// the box already overlaps the surface.
				float distance = result.distance - repulsion * dir.magnitude;
				m_CollisionDistances[index] = distance;
				// Flagged when this frame's step along the ray covers the gap: moving down at 300
				// units/s with a 0.02 s frame steps 6 units, so a 5-unit gap gives 6 - 5 = 1 and
				// sets the flag; side rays also need the surface to face the ray within
				// m_SlopeAngleTolerance.
				bool flag = -PhysicsConstants.PHYSICS_PRECISION <= Vector2.Dot( m_Velocity * Time.deltaTime, dir ) - m_CollisionDistances[index]
					&& (index == 0 || index == 2 || Vector2.Angle(-dir, result.normal) <= m_SlopeAngleTolerance);
				
				// Keeps the body on a downhill slope: when it was grounded last frame, moves
				// sideways and the ground falls away within 16 units, velocity gets one gravity
				// step and is rotated to follow the surface, then the same ray is cast again.
				if(index == 2 && !flag && m_CollisionFlagsOld[0][2] && m_Velocity.x != 0.0f && distance < 16.0f ) {
					Vector3 transp = m_Velocity.x > 0.0f ? Vector3.right : Vector3.left;
					if( Vector2.Dot(result.normal, (Vector2)transp) > 0) {
						// For a 30 degree slope descending to the right the normal is 60 degrees
						// from right, giving a 30 degree turn downward.
						float angle = 90 - Vector3.Angle(transp, result.normal);
						if(angle != 0.0f) {
							m_Velocity.y -= Time.deltaTime * GetGravity();
							m_Velocity = Quaternion.AngleAxis(angle, Vector3.forward * ( ( m_Velocity.x > 0.0f) ? -1.0f : 1.0f)) * m_Velocity;		
							--i;
							continue;
						}
					}
				}
			
				m_CollisionFlags[index] = flag;
				if( flag ) {
					// The first ray in a run to flag ends that run, so the slot keeps the leading
					// contact instead of being overwritten by later rays.
					i = m_RaysIndexes[index] - 1;
					if( m_Debug ) {
						Debug.DrawRay( pos + origin - repulsion * dir, dir * result.distance, Color.red );
					}
				} else if( m_Debug ) {
					Debug.DrawRay( pos + origin - repulsion * dir, dir * result.distance, Color.yellow );
				}
			} else {
				if( m_Debug ) {
					Debug.DrawRay( pos + origin - repulsion * dir, dir * PhysicsConstants.RAYCAST_MAXDISTANCE, Color.blue );
				}
				// A miss clears the slot and sets its distance to the cast length so later
				// clamping never limits movement in that direction.
				m_CollisionLayers[index] = 0;
				m_CollisionFlags[index] = false;
				m_CollisionObjects[index] = null;
				m_CollisionDistances[index] = PhysicsConstants.RAYCAST_MAXDISTANCE;
			}
		}
	}
	
	protected bool checkDirectionAgainstMask(int a_Mask, Direction a_Direction ) {
		// Tests the layer recorded for that direction against the mask bit for that layer.
		return ((a_Mask & (1 << m_CollisionLayers[(int) a_Direction])) != 0 );	
	}
	
	protected bool checkIfLayerIsStrongCollision( Direction a_Direction ) {
		// Both strong and one-way layers count here, so a one-way surface stops movement once a
		// downward ray has hit it.
		return checkDirectionAgainstMask( m_strongCollisionLayerMask | m_oneWayCollisionLayerMask, a_Direction);
	}
		
	/// <summary>
	/// Must run after checkCollisions, since it reads the flags, objects and distances that call
	/// leaves for this frame.
	/// </summary>
	protected override void processMovement() {
		limitVelocity();
		Vector2 beforeTransformVelocity = m_Velocity;
		Vector2 botPosition = m_Velocity * Time.deltaTime;
		for( int i = 0; i < m_CollisionFlags.Length; ++i ) {
			// An event fires when a slot's flag changes or when it stays set but the contacted
			// object changes; in that second case the old object gets an exit before the new one
			// gets an enter.
			if( m_CollisionFlagsOld[0][i] != m_CollisionFlags[i] || (m_CollisionFlags[i] && m_CollisionObjects[i] != m_CollisionObjectsOld[i] ) ) {
				if( !m_CollisionFlags[i] ) {
					if( OnExitCollision != null) {
						OnExitCollision((m_CollisionObjects[i]),(Direction) i);
					}
				} else if ( m_CollisionFlagsOld[0][i] && OnExitCollision != null && (m_CollisionObjects[i] != m_CollisionObjectsOld[i]) ) {
					OnExitCollision( (m_CollisionObjectsOld[i]), (Direction) i );
				}
				if(m_CollisionFlags[i] && OnEnterCollision != null) {
					// An enter is skipped while falling unless the gap changed by at least 0.01
					// since last frame, which keeps a resting contact from re-entering each frame.
					if(m_Velocity.y >= 0.0f || Mathf.Abs(m_CollisionDistances[i] - m_CollisionDistancesOld[i]) >= 0.01f) {
						OnEnterCollision((m_CollisionObjects[i]), (Direction) i );
					}
				}
			}
			// Shift the history one frame older before storing this frame's values, so row 0
			// always holds the last frame.
			for( int j = PhysicsConstants.COLLISION_FRAMES_SAVED - 1; j > 0; --j ) {
				m_CollisionFlagsOld[j][i] = m_CollisionFlagsOld[j-1][i]; 
			}
			m_CollisionFlagsOld[0][i] = m_CollisionFlags[i];
			m_CollisionDistancesOld[i] = m_CollisionDistances[i];
			m_CollisionObjectsOld[i] = m_CollisionObjects[i];
		}
		// Each axis of the step is cut to the measured gap when moving into a blocking layer: a
		// 6-unit fall onto ground 5 units below moves only 5.
		if( botPosition.x < 0.0f && m_CollisionDistances[(int) Direction.LEFT] <= -botPosition.x && checkIfLayerIsStrongCollision(Direction.LEFT) && m_StrongCollides ) {
				botPosition.x = -m_CollisionDistances[(int) Direction.LEFT];
		}
		if( botPosition.x > 0.0f && m_CollisionDistances[(int) Direction.RIGHT] <= botPosition.x && checkIfLayerIsStrongCollision(Direction.RIGHT) && m_StrongCollides)   {
			botPosition.x = m_CollisionDistances[(int) Direction.RIGHT];
		}
		if( botPosition.y < 0.0f && m_CollisionDistances[(int) Direction.BOTTOM] <= -botPosition.y && checkIfLayerIsStrongCollision(Direction.BOTTOM) && m_StrongCollides) {
			botPosition.y = -m_CollisionDistances[(int) Direction.BOTTOM];
		}
		if( botPosition.y > 0.0f && m_CollisionDistances[(int) Direction.TOP] <= botPosition.y && checkIfLayerIsStrongCollision(Direction.TOP) && m_StrongCollides) {
			botPosition.y = m_CollisionDistances[(int) Direction.TOP];
		}
		
		// Gravity is applied after the step is computed, so it changes next frame's velocity, not
		// this frame's movement.
		applyGravity();
		
		if( m_CollisionFlags[(int) Direction.LEFT] && beforeTransformVelocity.x < 0.0f && checkIfLayerIsStrongCollision(Direction.LEFT) && m_StrongCollides ) {
			m_Velocity.x = 0.0f;	
		}
		
		if( m_CollisionFlags[(int) Direction.RIGHT] && beforeTransformVelocity.x > 0.0f && checkIfLayerIsStrongCollision(Direction.RIGHT) && m_StrongCollides ) {
			m_Velocity.x = 0.0f;	
		}
		if( m_CollisionFlags[(int) Direction.TOP] && beforeTransformVelocity.y > 0.0f && checkIfLayerIsStrongCollision(Direction.TOP) && m_StrongCollides) {
			m_Velocity.y = 0.0f;
		}
		if( m_CollisionFlags[(int) Direction.BOTTOM] &&  checkIfLayerIsStrongCollision(Direction.BOTTOM) && m_StrongCollides ) {
			// While resting on a descending platform the body keeps the platform's downward speed
			// so it stays in contact; otherwise vertical speed is zeroed.
			m_Velocity.y = (m_OnObject != null && m_OnObject.m_Velocity.y < 0.0f ) ? m_OnObject.m_Velocity.y : 0.0f; 
		}
		
		transform.localPosition += botPosition.x * Vector3.right + botPosition.y * Vector3.up;
	}
	
	protected virtual void applyGravity() {
		// No gravity while standing on a surface or riding a platform.
		if(!(m_CollisionFlags[(int) Direction.BOTTOM] || m_OnObject != null)) {
			m_Velocity.y -= Time.deltaTime * GetGravity();
		}
	}
	
	/// <summary>
	/// Fills both arrays in place with origins relative to the box center; the arrays must already
	/// hold edge rays plus four corners. The direction parameter hides the field of the same name.
	/// </summary>
	public void BuildRays( ref Vector2[] a_RayOrigins, ref Vector2[] m_RayDirections) {
		// Rays are spaced evenly between the margins: a 32-unit-wide box with margin 2 and 3
		// vertical rays gives (32 - 4) / 2 = 14, so top origins sit at x = -14, 0 and 14. Counts
		// below 2 divide by zero.
		float deltaY = (m_CollisionBoxSize.y - m_CollisionMargin * 2.0f) / (m_HorizontalRayCount - 1);
		float deltaX = (m_CollisionBoxSize.x - m_CollisionMargin * 2.0f) / (m_VerticalRayCount - 1);
		int index = 0;
		Vector2 refPoint = (m_CollisionBoxSize.x / 2.0f - m_CollisionMargin) * Vector2.left + (m_CollisionBoxSize.y / 2.0f) * Vector2.up;
		for(int i = 0; i < m_VerticalRayCount; ++i,++index) {
			a_RayOrigins[index] = refPoint + Vector2.right * deltaX * i;
			m_RayDirections[index] = Vector2.up;
		}
		
		refPoint = (m_CollisionBoxSize.x / 2.0f) * Vector2.right + (m_CollisionBoxSize.y / 2.0f - m_CollisionMargin) * Vector2.down;
		for(int i = 0; i < m_HorizontalRayCount; ++i, ++index) {
			a_RayOrigins[index] = refPoint + Vector2.up * deltaY * i;
			m_RayDirections[index] = Vector2.right;
		}
		refPoint = (m_CollisionBoxSize.x / 2.0f - m_CollisionMargin) * Vector2.left + (m_CollisionBoxSize.y / 2.0f) * Vector2.down;
		for(int i = 0; i < m_VerticalRayCount; ++i, ++index) {
			a_RayOrigins[index] = refPoint + Vector2.right * deltaX * i;
			m_RayDirections[index] = Vector2.down;
		}		
		refPoint = (m_CollisionBoxSize.x / 2.0f) * Vector2.left + (m_CollisionBoxSize.y / 2.0f - m_CollisionMargin ) * Vector2.down;
		for(int i = 0; i < m_HorizontalRayCount; ++i, ++index) {
			a_RayOrigins[index] = refPoint + Vector2.up * deltaY * i;
			m_RayDirections[index] = Vector2.left;
		}
		
		// Corner rays run diagonally outward from each corner, in order top-right, bottom-right,
		// bottom-left, top-left.
		a_RayOrigins[index] = m_CollisionBoxSize.x / 2.0f * Vector2.right + (m_CollisionBoxSize.y / 2.0f) * Vector2.up;
		m_RayDirections[index] = Vector2.up + Vector2.right;
		++index;
		
		a_RayOrigins[index] = m_CollisionBoxSize.x / 2.0f * Vector2.right + (m_CollisionBoxSize.y / 2.0f) * Vector2.down;
		m_RayDirections[index] = Vector2.down + Vector2.right;
		++index;
		
		a_RayOrigins[index] = m_CollisionBoxSize.x / 2.0f * Vector2.left + (m_CollisionBoxSize.y / 2.0f) * Vector2.down;
		m_RayDirections[index] = Vector2.down + Vector2.left;
		++index;
		
		a_RayOrigins[index] = m_CollisionBoxSize.x / 2.0f * Vector2.left + (m_CollisionBoxSize.y / 2.0f) * Vector2.up;
		m_RayDirections[index] = Vector2.up + Vector2.left;
		
		++index;       
	}
	
	/// <summary>
	/// Landing on something from above tries to attach to it as a rider.
	/// </summary>
	protected virtual void processEnterCollision( GameObject a_Object, Direction a_Direction ) {
		if(a_Direction == Direction.BOTTOM)  {
			addOnObject(Direction.BOTTOM);
		}
	}
	
	protected virtual void processExitCollision( GameObject a_Object, Direction a_Direction ) {	
		if(a_Direction == Direction.BOTTOM)  {
			removeOnObject();
		}
	}
	/// <summary>
	/// Only a MovablePlatform on the contacted object is kept; for any other object m_OnObject ends
	/// up null.
	/// </summary>
	protected void addOnObject(Direction a_Direction) {
		if( m_CollisionObjects[(int) a_Direction] != null ) {
			m_OnObject = m_CollisionObjects[(int) a_Direction].GetComponent<MovablePlatform>();
			if( m_OnObject != null ){
				m_OnObject.AddOnTop(this);	
			}
		}
	}
	
	protected void removeOnObject() {
		if( m_OnObject != null ){
			m_OnObject.RemoveOnTop(this);
			m_OnObject = null;
		}
	}
	/// <summary>
	/// True if the direction was flagged in any of the saved past frames.
	/// </summary>
	protected bool checkCollisionOldFlagsOnAllPastFrames( int direction ) {
		bool result = false;
		for(int i = 0; i < PhysicsConstants.COLLISION_FRAMES_SAVED; ++i ) {
			result = result || m_CollisionFlagsOld[i][direction];
		}
		return result;
	}
	
	protected void bypassPenetrationCompensation(float a_time)
	{
		StartCoroutine(cr_bypassPenetrationCompensation(a_time));
	}
	
	/// <summary>
	/// Holds the bypass flag on for a_time seconds, checked at each frame end; if two run at once,
	/// the earlier one to end sets it back to false.
	/// </summary>
	IEnumerator cr_bypassPenetrationCompensation(float a_time)
	{
		m_bypassPenetrationCompensation = true;
		float startTime = Time.time;
		while(Time.time - startTime < a_time)
		{
			yield return m_Wait;	
		}
		m_bypassPenetrationCompensation = false;
	}
	#endregion
}
