// Stand-in for LeanTween (tweening library): a small working replacement. Tweens run over the
// loop's time, driven by a hidden runner MonoBehaviour (created on first use, kept across scenes),
// ease with the real formulas, loop, and call onComplete at the end.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds only six LeanTweenType values. The real LeanTween enum also has easeInQuad, easeInOutQuad,
/// easeOutBack and many more, so code that names any of those will not compile against this one.
/// </summary>
public enum LeanTweenType { linear, easeOutQuad, easeInQuart, easeOutQuart, once, pingPong }

/// <summary>
/// Offers only six of the real LTDescr's chained setters. Others that LeanTween provides, such as
/// setOnUpdate, setRepeat and setLoopCount, are absent here.
/// </summary>
public class LTDescr
{
    internal GameObject owner;
    internal bool hasOwner;
    internal float time, delay, passed;
    internal LeanTweenType ease = LeanTweenType.linear;
    internal LeanTweenType loopType = LeanTweenType.once;
    internal int loopCount;           // < 0: for ever
    internal bool ignoreTimeScale, started, done;
    internal int direction = 1;
    internal Action onComplete;
    internal Action start;            // captures the "from" values when the tween starts
    internal Action<float> apply;     // applies the eased ratio 0..1

    public LTDescr setDelay(float delay) { this.delay = delay; return this; }
    public LTDescr setEase(LeanTweenType easeType) { ease = easeType; return this; }
    public LTDescr setIgnoreTimeScale(bool useUnScaledTime) { ignoreTimeScale = useUnScaledTime; return this; }
    public LTDescr setLoopPingPong() { loopType = LeanTweenType.pingPong; loopCount = -1; return this; }
    public LTDescr setLoopType(LeanTweenType loopType) { this.loopType = loopType; return this; }
    public LTDescr setOnComplete(Action onComplete) { this.onComplete = onComplete; return this; }

    internal static float Ease(LeanTweenType type, float t)
    {
        switch (type)
        {
            case LeanTweenType.easeOutQuad: return -t * (t - 2f);
            case LeanTweenType.easeInQuart: return t * t * t * t;
            case LeanTweenType.easeOutQuart: { float u = 1f - t; return 1f - u * u * u * u; }
            default: return t;
        }
    }

    // Advances by dt; returns false when the tween is over.
    internal bool Step(float dt)
    {
        if (hasOwner && owner == null) return false;   // the GameObject was destroyed
        if (delay > 0f)
        {
            delay -= dt;
            if (delay > 0f) return true;
            dt = -delay;
            delay = 0f;
        }
        if (!started) { started = true; if (start != null) start(); }
        passed += dt;
        bool finished = time <= 0f || passed >= time;
        float ratio = time <= 0f ? 1f : Mathf.Clamp01(passed / time);
        if (direction < 0) ratio = 1f - ratio;
        if (apply != null) apply(Ease(ease, ratio));
        if (!finished) return true;
        // As in LeanTween: any loop type other than once repeats (loopCount 0 or < 0: for ever).
        if (loopType == LeanTweenType.once || loopCount == 1)
        {
            if (onComplete != null) onComplete();
            return false;
        }
        if (loopCount > 1) loopCount--;
        if (loopType == LeanTweenType.pingPong) direction = -direction;
        passed = time > 0f ? passed - time : 0f;
        return true;
    }
}

public static class LeanTween
{
    static readonly List<LTDescr> tweens = new List<LTDescr>();
    static LeanTweenRunner runner;

    static LTDescr Add(GameObject gameObject, float time, Action start, Action<float> apply)
    {
        if (runner == null)
        {
            // A missing runner means the world was reset (or the runner destroyed): old tweens go with it.
            tweens.Clear();
            GameObject go = new GameObject("~LeanTween");
            UnityEngine.Object.DontDestroyOnLoad(go);
            runner = go.AddComponent<LeanTweenRunner>();
        }
        LTDescr d = new LTDescr { owner = gameObject, hasOwner = gameObject != null, time = time, start = start, apply = apply };
        tweens.Add(d);
        return d;
    }

