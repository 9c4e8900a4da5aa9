// Stand-in for 2D Toolkit (tk2d): sprites, sliced/clipped/tiled/radial sprites, text meshes,
// cameras and sprite collections hold their values; nothing is rendered.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace tk2dRuntime.TileMap
{
    // The game imports this namespace but uses nothing from it.
    internal static class TileMapPlaceholder { }
}

[Serializable]
public class tk2dSpriteDefinition
{
    public string name;
}

public class tk2dSpriteCollectionData : MonoBehaviour
{
    public tk2dSpriteDefinition[] spriteDefinitions = new tk2dSpriteDefinition[0];

    public int Count { get { return spriteDefinitions == null ? 0 : spriteDefinitions.Length; } }

    public tk2dSpriteDefinition GetSpriteDefinition(string name)
    {
        int id = IdOf(name);
        return id < 0 ? null : spriteDefinitions[id];
    }

    internal int IdOf(string name)
    {
        for (int i = 0; i < Count; i++)
            if (spriteDefinitions[i] != null && spriteDefinitions[i].name == name) return i;
        return -1;
    }
}

// Editor-side collection types: only their nested enums are used (by the *_DDD files).
public class tk2dSpriteCollection
{
    public enum NormalGenerationMode { None, NormalsOnly, NormalsAndTangents }
}

public class tk2dSpriteCollectionDefinition
{
    public enum ColliderType { UserDefined, ForceNone, BoxTrimmed, BoxCustom, Polygon, Circle }
}

public class tk2dBaseSprite : MonoBehaviour
{
    public tk2dSpriteCollectionData Collection;
    public int spriteId;
    public Color color = Color.white;
    public Vector3 scale = Vector3.one;
    string spriteName;

    // tk2d flips by negating the scale.
    public bool FlipX
    {
        get { return scale.x < 0; }
        set { scale.x = Mathf.Abs(scale.x) * (value ? -1f : 1f); }
    }

    /// <summary>The name of the shown sprite: from Collection when it has the id, else the last name set.</summary>
    public string CurrentSpriteName
    {
        get
        {
            if (Collection != null && spriteId >= 0 && spriteId < Collection.Count && Collection.spriteDefinitions[spriteId] != null)
                return Collection.spriteDefinitions[spriteId].name;
            return spriteName;
        }
    }

    public bool SetSprite(string name)
    {
        spriteName = name;
        if (Collection == null) return false;
        int id = Collection.IdOf(name);
        if (id < 0) return false;
        spriteId = id;
        return true;
    }

    public void SetSprite(int newSpriteId) { spriteId = newSpriteId; spriteName = null; }

    public void SetSprite(tk2dSpriteCollectionData newCollection, int newSpriteId)
    {
        Collection = newCollection;
        SetSprite(newSpriteId);
    }

    public void Build() { }
}

public class tk2dSprite : tk2dBaseSprite { }

public class tk2dSlicedSprite : tk2dBaseSprite
{
    public Vector2 dimensions = new Vector2(50, 50);
}

public class tk2dTiledSprite : tk2dBaseSprite
{
    public Vector2 dimensions = new Vector2(50, 50);
}

public class tk2dClippedSprite : tk2dBaseSprite
{
    public Vector2 clipBottomLeft = Vector2.zero;
    public Vector2 clipTopRight = Vector2.one;

    public Rect ClipRect
    {
        get { return new Rect(clipBottomLeft.x, clipBottomLeft.y, clipTopRight.x - clipBottomLeft.x, clipTopRight.y - clipBottomLeft.y); }
        set
        {
            clipBottomLeft = new Vector2(value.x, value.y);
            clipTopRight = new Vector2(value.x + value.width, value.y + value.height);
        }
    }
}

// Not in stock tk2d; a sprite shown as a pie slice of VisibleAmount (0..1).
public class tk2dRadialSprite : tk2dBaseSprite
{
    public float VisibleAmount = 1f;
}

public class tk2dTextMesh : MonoBehaviour
{
    // Estimated glyph box in local units (before scale).
    public const float EstimatedCharWidth = 8f, EstimatedLineHeight = 10f;

    public string text = "";
    public Color color = Color.white;
    public Color color2 = Color.white;
    public Vector3 scale = Vector3.one;

    public void Commit() { }

    public string FormatText(string unformattedString) { return unformattedString; }

    /// <summary>Size from the longest line and the line count, centred on the origin.</summary>
    public Bounds GetEstimatedMeshBoundsForString(string str)
    {
        string[] lines = (str ?? "").Split('\n');
        int longest = 0;
        foreach (string l in lines) longest = Math.Max(longest, l.Length);
        Vector3 size = new Vector3(longest * EstimatedCharWidth * Mathf.Abs(scale.x), lines.Length * EstimatedLineHeight * Mathf.Abs(scale.y), 0f);
        Bounds b = new Bounds();
        b.center = Vector3.zero;
        b.size = size;
        return b;
    }
}

public class tk2dCamera : MonoBehaviour
{
    public float ZoomFactor = 1f;

    public Camera ScreenCamera { get { return GetComponent<Camera>(); } }
}
