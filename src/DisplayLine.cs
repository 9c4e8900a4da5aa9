using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Dialog action: a character, given as a tag such as Game.Player1, says a localized line in the
/// dialog box with its portrait. It finishes when the player validates the line; after a choice
/// the scene goes on with the branch whose alias is the chosen text's key, if it has one. The
/// closing line of a dialog (end) closes the box.
/// </summary>
public class DisplayLine : NELocalizedAction
{
	public string m_character;
	public string m_state;
	public List<string> m_choices;
	public bool m_right;
	public bool m_linkedPlayer;
	public bool m_end;

	private bool m_validated;
	private int m_choice;

	public override void Start ()
	{
		m_validated = false;
		DialogManager.instance.OnUserValidate += onValidate;

		string[] choices = null;
		if (m_choices != null) {
			choices = new string[m_choices.Count];
			for (int i = 0; i < choices.Length; i++) {
				choices [i] = LocalizationManager.instance.GetText (m_choices [i]);
			}
		}

		Character character = (Character)NEUtils.InterpretTagAsReference (m_scene.m_context, m_character);
		DialogManager.instance.DisplayLine (character, m_state, null, LocalizationManager.instance.GetText (m_line), choices, null, m_right, m_linkedPlayer, m_end);
	}

	public override NEActionResult Update ()
	{
		if (!m_validated) {
			return NEActionResult.RUNNING;
		}

		if (m_choices != null && m_choice != -1) {
			NEBranch branch = m_scene.GetBranchByName (m_choices [m_choice]);
			if (branch != null) {
				m_scene.RerouteActionSequence (branch);
				return NEActionResult.REROUTE;
			}
		}

		return NEActionResult.SUCCESS;
	}

	public override void Stop ()
	{
		DialogManager.instance.OnUserValidate -= onValidate;
		if (m_end) {
			DialogManager.instance.CloseDialogue ();
		}
	}

	private void onValidate (int a_choice)
	{
		m_validated = true;
		m_choice = a_choice;
	}
}
