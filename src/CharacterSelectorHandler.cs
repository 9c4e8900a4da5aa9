/*
 * Drives one character-selection panel. Awake looks up its child sprites and text meshes. Each
 * frame Update polls an assigned ActionSet and steps through the character collection, skipping
 * any index the select manager refuses, then shows the chosen character's name, biography,
 * portrait, skill gauges and lock state. Changes to Mode go through updateState, which registers
 * or unregisters a player number with CharacterSelectManager and switches which widgets are
 * visible. Selecting a character switches the panel to its "ready" layout and reports the taken
 * index to the manager. A random pick runs as a coroutine, and Update reads no input while it
 * spins.
 */
using System;
using System.Collections;
using UnityEngine;

public class CharacterSelectorHandler : MonoBehaviour
{
    public int playerId;
    public bool choosable = true;

    Transform info;
    Transform bio;

    /// <summary>
    /// Index into characterCollection.characters. It starts at -1, so the first changeCharacter(0)
    /// wraps it to the last entry before any acceptance check.
    /// </summary>
    private int currentItem = -1;

    tk2dTextMesh playerTm;
    tk2dTextMesh characterTm;
    tk2dClippedSprite skillSpeedSprite;
    tk2dClippedSprite skillRangeSprite;
    tk2dClippedSprite skillFireSprite;
    tk2dClippedSprite skillMeleeSprite;
    tk2dSprite picture;

    tk2dSprite spritePlayer;
    tk2dSlicedSprite cursor;
    tk2dSlicedSprite cursorPlayer;
    tk2dTextMesh pressAkeyTm;
    tk2dTextMesh readyTm;
    tk2dSprite m_lock;

    tk2dTextMesh bioTm;
    tk2dTextMesh superAttackTm;

    private Transform spawnedPlayer;

    // Systems
    private CharacterSelectManager characterSelectManager;
    private CharacterCollection characterCollection;
    private PermanentGameProperties gameProperties;

    /// <summary>
    /// Update polls this ActionSet every frame. While it is null, no input is read. It is cleared
    /// when the selector leaves PLAYER mode or when OFF mode is set.
    /// </summary>
    public ActionSet inputDevice;
    public ActionSet inputDeviceSaved;
    /// <summary>
    /// Left and right values from the last processed frame. They let a held stick count as one
    /// press instead of one press per frame.
    /// </summary>
    private float m_OldleftStickLeftValue;
    private float m_OldleftStickRightValue;

    /// <summary>
    /// Controls the player arrow and, outside PLAYER mode, whether the shared menu device drives
    /// this selector. See updateEditable.
    /// </summary>
    private bool m_editable = false;
    /// <summary>
    /// True when loadCharacter finds the current character's unlockable entry still locked. While
    /// it is set, Jump, Throw and unselect are refused.
    /// </summary>
    public bool m_locked = false;
    public bool activated = false;
    public bool blocked = false;

    private SoundManager soundManager;
    /// <summary>
    /// Device slot handed to PermanentGameProperties.ResetDevice when the selector leaves PLAYER
    /// mode.
    /// </summary>
    private int selectorDeviceID;

    private GameObject m_selectTm;
    private GameObject m_unselectTm;
    private GameObject m_statsTm;
    private GameObject m_RandomTm;

	public CharacterSelectorMode m_mode;
	public CPULevel m_cpuLevel;
    public int playerNumber;


	/// <summary>
	/// Setting Editable re-runs updateEditable so the arrows and the borrowed menu device follow
	/// the new value.
	/// </summary>
	public bool Editable {  get { return m_editable; } set { m_editable = value; updateEditable();  } }
	/// <summary>
	/// Setting Mode always runs updateState, even when the new value equals the old one. The
	/// per-mode widget setup is applied again, but the player is registered or unregistered only on
	/// a real transition into or out of PLAYER.
	/// </summary>
	public CharacterSelectorMode Mode { get { return m_mode; } set { CharacterSelectorMode oldValue = m_mode; m_mode = value; updateState(oldValue, m_mode); } }

