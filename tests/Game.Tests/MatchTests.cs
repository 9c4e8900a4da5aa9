using System;
using System.Linq;
using InControl;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;
using State = ConstantDefs._MATCH_MAKING_STATES;

/// <summary>The base of the match tests: booted services, a keyboard driving the menus, and the helpers that play a fight.</summary>
public abstract class MatchHost : TestHost
{
    protected MatchHost()
    {
        Scenes.Boot();
        // The same draws each run (ladders, worlds, stages' hazards).
        EngineHost.SetRandomSeed(1);
        EngineHost.FrameTime = 1f / 20f;
        EngineHost.RunFrames(1);
        // As MainTitle leaves it: the start's keyboard drives the menus.
        P.InitializeMenuDevice(P.defaultActions.ActiveDevice);
    }

    protected static PermanentGameProperties P => PermanentGameProperties.instance;
    protected static PlayerManager Manager => Object.FindObjectOfType<PlayerManager>();
    protected static PlayerControlScript Fighter(int a_player) => Manager.getPlayer(a_player);
    protected static MenuHandler View => MenuManager.instance.currentMenuView;
    protected static string Item => View.m_items[View.currentItem].m_menuOption.m_name;
    protected static string Sprite(string a_name) => GameObject.Find(a_name).GetComponent<tk2dSprite>().CurrentSpriteName;
    protected static string Timer => Manager.timerView.GetComponent<tk2dTextMesh>().text;

    /// <summary>
    /// What the menus and the selection screens leave for a fight: the rules, the fighters (the
    /// first on the menu keyboard, the others on pads, the last a_cpus played by the computer),
    /// and the teams (by default one each).
    /// </summary>
    protected void Rules(string a_mode, int a_rounds, int a_timeLimit, string a_timeout, int[] a_characters, int a_cpus = 0, int[] a_teams = null)
    {
        foreach (var value in new[] { ("mode", a_mode), ("stage", "Stage"), ("level", "0"), ("speed", "1"), ("nbWinningRounds", a_rounds.ToString()),
            ("timeLimit", a_timeLimit.ToString()), ("timeout", a_timeout), ("lootDelay", "2"), ("levelScene", "LevelDM"), ("Tips", "0"), ("FriendlyFire", "0") })
            P.SetValue(value.Item1, value.Item2);
        SetPlayers(a_characters, a_cpus, a_teams);
    }

    /// <summary>
    /// Runs until the condition holds, pressing on through the achievement popups that show after a
    /// match as a player would.
    /// </summary>
    protected static bool Until(Func<bool> a_condition, float a_seconds) => EngineHost.RunUntil(() =>
    {
        if (Object.FindObjectOfType<AchievementPopup>() != null && Time.frameCount % 4 == 0) EngineHost.PressKey(KeyCode.Space);
        return a_condition();
    }, a_seconds);

    protected static bool InGame(float a_seconds) => Until(() => Manager.getCurrentState() == State.IN_GAME, a_seconds);

    /// <summary>A press of that control on a pad.</summary>
    protected static void Pad(InputDevice a_device, InputControlType a_control)
    {
        a_device.GetControl(a_control).SetValue(1);
        EngineHost.RunFrames(2);
        a_device.GetControl(a_control).SetValue(0);
        EngineHost.RunFrames(2);
    }

    /// <summary>Drains the victim's life and lands the killer's melee blow: the KO plays, then the kill reaches PlayerManager.</summary>
    protected static void Kill(int a_killer, int a_victim)
    {
        PlayerControlScript killer = Fighter(a_killer), victim = Fighter(a_victim);
        victim.lifeGaugeManager.spendGauge(victim.lifeGaugeManager.gauge_current - 1);
        Hit(killer, victim);
    }

    protected static void Hit(PlayerControlScript a_killer, PlayerControlScript a_victim) =>
        a_victim.GetComponent<ShootablePlayerScript>().hit(a_killer.GetComponentInChildren<MeleeWeaponScript>(), a_killer.transform.position, a_victim.transform.position, true, true);

