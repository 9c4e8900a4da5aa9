// The boot scene's part that is not a service: the pooled prefabs the pool profiles name, each a plain
// object with the components (and children) the code gets from it (Crate, Bat and Zombie come with the
// stages' prefabs), and a line per service saying what it loaded.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static partial class Scenes
{
    /// <summary>
    /// Parts of a one-shot animated effect: sprite, animator and SelfDestructAnimationScript, added
    /// in this order by Prefab.
    /// </summary>
    static readonly Type[] Animated = { typeof(tk2dSprite), typeof(tk2dSpriteAnimator), typeof(SelfDestructAnimationScript) };
    /// <summary>
    /// Parts of a pooled particle effect: the particle system and PooledParticles.
    /// </summary>
    static readonly Type[] Particles = { typeof(ParticleSystem), typeof(PooledParticles) };

    static void PoolPrefabs()
    {
        foreach (string name in new[] { "Apparition", "Burst", "Impact", "ImpactFail", "Pop" }) Prefab(name, Animated);
        foreach (string name in new[] { "CrateParticle", "LaserBeamParticle", "Sparks" }) Prefab(name, Particles);
        foreach (string name in new[] { "BrokenCrate", "DeadBat", "DeadBird", "DeadShotgun" }) Prefab(name, typeof(tk2dSprite), typeof(Rigidbody2D));
        Prefab("BlockTag", typeof(tk2dSprite), typeof(TagFlashScript));
        Prefab("Tag", typeof(tk2dSprite), typeof(FadableTag));
        Prefab("Bubble", typeof(tk2dSprite), typeof(tk2dSpriteAnimator), typeof(BubbleGrowScript));
        Prefab("ItemFeedback", typeof(tk2dSprite), typeof(ItemFeedbackScript));
        // LifeDrop keeps AnimatedTextScript on its root and the text mesh on a child named
        // TextMesh.
        Child(Prefab("LifeDrop", typeof(AnimatedTextScript)), "TextMesh", typeof(tk2dTextMesh));
        GameObject combo = Prefab("ComboDisplayer", typeof(ComboDisplayer));
        Child(combo, "TextMesh", typeof(tk2dTextMesh));
        Child(combo, "Sprite", typeof(tk2dSprite));
        Child(Child(combo, "TagAnchor"), "Anchor0");
        GameObject trail = Prefab("PlayerTrail", typeof(PlayerTrailScript));
        GameObject body = Child(trail, "Sprite", typeof(tk2dSprite));
        // The trail repeats the fighter's part tree, so SkinHandler's paths Sprite,
        // Sprite/Head/Sprite, Sprite/Legs/Sprite and the rest resolve on it too.
        foreach (string part in new[] { "Head", "Legs", "Shotgun", "Jetpack" }) Child(Child(body, part), "Sprite", typeof(tk2dSprite));
        Prefab("Mine", typeof(tk2dSprite), typeof(Rigidbody2D));
        // The blast hurts while its clip plays; damage, reach, falloff, push and stun are placeholders for the editor's.
        foreach (var blast in new[] { ("Explosion", typeof(ExplosionScript)), ("ExplosionCounter", typeof(ExplosionCounterScript)) })
        {
            // Both blasts share this setup: a Weapon child clipped to a 0.3-second Explosion clip
            // whose event at 0.3 s names stopExplosion.
            GameObject weapon = Clipped(Child(Prefab(blast.Item1, blast.Item2), "Weapon"), Clip("Explosion", 0.3f, (0.3f, "stopExplosion")), false);
            StageTrigger(weapon, 120, 120);
            ExplosiveWeaponScript explosive = weapon.AddComponent<ExplosiveWeaponScript>();
            explosive.damage = 40;
            explosive.maxDistance = 60;
            explosive.minAttenuationFactor = 0.25f;
            explosive.impactForce = new Vector3(20, 20, 0);
            explosive.shotDuration = 0.5f;
        }
        GameObject scorie = Prefab("Scorie", typeof(tk2dSprite), typeof(Rigidbody2D));
        Child(scorie, "Smoke", typeof(ParticleSystem));
        scorie.AddComponent<ScorieGenerationScript>();
        // Scorie hurts by contact through its Weapon child, whose ShrinkingContactWeaponScript
        // sits beside a BoxCollider2D.
        Child(scorie, "Weapon", typeof(BoxCollider2D), typeof(ShrinkingContactWeaponScript));
        GameObject rocket = Prefab("AutoRocket", typeof(Rigidbody2D), typeof(RocketAutoScript));
        Child(rocket, "Sprite", typeof(tk2dSprite));
        Child(rocket, "Collider", typeof(BoxCollider2D), typeof(ShootableRocketScript));
    }

    /// <summary>
    /// Creates a prefab through EngineHost and adds each component in array order; returns it so
    /// callers can hang children or more components on it.
    /// </summary>
    static GameObject Prefab(string a_name, params Type[] a_components)
    {
        GameObject go = EngineHost.CreatePrefab(a_name);
        foreach (Type t in a_components) go.AddComponent(t);
        return go;
    }

    /// <summary>
    /// As Prefab, but the object is created under a_parent; nested calls build paths such as
    /// TagAnchor/Anchor0.
    /// </summary>
    static GameObject Child(GameObject a_parent, string a_name, params Type[] a_components)
    {
        GameObject go = EngineHost.CreateChild(a_parent, a_name);
        foreach (Type t in a_components) go.AddComponent(t);
        return go;
    }

    /// <summary>
    /// Reads a non-public instance field by reflection on the runtime type only, so a private field
    /// declared in a base class is not found; a missing name ends in NullReferenceException.
    /// </summary>
    static T Private<T>(object a_owner, string a_field) =>
        (T)a_owner.GetType().GetField(a_field, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(a_owner);

    /// <summary>One line per service: what it loaded from its data files.</summary>
    public static IEnumerable<string> BootReport()
    {
        // An iterator: each line is built only when the caller enumerates it, so the services are
        // read at that moment.
        LocalizationManager loc = LocalizationManager.instance;
        // Each language prints its code and the count of its texts table, then the current code,
        // e.g. "texts: en 120, fr 118 keys, current en".
        yield return "texts: " + string.Join(", ", loc.m_languages.Select(l => l.m_code + " " + loc.m_texts[l.m_code].Count)) + " keys, current " + loc.GetCurrentLanguage().m_code;
        ProgressionManager prog = ProgressionManager.instance;
        yield return "progression: " + prog.m_achievements.Count + " achievements (" + prog.m_achievements.Values.Count(a => !a.Locked) + " unlocked), "
            + prog.m_unlockables.Count + " unlockables (" + prog.m_unlockables.Values.Count(u => !u.Locked) + " unlocked)";
        // The count covers every scene while Distinct lists each id once, so three scenes sharing
        // two ids print 3 with two names.
        yield return "narrative engine: " + NarrativeEngineManager.instance.m_scenes.Count + " scenes (" + string.Join(", ", NarrativeEngineManager.instance.m_scenes.Select(s => s.m_id).Distinct()) + ")";
        yield return "levels: " + string.Join(", ", LevelManager.instance.modePresenters.Select(m => m.name + " " + m.worlds.Length + " worlds"));
        // The tips list is private, so it is read through Private and counted as an ICollection.
        yield return "tips: " + Private<System.Collections.ICollection>(TipsManager.instance, "m_tips").Count;
        // Taken from the loaded scene; without a SkillsManager the next line throws
        // NullReferenceException.
        SkillsManager skills = UnityEngine.Object.FindObjectOfType<SkillsManager>();
        yield return "skills at level 2: " + string.Join(", ", new[] { "Speed", "Damage", "Range", "Melee", "Rate" }.Select(s => s + " " + skills.getAttributeFromSkill(s, 2)));
        // Character names go through GetText, so they print in the current language.
        yield return "characters: " + string.Join(", ", CharacterCollection.instance.characters.Select(c => c.id + " " + loc.GetText(c.name)));
    }
}
