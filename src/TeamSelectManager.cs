/*
 * Runs the team-assignment screen. Every enable after the first spawns a display copy of each
 * player who picked a character, strips its gameplay components and attaches a TeamSelectorHandler
 * at an anchor named from team and slot. The shared menu device is handed to one selector at a
 * time, moved between slots with up and down. Each team change is written to
 * PermanentGameProperties.playerTeams and followed by updateStart, which decides whether launching
 * is allowed and whether team markers show. Launching flashes the start text, builds per-team
 * player lists and loads the level panel. Shield returns to the character panel.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

public class TeamSelectManager : MonoBehaviour
{
    // Instance
    public bool quitting = false;
    /// <summary>
    /// Four display slots, filled in spawn order. A slot index is a screen position, not a player
    /// number. Occupied slots are contiguous from 0, and the rest stay null.
    /// </summary>
    private TeamSelectorHandler[] m_selectors;

    public static TeamSelectManager instance;
    private tk2dTextMesh startTm;
    private bool canLaunch = false;
    /// <summary>
    /// Slot of the selector that currently holds the shared menuActions.
    /// </summary>
    private int m_currentMenuPlayer = 0;
    private GameObject selectTms;

    public bool launching = false;

    /// <summary>
    /// Previous stick values, used to detect the frame a direction first crosses STICK_PRECISION.
    /// </summary>
    private float m_OldleftStickLeftValue;
    private float m_OldleftStickRightValue;
    private float m_OldleftStickUpValue;
    private float m_OldleftStickDownValue;
    
    void Awake()
    {
        instance = this;
        m_players = new List<GameObject>();
        startTm = GameObject.Find("StartSelectTm").GetComponent<tk2dTextMesh>();
        selectTms = GameObject.Find("SelectTms");
    }

    private bool first = false;

    /// <summary>
    /// The first enable only sets the flag. Each later enable resets the launch state and rebuilds
    /// the slots and spawned players from scratch.
    /// </summary>
    void OnEnable()
    {
        if (first == false)
        {
            first = true;
            return;
        }
        SoundManager.instance.play(15);

        quitting = false;
        canLaunch = false;
        launching = false;

        setVisibleTitle(true);

        m_selectors = new TeamSelectorHandler[4];
        instantiatePlayers();
        updateStart();
        updateStart();
    }

    void Update()
    {
        // Cursor system
        if (!launching)
        {
            float upValue = PermanentGameProperties.instance.menuActions.Up.Value;
            float downValue = PermanentGameProperties.instance.menuActions.Down.Value;
            float leftValue = PermanentGameProperties.instance.menuActions.Left.Value;
            float rightValue = PermanentGameProperties.instance.menuActions.Right.Value;

            // Same edge detection as the character selector, applied to four directions. A
            // direction also has to beat both perpendicular values, so a diagonal registers as no
            // press.
            bool hasPressedUp = upValue >= 0 && m_OldleftStickUpValue >= 0 && m_OldleftStickUpValue < ConstantDefs.STICK_PRECISION && upValue >= ConstantDefs.STICK_PRECISION;
            bool hasPressedDown = downValue >= 0 && m_OldleftStickDownValue >= 0 && m_OldleftStickDownValue < ConstantDefs.STICK_PRECISION && downValue >= ConstantDefs.STICK_PRECISION;
            bool hasPressedLeft = leftValue >= 0 && m_OldleftStickLeftValue >= 0 && m_OldleftStickLeftValue < ConstantDefs.STICK_PRECISION && leftValue >= ConstantDefs.STICK_PRECISION;
            bool hasPressedRight = rightValue >= 0 && m_OldleftStickRightValue >= 0 && m_OldleftStickRightValue < ConstantDefs.STICK_PRECISION && rightValue >= ConstantDefs.STICK_PRECISION;

            hasPressedDown = hasPressedDown && Mathf.Abs(downValue) > Mathf.Abs(leftValue) && Mathf.Abs(downValue) > Mathf.Abs(rightValue);
            hasPressedUp = hasPressedUp && Mathf.Abs(upValue) > Mathf.Abs(leftValue) && Mathf.Abs(upValue) > Mathf.Abs(rightValue);
            hasPressedLeft = hasPressedLeft && Mathf.Abs(leftValue) > Mathf.Abs(downValue) && Mathf.Abs(leftValue) > Mathf.Abs(upValue);
            hasPressedRight = hasPressedRight && Mathf.Abs(rightValue) > Mathf.Abs(downValue) && Mathf.Abs(rightValue) > Mathf.Abs(upValue);

            if (hasPressedUp || hasPressedDown)
            {
                SoundManager.instance.play(41);

                if (hasPressedUp)
                {
                    // Moves the menu device to the nearest lower slot that has no device of its
                    // own. With menu at slot 2, slot 1 holding a pad and slot 0 free, it moves to
                    // 0. Lower slots are always filled, so no null check is needed here.
                    if (m_currentMenuPlayer > 0)
                    {
                        for (int i = m_currentMenuPlayer - 1; i >= 0; --i)
                        {
                            if (m_selectors[i].Device == null)
                            {
                                m_selectors[i].Device = PermanentGameProperties.instance.menuActions;
                                m_selectors[m_currentMenuPlayer].Device = null;
                                m_currentMenuPlayer = i;
                                break;
                            }
                        }
                    }
                }
                else if (hasPressedDown)
                {
                    if (m_currentMenuPlayer < m_selectors.Length - 1)
                    {
                        // Searches upward for the nearest free slot, skipping empty null slots. If
                        // none is found, the menu device stays where it is.
                        for (int i = m_currentMenuPlayer + 1; i < m_selectors.Length; ++i)
                        {
                            if (m_selectors[i] != null && m_selectors[i].Device == null)
                            {
                                m_selectors[i].Device = PermanentGameProperties.instance.menuActions;
                                m_selectors[m_currentMenuPlayer].Device = null;
                                m_currentMenuPlayer = i;
                                break;
                            }
                        }
                    }
                }
            }

            m_OldleftStickLeftValue = leftValue;
            m_OldleftStickRightValue = rightValue;
            m_OldleftStickUpValue = upValue;
            m_OldleftStickDownValue = downValue;
        }

        if (!quitting)
        {
            if (PermanentGameProperties.instance.menuActions.Shoot.WasPressed && launching)
            {
                cancelTimer();
            }

            // Shield goes back only when not launching. Clearing the global input state keeps the
            // press from being read again by the next panel.
            if (PermanentGameProperties.instance.menuActions.Shield.WasPressed && !launching)
            {
                quitting = true;
                SoundManager.instance.play(15);
                InControl.InputManager.ClearInputState();

                PanelManager.instance.LoadPanel("PanelCharacter");
            }
            
            // Start or Jump launch only while updateStart reports at least two occupied teams.
            if (canLaunch)
            {
                if (PermanentGameProperties.instance.menuActions.Start.WasPressed || PermanentGameProperties.instance.menuActions.Jump.WasPressed)
                {
                    launchTimer();
                }
            }
        }
    }

    /// <summary>
    /// Adds a_delta to the player's team and ignores any result outside 0 to 3. The sprite moves to
    /// the anchor for that team and slot: team 1 at slot 2 uses "Anchor12".
    /// </summary>
    public void ChangeTeamCharacter(TeamSelectorHandler a_player, int a_delta)
    {
        int oldteam = PermanentGameProperties.instance.playerTeams[a_player.m_playerNb];
        int team = oldteam + a_delta;

        if (team >= 0 && team < 4)
        {
            PermanentGameProperties.instance.playerTeams[a_player.m_playerNb] = team;
            a_player.transform.position = GameObject.Find("Anchor" + team + string.Empty +a_player.m_position).transform.position;
            updateStart();
        }
    }

    private List<GameObject> m_players;

    // Instantiate players
    private void instantiatePlayers()
    {
        // Remove old players
        if (m_players.Count > 0)
        {
            foreach (GameObject g in m_players)
            {
                Destroy(g);
            }

            m_players.Clear();
        }

        int playerCount = 1;
        int selectorIndex = 0;
        bool onlyComputer = true;

        for (int playerNumber = 0; playerNumber < PermanentGameProperties.instance.playerCharacters.Length; playerNumber++)
        {
            // -1 marks a player with no character. Only the other players take a slot, so
            // selectorIndex counts spawned players.
            if (PermanentGameProperties.instance.playerCharacters[playerNumber] != -1)
            {
                GameObject spawnedPlayer = (GameObject)Instantiate(Resources.Load(CharacterCollection.instance.characters[PermanentGameProperties.instance.playerCharacters[playerNumber]].prefab), GameObject.Find("Anchor" + PermanentGameProperties.instance.playerTeams[playerNumber] + string.Empty + selectorIndex).transform.position, Quaternion.identity);
                spawnedPlayer.transform.localScale *= 2;
                spawnedPlayer.transform.SetParent(transform.parent, true);

                PlayerControlScript playerScript = spawnedPlayer.GetComponent<PlayerControlScript>();
                // The character is initialised before the gameplay components are removed. The
                // rigidbody is made kinematic so the display copy stays at its anchor.
                playerScript.InitializeCharacter(CharacterCollection.instance.characters[PermanentGameProperties.instance.playerCharacters[playerNumber]], 0);
				Destroy(spawnedPlayer.GetComponent<SuperHandler>());
				Destroy(spawnedPlayer.GetComponent<PlayerControlScript>());
				Destroy(spawnedPlayer.GetComponent<DoublejumpHandler>());
                spawnedPlayer.GetComponent<Rigidbody2D>().isKinematic = true;

                TeamSelectorHandler script = spawnedPlayer.AddComponent<TeamSelectorHandler>();
                script.m_position = selectorIndex;
                spawnedPlayer.GetComponent<PlayerSpriteHandler>().m_PlayerNumber = script.m_playerNb = playerNumber;
                script.Device = PermanentGameProperties.instance.playerActions[playerNumber];
                m_selectors[selectorIndex] = script;

                // The selector given the shared menu device becomes the starting menu cursor.
                if ((ActionSet)script.Device == PermanentGameProperties.instance.menuActions)
                {
                    m_currentMenuPlayer = selectorIndex;
                }

                // Human players show "charac_" plus their player number + 1 plus "p", so number 0
                // gives "charac_1p". CPU players show "charac_cpu_" plus their level.
                if (PermanentGameProperties.instance.playerModes[playerNumber] == CharacterSelectorMode.PLAYER)
                {
                    script.m_image = "charac_" + (PermanentGameProperties.instance.playerNumbers[playerNumber] + 1 + "p");
                    ++playerCount;
                    onlyComputer = false;
                }
                else
                {
                    script.m_image = "charac_cpu_" + (int)PermanentGameProperties.instance.cpuLevels[playerNumber];
                }

                m_players.Add(spawnedPlayer);
                selectorIndex++;
            }
        }

        // When only CPUs are present and slot 0 has no device, slot 0 gets the menu device so the
        // screen can still be steered.
        if (onlyComputer && m_selectors[0].Device == null)
        {
            m_selectors[0].Device = PermanentGameProperties.instance.menuActions;
            m_currentMenuPlayer = 0;
        }
    }

    private void buildTeams()
    {
        // Groups player numbers by team and skips -1. playerTeams {0,1,0,-1} gives teams[0]={0,2},
        // teams[1]={1}, and empty lists for teams 2 and 3.
        List<int>[] teams = new List<int>[] { new List<int>(),new List<int>(), new List<int>(), new List<int>() };

        for (int playerNumber = 0; playerNumber < PermanentGameProperties.instance.playerTeams.Length; playerNumber++)
        {
            if (PermanentGameProperties.instance.playerTeams[playerNumber] != -1)
            {
                teams[PermanentGameProperties.instance.playerTeams[playerNumber]].Add(playerNumber);
            }
        }

        for (int i = 0; i < teams.Length; ++i)
        {
            PermanentGameProperties.instance.teams[i] = teams[i].ToArray();
        }
    }

    public void updateStart()
    {
        // Counts the members of each team. Launching needs at least two occupied teams. Markers
        // show on every selector as soon as any team has two or more members. {0,1,2,3} launches
        // with markers hidden, and {0,0,-1,-1} cannot launch.
        int[] teams = new int[4];
        for (int i = 0; i < PermanentGameProperties.instance.playerTeams.Length; i++)
        {
            if (PermanentGameProperties.instance.playerTeams[i] != -1)
            {
                teams[PermanentGameProperties.instance.playerTeams[i]]++;
            }
        }

        int teamCount = 0;
        int nbOfTeamPlay = 0;

        for (int i = 0; i < teams.Length; ++i)
        {
            if (teams[i] > 0)
            {
                teamCount++;
            }

            if (teams[i] > 1)
            {
                nbOfTeamPlay++;
            }
        }

        canLaunch = teamCount > 1;
        startTm.gameObject.SetActive(canLaunch);

        for (int i = 0; i < m_selectors.Length; ++i)
        {
            if (m_selectors[i] != null)
            {
                if (nbOfTeamPlay > 0)
                {
                    m_selectors[i].GetComponent<PlayerSpriteHandler>().ForceTeamMarker(PermanentGameProperties.instance.playerTeams[m_selectors[i].m_playerNb]);
                }
                else
                {
                    m_selectors[i].GetComponent<PlayerSpriteHandler>().HideTeamMarker();
                }
            }
        }
    }

    /// <summary>
    /// Restores the hint texts and the selector arrows hidden by launchTimer.
    /// </summary>
    public void cancelTimer()
    {
        selectTms.SetActive(true);
        launching = false;
        showSelectorsArrow(true);
    }

    public void launchTimer()
    {
        showSelectorsArrow(false);
        launching = true;
        launchGame();
    }

    /// <summary>
    /// quitting is set at once, so Update stops handling Shield, Start and Jump while the launch
    /// flash runs.
    /// </summary>
    public void launchGame()
    {
        quitting = true;
        StartCoroutine(blinkAndSelect());
    }

    #region Visual Stuff

    /// <summary>
    /// Changes only the alpha and keeps the text mesh's own colour.
    /// </summary>
    private void setVisibleTitle(bool visible)
    {
        Color tmp = startTm.color;
        tmp.a = visible ? 1 : 0;
        startTm.color = tmp;
    }

    #endregion

    #region Coroutines

    /// <summary>
    /// Flashes the start text three times, 0.05 s off and 0.05 s on, then loads the game.
    /// </summary>
    IEnumerator blinkAndSelect()
    {
        SoundManager.instance.play(17);

        for (int i=0; i< 3; ++i)
        {
            setVisibleTitle(true);
            yield return new WaitForSeconds(0.05f);
            setVisibleTitle(false);
            yield return new WaitForSeconds(0.05f);
        }

        loadGame();
    }

    #endregion

    private void loadGame()
    {
        // Teams are built before the panel switch so the level panel reads the final assignment.
        buildTeams();
        PanelManager.instance.LoadPanel("PanelLevel");
    }

    /// <summary>
    /// Skips null slots, because fewer than four players may be spawned.
    /// </summary>
    private void showSelectorsArrow(bool a_value)
    {
        for (int i = 0; i < m_selectors.Length; ++i)
        {
            if (m_selectors[i] != null)
            {
                m_selectors[i].ShowCursor(a_value);
            }
        }
    }
}
