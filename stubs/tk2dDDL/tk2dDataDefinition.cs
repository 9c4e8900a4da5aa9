// Stand-in for tk2dDDL (tk2dDataDefinition, the 2D Toolkit data-definition add-on): a small
// working replacement that records what Define() declares, one DefinitionSet per Reset() (skin),
// so the declarations can be read back.
using System.Collections.Generic;
using tk2dDDLNS;

public abstract class tk2dDataDefinition
{
    /// <summary>Everything declared, one set per skin (a set starts at the first declaration after construction or Reset()).</summary>
    public readonly List<DefinitionSet> Definitions = new List<DefinitionSet>();

    DefinitionSet current;
    readonly CollectionList<SpriteCollection> spriteCollections;
    readonly CollectionList<AnimationCollection> animationCollections;
    readonly SpriteList sprites;
    readonly ClipList clips;
    readonly FrameList frames;

    protected tk2dDataDefinition()
    {
        spriteCollections = new CollectionList<SpriteCollection>(this, d => d.SpriteCollections);
        animationCollections = new CollectionList<AnimationCollection>(this, d => d.AnimationCollections);
        sprites = new SpriteList(this);
        clips = new ClipList(this);
        frames = new FrameList(this);
        Settings = new DefinitionSettings();
    }

    public abstract void Define();

    public DefinitionSettings Settings { get; private set; }
    public CollectionList<SpriteCollection> SpriteCollection { get { return spriteCollections; } }
    public CollectionList<AnimationCollection> AnimationCollection { get { return animationCollections; } }
    public SpriteList Sprite { get { return sprites; } }
    public ClipList Clip { get { return clips; } }
    public FrameList Frame { get { return frames; } }

    /// <summary>Ends the current definition: later declarations go to a new set, with default settings.</summary>
    public void Reset()
    {
        current = null;
        Settings = new DefinitionSettings();
    }

    public void DefineTrigger(string name, string info = "", int eventInt = 0, float leeway = 0)
    {
        Current.Triggers.Add(new TriggerDef { Name = name, Info = info, EventInt = eventInt, Leeway = leeway });
    }

    /// <summary>Runs Define() on a fresh recording and returns the sets.</summary>
    public List<DefinitionSet> Record()
    {
        Definitions.Clear();
        Reset();
        Define();
        return Definitions;
    }

    internal DefinitionSet Current
    {
        get
        {
            if (current == null) { current = new DefinitionSet(); Definitions.Add(current); }
            return current;
        }
    }
}

namespace tk2dDDLNS
{
    public class DefinitionSettings
    {
        public string InputPath;
        public string OutputPath;
        public float PixelsPerMeter = 100f;
        public int PadAmount;
        public bool DisableTrimming;
        public bool DisableRotation;
        public bool RemoveDuplicates;
        public UnityEngine.FilterMode Filter;
        public tk2dSpriteCollection.NormalGenerationMode NormalGenerationMode;

        public DefinitionSettings Clone() { return (DefinitionSettings)MemberwiseClone(); }
    }

    /// <summary>What one skin declared.</summary>
    public class DefinitionSet
    {
        public readonly List<SpriteCollection> SpriteCollections = new List<SpriteCollection>();
        public readonly List<AnimationCollection> AnimationCollections = new List<AnimationCollection>();
        public readonly List<TriggerDef> Triggers = new List<TriggerDef>();

        public TriggerDef FindTrigger(string name)
        {
            for (int i = Triggers.Count - 1; i >= 0; i--) if (Triggers[i].Name == name) return Triggers[i];
            return null;
        }
    }

    public class Collection
    {
        public string Name;
        public string InputPath;
        public string OutputPath;
        /// <summary>Copy of the Settings in force when the collection was added.</summary>
        public DefinitionSettings Settings;
    }

    public class SpriteCollection : Collection
    {
        public readonly List<SpriteDef> Sprites = new List<SpriteDef>();
    }

    public class AnimationCollection : Collection
    {
        public readonly List<ClipDef> Clips = new List<ClipDef>();

        /// <summary>Runtime clips for a tk2dSpriteAnimation; sprite ids are looked up in the collection given (else -1).</summary>
        public tk2dSpriteAnimationClip[] BuildClips(tk2dSpriteCollectionData sprites = null)
        {
            List<tk2dSpriteAnimationClip> result = new List<tk2dSpriteAnimationClip>();
            foreach (ClipDef c in Clips)
            {
                tk2dSpriteAnimationClip.WrapMode mode;
                if (!System.Enum.TryParse(c.WrapMode, out mode)) mode = tk2dSpriteAnimationClip.WrapMode.Loop;
                tk2dSpriteAnimationClip clip = new tk2dSpriteAnimationClip { name = c.Name, fps = c.Fps, loopStart = c.LoopStartFrame, wrapMode = mode };
                clip.frames = c.Frames.ConvertAll(f => new tk2dSpriteAnimationFrame
                {
                    spriteCollection = sprites,
                    spriteId = sprites == null ? -1 : sprites.IdOf(f.SpriteName),
                    triggerEvent = f.TriggerName != null,
                    eventInfo = f.Trigger != null ? f.Trigger.Info : "",
                    eventInt = f.Trigger != null ? f.Trigger.EventInt : 0,
                    eventFloat = f.Trigger != null ? f.Trigger.Leeway : 0f,
                }).ToArray();
                result.Add(clip);
            }
            return result.ToArray();
        }
    }

