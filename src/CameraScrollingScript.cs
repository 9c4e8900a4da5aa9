/*
 * Moves the main camera toward the midpoint of a set of followed objects. Followables and their
 * transforms live in two parallel arrays that every method indexes together. Each LateUpdate,
 * updatePointToFollow computes the midpoint, and the camera moves only once that point has drifted
 * far enough from screen center. forceFocus swaps in a one-element list and keeps the previous one
 * until releasedForceFocus restores it, and append and remove respect that saved list.
 * CameraZoomingHandler on the same object clamps the followed Y and reads getMaxDistanceToPlayer
 * to pick a zoom.
 */
using UnityEngine;
using System.Collections;

public class CameraScrollingScript : MonoBehaviour {
	
	/// <summary>
	/// Set in Awake, so it refers to the most recently awakened instance.
	/// </summary>
	public static CameraScrollingScript instance;

	public Camera mainCamera;

	[HideInInspector]
	public IFollowable[] objectToFollow = null;

	/// <summary>
	/// Parallel to objectToFollow: entry i is the transform of followable i, or null when that
	/// followable is null.
	/// </summary>
	Transform[] transformToFollow=  null;

	/// <summary>
	/// Hold the lists that were in force before the first forceFocus call; releasedForceFocus puts
	/// them back.
	/// </summary>
	IFollowable[] saved_objectToFollow = null;
	Transform[] saved_transformToFollow=  null;


	public float dampTime;

	/// <summary>
	/// SmoothDamp's running velocity, carried across frames through the ref parameter.
	/// </summary>
	Vector3 zeroVelocity = Vector3.zero;

	[HideInInspector]
	public Vector3 pointToFollow = Vector3.zero;

	Vector3 defaultMainCameraPosition;
	private bool isForcedFocus;
	private float minXValue;
	private float maxXValue;

	private float minYValue;
	private float maxYValue;

	public bool canScrollLeft = true;

	CameraZoomingHandler cameraZoomer;

	/// <summary>
	/// Pixel distances from screen center, as returned by CameraHUD.WorldToCenteredSreenPoint:
	/// tracking starts at the upper limit and stops at the lower one.
	/// </summary>
	public float DELTA_MAGNITUDE_LIMIT = 100.0f;
	public float DELTA_MAGNITUDE_LIMIT_MIN = 20.0f;

	/// <summary>
	/// True while the camera is closing in on the followed point; the gap between the two limits
	/// keeps it from starting and stopping on alternate frames.
	/// </summary>
	private bool m_Reaching;

	public bool m_Debug = false;
	private CameraHUD m_HUD;

	/// <summary>
	/// Bounds start at ±10000, with the low end shifted by twice the mean spawning-zone position.
	/// With nothing to follow, the midpoint (min+max)/2 then lands on that mean: zones at x 4 and 8
	/// give mean 6, a low bound of -9988, and (10000 - 9988) / 2 = 6.
	/// </summary>
	void initializeExtremas()
	{
		SpawningZoneHandler[] handlers = FindObjectsOfType<SpawningZoneHandler> ();
		float x = 0, y = 0;
		for (int i=0;i<handlers.Length;i++)
		{
			x+= handlers[i].transform.position.x;
			y+= handlers[i].transform.position.y;
		}
		x/=handlers.Length;
		y/=handlers.Length;
		minXValue = -10000 + 2 * x;
		maxXValue =  10000;

		minYValue = -10000 + 2 * y;
		maxYValue =  10000;

	}

	void Awake()
	{
		instance = this;
	}


	// Use this for initialization
	void Start () 
	{
		cameraZoomer = GetComponent<CameraZoomingHandler>();

		initializeExtremas ();

		defaultMainCameraPosition = mainCamera.transform.position;

		// Rebuilds the transform array from whatever objectToFollow held before Start, including a
		// list assigned directly to the field.
		setObjectsToFollow(objectToFollow);
	}
	