	void Awake()
    {
        // SceneManager and SoundManager are used without a null check, so they must exist in the
        // scene. The property and collection objects fall back to null when their GameObjects are
        // missing.
        characterSelectManager = GameObject.Find("SceneManager").GetComponent<CharacterSelectManager>();
        gameProperties = GameObject.Find("_PermanentGameProperties") == null ? null : GameObject.Find("_PermanentGameProperties").GetComponent<PermanentGameProperties>();
        characterCollection = GameObject.Find("_CharacterCollection") == null ? null : GameObject.Find("_CharacterCollection").GetComponent<CharacterCollection>();

        // Every child path below must exist under this selector, or the GetComponent or gameObject
        // access throws.
        info = transform.FindChild("Info");
        bio = transform.FindChild("Bio");
        picture = transform.FindChild("Picture").GetComponent<tk2dSprite>();
        m_lock = transform.FindChild("Lock").GetComponent<tk2dSprite>();
        
        cursor = transform.FindChild("Cursor").GetComponent<tk2dSlicedSprite>();
        cursorPlayer = transform.FindChild("CursorPlayer").GetComponent<tk2dSlicedSprite>();
        spritePlayer = transform.FindChild("SpritePlayer").GetComponent<tk2dSprite>();
        pressAkeyTm = transform.FindChild("PressAKey").GetComponent<tk2dTextMesh>();
        readyTm = transform.FindChild("Ready").GetComponent<tk2dTextMesh>();
		characterTm = transform.FindChild("CharacterName").GetComponent<tk2dTextMesh>();

        skillSpeedSprite = transform.FindChild("Info/Skills/SkillSpeed/Clipped Sprite").GetComponent<tk2dClippedSprite>();
        skillRangeSprite = transform.FindChild("Info/Skills/SkillRange/Clipped Sprite").GetComponent<tk2dClippedSprite>();
        skillFireSprite = transform.FindChild("Info/Skills/SkillFire/Clipped Sprite").GetComponent<tk2dClippedSprite>();
        skillMeleeSprite = transform.FindChild("Info/Skills/SkillMelee/Clipped Sprite").GetComponent<tk2dClippedSprite>();

        bioTm = transform.FindChild("Bio/Description").GetComponent<tk2dTextMesh>();
        superAttackTm = transform.FindChild("Bio/SuperDescription").GetComponent<tk2dTextMesh>();

        m_selectTm		= transform.FindChild("Tms/SelectTm").gameObject;
        m_unselectTm	= transform.FindChild("Tms/UnselectTm").gameObject;
        m_statsTm		= transform.FindChild("Tms/StatsTm").gameObject;
        m_RandomTm		= transform.FindChild("Tms/RandomTm").gameObject;

        soundManager = GameObject.Find("SoundManager").GetComponent<SoundManager>();
    }

    void Start()
    {
        // The info pane is shown first. The blink coroutine runs for the life of the object and
        // only acts while the selector is not activated.
        bio.gameObject.SetActive(false);

        StartCoroutine(blink());
    }

    /// <summary>
    /// activated and the device slot are set at once. Switching mode and assigning the device
    /// happen in the coroutine.
    /// </summary>
    public void activateSelector(ActionSet aInputDevice, int a_id, bool a_playSound = true)
    {
        activated = true;
        selectorDeviceID = a_id;
		if (a_playSound)
			soundManager.play(17);
		StartCoroutine(cr_activateSelector(aInputDevice));
    }

	private IEnumerator cr_activateSelector(ActionSet aInputDevice)
	{
		// Mode is set first, which registers the player and loads a character. The device is
		// assigned only at the end of the frame, and its state is cleared on two successive
		// frames, so a press still held from activation is not read as a fresh Jump or Shoot by
		// Update.
		Mode = CharacterSelectorMode.PLAYER;
		yield return new WaitForEndOfFrame();
		inputDevice = aInputDevice;
		inputDeviceSaved = aInputDevice;

		inputDevice.ClearInputState();
		yield return new WaitForEndOfFrame();
		inputDevice.ClearInputState();
	}

	public void displayPlayerArrow(bool a_value)
	{
		cursorPlayer.gameObject.SetActive(a_value);
	}

