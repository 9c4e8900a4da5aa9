/*
 * Runs the character-select screen. Each player slot is a CharacterSelectorHandler spawned in
 * Start, and one shared menu controller moves a cursor between the slots. LateUpdate reads the
 * menu controller every frame. While editing, it changes the cursor slot's mode between OFF,
 * PLAYER and CPU and the CPU level. Otherwise it picks, cancels or randomizes characters, and
 * other devices claim free slots with their own Jump. When enough slots have locked a character,
 * Start runs launchGame, and blinkAndSelect then calls loadGame. loadGame copies the picks into
 * the persistent game properties and opens the next scene or panel for the current mode.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class CharacterSelectManager : MonoBehaviour
{

    /// <summary>
    /// Set in Awake so selectors and other scripts can reach the single manager through the class.
    /// </summary>
    public static CharacterSelectManager instance;
    private CharacterSelectorHandler[] characterSelectors;
    public Transform characterSelectLeftPrefab;
    public Transform characterSelectRightPrefab;
    private SpriteCameraFade camFade;
    private PermanentGameProperties gameProperties;
    private VSAnimationScript vsAnim;
    /// <summary>
    /// Four fixed seats handed out by registerNewPlayer. This array is separate from
    /// characterSelectors, whose length is maxPlayerToPlay.
    /// </summary>
    private bool[] registeredPlayers = new bool[4];

    public bool quitting;
    private SoundManager soundManager;

    /// <summary>
    /// True while the cursor slot's mode (OFF, PLAYER, CPU) is being changed. False while the slot
    /// is choosing or has locked a character.
    /// </summary>
    public bool m_editing = true;
    /// <summary>
    /// Set by initScene. launchTimer and updateStart compare their counts of locked slots against
    /// this value.
    /// </summary>
    private int minPlayerToLaunch;
    public int maxPlayerToPlay;
    /// <summary>
    /// Index into characterSelectors of the slot the menu controller's cursor is on. The index
    /// always wraps modulo maxPlayerToPlay.
    /// </summary>
    private int m_currentEditedSelector;
    tk2dTextMesh startTm;
    /// <summary>
    /// Once true, LateUpdate skips stick, mode and selection handling and ignores Shield, so the
    /// launch cannot be interrupted.
    /// </summary>
    bool launching = false;

    /// <summary>
    /// Stick values from the previous frame. LateUpdate compares against them so a held stick fires
    /// only once when it crosses the threshold.
    /// </summary>
    private float m_OldleftStickLeftValue;
    private float m_OldleftStickRightValue;
    private float m_OldleftStickUpValue;
    private float m_OldleftStickDownValue;

    // Window quit
    public bool windowQuitDisplaying = false;
    /// <summary>
    /// Popup instance created by DisplayQuitWindow. It is null once HideQuitWindow destroys it.
    /// </summary>
    GameObject quitPopup;
    private void Awake()
    {
		instance = this;

        // Looked up here rather than in Start because OnEnable and Start both toggle this label.
        startTm = GameObject.Find("StartSelectTm").GetComponent<tk2dTextMesh>();
        // The label reads START_GAME in arcade, where Start goes straight to the game. In every
        // other mode it reads TO_TEAM.
        startTm.gameObject.GetComponent<LocalizedText>()
        .UpdateParameters(LocalizationManager.instance.GetText(PermanentGameProperties.instance.GetValue("mode") == "ARCADE"
            ? "START_GAME" : "TO_TEAM"));
    }

    /// <summary>
    /// Sets how many locked slots are needed to launch and how many slots exist. Arcade gives 1/1,
    /// practice 1/4, and the versus and story modes 2/4. Any other mode string leaves both fields
    /// at their current values.
    /// </summary>
    private void initScene() {
        switch (PermanentGameProperties.instance.GetValue("mode")) {
            case "ARCADE":
                minPlayerToLaunch = 1;
                maxPlayerToPlay = 1;
                break;
            case "TEAM_SHOOTOUT":
            case "SHOOTOUT":
            case "KEEP_THE_LOOT":
            case "STORY":
                minPlayerToLaunch = 2;
                maxPlayerToPlay = 4;
                break;
            case "PRACTICE":
                minPlayerToLaunch = 1;
                maxPlayerToPlay = 4;
                break;
        }
    }
    void Start()
    {

        // The start label stays hidden until updateStart finds enough locked slots.
        startTm.gameObject.SetActive(false);

        soundManager = GameObject.Find("SoundManager").GetComponent<SoundManager>();
        gameProperties = ((GameObject)(GameObject.Find("_PermanentGameProperties"))==null ? null : GameObject.Find("_PermanentGameProperties").GetComponent<PermanentGameProperties>());
        camFade = GameObject.Find("FadePixel").GetComponent<SpriteCameraFade>();
        vsAnim = GameObject.Find("VSAnim").GetComponent<VSAnimationScript>();

        // Must run before the array below is sized, because maxPlayerToPlay comes from the mode.
        initScene();

        // Initialize selectors
        characterSelectors = new CharacterSelectorHandler[maxPlayerToPlay];

        for (int i = 0; i < maxPlayerToPlay; i++)
        {

            // Arcade uses a single AnchorArcade point. Other modes place slot i at Anchor(i+1), so
            // slot 0 goes to Anchor1.
            Transform anchor = GameObject
                .Find(PermanentGameProperties.instance.GetValue("mode") == "ARCADE" ? "AnchorArcade" : "Anchor" + (i + 1))
                .transform;
            Transform curTr = (Transform)Instantiate(characterSelectLeftPrefab, anchor.position, Quaternion.identity);
            characterSelectors[i] = curTr.GetComponent<CharacterSelectorHandler>();
            // Every slot starts OFF. selectPlayers may then restore earlier choices from the
            // persistent properties.
            characterSelectors[i].playerId = i;
            characterSelectors[i].Mode = CharacterSelectorMode.OFF;
            // worldPositionStays is true, so the selector keeps the anchor position it was spawned
            // at. The rotation is then zeroed relative to the anchor.
            curTr.SetParent(anchor, true);
            curTr.transform.localEulerAngles = Vector3.zero;
        }


        // The screen starts fully black and fades to transparent over 0.25 s.
        camFade.SetScreenOverlayColor(Color.black);
        camFade.StartFade(new Color(0, 0, 0, 0), 0.25f, null);

        // Track 20 is the menu music that blinkAndSelect later fades and loadGame stops.
        soundManager.fade(20, 0, true);
        soundManager.playIfStopped(20);
        // m_currentEditedSelector is still 0 here, so the first slot is the editable one.
        // selectPlayers then resets the cursor and leaves edit mode.
        characterSelectors[m_currentEditedSelector].Editable = true;
        this.selectPlayers();
    }
    bool first = false;
    /// <summary>
    /// Unity calls OnEnable before Start. The first call therefore only plays the sound and sets
    /// the flag, because characterSelectors does not exist yet. Later re-enables rebuild the screen
    /// state from the persistent properties.
    /// </summary>
    void OnEnable()
    {
        SoundManager.instance.play(15);
        if (!first)
        {
            first = true;
            return;
        }
       
        Debug.Log("OnEnable Character");
        // Restores the label's alpha, which blinkAndSelect() left at zero during the previous
        // launch.
        setVisibleTitle(true);
        // Clears the flags set by launchTimer and launchGame so input is handled again.
        quitting = false;
        launching = false;

        startTm.gameObject.SetActive(false);
        characterSelectors[m_currentEditedSelector].Editable = true;

        this.selectPlayers();

    }
    
    public void DisplayQuitWindow()
    {
        windowQuitDisplaying = true;


        // Placed 3 units forward and then parented with worldPositionStays false, so that offset
        // becomes the popup's local position under CenterPoint.
        quitPopup = (GameObject)Instantiate(Resources.Load("QuitPopup"), Vector3.zero + Vector3.forward * 3, Quaternion.identity);
        quitPopup.transform.SetParent(GameObject.Find("CenterPoint").transform, false);
    }
    public void HideQuitWindow()
    {
        if (quitPopup != null)
        {
            Destroy(quitPopup);
        }
        windowQuitDisplaying = false;
    }

    /// <summary>
    /// Only the alpha changes, so the text keeps its colour when shown again.
    /// </summary>
    void setVisible(tk2dTextMesh tm, bool visible)
    {
        Color tmpCol = tm.color;
        tmpCol.a = (visible ? 1 : 0);
        tm.color = tmpCol;
    }
    /// <summary>
    /// Three on/off cycles of 0.05 s each take 0.3 s, and the text ends invisible.
    /// </summary>
    IEnumerator blinkAndSelect(tk2dTextMesh tm)
    {
        for (int i = 0; i < 3; i++)
        {
            setVisible(tm, true);
            yield return new WaitForSeconds(0.05f);
            setVisible(tm, false);
            yield return new WaitForSeconds(0.05f);
        }
    }

    void LateUpdate()
    {
        // While the quit popup is up, only its Cancel (Shield) and Quit (Jump) choices are
        // handled. The rest of this method is skipped.
        if (windowQuitDisplaying)
        {
            if (!launching && gameProperties.menuActions.Shield.WasPressed)
            {
                SoundManager.instance.play(15);
                StartCoroutine(blinkAndSelect(quitPopup.transform.FindChild("Cancel").GetComponent<tk2dTextMesh>()));
                HideQuitWindow();
            }
            if (!launching && gameProperties.menuActions.Jump.WasPressed)
            {
                StartCoroutine(blinkAndSelect(quitPopup.transform.FindChild("Quit").GetComponent<tk2dTextMesh>()));
                // Setting quitting makes the Shield/Start handling below skip for the rest of the
                // screen's life.
                quitting = true;

                SoundManager.instance.play(17);
                // Fades from transparent to black over 0.3 s and loads the Menu scene only when
                // the fade completes.
                camFade.SetScreenOverlayColor(new Color(0, 0, 0, 0));
                camFade.StartFade(Color.black, 0.3f, () =>
                {
                    SceneManager.LoadScene("Menu");
                });
            }
        } else {


        if (!launching)
        {
            float leftStickUpValue = PermanentGameProperties.instance.menuActions.Up.Value;
            float leftStickDownValue = PermanentGameProperties.instance.menuActions.Down.Value;
            float leftStickLeftValue = PermanentGameProperties.instance.menuActions.Left.Value;
            float leftStickRightValue = PermanentGameProperties.instance.menuActions.Right.Value;

            // Simulates release and push when a stick direction is reached
            bool leftSTickBackOff = leftStickLeftValue >= 0 && this.m_OldleftStickLeftValue >= 0 && this.m_OldleftStickLeftValue < ConstantDefs.STICK_PRECISION && leftStickLeftValue >= ConstantDefs.STICK_PRECISION;
            // A direction fires only on the frame its value crosses from below STICK_PRECISION to
            // at or above it. Holding the stick past the threshold does not repeat.
            bool rightSTickBackOff = leftStickRightValue >= 0 && this.m_OldleftStickRightValue >= 0 && this.m_OldleftStickRightValue < ConstantDefs.STICK_PRECISION && leftStickRightValue >= ConstantDefs.STICK_PRECISION;
            bool upSTickBackOff = leftStickUpValue >= 0 && this.m_OldleftStickUpValue >= 0 && this.m_OldleftStickUpValue < ConstantDefs.STICK_PRECISION && leftStickUpValue >= ConstantDefs.STICK_PRECISION;
            bool downSTickBackOff = leftStickDownValue >= 0 && this.m_OldleftStickDownValue >= 0 && this.m_OldleftStickDownValue < ConstantDefs.STICK_PRECISION && leftStickDownValue >= ConstantDefs.STICK_PRECISION;

            // A direction that fired is kept only if it is strictly stronger than both
            // perpendicular directions. For example, left 0.8 with up 0.3 stays left, but left 0.5
            // with up 0.5 fires neither.
            downSTickBackOff = (downSTickBackOff && Mathf.Abs(leftStickDownValue) > Mathf.Abs(leftStickLeftValue)) && (Mathf.Abs(leftStickDownValue) > Mathf.Abs(leftStickRightValue));
            upSTickBackOff = (upSTickBackOff && Mathf.Abs(leftStickUpValue) > Mathf.Abs(leftStickLeftValue)) && (Mathf.Abs(leftStickUpValue) > Mathf.Abs(leftStickRightValue));
            leftSTickBackOff = (leftSTickBackOff && Mathf.Abs(leftStickLeftValue) > Mathf.Abs(leftStickDownValue)) && (Mathf.Abs(leftStickLeftValue) > Mathf.Abs(leftStickUpValue));
            rightSTickBackOff = (rightSTickBackOff && Mathf.Abs(leftStickRightValue) > Mathf.Abs(leftStickDownValue)) && (Mathf.Abs(leftStickRightValue) > Mathf.Abs(leftStickUpValue));

            // Switch to / from editing
            if (m_editing)
            {
                // Select player --
                if (leftSTickBackOff || rightSTickBackOff)
                {
                    // Leaving a slot clears its input device and both flags, so only the slot the
                    // cursor lands on reacts.
                    soundManager.play(41);

                    // Close this selector
                    characterSelectors[m_currentEditedSelector].inputDevice = null;
                    characterSelectors[m_currentEditedSelector].activated = false;
                    characterSelectors[m_currentEditedSelector].Editable = false;

                    // Find next available selector
                    int leftSelector = m_currentEditedSelector;
                    if (leftSTickBackOff)
                    {
                        // Steps left with wrap-around: adding maxPlayerToPlay before the modulo
                        // keeps the index from going negative, so with 4 slots index 0 goes to 3.
                        // Slots held by a player on another device are skipped. If every slot is
                        // held that way, the cursor comes back to the slot it left.
                        do
                        {
                            m_currentEditedSelector = (m_currentEditedSelector - 1 + maxPlayerToPlay) % maxPlayerToPlay;
                        } while (m_currentEditedSelector != leftSelector && characterSelectors[m_currentEditedSelector].Mode == CharacterSelectorMode.PLAYER && characterSelectors[m_currentEditedSelector].inputDeviceSaved != PermanentGameProperties.instance.menuActions);
                    }
                    else if (rightSTickBackOff)
                    {
                        // Same skipping rule as the left loop but stepping right. With 4 slots,
                        // index 3 wraps to 0.
                        do
                        {
                            m_currentEditedSelector = (m_currentEditedSelector + 1) % maxPlayerToPlay;
                        } while (m_currentEditedSelector != leftSelector && characterSelectors[m_currentEditedSelector].Mode == CharacterSelectorMode.PLAYER && characterSelectors[m_currentEditedSelector].inputDeviceSaved != PermanentGameProperties.instance.menuActions);
                    }

                    // Restore controls to this selector (a player's slot gets its own device back)
                    characterSelectors[m_currentEditedSelector].inputDevice = characterSelectors[m_currentEditedSelector].Mode == CharacterSelectorMode.PLAYER ? characterSelectors[m_currentEditedSelector].inputDeviceSaved : PermanentGameProperties.instance.menuActions;
                    // A CPU slot is marked activated while the cursor is on it. OFF and PLAYER
                    // slots are not.
                    characterSelectors[m_currentEditedSelector].activated = (characterSelectors[m_currentEditedSelector].Mode == CharacterSelectorMode.CPU ? true : false);
                    characterSelectors[m_currentEditedSelector].Editable = true;
                }
                // RT/LT change mode, player to CPU / CPU to player
                if (PermanentGameProperties.instance.menuActions.LeftSuper.WasPressed || PermanentGameProperties.instance.menuActions.RightSuper.WasPressed)
                {
                    soundManager.play(41);
                    // LeftSuper steps backwards: PLAYER to OFF, OFF to CPU HARD, CPU EASY to OFF,
                    // and any other CPU level one lower. The ++/-- steps rely on CPULevel values
                    // running in order from EASY to HARD.
                    if (PermanentGameProperties.instance.menuActions.LeftSuper.WasPressed)
                    {
                        if (characterSelectors[m_currentEditedSelector].Mode == CharacterSelectorMode.PLAYER)
                        {
                             characterSelectors[m_currentEditedSelector].Mode = CharacterSelectorMode.OFF;
                        }
                        else if (characterSelectors[m_currentEditedSelector].Mode == CharacterSelectorMode.OFF)
                        {
                            characterSelectors[m_currentEditedSelector].m_cpuLevel = CPULevel.HARD;
                            characterSelectors[m_currentEditedSelector].Mode = CharacterSelectorMode.CPU;
                        }
                        else if (characterSelectors[m_currentEditedSelector].Mode == CharacterSelectorMode.CPU && characterSelectors[m_currentEditedSelector].m_cpuLevel == CPULevel.EASY)
                        {
                            characterSelectors[m_currentEditedSelector].Mode = CharacterSelectorMode.OFF;
                        }
                        else
                        {
                            characterSelectors[m_currentEditedSelector].m_cpuLevel--;
                            characterSelectors[m_currentEditedSelector].Mode = CharacterSelectorMode.CPU;
                        }
                    }
                    else
                    {
                        // RightSuper steps forwards: PLAYER or OFF to CPU EASY, CPU HARD to OFF,
                        // and any other CPU level one higher.
                        if (characterSelectors[m_currentEditedSelector].Mode == CharacterSelectorMode.PLAYER)
                        {
                            characterSelectors[m_currentEditedSelector].m_cpuLevel = CPULevel.EASY;
                            characterSelectors[m_currentEditedSelector].Mode = CharacterSelectorMode.CPU;
                        }
                        else if (characterSelectors[m_currentEditedSelector].Mode == CharacterSelectorMode.OFF)
                        {
                            characterSelectors[m_currentEditedSelector].m_cpuLevel = CPULevel.EASY;
                            characterSelectors[m_currentEditedSelector].Mode = CharacterSelectorMode.CPU;
                        }
                        else if (characterSelectors[m_currentEditedSelector].Mode == CharacterSelectorMode.CPU && characterSelectors[m_currentEditedSelector].m_cpuLevel == CPULevel.HARD)
                        {
                            characterSelectors[m_currentEditedSelector].Mode = CharacterSelectorMode.OFF;
                        }
                        else
                        {
                            characterSelectors[m_currentEditedSelector].m_cpuLevel++;
                            characterSelectors[m_currentEditedSelector].Mode = CharacterSelectorMode.CPU;
                        }
                    }
                    // Written to the persistent properties straight away so selectPlayers can
                    // restore the slot when the screen is shown again.
                    gameProperties.playerModes[m_currentEditedSelector] = characterSelectors[m_currentEditedSelector].Mode;
                    gameProperties.cpuLevels[m_currentEditedSelector] = characterSelectors[m_currentEditedSelector].m_cpuLevel;
                }
            }

            // Check for stick up/down (switch edit)
            if (upSTickBackOff || downSTickBackOff)
            {
                soundManager.play(41);
                if (upSTickBackOff)
                {
                    // Up only enters edit mode, and only from outside it.
                    if (!m_editing)
                    {
                        StartEditing();
                    }
                }
                else if (downSTickBackOff)
                {
                    // Down leaves edit mode only on a slot that is in use and has not yet locked a
                    // character.
                    if (m_editing && characterSelectors[m_currentEditedSelector].Mode != CharacterSelectorMode.OFF
                        && characterSelectors[m_currentEditedSelector].choosable)
                    {
                        StopEditing();
                    }
                }
            }



            // Cancel the current selection
            if (PermanentGameProperties.instance.menuActions.Shoot.WasPressed && !characterSelectors[m_currentEditedSelector].choosable
                && !characterSelectors[m_currentEditedSelector].m_randomLocked)
            {
                SoundManager.instance.play(13);
                // Unlocks the pick and puts the cursor back into character choice on the same
                // slot. updateStart then hides the start label if too few slots remain locked.
                characterSelectors[m_currentEditedSelector].setChoosable(true);
                characterSelectors[m_currentEditedSelector].blocked = false;

                instance.StopEditing();
                this.updateStart();
                return;
            }
            // If player has pressed the jump button
            else if (PermanentGameProperties.instance.menuActions.Jump.WasPressed && !characterSelectors[m_currentEditedSelector].m_randomLocked)
            {
                // While the slot is locked, Jump only plays the refusal sound and falls through to
                // the checks below.
                if (!characterSelectors[m_currentEditedSelector].m_locked)
                {
                    if (characterSelectors[m_currentEditedSelector].Mode == CharacterSelectorMode.CPU && characterSelectors[m_currentEditedSelector].choosable)
                    {
                        characterSelectors[m_currentEditedSelector].selectCharacter();
                    }
                    else if (characterSelectors[m_currentEditedSelector].Mode == CharacterSelectorMode.OFF && firstPlayerAffected() == -1)
                    {
                        characterSelectors[m_currentEditedSelector].activateSelector(PermanentGameProperties.instance.menuActions, m_currentEditedSelector, true);
                        gameProperties.playerModes[m_currentEditedSelector] = CharacterSelectorMode.PLAYER;
                        gameProperties.playerActions[m_currentEditedSelector] = PermanentGameProperties.instance.menuActions;

                        m_editing = false;

                        characterSelectors[m_currentEditedSelector].activated = true;
                        characterSelectors[m_currentEditedSelector].Editable = false;
                    }
                    else if (characterSelectors[m_currentEditedSelector].Mode == CharacterSelectorMode.PLAYER && firstPlayerAffected() == m_currentEditedSelector)
                    {
                        characterSelectors[m_currentEditedSelector].selectCharacter();
                    }
                    // Returns after any Jump on an unlocked slot, so the stick values are not
                    // saved this frame.
                    return;
                }
                else
                    soundManager.play(23);

            }

            // Button 3 -> Random selection
            if (PermanentGameProperties.instance.menuActions.Shoot.WasPressed && m_editing && !characterSelectors[m_currentEditedSelector].m_randomLocked)
            {
                // The cancel branch above already took Shoot on a locked slot. Reaching here
                // therefore means the slot is still choosable, and only CPU slots accept a random
                // pick.
                if (characterSelectors[m_currentEditedSelector].Mode == CharacterSelectorMode.CPU
                    && characterSelectors[m_currentEditedSelector].choosable) {
                    characterSelectors[m_currentEditedSelector].RandomSelect();
                }
                return;
            }

            // Save last triggers state
            this.m_OldleftStickLeftValue = leftStickLeftValue;
            this.m_OldleftStickRightValue = leftStickRightValue;
            this.m_OldleftStickUpValue = leftStickUpValue;
            this.m_OldleftStickDownValue = leftStickDownValue;
        }

        // defaultActions catches Jump from any device. This lets a new controller join by claiming
        // a slot.
        if (PermanentGameProperties.instance.defaultActions.Jump.WasPressed)
        {
            // The menu controller pressing Jump outside edit mode is left to the menu-action
            // handling above.
            if (PermanentGameProperties.instance.defaultActions.ActiveDevice == PermanentGameProperties.instance.menuActions.Device && !m_editing)
                return;
            // Returns -1 when the pressing device already owns a slot or no slot is OFF. Otherwise
            // it returns the lowest OFF slot.
            int unusedSelector = findNextSelectorAvailable(PermanentGameProperties.instance.defaultActions.ActiveDevice);
            if (unusedSelector != -1)
            {
                // If the cursor sits on the slot being claimed, it steps left past slots owned by
                // other devices. The cursor therefore stays off the new player's slot.
                if (m_currentEditedSelector == unusedSelector)
                {
                    characterSelectors[m_currentEditedSelector].Editable = false;
                    do
                    {
                        m_currentEditedSelector = (m_currentEditedSelector - 1 + maxPlayerToPlay) % maxPlayerToPlay;
                    } while (characterSelectors[m_currentEditedSelector].Mode == CharacterSelectorMode.PLAYER && characterSelectors[m_currentEditedSelector].inputDeviceSaved != PermanentGameProperties.instance.menuActions);
                    characterSelectors[m_currentEditedSelector].Editable = true;
                }
                // Sets up playerActions for the slot from the device. The selector is then
                // activated with those actions, not the menu's.
                gameProperties.InitializeDevice(unusedSelector, PermanentGameProperties.instance.defaultActions.ActiveDevice);

                gameProperties.playerModes[unusedSelector] = CharacterSelectorMode.PLAYER;
                characterSelectors[unusedSelector].activateSelector(gameProperties.playerActions[unusedSelector], unusedSelector, true);
            }
        }

        if (!quitting)
        {
            // If player has pressed the exit button (B)
            if (gameProperties.menuActions.Shield.WasPressed && !launching)
            {
                SoundManager.instance.play(15);
                DisplayQuitWindow();
            }

            // If player has pressed the start button
            if (gameProperties.menuActions.Start.WasPressed)
            {
                launchTimer();
            }
        }
        }
    }

    /// <summary>
    /// Like setVisible, but always targets the start label.
    /// </summary>
    void setVisibleTitle(bool visible)
    {
        Color tmpCol = startTm.color;
        tmpCol.a = (visible ? 1 : 0);
        startTm.color = tmpCol;
    }

    /// <summary>
    /// Blinks the start label for 0.3 s, then chooses the transition. The team-panel modes call
    /// loadGame at once. Other modes fade to black over 0.3 s first. Arcade and practice also fade
    /// the menu music, since loadGame stops it before loading a scene.
    /// </summary>
    IEnumerator blinkAndSelect()
    {
        soundManager.play(17);
        for (int i = 0; i < 3; i++)
        {
            setVisibleTitle(true);
            yield return new WaitForSeconds(0.05f);
            setVisibleTitle(false);
            yield return new WaitForSeconds(0.05f);
        }
        string mode = PermanentGameProperties.instance.GetValue("mode");
        if (mode == "ARCADE" || mode == "PRACTICE")
            soundManager.fade(20, 0.3f, false);

        if (mode == "KEEP_THE_LOOT" || mode == "TEAM_SHOOTOUT" || mode == "SHOOTOUT")
        {
            loadGame();
        }
        else {
            camFade.SetScreenOverlayColor(new Color(0, 0, 0, 0));
            camFade.StartFade(Color.black, 0.3f, () =>
           {
               loadGame();
           });
        }
        
    }

    /// <summary>
    /// Returns the first slot whose action set is the menu controller's own, or -1 when the menu
    /// controller holds no slot.
    /// </summary>
    int firstPlayerAffected()
    {
        for (int i = 0; i < gameProperties.playerActions.Length; i++)
        {
            if (gameProperties.playerActions[i] == gameProperties.menuActions)
            {
                return i;
            }
        }
        return -1;
    }

    /// <summary>
    /// Restores every slot that has a stored character (not -1) with its stored actions, character,
    /// mode and CPU level. The cursor then goes to slot 0 outside edit mode.
    /// </summary>
    void selectPlayers()
    {
        for (int i = 0; i < characterSelectors.Length; i++)
        {
            if (PermanentGameProperties.instance.playerCharacters[i] != -1)
            {
                characterSelectors[i].ForceInitialize(PermanentGameProperties.instance.playerActions[i], i, PermanentGameProperties.instance.playerCharacters[i], PermanentGameProperties.instance.playerModes[i], PermanentGameProperties.instance.cpuLevels[i]);
            }
        }
        m_currentEditedSelector = 0;
        StopEditing();
    }
    /// <summary>
    /// Entering edit mode clears the cursor slot's activated flag and makes it Editable.
    /// StopEditing flips both back, and the two flags always change together here.
    /// </summary>
    public void StartEditing()
    {
        m_editing = true;
        characterSelectors[m_currentEditedSelector].activated = false;
        characterSelectors[m_currentEditedSelector].Editable = true;
    }
    public void StopEditing()
    {
        m_editing = false;
        characterSelectors[m_currentEditedSelector].activated = true;
        characterSelectors[m_currentEditedSelector].Editable = false;
    }
    /// <summary>
    /// The first loop blocks a device that already owns any slot, so pressing Jump twice never
    /// takes a second slot. The second loop returns the lowest slot whose mode is OFF.
    /// </summary>
    private int findNextSelectorAvailable(InControl.InputDevice a_device)
    {
        int i;
        for (i = 0; i < maxPlayerToPlay; i++)
        {
            if (gameProperties.playerActions[i] != null && gameProperties.playerActions[i].Device == a_device)
            {
                return -1;
            }
        }
        for (i = 0; i < maxPlayerToPlay; i++)
        {
            if (characterSelectors[i].Mode == CharacterSelectorMode.OFF)
            {
                return i;
            }
        }
        return -1;
    }

    /// <summary>
    /// Returns false when any other selector that has already locked its character holds item num.
    /// For example, if slot 2 locked character 5, checkForSelect(0, 5) is false.
    /// </summary>
    public bool checkForSelect(int id, int num)
    {
        bool ret = true;
        for (int i = 0; i < characterSelectors.Length; i++)
        {
            if (characterSelectors[i].playerId != id && !characterSelectors[i].choosable)
            {
                if (characterSelectors[i].getCurrentItem() == num)
                {
                    ret = false;
                }
            }
        }
        return ret;
    }

    /// <summary>
    /// Moves every other selector still choosing and showing num one step on with
    /// changeCharacter(1). It does not check that the next character is free.
    /// </summary>
    public void updateSelectorsWithRemainingCharacters(int id, int num)
    {
        for (int i = 0; i < characterSelectors.Length; i++)
        {
            if (characterSelectors[i].playerId != id && characterSelectors[i].choosable)
            {
                if (characterSelectors[i].getCurrentItem() == num)
                {
                    characterSelectors[i].changeCharacter(1);
                }
            }
        }
    }
    /// <summary>
    /// Counts slots that have locked a character regardless of mode. In a versus mode (minimum 2),
    /// two locked slots start the launch, and a second press after that has no effect beyond
    /// calling launchGame again.
    /// </summary>
    public void launchTimer()
    {
        int n = 0;
        for (int i = 0; i < characterSelectors.Length; i++)
        {
            if (characterSelectors[i].choosable == false) {
                n++;
            }

        }
        if (n >= minPlayerToLaunch)
        {

            m_editing = false;
            // Hides the cursor arrow on the current slot so it does not show during the launch
            // blink.
            characterSelectors[m_currentEditedSelector].displayPlayerArrow(false);
            
            launching = true;
            launchGame();

        }
    }
    /// <summary>
    /// Plays the VS animation only when more than one selector is activated and none of the
    /// activated ones is still choosing. For example, 3 activated with 2 locked does nothing.
    /// </summary>
    public void checkForLaunch()
    {
        bool mustLaunch = true;
        int activatedCharacterSelectors = 0;
        for (int i = 0; i < characterSelectors.Length; i++)
        {
            if (characterSelectors[i].activated == true)
            {
                activatedCharacterSelectors++;
                if (characterSelectors[i].choosable == true)
                {
                    mustLaunch = false;
                }
            }
        }
        if (activatedCharacterSelectors > 1 &&  mustLaunch)
        {
            vsAnim.Play();
        }
    }
    public void launchGame()
    {
        // Blocks the Shield and Start handling in LateUpdate while the launch coroutine runs.
        quitting = true; 
        StartCoroutine(blinkAndSelect());

    }
    private void loadGame()
    {
        // A slot counts as a fighter only if its mode is not OFF and it has locked a character.
        // Every other slot stores -1, which buildDefaultTeams and selectPlayers read as empty.
        gameProperties.countPlayers = 0;
        for (int i = 0; i < characterSelectors.Length; i++)
        {
            if (gameProperties.playerModes[i] != CharacterSelectorMode.OFF && !characterSelectors[i].choosable)
            {
                gameProperties.playerNumbers[i] = characterSelectors[i].playerNumber;
                gameProperties.playerCharacters[i] = characterSelectors[i].getCurrentItem();
                gameProperties.countPlayers++;
            }
            else
            {
                gameProperties.playerCharacters[i] = -1;
            }
        }
        // Every mode starts from one team per fighter; the team panel and arcade change them.
        this.buildDefaultTeams();
        switch (PermanentGameProperties.instance.GetValue("mode"))
        {
            case "ARCADE":
                // Arcade uses slot 0's character, since initScene gives arcade only one slot.
                PermanentGameProperties.instance.InitializeArcade(gameProperties.playerCharacters[0]);
                // Ugly, really..
                PermanentGameProperties.instance.SetValue("mode", "TEAM_SHOOTOUT");
                soundManager.stop(20);
                SceneManager.LoadScene("Arcade");
                break;
            case "KEEP_THE_LOOT":
            case "TEAM_SHOOTOUT":
            case "SHOOTOUT":
                // The team modes switch panels without loading a scene. Because of this, the music
                // keeps playing and OnEnable later restores this screen.
                PanelManager.instance.LoadPanel("PanelTeam");
                break;
            case "PRACTICE":
                soundManager.stop(20);
                // Practice loads whatever scene name is stored under levelScene.
                SceneManager.LoadScene(PermanentGameProperties.instance.GetValue("levelScene"));
                break;
            case "STORY":
                var storyManager = ((GameObject)Instantiate(Resources.Load("StoryManager"), Vector3.zero, Quaternion.identity)).GetComponent<StoryModeManager>();
                // int.Parse throws if nbChapters is missing or not a whole number. Any exception
                // here stops the ChapterTitle load below.
                storyManager.generateStory(int.Parse(PermanentGameProperties.instance.GetValue("nbChapters")));
                SceneManager.LoadScene("ChapterTitle");
                break;
        }

    }

    /// <summary>
    /// Puts each occupied slot alone on a team with its own index; empty slots get team -1 and
    /// leave their team empty.
    /// </summary>
    void buildDefaultTeams()
    {
        for (int i = 0; i < PermanentGameProperties.instance.playerCharacters.Length; i++)
        {
            if (PermanentGameProperties.instance.playerCharacters[i] != -1)
            {
                PermanentGameProperties.instance.playerTeams[i] = i;
                PermanentGameProperties.instance.teams[i] = new int[] { i };
            }
            else
            {
                PermanentGameProperties.instance.playerTeams[i] = -1;
                PermanentGameProperties.instance.teams[i] = new int[0];
            }
        }

    }
    /// <summary>
    /// Shows the start label only when the number of slots that are in use and have locked a
    /// character reaches minPlayerToLaunch.
    /// </summary>
    public void updateStart()
    {
        int activeSelectors = 0;
        for (int i = 0; i < characterSelectors.Length; i++)
        {
            if (!characterSelectors[i].choosable && gameProperties.playerModes[i] != CharacterSelectorMode.OFF)
            {
                activeSelectors++;
            }
        }
        startTm.gameObject.SetActive(activeSelectors >= minPlayerToLaunch);
    }

    /// <summary>
    /// Hands out the lowest free of the four seats and marks it taken. It returns -1 when all four
    /// are taken.
    /// </summary>
    public int registerNewPlayer()
    {
        for (int i = 0; i < registeredPlayers.Length; i++)
        {
            if (!registeredPlayers[i])
            {
                registeredPlayers[i] = true;
                return i;
            }
        }
        return -1;
    }

    /// <summary>
    /// Frees the seat so registerNewPlayer can hand it out again. An index outside 0 to 3 throws
    /// IndexOutOfRangeException.
    /// </summary>
    public void unregisterPlayer(int a_player)
    {
        registeredPlayers[a_player] = false;
    }
}
