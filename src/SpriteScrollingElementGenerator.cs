/*
 * Extends the base generator by giving each new element a random sprite name from the configured
 * list.
 */
using UnityEngine;

public class SpriteScrollingElementGenerator : ScrollingElementGenerator
{
    public string[] sprites;

    protected override ScrollableElement processGeneration()
    {
        ScrollableElement s_element = base.processGeneration();
        // The integer Random.Range excludes its upper bound, so any index from 0 to Length minus 1
        // can be chosen.
        s_element.GetComponent<tk2dSprite>().SetSprite(sprites[Random.Range(0, sprites.Length)]);
        return s_element;
    }
}
