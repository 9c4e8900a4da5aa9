/*
 * Plays the story mode through with key presses. OpenStory goes from the title through the menu
 * into the Story scene. PlayChapter turns the chapter's pages until the LevelDM fight loads,
 * StartFight steps through the intro lines until the match is in game, and EndFight forces the two
 * lost rounds that end the fight. The tests chain these in that order and check the saved chapter
 * in PlayerPrefs, the match settings left in PermanentGameProperties, the texts and sprites shown,
 * and the time scale while paused.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The story mode (chapters on the Story scene, their fights) and its in-fight dialogs.</summary>
public class StoryTests : TestHost
{
    /// <summary>
    /// xUnit builds a new instance for each test, so every test boots the services and reseeds the
    /// random generator with 8 before it runs.
    /// </summary>
    public StoryTests() { Scenes.Boot(); EngineHost.SetRandomSeed(8); }

    /// <summary>
    /// The menu view that has focus. It is null when no menu is open, as it is right after a
    /// resume.
    /// </summary>
    static MenuHandler View => MenuManager.instance.currentMenuView;
    /// <summary>
    /// Name of the highlighted item of the focused view. This throws when no menu is shown, because
    /// View is then null.
    /// </summary>
    static string Item => View.m_items[View.currentItem].m_menuOption.m_name;
    static bool Showing(string a_menu) => MenuManager.instance.m_menus[a_menu].m_view == View;
    /// <summary>
    /// GameObject.Find only finds active objects, so this throws when the named object is hidden or
    /// missing.
    /// </summary>
    static string Sprite(string a_name) => GameObject.Find(a_name).GetComponent<tk2dSprite>().CurrentSpriteName;
    /// <summary>
    /// False both for missing and for inactive objects. The loops use it to tell whether NextTm,
    /// the sign that a page is fully typed, is shown.
    /// </summary>
    static bool Active(string a_name) => GameObject.Find(a_name) != null;

    /// <summary>From the title to the menu, then its Story item (and Continue when a chapter is saved).</summary>
    void OpenStory()
    {
        EngineHost.LoadSceneNow("MainTitle");
        EngineHost.RunFrames(2);
        Press(KeyCode.Return);
        Assert.True(EngineHost.RunUntil(() => loaded.Contains("Menu"), 1f));
        // The pause lets the menu finish appearing before Space takes its focused item.
        EngineHost.RunSeconds(1f);
        Press(KeyCode.Space);
        EngineHost.RunSeconds(1f);
        // With a saved chapter, the first Space opens a choice whose focused item must be
        // Continue, and a second Space takes it. Otherwise Story loads on the first press.
        if (!loaded.Contains("Story"))
        {
            Assert.Equal("Continue", Item);
            Press(KeyCode.Space);
        }
        Assert.True(EngineHost.RunUntil(() => loaded.Contains("Story"), 2f));
    }

    /// <summary>Jump on each page of the chapter, until its fight loads.</summary>
    void PlayChapter()
    {
        // Bounded at 1200 steps so a stuck page fails the assertion instead of looping forever.
        // Each step either presses Space on a finished page or lets one frame pass while the page
        // types.
        for (int i = 0; i < 1200 && !loaded.Contains("LevelDM"); i++)
        {
            if (Active("NextTm")) Press(KeyCode.Space);
            else EngineHost.RunFrames(1);
        }
        Assert.Contains("LevelDM", loaded);
    }

    /// <summary>The fight's first round starts with the chapter's intro lines: Jump on each, then the countdown runs.</summary>
    static void StartFight()
    {
        PlayerManager fight = Object.FindObjectOfType<PlayerManager>();
        Assert.True(EngineHost.RunUntil(() => Active("DialogObject"), 2f));
        // Presses through the intro lines while the match is in CHARACTER_INTRODUCTION, for at
        // most 300 steps. After that the countdown gets up to 5 seconds to reach IN_GAME.
        for (int i = 0; i < 300 && fight.getCurrentState() == ConstantDefs._MATCH_MAKING_STATES.CHARACTER_INTRODUCTION; i++)
        {
            if (Active("NextTm")) Press(KeyCode.Space);
            else EngineHost.RunFrames(1);
        }
        Assert.True(EngineHost.RunUntil(() => fight.getCurrentState() == ConstantDefs._MATCH_MAKING_STATES.IN_GAME, 5f));
    }

    /// <summary>
    /// The fight's end, as the game reaches it: in each of the chapter's two rounds the loser takes a
    /// finishing blow (its KO plays, then the round ends); the last round's winner pauses the match
    /// and the chapter's outro runs.
    /// </summary>
    static void EndFight(int a_loser)
    {
        PlayerManager fight = Object.FindObjectOfType<PlayerManager>();
        // Two rounds, matching the nbWinningRounds of 2 that the chapter sets.
        for (int round = 0; round < 2; round++)
        {
            Assert.True(EngineHost.RunUntil(() => fight.getCurrentState() == ConstantDefs._MATCH_MAKING_STATES.IN_GAME, 10f));
            // Players are indices 0 and 1, so 1 - a_loser is the other fighter. EndFight(0) makes
            // the human player lose, and EndFight(1) makes the CPU lose.
            PlayerControlScript victim = fight.getPlayer(a_loser), killer = fight.getPlayer(1 - a_loser);
            // Leaves the loser at 1 life point (from 100 it spends 99), so the melee hit that
            // follows ends the round.
            victim.lifeGaugeManager.spendGauge(victim.lifeGaugeManager.gauge_current - 1);
            victim.GetComponent<ShootablePlayerScript>().hit(killer.GetComponentInChildren<MeleeWeaponScript>(), killer.transform.position, victim.transform.position, true, true);
            Assert.True(EngineHost.RunUntil(() => fight.getCurrentState() == ConstantDefs._MATCH_MAKING_STATES.END_GAME, 5f));
        }
        // After the last round the outro dialog appears with the time scale near zero, which is
        // how the pause shows.
        Assert.True(EngineHost.RunUntil(() => Active("DialogObject"), 3f));
        Assert.True(Time.timeScale < 0.001f);
    }

    [Fact]
    public void ContinueOpensTheSavedChapterWhoseScreensLeadToItsFightWhichIsRetriedWhenLostAndGoesOnWhenWon()
    {
        // Saves chapter 3, so the menu offers Continue and the Story scene opens at that chapter.
        PlayerPrefs.SetInt(ConstantDefs.STORY_CHAPTER, 3);
        OpenStory();
        Assert.Equal(3, PermanentGameProperties.instance.m_StoryChapter);
        EngineHost.RunSeconds(1.5f);
        // A continued story skips the StartPanel logo that a new one shows.
        Assert.False(Active("StartPanel"));
        Assert.Equal("Chapter 3", Text("ChapterTm"));
        Assert.Equal(En("CHAPTER_3_TITLE"), Text("ChapterTitle"));
        Assert.Equal("levelimage_3", Sprite("LevelPictureSprite"));
        Assert.Equal("charselect_fox", Sprite("CharacterImage"));

        // The card's clip ends it; the first page then types out.
        Assert.True(EngineHost.RunUntil(() => !Active("Chapter"), 5f));
        EngineHost.RunSeconds(0.7f);
        string page = En("STORY_3_1");
        // Partway through typing: the shown text has at least one character, fewer than the whole
        // page, and is a prefix of it.
        Assert.InRange(Text("MainText").Length, 1, page.Length - 1);
        Assert.StartsWith(Text("MainText"), page);
        Assert.False(Active("NextTm"));
        Assert.Equal("story_3", Sprite("MainImage"));
        // The first press completes the typing at once and shows NextTm. The next press turns the
        // page.
        Press(KeyCode.Space);
        Assert.Equal(page, Text("MainText"));
        Assert.True(Active("NextTm"));

        // The next page: a photo, and its text beside it.
        Press(KeyCode.Space);
        EngineHost.RunFrames(4);
        // The photo page leaves MainText empty and types its text into ImageText instead.
        Assert.Equal("", Text("MainText"));
        Assert.Equal("photo_3", GameObject.Find("StoryImage(Clone)").transform.FindChild("Image").GetComponent<tk2dSprite>().CurrentSpriteName);
        EngineHost.RunSeconds(3f);
        Assert.Equal(En("STORY_3_2"), Text("ImageText"));
        Press(KeyCode.Space);
        Assert.True(EngineHost.RunUntil(() => loaded.Contains("LevelDM"), 1f));
        PermanentGameProperties p = PermanentGameProperties.instance;
        // The chapter sets up character 0 for the human against character 3 for the CPU, on
        // separate teams, with slots 3 and 4 unused (-1). Player 1 reads the menu's actions.
        Assert.Equal(new[] { 0, 3, -1, -1 }, p.playerCharacters);
        Assert.Equal(new[] { CharacterSelectorMode.PLAYER, CharacterSelectorMode.CPU }, p.playerModes.Take(2));
        Assert.Equal(new[] { 0, 1, -1, -1 }, p.playerTeams);
        Assert.Equal(("Stage_Lab", "3", "2"), (p.GetValue("stage"), p.GetValue("level"), p.GetValue("nbWinningRounds")));
        Assert.Same(p.menuActions, p.playerActions[0]);

        // The first round opens on the chapter's intro: the opponent speaks, then Maurice.
        Assert.True(EngineHost.RunUntil(() => Active("DialogObject"), 2f));
        EngineHost.RunSeconds(2f);
        // The dialog text and the speaker's name are compared together as one tuple.
        Assert.Equal((En("DLG_3_IN_1"), En("CHAR_FOX")), (Text("DialogText"), Text("Name")));
        Press(KeyCode.Space);
        EngineHost.RunSeconds(1f);
        Assert.Equal((En("DLG_3_IN_2"), En("CHAR_MAURICE")), (Text("DialogText"), Text("Name")));
        StartFight();

        // The human loses both rounds. The lose line then leads to StoryGameover, whose Retry
        // loads LevelDM a second time.
        EndFight(0);
        EngineHost.RunSeconds(2f);
        Assert.Equal(En("DLG_3_LOSE"), Text("DialogText"));
        Press(KeyCode.Space);
        EngineHost.RunSeconds(1f);
        Assert.True(Showing("StoryGameover"));
        Assert.Equal("Retry", Item);
        Press(KeyCode.Space);
        Assert.True(EngineHost.RunUntil(() => loaded.Count(n => n == "LevelDM") == 2, 3f));

        StartFight();
        // This time the CPU loses. After the win line and a further press, Story reloads and the
        // saved chapter moves from 3 to 4.
        EndFight(1);
        EngineHost.RunSeconds(2f);
        Assert.Equal(En("DLG_3_WIN"), Text("DialogText"));
        Press(KeyCode.Space);
        EngineHost.RunFrames(6);
        Press(KeyCode.Space);
        Assert.True(EngineHost.RunUntil(() => loaded.Count(n => n == "Story") == 2, 2f));
        Assert.Equal(4, PlayerPrefs.GetInt(ConstantDefs.STORY_CHAPTER));
        // Chapter 4 goes straight to its fight.
        Assert.True(EngineHost.RunUntil(() => loaded.Count(n => n == "LevelDM") == 3, 2f));
    }

    [Fact]
    public void ANewStoryOpensOnTheLogoThenPauseFreezesItUntilResumedAndQuittingFromItGoesBackToTheMenuAtFullSpeedWhereStoryPlaysItAgain()
    {
        // No chapter is saved by this test, and the story opens at chapter 1, starting with the
        // StartPanel logo.
        OpenStory();
        Assert.Equal(1, PermanentGameProperties.instance.m_StoryChapter);
        Assert.True(Active("StartPanel"));
        Assert.True(EngineHost.RunUntil(() => !Active("StartPanel"), 7f));
        Assert.True(EngineHost.RunUntil(() => Active("Chapter"), 2f));
        Assert.True(EngineHost.RunUntil(() => Text("MainText").Length > 0, 5f));

        // Return opens StoryPause. The typed text stays the same for a second because the time
        // scale is near zero. A second Return resumes at full speed, closes the menu, and typing
        // continues.
        Press(KeyCode.Return);
        string typed = Text("MainText");
        EngineHost.RunSeconds(1f);
        Assert.Equal(typed, Text("MainText"));
        Assert.True(Showing("StoryPause"));
        Assert.True(Time.timeScale < 0.001f);
        Press(KeyCode.Return);
        EngineHost.RunSeconds(0.2f);
        Assert.Equal(1f, Time.timeScale);
        Assert.Null(View);
        Assert.True(Text("MainText").Length > typed.Length);

        // Escape opens the pause menu again, and Down moves the focus to Quit. Quitting must
        // restore a time scale of 1 on the way back to Menu.
        Press(KeyCode.Escape);
        EngineHost.RunSeconds(0.5f);
        Press(KeyCode.DownArrow);
        Assert.Equal("Quit", Item);
        Press(KeyCode.Space);
        Assert.True(EngineHost.RunUntil(() => loaded.Count(n => n == "Menu") == 2, 2f));
        Assert.Equal(1f, Time.timeScale);

        // The chapter left plays again on the next visit.
        EngineHost.RunSeconds(1f);
        // One Space is enough here, with no Continue step, and the chapter card shows again.
        Press(KeyCode.Space);
        Assert.True(EngineHost.RunUntil(() => loaded.Count(n => n == "Story") == 2, 2f));
        Assert.True(EngineHost.RunUntil(() => Active("Chapter"), 9f));
    }

    [Fact]
    public void TheLastChapterEndsOnTheEndPanelWhichLeavesForTheMenu()
    {
        // Chapter 8 ends on EndPanel instead of a fight, so the loop watches for that panel rather
        // than for LevelDM.
        PlayerPrefs.SetInt(ConstantDefs.STORY_CHAPTER, 8);
        OpenStory();
        for (int i = 0; i < 1200 && !Active("EndPanel"); i++)
        {
            if (Active("NextTm")) Press(KeyCode.Space);
            else EngineHost.RunFrames(1);
        }
        Assert.True(Active("EndPanel"));
        Assert.Equal(En("STORY_END"), Text("EndText"));
        Press(KeyCode.Space);
        Assert.True(EngineHost.RunUntil(() => loaded.Count(n => n == "Menu") == 2, 2f));
        // Leaving through the end panel leaves the saved chapter at 8.
        Assert.Equal(8, PlayerPrefs.GetInt(ConstantDefs.STORY_CHAPTER));
    }

    [Fact]
    public void AFightDialogShowsTheFaceAndTypesTheLineThenOffersItsChoicesWhoseBranchGoesOnAndAKeySkipsTheTyping()
    {
        PlayerPrefs.SetInt(ConstantDefs.STORY_CHAPTER, 3);
        OpenStory();
        PlayChapter();
        StartFight();

        // The CPU loses, so the outro opens on the opponent's KO face on the right, with the left
        // face made clear.
        EndFight(1);
        EngineHost.RunFrames(8);
        Assert.True(Active("DialogObject"));
        Assert.Equal(En("CHAR_FOX"), Text("Name"));
        Assert.Equal("dialoghead_3_ko", Sprite("FaceRight0"));
        Assert.Equal(Color.white, GameObject.Find("FaceRight0").GetComponent<tk2dSprite>().color);
        Assert.Equal(Color.clear, GameObject.Find("FaceLeft0").GetComponent<tk2dSprite>().color);
        // Eight frames in, the line is still typing and no choice is offered yet.
        Assert.InRange(Text("DialogText").Length, 1, En("DLG_3_WIN").Length - 1);
        Assert.Equal("", Text("Option0"));

        EngineHost.RunSeconds(3f);
        Assert.Equal(En("DLG_3_WIN"), Text("DialogText"));
        // Two choices fill Option0 and Option1, and the other slots stay empty. The first choice
        // starts selected, and Down moves the selected colour to the second.
        Assert.Equal(new[] { En("DLG_3_ASK"), En("DLG_3_LEAVE"), "", "" }, Enumerable.Range(0, 4).Select(i => Text("Option" + i)));
        Assert.Equal(ConstantDefs.COLOR_SELECTED, GameObject.Find("Option0").GetComponent<tk2dTextMesh>().color);
        Press(KeyCode.DownArrow);
        Assert.Equal(ConstantDefs.COLOR_SELECTED, GameObject.Find("Option1").GetComponent<tk2dTextMesh>().color);
        Assert.Equal(ConstantDefs.COLOR_UNSELECTED, GameObject.Find("Option0").GetComponent<tk2dTextMesh>().color);
        // Choosing the second option branches to the DLG_3_BYE line.
        Press(KeyCode.Space);

        // The branch of the chosen line answers; a press while it types shows it whole and goes on.
        EngineHost.RunFrames(6);
        Assert.Equal("", Text("Option0"));
        Assert.InRange(Text("DialogText").Length, 1, En("DLG_3_BYE").Length - 1);
        // A press during typing shows the whole line at once, and the story then goes on to reload
        // Story.
        Press(KeyCode.Space);
        Assert.Equal(En("DLG_3_BYE"), Text("DialogText"));
        Assert.True(EngineHost.RunUntil(() => loaded.Count(n => n == "Story") == 2, 2f));
        // The in-memory chapter advances to 4 along with the saved one.
        Assert.Equal(4, PermanentGameProperties.instance.m_StoryChapter);
    }
}
