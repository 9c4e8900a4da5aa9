/*
 * Runs the dialog box in two ways. XML dialogs loaded from the "dialogs" resource play by id
 * through displayDialog, updateDialog and nextDialogStep, firing cinematic events per line and on
 * exit. DisplayLine shows a single character line with optional choices that the user confirms. A
 * TypewriterText types the text; its start and stop events toggle the next indicator, reveal
 * choices and can start a timed auto-advance. Update reads the current input device to skip, to
 * confirm through OnUserValidate and to move the choice cursor.
 */
using System.Collections;
using System.Xml;
using UnityEngine;

public class DialogManager : MonoBehaviour
{
	/// <summary>
	/// One loaded dialog line. text holds either the option texts or a single untrimmed body, and
	/// eventId is -1 when none is set.
	/// </summary>
	public class Line
	{
		public int id;

		public bool isLeft;

		public string[] face;

		public string[] text;

		public int eventId;

		public ActionSet device;
	}

	public class Dialog
	{
		public int id;

		public int onExitEvent;

		public Line[] lines;
	}

	/// <summary>
	/// Receives the selected choice index, or -1 when no choice was shown.
	/// </summary>
	public delegate void DialogEvent(int a_choice);

	public static DialogManager instance;

	private const float timeBetweenLetter = 0.02f;

	private Transform dialogObject;

	protected Dialog[] dialogs;

	private TypewriterText textMesh;

	private TypewriterText[] options;

	private int currentDialog;

	private int currentDialogStep;

	private CinematicManager cinematicManager;

	protected bool activated;

	public bool m_AutomaticSkip = true;

	private PermanentGameProperties gameProperties;

	protected PlayerManager playerManager;

	protected ActionSet defaultDevice;

	protected ActionSet currentDevice;

	protected float m_timeStopWriting;

	protected bool isWriting;

	private int currentText;

	/// <summary>
	/// Stays -1 while no choices are on screen, which also turns off Up/Down handling in Update.
	/// </summary>
	private int m_currentChoice = -1;

	public DialogEvent OnUserValidate;

	private GameObject m_nextTm;

	private MenuCursorHandler m_cursor;

	private string[] m_choices;

	private LocalizedText m_name;

	/// <summary>
	/// True when the line's character belongs to a CPU-controlled player; stopWriting uses it to
	/// decide on auto-advance.
	/// </summary>
	private bool m_CurrentCharacterIsNPC;

	private void Awake()
	{
		instance = this;
		m_nextTm = GameObject.Find("NextTm");
		initialize();
	}

	public void initialize()
	{
		// If the dialogs are already loaded, the scene references are already set, so repeated
		// calls do nothing.
		if (dialogs != null)
		{
			return;
		}
		playerManager = Object.FindObjectOfType<PlayerManager>();
		cinematicManager = Object.FindObjectOfType<CinematicManager>();
		dialogObject = GameObject.Find("DialogObject").transform;
		textMesh = dialogObject.Find("DialogText").GetComponent<TypewriterText>();
		m_cursor = dialogObject.Find("Cursor").GetComponent<MenuCursorHandler>();
		m_name = dialogObject.Find("Name").GetComponent<LocalizedText>();
		options = new TypewriterText[4];
		for (int i = 0; i < 4; i++)
		{
			options[i] = dialogObject.Find("Options/Option" + i).GetComponent<TypewriterText>();
		}
		textMesh.OnStop += stopWriting;
		textMesh.OnStart += startWriting;
		// The box starts hidden; displayDialog and DisplayLine show it.
		dialogObject.gameObject.SetActive(false);
		loadDialogs();
	}

	private void Start()
	{
		defaultDevice = PermanentGameProperties.instance.menuActions;
		currentDevice = defaultDevice;
		m_nextTm.SetActive(false);
		activated = false;
	}

	private CinematicManager getCinematicManager()
	{
		if (cinematicManager == null)
		{
			// Falls back to a CinematicManager on this object when the scene search found none.
			cinematicManager = GetComponent<CinematicManager>();
		}
		return cinematicManager;
	}

	/// <summary>
	/// Closes input for the current line and cancels any pending auto-advance, then reports
	/// m_currentChoice to OnUserValidate. It does not hide the box.
	/// </summary>
	private void advanceDialog()
	{
		activated = false;
		StopCoroutine("cr_advance");
		m_nextTm.SetActive(false);
		m_cursor.Hide();
		if (OnUserValidate != null)
		{
			OnUserValidate(m_currentChoice);
		}
		if (playerManager != null)
		{
			playerManager.killJumpingKeyRebound();
		}
	}