    /// <summary>
    /// The closing line of the fight: the winner speaks; a press of its player (or of the menu
    /// keyboard) shows the whole line, the next goes on.
    /// </summary>
    protected static void Outro()
    {
        Assert.True(Until(() => GameObject.Find("DialogObject") != null, 9f));
        for (int i = 0; i < 4 && GameObject.Find("DialogObject") != null; i++)
        {
            Press(KeyCode.Space);
            foreach (ActionSet pad in P.playerActions.Where(a => a != null && a != P.menuActions)) Pad(pad.Device, InputControlType.Action1);
        }
        Assert.Null(GameObject.Find("DialogObject"));
    }
}

public class MatchTests : MatchHost
{
    [Fact]
    public void VersusSpawnsCountsDownScoresPausesAndEndsAtTheWinningRoundsInVictory()
    {
        Rules("SHOOTOUT", 2, 60, "1", new[] { 0, 1 });
        EngineHost.LoadSceneNow("LevelDM");

        // The fighters of the selection, the human script on each; the intro and the count down
        // come before the timer runs.
        Assert.Equal(new[] { "CHAR_MAURICE", "CHAR_CESAR" }, new[] { Fighter(0).character.name, Fighter(1).character.name });
        Assert.Equal(typeof(PlayerControlScript), Fighter(1).GetType());
        EngineHost.RunSeconds(1f);
        Assert.Equal(State.COUNTDOWN, Manager.getCurrentState());
        Assert.True(InGame(2f));
        Assert.Equal("60", Timer);
        EngineHost.RunSeconds(1.1f);
        Assert.Equal("59", Timer);

        // A pause holds the game and the timer; the menu's Resume goes on.
        Press(KeyCode.Escape);
        Assert.True(Manager.paused);
        Assert.Equal("Resume", Item);
        Assert.Same(MenuManager.instance.m_menus["InGame"].m_view, View);
        EngineHost.RunSeconds(2f);
        Assert.Equal("59", Timer);
        Press(KeyCode.Space);
        Assert.True(Until(() => !Manager.paused, 2f));
        Assert.Equal(1f, Time.timeScale);
        // So does the Steam overlay opening, as the client reports it.
        Steamworks.Callback<Steamworks.GameOverlayActivated_t>.Raise(new Steamworks.GameOverlayActivated_t { m_bActive = 1 });
        Assert.True(Manager.paused);
        EngineHost.RunSeconds(1f);
        Press(KeyCode.Space);
        Assert.True(Until(() => !Manager.paused, 2f));

        // A kill ends the round for the survivor; the next round brings the fighters back.
        Kill(0, 1);
        Assert.True(Until(() => Manager.victoryCounts[0] == 1, 4f));
        Assert.Equal(State.END_GAME, Manager.getCurrentState());
        Assert.True(Until(() => Manager.getCurrentState() == State.CHARACTER_INTRODUCTION, 6f));
        Assert.False(Fighter(1).isDead());
        Assert.Equal(100f, Fighter(1).lifeGaugeManager.gauge_current);
        Assert.True(InGame(8f));
        Assert.Equal("60", Timer);

        // The second round won makes the match: the outro line, then the stats and Victory.
        Kill(0, 1);
        Assert.True(Until(() => Manager.getCurrentState() == State.GAME_OVER, 4f));
        Assert.Equal("WIN", GameStatusManager.instance.Get<string>("lastFight"));
        Outro();
        Assert.True(Until(() => loaded.Contains("Victory"), 10f));
        Assert.Equal(0, P.winningTeam);
        Assert.All(ProgressionManager.instance.m_achievements.Values.Where(a => a.m_variable == "SHOOTOUT_TotalGamesWon"), a => Assert.Equal(1, a.m_currentProgress));
        Assert.False(ProgressionManager.instance.m_achievements["FIRST_WIN"].Locked);

        // The winner shows; its menu leads back to the menu.
        EngineHost.RunSeconds(2f);
        Assert.Equal("victory_maurice", Sprite("VictorySprite0"));
        Assert.Equal("victory_bg_maurice", Sprite("MaintTitleBg"));
        Assert.Equal("victory_arrow_maurice", Sprite("StarRotation0"));
        Assert.Equal(Color.clear, GameObject.Find("VictorySprite1").GetComponent<tk2dSprite>().color);
        Assert.Same(MenuManager.instance.m_menus["Victory"].m_view, View);
        Press(KeyCode.DownArrow, 3);
        Assert.Equal("Quit", Item);
        Press(KeyCode.Space);
        Assert.True(Until(() => loaded.Contains("Menu"), 3f));
    }

