using UnityEngine;

/// <summary>
/// Moves the object left at scrolling_speed units per second and destroys it once its x reaches
/// limitX. limitX is hidden from the inspector and stays at 0 unless code sets it.
/// </summary>
public class ScrollableElement : MonoBehaviour {

    public float scrolling_speed=20f;
    [HideInInspector]
    public float limitX;

	void Update()
    {
        transform.Translate(Vector3.left*scrolling_speed*Time.deltaTime);
        if(transform.position.x<=limitX)
        {
            Destroy(gameObject);
        }
	}
}