	protected virtual void Update()
	{
		if (!activated || currentDevice == null)
		{
			return;
		}
		if (currentDevice.Jump.WasReleased)
		{
			SoundManager.instance.play(41);
			// A release while typing finishes the text; otherwise it confirms. When
			// m_AutomaticSkip is set, the block below confirms on every release, including the one
			// that finished the typing.
			if (textMesh.m_playing)
			{
				textMesh.Skip();
			}
			else if (!m_AutomaticSkip)
			{
				advanceDialog();
			}
			if (m_AutomaticSkip)
			{
				advanceDialog();
			}
		}
		if (m_currentChoice != -1)
		{
			if (currentDevice.Down.WasPressed)
			{
				// The choice wraps both ways. With 3 choices, Down from 2 gives (2+1+3)%3 = 0 and
				// Up from 0 gives (0-1+3)%3 = 2.
				updateChoice((m_currentChoice + 1 + m_choices.Length) % m_choices.Length);
				SoundManager.instance.play(41);
			}
			if (currentDevice.Up.WasPressed)
			{
				updateChoice((m_currentChoice - 1 + m_choices.Length) % m_choices.Length);
				SoundManager.instance.play(41);
			}
		}
	}

	public bool isLastLine()
	{
		return currentDialogStep >= dialogs[currentDialog].lines.Length - 1;
	}

	public Dialog getDialogById(int id)
	{
		for (int i = 0; i < dialogs.Length; i++)
		{
			if (dialogs[i].id == id)
			{
				return dialogs[i];
			}
		}
		return null;
	}

	public int getDialogNumById(int id)
	{
		for (int i = 0; i < dialogs.Length; i++)
		{
			if (dialogs[i].id == id)
			{
				return i;
			}
		}
		return -1;
	}

	public void nextDialogStep()
	{
		// The line's event fires before moving on, so on the last line it runs before the dialog's
		// onExitEvent.
		if (dialogs[currentDialog].lines[currentDialogStep].eventId != -1)
		{
			getCinematicManager().processEvent(dialogs[currentDialog].lines[currentDialogStep].eventId);
		}
		if (currentDialogStep < dialogs[currentDialog].lines.Length - 1)
		{
			currentDialogStep++;
			updateDialog();
		}
		else
		{
			endDialog();
		}
	}

	private void endDialog()
	{
		StopCoroutine("cr_displayText");
		activated = false;
		dialogObject.gameObject.SetActive(false);
		getCinematicManager().processEvent(dialogs[currentDialog].onExitEvent);
		playerManager.killJumpingKeyRebound();
	}

	public void displayDialog(int num)
	{
		if (dialogs == null)
		{
			initialize();
		}
		// num must be a loaded dialog id. An unknown id yields -1, which the indexing in
		// updateDialog cannot take.
		currentDialog = getDialogNumById(num);
		currentDialogStep = 0;
		updateDialog();
		dialogObject.gameObject.SetActive(true);
		activated = true;
	}

	private void endWriting()
	{
		isWriting = false;
	}

	protected virtual void cancelWriting()
	{
		StopCoroutine("cr_displayText");
		textMesh.Skip();
		endWriting();
	}

	/// <summary>
	/// Types the current line through the dialog's text. It waits a frame first, since
	/// displayDialog shows the dialog box only after updateDialog has started this.
	/// </summary>
	private IEnumerator cr_displayText()
	{
		yield return null;
		isWriting = true;
		// Only text[0] is typed, and it goes through localization first, unlike DisplayLine, which
		// types its string as given.
		textMesh.LaunchEffect(LocalizationManager.instance.LocalizeText(dialogs[currentDialog].lines[currentDialogStep].text[0]), 0);
		while (textMesh.m_playing)
		{
			yield return null;
		}
		endWriting();
	}

	private void updateDialog()
	{
		Line line = dialogs[currentDialog].lines[currentDialogStep];
		// Clears every portrait first, so faces left over from the previous line are hidden. The box
		// may still be hidden here, so inactive faces are included.
		tk2dSprite[] faces = dialogObject.FindChild("Faces").GetComponentsInChildren<tk2dSprite>(true);
		foreach (tk2dSprite face in faces)
		{
			face.color = Color.clear;
		}
		for (int slot = 0; slot < line.face.Length; slot++)
		{
			// The first face sits in the highest-numbered slot and later faces count down.
			// loadDialogs gives each line one face, so that face lands in FaceLeft0 or FaceRight0.
			tk2dSprite faceSprite = dialogObject.FindChild("Faces/Face" + (line.isLeft ? "Left" : "Right") + (line.face.Length - slot - 1)).GetComponent<tk2dSprite>();
			faceSprite.SetSprite(line.face[slot]);
			// The speaker is full color at scale 2; any other face is grey 0.8 at scale 1.3.
			faceSprite.color = ((slot == 0) ? Color.white : new Color(0.8f, 0.8f, 0.8f, 1f));
			faceSprite.scale = 2f * ((slot == 0) ? Vector3.one : (Vector3.one * 0.65f));
			faceSprite.FlipX = !line.isLeft;
		}
		// loadDialogs never sets device, so loaded lines use defaultDevice.
		currentDevice = ((line.device == null) ? defaultDevice : line.device);
		StartCoroutine("cr_displayText");
	}