    public class TriggerDef
    {
        public string Name;
        public string Info;
        public int EventInt;
        public float Leeway;
    }

    /// <summary>A sprite (or wildcard pattern of sprites) of a sprite collection; its anchor, collider and attach points are art settings.</summary>
    public class SpriteDef
    {
        public SpriteDef Anchor(string anchor) { return this; }
        public SpriteDef ColliderType(tk2dSpriteCollectionDefinition.ColliderType type) { return this; }
        public SpriteDef AttachPoint(string name, float px, float py, float angle = 0, float priority = 0) { return this; }
    }

    public class ClipDef
    {
        public string Name;
        public string WrapMode;
        public float Fps;
        public int LoopStartFrame;
        public readonly List<FrameEntry> Frames = new List<FrameEntry>();

        public ClipDef LoopStart(int frame) { LoopStartFrame = frame; return this; }
    }

    public class FrameEntry
    {
        public string SpriteName;
        public string TriggerName;
        /// <summary>The trigger defined (DefineTrigger) under TriggerName in this skin, or null.</summary>
        public TriggerDef Trigger;
    }

    /// <summary>Builder for the frames of one clip: Add appends, Range expands the last frame, Trigger marks the last frame.</summary>
    public class FrameDef
    {
        readonly ClipDef clip;
        readonly DefinitionSet set;
        internal FrameDef(ClipDef clip, DefinitionSet set) { this.clip = clip; this.set = set; }

        public FrameDef Add(string name)
        {
            clip.Frames.Add(new FrameEntry { SpriteName = name });
            return this;
        }

        /// <summary>Replaces the last frame's '*' with first..last (inclusive, plain numbers); a name without '*' stays one frame.</summary>
        public FrameDef Range(int first, int last)
        {
            if (clip.Frames.Count == 0) return this;
            FrameEntry pattern = clip.Frames[clip.Frames.Count - 1];
            if (pattern.SpriteName.IndexOf('*') < 0) return this;
            clip.Frames.RemoveAt(clip.Frames.Count - 1);
            int step = first <= last ? 1 : -1;
            for (int i = first; ; i += step)
            {
                clip.Frames.Add(new FrameEntry { SpriteName = pattern.SpriteName.Replace("*", i.ToString()) });
                if (i == last) break;
            }
            return this;
        }

        public FrameDef Trigger(string name)
        {
            if (clip.Frames.Count == 0) return this;
            FrameEntry f = clip.Frames[clip.Frames.Count - 1];
            f.TriggerName = name;
            f.Trigger = set.FindTrigger(name);
            return this;
        }
    }

    public class CollectionList<T> where T : Collection, new()
    {
        readonly tk2dDataDefinition owner;
        readonly System.Func<DefinitionSet, List<T>> list;
        internal CollectionList(tk2dDataDefinition owner, System.Func<DefinitionSet, List<T>> list) { this.owner = owner; this.list = list; }

        public T Add(string name)
        {
            T c = new T { Name = name, Settings = owner.Settings.Clone() };
            list(owner.Current).Add(c);
            return c;
        }
    }

    /// <summary>Adds sprites to the sprite collection added last.</summary>
    public class SpriteList
    {
        readonly tk2dDataDefinition owner;
        internal SpriteList(tk2dDataDefinition owner) { this.owner = owner; }

        public SpriteDef Add(string pattern)
        {
            List<SpriteCollection> cs = owner.Current.SpriteCollections;
            if (cs.Count == 0) throw new System.InvalidOperationException("Sprite.Add(\"" + pattern + "\") before SpriteCollection.Add");
            SpriteDef s = new SpriteDef();
            cs[cs.Count - 1].Sprites.Add(s);
            return s;
        }
    }

    /// <summary>Adds clips to the animation collection added last.</summary>
    public class ClipList
    {
        readonly tk2dDataDefinition owner;
        internal ClipList(tk2dDataDefinition owner) { this.owner = owner; }

        public ClipDef Add(string name, string wrapMode, float fps)
        {
            List<AnimationCollection> cs = owner.Current.AnimationCollections;
            if (cs.Count == 0) throw new System.InvalidOperationException("Clip.Add(\"" + name + "\") before AnimationCollection.Add");
            ClipDef c = new ClipDef { Name = name, WrapMode = wrapMode, Fps = fps };
            cs[cs.Count - 1].Clips.Add(c);
            return c;
        }
    }

    /// <summary>Adds frames to the clip added last.</summary>
    public class FrameList
    {
        readonly tk2dDataDefinition owner;
        internal FrameList(tk2dDataDefinition owner) { this.owner = owner; }

        public FrameDef Add(string name)
        {
            DefinitionSet set = owner.Current;
            List<AnimationCollection> cs = set.AnimationCollections;
            ClipDef clip = cs.Count == 0 ? null : (cs[cs.Count - 1].Clips.Count == 0 ? null : cs[cs.Count - 1].Clips[cs[cs.Count - 1].Clips.Count - 1]);
            if (clip == null) throw new System.InvalidOperationException("Frame.Add(\"" + name + "\") before Clip.Add");
            return new FrameDef(clip, set).Add(name);
        }
    }
}
