/*
 * Runs reflection checks over every tk2dDataDefinition subclass in the game's assembly. Each one
 * must record one definition set per entry in its skins field, with well-formed clips and
 * triggers. Together, each character's definitions must hold every ANM_ clip the fighters play.
 * Every type is created through its parameterless constructor with Activator.CreateInstance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using tk2dDDLNS;
using Xunit;

public class DataDefinitionTests
{
    static readonly Type[] Definitions = typeof(ConstantDefs).Assembly.GetTypes()
        .Where(t => t.IsSubclassOf(typeof(tk2dDataDefinition))).OrderBy(t => t.Name).ToArray();

    /// <summary>
    /// Maps each frame trigger name to the event int that trigger must carry. A trigger name
    /// missing from this table makes the indexer below throw KeyNotFoundException, which fails the
    /// test.
    /// </summary>
    static readonly Dictionary<string, int> TriggerEvents = new Dictionary<string, int>
    {
        { "Fire_shot", ConstantDefs.EVENT_BULLET_OUT }, { "Fire_shell", ConstantDefs.EVENT_SHELL_OUT },
        { "Counter_before", ConstantDefs.EVENT_COUNTER_BEFORE }, { "Counter", ConstantDefs.EVENT_COUNTER },
        { "Counter_after", ConstantDefs.EVENT_COUNTER_AFTER }, { "Melee_start", ConstantDefs.EVENT_MELEE_START },
        { "Melee_hit", ConstantDefs.EVENT_MELEE_HIT }, { "Victory", ConstantDefs.EVENT_VICTORY },
    };

    [Fact]
    public void EveryDefinitionDeclaresItsCollectionsPerSkin()
    {
        foreach (Type type in Definitions)
        {
            var definition = (tk2dDataDefinition)Activator.CreateInstance(type);
            // skins is read by reflection, and Record must return as many sets as it has entries.
            string[] skins = (string[])type.GetField("skins").GetValue(definition);
            List<DefinitionSet> sets = definition.Record();

            Assert.Equal(skins.Length, sets.Count);
            for (int i = 0; i < skins.Length; i++)
            {
                // Assert.Single checks that the set holds exactly one collection and also returns
                // it.
                AnimationCollection anims = Assert.Single(sets[i].AnimationCollections);
                foreach (ClipDef clip in anims.Clips)
                {
                    Assert.Contains(clip.WrapMode, new[] { "Once", "Loop", "LoopSection", "Single" });
                    Assert.True(clip.Fps > 0, type.Name + " " + clip.Name);
                    Assert.NotEmpty(clip.Frames);
                    // A looping section begins on one of the clip's frames.
                    Assert.True(clip.WrapMode != "LoopSection" || clip.LoopStartFrame < clip.Frames.Count, type.Name + " " + clip.Name);
                    // Only frames that name a trigger are checked, so a Fire_shot frame must carry
                    // EVENT_BULLET_OUT.
                    foreach (FrameEntry frame in clip.Frames.Where(f => f.TriggerName != null))
                        Assert.Equal(TriggerEvents[frame.TriggerName], frame.Trigger.EventInt);
                }
            }
        }
    }

    [Fact]
    public void EachCharacterDefinesTheFighterClipsTheGamePlays()
    {
        // Shot and Dead are declared in ConstantDefs but played by nothing; Talking is Maurice's alone.
        string[] notFighterClips = { "Door_closing", "Door_opening", "Bird_fly", "Bird_idle", "Bat_Idle", "Bat_Run", "Bat_Bite",
            "Mine_ready", "Mine_go", "Shot", "Dead", "Talking" };
        // Collects the values of all public static ANM_ fields as clip names and removes the
        // non-fighter ones; Except also drops duplicates.
        var played = typeof(ConstantDefs).GetFields(BindingFlags.Public | BindingFlags.Static)
            .Where(f => f.Name.StartsWith("ANM_")).Select(f => (string)f.GetValue(null)).Except(notFighterClips).ToList();

        // character is read as a static field, and types that share a value are pooled into one
        // group.
        foreach (var character in Definitions.GroupBy(t => (string)t.GetField("character").GetValue(null)))
        {
            // Names are gathered across all of a character's definitions, so any one of them may
            // supply a clip.
            var clips = character.SelectMany(t => ((tk2dDataDefinition)Activator.CreateInstance(t)).Record())
                .SelectMany(s => s.AnimationCollections).SelectMany(a => a.Clips).Select(c => c.Name).ToHashSet();
            // Naming each missing clip as character:clip lists them all in a single failure.
            Assert.Empty(played.Where(name => !clips.Contains(name)).Select(name => character.Key + ":" + name));
            Assert.Equal(character.Key == "Maurice", clips.Contains(ConstantDefs.ANM_TALKING));
        }
    }
}