    [Fact]
    public void TeamsTimeOutOnTheBestAverageLifeOrIntoSuddenDeath()
    {
        // Two against one. At the end of the time the pair's average life (75) loses to the single
        // fighter's (80), though their total is higher.
        int[] teams = { 0, 0, 1 };
        Rules("TEAM_SHOOTOUT", 1, 2, "1", new[] { 0, 1, 2 }, 0, teams);
        EngineHost.LoadSceneNow("LevelDM");
        Assert.True(InGame(3f));
        Fighter(1).lifeGaugeManager.spendGauge(50);
        Fighter(2).lifeGaugeManager.spendGauge(20);
        Assert.True(Until(() => Manager.getCurrentState() == State.TIMEOUT, 3f));
        Assert.NotNull(Object.FindObjectOfType<TimeoutAnimationScript>());
        Assert.True(Until(() => Manager.getCurrentState() == State.GAME_OVER, 3f));
        Assert.Equal(new[] { 0, 1, 0, 0 }, Manager.victoryCounts);
        Assert.Equal("CHAR_ELBRUTO", GameStatusManager.instance.Get<Character>("Winner").name);
        Assert.Equal("LOSE", GameStatusManager.instance.Get<string>("lastFight"));

        // With timeout 0 the end of the time brings sudden death: its banner holds the game, then
        // the fighters wear the sudden-death mark in place of their life, and the timer is gone.
        Rules("TEAM_SHOOTOUT", 1, 2, "0", new[] { 0, 1, 2 }, 0, teams);
        EngineHost.LoadSceneNow("LevelDM");
        Assert.True(InGame(3f));
        Assert.True(Until(() => Manager.m_SuddenDeathMode, 4f));
        Assert.True(Until(() => Manager.paused, 1f));
        Assert.True(Until(() => !Manager.paused, 3f));
        Assert.False(Manager.timerView.activeSelf);
        Assert.All(new[] { 0, 1, 2 }, i => Assert.True(Fighter(i).transform.FindChild("HUD/SuddenDeath").gameObject.activeSelf));
        Assert.Equal(State.IN_GAME, Manager.getCurrentState());
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void KeepTheLootSpawnsTheLootAndItsHolderScoresForTheTeamToAHundredEachRound()
    {
        Rules("KEEP_THE_LOOT", 2, 60, "1", new[] { 0, 1 });
        EngineHost.LoadSceneNow("LevelDM");
        Assert.True(InGame(3f));
        LootItem loot = Object.FindObjectOfType<LootItem>();
        Vector3 spawn = Object.FindObjectOfType<LootSpawn>().transform.position;
        // It drops from its spawn until something stops it.
        Assert.True(loot.transform.position.y < spawn.y && loot.GetComponent<Rigidbody2D>().velocity == Vector2.zero);
        Assert.All(new[] { 0, 1 }, i => Assert.NotNull(Fighter(i).GetComponent<LootHolderScript>()));

        // Taken, the loot fills its holder's team at 100 / lootDelay points a second.
        Fighter(0).SetPosition(loot.transform.position);
        EngineHost.RunFrames(2);
        Assert.True(Fighter(0).isHoldingLoot);
        EngineHost.RunSeconds(1f);
        Assert.InRange(Manager.lootScores[0], 45f, 55f);
        Assert.Equal(0f, Manager.lootScores[1]);
        Assert.InRange(int.Parse(Fighter(0).GetComponentInChildren<LootHUDHandler>().GetComponentInChildren<tk2dTextMesh>().text.TrimEnd('%')), 40, 55);

        // At 100 the team wins the round; the next starts from empty scores, the loot back at its spawn.
        Assert.True(Until(() => Manager.victoryCounts[0] == 1, 2f));
        Assert.True(Until(() => Manager.getCurrentState() == State.CHARACTER_INTRODUCTION, 6f));
        Assert.True(InGame(8f));
        Assert.Equal(new[] { 1, 0, 0, 0 }, Manager.victoryCounts);
        Assert.Equal(new float[4], Manager.lootScores);
        Assert.False(Fighter(0).isHoldingLoot);
        Assert.Null(Fighter(0).GetComponentInChildren<LootHUDHandler>());
        loot = Object.FindObjectOfType<LootItem>();
        Assert.Equal(spawn.x, loot.transform.position.x);

        // The second round won makes the match: the winner's closing line, then Victory.
        Fighter(0).SetPosition(loot.transform.position);
        Assert.True(Until(() => Manager.getCurrentState() == State.GAME_OVER, 4f));
        Assert.Equal(new[] { 2, 0, 0, 0 }, Manager.victoryCounts);
        Assert.Equal("CHAR_MAURICE", GameStatusManager.instance.Get<Character>("Winner").name);
        Assert.Equal("CHAR_CESAR", GameStatusManager.instance.Get<Character>("Loser").name);
        Outro();
        Assert.True(Until(() => loaded.Contains("Victory"), 10f));

        // With the first fighter in the second team, that team wins by his loot.
        Rules("KEEP_THE_LOOT", 1, 60, "1", new[] { 0, 1 }, 0, new[] { 1, 0 });
        EngineHost.LoadSceneNow("LevelDM");
        Assert.True(InGame(3f));
        Fighter(0).SetPosition(Object.FindObjectOfType<LootItem>().transform.position);
        Assert.True(Until(() => Manager.getCurrentState() == State.GAME_OVER, 4f));
        Assert.Equal(new[] { 0, 1, 0, 0 }, Manager.victoryCounts);
        Assert.Equal("CHAR_MAURICE", GameStatusManager.instance.Get<Character>("Winner").name);
    }

    [Fact]
    public void PracticeRefillsTheLifeOfEveryFighter()
    {
        // As the menu's Practice item sets it; the keyboard and a pad join and pick.
        foreach (var value in new[] { ("mode", "PRACTICE"), ("team", "false"), ("levelScene", "LevelPractice"), ("stage", "Stage"), ("level", "0"), ("speed", "1"), ("timeLimit", "-1") })
            P.SetValue(value.Item1, value.Item2);
        EngineHost.LoadSceneNow("CharacterSelect");
        EngineHost.RunFrames(3);
        InputDevice pad = Plug("Pad");
        Press(KeyCode.UpArrow);
        Press(KeyCode.Space, 2);
        Pad(pad, InputControlType.Action1);
        Pad(pad, InputControlType.Action1);
        Press(KeyCode.Return);
        Assert.True(Until(() => loaded.Contains("LevelPractice"), 2f));
        Assert.IsType<PlayerManagerPractice>(Manager);
        Assert.Equal(new[] { new[] { 0 }, new[] { 1 }, new int[0], new int[0] }, P.teams);

        Assert.True(InGame(3f));
        Assert.False(Manager.timerView.activeSelf);
        Kill(0, 1);
        EngineHost.RunSeconds(2f);
        Assert.Equal(100f, Fighter(1).lifeGaugeManager.gauge_current);
        Assert.False(Fighter(1).isDying());
        Assert.Equal(State.IN_GAME, Manager.getCurrentState());
    }

    [Fact]
    public void PartyStoryChaptersRunOverRandomWorldsToTheirResultsAndEndInVictory()
    {
        // Two players, the keyboard and a pad, over two chapters of one round.
        Rules("STORY", 1, 60, "1", new[] { 0, 1 });
        P.SetValue("nbChapters", "2");
        InputDevice pad = P.playerActions[1].Device;
        EngineHost.LoadSceneNow("CharacterSelect");
        EngineHost.RunFrames(3);
        Press(KeyCode.Space);
        Pad(pad, InputControlType.Action1);
        Press(KeyCode.Return);
        Assert.True(Until(() => loaded.Contains("ChapterTitle"), 2f));
        StoryModeManager story = Object.FindObjectOfType<StoryModeManager>();
        Assert.Equal(2, story.levels.Select(l => l.world.name).Distinct().Count());
        IngameStatsHandler[] stats = { GameObject.Find("IngameStatsHandler0").GetComponent<IngameStatsHandler>(), GameObject.Find("IngameStatsHandler1").GetComponent<IngameStatsHandler>() };

        // The chapter's card, then its level.
        EngineHost.RunFrames(2);
        Assert.Equal("CHAPTER 1", Text("ChapterTm"));
        Assert.Equal("leveltitle_" + story.levels[0].world.name, Sprite("LevelNameSprite"));
        Assert.True(Until(() => loaded.Contains("LevelDM"), 4f));
        Assert.Equal(story.levels[0].stage, P.GetValue("stage"));
        Assert.True(InGame(3f));

        // The chapter won goes to its results: each player's stats, the winner's stars and rewards.
        Kill(0, 1);
        Outro();
        Assert.True(Until(() => loaded.Contains("ChapterResults"), 8f));
        Assert.Equal(1, story.currentLevel);
        Assert.Equal(1, stats[0].kills_session);
        EngineHost.RunSeconds(1f);
        Assert.Equal("WINNER", GameObject.Find("PlayerStats0/Stats/WinnerTm").GetComponent<tk2dTextMesh>().text);
        Assert.Equal("LOSER", GameObject.Find("PlayerStats1/Stats/WinnerTm").GetComponent<tk2dTextMesh>().text);
        Assert.True(Until(() => Text("PlayerStats0/PressAKey") != "" && Text("PlayerStats1/PressAKey") != "", 10f));
        Assert.True(stats[0].totalStars >= 2);
        Assert.NotEmpty(stats[0].rewards);
        Press(KeyCode.Space);
        Pad(pad, InputControlType.Action1);

        // The last chapter: its rewards are given at the start of the round.
        Assert.True(Until(() => loaded.Count(n => n == "ChapterTitle") == 2, 2f));
        EngineHost.RunFrames(2);
        Assert.Equal("FINAL CHAPTER", Text("ChapterTm"));
        Assert.True(Until(() => loaded.Count(n => n == "LevelDM") == 2, 4f));
        Assert.Equal(story.levels[1].stage, P.GetValue("stage"));
        Assert.True(InGame(3f));
        Assert.Empty(stats[0].rewards);
        Kill(1, 0);
        Outro();

        // Its results turn to the totals, then the run ends in Victory and back to the menu.
        Assert.True(Until(() => loaded.Count(n => n == "ChapterResults") == 2, 8f));
        Assert.True(Until(() => Text("PlayerStats0/PressAKey") != "" && Text("PlayerStats1/PressAKey") != "", 10f));
        Press(KeyCode.Space);
        Pad(pad, InputControlType.Action1);
        Assert.True(Until(() => GameObject.Find("PlayerStats0/Finals") != null && Text("PlayerStats1/PressAKey") != "", 8f));
        Assert.Equal("1", Text("PlayerStats0/Finals/StatKillTmFinal"));
        Press(KeyCode.Space);
        Pad(pad, InputControlType.Action1);
        Assert.True(Until(() => loaded.Contains("Victory"), 2f));
        Assert.Null(Object.FindObjectOfType<StoryModeManager>());
        Assert.True(Until(() => loaded.Contains("Menu"), 4f));
    }
}