	/// <summary>
	/// The arrow shows while editable, and the cursor shows only when the selector is activated and
	/// not editable. Outside PLAYER mode, the selector borrows the shared menuActions whenever it
	/// is editable or activated, and has no device otherwise.
	/// </summary>
	private void updateEditable()
	{
		displayPlayerArrow(m_editable);
		cursor.gameObject.SetActive(!m_editable && activated);
		if (m_mode != CharacterSelectorMode.PLAYER)
		{
			if (!m_editable && !activated)
				inputDevice = null;
			else
				inputDevice = PermanentGameProperties.instance.menuActions;
		}
	}

    void Update()
    {
        // Input is read only when the manager is not quitting, no random spin is running, the quit
        // window is hidden and a device is assigned.
        if (!characterSelectManager.quitting)
        {
            if (!m_randomLocked)
            {
                if (!characterSelectManager.windowQuitDisplaying)
                {
                    if (inputDevice != null)
                    {
                        // The shared menu device is ignored while the manager is in editing mode.
                        // A dedicated device is always processed.
                        if (inputDevice != PermanentGameProperties.instance.menuActions || !CharacterSelectManager.instance.m_editing)
                        {
                            float upValue = inputDevice.Up.Value;
                            float downValue = inputDevice.Down.Value;
                            float leftValue = inputDevice.Left.Value;
                            float rightValue = inputDevice.Right.Value;

                            // A press registers only on the frame the value rises from below
                            // STICK_PRECISION to at least STICK_PRECISION. Holding the stick
                            // therefore moves one character, not one per frame.
                            bool hasPressedLeft = leftValue >= 0 && m_OldleftStickLeftValue >= 0 && m_OldleftStickLeftValue < ConstantDefs.STICK_PRECISION && leftValue >= ConstantDefs.STICK_PRECISION;
                            bool hasPressedRight = rightValue >= 0 && m_OldleftStickRightValue >= 0 && m_OldleftStickRightValue < ConstantDefs.STICK_PRECISION && rightValue >= ConstantDefs.STICK_PRECISION;

                            // The horizontal value must also beat both vertical values. A diagonal
                            // where up is as strong as left counts as no press.
                            hasPressedLeft = hasPressedLeft && Mathf.Abs(leftValue) > Mathf.Abs(downValue) && Mathf.Abs(leftValue) > Mathf.Abs(upValue);
                            hasPressedRight = hasPressedRight && Mathf.Abs(rightValue) > Mathf.Abs(downValue) && Mathf.Abs(rightValue) > Mathf.Abs(upValue);

                            if (choosable)
                            {
                                if (hasPressedLeft || hasPressedRight)
                                {
                                    blocked = true;
                                    soundManager.play(41);

                                    if (hasPressedLeft)
                                    {
                                        changeCharacter(-1);
                                    }
                                    else if (hasPressedRight)
                                    {
                                        changeCharacter(1);
                                    }
                                }
                            }

                            if (choosable)
                            {
                                // Jump selects the character only if it is unlocked and
                                // checkForSelect accepts it for this playerId. On a locked
                                // character, only a refusal sound plays.
                                if (inputDevice.Jump.WasPressed) // Select a character
                                {
                                    if (!m_locked)
                                    {
                                        if (characterSelectManager.checkForSelect(playerId, currentItem))
                                        {
                                            selectCharacter();
                                        }
                                    }
                                    else
                                    {
                                        soundManager.play(23);
                                    }
                                }
                            }

                            if (!m_locked && choosable)
                            {
                                // Throw swaps the info pane and the biography pane. This works
                                // only on an unlocked character that is still being chosen.
                                if (inputDevice.Throw.WasPressed) // Biography displayer
                                {
                                    SoundManager.instance.play(41);

                                    if (!bio.gameObject.activeInHierarchy)
                                    {
                                        info.gameObject.SetActive(false);
                                        bio.gameObject.SetActive(true);
                                    }
                                    else
                                    {
                                        info.gameObject.SetActive(true);
                                        bio.gameObject.SetActive(false);
                                    }
                                }
                            }

                            // Shoot has two roles. After a character is chosen, it unselects an
                            // unlocked one. While still choosing, it starts a random pick, even on
                            // a locked character. A chosen locked character ignores Shoot.
                            if (inputDevice.Shoot.WasPressed)
                            {
                                // Player want to unselect the character
                                if (!m_locked && !choosable)
                                {
                                    SoundManager.instance.play(15);
                                    setChoosable(true);
                                    blocked = false;
                                    // Editing is ended here when the shared menu device is in use,
                                    // mirroring the StartEditing call in selectCharacter.
                                    if (inputDevice == PermanentGameProperties.instance.menuActions)
                                    {
                                        CharacterSelectManager.instance.StopEditing();
                                    }

                                    CharacterSelectManager.instance.updateStart();
                                }
                                // Player random select the character
                                else if (choosable)
                                {
                                    RandomSelect();
                                }
                            }

                            // These are stored only on frames that pass every guard above, so edge
                            // detection compares against the last frame that was actually
                            // processed.
                            m_OldleftStickLeftValue = leftValue;
                            m_OldleftStickRightValue = rightValue;
                        }
                    }
                }
            }
        }
    }

