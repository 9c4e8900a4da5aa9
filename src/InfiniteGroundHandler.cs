/*
 * Scrolls a row of ground pieces left without end. Start lays numSprites copies of a resource
 * prefab side by side, going left from this object, and Update moves them all by scrolling_speed
 * per second. Any piece that passes limitX is moved just right of the rightmost piece, and a
 * ScrollableGroundPiece on it is told of the shift.
 */
using UnityEngine;

public class InfiniteGroundHandler : MonoBehaviour {

	public string prefabName;
	public int numSprites = 6;
	public float scrolling_speed = 20;
	public float spriteWidth;
	public Transform[] children;
	private float limitX;
	public bool m_MovableChildren;

	// Use this for initialization
	void Start () {

		children = new Transform[numSprites];
		for (int i = 0; i<numSprites; i++) {
			GameObject prefabInstance = (GameObject)GameObject.Instantiate(Resources.Load(prefabName), transform.position + Vector3.left*(spriteWidth-.001f)*i, Quaternion.identity);
			children[i] = prefabInstance.transform;
			children[i].parent = transform;
		}

		 // Marks one width past the leftmost piece: with the object at x = 0, six pieces of width
		 // 2 sit from 0 down to about -10, so limitX = -12.
		 limitX = transform.position.x - numSprites*spriteWidth;
	}
	
	// Update is called once per frame
	void Update () {
		for (int i = 0; i<numSprites; i++) {
			children[i].Translate(Vector3.left*scrolling_speed* Time.deltaTime);
		}

		for (int i = 0; i<numSprites; i++) {
			if(children[i].position.x <= limitX){
				// The wrapped piece is spaced spriteWidth - 0.05 from the rightmost, tighter than
				// the spriteWidth - 0.001 used in Start.
				children[i].position = findMostRightSprite() + Vector3.right*(spriteWidth - .05f);
				if(children[i].GetComponent<ScrollableGroundPiece>() != null){
					children[i].GetComponent<ScrollableGroundPiece>().processScrollShift();
				}
			}

		}
	}

	private Vector3 findMostRightSprite(){
		Vector3 returnedSprite = Vector3.zero;
		// Despite its name this holds the largest x so far; starting at float.MinValue lets the
		// first child win, and Vector3.zero is returned only with no children.
		float minX = float.MinValue;

		for (int i = 0; i<children.Length; i++) {
			if(children[i].position.x > minX){
				minX = children[i].position.x;
				returnedSprite = children[i].position;
			}
		}

		return returnedSprite;
	}
}
