/*
 * Spawns a random prefab from the prefabs list as a child at random intervals between minSeconds
 * and maxSeconds. Each spawned element is given this generator's speed and limitX. With preload,
 * populate fills about 20 seconds' worth of elements at once so the lane does not start empty.
 */
using UnityEngine;
using System.Collections;

public class ScrollingElementGenerator : MonoBehaviour {

	public float speed;
	public string[] prefabs;
	public float limitX;
	public bool preload;

	public float minSeconds = 3, maxSeconds = 10;

	void Awake()
	{	
		StartCoroutine("cr_process");

		if (preload)
		{
			populate();
		}		
	}

	void populate()
	{
		// valueLeft is a time budget in seconds. With speed 2, draws of 6 and then 5 leave 14 and
		// 9, and those elements are shifted 28 and 18 units left. The last draw can push the
		// budget below zero, which puts that element to the right of the generator.
		float valueLeft = 20;
		while (valueLeft > 0)
		{
			float possibleSeconds = Random.Range(minSeconds,maxSeconds);
			valueLeft = valueLeft - possibleSeconds;

			ScrollableElement el = processGeneration();
			el.transform.Translate(valueLeft * speed * Vector3.left);
		}
	}

	IEnumerator cr_process()
	{
		while (true)
		{
			yield return new WaitForSeconds(Random.Range(minSeconds, maxSeconds));
			processGeneration();
		}
	}

	protected virtual ScrollableElement processGeneration()
	{
		// The integer Random.Range excludes its upper bound, so every index from 0 to Length-1 can
		// be chosen.
		ScrollableElement el = ((GameObject)Instantiate(Resources.Load(prefabs[Random.Range(0, prefabs.Length)]),
                                            transform.position, Quaternion.identity)).GetComponent<ScrollableElement>();
		el.limitX = limitX;
		el.scrolling_speed = speed;
		el.transform.parent = transform;

		return el;
	}
}