    public void RandomSelect()
    {
        // The coroutine is started by name so that updateState can stop it with StopCoroutine by
        // the same name.
        StartCoroutine("cr_RandomSelect");
    }

    /// <summary>
    /// True while cr_RandomSelect is spinning. Update reads no input until it clears.
    /// </summary>
    public bool m_randomLocked = false;
    IEnumerator cr_RandomSelect()
    {
        m_randomLocked = true;
        cursor.gameObject.SetActive(false);

        // The integer Range excludes its upper bound, so the spin takes 7 to 13 steps. Step i
        // waits 0.05 + 0.02·i seconds. Seven steps take 0.77 s and thirteen take 2.21 s, followed
        // by the 0.25 s pause.
        int count = UnityEngine.Random.Range(7, 14);

        for (int i = 0; i < count; i++)
        {
            changeCharacter(1);
            soundManager.play(41);
            yield return new WaitForSeconds(i * 0.02f + 0.05f);
        }

        yield return new WaitForSeconds(0.25f);

        // Each step already lands on an accepted index, but acceptance is checked again after the
        // pause. A locked or refused result hands the cursor back for manual choice.
        if (!m_locked && characterSelectManager.checkForSelect(playerId, currentItem))
        {
            selectCharacter();
        }
        else
        {
            cursor.gameObject.SetActive(true);
        }

        m_randomLocked = false;

    }

    /// <summary>
    /// Saves the device, switches to the chosen layout and tells the manager which index this
    /// player took. With the shared menu device and more than one player allowed, editing mode
    /// starts, and Update here then ignores menuActions.
    /// </summary>
    public void selectCharacter()
    {
        inputDeviceSaved = inputDevice;
        setChoosable(false);

        soundManager.play(17);
        characterSelectManager.updateSelectorsWithRemainingCharacters(playerId, currentItem);
        blocked = false;

        if (inputDevice == gameProperties.menuActions && CharacterSelectManager.instance.maxPlayerToPlay > 1)
        {
            CharacterSelectManager.instance.StartEditing();
        }

        CharacterSelectManager.instance.updateStart();
    }

    /// <summary>
    /// Flashes the Ready and name texts three times, 0.05 s off and 0.05 s on, about 0.3 s in
    /// total.
    /// </summary>
    IEnumerator blinkBgAndLcheckForLaunch()
    {
        for (int i = 0; i < 3; i++)
        {
            readyTm.color = Color.clear;
            characterTm.color = Color.clear;
            yield return new WaitForSeconds(0.05f);
            characterTm.color = Color.white;
            readyTm.color = Color.white;
            yield return new WaitForSeconds(0.05f);
        }
    }

