using System.Linq;
using UnityEngine;
using Xunit;

public class TutorialTests : TestHost
{
    public TutorialTests() { Scenes.Boot(); EngineHost.SetRandomSeed(8); }

    /// <summary>
    /// The learner's progress: steps 1 and 2 by going into the stage's event thrower of that step
    /// (the physics raises the contact), 3, 4, 7 and 8 as the tutorial's own counters set them.
    /// </summary>
    static void Reach(int a_step)
    {
        if (a_step == 1 || a_step == 2) Touch(a_step);
        else GameStatusManager.instance.Set("TutorialStep", a_step);
        EngineHost.RunFrames(4);
    }

    static void Touch(int a_step) => Object.FindObjectOfType<PlayerManagerTutorial>().getPlayer(0)
        .SetPosition(Object.FindObjectsOfType<EventThrower>().Single(t => t.numEvent == a_step).transform.position);

    /// <summary>The learner raises the shield as the opponent's next shot starts, and lowers it after.</summary>
    static void Block(PlayerControlScript a_opponent)
    {
        Assert.True(EngineHost.RunUntil(() => !a_opponent.readyToFire, 3f));
        EngineHost.SetKey(KeyCode.S, true);
        EngineHost.RunSeconds(0.2f);
        EngineHost.SetKey(KeyCode.S, false);
        Assert.True(EngineHost.RunUntil(() => a_opponent.readyToFire, 3f));
    }

    [Fact]
    public void EachStepShowsItsTextAndUnlocksTheNextMoveAndTheEndCompletesTheTutorialAndReturnsToTheMenu()
    {
        EngineHost.LoadSceneNow("MainTitle");
        EngineHost.RunFrames(2);
        Press(KeyCode.Return);
        Assert.True(EngineHost.RunUntil(() => loaded.Contains("Menu"), 1f));
        EngineHost.RunSeconds(1f);
        // A step left from an earlier run of the tutorial.
        GameStatusManager.instance.Set("TutorialStep", 9);
        Press(KeyCode.DownArrow, 4);
        Assert.Equal("Tutorial", MenuManager.instance.currentMenuView.m_items[MenuManager.instance.currentMenuView.currentItem].m_menuOption.m_name);
        Press(KeyCode.Space);
        Assert.True(EngineHost.RunUntil(() => loaded.Contains("LevelTutorial"), 2f));

        Assert.True(EngineHost.RunUntil(() => Text("TutorialTitleTm") == "MOVE", 3f));
        Assert.Equal(("MOVE", En("TUTORIAL_MOVE")), (Text("TutorialTitleTm"), Text("TutorialTm")));
        Assert.Equal(0, GameStatusManager.instance.Get<int>("TutorialStep"));
        PlayerManagerTutorial tutorial = Object.FindObjectOfType<PlayerManagerTutorial>();
        PlayerControlScript learner = tutorial.getPlayer(0), opponent = tutorial.getPlayer(1);
        Assert.Same(PermanentGameProperties.instance.menuActions, learner.m_Actions);
        Assert.True(learner.preventJetpacking && learner.preventShooting && learner.GetComponent<ShieldHandler>().preventShielding);
        Assert.True(opponent.preventControlHandling);

        // A goal ahead of the step waits until its step is awaited.
        Touch(5);
        EngineHost.RunFrames(4);
        Assert.Equal(0, GameStatusManager.instance.Get<int>("TutorialStep"));
        Reach(1);
        Assert.Equal(("JETPACK", En("TUTORIAL_JETPACK")), (Text("TutorialTitleTm"), Text("TutorialTm")));
        Assert.False(learner.preventJetpacking);
        Assert.True(learner.preventShooting);
        Reach(2);
        Assert.Equal("SHOOT", Text("TutorialTitleTm"));
        Assert.False(learner.preventShooting);
        Reach(3);
        Assert.Equal("THROW", Text("TutorialTitleTm"));
        Reach(4);
        Assert.Equal("SWITCH", Text("TutorialTitleTm"));
        Assert.True(learner.GetComponent<ShieldHandler>().preventShielding);

        // The door stops the learner on the way from the depot to the goal beyond it until the
        // switch opens it; then the opponent starts firing at the learner, who may now shield.
        learner.SetPosition(new Vector3(-140, -250, 0));
        EngineHost.SetKey(KeyCode.LeftArrow, true);
        EngineHost.RunSeconds(1f);
        Assert.True(learner.transform.position.x > GameObject.Find("TutorialDoor").transform.position.x);
        learner.SetPosition(GameObject.Find("DoorSwitch").transform.position);
        EngineHost.RunSeconds(1.5f);
        Assert.True(EngineHost.RunUntil(() => GameStatusManager.instance.Get<int>("TutorialStep") == 5, 2f));
        EngineHost.SetKey(KeyCode.LeftArrow, false);
        EngineHost.RunFrames(4);
        Assert.Equal(("SHIELD (0/2)", En("TUTORIAL_SHIELD")), (Text("TutorialTitleTm"), Text("TutorialTm")));
        Assert.False(learner.GetComponent<ShieldHandler>().preventShielding);
        // Two blocks, the shield raised as each shot comes, stop the shots and open the super shot.
        for (int i = 0; i < 2; i++) Block(opponent);
        Assert.Equal("SUPER SHOT (0/3)", Text("TutorialTitleTm"));
        EngineHost.RunSeconds(3f);
        Assert.True(opponent.readyToFire);
        // The opponent fires again for the counters, which need an incoming shot.
        Reach(7);
        Assert.Equal("SUPER COUNTER (0/2)", Text("TutorialTitleTm"));
        Assert.True(EngineHost.RunUntil(() => !opponent.readyToFire, 3f));
        Reach(8);
        Assert.Equal("SUPER ATTACK", Text("TutorialTitleTm"));
        // The countdown releases the opponent; the win (a finishing blow) is the last step.
        Assert.True(EngineHost.RunUntil(() => !opponent.preventControlHandling, 3f));
        opponent.lifeGaugeManager.spendGauge(opponent.lifeGaugeManager.gauge_current - 1);
        opponent.GetComponent<ShootablePlayerScript>().hit(learner.GetComponentInChildren<MeleeWeaponScript>(), learner.transform.position, opponent.transform.position, true, true);
        Assert.True(EngineHost.RunUntil(() => Text("TutorialTitleTm") == "WELL DONE", 6f));
        EngineHost.RunFrames(4);
        Assert.Equal(("WELL DONE", En("TUTORIAL_END")), (Text("TutorialTitleTm"), Text("TutorialTm")));
        Assert.False(ProgressionManager.instance.m_achievements["TUTORIAL"].Locked);
        // The unlocked achievement's popup waits for a key.
        for (int i = 0; i < 20 && loaded.Count(n => n == "Menu") < 2; i++) Press(KeyCode.Space, 15);
        Assert.Equal("Menu", loaded.Last());
    }
}
