/*
 * Spawns moving ray sprites as children of this object. startGenerator lays down a full initial
 * batch and then runs a per-frame coroutine that adds a smaller random batch every few frames.
 * stopGenerator ends the coroutine and destroys every child that has a SuperRayMovement. Each ray
 * is launched with the shared start colour and a random speed and scale.
 */
using UnityEngine;
using System.Collections;

public class SuperRayGenerator : MonoBehaviour
{
	public Color startColor;
	public Transform superRayPrefab;
	public float minSpeed = -3;
	public float maxSpeed = -10;
	public float minScale = 1;
	public float maxScale = 4;
	public int density = 10; 
	
	private int counter = 0;
	
	void populate (bool initial)
	{
		// The initial batch is exactly density; later batches use Unity's integer Range, whose
		// upper bound is excluded, so density 10 gives 5 to 9 rays.
		int amount = initial? density : UnityEngine.Random.Range(density/2,density);		
		for (int i = 0; i < amount; i++) {
			//crear nuevo rayo en random pos.
			generateRay(initial);			
		}
	}
	
	void generateRay (bool initial)
	{
		Vector3 position = Vector3.zero;
		// The x range is divided by the parent's x scale. Initial rays start across 0–1, and later
		// ones start at 0.9–1.4, beyond that span, so they enter from one side.
		position.x += Random.Range(initial?0:0.9f, initial?1:1.4f)/transform.parent.localScale.x;
		position.y += Random.Range(0f, 1f);
		
		Transform ray = (Transform)Instantiate(superRayPrefab, position, Quaternion.identity);
		Vector3 originalScale = ray.lossyScale;
		// The world scale is read before parenting, so the next step can restore it after the
		// parent's scale applies.
		ray.parent = transform;
		ray.localPosition = position;
		// Dividing by this object's world scale keeps the prefab's world size: a prefab scale of 2
		// under a parent scale of 0.5 gets local scale 4.
		ray.localScale = new Vector3(originalScale.x/transform.lossyScale.x, originalScale.y/transform.lossyScale.y, originalScale.z/transform.lossyScale.z);
		ray.localEulerAngles = Vector3.zero;
		SuperRayMovement script = ray.GetComponent<SuperRayMovement>();
		script.launch(startColor, UnityEngine.Random.Range(minSpeed, maxSpeed), UnityEngine.Random.Range(minScale, maxScale));
	}
	
	void resetCounter ()
	{
		// Sets the frame interval between batches; density 10 gives a batch every 4 frames.
		counter = 40/density;
	}


	public void startGenerator ()
	{
		populate(true);
		resetCounter();		
		// Started by name so stopGenerator can stop it by the same name.
		StartCoroutine("launchGenerator");
	}	
	
	public void stopGenerator ()
	{
		StopCoroutine("launchGenerator");
		SuperRayMovement[] rays = GetComponentsInChildren<SuperRayMovement>();
		for (int i = 0; i < rays.Length; i++) {
			Destroy(rays[i].gameObject);			
		}
	}
	
	IEnumerator launchGenerator ()
	{
		while (true) {
			// The counter is decremented once per frame and refills when it reaches zero.
			if (--counter == 0) {
				resetCounter();
				populate(false);
			}
			yield return new WaitForEndOfFrame();			
		}
	}	
}
