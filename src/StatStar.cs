/*
 * Leaves a copy of its sprite at its starting position. It can then glide smoothly to a target
 * position on request.
 */
using UnityEngine;
using System.Collections;

public class StatStar : MonoBehaviour {

    /// <summary>
    /// This field keeps SmoothDamp's current velocity between frames and calls, so movement eases
    /// instead of restarting each frame.
    /// </summary>
    private Vector3 zeroVelocity = Vector3.zero;

    // Use this for initialization
    void Start()
    {
        // The copy takes the same collection, sprite, position and parent, so it stays where this
        // object began.
        GameObject s_aux = new GameObject();
        tk2dSprite s_sprite = s_aux.AddComponent<tk2dSprite>();
        s_sprite.SetSprite(GetComponent<tk2dSprite>().Collection, GetComponent<tk2dSprite>().spriteId);
        s_aux.transform.position = this.transform.position;
        s_aux.transform.parent = this.transform.parent;
    }

    public void translateTo(Vector3 position)
    {
        StartCoroutine(cr_translate(position));
    }

    private IEnumerator cr_translate(Vector3 finalPosition)
    {
        // Movement ends within 0.05 units of the target without snapping onto it, and SmoothDamp
        // uses a 0.2 second smoothing time.
        while (Vector3.Distance(finalPosition, this.transform.position) > 0.05f)
        {
            this.transform.position = Vector3.SmoothDamp(this.transform.position, finalPosition, ref zeroVelocity, 0.2f);

            
            yield return new WaitForEndOfFrame();
        }
    }

}
