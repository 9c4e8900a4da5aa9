/*
 * Shows the item's large sprite and, for countable items, its count as text. With no item assigned
 * both are deactivated. Awake caches the child sprite and text mesh and hides them until the first
 * updateView.
 */
using UnityEngine;

public class ItemView : MonoBehaviour 
{
	public ItemObject itemObject;
    private tk2dTextMesh textMesh;
    private tk2dSprite itemSprite;

    public void updateView()
    {
        if(itemObject) {
            itemSprite.SetSprite(itemObject.itemImageName);
            itemSprite.gameObject.SetActive(true);

            // IsSubclassOf is strict, so an object whose type is exactly CountableItemObject,
            // rather than a subclass of it, gets no count text.
            if(itemObject.GetType().IsSubclassOf(typeof(CountableItemObject))) {
                textMesh.gameObject.SetActive(true);

                textMesh.text = "" + ((CountableItemObject)itemObject).actualCount;
                // Commit makes the tk2d text mesh rebuild with the new text.
                textMesh.Commit();
            }
            else {
                textMesh.gameObject.SetActive(false);
            }
        }
        else
        {
            textMesh.gameObject.SetActive(false);
            itemSprite.gameObject.SetActive(false);
        }
    }

	void Awake () 
	{
        textMesh = GetComponentInChildren<tk2dTextMesh>();
        itemSprite = GetComponentInChildren<tk2dSprite>();
        textMesh.gameObject.SetActive(false);
        itemSprite.gameObject.SetActive(false);
	}
}
