using UnityEngine;

public class SkinHandler : MonoBehaviour {
	public string GetGenericSpriteCollectionName() {
		throw new System.NotImplementedException();
	}
}