	private void loadDialogs()
	{
		// Expects a /dialogs root with dialog elements that carry id and onExitEvent, each holding
		// line elements.
		TextAsset textAsset = (TextAsset)Resources.Load("dialogs");
		XmlDocument xmlDocument = new XmlDocument();
		xmlDocument.LoadXml(textAsset.text);
		XmlNode xmlNode = xmlDocument.SelectSingleNode("/dialogs");
		XmlNodeList dialogNodes = xmlNode.SelectNodes("dialog");
		dialogs = new Dialog[dialogNodes.Count];
		int dialogIndex = 0;
		foreach (XmlNode dialogNode in dialogNodes)
		{
			int id = XMLHelpers.ReadIntAttribute(dialogNode, "id");
			int onExitEvent = XMLHelpers.ReadIntAttribute(dialogNode, "onExitEvent");
			XmlNodeList lineNodes = dialogNode.SelectNodes("line");
			Dialog dialog = new Dialog();
			dialog.id = id;
			dialog.onExitEvent = onExitEvent;
			dialog.lines = new Line[lineNodes.Count];
			int lineIndex = 0;
			foreach (XmlNode lineNode in lineNodes)
			{
				int lineId = XMLHelpers.ReadIntAttribute(lineNode, "id");
				// position and face are required. Any position other than "left" puts the face on
				// the right.
				string position = lineNode.Attributes["position"].Value;
				string face = lineNode.Attributes["face"].Value;
				int eventId = ((lineNode.Attributes["eventId"] == null) ? (-1) : XMLHelpers.ReadIntAttribute(lineNode, "eventId"));
				XmlNodeList optionNodes = lineNode.SelectNodes("option");
				string[] text;
				if (optionNodes != null && optionNodes.Count != 0)
				{
					text = new string[optionNodes.Count];
					int optionIndex = 0;
					foreach (XmlNode optionNode in optionNodes)
					{
						// Option texts are trimmed; a plain line body keeps its whitespace.
						text[optionIndex] = optionNode.InnerText.Trim();
						optionIndex++;
					}
				}
				else
				{
					text = new string[1] { lineNode.InnerText };
				}
				Line line = new Line();
				line.id = lineId;
				line.isLeft = position == "left";
				line.face = new string[1] { face };
				line.text = text;
				line.eventId = eventId;
				dialog.lines[lineIndex++] = line;
			}
			dialogs[dialogIndex++] = dialog;
		}
	}

	public void CloseDialogue()
	{
		StartCoroutine(cr_CloseDialogue());
	}

	private IEnumerator cr_CloseDialogue()
	{
		// activated stays true until the end of the frame, so Update in this frame still handles
		// input.
		yield return new WaitForEndOfFrame();
		activated = false;
		dialogObject.gameObject.SetActive(false);
	}

