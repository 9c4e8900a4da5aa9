/*
 * Runs the custom-game screen with four preset slots. Bumpers cycle the presets, Shield returns to
 * PanelMenu, Shoot resets the current preset to defaults and Start launches. Each preset's
 * settings live in PlayerPrefs under "CUSTOM<slot>_<key>" keys for enum options and item ids.
 * Showing a preset first copies any cloud data into PlayerPrefs, then applies the values to the
 * scene's CustomEnumMenuItem and CustomGameItem objects. Launching uploads all presets, turns the
 * item toggles into game flags and a forbidden list, forces team shootout mode, blinks the title
 * and fades into CharacterSelect.
 */
using System;
using InControl;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class CustomGameManager : MonoBehaviour {
	public static CustomGameManager instance;
	
	/// <summary>
	/// Number of preset slots. ShowCustomGame expects scene objects named "Custom0" up to
	/// "Custom3".
	/// </summary>
	int CUSTOM_GAMES = 4;
	
	private CustomGame[] m_CustomGames;
	private int m_CurrentCustom;
	private SpriteCameraFade camFade;
	/// <summary>
	/// Set when launching so Update ignores all input while the blink and fade play.
	/// </summary>
	private bool m_loading;
	private tk2dTextMesh startTm;
	
	void Awake() {
		instance = this;
		camFade = GameObject.Find("FadePixel").GetComponent<SpriteCameraFade>();
	}
	
	// Use this for initialization
	void Start () {
		startTm = GameObject.Find("StartSelectTm").GetComponent<tk2dTextMesh>();
		FindObjectOfType<MenuHandler>().Initialize(MenuManager.instance.m_menus["CustomOptions"]);
		this.transform.parent.GetComponentInChildren<MenuManager>().LoadMenu();
		// Choose first custom on startup
		m_CurrentCustom = 0;
		ShowCustomGame();
		SoundManager.instance.play((int)_SOUNDS_LIST.UI_BACK);
	}
	
	// Update is called once per frame
	void Update () {
		if (!m_loading) {
			if (PermanentGameProperties.instance.menuActions.RightSuper.WasPressed) {
				SoundManager.instance.play((int)_SOUNDS_LIST.UI_BACK);
				ChangeCustomGame(1);
			}
			if (PermanentGameProperties.instance.menuActions.LeftSuper.WasPressed) {
				SoundManager.instance.play((int)_SOUNDS_LIST.UI_BACK);
				ChangeCustomGame(-1);
			}
			
			if (PermanentGameProperties.instance.menuActions.Shield.WasPressed) {
				SoundManager.instance.play((int)_SOUNDS_LIST.UI_BACK);
				PanelManager.instance.LoadPanel("PanelMenu");
			}
			
			if (PermanentGameProperties.instance.menuActions.Shoot.WasPressed) {
				SoundManager.instance.play((int)_SOUNDS_LIST.UI_BEEP);
				ResetCustomGame();
			}
			
			if (PermanentGameProperties.instance.menuActions.Start.WasPressed) {
				SoundManager.instance.play((int)_SOUNDS_LIST.UI_BEEP);
				launchGame();
			}
		}
	}
	
	void ChangeCustomGame(int a_Delta) {
		// Adding CUSTOM_GAMES before the modulo keeps the result non-negative: from slot 0 with
		// −1, (0 − 1 + 4) % 4 = 3.
		m_CurrentCustom = (m_CurrentCustom + a_Delta + CUSTOM_GAMES) % CUSTOM_GAMES;
		ShowCustomGame();
	}
	
	void ShowCustomGame() {
		for (int i = 0; i < CUSTOM_GAMES; i++) {
			// The current slot gets full-white text and a visible sprite; the others get text at
			// 35% alpha and a cleared sprite.
			Color colorText = i == m_CurrentCustom ? Color.white : new Color (1f, 1f, 1f, 0.35f);
			GameObject.Find("Custom" + i).GetComponent<tk2dTextMesh>().color = colorText;
			GameObject.Find("Custom" + i).GetComponentInChildren<tk2dSprite>().color = i == m_CurrentCustom ? Color.white : Color.clear;
		}
		LoadCustomGame();
	}
	
	public void ResetCustomGame() {
		CustomEnumMenuItem[] enumOptions = GameObject.FindObjectsOfType<CustomEnumMenuItem>();
		foreach (CustomEnumMenuItem option in enumOptions) {
			// The default is stored as an index string into values, so it is parsed and the value
			// at that index is saved.
			PlayerPrefs.SetString("CUSTOM" + m_CurrentCustom + "_" + option.m_menuOption.m_key, option.values[int.Parse(option.m_menuOption.m_default)]);
		}
		CustomGameItem[] customItems = GameObject.FindObjectsOfType<CustomGameItem>();
		foreach (CustomGameItem item in customItems) {
			PlayerPrefs.SetInt("CUSTOM" + m_CurrentCustom + "_" + item.m_Id, item.m_Default ? 1 : 0);
		}
		PlayerPrefs.Save();
		LoadCustomGame();
	}
	
	public void SaveCustomGame() {
		CustomEnumMenuItem[] enumOptions = GameObject.FindObjectsOfType<CustomEnumMenuItem>();
		foreach (CustomEnumMenuItem option in enumOptions) {
			// Writes only the current slot, and only to PlayerPrefs; presets are uploaded to the
			// cloud only in launchGame.
			PlayerPrefs.SetString("CUSTOM" + m_CurrentCustom + "_" + option.m_menuOption.m_key, option.getCurrentValue());
		}
		CustomGameItem[] customItems = GameObject.FindObjectsOfType<CustomGameItem>();
		foreach (CustomGameItem item in customItems) {
			PlayerPrefs.SetInt("CUSTOM" + m_CurrentCustom + "_" + item.m_Id, item.Active ? 1 : 0);
		}
		PlayerPrefs.Save();
	}
	
	/// <summary>
	/// Cloud values, when at least as new as the local copy, overwrite the local PlayerPrefs
	/// first; the local copy is then dated now, so later local edits are not overwritten again.
	/// </summary>
	void LoadCustomGame() {
		CustomEnumMenuItem[] enums = GameObject.FindObjectsOfType<CustomEnumMenuItem>();
		CustomGameItem[] categories = GameObject.FindObjectsOfType<CustomGameItem>();
		
		List<string> values = new List<string>();
		// The expected entry count is the number of slots × (enum options + items). Each entry is
		// a "key,value" string.
		SteamHandler.ReadFromCloud("SRS_customs_save.dat", 1024, CUSTOM_GAMES * (enums.Length + categories.Length), values);
		if (values.Count > 0) {
			int index = 0;
			foreach (string val in values) {
				string[] keyVal = val.Split(',');
				// getCloudData writes enums (strings) then items (ints) for each preset in turn.
				if (index % (enums.Length + categories.Length) < enums.Length) {
					PlayerPrefs.SetString(keyVal[0], keyVal[1]);
				}
				else {
					PlayerPrefs.SetInt(keyVal[0], int.Parse(keyVal[1]));
				}
				index++;
			}
			PlayerPrefs.SetString("SRS_customs_save.dat" + SteamHandler.CLOUD_DATETIME_FIELD, DateTime.Now.ToString(SteamHandler.CLOUD_DATETIME_FORMAT));
			PlayerPrefs.Save();
		}
		
		foreach (CustomEnumMenuItem cmi in enums) {
			// A missing or empty saved value falls back to the option's default index.
			string savedValue = PlayerPrefs.GetString("CUSTOM" + m_CurrentCustom + "_" + cmi.m_menuOption.m_key, null);
			if (!string.IsNullOrEmpty(savedValue)) {
				cmi.setValue(cmi.values.IndexOf(savedValue));
			}
			else {
				cmi.setValue(int.Parse(cmi.m_menuOption.m_default));
			}
		}
		
		foreach (CustomGameItem cat in categories) {
			// A stored 1 means active; a missing key falls back to the item's m_Default.
			cat.Active = PlayerPrefs.GetInt("CUSTOM" + m_CurrentCustom + "_" + cat.m_Id, cat.m_Default ? 1 : 0) == 1;
		}
	}
	
	/// <summary>
	/// Produces "key,value" pairs joined by '|' for all four slots, with enums then items in each
	/// slot, which is the layout LoadCustomGame's index rule reads. The Substring drops the
	/// trailing separator.
	/// </summary>
	string getCloudData() {
		string result = string.Empty;
		for (int i = 0; i < CUSTOM_GAMES; i++) {
			CustomEnumMenuItem[] enums = GameObject.FindObjectsOfType<CustomEnumMenuItem>();
			foreach (CustomEnumMenuItem option in enums) {
				result += "CUSTOM" + i + "_" + option.m_menuOption.m_key + "," + PlayerPrefs.GetString("CUSTOM" + i + "_" + option.m_menuOption.m_key, null) + '|';
			}
			CustomGameItem[] categories = GameObject.FindObjectsOfType<CustomGameItem>();
			foreach (CustomGameItem item in categories) {
				result += "CUSTOM" + i + "_" + item.m_Id + "," + PlayerPrefs.GetInt("CUSTOM" + i + "_" + item.m_Id, item.m_Default ? 1 : 0) + '|';
			}
		}
		return result.Substring(0, result.Length - 1);
	}
	
	void launchGame() {
		SteamHandler.SaveToCloud("SRS_customs_save.dat", getCloudData());
		CustomGameItem[] categories = GameObject.FindObjectsOfType<CustomGameItem>();
		// Both lists are cleared first so choices from an earlier launch do not carry over.
		PermanentGameProperties.instance.m_forbiddenItems.Clear();
		PermanentGameProperties.instance.m_mandatoryItems.Clear();
		// Make sure we are in team shootout mode
		PermanentGameProperties.instance.SetValue("mode", "TEAM_SHOOTOUT", false);
		foreach (CustomGameItem item in categories) {
			// An item with a flag sets that flag to its active state. A flagless item is added to
			// the forbidden list only when inactive, so active flagless items add nothing.
			if (item.m_Flag != -1) {
				PermanentGameProperties.instance.SetFlag(item.m_Flag, item.Active);
			}
			else if (!item.Active) {
				PermanentGameProperties.instance.m_forbiddenItems.Add(item.m_Id);
			}
		}
		StartCoroutine(cr_blinkAndSelect());
	}
	
	void setVisibleTitle(bool visible) {
		var color = startTm.color;
		color.a = (visible) ? 1 : 0;
		startTm.color = color;
	}
	
	IEnumerator cr_blinkAndSelect() {
		m_loading = true;
		SoundManager.instance.play((int)_SOUNDS_LIST.UI_BEEP);
		// Three 50 ms on/off blinks take about 0.3 s. The overlay is then reset to transparent and
		// fades to black over 0.3 s, and the scene loads in the fade callback.
		for (int i = 0; i < 3; i++) {
			setVisibleTitle(true);
			yield return new WaitForSeconds(0.050f);
			setVisibleTitle(false);
			yield return new WaitForSeconds(0.050f);
		}
		camFade.SetScreenOverlayColor(new Color(0f, 0f, 0f, 0f));
		camFade.StartFade(Color.black, 0.3f, delegate {
			SceneManager.LoadScene("CharacterSelect");
		});
	}
}
