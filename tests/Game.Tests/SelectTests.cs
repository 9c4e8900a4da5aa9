using System.Linq;
using InControl;
using UnityEngine;
using Xunit;

public class SelectTests : MatchHost
{
    static CharacterSelectorHandler[] Slots => Object.FindObjectsOfType<CharacterSelectorHandler>().OrderBy(s => s.playerId).ToArray();

    [Fact]
    public void CharacterSelectJoinsADeviceCyclesSlotsPicksAtRandomAndOffersToQuit()
    {
        P.SetValue("mode", "SHOOTOUT");
        EngineHost.LoadSceneNow("CharacterSelect");
        EngineHost.RunFrames(3);
        InputDevice pad = Plug("Pad");
        Assert.Equal(4, Slots.Length);
        Assert.All(Slots, s => Assert.Equal(CharacterSelectorMode.OFF, s.Mode));

        // A pad joins in the first free slot, then browses and picks its fighter.
        Pad(pad, InputControlType.Action1);
        CharacterSelectorHandler first = Slots[0];
        Assert.Equal(CharacterSelectorMode.PLAYER, first.Mode);
        Assert.Same(pad, P.playerActions[0].Device);
        Pad(pad, InputControlType.DPadRight);
        Pad(pad, InputControlType.Action1);
        Assert.False(first.choosable);
        Assert.Equal(1, first.getCurrentItem());

        // The keyboard's cursor stepped aside to the last slot: the bumpers cycle it through the
        // computer's levels and off again.
        CharacterSelectorHandler last = Slots[3];
        Press(KeyCode.UpArrow);
        var cycle = new System.Collections.Generic.List<string>();
        foreach (KeyCode bumper in new[] { KeyCode.RightShift, KeyCode.RightShift, KeyCode.RightShift, KeyCode.RightShift, KeyCode.LeftShift, KeyCode.LeftShift })
        {
            Press(bumper);
            cycle.Add(P.playerModes[3] == CharacterSelectorMode.CPU ? "CPU " + P.cpuLevels[3] : P.playerModes[3].ToString());
        }
        Assert.Equal(new[] { "CPU EASY", "CPU MEDIUM", "CPU HARD", "OFF", "CPU HARD", "CPU MEDIUM" }, cycle);
        Assert.Equal(CharacterSelectorMode.CPU, last.Mode);

        // Shoot picks the computer's fighter at random, never one taken (this draw lands on one
        // that is not locked either).
        EngineHost.SetRandomSeed(1);
        Press(KeyCode.A);
        Assert.True(last.m_randomLocked);
        Assert.True(Until(() => !last.choosable, 4f));
        Assert.NotEqual(1, last.getCurrentItem());

        // Shield offers to quit; Shield again stays.
        Press(KeyCode.S);
        Assert.NotNull(GameObject.Find("CenterPoint/QuitPopup(Clone)"));
        Press(KeyCode.S);
        EngineHost.RunFrames(1);
        Assert.Null(GameObject.Find("CenterPoint/QuitPopup(Clone)"));

        // Start: a versus goes on to the team panel, each fighter on its own team.
        Press(KeyCode.Return);
        Assert.True(Until(() => GameObject.Find("PanelTeam") != null, 1f));
        Assert.Equal(new[] { 1, -1, -1, last.getCurrentItem() }, P.playerCharacters);
        Assert.Equal(new[] { 0, -1, -1, 3 }, P.playerTeams);
        Assert.Equal(CPULevel.MEDIUM, P.cpuLevels[3]);
        Assert.Equal(2, Object.FindObjectsOfType<TeamSelectorHandler>().Length);
    }

    [Fact]
    public void WithEverySlotHeldByAPadTheKeyboardCursorStaysOnItsSlot()
    {
        P.SetValue("mode", "SHOOTOUT");
        EngineHost.LoadSceneNow("CharacterSelect");
        EngineHost.RunFrames(3);
        InputDevice[] pads = Enumerable.Range(0, 4).Select(i => Plug("Pad" + i)).ToArray();
        foreach (InputDevice pad in pads) Pad(pad, InputControlType.Action1);
        Assert.All(Slots, s => Assert.Equal(CharacterSelectorMode.PLAYER, s.Mode));

        // The cursor sits on the last joined slot; a step aside finds no other and leaves its pad on it.
        var step = new System.Threading.Thread(() => { Press(KeyCode.UpArrow); Press(KeyCode.LeftArrow); }) { IsBackground = true };
        step.Start();
        Assert.True(step.Join(5000));
        Assert.Same(pads[3], Slots[3].inputDevice.Device);
    }

    [Fact]
    public void TeamAndLevelSelectMovePlayersAcrossTeamsAndStoreTheChosenLevel()
    {
        // Back from a match by the victory menu's level select: the keyboard's Maurice against
        // the computer's Cesar.
        Rules("SHOOTOUT", 1, 60, "1", new[] { 0, 1 }, 1);
        P.SetValue("team", "true");
        P.SetValue("Tips", "1");
        P.m_DirectToLevelSelect = true;
        EngineHost.LoadSceneNow("CharacterSelect");
        EngineHost.RunFrames(3);

        // The level panel opens first; its carousel holds the worlds of the mode.
        Assert.NotNull(GameObject.Find("PanelLevel"));
        Assert.Null(GameObject.Find("PanelCharacter"));
        Assert.Equal(8, Object.FindObjectsOfType<tk2dSprite>().Count(t => t.name == "LevelImage(Clone)"));
        Assert.Equal(LocalizationManager.instance.GetText("LVL_0"), Text("LevelNameTm"));

        // Shield goes back to the teams, where the keyboard moves its fighter across them: on the
        // computer's team there is no match to start.
        Press(KeyCode.S);
        Assert.NotNull(GameObject.Find("PanelTeam"));
        Assert.Equal(2, Object.FindObjectsOfType<TeamSelectorHandler>().Length);
        Press(KeyCode.RightArrow);
        Assert.Equal(1, P.playerTeams[0]);
        Assert.Null(GameObject.Find("StartSelectTm"));
        Press(KeyCode.RightArrow);
        Assert.Equal(2, P.playerTeams[0]);
        Assert.NotNull(GameObject.Find("StartSelectTm"));
        Press(KeyCode.Return);
        Assert.True(Until(() => GameObject.Find("PanelLevel") != null, 1f));
        Assert.Equal(new[] { new int[0], new[] { 1 }, new[] { 0 }, new int[0] }, P.teams);

        // The carousel steps to the next world; Jump stores its stage and level and goes on
        // through the loading screen.
        Press(KeyCode.RightArrow);
        EngineHost.RunSeconds(0.4f);
        Assert.Equal(LocalizationManager.instance.GetText("LVL_1"), Text("LevelNameTm"));
        Press(KeyCode.Space);
        Assert.Equal("Stage_Air", P.GetValue("stage"));
        Assert.Equal("1", P.GetValue("level"));
        Assert.True(Until(() => loaded.Contains("Loading"), 2f));
    }
}