    /// <summary>
    /// true shows the choosing widgets (cursor, info, select, stats and random hints). false shows
    /// Ready and the unselect hint and starts the flash. Both close the biography pane.
    /// </summary>
    public void setChoosable(bool activate)
    {
        picture.color = (activate) ? Color.white : new Color(1, 1, 1, 1);
        choosable = activate;

        cursor.gameObject.SetActive(activate);
        info.gameObject.SetActive(activate);
        bio.gameObject.SetActive(false);

        readyTm.gameObject.SetActive(!activate);

        m_selectTm.SetActive(activate);
        m_unselectTm.SetActive(!activate);
        m_statsTm.SetActive(activate);
        m_RandomTm.SetActive(activate);

        // Blink the background when player choose the character
        if (!activate)
        {
            StartCoroutine(blinkBgAndLcheckForLaunch());
        }
    }

    /// <summary>
    /// Steps currentItem with wrap-around until checkForSelect accepts it. With 5 characters, 4 + 1
    /// wraps to 0 and 0 - 1 wraps to 4. After the first step delta becomes ±1, so
    /// changeCharacter(0) tests the current index and then searches forward. The loop ends only
    /// when some index is accepted.
    /// </summary>
    public void changeCharacter (int delta)
    {
        do
        {
            currentItem += delta;
            currentItem = currentItem < 0 ? characterCollection.characters.Length - 1 : currentItem > characterCollection.characters.Length - 1 ? 0 : currentItem;
            delta = (delta < 0) ? -1 : 1;
        }
        while (!characterSelectManager.checkForSelect(playerId, currentItem));

        loadCharacter();
    }

    /// <summary>
    /// Pulls every displayed value from the Character at currentItem. Commit is called after each
    /// text change so the tk2d mesh shows the new string.
    /// </summary>
    private void loadCharacter()
    {
        Character character = characterCollection.characters[currentItem];

		characterTm.text = LocalizationManager.instance.GetText(character.name).ToUpper();
		characterTm.Commit();

        //Biography
		bioTm.text = bioTm.FormatText(LocalizationManager.instance.GetText(character.description));
		bioTm.Commit();
		// Biography super attack
		superAttackTm.text = superAttackTm.FormatText(LocalizationManager.instance.GetText(character.attackDescription));
		superAttackTm.Commit();

        //Sprite
        picture.SetSprite(character.image);

        //Gauge of skills
        skillSpeedSprite.ClipRect = new Rect(0, 0, character.skill_speed * 0.25f, 1);
        skillRangeSprite.ClipRect = new Rect(0, 0, character.skill_range * 0.25f, 1);
        skillFireSprite.ClipRect = new Rect(0, 0, character.skill_fire * 0.25f, 1);
        skillMeleeSprite.ClipRect = new Rect(0, 0, character.skill_melee * 0.25f, 1);

        // A character with no unlockable key is never locked. Otherwise the Locked flag is read
        // from ProgressionManager under that key. A locked character shows the lock icon and a
        // black portrait.
        m_locked = string.IsNullOrEmpty(character.m_unlockable) ? false : ProgressionManager.instance.m_unlockables[character.m_unlockable].Locked;
        m_lock.color = m_locked ? Color.white : Color.clear;
        picture.color = m_locked ? Color.black : Color.white;

        // Reset information screen
        if (m_locked && bio.gameObject.activeInHierarchy)
        {
            info.gameObject.SetActive(true);
            bio.gameObject.SetActive(false);
        }
    }

