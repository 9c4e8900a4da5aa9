/*
 * Base for a held item, holding its sprite names, owner and optional large and small views;
 * UpdateView redraws whichever views are assigned.
 */
using UnityEngine;

public class ItemObject : MonoBehaviour
{
    public ItemView itemView;
    public ItemSmallView itemSmallView;
    public string itemImageName;
    public string itemImageSmallName;
    public PlayerControlScript playerScript;
	public string collectiblePrefab;

    public void UpdateView() {
        if(itemView) itemView.updateView();
        if(itemSmallView) itemSmallView.updateView();
    }
}