	// Update is called once per frame
	void LateUpdate () 
	{
		updatePointToFollow();

        Vector3 newPointToFollow = pointToFollow;

        Vector3 ViewportPoint = CameraHUD.WorldToCenteredSreenPoint(newPointToFollow);
        // World-space offset from the camera's center to the followed point; this, not the pixel
        // offset, is what moves the camera.
        Vector3 ViewportDeltaPos = newPointToFollow - mainCamera.ViewportToWorldPoint(Vector3.one / 2f);
        ViewportDeltaPos.z = 0;   // Forcing Z delta to zero, as really should be 2D   

        if (!m_Reaching && ViewportPoint.magnitude >= DELTA_MAGNITUDE_LIMIT)
        {
            m_Reaching = true;
        }

        // A forced focus moves the camera every frame regardless of distance.
        if (m_Reaching || isForcedFocus)
        {
            // Aiming SmoothDamp at the current position plus the offset is the same as aiming at
            // the followed point with z unchanged.
            mainCamera.transform.position = Vector3.SmoothDamp(mainCamera.transform.position, mainCamera.transform.position + ViewportDeltaPos, ref zeroVelocity, dampTime);
            if (ViewportPoint.magnitude <= DELTA_MAGNITUDE_LIMIT_MIN)
            {
                m_Reaching = false;
            }


        }

        // Debug HUD (ViewPoint movment)
        if (m_Debug)
        {
            // The HUD is created on first use under the object named tk2dGUICamera, with the two
            // limits as its circle radii. It is destroyed once m_Debug is turned off.
            if (m_HUD == null)
            {
                GameObject Go = (GameObject)Instantiate(Resources.Load("CameraHUD"), Vector3.zero, Quaternion.identity);
                Go.transform.SetParent(GameObject.Find("tk2dGUICamera").transform, false);
                m_HUD = Go.GetComponent<CameraHUD>();
                m_HUD.Initialize(DELTA_MAGNITUDE_LIMIT_MIN, DELTA_MAGNITUDE_LIMIT);
            }

            m_HUD.UpdateHUD(ViewportPoint, m_Reaching);
        }
        else if ( m_HUD != null )
        {
            Destroy(m_HUD.gameObject);
            m_HUD = null;
        }
	}

	public void setObjectsToFollow(IFollowable[] aObjectToFollow)
	{
		objectToFollow = aObjectToFollow;

		// A null or empty array clears the transforms.
		if (objectToFollow != null && objectToFollow.Length>0)
		{
			transformToFollow = new Transform[objectToFollow.Length];
			
			for (int i=0;i<objectToFollow.Length;i++)
			{
				if (objectToFollow[i]!=null)
				transformToFollow[i] = ((MonoBehaviour)objectToFollow[i]).gameObject.transform;
			}
		}
		else
		{
			transformToFollow = null;
		}
	}

	public void resetCamera()
	{
		mainCamera.transform.position = defaultMainCameraPosition;
	}
	
	void updatePointToFollow()
	{
		// Each min starts at the top bound and each max at the bottom bound, so any followed
		// position replaces them. If nothing is followable they stay crossed, and the midpoint
		// falls back to the mean spawn position set in initializeExtremas.
		float minX = maxXValue;
		float maxX = minXValue;

		float minY = maxYValue;
		float maxY = minYValue;

		if (transformToFollow!= null && transformToFollow.Length > 0)
		{

			for (int i = 0; i < transformToFollow.Length; i++) 
			{
				if (transformToFollow [i]!=null && objectToFollow[i].isFollowable())
				{
					if (transformToFollow [i].position.x > maxX) {
						maxX = transformToFollow [i].position.x;
					}
					if (transformToFollow [i].position.x < minX) {
						minX = transformToFollow [i].position.x;
					}

					if (transformToFollow [i].position.y > maxY) {
						maxY = transformToFollow [i].position.y;
					}
					if (transformToFollow [i].position.y < minY) {
						minY = transformToFollow [i].position.y;
					}
				}
			}
		}


		float newX = (maxX + minX) / 2;
		// Y passes through the zoom handler, which may hold it above the current zoom segment's
		// minY.
		float newY = cameraZoomer.getCurrentYLimit((minY + maxY) / 2);
		
		pointToFollow.Set(newX, newY, 0);
	}

	/// <summary>
	/// Largest weighted distance from the followed point to any followable object, or 0 when there
	/// is none; the zoom handler picks its segment from this.
	/// </summary>
	public float getMaxDistanceToPlayer()
	{
		float distance = 0;
		
		if (transformToFollow!= null && transformToFollow.Length > 0)
		{
			
			for (int i = 0; i < transformToFollow.Length; i++) 
			{
				if (transformToFollow [i]!=null && objectToFollow[i].isFollowable())
				{
					float newDistance = calculateDistance(pointToFollow, transformToFollow[i].position);
					
					if (newDistance > distance)
					{
						distance = newDistance;
					}
				}
			}
		}
		
		return distance;
	}

	float calculateDistance(Vector3 pointA, Vector3 pointB)
	{
		float distance = 0f;
		distance += Mathf.Pow((pointA.x - pointB.x), 2);
		
		// The y difference is scaled by 1920/1080 before squaring: points differing by (3, 2) give
		// sqrt(9 + 3.56²) ≈ 4.65.
		distance += Mathf.Pow(((pointA.y - pointB.y) * 1920f/1080f), 2);
		
		distance = Mathf.Sqrt(distance);
		return distance;
	}

