using UnityEngine;

/// <summary>
/// Dresses the five body parts in one skin: each part takes the sprite collection
/// "&lt;prefix&gt;_&lt;Part&gt;&lt;Skin&gt;_Sprites" and the animation library "..._Anims" from Resources. A skin
/// the character does not have falls back to the first one.
/// </summary>
public class SkinHandler : MonoBehaviour {
	public string[] m_Skins = { "Default", "Nude" };

	private static readonly string[] PARTS = { "Torso", "Head", "Legs", "Shotgun", "Jetpack" };
	private static readonly string[] PART_PATHS = { "Sprite", "Sprite/Head/Sprite", "Sprite/Legs/Sprite", "Sprite/Shotgun/Sprite", "Sprite/Jetpack/Sprite" };

	private string m_prefix;
	private string m_skin;

	public void SetSkin(string a_prefix, int a_skin) {
		m_prefix = a_prefix;
		m_skin = m_Skins[Mathf.Clamp(a_skin, 0, m_Skins.Length - 1)];
		if (Resources.Load(GetCollectionName(PARTS[0], "Sprites")) == null) {
			m_skin = m_Skins[0];
		}
		for (int i = 0; i < PARTS.Length; i++) {
			Transform part = transform.FindChild(PART_PATHS[i]);
			tk2dSprite sprite = part.GetComponent<tk2dSprite>();
			sprite.SetSprite(((GameObject)Resources.Load(GetCollectionName(PARTS[i], "Sprites"))).GetComponent<tk2dSpriteCollectionData>(), sprite.spriteId);
			part.GetComponent<tk2dSpriteAnimator>().Library = ((GameObject)Resources.Load(GetCollectionName(PARTS[i], "Anims"))).GetComponent<tk2dSpriteAnimation>();
		}
	}

	/// <summary>
	/// The collection name with "xxx" in place of the part, for PlayerTrailScript.SetCollections.
	/// </summary>
	public string GetGenericSpriteCollectionName() {
		return GetCollectionName("xxx", "Sprites");
	}

	private string GetCollectionName(string a_part, string a_kind) {
		return m_prefix + "_" + a_part + m_skin + "_" + a_kind;
	}
}
