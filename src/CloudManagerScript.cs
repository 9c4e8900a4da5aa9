/*
 * Fills the area given by this object's position and scale with clouds and scrolls them left
 * without end. A cloud that passes the left side is moved back to the right and given new settings
 * rather than destroyed. Each cloud's depth level sets its z offset, tint and speed.
 */
using UnityEngine;
using System.Collections.Generic;

public class CloudManagerScript : MonoBehaviour {

	public int density = 4;
	public int levels = 3;
	public float minSpeed = -0.1f;
	public float maxSpeed = -0.3f;
	public float depthStep = 0.05f;
	public float scaleFactor = 1;

	public Color startColor = Color.white; 
	public Color endColor;

	public Transform cloudPrefab;

	List<CloudMovementScript> m_clouds;
	int counter = 0; 

	void Awake() {
		m_clouds = new List<CloudMovementScript>(); 
		populate();
	}

	void populate () {
		for(int j = 0; j < density; j++) {
			for(int i = 0; i < levels; i++) {

				Vector3 pos = gameObject.transform.position;
				pos.x += Random.Range(0, gameObject.transform.localScale.x);
				pos.y += Random.Range(0, gameObject.transform.localScale.y);
				pos.z += i * depthStep; 

				Transform trans = (Transform) Instantiate(cloudPrefab, 
				                                          pos, 
				                                          Quaternion.identity);

				trans.SetParent(transform, true);
				trans.localScale *= scaleFactor; 
				CloudMovementScript cloud = trans.GetComponent<CloudMovementScript>();
				// Level 0 gets startColor and the fastest speed. With levels 3, level 0 scales the
				// random speed by 3, and level 2 gets endColor and scales it by 1.
				cloud.Initialize(Color.Lerp(startColor, endColor, (float)i/(float)(levels-1)), (levels - i) * Random.Range(minSpeed, maxSpeed));
				m_clouds.Add(cloud);
			}
		}
	}

	// Update is called once per frame
	void Update () {
		for(int i = m_clouds.Count - 1; i >= 0; i--) {
			CloudMovementScript cloud = m_clouds[i];
			// Abs keeps the motion leftward whatever sign minSpeed and maxSpeed carry.
			cloud.transform.localPosition += Vector3.left * Mathf.Abs(cloud.speed) * Time.deltaTime;

			if(cloud.transform.localPosition.x < 0) {
				int level = Random.Range(0, levels); 
				// Places the cloud 1 to 1.5 widths right of the origin, so it scrolls back in from
				// beyond the right edge.
				cloud.transform.position = transform.position + Vector3.right * (gameObject.transform.localScale.x * Random.Range(1, 1.5f))
					+ Vector3.up * Random.Range(0, gameObject.transform.localScale.y) + Vector3.forward * level * depthStep;

				cloud.Initialize(Color.Lerp(startColor, endColor, (float)level/(float)(levels-1)), (levels - level) * Random.Range(minSpeed, maxSpeed));
			}
		}
	}
}