	public void DisplayLine(Character a_npc, string a_state, Character[] a_team, string a_line, string[] a_choices, ActionSet a_device, bool a_isRight, bool a_linkedPlayer, bool a_end = false)
	{
		// The box is shown only below, so inactive faces are included.
		tk2dSprite[] faces = dialogObject.FindChild("Faces").GetComponentsInChildren<tk2dSprite>(true);
		foreach (tk2dSprite face in faces)
		{
			face.color = Color.clear;
		}
		PlayerManager playerManager = Object.FindObjectOfType<PlayerManager>();
		// Set to -1 when there is no PlayerManager or the character is not a player.
		int playerNum = ((playerManager == null) ? (-1) : playerManager.GetPlayerNumFromCharac(a_npc));
		if (a_linkedPlayer)
		{
			if (playerNum != -1 && a_state != "ko")
			{
				// For a present, non-KO player the face goes right when requested or when its
				// spawn zone faces left, but never on the ending line.
				a_isRight = !a_end && (a_isRight || playerManager.GetSpawningZoneFromPlayer(playerNum).faceLeft);
				playerManager.presentCharacter(playerNum);
			}
			// A linked line takes input from that player's actions, replacing a_device.
			a_device = playerManager.getPlayer(playerNum).m_Actions;
		}
		// Example: an npc with a two-member team gives 3 faces, in slots 2, 1 and 0.
		int faceCount = 1 + ((a_team == null) ? 0 : a_team.Length);
		for (int slot = 0; slot < faceCount; slot++)
		{
			Character character = ((slot == 0) ? a_npc : a_team[slot - 1]);
			tk2dSprite faceSprite = dialogObject.FindChild("Faces/Face" + (!a_isRight ? "Left" : "Right") + (faceCount - slot - 1)).GetComponent<tk2dSprite>();
			// The sprite name is dialoghead_ plus the character id and state. An empty a_state
			// falls back to the character's current state.
			faceSprite.SetSprite("dialoghead_" + character.id + "_" + (string.IsNullOrEmpty(a_state) ? character.m_state.ToString() : a_state));
			faceSprite.color = ((slot == 0) ? Color.white : new Color(0.8f, 0.8f, 0.8f, 1f));
			faceSprite.scale = 2f * ((slot == 0) ? Vector3.one : (Vector3.one * 0.65f));
			faceSprite.FlipX = a_isRight;
		}
		m_name.UpdateParameters(LocalizationManager.instance.GetText(a_npc.name));
		m_choices = a_choices;
		m_currentChoice = -1;
		m_cursor.Hide();
		// Choices appear only once typing stops. With no choices, displayChoices is unhooked so a
		// previous line's choices do not reappear.
		if (m_choices != null)
		{
			textMesh.OnStop += displayChoices;
		}
		else
		{
			textMesh.OnStop -= displayChoices;
		}
		// All four option rows are cleared before the new line types.
		for (int i = 0; i < 4; i++)
		{
			options[i].UpdateText(string.Empty);
		}
		dialogObject.gameObject.SetActive(true);
		textMesh.LaunchEffect(a_line, 0);
		currentDevice = ((a_device == null) ? defaultDevice : a_device);
		m_CurrentCharacterIsNPC = playerManager != null && playerNum != -1 && playerManager.getPlayer(playerNum).m_playerMode == CharacterSelectorMode.CPU;
		activated = true;
	}

	private void startWriting()
	{
		m_nextTm.SetActive(false);
	}

	private void stopWriting()
	{
		m_nextTm.SetActive(true);
		// Auto-advance runs in demo mode, or for a CPU character before story chapter 1 when no
		// tutorial is in the scene. Restarting the coroutine keeps only one timer pending.
		if (PermanentGameProperties.instance.m_demo || (m_CurrentCharacterIsNPC && PermanentGameProperties.instance.m_StoryChapter < 1 && Object.FindObjectOfType<PlayerManagerTutorial>() == null))
		{
			StopCoroutine("cr_advance");
			StartCoroutine("cr_advance");
		}
	}

	private IEnumerator cr_advance()
	{
		// WaitForSeconds uses scaled time, so 2 × timeScale lasts about two real seconds at any
		// non-zero timeScale. At 0.5, for example, it waits 1 scaled second.
		yield return new WaitForSeconds(2f * Time.timeScale);
		advanceDialog();
	}

	private void displayChoices()
	{
		if (m_choices != null)
		{
			// At most four choices are shown, and unused rows are blanked.
			for (int i = 0; i < 4; i++)
			{
				if (i < m_choices.Length)
				{
					options[i].UpdateText(m_choices[i]);
				}
				else
				{
					options[i].UpdateText(string.Empty);
				}
			}
			// Selecting 0 here is what turns on Up/Down handling in Update.
			updateChoice(0);
			m_cursor.Show();
		}
	}

	private void updateChoice(int a_newChoice)
	{
		m_currentChoice = a_newChoice;
		// The cursor is the text width plus 50 wide and sits half the text width to the right and
		// 12 below the option. For text 200 wide: width 250, offset 100 to the right.
		float x = options[a_newChoice].m_text.GetEstimatedMeshBoundsForString(options[a_newChoice].m_text.text).size.x;
		m_cursor.setWidth(x + 50f);
		m_cursor.transform.position = options[a_newChoice].transform.position + Vector3.right * x / 2f + Vector3.down * 12f;
		for (int i = 0; i < 4; i++)
		{
			options[i].m_text.color = ((m_currentChoice == i) ? ConstantDefs.COLOR_SELECTED : ConstantDefs.COLOR_UNSELECTED);
		}
	}

	private void OnDestroy()
	{
		StopAllCoroutines();
	}
}