	/// <summary>
	/// Entering PLAYER registers a player number and picks the matching badge: number 0 gives
	/// "charac_1p". Leaving PLAYER unregisters that number, drops the device and resets its slot.
	/// Any mode change cancels a running random spin.
	/// </summary>
	private void updateState(CharacterSelectorMode a_oldValue, CharacterSelectorMode a_newValue)
	{
        if (a_newValue == CharacterSelectorMode.PLAYER && a_oldValue != CharacterSelectorMode.PLAYER)
        {
            playerNumber = CharacterSelectManager.instance.registerNewPlayer();
            spritePlayer.SetSprite("charac_" + (playerNumber + 1) + "p");
        }
        else if (a_newValue != CharacterSelectorMode.PLAYER && a_oldValue == CharacterSelectorMode.PLAYER)
        {
            CharacterSelectManager.instance.unregisterPlayer(playerNumber);
			inputDevice = null;
            PermanentGameProperties.instance.ResetDevice(selectorDeviceID);
        }

        StopCoroutine("cr_RandomSelect");
        m_randomLocked = false;

        switch (a_newValue)
        {
            case CharacterSelectorMode.OFF:
                // setChoosable(true) turns the choosing widgets on, so the lines after it must
                // hide them again for OFF. currentItem is reset to 0, so the next
                // changeCharacter(0) starts at the first character.
                setChoosable(true);
                info.gameObject.SetActive(false);
                picture.gameObject.SetActive(false);
				characterTm.gameObject.SetActive(false);
                readyTm.gameObject.SetActive(false);
                cursor.gameObject.SetActive(false);
                pressAkeyTm.gameObject.SetActive(true);
                spritePlayer.SetSprite("charac_off");
                m_statsTm.SetActive(false);
                m_selectTm.SetActive(false);
                m_unselectTm.SetActive(false);
                m_RandomTm.SetActive(false);
                currentItem = 0;
				m_lock.color = Color.clear;
				inputDevice = null;
				break;
			case CharacterSelectorMode.CPU:
                setChoosable(true);
                // The CPU selector always runs on the shared menuActions. Its cursor appears only
                // when it is not being edited.
                cursor.gameObject.SetActive(!m_editable);
                picture.gameObject.SetActive(true);
                info.gameObject.SetActive(true);
				characterTm.gameObject.SetActive(true);
                readyTm.gameObject.SetActive(false);
                pressAkeyTm.gameObject.SetActive(false);
                spritePlayer.SetSprite("charac_cpu_" + (int)m_cpuLevel);
				changeCharacter(0);
				inputDevice = PermanentGameProperties.instance.menuActions;
                m_statsTm.SetActive(true);
                m_selectTm.SetActive(true);
                m_unselectTm.SetActive(false);
                m_RandomTm.SetActive(true);
                break;
			// PLAYER mode assigns no device here. activateSelector or ForceInitialize supplies it.
			case CharacterSelectorMode.PLAYER:
				picture.gameObject.SetActive(true);
				characterTm.gameObject.SetActive(true);
                readyTm.gameObject.SetActive(false);
                cursor.gameObject.SetActive(true);
				pressAkeyTm.gameObject.SetActive(false);
				info.gameObject.SetActive(true);
                m_statsTm.SetActive(true);
                m_selectTm.SetActive(true);
                m_unselectTm.SetActive(false);
                m_RandomTm.SetActive(true);
                changeCharacter(0);
				break;
        }
	}

    /// <summary>
    /// Flips the prompt's alpha between 0 and 1 every 0.5 s until the selector is activated.
    /// </summary>
    IEnumerator blink()
    {
        while (true)
        {
            if (!activated)
            {
                Color col = pressAkeyTm.color;
                col.a = 1 - col.a;

                pressAkeyTm.color = col;
            }
            yield return new WaitForSeconds(0.5f);
        }
    }

    #region Getters

    public int getCurrentItem()
    {
        return currentItem;
    }
    #endregion

    /// <summary>
    /// Restores a selector directly, without the activation coroutine. activated is false while
    /// Mode and Editable are set. As a result, in CPU and OFF modes updateEditable clears
    /// inputDevice, and in PLAYER mode it hides the cursor. activated and the cursor are then set
    /// true again for PLAYER only.
    /// </summary>
    public void ForceInitialize(ActionSet a_Device, int a_DeviceIndex, int a_CharacterIndex, CharacterSelectorMode a_Mode, CPULevel a_Level)
	{
        selectorDeviceID = a_DeviceIndex;
		currentItem = a_CharacterIndex;
        playerId = a_DeviceIndex;
        inputDevice = a_Mode == CharacterSelectorMode.CPU ? null : a_Device;
        inputDeviceSaved = a_Device;
        choosable = true;
        activated = false;
		m_cpuLevel = a_Level;
        Mode = a_Mode;
        Editable = false;
		activated = a_Mode == CharacterSelectorMode.PLAYER;

		cursor.gameObject.SetActive(a_Mode == CharacterSelectorMode.PLAYER);
	}

   
}
