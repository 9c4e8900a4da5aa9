/*
 * A collectible that holds a skill name and popup prefab; its pickup always returns false, so a
 * touch is never counted as processed.
 */
using UnityEngine;

public class SkillItemScript : CollectableItemScript
{
    public string skillName;
    public Transform popupPrefab;
	
	public override bool pickup(Collider2D collision)
	{
        bool processed = false;
        return processed;
	}
}
