/*
 * Shows a victory tally as a slots sprite and a marks sprite. The sprite names are built from the
 * total and win counts, and the display moves to a per-player-count anchor. AnimateVictory plays a
 * short blink between the previous and new win counts before settling on the new one.
 */
using UnityEngine;
using System.Collections;

public class InGameVictoryView : MonoBehaviour {

	private tk2dSprite spriteSlots;
	private tk2dSprite spriteMarks;

	private Transform m_victory;

	void Awake()
	{
		m_victory = transform.FindChild("Victory");
		spriteSlots = transform.FindChild("Victory/VictorySlots").GetComponent<tk2dSprite>();
		spriteMarks = transform.FindChild("Victory/VictoryMarks").GetComponent<tk2dSprite>();

		// Both sprites start invisible until a Display call.
		HideVictory();
	}

	public void DisplayVictory(int a_victory, int a_total, int a_numPlayers)
	{
		spriteSlots.color = Color.white;
		spriteMarks.color = Color.white;

		// The sprite name comes from the total, for example total 3 gives "victory_slots_3".
		spriteSlots.SetSprite("victory_slots_" + a_total);
		
		if(a_victory == 0)
		{
			// With no wins, the marks sprite is hidden by making it transparent instead of
			// changing it.
			spriteMarks.color = Color.clear;
		}
		else
		{
			// With total 3 and 2 wins this selects "victory_marks_3_2".
			spriteMarks.SetSprite("victory_marks_" + a_total + "_" + a_victory);
		}

		// Looks up a child named by the player count, for example "VictoryAnchor2"; that child
		// must exist for each count used.
		m_victory.position = transform.FindChild("VictoryAnchor" + a_numPlayers).position;

		
	}

	public void HideVictory()
	{
		spriteSlots.color = Color.clear;
		spriteMarks.color = Color.clear;
	}

	public void AnimateVictory(int a_victory, int a_total, int a_numPlayers)
	{
		StartCoroutine(cr_AnimateVictory(a_victory, a_total, a_numPlayers));
	}

	IEnumerator cr_AnimateVictory(int a_victory, int a_total, int a_numPlayers)
	{
		// Starts from the count before the new win.
		DisplayVictory(a_victory - 1, a_total, a_numPlayers);
		yield return new WaitForSeconds(2.5e-07f);

		SoundManager.instance.playIfStopped(17);

		// Toggles between the new and previous counts three times, then the last call leaves the
		// new count showing.
		for(int i = 0; i < 3; i++)
		{

			DisplayVictory(a_victory, a_total, a_numPlayers);
			yield return new WaitForSeconds(5e-08f);
			DisplayVictory(a_victory - 1, a_total, a_numPlayers);
			yield return new WaitForSeconds(5e-08f);
		}

		DisplayVictory(a_victory, a_total, a_numPlayers);
	}
}