    public static LTDescr value(GameObject gameObject, Action<float> callOnUpdate, float from, float to, float time)
    {
        return Add(gameObject, time, null, r => callOnUpdate(from + (to - from) * r));
    }

    public static LTDescr value(GameObject gameObject, Action<Color> callOnUpdate, Color from, Color to, float time)
    {
        return Add(gameObject, time, null, r => callOnUpdate(new Color(from.r + (to.r - from.r) * r, from.g + (to.g - from.g) * r, from.b + (to.b - from.b) * r, from.a + (to.a - from.a) * r)));
    }

    public static LTDescr value(GameObject gameObject, Action<Vector3> callOnUpdate, Vector3 from, Vector3 to, float time)
    {
        return Add(gameObject, time, null, r => callOnUpdate(from + (to - from) * r));
    }

    public static LTDescr move(GameObject gameObject, Vector3 to, float time)
    {
        Vector3 from = Vector3.zero;
        return Add(gameObject, time, () => from = gameObject.transform.position, r => gameObject.transform.position = from + (to - from) * r);
    }

    public static LTDescr moveX(GameObject gameObject, float to, float time)
    {
        float from = 0f;
        return Add(gameObject, time, () => from = gameObject.transform.position.x, r =>
        {
            Vector3 p = gameObject.transform.position; p.x = from + (to - from) * r; gameObject.transform.position = p;
        });
    }

    public static LTDescr moveLocalX(GameObject gameObject, float to, float time)
    {
        float from = 0f;
        return Add(gameObject, time, () => from = gameObject.transform.localPosition.x, r =>
        {
            Vector3 p = gameObject.transform.localPosition; p.x = from + (to - from) * r; gameObject.transform.localPosition = p;
        });
    }

    /// <summary>Turns eulerAngles to the target by the shortest way round on each axis.</summary>
    public static LTDescr rotate(GameObject gameObject, Vector3 to, float time)
    {
        Vector3 from = Vector3.zero, target = to;
        return Add(gameObject, time, () =>
        {
            from = gameObject.transform.eulerAngles;
            target = new Vector3(ClosestRot(from.x, to.x), ClosestRot(from.y, to.y), ClosestRot(from.z, to.z));
        }, r => gameObject.transform.eulerAngles = from + (target - from) * r);
    }

    public static LTDescr scale(GameObject gameObject, Vector3 to, float time)
    {
        Vector3 from = Vector3.one;
        return Add(gameObject, time, () => from = gameObject.transform.localScale, r => gameObject.transform.localScale = from + (to - from) * r);
    }

    public static LTDescr delayedCall(float delayTime, Action callback)
    {
        LTDescr d = Add(null, 0f, null, null);
        d.delay = delayTime;
        d.onComplete = callback;
        return d;
    }

    public static void cancel(GameObject gameObject)
    {
        foreach (LTDescr d in tweens) if (d.hasOwner && d.owner == gameObject) d.done = true;
        tweens.RemoveAll(d => d.done);
    }

    static float ClosestRot(float from, float to)
    {
        float diff = ((to - from + 180f) % 360f + 360f) % 360f - 180f;
        return from + diff;
    }

    internal static void Update()
    {
        float unscaled = Time.unscaledDeltaTime;
        // Tweens added by callbacks this frame start on the next one.
        foreach (LTDescr d in tweens.ToArray())
        {
            if (d.done) continue;
            bool alive;
            try { alive = d.Step(d.ignoreTimeScale ? unscaled : Time.deltaTime); }
            catch (Exception e) { Debug.LogError(e); alive = false; }
            if (!alive) d.done = true;
        }
        tweens.RemoveAll(d => d.done);
    }
}

// The hidden runner: updates every tween once per frame.
internal sealed class LeanTweenRunner : MonoBehaviour
{
    void Update() { LeanTween.Update(); }
}
