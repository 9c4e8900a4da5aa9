/*
 * Pooled floating text: Play tints and sets every child text mesh, tweens the object upward while
 * fading it out, and hands it back to PoolManager when the move ends. OnPoolActivate resets scale
 * and position for reuse.
 */
using UnityEngine;

public class AnimatedTextScript : MonoBehaviour, IPooledObject
{
    protected Animation anim;
    protected tk2dTextMesh[] textMeshes;
    protected tk2dAnimationAdapter animAdapter;

    public void setText (string aString)
    {
        // The text meshes are looked up once, on first use, by whichever of these setters runs
        // first.
        if (textMeshes == null)
        {
            textMeshes = GetComponentsInChildren<tk2dTextMesh>();
        }
        for (int i = 0; i < textMeshes.Length; i++)
        {
            textMeshes[i].text = aString;
            textMeshes[i].Commit();
        }
    }

    public virtual void setColor (Color col)
    {
        if (textMeshes == null)
        {
            textMeshes = GetComponentsInChildren<tk2dTextMesh>();
        }
        for (int i = 0; i < textMeshes.Length; i++)
        {
            textMeshes[i].color = col;
        }
    }

    public virtual void setAlpha (float alpha)
    {
        if (textMeshes == null)
        {
            textMeshes = GetComponentsInChildren<tk2dTextMesh>();
        }
        for (int i = 0; i < textMeshes.Length; i++)
        {
            Color tmpCol = textMeshes[i].color;
            tmpCol.a = alpha;
            textMeshes[i].color = tmpCol;
        }
    }

    public virtual void Play(string aString, Color a_Color)
    {
        setColor(a_Color);
        setText(aString);

        // Sets the whole local position to (0, x, 0), rising from 32 to 60 over 1.1 seconds;
        // completing the move returns the object to the pool.
        LeanTween.value(gameObject, (float x) => { this.transform.localPosition = Vector3.up * x; }, 32.0f, 60.0f, 1.1f).setOnComplete(()=>
        {
            PoolManager.instance.DestroyPooled(this.gameObject);
        });
        // The fade from alpha 1 to 0 starts after 0.75 seconds and lasts 0.25 seconds, so the text
        // is invisible by 1.0 seconds, before the move finishes.
        LeanTween.value(gameObject, setAlpha, 1, 0.0f, 0.25f).setDelay(0.75f);
    }

	public virtual void OnPoolActivate ()
    {
		transform.localScale = Vector3.one;
        transform.localPosition = Vector3.zero;
	}
	public virtual void OnPoolDeactivate ()
    {
        transform.localScale = Vector3.one;
    }
}
