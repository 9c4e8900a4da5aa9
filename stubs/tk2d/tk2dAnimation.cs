// Stand-in for 2D Toolkit (tk2d) sprite animation: a library of clips and an animator that plays
// a clip by name over the loop's time, raises frame events and ends clips that do not loop.
using System;
using UnityEngine;

[Serializable]
public class tk2dSpriteAnimationFrame
{
    public tk2dSpriteCollectionData spriteCollection;
    public int spriteId = -1;
    public bool triggerEvent;
    public string eventInfo = "";
    public int eventInt;
    public float eventFloat;
}

[Serializable]
public class tk2dSpriteAnimationClip
{
    public enum WrapMode { Loop, LoopSection, Once, PingPong, RandomFrame, RandomLoop, Single }

    public string name = "";
    public tk2dSpriteAnimationFrame[] frames = new tk2dSpriteAnimationFrame[0];
    public float fps = 30f;
    public int loopStart;
    public WrapMode wrapMode = WrapMode.Loop;

    public tk2dSpriteAnimationFrame GetFrame(int frame) { return frames[frame]; }

    internal int FrameCount { get { return frames == null ? 0 : frames.Length; } }
    internal bool Loops { get { return wrapMode != WrapMode.Once && wrapMode != WrapMode.Single; } }
}

public class tk2dSpriteAnimation : MonoBehaviour
{
    public tk2dSpriteAnimationClip[] clips = new tk2dSpriteAnimationClip[0];

    public tk2dSpriteAnimationClip GetClipByName(string name)
    {
        if (clips != null)
            foreach (tk2dSpriteAnimationClip c in clips)
                if (c != null && c.name == name) return c;
        return null;
    }
}

public class tk2dSpriteAnimator : MonoBehaviour
{
    public tk2dSpriteAnimation Library;
    public int DefaultClipId;
    public bool playAutomatically;

    public Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip> AnimationCompleted;
    public Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip, int> AnimationEventTriggered;

    tk2dSpriteAnimationClip current;
    bool playing;
    float clipTime;     // in frames since the clip started, not wrapped
    int lastFrame = -1; // last absolute frame whose events were processed
    int heldFrame = -1;  // frame index last reached in this play: a frame's event is raised when the shown frame changes

    public tk2dSpriteAnimationClip CurrentClip { get { return current; } }
    public bool Playing { get { return playing; } }
    /// <summary>Playback rate of the current clip; set on Play from the clip's fps.</summary>
    public float ClipFps { get; set; }

    public tk2dSpriteAnimationClip DefaultClip
    {
        get
        {
            if (Library == null || Library.clips == null || DefaultClipId < 0 || DefaultClipId >= Library.clips.Length) return null;
            return Library.clips[DefaultClipId];
        }
    }

    public tk2dSpriteAnimationClip GetClipByName(string name) { return Library == null ? null : Library.GetClipByName(name); }

    public bool IsPlaying(string name) { return playing && current != null && current.name == name; }

    // As in tk2d, Play on the clip already playing keeps its place (only the fps is refreshed);
    // PlayFromFrame always restarts.
    public void Play() { Play(current ?? DefaultClip, -1); }
    public void Play(string name) { Play(Resolve(name), -1); }
    public void Play(tk2dSpriteAnimationClip clip) { Play(clip, -1); }
    public void PlayFromFrame(int frame) { Play(current ?? DefaultClip, Mathf.Max(0, frame)); }

    public void Stop() { playing = false; }

    public void SetFrame(int frame)
    {
        if (current == null) return;
        clipTime = frame;
        lastFrame = frame;
        heldFrame = Wrap(frame);
        ShowFrame(heldFrame);
    }

    // An unknown name still "plays": a frameless clip of that name, which ends on the next frame.
    tk2dSpriteAnimationClip Resolve(string name)
    {
        tk2dSpriteAnimationClip c = GetClipByName(name);
        if (c != null) return c;
        if (current != null && current.name == name) return current; // the frameless clip made earlier
        return new tk2dSpriteAnimationClip { name = name, wrapMode = tk2dSpriteAnimationClip.WrapMode.Once };
    }

    // frame < 0: from the start unless this clip is already playing.
    void Play(tk2dSpriteAnimationClip clip, int frame)
    {
        if (clip == null) return;
        ClipFps = clip.fps;
        if (frame < 0 && playing && current == clip) return;
        current = clip;
        clipTime = Mathf.Max(0, frame);
        lastFrame = (int)clipTime - 1;
        heldFrame = -1;
        playing = true;
    }

    void Start()
    {
        if (playAutomatically && !playing) Play();
    }

    void Update()
    {
        if (!playing || current == null) return;
        tk2dSpriteAnimationClip clip = current;
        int n = clip.FrameCount;
        if (n == 0)
        {
            if (!clip.Loops) Finish(clip);
            return;
        }
        // Frame k shows from k/fps after Play; the start frame's event fires on the first update.
        clipTime += Time.deltaTime * ClipFps;
        int target = (int)Mathf.Floor(clipTime);
        // A long step on a looping clip skips whole cycles rather than replaying them.
        if (clip.Loops && target - lastFrame > 2 * n) lastFrame = target - 2 * n;
        for (int f = lastFrame + 1; f <= target; f++)
        {
            lastFrame = f;
            if (!clip.Loops && f >= n) { ShowFrame(n - 1); Finish(clip); return; }
            int idx = Wrap(f);
            // As in tk2d, a loop section of one frame holds it without raising its event again.
            if (idx == heldFrame) continue;
            heldFrame = idx;
            ShowFrame(idx);
            tk2dSpriteAnimationFrame fr = clip.frames[idx];
            if (fr != null && fr.triggerEvent && AnimationEventTriggered != null) AnimationEventTriggered(this, clip, idx);
            // A handler may have started another clip or stopped this one.
            if (current != clip || !playing) return;
        }
    }

    int Wrap(int f)
    {
        tk2dSpriteAnimationClip c = current;
        int n = c.FrameCount;
        if (n == 0) return 0;
        switch (c.wrapMode)
        {
            case tk2dSpriteAnimationClip.WrapMode.Loop: return f % n;
            case tk2dSpriteAnimationClip.WrapMode.LoopSection:
                {
                    int ls = Mathf.Clamp(c.loopStart, 0, n - 1);
                    return f < n ? f : ls + (f - ls) % (n - ls);
                }
            case tk2dSpriteAnimationClip.WrapMode.PingPong:
                {
                    if (n == 1) return 0;
                    int p = f % (2 * n - 2);
                    return p < n ? p : 2 * n - 2 - p;
                }
            case tk2dSpriteAnimationClip.WrapMode.RandomFrame:
            case tk2dSpriteAnimationClip.WrapMode.RandomLoop:
                return UnityEngine.Random.Range(0, n);
            default: return Mathf.Min(f, n - 1);
        }
    }

    void ShowFrame(int idx)
    {
        if (current == null || idx < 0 || idx >= current.FrameCount) return;
        tk2dSpriteAnimationFrame fr = current.frames[idx];
        if (fr == null || fr.spriteId < 0) return;
        tk2dBaseSprite sprite = GetComponent<tk2dBaseSprite>();
        if (sprite == null) return;
        if (fr.spriteCollection != null) sprite.SetSprite(fr.spriteCollection, fr.spriteId);
        else sprite.SetSprite(fr.spriteId);
    }

    void Finish(tk2dSpriteAnimationClip clip)
    {
        playing = false;
        if (AnimationCompleted != null) AnimationCompleted(this, clip);
    }
}
