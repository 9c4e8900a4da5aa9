/*
 * Treats the object's position as the lower-left corner and its local scale as the width and
 * height of a rectangular play area. It picks random points inside that area that stay clear of
 * crates and level geometry.
 */
using UnityEngine;

public class GameZoneManager : MonoBehaviour
{
    public float xMinLimit;
    public float xMaxLimit;

    public float yMinLimit;
    public float yMaxLimit;
    
    void Awake(){
        // Example: position (10,5) and scale (20,8) give x 10..30 and y 5..13, with centre (20,9).
        xMinLimit = this.gameObject.transform.position.x;
        xMaxLimit = xMinLimit + this.gameObject.transform.localScale.x;

        yMinLimit = this.gameObject.transform.position.y;
        yMaxLimit = yMinLimit + this.gameObject.transform.localScale.y;   
    }

    public Vector3 GetCenterPoint(){
        return new Vector3((xMaxLimit + xMinLimit) / 2.0f, (yMaxLimit + yMinLimit) / 2.0f, 0.0f);
    }
    
    public bool isWithinLimit(Vector3 point){
        return point.x <= xMaxLimit && point.x >= xMinLimit  && point.y <= yMaxLimit && point.y >= yMinLimit;
    }
    
    public Vector3 generateRandomPoint(){
        return generateRandomPoint(0.0f);
    }
    
    public Vector3 generateRandomPoint(float givenZ){
        Vector3 randomPoint = Vector3.zero;
        float coordX;
        float coordY;
        
        do {
       
            // Only the inner 10%–90% of each axis is sampled, and sampling repeats until a point
            // clears every obstacle.
            coordX = this.gameObject.transform.position.x + this.gameObject.transform.localScale.x * Random.Range(0.1f, 0.9f); 
            coordY = this.gameObject.transform.position.y + this.gameObject.transform.localScale.y * Random.Range(0.1f, 0.9f); 

        } while(isOnTopOfTilemap(coordX, coordY));
        
        randomPoint = new Vector3(coordX, coordY, givenZ);
        
        return randomPoint;
    }

    public Vector3 generateRandomPointFarFromOther(Vector3 a_point, float a_distance)
    {
        // Takes at most 100 samples; if none lies at least a_distance away, a_point itself is
        // returned.
        int infiniteLoopProtection = 100;
        Vector3 randomPoint = Vector3.zero;

        do
        {
            randomPoint = generateRandomPoint(a_point.z);

            if (Vector3.Distance(a_point, randomPoint) >= a_distance)
                break;

        } while (--infiniteLoopProtection > 0);

        return infiniteLoopProtection == 0 && Vector3.Distance(a_point, randomPoint) < a_distance ? a_point : randomPoint;
    }

	private bool isOnTopOfTilemap(float coordX, float coordY){
		Vector2 point = coordX * Vector2.right + coordY * Vector2.up;
		// Any Crate, Tilemap or Breakable collider within 3 units of the point rejects it.
		Collider2D[] isInAWall = Physics2D.OverlapCircleAll(point, 3.0f);
        if (isInAWall != null)
        {
            foreach (Collider2D collider in isInAWall)
            {
                string tag = collider.gameObject.tag;
                if (tag == "Crate" || tag == "Tilemap" || tag == "Breakable")
                    return true;
            }
        }

		return false;
	}
}
