/*
 * Shows a pooled marker that follows a target on screen and flashes out. On activation it resets,
 * tweens a vertical offset from 0 to 8 over one second, and starts a coroutine. The coroutine
 * fades white to black over 0.2 s, holds black for 0.2 s, fades to clear over 0.1 s, then hands
 * itself back to the pool. Each frame, Update places it at the screen point of the target raised
 * by that offset.
 */
using UnityEngine;
using System.Collections;

public class TagFlashScript : MonoBehaviour, IPooledObject
{
    public Transform m_target;

    tk2dSprite sprite;
    float decalY;

    float timeFlash = 0.2f;
    float timeStay = 0.2f;
    float timeFade = 0.1f;

    void Awake()
    {
        sprite = GetComponent<tk2dSprite>();
    }

    // Update is called once per frame
    void Update()
    {
        // m_target is read every frame, so it must be assigned while the object is active.
        transform.position = UIManager.instance.GetDisplayPoint(m_target.position + Vector3.up*decalY);
    }

    public void OnPoolActivate()
    {
        // Reset here because a reused object still holds the offset and color from its last use.
        decalY = 0f;
        sprite.color = Color.white;

        LeanTween.value(gameObject, x =>
        {
            decalY = x;
        }, 0f, 8f, 1f).setEase(LeanTweenType.easeOutQuad);
        StartCoroutine(cr_animation());
    }

    public void OnPoolDeactivate()
    {
        sprite.color = Color.clear;
    }

    IEnumerator cr_animation()
    {
        float startTime = Time.time;
        while (Time.time - startTime < timeFlash)
        {
            // The fraction runs from 0 toward 1; for example, 0.1 s in gives 0.5, a mid grey.
            sprite.color = Color.Lerp(Color.white, Color.black, (Time.time - startTime) / timeFlash);
            yield return new WaitForEndOfFrame();
        }
        // The loop exits before the fraction reaches 1, so the end color is set explicitly.
        sprite.color = Color.black;

        yield return new WaitForSeconds(timeStay);

        startTime = Time.time;
        while (Time.time - startTime < timeFade)
        {
            sprite.color = Color.Lerp(Color.black, Color.clear, (Time.time - startTime) / timeFade);
            yield return new WaitForEndOfFrame();
        }
        sprite.color = Color.clear;

        PoolManager.instance.DestroyPooled(gameObject, 1f, null);
    }
}
