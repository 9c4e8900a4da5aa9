/*
 * Turns script parameters into the setup of a fight and then launches it. Update succeeds at once,
 * so all the work happens in Stop, which the scene calls before moving on. Stop clears and refills
 * the item rules and applies flags and values. It then resets four player slots, puts the human in
 * slot 0 and the CPUs in the following slots, and builds team membership from the team string.
 * Finally it calls StoryManager.
 */
using UnityEngine;
using System.Collections.Generic;

public class LaunchGame : NEAction
{
	public List<Flag> m_flags;
	public List<Value> m_values;
	public List<Value> m_weapons;

	public string m_player;
	public string m_cpu;
	public string m_cpuLevel;
	public string m_team;

	public override NEActionResult Update ()
	{
		return NEActionResult.SUCCESS;
	}

	public override void Stop ()
	{
		PermanentGameProperties.instance.m_forbiddenItems.Clear ();
		PermanentGameProperties.instance.m_mandatoryItems.Clear ();

		if (m_flags != null) {
			foreach (Flag flag in m_flags) {
				PermanentGameProperties.instance.SetFlag (flag.m_flag, flag.m_value);
			}
		}

		if (m_values != null) {
			foreach (Value value in m_values) {
				PermanentGameProperties.instance.SetValue (value.m_key, value.m_value, false);
			}
		}
		
		if (m_weapons != null) {
			foreach (Value weapon in m_weapons) {
				// A value equal to "false" in any letter case forbids the item, and every other
				// value makes it mandatory.
				if (weapon.m_value.ToLower ().Equals (false.ToString ().ToLower ())) {
					PermanentGameProperties.instance.m_forbiddenItems.Add (weapon.m_key);
				} else {
					PermanentGameProperties.instance.m_mandatoryItems.Add (weapon.m_key);
				}
			}
		}

		// These lines run after the m_flags loop, so they override any of these five flags that
		// m_flags set.
		PermanentGameProperties.instance.SetFlag (ConstantDefs.FLAG_ONLYMELEE, false);
		PermanentGameProperties.instance.SetFlag (ConstantDefs.FLAG_SUDDENTDEATH, false);
		PermanentGameProperties.instance.SetFlag (ConstantDefs.FLAG_CANSHIELD, true);
		PermanentGameProperties.instance.SetFlag (ConstantDefs.FLAG_HASCRATES, true);
		PermanentGameProperties.instance.SetFlag (ConstantDefs.FLAG_CANUSESUPER, true);
		
		PermanentGameProperties.instance.playerCharacters = new int[] { -1, -1, -1, -1 };
		PermanentGameProperties.instance.playerModes = new CharacterSelectorMode[4];
		PermanentGameProperties.instance.playerTeams = new int[] { -1, -1, -1, -1 };
		PermanentGameProperties.instance.cpuLevels = new CPULevel[4];

		string player = NEUtils.Interpret (m_scene.m_context, m_player);
		string cpus = NEUtils.Interpret (m_scene.m_context, m_cpu);
		string teams = NEUtils.Interpret (m_scene.m_context, m_team);

		PermanentGameProperties.instance.playerCharacters [0] = int.Parse (player);
		PermanentGameProperties.instance.playerModes [0] = CharacterSelectorMode.PLAYER;
		// The human plays with the device that drives the menus, as in arcade mode.
		PermanentGameProperties.instance.playerActions [0] = PermanentGameProperties.instance.menuActions;

		string[] arr_cpus = cpus.Split(new char[]{ ',' });
		// m_cpuLevel is split as written, without interpretation, and needs at least as many
		// entries as the CPU list.
		string[] arr_cpuLevel = m_cpuLevel.Split(new char[]{ ',' });
		string[] arr_teams = teams.Split(new char[]{ ',' });

		// The slot arrays hold four players, so the CPU list may have at most three entries. An
		// empty CPU string fails in int.Parse.
		for (int i = 0; i < arr_cpus.Length; i++) {
			PermanentGameProperties.instance.playerCharacters [1 + i] = int.Parse (arr_cpus [i]);
			PermanentGameProperties.instance.playerModes [i + 1] = CharacterSelectorMode.CPU;
			PermanentGameProperties.instance.cpuLevels [i + 1] = (CPULevel)(int.Parse (arr_cpuLevel [i]));
		}

		PermanentGameProperties.instance.teams = new int[arr_teams.Length][];

		// Teams are separated by commas and slot ids within a team by '|'. For example, "0|1,2|3"
		// gives teams [[0,1],[2,3]] and playerTeams [0,0,1,1]. A -1 marks an empty place and is
		// skipped.
		for (int i = 0; i < arr_teams.Length; i++) {
			string[] arr_playerId = arr_teams [i].Split (new char[]{ '|' });

			PermanentGameProperties.instance.teams [i] = new int[arr_playerId.Length];

			for (int j = 0; j < arr_playerId.Length; j++) {
				PermanentGameProperties.instance.teams [i] [j] = int.Parse (arr_playerId [j]);

				if (PermanentGameProperties.instance.teams [i] [j] != -1) {
					PermanentGameProperties.instance.playerTeams [PermanentGameProperties.instance.teams [i] [j]] = i;
				}
			}
		}

		StoryManager.instance.LaunchGame ();
	}
}
