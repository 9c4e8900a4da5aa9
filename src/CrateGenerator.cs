/*
 * Spawns pooled crates at random CrateAnchor points found in the scene. It keeps a running count:
 * Start fills it toward a midpoint, Update tops it up at random, and removeCrate lowers it. Each
 * anchor remembers its crate, and GetRandomCrate uses that to pick a live one.
 */
using UnityEngine;

public class CrateGenerator : MonoBehaviour
{
	public static CrateGenerator instance;

	private CrateAnchor[] m_anchors;

	public Transform apparitionPrefab;

	public Transform cratePrefab;

	private tk2dSpriteAnimator sprite;

	public int cratesCount;

	public int maxCratesCount = 5;

	public int minCratesCount = 2;

	public bool preventCrateGeneration;

	private void generateCrate()
	{
		// Nothing spawns when there are no anchors, when the count is above maxCratesCount, when
		// the crates flag is off, or while preventCrateGeneration is set.
		if (m_anchors == null || m_anchors.Length <= 0 || cratesCount > maxCratesCount || !PermanentGameProperties.instance.CheckFlag(ConstantDefs.FLAG_HASCRATES) || preventCrateGeneration)
		{
			return;
		}
		CrateAnchor crateAnchor = null;
		int num = 0;
		// Draws random anchors up to 20 times and stops at the first one that reports ready.
		do
		{
			crateAnchor = m_anchors[Random.Range(0, m_anchors.Length)];
			if (crateAnchor.IsReady())
			{
				break;
			}
			num++;
		}
		while (num < 20);
		if (!(crateAnchor == null))
		{
			Vector3 position = crateAnchor.transform.position;
			position.z = -2.1f;
			GameObject apparition = PoolManager.instance.InstantiatePooled("Apparition", position, Quaternion.identity, null);
			apparition.GetComponent<tk2dSpriteAnimator>().PlayFromFrame(0);
			position.z = -2f;
			crateAnchor.m_crate = PoolManager.instance.InstantiatePooled("Crate", position, Quaternion.identity, null).GetComponent<ShootableCrateScript>();
			cratesCount++;
		}
	}

	private void Awake()
	{
		instance = this;
	}

	private void Start()
	{
		m_anchors = Object.FindObjectsOfType<CrateAnchor>();
		// This is an integer midpoint. With the defaults, (5 + 2) / 2 = 3, so starting from a
		// count of 0 up to three crates are attempted.
		for (int num = cratesCount; num < (maxCratesCount + minCratesCount) / 2; num++)
		{
			generateCrate();
		}
	}

	public void removeCrate()
	{
		cratesCount--;
	}

	private void Update()
	{
		// Random.Range on ints yields 0..999. Below minCratesCount, 9 values in 1000 pass (0.9% a
		// frame); otherwise only 999 passes (0.1%).
		if (Random.Range(0, 1000) > ((cratesCount < minCratesCount) ? 990 : 998))
		{
			generateCrate();
		}
	}

	public Transform GetRandomCrate()
	{
		System.Collections.Generic.List<Transform> list = new System.Collections.Generic.List<Transform>();
		if (m_anchors != null)
		{
			foreach (CrateAnchor crateAnchor in m_anchors)
			{
				// Only crates whose objects are active are counted, so crates returned to the pool
				// are skipped. Returns null when none qualify.
				if (crateAnchor.m_crate != null && crateAnchor.m_crate.gameObject.activeInHierarchy)
				{
					list.Add(crateAnchor.m_crate.transform);
				}
			}
		}
		if (list.Count > 0)
		{
			return list[Random.Range(0, list.Count)];
		}
		return null;
	}
}
