using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class NarrativeTests : TestHost
{
    public NarrativeTests()
    {
        Scenes.Boot();
        EngineHost.RunFrames(1);
    }

    static List<NEScene> ById(string a_id) => NarrativeEngineManager.instance.m_scenes.Where(s => s.m_id == a_id).ToList();

    [Fact]
    public void OnlyTheScenesWhoseConditionHoldsOnTheGameStatusAreEligible()
    {
        var fights = Enumerable.Range(1, 7).SelectMany(n => new[] { "Chapter_" + n, "Chapter_" + n + "_Fight_In", "Chapter_" + n + "_Fight_Out" });
        Assert.Equal(fights.Concat(new[] { "Chapter_8", "FightIntro", "FightOutro", "Tutorial", "Victory" }).OrderBy(id => id),
            NarrativeEngineManager.instance.m_scenes.Select(s => s.m_id).Distinct().OrderBy(id => id));
        Assert.IsType<LaunchGame>(ById("Chapter_1")[0].m_branches[0].m_actions.Last());

        GameStatusManager.instance.Set("lastFight", "LOSE");
        Assert.Equal("'LOSE' == 'WIN'", NEUtils.Interpret(new NEContext(), "[Game.lastFight] == 'WIN'", true));
        // A tag left open, with another bracket inside it, leaves the text as it is.
        string open = null;
        var interpret = new System.Threading.Thread(() => open = NEUtils.Interpret(new NEContext(), "[Game.lastFight [x")) { IsBackground = true };
        interpret.Start();
        Assert.True(interpret.Join(5000));
        Assert.Equal("[Game.lastFight [x", open);
        // Of a chapter's two fight outros, only the lost fight's one is eligible.
        List<NEScene> fightOut = ById("Chapter_1_Fight_Out");
        Assert.False(fightOut[0].ResetAndCheckEligible());
        Assert.True(fightOut[1].ResetAndCheckEligible());
    }

    [Fact]
    public void ScenesSharingATagArePickedByPriority()
    {
        EngineHost.SetRandomSeed(3);
        // The weighted pick LaunchSceneWithTags makes among the scenes of a tag: here two that weigh 1 and 3.
        List<NEScene> tagged = new List<NEScene> { new NEScene { m_id = "FightIntro", m_priority = 1 }, new NEScene { m_id = "FightOutro", m_priority = 3 } };
        var picks = Enumerable.Range(0, 400).Select(i => NEUtils.GetRandomBetweenWeighted(tagged).m_id).ToList();
        Assert.InRange(picks.Count(id => id == "FightOutro"), 270, 330);
        Assert.Equal(400, picks.Count(id => id == "FightOutro" || id == "FightIntro"));
    }
}
