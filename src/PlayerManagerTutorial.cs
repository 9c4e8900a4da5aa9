/*
 * Runs the scripted tutorial for player 0 against a locked, invincible player 1. startCountDown
 * hides victory displays, stores and hides the scene's crates, fades in from black and fires the
 * "Start" event. ProcessEvent takes a named event and unlocks abilities one at a time. Each step
 * subscribes a handler that counts successes, shows them in the title, unsubscribes itself and
 * writes the next "TutorialStep" value (3, 4, 6, 7, 8, then 9 at the end dialog) to
 * GameStatusManager. startCountDown must run before "Shoot", because m_InitialCrates is only
 * filled there.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class PlayerManagerTutorial : PlayerManager 
{
	public override void startCountDown()
	{
		foreach(SpawningZoneHandler szh in spawningZones)
		{
			szh.HideVictory();
		}
		
		// The crates present at countdown are recorded and deactivated so that the "Shoot" event
		// can bring them back with a pop-in effect.
		ShootableCrateScript[] objs = UnityEngine.Object.FindObjectsOfType<ShootableCrateScript>();
		m_InitialCrates = new List<GameObject>();
		foreach(ShootableCrateScript crate in objs)
		{
			m_InitialCrates.Add(crate.gameObject);
			crate.gameObject.SetActive(false);
		}
		// Player 0 is the learner: life refills on its own, and the super gauge is preloaded so
		// super moves can be practised.
		getPlayer(0).gameObject.AddComponent(typeof(LifeRefillerScript));
		getPlayer(0).superGaugeManager.reloadGaugeTo(50);
		
		blockMaurice();
		
		// Sets the overlay to opaque black, then fades it to transparent over 0.5 seconds with no
		// callback.
		camFade.SetScreenOverlayColor(new Color(0f, 0f, 0f, 1.0f));
		camFade.StartFade(new Color(0f, 0f, 0f, 0.0f), 0.5f, null);

		ProcessEvent("Start");
	}

	protected override void initializePool(Action a_Action = null)
    {
		PoolManager.instance.Initialize("Tutorial", a_Action);
    }

	public override string GetMenuName()
	{
		return "Tutorial";
	}

    public PlayerManagerTutorial()
    {
    }

	//Tutorials events
	private  int shotBlocked;
	/// <summary>
	/// Per-step success counters; nothing here resets them, so they only start from zero on a fresh
	/// instance.
	/// </summary>
	private  int supershotDone;
	private  int counterDone;
	
	/// <summary>
	/// Every event, including an unknown string, first stops player 0's jetpack, clears its
	/// velocity and idles it. The switch then applies the event's unlocks.
	/// </summary>
	public void ProcessEvent(string a_event)
	{
		PlayerControlScript playerControlScript = playerScripts[0];
		SuperHandler superHandler = playerControlScript.GetComponent<SuperHandler>();
		ShieldHandler shieldHandler = playerControlScript.GetComponent<ShieldHandler>();
		playerControlScript.stopJetpack();
		playerControlScript.ResetVelocity();
		playerControlScript.PlayAnimation("Idle", false);
		switch(a_event)
		{
		case "Start":
			// A completion of zero hides the "(n/m)" counter, so the title starts blank.
			DisplayTutorialText(string.Empty, string.Empty, 0);
			// A step left from an earlier tutorial would skip the steps the scene waits for.
			GameStatusManager.instance.Set ("TutorialStep", 0);
			currentState = ConstantDefs._MATCH_MAKING_STATES.IN_GAME;
			NarrativeEngineManager.instance.LaunchScene("Tutorial", true);
			
			// Starts with every ability of player 0 locked; the later events clear these flags one
			// by one.
			playerControlScript.preventShooting = true;
			playerControlScript.preventJetpacking = true;
			superHandler.preventUsingSuper = true;
			superHandler.preventUsingSuperShot = true;
			superHandler.preventUsingSuperCounter = true;
			shieldHandler.preventShielding = true;
			superHandler.preventUsingSuperAttack = true;
			break;
		case "Jetpack":
			playerControlScript.preventJetpacking = false;
			break;
		case "Shoot":
			// Each stored crate is reactivated with a pooled "Apparition" effect placed at z -2.1
			// and played from frame 0.
			foreach(GameObject crate in m_InitialCrates)
			{
				Vector3 newPos = crate.transform.position;
				newPos.z = -2.1f;
				GameObject popup = PoolManager.instance.InstantiatePooled("Apparition", newPos, Quaternion.identity, null);
				popup.GetComponent<tk2dSpriteAnimator>().PlayFromFrame(0);
				crate.SetActive(true);
			}
			playerControlScript.preventShooting = false;
			playerControlScript.onPickupItem += onPickupDynamite;
			break;
		case "MauriceShoot":
			FindObjectOfType<TutorialShootingScript>().startShooting();
			break;
		case "Shield":
			superHandler.preventUsingSuper = false;
			// The shield step also clears preventUsingSuper. Blocks are then counted by
			// blockingPart.
			playerControlScript.GetComponent<ShootablePlayerScript>().onBlock += blockingPart;
			shieldHandler.preventShielding = false;
			break;
		case "End":
			// Records completion before leaving for the "Menu" scene.
			ProgressionManager.instance.UpdateVariable(ConstantDefs.VAR_TUTORIAL_COMPLETE, 1);
			FindObjectOfType<PlayerManager>().quitAndLoadScene("Menu");
			break;
		}
	}
	
	void onPickupDynamite(UnityEngine.Object obj)
	{
		PlayerControlScript playerControlScript = playerScripts[0];
		playerControlScript.stopJetpack();
		playerControlScript.PlayAnimation("Idle", false);
		
		// The object is cast to CountableItemObject. Only an item whose image name contains
		// "dynamite" advances the step; other pickups just idle the player and keep this handler
		// subscribed.
		if(((CountableItemObject)obj).itemImageName.Contains("dynamite"))
		{
			playerControlScript.onPickupItem -= onPickupDynamite;
			
			// After the dynamite pickup, the step waits for the item to be detached (thrown),
			// which sets step 4.
			playerControlScript.onDetachItem += onThrowDynamite;
			GameStatusManager.instance.Set ("TutorialStep", 3);
		}
	}
	
	void onThrowDynamite(UnityEngine.Object obj)
	{
		PlayerControlScript playerControlScript = playerScripts[0];
		playerControlScript.onDetachItem -= onThrowDynamite;
		
		GameStatusManager.instance.Set ("TutorialStep", 4);
	}
	
	void blockingPart(int damage, float direction)
	{
		PlayerControlScript playerControlScript = playerScripts[0];
		SuperHandler superHandler = playerControlScript.GetComponent<SuperHandler>();
		updateCompletion();
		// Each block raises the title counter. Example: the first block gives shotBlocked 1; the
		// second gives 2, which stops the shooter, unlocks super shot and sets step 6.
		if(++shotBlocked >= 2)
		{
			FindObjectOfType<TutorialShootingScript>().stopShooting();
			superHandler.preventUsingSuperShot = false;
			superHandler.onSuperLevel1Processed += superShotDone;
			playerControlScript.GetComponent<ShootablePlayerScript>().onBlock -= blockingPart;
			GameStatusManager.instance.Set ("TutorialStep", 6);
		}
	}

	void superShotDone()
	{
		PlayerControlScript playerControlScript = playerScripts[0];
		SuperHandler superHandler = playerControlScript.GetComponent<SuperHandler>();
		updateCompletion();
		// Three super shots unlock the super counter and hand off to superCounterDone.
		if(++supershotDone >= 3)
		{
			superHandler.preventUsingSuperCounter = false;
			superHandler.onSuperLevel1Processed -= superShotDone;
			superHandler.onSuperCounter += superCounterDone;
			GameStatusManager.instance.Set ("TutorialStep", 7);
		}
	}
	
	void superCounterDone()
	{
		updateCompletion();
		// Two counters stop the shooter, unlock the super attack and set step 8.
		if(++counterDone >= 2)
		{
			PlayerControlScript playerControlScript = playerScripts[0];
			SuperHandler superHandler = playerControlScript.GetComponent<SuperHandler>();
			FindObjectOfType<TutorialShootingScript>().stopShooting();
			superHandler.preventUsingSuperAttack = false;
			superHandler.onSuperCounter -= superCounterDone;
			GameStatusManager.instance.Set ("TutorialStep", 8);
		}
	}
	
	void blockMaurice()
	{
		// Player 1 starts fully locked and invincible. It gets the TutorialShootingScript that the
		// "MauriceShoot", blockingPart and superCounterDone calls find through FindObjectOfType.
		PlayerControlScript playerControlScript = playerScripts[1];
		SuperHandler superHandler = playerControlScript.GetComponent<SuperHandler>();
		ShieldHandler shieldHandler = playerControlScript.GetComponent<ShieldHandler>();
		playerControlScript.preventControlHandling = true;
		playerControlScript.preventShooting = true;
		playerControlScript.preventJetpacking = true;
		superHandler.preventUsingSuperAttack = true;
		superHandler.preventUsingSuper = true;
		superHandler.preventUsingSuperShot = true;
		superHandler.preventUsingSuperCounter = true;
		shieldHandler.preventShielding = true;
		playerControlScript.GetComponent<ShootablePlayerScript>().startInvicibility();
		playerControlScript.gameObject.AddComponent<TutorialShootingScript>();
	}
	
	/// <summary>
	/// Does not call the base; it only unlocks player 1 and ends its invincibility, and
	/// preventUsingSuperAttack stays set.
	/// </summary>
	public override void startGame()
	{
		PlayerControlScript playerControlScript = playerScripts[1];
		SuperHandler superHandler = playerControlScript.GetComponent<SuperHandler>();
		ShieldHandler shieldHandler = playerControlScript.GetComponent<ShieldHandler>();
		playerControlScript.preventControlHandling = false;
		playerControlScript.preventShooting = false;
		playerControlScript.preventJetpacking = false;
		superHandler.preventUsingSuper = false;
		superHandler.preventUsingSuperShot = false;
		superHandler.preventUsingSuperCounter = false;
		shieldHandler.preventShielding = false;
		playerControlScript.GetComponent<ShootablePlayerScript>().endInvincibility();
	}
	
	public void releaseMaurice()
	{
		// Delegates to the inherited fadeIn.
		fadeIn();
	}

	protected override void VictoryAnimationCompletedHandler(tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip, int frameNum)
	{
		// Reacts only to a frame whose event int is 74, and only on the animator of the winning
		// player.
		int frameInt = clip.GetFrame(frameNum).eventInt;
		if(frameInt == 74 && stillLivingPlayers[winnerPlayer][winnerTeammate] == animator.GetComponentInParent<PlayerControlScript>().getPlayerNumber())
		{
			Vector3 victoryPosition = animator.transform.parent.position + Vector3.down * 32.0f;
			// The text is placed 32 units below the player, converted through UIManager's display
			// point and parented to the player so it moves with them.
			Transform victoryText = (Transform)Transform.Instantiate(winnerPrefab, UIManager.instance.GetDisplayPoint(victoryPosition), Quaternion.identity);
			victoryText.parent = animator.transform.parent;
			// Any combo displays on screen are returned to the pool once the winner text appears.
			ComboDisplayer[] comboDisplayers = FindObjectsOfType<ComboDisplayer>();
			if(comboDisplayers != null)
			{
				foreach(ComboDisplayer displayer in comboDisplayers)
					PoolManager.instance.DestroyPooled(displayer.gameObject);
			}
		}
	}

	public override void LaunchEndDialog()
	{
		// Instead of opening a dialog, the tutorial end only advances the step to 9.
		GameStatusManager.instance.Set ("TutorialStep", 9);
	}
	#region Team spawning zones management

	protected override int fetchSpawningZone()
	{
		// Returns the index of the spawning zone whose parent is named by the next entry in
		// tutorialSpawningZones, or -1 if there is none. The list holds two names, so it serves
		// the first two spawns: right, then left.
		int ret = Array.FindIndex(spawningZones, x => x.transform.parent.gameObject.name == tutorialSpawningZones[currentSpawningZone]);
		currentSpawningZone++;
		return ret;
	}
	#endregion

	private string[] tutorialSpawningZones = new string[]{ "SpawningZoneRight 1", "SpawningZoneLeft 1"};
	private int currentSpawningZone = 0;
	#region Tutorial popup management
	private string m_InitialTitle;
	private int m_CurrentCompletion;
	private int m_TotalCompletion;

	private List<GameObject> m_InitialCrates;

	public void DisplayTutorialText(string a_Title, string a_Text, int a_Completion)
	{
		// Resets progress for a new step. Example: ("Shield", text, 2) shows the title "SHIELD
		// (0/2)"; a null title becomes empty.
		m_CurrentCompletion = 0;
		m_TotalCompletion = a_Completion;
		m_InitialTitle = a_Title == null ? string.Empty : (a_Title.ToUpper());

		GameObject.Find("TutorialTitleTm").GetComponent<LocalizedText>().UpdateParameters(m_InitialTitle + (a_Completion == 0 ? string.Empty : " (0/" + a_Completion + ")"));
		GameObject.Find("TutorialTm").GetComponent<LocalizedText>().UpdateParameters(a_Text);
	}

	private void updateCompletion()
	{
		// Adds one to the count and redraws the title. Example: after one block, "SHIELD (0/2)"
		// becomes "SHIELD (1/2)". The count is not capped at the total.
		m_CurrentCompletion ++;
		GameObject.Find("TutorialTitleTm").GetComponent<LocalizedText>().UpdateParameters(m_InitialTitle + (m_TotalCompletion == 0 ? string.Empty : " (" + m_CurrentCompletion + "/" + m_TotalCompletion + ")"));
	}
	#endregion
}
