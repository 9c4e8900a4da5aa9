/*
 * Object pool keyed by Resources prefab path, with profiles read from XML that say how many copies
 * of each prefab to preload and under which child transform. Initialize builds the pools for one
 * profile. InstantiatePooled reuses an inactive copy that is not awaiting delayed release, and
 * adds a copy when all are busy. DestroyPooled deactivates a copy and reparents it to its default
 * parent. A PooledObject marker removes destroyed copies from the lists, and IPooledObject
 * components are told of activation and deactivation.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Holds the prefab path for Resources.Load, the number of copies to preload and an optional name
/// for the child under the pool that holds them.
/// </summary>
public class PoolDef{
	public string m_prefab;
	public int m_nbInstances;
	public string m_parentTransformName;
}

public class PooledObject : MonoBehaviour{
	void OnDestroy(){
		PoolManager.instance.RemovePooledObject(this.gameObject);
	}
}

public class PoolManager : MonoBehaviour {

	public static PoolManager instance{ get; private set;}
	
	private Dictionary<string, List<GameObject>> m_pooledObjects;
	private Dictionary<string, PoolDef> m_definitions;
	private Dictionary<string, PoolProfile> m_profiles;
	private List<GameObject> m_delayedForDestroy;
	private Dictionary<GameObject, Transform> m_DefaultParents;
	private WaitForEndOfFrame m_waitFrame = new WaitForEndOfFrame();

	public string m_DefaultProfile;

	private void Awake(){
		if (instance != null && instance != this) {
			Destroy(this.gameObject);
		} else {
			instance = this;

			// Profiles are loaded in Awake so they exist before Start calls Initialize.
			loadXml();
		}
	}

	void Start(){
		if(!string.IsNullOrEmpty(m_DefaultProfile)){
			Initialize(m_DefaultProfile);
		}
	}

	private void loadXml(){
		XMLParser lParser = new XMLParser(false);
		List<PoolProfile> lResult = lParser.XML_parseFile<PoolProfile>("pool", "m_");
		
		m_profiles = new Dictionary<string, PoolProfile>();
		
		foreach(PoolProfile lPool in lResult){
			// A duplicate profile name makes Dictionary.Add throw.
			m_profiles.Add(lPool.m_name, lPool);
		}
	}

	public void Initialize(string a_profile, System.Action a_action = null){
		// All bookkeeping is replaced with fresh collections, so afterwards only the given
		// profile's prefabs are known.
		m_pooledObjects = new Dictionary<string, List<GameObject>>();
		m_definitions = new Dictionary<string, PoolDef>();
		m_delayedForDestroy = new List<GameObject>();
		m_DefaultParents = new Dictionary<GameObject, Transform>();

		// An unknown profile name throws KeyNotFoundException.
		foreach(PoolDef lDef in m_profiles[a_profile].m_poolDefs){
			m_definitions.Add(lDef.m_prefab, lDef);

			List<GameObject> lList = new List<GameObject>();
			for(int i = 0; i < lDef.m_nbInstances; ++i){
				createPooledObject(lDef, lList);
			}
			
			m_pooledObjects.Add(lDef.m_prefab, lList);
		}
		
		if(a_action != null){
			a_action();
		}
	}

	private GameObject createPooledObject(PoolDef a_def, List<GameObject> a_list){
		GameObject lPoolObj = (GameObject)Instantiate (Resources.Load(a_def.m_prefab), Vector3.zero, Quaternion.identity);

		Transform lParent = this.transform;
		
		if(!string.IsNullOrEmpty(a_def.m_parentTransformName)){
			// A missing parent child is created once, and later copies find it through FindChild.
			lParent = this.transform.FindChild(a_def.m_parentTransformName);
			
			if(lParent == null){
				GameObject lObj = new GameObject(a_def.m_parentTransformName);
				lObj.transform.SetParent(this.transform);
				lParent = lObj.transform;
			}
		}
		
		lPoolObj.AddComponent<PooledObject>();
		lPoolObj.transform.SetParent(lParent, false);
		
		// The parent is remembered so DestroyPooled can return the copy there after it was
		// reparented.
		m_DefaultParents.Add(lPoolObj, lParent);
		
		// Copies start inactive, which InstantiatePooled treats as free.
		lPoolObj.SetActive(false);
		
		a_list.Add(lPoolObj);

		return lPoolObj;
	}
	
	public GameObject InstantiatePooled(string a_prefab, Vector3 a_position, Quaternion a_rotation, Transform a_parent = null){
		if(m_definitions.ContainsKey(a_prefab)){
			List<GameObject> lList = m_pooledObjects[a_prefab];
			
			foreach(GameObject lObj in lList){
				// A copy is free only when it is inactive in the hierarchy and not waiting in the
				// delayed-release list.
				if(!lObj.activeInHierarchy && m_delayedForDestroy.IndexOf(lObj) == -1){
					lObj.transform.rotation = a_rotation;
					lObj.transform.position = a_position;
					
					if(a_parent != null){
						// Reparenting keeps the world position that was just set.
						lObj.transform.SetParent(a_parent, true);
					}
					
					lObj.SetActive(true);
					
					IPooledObject l = (IPooledObject)lObj.GetComponent(typeof(IPooledObject));
					
					if(l != null){
						l.OnPoolActivate();
					}
					
					return lObj;
				}
			}
			
			// With no free copy, the pool grows by one and the call retries, which then finds the
			// new inactive copy.
			createPooledObject(m_definitions[a_prefab], m_pooledObjects[a_prefab]);
			return InstantiatePooled(a_prefab, a_position, a_rotation, a_parent);
		} else {
			throw new UnityException("The pooled object definition" + a_prefab + " hasn't been registered and could not be found");
		}
	}
	
	public void DestroyPooled(GameObject a_pooledObject, float a_delay, System.Action a_Action = null){
		// With a delay of zero or less the object is released at once.
		if(a_delay > 0){
			StartCoroutine(cr_destroyedPooledDelay(a_pooledObject, a_delay, a_Action));
		} else {
			DestroyPooled(a_pooledObject);
			
			if(a_Action != null){
				a_Action();
			}
		}
	}
	
	IEnumerator cr_destroyedPooledDelay(GameObject a_pooledObject, float a_delay, System.Action a_Action){
		// While listed here the object is not handed out again, even if it gets deactivated. The
		// timer checks Time.time at the end of each frame.
		m_delayedForDestroy.Add(a_pooledObject);
		
		float lStartTime = Time.time;
		while(Time.time - lStartTime < a_delay){
			yield return m_waitFrame;
		}
		
		// An immediate DestroyPooled during the wait removes the entry, so this delayed release
		// and its action are skipped.
		if(m_delayedForDestroy.IndexOf(a_pooledObject) != -1){
			DestroyPooled(a_pooledObject);
			
			if(a_Action != null){
				a_Action();
			}
		}
	}
	
	public bool DestroyPooled(GameObject a_pooledObject){
		if(m_delayedForDestroy.IndexOf(a_pooledObject) != -1){
			m_delayedForDestroy.Remove(a_pooledObject);
		}
		
		// Accepts the pooled object or any child of it, including inactive ones, and releases the
		// nearest object carrying PooledObject. Returns false for objects outside the pool.
		GameObject lPooledObject = GetPooledObjectFromChild(a_pooledObject);
		if(lPooledObject != null){
			lPooledObject.SetActive(false);
			if(m_DefaultParents.ContainsKey(lPooledObject)){
				lPooledObject.transform.parent = m_DefaultParents[lPooledObject];
			}
			
			IPooledObject l = (IPooledObject)lPooledObject.GetComponent(typeof(IPooledObject));
			
			if(l != null){
				l.OnPoolDeactivate();
			}
			
			return true;
		}
		
		return false;
	}
	
	public bool IsObjectPooled(GameObject a_object){
		// Unlike GetPooledObjectFromChild, this lookup skips inactive objects.
		return (a_object.GetComponentInParent<PooledObject>() != null);
	}
	
	public GameObject GetPooledObjectFromChild(GameObject a_object){
		PooledObject[] l = a_object.GetComponentsInParent<PooledObject>(true);

		if(l != null && l.Length > 0){
			return l[0].gameObject;
		}
		
		return null;
	}
	
	/// <summary>
	/// Called from PooledObject.OnDestroy when a copy is really destroyed, it removes the copy from
	/// every pool list and from the parent map.
	/// </summary>
	public void RemovePooledObject(GameObject a_Object){
		if(a_Object != null){
			foreach(string s in m_pooledObjects.Keys){
				m_pooledObjects[s].Remove(a_Object);
			}
			
			if(m_DefaultParents.ContainsKey(a_Object)){
				m_DefaultParents.Remove(a_Object);
			}
		}
	}
}