	public void releasedForceFocus()
	{
		isForcedFocus = false;
		// When the saved list is null, the focused list stays in place.
		if (saved_objectToFollow!=null)
		{
			objectToFollow = saved_objectToFollow;
			transformToFollow = saved_transformToFollow;
		}
	}
	
	public void forceFocus(int numPlayer)
	{
		// Only the first of several forceFocus calls saves the lists, so a chain of focus changes
		// still restores the original ones.
		if (!isForcedFocus)
		{			
			isForcedFocus = true;
			saved_objectToFollow = objectToFollow;
			saved_transformToFollow = transformToFollow;

		}
		// numPlayer indexes the saved list, not the currently focused one.
		IFollowable newObjectToFollow = saved_objectToFollow[numPlayer];
		Transform newTransformToFollow = saved_transformToFollow[numPlayer];

		objectToFollow = new IFollowable[]{newObjectToFollow};
		transformToFollow = new Transform[]{newTransformToFollow};

	}

	public void forceFocus(Transform aTransform)
	{
		if (!isForcedFocus)
		{
			isForcedFocus = true;
			saved_objectToFollow = objectToFollow;
			saved_transformToFollow = transformToFollow;
			
		}		
		
		// The followable entry is the FollowablePoint on that transform, which always reports
		// itself followable.
		objectToFollow = new IFollowable[]{aTransform.GetComponent<FollowablePoint>()};
		transformToFollow = new Transform[]{aTransform};
		
	}

	public void appendFollowable(IFollowable newFollowable)
	{
		// While a forced focus is active, the saved list receives the new followable.
		IFollowable[] baseObjects = isForcedFocus ? saved_objectToFollow : objectToFollow;
		Transform[] baseTransforms = isForcedFocus ? saved_transformToFollow : transformToFollow;
		// When the base list is null or empty, nothing is added; a first followable has to come
		// through setObjectsToFollow.
		if (baseObjects != null && baseObjects.Length>0)
		{
			IFollowable[] newObjectToFollow = new IFollowable[baseObjects.Length+1];
			Transform[] newTransformToFollow = new Transform[baseObjects.Length+1];

			for (int i=0;i<baseObjects.Length;i++)
			{
				newObjectToFollow[i] = baseObjects[i];
				newTransformToFollow[i] = baseTransforms[i];

			}
			int last = baseObjects.Length;
			newObjectToFollow[last] = newFollowable;
			newTransformToFollow[last] = ((MonoBehaviour)newFollowable).gameObject.transform;

			if (isForcedFocus)
			{
				saved_objectToFollow = newObjectToFollow;
				saved_transformToFollow = newTransformToFollow;
			}
			else
			{
				objectToFollow = newObjectToFollow;
				transformToFollow = newTransformToFollow;
			}
		}
	}	

	public void removeFollowable(IFollowable newFollowable)
	{
		IFollowable[] followables = isForcedFocus ? saved_objectToFollow : objectToFollow;
		// Presence is checked in the list for the current mode, but the removal itself is deferred
		// to a coroutine.
		if (newFollowable != null && followables != null && System.Array.IndexOf(followables, newFollowable) != -1)
		{
			StartCoroutine(removeFollowableCoroutine(newFollowable));
		}
	}
	
	IEnumerator removeFollowableCoroutine(IFollowable newFollowable)
	{
		// Waits for the forced focus to be released, so the removal applies to the restored list
		// rather than the one-element focus list.
		while (isForcedFocus)
		{
			yield return new WaitForEndOfFrame();
		}


		if (objectToFollow != null && objectToFollow.Length>0 && System.Array.IndexOf(objectToFollow, newFollowable) != -1)
		{
			IFollowable[] newObjectToFollow = new IFollowable[objectToFollow.Length-1];
			Transform[] newTransformToFollow = new Transform[objectToFollow.Length-1];
			
			int j=0;
			for (int i=0;i<objectToFollow.Length;i++)
			{
				// Entries are matched by instance ID. Null entries are always kept, and both
				// arrays shift together so they stay parallel.
				if (objectToFollow[i] == null || ((MonoBehaviour)objectToFollow[i]).GetInstanceID() != ((MonoBehaviour)newFollowable).GetInstanceID()){
					newObjectToFollow[j] = objectToFollow[i];
					newTransformToFollow[j] = transformToFollow[i];
					j++;
				}
			}
			
			objectToFollow = newObjectToFollow;
			transformToFollow = newTransformToFollow;
		}
	}


}
