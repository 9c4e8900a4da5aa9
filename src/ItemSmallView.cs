/*
 * Shows up to two small icons for a countable item: one icon at a count of 1, two at 2 or more, so
 * a count of 5 still shows two. Icons that should not show, and both icons when no item is set,
 * are hidden by a clear colour. Awake finds the "Item1" and "Item2" child sprites before the first
 * Show.
 */
using UnityEngine;

public class ItemSmallView : MonoBehaviour 
{
	public CountableItemObject itemObject;
    private tk2dSprite m_smallItemSprite1;
    private tk2dSprite m_smallItemSprite2;

    /// <summary>
    /// Black while shown and clear while hidden; Hide keeps the sprite names but makes even drawn
    /// icons invisible.
    /// </summary>
    private Color effectiveColor;

    public void updateView() {
        if(itemObject) {
            if(itemObject.actualCount > 0) {
                m_smallItemSprite1.color = effectiveColor;
                m_smallItemSprite1.SetSprite(itemObject.itemImageSmallName);

                if(itemObject.actualCount > 1) {
                    m_smallItemSprite2.color = effectiveColor;
                    m_smallItemSprite2.SetSprite(itemObject.itemImageSmallName);
                } else {
                    // The second sprite keeps its old image and is only hidden by colour.
                    m_smallItemSprite2.color = Color.clear;
                }
            } else {
                m_smallItemSprite1.color = Color.clear;
                m_smallItemSprite2.color = Color.clear;
            }
        } else {
            m_smallItemSprite1.color = Color.clear;
            m_smallItemSprite2.color = Color.clear;
        }
    }

	void Awake() 
	{
        m_smallItemSprite1 = this.transform.FindChild("Item1").GetComponent<tk2dSprite>();
        m_smallItemSprite2 = this.transform.FindChild("Item2").GetComponent<tk2dSprite>();

        Show();
	}

    public void Show()
    {
        effectiveColor = Color.black;
        updateView();
    }

    public void Hide()
    {
        effectiveColor = Color.clear;
        updateView();
    }
}
