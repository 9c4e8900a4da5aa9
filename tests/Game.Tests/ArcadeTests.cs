using System.Linq;
using UnityEngine;
using Xunit;
using State = ConstantDefs._MATCH_MAKING_STATES;

public class ArcadeTests : MatchHost
{
    static tk2dSprite Frame(int a_opponent, string a_part) => GameObject.Find("EnemyFrame" + a_opponent + "/" + a_part).GetComponent<tk2dSprite>();

    /// <summary>The ladder shows, its card's clip ends the presentation, and the fight against the current opponent loads.</summary>
    void Ladder()
    {
        Assert.True(Until(() => loaded.Count(n => n == "LevelDM") == loaded.Count(n => n == "Arcade"), 8f));
        Assert.True(InGame(4f));
        Assert.IsType<PlayerCPUControlScript>(Fighter(1));
        Assert.Equal(P.m_ArcadeOpponents[P.m_ArcadeCurrentOpponent].ToString(), Fighter(1).character.id);
        Assert.Equal(LevelManager.instance.GetLevelById(P.m_ArcadeLevels[P.m_ArcadeCurrentOpponent]).stage, P.GetValue("stage"));
    }

    [Fact]
    public void ArcadeClimbsSevenOpponentsOverEightLevelsLosingToTheGameOverMenuAndEndingInVictory()
    {
        // Left by a versus match: ElBruto on the keyboard and a computer. Arcade keeps one slot.
        Rules("SHOOTOUT", 1, 60, "1", new[] { 2, 3 }, 1);
        P.SetValue("mode", "ARCADE");
        EngineHost.LoadSceneNow("CharacterSelect");
        EngineHost.RunFrames(3);
        Press(KeyCode.Space);
        Press(KeyCode.Return);
        Assert.True(Until(() => loaded.Contains("Arcade"), 2f));
        Assert.Equal(2, P.m_ArcadePlayer);
        Assert.Equal(new[] { 0, 1, 3, 4, 5, 6, 7 }, P.m_ArcadeOpponents.OrderBy(i => i));
        Assert.Equal(Enumerable.Range(0, 8), P.m_ArcadeLevels.OrderBy(i => i));
        Assert.Equal("TEAM_SHOOTOUT", P.GetValue("mode"));

        // The ladder: the first opponent lit, those ahead dark; the card names the level.
        EngineHost.RunFrames(2);
        Assert.Equal(CharacterCollection.instance.characters[P.m_ArcadeOpponents[3]].image, Frame(3, "Picture").CurrentSpriteName);
        Assert.Equal(Color.black, Frame(3, "Picture").color);
        Assert.Equal("victory_elbruto", Sprite("CharacterImage0"));
        Ladder();
        Assert.Equal(CPULevel.EASY, ((PlayerCPUControlScript)Fighter(1)).m_level);

        // A win moves on to the next opponent, the beaten one crossed out.
        Kill(0, 1);
        Outro();
        Assert.True(Until(() => loaded.Count(n => n == "Arcade") == 2, 6f));
        Assert.Equal(1, P.m_ArcadeCurrentOpponent);
        Assert.True(Frame(0, "Cross").gameObject.activeSelf);
        Ladder();

        // A loss ends in the game-over menu; its Retry fights the same opponent again, here counted
        // as the last one.
        Kill(1, 0);
        Outro();
        Assert.True(Until(() => MenuManager.instance.currentMenuView == MenuManager.instance.m_menus["StoryGameover"].m_view, 6f));
        Assert.Equal(1, P.m_ArcadePlayerDeath);
        Assert.Equal("Retry", Item);
        P.m_ArcadeCurrentOpponent = 6;
        EngineHost.RunSeconds(1f);
        Press(KeyCode.Space);
        Assert.True(Until(() => loaded.Count(n => n == "LevelDM") == 3, 3f));
        Assert.True(InGame(4f));
        Assert.Equal(P.m_ArcadeOpponents[1].ToString(), Fighter(1).character.id);

        // The last win ends the ladder in Victory, its arcade menu and the count of losses.
        Kill(0, 1);
        Outro();
        Assert.True(Until(() => loaded.Contains("Victory"), 6f));
        Assert.Equal(1, ProgressionManager.instance.m_achievements.Values.First(a => a.m_variable == "TotalArcadeComplete").m_currentProgress);
        EngineHost.RunSeconds(2f);
        Assert.Same(MenuManager.instance.m_menus["ArcadeVictory"].m_view, View);
        Assert.Equal(LocalizationManager.instance.GetText("ARCADE_LOSE").Replace("%", "1"), Text("VictoryTextMesh"));
        Assert.Equal("victory_elbruto", Sprite("VictorySprite0"));

        // Its Quit leads to the menu, where every mode starts with no arcade opponent, no chapter and
        // four CPU levels; Continue still finds the saved chapter.
        P.SetStoryChapter(3);
        Press(KeyCode.Space);
        Assert.True(Until(() => loaded.Contains("Menu"), 3f));
        Assert.Equal((-1, -1, 4), (P.m_ArcadeCurrentOpponent, P.m_StoryChapter, P.cpuLevels.Length));
        Assert.Equal(3, P.LoadStoryChapter());
    }
}
