/*
 * Runs a round-based fight: spawns each chosen character, places every team on its own spawning
 * zone, runs the intro and countdown, and settles each round by kills, a time-out or a full loot
 * score. Awake loads the stage and calls startNewGame, whose coroutine waits for the pool before
 * resetGame places everyone and startCountDown starts the intro. killPlayer, timeOutLife or
 * addLoot reach endGame, which schedules displayWinner; processEndGame then starts the next round
 * or leaves the scene. stillLivingPlayers holds surviving player numbers per team, and
 * winnerPlayer indexes that list, not a team id. Banners share one QueuedLock, released by
 * notifyEndAnimation.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using System.Runtime.InteropServices;

public class PlayerManager : PlayerManagerGeneric
{

	/// <summary>
	/// Rounds a team must win to take the match; Awake overwrites it from the "nbWinningRounds"
	/// property, using 0 when the property is missing.
	/// </summary>
	[HideInInspector]
	public int nbVictory = 3;
	/// <summary>
	/// Every SpawningZoneHandler found after Awake instantiates the level; resetGame draws a
	/// distinct index per team and writes that team's players into the zone's m_teammates.
	/// </summary>
	protected SpawningZoneHandler[] spawningZones;
	/// <summary>
	/// Four anchors named PresenterAnchor1 to PresenterAnchor4; the presenter of player slot i is
	/// instantiated under anchor i.
	/// </summary>
	Transform[] presenterZones;
	/// <summary>
	/// Indexed by player slot, so it needs an entry for every slot that can hold a character.
	/// </summary>
	public Transform[] characterPresenterPrefab;
	public Transform winnerPrefab;
	public Transform drawGamePrefab;
	public Transform timeoutPrefab;
	[HideInInspector]
	public int focusedPlayer = -1;
	
	protected CameraScrollingScript scrollingManager;
	protected CameraZoomingHandler zoomingManager;
	protected CharacterPresenterHandler[] presenters;
	protected PlayerControlScript[] playerScripts;
	/// <summary>
	/// Sized to MAX_PLAYERS in Awake; displayWinner increments it at the winning team id taken from
	/// playerTeams, while isGameStillBeginning sums it over occupied player slots.
	/// </summary>
	public int[] victoryCounts;
	/// <summary>
	/// Loot progress per team id, clamped to 0..100 by scoreLoot; reaching 100 ends the round
	/// through addLoot.
	/// </summary>
	public float[] lootScores;
	/// <summary>
	/// Per-team rate in points per second: scoreSpeed while StartScoring has marked the team,
	/// unscoreSpeed (negative) after StopScoring.
	/// </summary>
	public float[] lootSpeeds;
	/// <summary>
	/// One list per team that had members at round start, holding the player numbers still alive;
	/// killPlayer removes a team's list once it is empty, so later team lists shift down one index.
	/// </summary>
	public List<List<int>> stillLivingPlayers;
	private ReadyAnimationScript countdownAnimation;
	/// <summary>
	/// Set by resetGame at each round; isFirstBlood hands out true once and then clears it.
	/// </summary>
	private bool firstBlood;
	/// <summary>
	/// Read by displayWinner: true shows the draw prefab and awards no victory.
	/// </summary>
	private bool drawGame;
	protected SpriteCameraFade camFade;
	private SpriteCameraFade pauseFade;
	protected PermanentGameProperties gameProperties;
	protected CharacterCollection characterCollection;
	protected SoundManager soundManager;
	public Transform powerdownPrefab;
	private Transform superAnimationAnchor;
	private MenuManager menuManager;
	private TimerManager timerManager;
	/// <summary>
	/// Index into stillLivingPlayers, not a team id; -1 means no winner yet or a draw.
	/// </summary>
	public int winnerPlayer;
	/// <summary>
	/// Index inside stillLivingPlayers[winnerPlayer]; set to the killer's position when the killer
	/// is on the winning team, otherwise 0.
	/// </summary>
	public int winnerTeammate;
	public GameObject timerView;
	protected StoryModeManager storyManager;

	/// <summary>
	/// True from endGame until displayWinner runs; while set, killPlayer and both time-out handlers
	/// do not pick another winner.
	/// </summary>
	private bool invokingDisplayWinner;

	#region ANIMATION_ELEMENTS

	public PowerDownGeneric currentPowerDown;
	/// <summary>
	/// Shared by the super, powerdown and sudden-death coroutines: each acquires a token and yields
	/// while it is locked, and notifyEndAnimation releases it when a banner ends.
	/// </summary>
	private QueuedLock animationQueue = new QueuedLock();
	private int nbOccurringAnimation;
	/// <summary>
	/// Banner objects under tk2dGUICamera, looked up by path in Awake; the powerdown banner also
	/// shows the sudden-death words.
	/// </summary>
	private GameObject m_powerdownAnim;
	private LocalizedImage m_powerdownWord1;
	private LocalizedImage m_powerdownWord2;
	private GameObject m_superAnim;
	private tk2dSprite m_superImage;
	private tk2dSprite m_superBg;
	public InGameVictoryView m_winnerVictoryView;

	#endregion

	public delegate void onExplosionEvent(ExplosionScript explosion);

	/// <summary>
	/// Invoked by occurExplosion with each explosion reported to this manager.
	/// </summary>
	public onExplosionEvent onExplosionOccured;

	/// <summary>
	/// Incremented by every displayWinner, draws included; startCountDown plays the narrative intro
	/// only while it is 0.
	/// </summary>
	protected int countRoundsWon = 0;

	public SpeedManager speedManager;
	public CinematicManager cinematicManager;

	/// <summary>
	/// Set in Awake for KEEP_THE_LOOT as 100 divided by "lootDelay", so a holding team fills from 0
	/// to 100 in lootDelay seconds.
	/// </summary>
	private float scoreSpeed;
	/// <summary>
	/// Half of scoreSpeed with the sign flipped, so an idle team loses loot at half the rate a
	/// holding team gains it.
	/// </summary>
	private float unscoreSpeed;

	public delegate void PlayerManagerEvent();
	public PlayerManagerEvent OnResetGame;
	public PlayerManagerEvent OnDisplayWinner;

	/// <summary>
	/// Reused instance yielded by the achievement popup loop instead of allocating one per frame.
	/// </summary>
	private WaitForEndOfFrame m_wait = new WaitForEndOfFrame();

	/// <summary>
	/// Cleared in Awake and set by cr_initializePool one frame after initializePool; cr_endStart
	/// waits on it before resetting the round.
	/// </summary>
	protected bool m_poolInitialized = false;
	/// <summary>
	/// Turned on when sudden death is applied and off by resetGame; endGame and offPause check it
	/// to restore the theme's pitch and volume.
	/// </summary>
	public bool m_SuddenDeathMode = false;

	public bool isAnimationInProgress()
	{
		// True while animationQueue reports outstanding tokens, i.e. while a banner is playing or
		// waiting its turn.
		return animationQueue.hasTokens();
	}

    public bool isFirstBlood()
    {
        // Returns true only to the first caller after each resetGame; every later call in the
        // round gets false.
        if (firstBlood)
        {
            firstBlood = false;
            return true;
        }
        else
        {
            return false;
        }
    }

    public PlayerControlScript getPlayer(int num)
    {
        // Indexed by player slot; slots without a chosen character were never filled by
        // startNewGame and return null.
        return playerScripts[num];
    }

	public void killPlayer(int num, bool dropItem, PlayerControlScript a_killer)
    {
        // Stops and resets the victim's super before the kill so no super effect outlives the
        // player.
        playerScripts[num].m_superView.Hide();
        playerScripts[num].GetComponent<SuperHandler>().stopSuperPower();
        playerScripts[num].GetComponent<SuperHandler>().reset();
        playerScripts[num].GetComponent<ShootablePlayerScript>().kill();
        // The item is dropped into the level only while more than two teams remain; with two or
        // fewer it is detached instead.
        if (dropItem && stillLivingPlayers.Count > 2)
        {
            playerScripts[num].dropItem();
        }
        else
        {
            playerScripts[num].detachItem();
        }
        presenters[num].showCross(true);
        int killedTeam = -1;
        // Finds which stillLivingPlayers list holds the victim; this is a list index, not a team
        // id.
        for (int i = 0; i < stillLivingPlayers.Count; i++)
        {
            if (stillLivingPlayers[i].IndexOf(num) != -1)
            {
                killedTeam = i;
                break;
            }
        }
        stillLivingPlayers[killedTeam].Remove(num);
        if (stillLivingPlayers[killedTeam].Count == 0)
        {
            // Removing the empty list shifts every later team down one index, so during a time-out
            // the already chosen winnerPlayer is corrected: losing the winning team itself turns
            // the round into a draw, and a winner at a higher index moves down. Example: winner at
            // index 2, team at index 0 wiped out, winner becomes 1.
            stillLivingPlayers.RemoveAt(killedTeam);
            if (currentState == ConstantDefs._MATCH_MAKING_STATES.TIMEOUT && winnerPlayer != -1)
            {
                if (winnerPlayer == killedTeam)
                {
                    drawGame = true;
                    winnerPlayer = -1;
                }
                else if (winnerPlayer > killedTeam)
                {
                    winnerPlayer--;
                }
            }
            // After its list is removed the old index would point at another team, so it is
            // cleared and the story loop below skips nothing.
            killedTeam = -1;
        }
        // During a timeout the winner has already been chosen by timeOutLife, so kills no longer
        // pick a new winner.
        if (currentState != ConstantDefs._MATCH_MAKING_STATES.TIMEOUT)
        {
            // In a story chapter the death of the main player ends the round at once. The winner
            // is the team with the highest average current life, skipping the victim's team while
            // it still has members; ties keep the earlier team because the comparison is strict.
            // Example: averages 40 and 70 pick the second list.
            if (playerScripts[num].IsMainPlayer() && PermanentGameProperties.instance.m_StoryChapter != -1 && !invokingDisplayWinner)
            {
                float bestScore = -1;
                int winningTeam = -1;
                List<float> scores = new List<float>();
                for (int i = 0; i < stillLivingPlayers.Count; i++)
                {
                    if (i == killedTeam)
                    {
                        continue;
                    }
                    float teamScore = 0;
                    for (int j = 0; j < stillLivingPlayers[i].Count; j++)
                    {
                        teamScore += playerScripts[stillLivingPlayers[i][j]].lifeGaugeManager.gauge_current;
                        playerScripts[stillLivingPlayers[i][j]].ResetVelocity();
                    }
                    teamScore /= stillLivingPlayers[i].Count;
                    scores.Add(teamScore);
                    if (teamScore > bestScore)
                    {
                        winningTeam = i;
                        bestScore = teamScore;
                    }
                }
                winnerPlayer = winningTeam;
                winnerTeammate = -1;
                // The killer becomes the featured winner only if it is in the winning list;
                // otherwise the first member is used.
                if (a_killer != null)
                {
                    winnerTeammate = stillLivingPlayers[winnerPlayer].IndexOf(a_killer.getPlayerNumber());
                }
                if (winnerTeammate == -1)
                {
                    winnerTeammate = 0;
                }
                // Winner and Loser are stored as Character entries looked up through the players'
                // chosen character indices.
                GameStatusManager.instance.Set("Winner", CharacterCollection.instance.characters[PermanentGameProperties.instance.playerCharacters[stillLivingPlayers[winnerPlayer][winnerTeammate]]]);
                GameStatusManager.instance.Set("Loser", CharacterCollection.instance.characters[PermanentGameProperties.instance.playerCharacters[num]]);
                drawGame = false;
                endGame(0.2f);
            }
            else
            {
                // Outside story chapters a round ends when exactly one team list remains and no
                // winner display is already pending.
                if (stillLivingPlayers.Count == 1 && !invokingDisplayWinner)
                {
                    // A draw is declared when that last team is a single dying player, or when its
                    // first member is already dead, so a mutual kill does not crown anyone.
                    if ((stillLivingPlayers[0].Count == 1 && playerScripts[stillLivingPlayers[0][0]].isDying()) || playerScripts[stillLivingPlayers[0][0]].isDead())
                    {
                        drawGame = true;
                        winnerPlayer = -1;
                        winnerTeammate = 0;
                    }
                    else
                    {
                        winnerPlayer = 0;
                        winnerTeammate = 0;
                        if (a_killer != null)
                        {
                            winnerTeammate = stillLivingPlayers[0].IndexOf(a_killer.getPlayerNumber());
                            if (winnerTeammate == -1)
                            {
                                winnerTeammate = 0;
                            }
                        }
                        GameStatusManager.instance.Set("Winner", CharacterCollection.instance.characters[PermanentGameProperties.instance.playerCharacters[stillLivingPlayers[winnerPlayer][winnerTeammate]]]);
                        GameStatusManager.instance.Set("Loser", CharacterCollection.instance.characters[PermanentGameProperties.instance.playerCharacters[num]]);
                        drawGame = false;
                    }
                    // Both the draw and the win path schedule the winner display 0.2 seconds
                    // later.
                    endGame(0.2f);
                }

            }
            //When there's no one left anymore
            if (stillLivingPlayers.Count == 0)
            {
                drawGame = true;
                winnerPlayer = -1;
            }
        }
    }

    public void countDown()
    {
        // Entering COUNTDOWN is what lets startGame start play instead of restarting the round.
        currentState = ConstantDefs._MATCH_MAKING_STATES.COUNTDOWN;
        // The timer view is shown only when TimerManager reports it activated, which Awake does
        // when a time limit exists.
        timerView.SetActive(timerManager.isActivated());
        fadeIn();
    }

    public virtual void startCountDown()
    {
        // Starts from a fully black overlay and fades to clear over 0.5 seconds, with normal time
        // scale restored.
        camFade.SetScreenOverlayColor(new Color(0, 0, 0, 1));
        camFade.StartFade(new Color(0, 0, 0, 0), 0.5f);
		Time.timeScale = 1;

        //when everything fade in, then display correct victory marks
        currentState = ConstantDefs._MATCH_MAKING_STATES.CHARACTER_INTRODUCTION;
		scrollingManager.dampTime = 0.15f;
        // Demo mode skips every introduction and goes straight to the countdown.
        if (PermanentGameProperties.instance.m_demo)
        {
            stopPresentation();
        }
        else if (countRoundsWon == 0 && cinematicManager != null)
        {
            if (PermanentGameProperties.instance.m_StoryChapter == -1)
            {
                DisplayPlayerMode(PermanentGameProperties.instance.m_ArcadeCurrentOpponent != -1);
                NarrativeEngineManager.instance.LaunchScene("FightIntro", true);
            }
            else
            {
                DisplayPlayerMode(true);
                NarrativeEngineManager.instance.LaunchScene("Chapter_" + PermanentGameProperties.instance.m_StoryChapter + "_Fight_In", true);
            }
        }
        else
        {
            // Later rounds show each player in turn instead, ending in stopPresentation.
            StartCoroutine(presentCharacters());
        }
    }

	public virtual void startGame()
    {
        // From COUNTDOWN it starts play, reloads the speed settings and starts the timer if one is
        // active.
        if (currentState == ConstantDefs._MATCH_MAKING_STATES.COUNTDOWN)
        {
            scrollingManager.dampTime = 0.15f;
            speedManager.loadSpeedFromProperties();
            currentState = ConstantDefs._MATCH_MAKING_STATES.IN_GAME;
            if (timerManager.isActivated())
            {
                timerManager.startTimer();
            }
        }
        else
        {
            // In any other state the call restarts the round; processEndGame relies on this to
            // start the next round after a result.
            restartGame();
        }
    }

    public void endGame(float delay)
    {
        // Sudden death raised the theme's pitch to 1.2; it is tweened back to 1.0 over 0.25
        // seconds.
        if (m_SuddenDeathMode)
        {
            LeanTween.value(gameObject, pitchRamp, 1.2f, 1.0f, 0.25f);
        }
        // Clears any active powerdown before the state changes to END_GAME.
        endPowerDown(); //This is to insure to not have any running powerdown during gameover
        currentState = ConstantDefs._MATCH_MAKING_STATES.END_GAME;
        soundManager.stop((int)ConstantDefs._SOUNDS.GAME_THEME);
        if (winnerPlayer != -1)
        {
            // Zooms the camera onto the featured winner, which requires winnerPlayer and
            // winnerTeammate to index the current stillLivingPlayers.
            focusOnPlayer(stillLivingPlayers[winnerPlayer][winnerTeammate]);
        }
        // A delay of -1 shows the result at once; any other value goes through Invoke by method
        // name, so renaming displayWinner would silently stop the result from showing.
        if (delay == -1)
        {
            displayWinner();
        }
        else
        {
            Invoke("displayWinner", delay);
        }
        invokingDisplayWinner = true;
    }

	/// <summary>
	/// Counts teams that still have a member other than a_number: the caller's own team counts only
	/// if it has more than one member. Example: lists [0,1], [2], [3] with a_number 2 give 2.
	/// </summary>
	public int GetRemainingTeamsExcept(int a_number)
	{
		int ret = 0;

		for(int i = 0; i < stillLivingPlayers.Count; i++)
		{
			if(stillLivingPlayers[i].IndexOf(a_number) != -1)
			{
				if(stillLivingPlayers[i].Count > 1)
				{
					ret++;
				}
			}
			else
			{
				ret++;
			}
		}

		return ret;
	}

    /// <summary>
    /// Counts living players outside a_number's team. Example: lists [0,1], [2], [3] with a_number
    /// 2 give 3.
    /// </summary>
    public int GetRemainingOpponentsExcept(int a_number)
    {
        int ret = 0;

        for (int i = 0; i < stillLivingPlayers.Count; i++)
        {
            if (stillLivingPlayers[i].IndexOf(a_number) == -1)
            {
                ret += stillLivingPlayers[i].Count;
            }
        }

        return ret;
    }

    public int getLivingPlayersCount()
    {
        // Counts team lists, not players.
        return stillLivingPlayers.Count;
    }

    /// <summary>
    /// Subscribed to every player's sprite animator in startNewGame, so it fires for any animation
    /// event of any player; only the VICTORY_INT event of the featured winner acts.
    /// </summary>
    protected virtual void VictoryAnimationCompletedHandler(tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip, int frameNum)
    {
        int event_int = clip.GetFrame(frameNum).eventInt;
        if (event_int == ConstantDefs._EVENTS_ANIM_SPRITE.VICTORY_INT)
        {
            if (stillLivingPlayers[winnerPlayer][winnerTeammate] == animator.GetComponentInParent<PlayerControlScript>().getPlayerNumber())
            {
                // The winner marker is placed 32 units below the player's parent position,
                // converted by UIManager to a display point, and parented to that object.
                Transform winner = (Transform)Instantiate(winnerPrefab, UIManager.instance.GetDisplayPoint(animator.transform.parent.position + Vector3.down * 32), Quaternion.identity);
                winner.parent = animator.transform.parent;
                
                // Any combo displays still on screen are returned to the pool before the victory
                // count animates.
                ComboDisplayer[] combo = FindObjectsOfType<ComboDisplayer>();
                if (combo != null)
                {
                    foreach (ComboDisplayer cbo_disp in combo)
                        PoolManager.instance.DestroyPooled(cbo_disp.gameObject);
                }

                // Animates the winning team's current win count against nbVictory, sized by the
                // number of members in that team.
                m_winnerVictoryView.AnimateVictory(victoryCounts[PermanentGameProperties.instance.playerTeams[stillLivingPlayers[winnerPlayer][winnerTeammate]]], nbVictory, PermanentGameProperties.instance.teams[PermanentGameProperties.instance.playerTeams[stillLivingPlayers[winnerPlayer][winnerTeammate]]].Length);
            }
        }
    }

    public int GetVictoryCountForWinner()
    {
        // Uses the first surviving member to find the team id; only valid while winnerPlayer is
        // not -1.
        return victoryCounts[PermanentGameProperties.instance.playerTeams[stillLivingPlayers[winnerPlayer][0]]];
    }

    private void displayWinner()
    {
        // Clearing the flag here reopens winner selection for killPlayer and the time-out
        // handlers.
        invokingDisplayWinner = false;
        timerManager.stopTimer();
        if (!drawGame)
        {
            // The team id comes from playerTeams of the first survivor, because winnerPlayer is
            // only a list index.
            int winningTeam = PermanentGameProperties.instance.playerTeams[stillLivingPlayers[winnerPlayer][0]];
            victoryCounts[winningTeam]++;
            int[] members = PermanentGameProperties.instance.teams[winningTeam];
            // Victory marks are updated for every member of the team, dead or alive, while the
            // pose below applies only to survivors.
            for (int i = 0; i < members.Length; i++)
            {
                presenters[members[i]].setVictoryMarks(victoryCounts[winningTeam]);
            }
            for (int i = 0; i < stillLivingPlayers[winnerPlayer].Count; i++)
            {
                Transform trans = playerScripts[stillLivingPlayers[winnerPlayer][i]].transform;
                // Survivors are made kinematic and their sprites and supers reset before the
                // victory animation so they hold still.
                playerScripts[stillLivingPlayers[winnerPlayer][i]].m_Kinematic = true;
                trans.gameObject.GetComponent<PlayerSpriteHandler>().reset();
                trans.gameObject.GetComponent<SuperHandler>().stopSuperPower();
                playerScripts[stillLivingPlayers[winnerPlayer][i]].LaunchVictory();
            }
            // Reaching exactly nbVictory ends the match: "lastFight" records whether the team of
            // the menu player won, and the state becomes GAME_OVER.
            if (victoryCounts[winningTeam] == nbVictory)
            {
                if (HasMenuPlayerWon())
                {
                    GameStatusManager.instance.Set("lastFight", "WIN");
                }
                else
                {
                    GameStatusManager.instance.Set("lastFight", "LOSE");
                }
                wantToEndGame();
            }
        }
        else
        {
            // A draw spawns its prefab at the scene object named CenterPoint and awards nothing.
            Instantiate(drawGamePrefab, GameObject.Find("CenterPoint").transform.position, Quaternion.identity);
        }

        // Subscribers run after the victory count has been updated.
        if (OnDisplayWinner != null)
        {
            OnDisplayWinner();
        }

        countRoundsWon++;
    }

    private void wantToEndGame()
    {
        // resume keeps the time scale near zero while this state holds.
        currentState = ConstantDefs._MATCH_MAKING_STATES.GAME_OVER;
    }

    public void restartGame()
    {
        // Cancels pending invokes such as a scheduled displayWinner so a late result cannot land
        // in the new round.
        CancelInvoke();
        if (paused)
        {
            offPause();
        }
        scrollingManager.resetCamera();
        resetGame();
    }

    /**
	 * Instantiation of the four players if they were choosen or not.
	 * If a player was chosen he was given the correct position and sprite (a cross otherwise)
	 * All 4 players are passed through several manager to define delegation and communication between systems
	 */
	public virtual void startNewGame()
    {
        // Sized to MAX_PLAYERS; slots whose character is -1 stay null, which is why other methods
        // test for null or for playerCharacters.
        playerScripts = new PlayerControlScript[GameConstants.MAX_PLAYERS];
        
        //Instantiate players following the CharacterSelection Phase
        for (int i = 0; i < GameConstants.MAX_PLAYERS; i++)
        {
            if (gameProperties.playerCharacters[i] != -1)
            {
                // The character prefab is loaded from Resources by the path stored in the
                // character entry and spawned at this manager's position.
                Transform player = ((GameObject)Instantiate(Resources.Load(characterCollection.characters[gameProperties.playerCharacters[i]].prefab), transform.position, Quaternion.identity)).transform;
                PlayerControlScript player_script = player.GetComponent<PlayerControlScript>();

                //Test if player is a CPU, Manage it this way.
                if (gameProperties.playerModes[i] == CharacterSelectorMode.CPU)
                {
                    // For a CPU slot the prefab's collision settings are read first, because the
                    // human control script is removed; DestroyImmediate removes it within this
                    // frame so only the CPU script, which is a PlayerControlScript, remains on the
                    // object.
                    SingleUnityLayer[] strong = player_script.m_StrongCollisionLayers, oneWay = player_script.m_OneWayCollisionLayers;
                    int extra = player_script.m_extraCollisionLayerMask;
                    float margin = player_script.m_CollisionMargin;
                    DestroyImmediate(player.GetComponent<PlayerControlScript>());
                    player_script = player.gameObject.AddComponent<PlayerCPUControlScript>();
                    // It keeps the prefab's collision layers and rays.
                    player_script.m_StrongCollisionLayers = strong;
                    player_script.m_OneWayCollisionLayers = oneWay;
                    player_script.m_extraCollisionLayerMask = extra;
                    player_script.m_CollisionMargin = margin;
                    player_script.ResetRays();
                    ((PlayerCPUControlScript)player_script).m_level = gameProperties.cpuLevels[i];
                }
                // Mode, input device and player number are set before InitializeCharacter and
                // before the script is stored in its slot.
                player_script.m_playerMode = gameProperties.playerModes[i];
                player_script.SetInputDevice(gameProperties.playerActions[i]);
                player_script.setPlayerNumber(i);
                // The handler itself filters by player, so subscribing every player is harmless.
                player_script.transform.FindChild("Sprite").GetComponent<tk2dSpriteAnimator>().AnimationEventTriggered += VictoryAnimationCompletedHandler;
                player_script.InitializeCharacter(characterCollection.characters[gameProperties.playerCharacters[i]], PermanentGameProperties.instance.m_ArcadeCurrentOpponent == 6 ? 1 : 0);
                playerScripts[i] = player_script;
                // Party story: each chapter's stats are counted from spawn.
                if (storyManager != null)
                    GameObject.Find("IngameStatsHandler" + i).GetComponent<IngameStatsHandler>().registerEvents(player);

                //Loot and goal detection
                string mode_val = PermanentGameProperties.instance.GetValue("mode");
                // In KEEP_THE_LOOT each player gets a LootHolderScript; resetGame resets all of
                // them at each round.
                if (mode_val.Equals("KEEP_THE_LOOT"))
                    player.gameObject.AddComponent(typeof(LootHolderScript));
            }
        }
        // The rest of the setup runs in a coroutine so it can wait for frames and for the pool.
        StartCoroutine(cr_endStart());
    }

    /// <summary>
    /// Finishes startNewGame: presenters and camera get the players, the loading tip is hidden once
    /// the pool is ready, the game theme is restarted, resetGame places everyone and ambient sounds
    /// start.
    /// </summary>
    protected IEnumerator cr_endStart()
    {
        camFade.SetScreenOverlayColor(new Color(0, 0, 0, 1));
        yield return new WaitForEndOfFrame();   //Hack to insure scrolling manager was restarted

        for (int i = 0; i < GameConstants.MAX_PLAYERS; i++)
        {
            if (gameProperties.playerCharacters[i] != -1)
            {
                presenters[i].initializeViews(playerScripts[i]);
            }
        }
        scrollingManager.setObjectsToFollow(playerScripts);

        // Polled every frame until cr_initializePool sets the flag.
        while (!m_poolInitialized)
            yield return new WaitForEndOfFrame();

        GameObject.Find("TipLoadingTm").SetActive(false);

        // Every sound is stopped and faded, then only the game theme is faded back in and played.
        soundManager.stopAll();
        soundManager.fadeAll(0.01f, true);
        soundManager.fade(ConstantDefs.SOUND_GAME_THEME, 0.5f, true);
        soundManager.playIfStopped(ConstantDefs.SOUND_GAME_THEME);

        resetGame();
        AmbientSoundPlayer[] ambiantSounds = (AmbientSoundPlayer[])FindObjectsOfType(typeof(AmbientSoundPlayer));
        foreach (AmbientSoundPlayer ambiantSound in ambiantSounds)
        {
            ambiantSound.PlaySound();
        }

        yield return new WaitForEndOfFrame();
        // The A* graph is rescanned one more frame after the reset, once the level and players are
        // in place.
        RecalculatePathfinding();
    }

    protected virtual int fetchSpawningZone()
    {
        // Uniform draw over all zones; resetGame keeps calling it until an unused index comes
        // back, so there must be at least as many zones as teams, and an override must eventually
        // return an unused index.
        return UnityEngine.Random.Range(0, spawningZones.Length);
    }

	private void resetGame()
    {
        // Rebuilds a round from the shared settings: teams are regathered, each gets a fresh zone,
        // players are reset and placed, leftovers are cleared, and the countdown intro begins.
        firstBlood = true;
        m_SuddenDeathMode = false;
        scrollingManager.setObjectsToFollow(playerScripts);
        
        //Special Modes:
        string mode_val = PermanentGameProperties.instance.GetValue("mode");
        // Scores restart from 0 each round and the scoring coroutine is restarted by name, since
        // only a coroutine started by string can be stopped by string.
        if (mode_val.Equals("KEEP_THE_LOOT"))
        {
            // Each round starts from empty scores, the loot dropped and every team draining.
            lootScores = new float[GameConstants.MAX_PLAYERS];
            foreach (LootHolderScript holder in FindObjectsOfType<LootHolderScript>()) holder.Reset();
            StopCoroutine("scoreLoot");
            StartCoroutine("scoreLoot");
        }

        // Zone indices used this round, kept so mines and crates on them can be removed at the
        // end.
        ArrayList drawnSpawnZones = new ArrayList();
        //Stop player super powers
        if (stillLivingPlayers != null && stillLivingPlayers.Count > 0)
        {
            for (int i = 0; i < stillLivingPlayers.Count; i++)
            {
                for (int j = 0; j < stillLivingPlayers[i].Count; j++)
                {
                    playerScripts[stillLivingPlayers[i][j]].GetComponent<SuperHandler>().stopSuperPower();
                }
            }
        }
        // Built from PermanentGameProperties.teams with null or empty teams skipped, so a list
        // index can differ from the team id. Example: teams [null, [1], [0,2]] give lists [[1],
        // [0,2]], where index 0 is team 1.
        stillLivingPlayers = new List<List<int>>();
        
        //Gather the players of each team
        for (int i = 0; i < PermanentGameProperties.instance.teams.Length; i++)
        {
            if (PermanentGameProperties.instance.teams[i] != null && PermanentGameProperties.instance.teams[i].Length > 0)
            {
                List<int> team = new List<int>();
                for (int j = 0; j < PermanentGameProperties.instance.teams[i].Length; j++)
                {
                    team.Add(PermanentGameProperties.instance.teams[i][j]);
                }
                stillLivingPlayers.Add(team);
            }
        }
        
        //Find a spawning zone for each team
        //Every chosen spawning zone is added to a list so it is not chosen twice
        foreach (SpawningZoneHandler aZone in spawningZones)
        {
            // Clearing every zone's teammates lets GetSpawningZoneFromPlayer find only this
            // round's assignment.
            aZone.m_teammates = null;
        }
        for (int i = 0; i < stillLivingPlayers.Count; i++)
        {
            int spawningZoneIndex;
            do
            {
                spawningZoneIndex = fetchSpawningZone();
            }
            while (drawnSpawnZones.IndexOf(spawningZoneIndex) != -1);

            drawnSpawnZones.Add(spawningZoneIndex);
            spawningZones[spawningZoneIndex].m_teammates = stillLivingPlayers[i].ToArray();

            for (int j = 0; j < stillLivingPlayers[i].Count; j++)
            {
                int index = stillLivingPlayers[i][j];
                // Each teammate takes the zone slot matching its position in the list and faces
                // left when the zone says so.
                playerScripts[index].transform.position = spawningZones[spawningZoneIndex].getPosition(j);
                playerScripts[index].setPlayerDirection(spawningZones[spawningZoneIndex].faceLeft ? -1 : 1);
                // Win marks on zones appear only once at least one round has been won;
                // stopPresentation hides them again.
                if (getTotalVictory() != 0)
                {
                    spawningZones[spawningZoneIndex].DisplayVictory(victoryCounts[PermanentGameProperties.instance.playerTeams[index]], nbVictory, PermanentGameProperties.instance.teams[PermanentGameProperties.instance.playerTeams[index]].Length);
                }

                presenters[index].showCross(false);
                playerScripts[index].reset();
                if (storyManager != null)
                    GameObject.Find("IngameStatsHandler" + index).GetComponent<IngameStatsHandler>().applyRewards(playerScripts[index].transform);
                presenters[index].setActive(false);
            }
        }

        //Spawn loot if needed
        if (mode_val.Equals("KEEP_THE_LOOT"))
        {
            // An existing loot item is reused; otherwise one is loaded from Resources. It goes to
            // the LootSpawn if the level has one, else 200 units above the Stage.
            LootItem li = FindObjectOfType<LootItem>();
            Vector3 pos = GameObject.Find("Stage").transform.position + Vector3.up * 200;
            LootSpawn ls = FindObjectOfType<LootSpawn>();
            if (ls != null) pos = ls.transform.position;

            if (li != null) li.transform.position = pos;
            else Instantiate(Resources.Load("Loot"), pos, Quaternion.identity);
        }

        SoundManager.instance.fade(ConstantDefs.SOUND_GAME_THEME, 0.1f, true);
        m_winnerVictoryView.HideVictory(); 

        m_superAnim.SetActive(false);
        m_powerdownAnim.SetActive(false);
        timerView.SetActive(false);
        // The countdown is reloaded from "timeLimit" at every round.
        timerManager.setCountDown(int.Parse(PermanentGameProperties.instance.GetValue("timeLimit")));

        releaseFocus();

        //When a cleaned is done, clean remaining stuff in the scene (everything except for spawning points, decals and loots).
        int[] spawningZonesInUse = (int[])drawnSpawnZones.ToArray(typeof(int));
        removeExplosiveFromScenes(spawningZonesInUse);
        removeItemsFromScenes();
        removeDecalsFromScene();
        removeCrateOnSpawningZones(spawningZonesInUse);

		speedManager.loadSpeedFromProperties();
		
		// The intro starts before OnResetGame subscribers are notified.
		startCountDown();

		if(OnResetGame != null)
		{
			OnResetGame();
		}
	}

    void Awake()
    {
        // Scene objects are found by name and path, so renaming them in the scene breaks this
        // setup.
        speedManager = GetComponent<SpeedManager>();
        
        gameProperties = GameObject.Find("_PermanentGameProperties") == null ? null : GameObject.Find("_PermanentGameProperties").GetComponent<PermanentGameProperties>();
        characterCollection = GameObject.Find("_CharacterCollection") == null ? null : GameObject.Find("_CharacterCollection").GetComponent<CharacterCollection>();
        timerManager = GetComponent<TimerManager>();
        timerView = GameObject.Find("tk2dGUICamera/TimerView");

        scrollingManager = GameObject.Find("ScrollingManager").GetComponentInChildren<CameraScrollingScript>();
        zoomingManager = GameObject.Find("ScrollingManager").GetComponentInChildren<CameraZoomingHandler>();
        countdownAnimation = GameObject.Find("Countdown").GetComponent<ReadyAnimationScript>();
        menuManager = GameObject.Find("MenuManager").GetComponent<MenuManager>();
        soundManager = GameObject.Find("SoundManager").GetComponent<SoundManager>();
        storyManager = FindObjectOfType<StoryModeManager>();
        m_winnerVictoryView = GameObject.Find("tk2dGUICamera").GetComponentInChildren<InGameVictoryView>();

        camFade = GameObject.Find("tk2dGUICamera/FadePixelBlack").GetComponent<SpriteCameraFade>();
        pauseFade = GameObject.Find("tk2dGUICamera/FadePixelPause").GetComponent<SpriteCameraFade>();
        m_powerdownAnim = GameObject.Find("tk2dGUICamera/Powerdown");
        m_superAnim = GameObject.Find("tk2dGUICamera/SuperAnimation");
        m_superImage = m_superAnim.transform.FindChild("SuperAnim").GetComponent<tk2dSprite>();
        m_superBg = m_superAnim.transform.FindChild("Background").GetComponent<tk2dSprite>();
        m_powerdownWord1 = m_powerdownAnim.transform.FindChild("Word1").GetComponent<LocalizedImage>();
        m_powerdownWord2 = m_powerdownAnim.transform.FindChild("Word2").GetComponent<LocalizedImage>();
        cinematicManager = GetComponent<CinematicManager>();

        countdownAnimation.gameObject.SetActive(false);

        //Keep the loot gameobjects/Scores
        if (PermanentGameProperties.instance.GetValue("mode").Equals("KEEP_THE_LOOT"))
        {
            // Example: lootDelay 20 gives scoreSpeed 5 and unscoreSpeed -2.5 points per second.
            scoreSpeed = 100 / float.Parse(PermanentGameProperties.instance.GetValue("lootDelay"));
            unscoreSpeed = -scoreSpeed / 2;
        }

        string soundtrack = LevelManager.instance.GetLevelByStage(PermanentGameProperties.instance.GetValue("stage")).theme;
        // The stage's theme field is parsed as a sound id; an empty one picks a random level
        // theme. The choice goes into the static ConstantDefs.SOUND_GAME_THEME that the other
        // sound calls use.
        ConstantDefs.SOUND_GAME_THEME = string.IsNullOrEmpty(soundtrack) ? ConstantDefs.SOUND_LEVEL_THEMES[UnityEngine.Random.Range(0, ConstantDefs.SOUND_LEVEL_THEMES.Length)] : int.Parse(soundtrack);

        //Find actual Level and Instantiate it. Put it as the right child of stage        
        Transform stage = GameObject.Find("Stage").transform;
        // The level prefab is loaded from Resources/Levels under the stage name and parented to
        // Stage with its local placement kept.
        GameObject loadedStage = (GameObject)Instantiate(Resources.Load("Levels/" + PermanentGameProperties.instance.GetValue("stage")), stage.position, Quaternion.identity);
        loadedStage.transform.SetParent(stage, false);

        // Must run after the level is instantiated, since the spawning zones live in the level
        // prefab.
        spawningZones = (SpawningZoneHandler[]) FindObjectsOfType(typeof(SpawningZoneHandler));
        presenterZones = new Transform[4];
        for (int i = 0; i < presenterZones.Length; i++)
        {
            presenterZones[i] = GameObject.Find("Presenters").transform.FindChild("PresenterAnchor" + (i + 1));
        }

		// -1 means no time limit; it stays -1 when the game properties or "timeLimit" are missing.
		int timer = -1;
		if (gameProperties)
		{
			//All the rounds you need to win to win the thing
			nbVictory = int.Parse(PermanentGameProperties.instance.GetValue("nbWinningRounds") == null ? "0" : PermanentGameProperties.instance.GetValue("nbWinningRounds"));
			
			if (PermanentGameProperties.instance.GetValue("timeLimit") != null)
			{
				timer = int.Parse(PermanentGameProperties.instance.GetValue("timeLimit"));
			}
        }

		//if no timer, don't display it countdown it
		if(timer != -1)
		{
			timerManager.activate(true);
			// A "timeout" value of "0" makes the countdown end in sudden death; any other value
			// settles the round by remaining life.
			if(PermanentGameProperties.instance.GetValue("timeout") == "0")
			{
				timerManager.onCountdownDone += this.timeOutSuddenDeath;
			}
			else
			{
				timerManager.onCountdownDone += this.timeOutLife;
			}
			timerManager.setCountDown(timer);
		}

        presenters = new CharacterPresenterHandler[GameConstants.MAX_PLAYERS];
        victoryCounts = new int[GameConstants.MAX_PLAYERS];
        int nbCharacters = 0;
        // Presenters and win counts are set up per occupied slot. FIELD_PLAYERS is filled with a
        // running count for occupied slots but cleared by slot index for empty ones. Example:
        // slots 0 and 2 occupied: [0] = first character, [1] = null then second character, [3] =
        // null.
        for (int i = 0; i < GameConstants.MAX_PLAYERS; i++)
        {
            if (gameProperties.playerCharacters[i] != -1)
            {
                victoryCounts[i] = 0;
                Transform presenter = (Transform)Instantiate(characterPresenterPrefab[i], presenterZones[i].position, Quaternion.identity);
                presenter.parent = presenterZones[i];
                presenters[i] = presenter.GetComponent<CharacterPresenterHandler>();
                presenters[i].initializeCharacterData(characterCollection.characters[gameProperties.playerCharacters[i]]);
                presenters[i].setVictorySlots(nbVictory);
                presenters[i].setVictoryMarks(victoryCounts[i]);
                GameStatusManager.instance.Set(NEConstants.FIELD_PLAYERS[nbCharacters], characterCollection.characters[gameProperties.playerCharacters[i]]);
                nbCharacters++;
            }
            else
            {
                GameStatusManager.instance.Set(NEConstants.FIELD_PLAYERS[i], null);
            }
        }
        GameStatusManager.instance.Set("PlayerCount", nbCharacters);

        // The session opened here is closed by quitAndLoadScene, which collects the unlocked
        // achievements.
        ProgressionManager.instance.InitializeSession();
        
        //Store loot scores for each team
		if(PermanentGameProperties.instance.GetValue("mode").Equals("KEEP_THE_LOOT"))
        {
            lootScores = new float[GameConstants.MAX_PLAYERS];
            // Every team starts draining until a holder is reported through StartScoring.
            lootSpeeds = new float[] { unscoreSpeed, unscoreSpeed, unscoreSpeed, unscoreSpeed };
        }

        GameObject.Find("Tip").SetActive(false);
        GameObject.Find("TipLoadingTm").SetActive(true);

        // Pool setup runs in a coroutine while startNewGame begins in the same frame; cr_endStart
        // waits on the flag.
        m_poolInitialized = false;
        StartCoroutine(cr_initializePool());
        if(GameObject.Find("DemoMode") != null)
        {
            GameObject.Find("DemoMode").SetActive(PermanentGameProperties.instance.m_demo);
        }
        startNewGame();
	}

    IEnumerator cr_initializePool()
    {
        initializePool();
        yield return 0;
        // The flag is raised one frame after the pool is initialized.
        m_poolInitialized = true;
    }

    protected virtual void initializePool(Action a_Action = null)
    {
        PoolManager.instance.Initialize("Game", a_Action);
    }    
    
    public void quitAndLoadScene(string scene)
    {
        // Vibration stops and time scale returns to 1 before leaving, so the next scene starts at
        // normal speed.
        StopVibrationAll();
        Time.timeScale = 1.0f;
        

        List<AchievementProgress> unlocked = ProgressionManager.instance.EndSession();
        soundManager.stop(ConstantDefs.SOUND_GAME_THEME);
        soundManager.fadeAll(0.1f, true);
        // Unlocked achievements are shown one by one in cinematic mode before the scene loads;
        // without any the fade and load start at once.
        if (unlocked != null && unlocked.Count > 0)
        {
            MenuManager.instance.Deactivate();
            startCinematicMode();
            timerManager.stopTimer();
            StartCoroutine(cr_showAchievement(unlocked, scene));
        }
        else
        {
            processLoadScene(scene);
        }
    }

    private IEnumerator cr_showAchievement(List<AchievementProgress> a_achievements, string scene)
    {
        DialogManager.instance.CloseDialogue();

        // WaitForSeconds uses scaled time, so waiting timeScale/2 scaled seconds lasts half a real
        // second whatever the current speed.
        yield return new WaitForSeconds(Time.timeScale / 2.0f);
        AchievementPopup clone = null;
        for (int i = 0; i < a_achievements.Count; i++)
        {
            if (clone != null)
            {
                // The previous popup is destroyed and a frame passes before the next one is
                // created.
                Destroy(clone.gameObject);
                yield return m_wait;
            }
            AchievementProgress achievement = a_achievements[i];

            // Each popup is placed 0.5 units further back per index at CenterPoint.
            GameObject instance = (GameObject)Instantiate(Resources.Load("AchievementPopup"), GameObject.Find("CenterPoint").transform.position + Vector3.back * ((float)i) * 0.5f, Quaternion.identity);
            clone = instance.GetComponent<AchievementPopup>();
            clone.Initialize(achievement.m_achievement, achievement.m_progress);

            //wait until you can exit!
            while (true)
            {
                // Waits until the popup reports ready and any menu action is pressed.
                if (clone.m_ready && PermanentGameProperties.instance.menuActions.AnyActionWasPressed())
                {
                    break;
                }
                yield return m_wait;
            }
            SoundManager.instance.play(17);

            if (i < a_achievements.Count - 1)
            {
                // A quarter of a real second between popups, using the same scaled-time
                // compensation.
                yield return new WaitForSeconds(0.25f * Time.timeScale);
            }
        }

        processLoadScene(scene);
    }

    private void processLoadScene(string scene)
    { 
            // The scene loads only when the fade to black completes, through the fade callback.
            camFade.StartFade(new Color(0, 0, 0, 1f), 0.25f, () => SceneManager.LoadScene(scene));
    }

	private void Update()
    {
        
        // In demo mode any key press except while F7 is held fades to MainTitle; nothing else in
        // Update runs.
        if (PermanentGameProperties.instance.m_demo)
        {
            if(Input.anyKeyDown && !Input.GetKey(KeyCode.F7))
            {
                soundManager.fadeAll(0.5f);
                camFade.StartFade(new Color(0, 0, 0, 1), 1, () => SceneManager.LoadScene("MainTitle"));
            }
            return;
        }

        if (!paused)
        {
            // Start or Escape pauses only in END_GAME, IN_GAME, CHARACTER_INTRODUCTION or
            // CINEMATIC.
            if ((currentState == ConstantDefs._MATCH_MAKING_STATES.END_GAME || currentState == ConstantDefs._MATCH_MAKING_STATES.IN_GAME || currentState == ConstantDefs._MATCH_MAKING_STATES.CHARACTER_INTRODUCTION || currentState == ConstantDefs._MATCH_MAKING_STATES.CINEMATIC) && (gameProperties.menuActions.Start.WasPressed || Input.GetKeyDown(KeyCode.Escape)))
            {
                StopVibrationAll();
                onPause(true);
            }
        }
    }

	public void onPause(bool isActive)
    {
        // paused is set even when isActive is false; only an active pause plays the pause sounds,
        // dims the screen and loads the pause menu.
        paused = true;
        if (isActive)
        {
            soundManager.fadeAll(0.05f);

            soundManager.fade((int)ConstantDefs._SOUNDS.PAUSE_TO, 0.2f, true);
            soundManager.fade((int)ConstantDefs._SOUNDS.PAUSE_SLIDER, 0.2f, true);
            soundManager.fade((int)ConstantDefs._SOUNDS.PAUSE_SELECT, 0.2f, true);
            soundManager.playIfStopped((int)ConstantDefs._SOUNDS.PAUSE_TO);
        }
        if (isActive)
        {
            pauseFade.SetScreenOverlayColor(new Color(0, 0, 0, 0.75f));
            menuManager.LoadMenu(GetMenuName(), false);
        }
        // Time scale is set close to zero rather than zero.
        Time.timeScale = 0.000001f;
    }

	public virtual string GetMenuName()
	{
		// Story and arcade runs use the "StoryPause" menu; every other mode uses "InGame".
		return PermanentGameProperties.instance.m_StoryChapter != -1 || PermanentGameProperties.instance.m_ArcadeCurrentOpponent != -1 ? "StoryPause" : "InGame";
	}

    public void killJumpingKeyRebound()
    {
        StartCoroutine(cr_killJumpingKeyRebound());
    }
    
    private IEnumerator cr_killJumpingKeyRebound()
    {
        // Players holding Jump at this moment get preventJumpingKey for 0.1 scaled seconds, then
        // every occupied slot is cleared.
        for (int i = 0; i < GameConstants.MAX_PLAYERS; i++)
        {
            if (gameProperties.playerCharacters[i] != -1)
            {
                if (gameProperties.playerActions[i] != null)
                {
                    if (gameProperties.playerActions[i].Jump.IsPressed)
                    {
                        playerScripts[i].preventJumpingKey = true;
                    }
                }
            }
        }
        yield return new WaitForSeconds(0.1f);
        for (int i = 0; i < GameConstants.MAX_PLAYERS; i++)
        {
            if (gameProperties.playerCharacters[i] != -1)
            {
                playerScripts[i].preventJumpingKey = false;
            }
        }
    }

    public void resume()
    {
        offPause();
        // offPause restores the speed, but a finished match keeps time nearly frozen.
        if (currentState == ConstantDefs._MATCH_MAKING_STATES.GAME_OVER)
        {
            Time.timeScale = 0.000001f;
        }
    }

	public void offPause()
    { 
        paused = false;
        menuManager.Deactivate();
        // Sound comes back over 0.1 seconds; in sudden death the game theme is passed to fadeAll
        // as an extra argument.
        soundManager.fadeAll(0.1f, true, m_SuddenDeathMode ? new int[] { ConstantDefs.SOUND_GAME_THEME } : null);
        pauseFade.SetScreenOverlayColor(new Color(0, 0, 0, 0));
        // Restores the speed from SpeedManager instead of 1.
        Time.timeScale = speedManager.currentTimeScale;
    }

    

    protected void fadeIn()
    {
        soundManager.play((int)ConstantDefs._SOUNDS.COUNTDOWN);
        soundManager.play((int)ConstantDefs._SOUNDS.POWERDOWN);

        // The countdown banner is rotated by getRandomRotation before playing, and the camera
        // shakes.
        countdownAnimation.transform.localEulerAngles = getRandomRotation();
        countdownAnimation.Play();
        GameObject.Find("ScrollingManager").GetComponent<ScrollingCameraShakingHandler>().shake(0.6f, 1.0f / 150, false);
    }
    
    #region anim

	public override void launchSuperAnimation(int playerNumber, System.Action aAction)
    {
        // The banner is queued through the shared animation lock; aAction is handed to the
        // banner's Play.
        StartCoroutine(cr_launchSuperAnimation(playerNumber, aAction));
    }

    public void notifyEndAnimation()
    {
        // Hides both banners and releases one token, so each banner that took a token must end
        // with exactly one call here or the queue stays locked.
        m_superAnim.SetActive(false);
        m_powerdownAnim.SetActive(false);

        animationQueue.ReleaseToken();
    }

    private IEnumerator cr_launchSuperAnimation(int playerNumber, System.Action aAction)
    {
        // Waits its turn behind any banner already holding the lock.
        QueuedLock.Token token = animationQueue.AcquireToken();
        while (token.locked)
        {
            yield return 0;
        }
        
        // Banner art comes from the player's chosen character's super image and background.
        m_superImage.SetSprite(characterCollection.characters[gameProperties.playerCharacters[playerNumber]].superImage);
        m_superBg.SetSprite(characterCollection.characters[gameProperties.playerCharacters[playerNumber]].superBg);
        m_superAnim.transform.localEulerAngles = getRandomRotation();
        m_superAnim.SetActive(true);
        m_superAnim.GetComponent<SuperAnimationScript>().Play(aAction);
        soundManager.play((int)ConstantDefs._SOUNDS.POWERDOWN);
        soundManager.play((int)ConstantDefs._SOUNDS.EXPLOSION);
        soundManager.play((int)ConstantDefs._SOUNDS.COUNTDOWN);
        GameObject.Find("ScrollingManager").GetComponent<ScrollingCameraShakingHandler>().shake(0.3f, 1.0f / 25.0f, false);
    }

    public bool isPowerdownPerforming()
    {
        // A powerdown counts as active from the moment its component is added until endPowerDown
        // destroys it.
        return currentPowerDown != null;
    }

    public void launchPowerdown(PlayerControlScript player, int powerDownId)
    {        
        // A second powerdown request while one is active cancels the active one instead of
        // starting a new one.
        if (currentPowerDown == null)
        {
            StartCoroutine(cr_launchPowerdown(player, powerDownId));
        }
        else
        {
            endPowerDown();
        }
    }

    private IEnumerator cr_launchPowerdown(PlayerControlScript player, int powerDownId)
    {
        QueuedLock.Token token = animationQueue.AcquireToken();
        while (token.locked)
        {
            yield return 0;
        }

        // Another powerdown may have started while this one waited; it is ended instead, and the
        // token is released here because no banner will call notifyEndAnimation.
        if (currentPowerDown != null)
        {
            endPowerDown();
            animationQueue.ReleaseToken();
            yield break;
        }

        m_powerdownAnim.transform.localEulerAngles = getRandomRotation();
        // The powerdown is added as a component on this GameObject by the type listed at
        // powerDownId; its banner uses the image prefix for the same id with suffixes "_0" and
        // "_1".
        currentPowerDown = (PowerDownGeneric)gameObject.AddComponent(ConstantDefs.POWERDOWN_TYPES[powerDownId]);
        m_powerdownWord1.SetImage(ConstantDefs.POWERDOWN_IMAGES_PREFIX[powerDownId] + "_0");
        m_powerdownWord2.SetImage(ConstantDefs.POWERDOWN_IMAGES_PREFIX[powerDownId] + "_1");
        m_powerdownAnim.SetActive(true);
        // The effect starts only when the banner invokes the callback.
        m_powerdownAnim.GetComponent<PowerdownAnimationScript>().Play(() => currentPowerDown.startPowerdown(player));
    }

    private Vector3 getRandomRotation()
    {
        // Returns (0, 0, 1), so every banner gets the same one-degree tilt around z.
        return Vector3.forward * 1;
    }

    public void endPowerDown()
    {
        // Hides the banner even when no powerdown is active.
        m_powerdownAnim.SetActive(false);

        if (currentPowerDown != null)
        {
            // The powerdown is stopped before its component is destroyed and the reference
            // cleared.
            currentPowerDown.stopPowerdown();
            Destroy(currentPowerDown);
            currentPowerDown = null;
        }
    }

    public void pausePowerDown(float duration)
    {
        if (currentPowerDown != null)
        {
            currentPowerDown.pausePowerDown(duration);
        }
    }

    public void occurExplosion(ExplosionScript explosion)
    {
        if (onExplosionOccured != null)
        {
            onExplosionOccured(explosion);
        }
        // Explosions count toward progression except in demo mode.
        if (!PermanentGameProperties.instance.m_demo)
            ProgressionManager.instance.UpdateVariable(ConstantDefs.VAR_TOTALEXPLOSIONS, 1);
    }

    #endregion

    #region SCENE_CLEANER

    private void removeCrateOnSpawningZones(int[] spawningZonesDrawn)
    {
        // Crates inside this round's spawning zones are destroyed through the crate's own
        // notifying method.
        ShootableCrateScript[] crates = (ShootableCrateScript[])FindObjectsOfType(typeof(ShootableCrateScript));
        foreach (ShootableCrateScript crate in crates)
        {
            if (isObjectOnSpawningZones(crate.transform, spawningZonesDrawn))
            {
                crate.destroyCrateAndNotifies();
            }
        }
    }

    private bool isObjectOnSpawningZones(Transform aTransform, int[] spawningZonesDrawn)
    {
        // True if any of the listed zones contains the transform.
        for (int i = 0; i < spawningZonesDrawn.Length; i++)
        {
            if (this.spawningZones[spawningZonesDrawn[i]].isContainedInside(aTransform))
            {
                return true;
            }
        }
        return false;
    }

    private void removeExplosiveFromScenes(int[] spawningZonesDrawn)
    {
        ExplosiveScript[] explosives = (ExplosiveScript[])FindObjectsOfType(typeof(ExplosiveScript));
        foreach (ExplosiveScript explosive in explosives)
        {
            if (explosive.gameObject.activeInHierarchy)
            {
                // Non-mine explosives are returned to the pool everywhere; mines only when inside
                // a zone in use.
                if (explosive.GetType() != typeof(MineScript) || isObjectOnSpawningZones(explosive.transform, spawningZonesDrawn))
                {
                    PoolManager.instance.DestroyPooled(explosive.gameObject);
                }
            }
        }

        // Explosion instances, slag decals and fireballs are returned to the pool only while
        // active.
        ExplosionScript[] craters = (ExplosionScript[])FindObjectsOfType(typeof(ExplosionScript));
        foreach (ExplosionScript crater in craters)
        {
            if (crater.gameObject.activeInHierarchy)
            {
                PoolManager.instance.DestroyPooled(crater.gameObject);
            }
        }

        ScorieGenerationScript[] decalScorie = (ScorieGenerationScript[])FindObjectsOfType(typeof(ScorieGenerationScript));
        foreach (ScorieGenerationScript decal in decalScorie)
        {
            if (decal.gameObject.activeInHierarchy)
            {
                PoolManager.instance.DestroyPooled(decal.gameObject);
            }
        }

        FireBallScript[] fireballs = (FireBallScript[])FindObjectsOfType(typeof(FireBallScript));
        foreach (FireBallScript aFireball in fireballs)
        {
            if (aFireball.gameObject.activeInHierarchy)
            {
                PoolManager.instance.DestroyPooled(aFireball.gameObject);
            }
        }

        // Every active mine is returned to the pool, whatever zone it is on.
        MineScript[] mines = (MineScript[])FindObjectsOfType(typeof(MineScript));
        foreach (MineScript aMine in mines)
        {
            if (aMine.gameObject.activeInHierarchy)
            {
                PoolManager.instance.DestroyPooled(aMine.gameObject);
            }
        }
    }

    private void removeItemsFromScenes()
    {
        CollectableItemScript[] items = (CollectableItemScript[])FindObjectsOfType(typeof(CollectableItemScript));
        foreach (CollectableItemScript itemScript in items)
        {
            if (itemScript.gameObject.activeInHierarchy)
            {
                // Items not managed by the pool, reported by a false return, are destroyed
                // normally.
                if (!PoolManager.instance.DestroyPooled(itemScript.gameObject))
                {
                    Destroy(itemScript.gameObject);
                }
            }
        }

        AnimatedTextScript[] animatedTexts = (AnimatedTextScript[])FindObjectsOfType(typeof(AnimatedTextScript));
        foreach (AnimatedTextScript animatedText in animatedTexts)
        {
            if (animatedText.gameObject.activeInHierarchy)
            {
                if (!PoolManager.instance.DestroyPooled(animatedText.gameObject))
                {
                    Destroy(animatedText.gameObject);
                }
            }
        }
     }

    private void removeDecalsFromScene()
    {
        ShotgunShellGenerationScript[] decalShell = (ShotgunShellGenerationScript[])FindObjectsOfType(typeof(ShotgunShellGenerationScript));
        foreach (ShotgunShellGenerationScript decal in decalShell)
        {
            // Shell decals are cleared whether active or not, with the same pool-then-Destroy
            // fallback.
            if (!PoolManager.instance.DestroyPooled(decal.gameObject))
            {
                Destroy(decal.gameObject);
            }
        }

        AnimatedTextScript[] animatedTexts = (AnimatedTextScript[])FindObjectsOfType(typeof(AnimatedTextScript));
        foreach (AnimatedTextScript animatedText in animatedTexts)
        {
            if (animatedText.gameObject.activeInHierarchy)
            {
                if (!PoolManager.instance.DestroyPooled(animatedText.gameObject))
                {
                    Destroy(animatedText.gameObject);
                }
            }
        }
    }
    #endregion

    //CAMERA FOCUS
    public void focusOnPlayer(int numPlayer)
    {
        // Both camera systems are forced onto the player, the zoom at 2.5, and the player is
        // recorded for releaseFocus.
        scrollingManager.forceFocus(numPlayer);
        zoomingManager.forceFocus(2.5f);
        focusedPlayer = numPlayer;
    }

    public void releaseFocus()
    {
        // Also called by resetGame and stopPresentation so the camera follows everyone again.
        focusedPlayer = -1;
        scrollingManager.releasedForceFocus();
        zoomingManager.releasedForceFocus();
    }

    public void presentCharacter(int num)
    {
        // The camera moves to the player and that player's presenter is hidden.
        focusOnPlayer(num);
        presenters[num].setActive(false);
    }

    private IEnumerator presentCharacters()
    {
        // After 1.5 seconds each member of each team is shown for 1 second in team order, null
        // teams skipped, then the countdown starts.
        yield return new WaitForSeconds(1.5f);
        for(int i = 0; i < PermanentGameProperties.instance.teams.Length; i++)
        {
            int[] teammates = PermanentGameProperties.instance.teams[i];
            if (teammates != null)
            {
                for (int j = 0; j < teammates.Length; j++)
                {
                    presentCharacter(teammates[j]);
                    yield return new WaitForSeconds(1);
                }
            }
        }
        stopPresentation();
    }

    public void stopPresentation()
    {
        // Ends every introduction path: badges are hidden, life gauges shown, zone win marks
        // hidden, focus released and the countdown started.
        HidePlayerMode();

        foreach (SpawningZoneHandler spawn in spawningZones)
            spawn.HideVictory();

        releaseFocus();
        countDown();
    }

    public bool isGameStillBeginning()
    {
        // True while total wins stay under half the wins possible across occupied slots, with
        // integer division. Example: 3 players and nbVictory 3 give 9/2 = 4, so true up to 3 wins.
        int nbPlayers = 0;
        int totalVictory = 0;
        for (int i = 0; i < GameConstants.MAX_PLAYERS; i++)
        {
            if (gameProperties.playerCharacters[i] != -1)
            {
                nbPlayers++;
                totalVictory += victoryCounts[i];
            }
        }
        return totalVictory < nbPlayers * nbVictory / 2;
    }

    //TIMER
    public void stopTimer()
    {
        if (timerManager != null)
        {
            // Only an activated timer is stopped.
            if (timerManager.isActivated()) { timerManager.stopTimer(); }
        }
    }
    private void timeOutSuddenDeath()
    {
        // Ignored while a result is pending; otherwise any powerdown ends and sudden death is
        // queued behind the banner lock.
        if (!invokingDisplayWinner)
        {
            endPowerDown();
            StartCoroutine(cr_launchSuddenDeath());
        }
    }

    private IEnumerator cr_launchSuddenDeath()
    {
        QueuedLock.Token token = animationQueue.AcquireToken();
        while (token.locked)
        {
            yield return 0;
        }

        // Items are cleared and the theme's pitch tweens from 1.0 to 1.2 over 0.25 seconds, after
        // cancelling this object's other tweens.
        removeItemsFromScenes();
        m_SuddenDeathMode = true;
        LeanTween.cancel(gameObject);
        LeanTween.value(gameObject, pitchRamp, 1.0f, 1.2f, 0.25f);
        SoundManager.instance.play((int)ConstantDefs._SOUNDS.POWERDOWN);
        m_powerdownWord1.SetImage(ConstantDefs.SUDDENDEATH_IMAGES_PREFIX + "_0");
        m_powerdownWord2.SetImage(ConstantDefs.SUDDENDEATH_IMAGES_PREFIX + "_1");
        m_powerdownAnim.SetActive(true);
        // The sudden-death sprites are applied only when the banner invokes the callback.
        m_powerdownAnim.GetComponent<PowerdownAnimationScript>().Play(() => applySuddenDeath());
    }

    private void pitchRamp(float value)
    {
        // Tween callback that sets the game theme's pitch to each interpolated value.
        SoundManager.instance.SetPitch(ConstantDefs.SOUND_GAME_THEME, value);
    }

    private void applySuddenDeath()
    {
        for (int i = 0; i < playerScripts.Length; i++)
        {
            // Every spawned player, living or dead, gets the sudden-death sprite, and the timer
            // view is hidden.
            if (playerScripts[i] != null) { playerScripts[i].GetComponent<PlayerSpriteHandler>().SetSuddenDeath(); }
        }
        timerView.SetActive(false);
    }

    private void timeOutLife()
    {
        // Ignored while a result is pending; otherwise the state becomes TIMEOUT, which stops
        // killPlayer choosing winners, and pending invokes are cancelled.
        if (!invokingDisplayWinner)
        {
            currentState = ConstantDefs._MATCH_MAKING_STATES.TIMEOUT;
            CancelInvoke();

            // The time-out prefab is centred under the GUI camera's CenterPoint with no rotation.
            Transform ctr = GameObject.Find("tk2dGUICamera/CenterPoint").transform;
            Transform timeout = ((Transform)Instantiate(timeoutPrefab, ctr.position, Quaternion.identity));
            timeout.parent = ctr;
            timeout.localEulerAngles = Vector3.zero;

            //Compute Total Health
            float bestScore = -1;
            int bestTeam = -1;
            List<float> scores = new List<float>();
            for (int i = 0; i < stillLivingPlayers.Count; i++)
            {
                float teamLife = 0;
                for (int j = 0; j < stillLivingPlayers[i].Count; j++)
                {
                    teamLife += playerScripts[stillLivingPlayers[i][j]].lifeGaugeManager.gauge_current;
                    playerScripts[stillLivingPlayers[i][j]].ResetVelocity();
                }
                teamLife /= stillLivingPlayers[i].Count;
                scores.Add(teamLife);
                if (teamLife > bestScore)
                {
                    bestTeam = i;
                    bestScore = teamLife;
                }
            }

            // Teams equal to the best score are counted; the others play the hit animation. A
            // single best team wins, any tie is a draw. Example: averages 60, 45, 60 give a draw;
            // 60 and 45 give list index 0.
            int cntTeamWithBest = 0;
            int biggestLife = bestTeam;
            for (int i = 0; i < scores.Count; i++)
            {
                if (scores[i] == bestScore)
                {
                    biggestLife = i;
                    cntTeamWithBest++;
                }
                else
                {
                    for (int j = 0; j < stillLivingPlayers[i].Count; j++)
                    {
                        playerScripts[stillLivingPlayers[i][j]].PlayAnimation(ConstantDefs.ANIM_PLAYER_SHOT_RIGHT, false);
                    }
                }
            }
            drawGame = !(cntTeamWithBest == 1);
            winnerPlayer = drawGame ? -1 : (biggestLife);
            winnerTeammate = 0;

            if (winnerPlayer != -1)
            {
                GameStatusManager.instance.Set("Winner", CharacterCollection.instance.characters[PermanentGameProperties.instance.playerCharacters[stillLivingPlayers[winnerPlayer][0]]]);
                // Loser is the first member of the list at index Count-1-winnerPlayer, which with
                // two teams is the other team.
                GameStatusManager.instance.Set("Loser", CharacterCollection.instance.characters[PermanentGameProperties.instance.playerCharacters[stillLivingPlayers[stillLivingPlayers.Count - 1 - winnerPlayer][0]]]);
            }
        }
    }


    public void endTimeOut()
    {
        // The time-out itself schedules nothing; this call shows the result 0.2 seconds later.
        endGame(0.2f);
    }

    public void launchVictoryScreen(string a_scene)
    {
        string mode = PermanentGameProperties.instance.GetValue("mode");
        // Outside demo mode, games played are counted per mode and per level and mode; wins also
        // when the menu player's team won.
        if(!PermanentGameProperties.instance.m_demo)
        {
            ProgressionManager.instance.UpdateVariable(mode + "_" + ConstantDefs.VAR_TOTALGAMESPLAYED, 1);
            ProgressionManager.instance.UpdateVariable(ConstantDefs.VAR_MAP + gameProperties.GetValue("level") + "_" + mode + "_" + ConstantDefs.VAR_TOTALGAMESPLAYED, 1);

            if (HasMenuPlayerWon())
            {
                ProgressionManager.instance.UpdateVariable(mode + "_" + ConstantDefs.VAR_TOTALGAMESWON, 1);
                ProgressionManager.instance.UpdateVariable(ConstantDefs.VAR_MAP + gameProperties.GetValue("level") + "_" + mode + "_" + ConstantDefs.VAR_TOTALGAMESWON, 1);
                //UPDATE 1VS3 VARIABLE IF YOU WON A 1VS3
                int choosenTeam = PermanentGameProperties.instance.playerTeams[stillLivingPlayers[winnerPlayer][0]];
                // A 1v3 win is counted when the winning team has one member and any other team has
                // three.
                if (PermanentGameProperties.instance.teams[choosenTeam].Length == 1)
                {
                    bool playing1V3 = false;
                    for (int i = 0; i < PermanentGameProperties.instance.teams.Length; i++)
                    {
                        if (i != choosenTeam)
                        {
                            if (PermanentGameProperties.instance.teams[i] != null && PermanentGameProperties.instance.teams[i].Length == 3)
                            {
                                playing1V3 = true;
                            }
                        }
                    }
                    if (playing1V3)
                    {
                        ProgressionManager.instance.UpdateVariable(ConstantDefs.VAR_TOTAL_1VS3GAMESWON, 1);
                        ProgressionManager.instance.UpdateVariable(ConstantDefs.VAR_MAP + gameProperties.GetValue("level") + "_" + mode + "_" + ConstantDefs.VAR_TOTAL_1VS3GAMESWON, 1);
                    }
                }
            }
        }

        quitAndLoadScene(a_scene);
    }

    //DELEGATION
    public PlayerControlScript getRandomLivingPlayer()
    {
        // Picks a team uniformly, then a member, so members of smaller teams are likelier.
        // Example: lists [0] and [1,2] give player 0 a 1/2 chance and the others 1/4 each.
        List<int> team = stillLivingPlayers[UnityEngine.Random.Range(0, stillLivingPlayers.Count)];
        return playerScripts[team[UnityEngine.Random.Range(0, team.Count)]];
    }

    public PlayerControlScript getClosestLivingPlayerToPoint(Vector3 point)
    {
        // Linear scan over every survivor keeping the smallest distance; the first found wins a
        // tie.
        float best = float.MaxValue;
        int teamID = -1;
        int playerID = -1;
        for (int i = 0; i < stillLivingPlayers.Count; i++)
        {
            for (int j = 0; j < stillLivingPlayers[i].Count; j++)
            {
                float dist = Vector3.Distance(playerScripts[stillLivingPlayers[i][j]].transform.position, point);
                if (dist < best)
                {
                    best = dist;
                    teamID = i;
                    playerID = j;
                }
            }
        }
        return playerScripts[stillLivingPlayers[teamID][playerID]];
    }

    public CharacterPresenterHandler getPresenterFromPlayer(int numPlayer)
    {
        return presenters[numPlayer];
    }

    public void startCinematicMode()
    {
        currentState = ConstantDefs._MATCH_MAKING_STATES.CINEMATIC;
        // Every spawned player stops moving and its jetpack, and goes idle unless already in its
        // victory animation.
        for (int i = 0; i < playerScripts.Length; i++)
        {
            if (playerScripts[i] != null)
            {
                playerScripts[i].ResetVelocity();
                playerScripts[i].stopJetpack();
                if (!playerScripts[i].GetComponent<PlayerSpriteHandler>().legsAnimated.IsPlaying(ConstantDefs.ANIM_PLAYER_VICTORY))
                {
                    playerScripts[i].PlayAnimation(ConstantDefs.ANIM_PLAYER_IDLE, true);
                }
            }
        }
    }

    public void endCinematicMode()
    {
        releaseFocus();
        // Returns straight to IN_GAME and frees the camera.
        currentState = ConstantDefs._MATCH_MAKING_STATES.IN_GAME;
    }

    /// <summary>
    /// Called after the winner sequence. If the match target has not been reached, or the round was
    /// a draw, it fades out, starts the next round and fades back in. Otherwise it continues
    /// according to the mode: arcade moves on or ends the run, free play goes to the victory
    /// screen, a party story chapter to its results. In story mode nothing happens here.
    /// </summary>
    public void processEndGame()
    {
        // Looks the fade up again by path instead of the field.
        SpriteCameraFade camFade = GameObject.Find("tk2dGUICamera/FadePixelBlack").GetComponent<SpriteCameraFade>();
        // Team id of the winner, or -1 on a draw, so a draw never reaches the match-end branches.
        int winningTeam = winnerPlayer == -1 ? -1 : PermanentGameProperties.instance.playerTeams[stillLivingPlayers[winnerPlayer][0]];
        if (winnerPlayer == -1 || victoryCounts[winningTeam] != nbVictory)
        {
            Time.timeScale = speedManager.currentTimeScale;
            camFade.SetScreenOverlayColor(new Color(0, 0, 0, 0));
            // Fades to black over Time.timeScale, calls startGame, which restarts the round
            // because the state is not COUNTDOWN, then fades back in.
            camFade.StartFade(new Color(0, 0, 0, 1f), Time.timeScale, () => { startGame(); camFade.StartFade(new Color(0, 0, 0, 0), Time.timeScale); });
        }
        else if (PermanentGameProperties.instance.m_ArcadeCurrentOpponent != -1)
        {
            if (HasMenuPlayerWon())
            {
                // Below opponent 6 the index advances and the Arcade scene reloads; otherwise
                // completion counters are added, per character and with a no-loss bonus when no
                // death was counted, and Victory loads.
                if (PermanentGameProperties.instance.m_ArcadeCurrentOpponent < 6)
                {
                    PermanentGameProperties.instance.m_ArcadeCurrentOpponent++;
                    launchVictoryScreen("Arcade");
                }
                else
                {
                    ProgressionManager.instance.UpdateVariable(ConstantDefs.VAR_TOTALARCADECOMPLETE, 1);
                    ProgressionManager.instance.UpdateVariable(ConstantDefs.VAR_TOTALARCADECOMPLETEBY + PermanentGameProperties.instance.playerCharacters[stillLivingPlayers[winnerPlayer][0]], 1);
                    if (PermanentGameProperties.instance.m_ArcadePlayerDeath == 0)
                    {
                        ProgressionManager.instance.UpdateVariable(ConstantDefs.VAR_TOTALARCADECOMPLETENOLOSS, 1);
                    }
                    launchVictoryScreen("Victory");
                }
            }
            else
            {
                // A lost arcade match adds a death and opens the StoryGameover menu instead of
                // leaving the scene.
                PermanentGameProperties.instance.m_ArcadePlayerDeath++;
                StoryGameover();
            }
        }
        else if (PermanentGameProperties.instance.m_StoryChapter == -1)
        {
            // Outside story chapters the winning team id is stored on the shared properties before
            // the results scene.
            gameProperties.winningTeam = winningTeam;
            // A party story chapter goes to its results.
            if (storyManager != null)
                storyManager.processNextLevel(victoryCounts);
            launchVictoryScreen(gameProperties.m_demo ? "MainTitle" : storyManager != null ? "ChapterResults" : "Victory");
        }
    }

    private int getTotalVictory()
    {
        int total = 0;
        for (int i = 0; i < victoryCounts.Length; i++)
        {
            // Total wins recorded so far across all entries.
            total += victoryCounts[i];
        }
        return total;
    }

    public bool AreOnSameTeam(PlayerControlScript p1, PlayerControlScript p2)
    {
        // False when either side is null; otherwise compares team ids from playerTeams.
        return p1 != null && p2 != null && PermanentGameProperties.instance.playerTeams[p1.getPlayerNumber()] == PermanentGameProperties.instance.playerTeams[p2.getPlayerNumber()];
    }

    public PlayerControlScript GetRandomOpponent(int a_caller = -1)
    {
        List<int> next;
        int whileCnt = 0;
        // Each team starts with weight 1; a team without the caller that has a human player gets
        // weight 5. The caller's own team keeps weight 1 and can be drawn, so it is redrawn up to
        // 20 times.
        int[] weights = new int[stillLivingPlayers.Count];
        int weightTotal = 0;
        for (int i = 0; i < stillLivingPlayers.Count; i++)
        {
            weights[i] = 1;
            if (stillLivingPlayers[i].IndexOf(a_caller) == -1)
            {
                bool containsPlayer = false;
                for (int k = 0; k < stillLivingPlayers[i].Count; k++)
                {
                    if(PermanentGameProperties.instance.playerModes[stillLivingPlayers[i][k]] == CharacterSelectorMode.PLAYER)
                    {
                        containsPlayer = true;
                        break;
                    }
                }
                if(containsPlayer)
                {
                    weights[i] = 5;
                }
            }
            weightTotal += weights[i];
        }

        do
        {
            next = stillLivingPlayers[pickTeam(weights, weightTotal)];
            if (next.IndexOf(a_caller) == -1)
            {
                break;
            }
        } while (++whileCnt < 20);
        //IF CANNOT FIND ANYONE
        if (next.IndexOf(a_caller) != -1)
        {
            return null;
        }

        return playerScripts[next[UnityEngine.Random.Range(0, next.Count)]];
    }

    private int pickTeam(int[] weight, int totalWeight)
    {
        int returnTeam = -1;
        // Subtracts weights from a random value in [0, totalWeight) until it goes negative.
        // Example: weights [1,5,1] and value 5: 5-1=4, 4-5=-1, so index 1.
        int value = UnityEngine.Random.Range(0, totalWeight);
        for (int j = 0; j < weight.Length; j++)
        {
            value -= weight[j];
            if (value < 0)
            {
                returnTeam = j;
                break;
            }
        }
        return returnTeam;
    }

    public void RecalculatePathfinding()
    {
        // Does nothing when no AstarPath is active.
        if (AstarPath.active != null)
            AstarPath.active.Scan();
    }
    
    public Vector3 GetOpponentMassCenter(PlayerControlScript a_caller)
    {
        Vector3 ret = Vector3.zero;
        int divider = 0;
        // Averages the positions of every spawned player not on the caller's team, dead ones
        // included; returns Vector3.zero when there is none.
        foreach(PlayerControlScript script in playerScripts)
        {
            if(script != null && !AreOnSameTeam(a_caller, script))
            {
                ret += script.transform.position;
                divider++;
            }
        }

		if(divider != 0)
		{
			ret /= divider;
		}

        return ret;
    }

    public int GetLootStatus(PlayerControlScript a_caller, ref PlayerControlScript a_holder)
    {
        // Checks slots in order and stops at the first holder; a_holder is written only when
        // someone holds the loot.
        int status = 0; //0=nobody, -1=otherTeam, 1=sameTeam&NotCaller, 2=caller

        foreach (PlayerControlScript script in playerScripts)
        {
            if(script != null && script.isHoldingLoot)
            {
                a_holder = script;
                if(script == a_caller)
                {
                    status = 2;
                    break;
                }
                if(AreOnSameTeam(a_caller, script))
                {
                    status = 1;
                    break;
                }
                status = -1;
                break;
            }
        }

        return status;
    }

	public bool HasMenuPlayerWon()
	{
		// The winner counts as the menu player's if any member of the winning team uses the same
		// action set object as the menus; winnerPlayer must not be -1.
		int winningTeam = PermanentGameProperties.instance.playerTeams[stillLivingPlayers[winnerPlayer][0]];
        int[] teamMembers = PermanentGameProperties.instance.teams[winningTeam];
		bool isMenuPlayer = false;
		for(int i = 0; i < teamMembers.Length; i++)
		{
			if(playerScripts[teamMembers[i]].m_Actions == gameProperties.menuActions)
			{
				isMenuPlayer = true;
				break;
			}
		}
		return isMenuPlayer;
	}

    /// <summary>
    /// Ends the round in favour of the surviving team of the given player number.
    /// </summary>
    public void addLoot(int numPlayer)
    {
        // Finds the list whose first member shares numPlayer's team; winnerPlayer stays -1 if that
        // team has no list.
        winnerPlayer = -1;
        for (int i = 0; i < stillLivingPlayers.Count; i++)
        {
            if (PermanentGameProperties.instance.playerTeams[stillLivingPlayers[i][0]] == PermanentGameProperties.instance.playerTeams[numPlayer])
            {
                winnerPlayer = i;
                break;
            }
        }
        winnerTeammate = 0;
        // As a time-out names them, for the closing line.
        GameStatusManager.instance.Set("Winner", CharacterCollection.instance.characters[PermanentGameProperties.instance.playerCharacters[stillLivingPlayers[winnerPlayer][0]]]);
        GameStatusManager.instance.Set("Loser", CharacterCollection.instance.characters[PermanentGameProperties.instance.playerCharacters[stillLivingPlayers[stillLivingPlayers.Count - 1 - winnerPlayer][0]]]);
        drawGame = false;
        endGame(0.2f);
    }

	public virtual void LaunchEndDialog()
	{
		// Only a story chapter's final winning round plays that chapter's "Fight_Out" scene;
		// everything else plays the generic outro.
		if(PermanentGameProperties.instance.m_StoryChapter != -1 && victoryCounts[PermanentGameProperties.instance.playerTeams[stillLivingPlayers[winnerPlayer][0]]] == nbVictory)
		{
			NarrativeEngineManager.instance.LaunchScene("Chapter_" + PermanentGameProperties.instance.m_StoryChapter + "_Fight_Out", true);
		}
		else
		{
			NarrativeEngineManager.instance.LaunchScene("FightOutro", true);
		}
	}

	public int GetPlayerNumFromCharac(Character a_charac)
	{
		// Returns the first occupied slot whose script holds the given character, or -1.
		for(int i = 0; i < PermanentGameProperties.instance.playerCharacters.Length; i++)
		{
			if(PermanentGameProperties.instance.playerCharacters[i] != -1)
			{
				if(playerScripts[i].character == a_charac)
				{
					return i;
				}
			}
		}
		return -1;
	}

	public SpawningZoneHandler GetSpawningZoneFromPlayer(int a_number)
	{
		foreach(SpawningZoneHandler spawn in spawningZones)
		{
			// Returns the first zone whose teammates from the latest resetGame include the player,
			// or null.
			if(spawn.m_teammates != null && Array.IndexOf(spawn.m_teammates, a_number) != -1)
			{
				return spawn;
			}
		}
		return null;
	}

	public void StoryGameover()
	{
		// Dims the screen halfway and opens the StoryGameover menu.
		pauseFade.SetScreenOverlayColor(new Color(0, 0, 0, 0.5f));
        GameObject.FindObjectOfType<MenuManager>().LoadMenu("StoryGameover");
	}

    public void StartScoring(PlayerControlScript a_player)
    {
        // Both methods set the rate of the player's team id, so any member switches the whole
        // team.
        lootSpeeds[PermanentGameProperties.instance.playerTeams[a_player.getPlayerNumber()]] = scoreSpeed;
    }

    public void StopScoring(PlayerControlScript a_player)
    {
        lootSpeeds[PermanentGameProperties.instance.playerTeams[a_player.getPlayerNumber()]] = unscoreSpeed;
    }

    public float GetLootScore(PlayerControlScript a_player)
    {
        // Read by team id, so teammates share one score.
        return lootScores[PermanentGameProperties.instance.playerTeams[a_player.getPlayerNumber()]];
    }

    IEnumerator scoreLoot()
    {
        while(true)
        {
            bool quit = false;
            for (int i = 0; i < PermanentGameProperties.instance.teams.Length; i++)
            {
                var team = PermanentGameProperties.instance.teams[i];
                if (team != null && team.Length != 0)
                {
                    // Each frame adds rate times deltaTime, clamped to 0..100. Example: rate 5 at
                    // 60 frames per second adds about 0.083 per frame and fills in 20 seconds.
                    lootScores[i] = Mathf.Clamp(lootScores[i] + lootSpeeds[i] * Time.deltaTime, 0, 100);
                    if(lootScores[i] == 100)
                    {
                        // Reaching 100 ends the round for that team; every team is still updated
                        // that frame and the loop exits after the frame ends.
                        addLoot(team[0]);
                        quit = true;
                    }
                }
            }
            yield return new WaitForEndOfFrame();
            if (quit)
                break;
        }
    }
    
    public void DisplayPlayerMode(bool a_OnlyHumans = false)
    {
        for(int i = 0; i < GameConstants.MAX_PLAYERS; i++)
        {
            if(PermanentGameProperties.instance.playerCharacters[i] != -1)
            {
                // Humans get a "charac_<n>p" badge from their player number plus one, CPUs a badge
                // for their level, and the badge is made visible by setting it white.
                if (!a_OnlyHumans || PermanentGameProperties.instance.playerModes[i] == CharacterSelectorMode.PLAYER)
                {
                    string sprite = string.Empty;
                    if (PermanentGameProperties.instance.playerModes[i] == CharacterSelectorMode.PLAYER)
                    {
                        sprite = "charac_" + (PermanentGameProperties.instance.playerNumbers[i] + 1) + "p";
                    }
                    else
                    {
                        sprite = "charac_cpu_" + (int)PermanentGameProperties.instance.cpuLevels[i];
                    }
                    playerScripts[i].gameObject.transform.FindChild("HUD/SpriteMode").GetComponent<tk2dSprite>().SetSprite(sprite);
                    playerScripts[i].gameObject.transform.FindChild("HUD/SpriteMode").GetComponent<tk2dSprite>().color = Color.white;
                }

            }
        }
    }

    public void HidePlayerMode()
    {
        for (int i = 0; i < GameConstants.MAX_PLAYERS; i++)
        {
            if (PermanentGameProperties.instance.playerCharacters[i] != -1)
            {
                // The badge is hidden by making it transparent, and the small life gauge is shown.
                playerScripts[i].gameObject.transform.FindChild("HUD/SpriteMode").GetComponent<tk2dSprite>().color = Color.clear;
                playerScripts[i].gameObject.transform.FindChild("HUD/LifeGauge").GetComponent<LifeGaugeSmallView>().Show();
            }
        }
    }

    public void VibrateAll(float a_intensity, float a_time, Transform a_ref = null)
    {
        for(int i = 0; i < playerScripts.Length; i++)
        {
            if(playerScripts[i] != null)
            {
                // With a reference point, intensity falls off linearly with distance. Example:
                // falloff distance 10 and a player 4 away get 0.6 of it; beyond 10 they get
                // nothing.
                playerScripts[i].Vibrate(a_ref == null ? a_intensity : a_intensity * Mathf.Clamp01((ConstantDefs.VIB_EXPLOSION_FALLOFF_MAXDISTANCE - Vector3.Distance(a_ref.position, playerScripts[i].transform.position)) / ConstantDefs.VIB_EXPLOSION_FALLOFF_MAXDISTANCE), a_time);
            }
        }
    }

    public void StopVibrationAll()
    {
        for (int i = 0; i < playerScripts.Length; i++)
        {
            if (playerScripts[i] != null)
            {
                // Every spawned player's vibration is stopped.
                playerScripts[i].StopVibration();
            }
        }
    }
}
