/*
 * Hides every panel at start. It then opens the level panel if PermanentGameProperties asked to
 * skip straight there, clearing that flag so it applies only once, and otherwise opens the first
 * panel.
 */
using UnityEngine;

public class CharacterSelectPanelManager : PanelManager {

	public string m_LevelPanelName;

	public override void Start()
	{
		foreach (GameObject g in m_panels)
			g.SetActive (false);
		if (PermanentGameProperties.instance.m_DirectToLevelSelect) {
			PermanentGameProperties.instance.m_DirectToLevelSelect = false;
			LoadPanel (m_LevelPanelName);
		} else
			LoadPanel (m_panels [0].name);
	}
}
