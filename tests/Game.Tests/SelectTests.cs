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
        InputDevice pad = new InputDevice("Pad");
        InputManager.AttachDevice(pad);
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

        // Shoot picks the computer's fighter at random, never one taken.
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
}
