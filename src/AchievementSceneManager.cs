/*
 * Drives the screen that browses achievements and unlockables by category, four entries at a time.
 * Awake appends a "(ratio)" suffix to each category option of both menus. Update polls menu
 * actions every frame: Start or Shield goes back to PanelMenu, the two super buttons swap between
 * the two tabs through the scroll coroutine, stick left or right leaves or enters scroll mode, and
 * up or down moves the visible window. ShowAchievements and ShowUnlockables rebuild the list of
 * AchievementView clones. DisplayAchievements then lays out the window starting at currentItem,
 * the cursor bar, and the frames above and below the window.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class AchievementSceneManager : MonoBehaviour
{
	/// <summary>
	/// Number of entries visible at once; they sit on the scene objects Anchor0 to Anchor3.
	/// </summary>
	private const int  MAX_ACHIEVEMENTS = 4;

	private tk2dTextMesh titleTm;
	private PermanentGameProperties gameProperties;
	/// <summary>
	/// Index of the first visible entry, kept between 0 and Count-MAX_ACHIEVEMENTS by changeItem.
	/// </summary>
	private int currentItem;

	private tk2dSprite m_titleAchievements;
	private tk2dSprite m_titleUnlockables;

	private tk2dSprite m_topAchievement;
	private tk2dSprite m_bottomAchievement;
	private List<AchievementView> m_achievements = new List<AchievementView>();

	/// <summary>
	/// True while the title scroll coroutine runs; tab switching in Update waits until it clears.
	/// </summary>
	private bool scrolling;
	private bool m_modeAchievements = true;
	private float SCROLL_DURATION = 0.1f;

	private GameObject m_cursorBar;
	private MenuCursorHandler m_cursorBarCursor;
	/// <summary>
	/// Length of the cursor bar track, split evenly among the possible window positions.
	/// </summary>
	private float CURSOR_BAR_MAX = 312;

	/// <summary>
	/// Axis values from the previous frame, used so that a stick push triggers once per push.
	/// </summary>
	private float m_OldleftStickLeftValue;
	private float m_OldleftStickRightValue;
	private float m_OldleftStickUpValue;
	private float m_OldleftStickDownValue;
	/// <summary>
	/// In scroll mode the stick moves the list and the MenuManager is paused.
	/// </summary>
	private bool m_scrollMode;

	/// <summary>
	/// Stays false until the first OnEnable, which tells the first enable apart from later ones.
	/// </summary>
	private bool m_First;

	private void Awake()
	{
		// Looked up by name; stays null when that object is not in the scene.
		gameProperties =  GameObject.Find("_PermanentGameProperties") == null? null :GameObject.Find("_PermanentGameProperties").GetComponent<PermanentGameProperties>();

		m_titleAchievements = GameObject.Find("TitleAchievements").GetComponent<tk2dSprite>();
		m_titleUnlockables = GameObject.Find("TitleUnlockables").GetComponent<tk2dSprite>();
		m_topAchievement = GameObject.Find("TopAchievement").GetComponent<tk2dSprite>();
		m_bottomAchievement = GameObject.Find("BottomAchievement").GetComponent<tk2dSprite>();
		m_cursorBar = GameObject.Find("CursorBar");
		m_cursorBarCursor = m_cursorBar.GetComponentInChildren<MenuCursorHandler>();

		List<string> progresses = new List<string>();

		MenuManager menus = transform.parent.GetComponentInChildren<MenuManager>();

		// One suffix per menu item, in item order; categories with no entry get " (0/0)".
		foreach(CustomMenuItem item in menus.m_menus["Achievements"].m_view.m_items)
		{
			string key = item.m_menuOption.m_key;

			if(ProgressionManager.instance.m_achievementsByCategory.ContainsKey(key))
			{
				progresses.Add(" (" + ProgressionManager.instance.GetRatio(ProgressionManager.instance.m_achievementsByCategory[key]) + ")");
			}else{
				progresses.Add(" (0/0)");
			}
		}
		menus.AppendToMenuOptions("Achievements",progresses);

		// The list is cleared and reused for the Unlockables menu.
		progresses.Clear();
		foreach(CustomMenuItem item in menus.m_menus["Unlockables"].m_view.m_items)
		{
			string key = item.m_menuOption.m_key;
			
			if(ProgressionManager.instance.m_unlockablesByCategory.ContainsKey(key))
			{
				progresses.Add(" (" + ProgressionManager.instance.GetRatio(ProgressionManager.instance.m_unlockablesByCategory[key]) + ")");
			}else{
				progresses.Add(" (0/0)");
			}
		}
		menus.AppendToMenuOptions("Unlockables",progresses);
	}

	private void OnEnable()
	{
		// On the first enable the tab is selected with withScroll false, so the titles snap into
		// place; later enables only play a sound.
		if (!m_First) {
			m_First = true;
			selectAchievements(true);
		} else {
			SoundManager.instance.play (15);
		}
	}

	private void Update()
	{
		// Read the values of the axis
		float leftStickUpValue    = PermanentGameProperties.instance.menuActions.Up.Value;
		float leftStickDownValue  = PermanentGameProperties.instance.menuActions.Down.Value;
		float leftStickLeftValue  = PermanentGameProperties.instance.menuActions.Left.Value;
		float leftStickRightValue = PermanentGameProperties.instance.menuActions.Right.Value;

		// Check if the player is pressing it ( the threshold to say that is the STICK_PRECISION constant )
		bool leftStickRight = leftStickRightValue >= 0 && m_OldleftStickRightValue >= 0 && m_OldleftStickRightValue < ConstantDefs.STICK_PRECISION && leftStickRightValue >= ConstantDefs.STICK_PRECISION;
		bool leftStickLeft  = leftStickLeftValue  >= 0 && m_OldleftStickLeftValue  >= 0 && m_OldleftStickLeftValue  < ConstantDefs.STICK_PRECISION && leftStickLeftValue  >= ConstantDefs.STICK_PRECISION;
		bool leftStickDown  = leftStickDownValue  >= 0 && m_OldleftStickDownValue  >= 0 && m_OldleftStickDownValue  < ConstantDefs.STICK_PRECISION && leftStickDownValue  >= ConstantDefs.STICK_PRECISION;
		bool leftStickUp    = leftStickUpValue    >= 0 && m_OldleftStickUpValue    >= 0 && m_OldleftStickUpValue    < ConstantDefs.STICK_PRECISION && leftStickUpValue    >= ConstantDefs.STICK_PRECISION;
		
		// One at a time
		leftStickDown  = leftStickDown  && Mathf.Abs(leftStickDownValue)  > Mathf.Abs(leftStickLeftValue) && Mathf.Abs(leftStickDownValue)  > Mathf.Abs(leftStickRightValue) ;
		leftStickUp    = leftStickUp    && Mathf.Abs(leftStickUpValue)    > Mathf.Abs(leftStickLeftValue) && Mathf.Abs(leftStickUpValue)    > Mathf.Abs(leftStickRightValue) ;
		leftStickLeft  = leftStickLeft  && Mathf.Abs(leftStickLeftValue)  > Mathf.Abs(leftStickDownValue) && Mathf.Abs(leftStickLeftValue)  > Mathf.Abs(leftStickUpValue)    ;
		leftStickRight = leftStickRight && Mathf.Abs(leftStickRightValue) > Mathf.Abs(leftStickDownValue) && Mathf.Abs(leftStickRightValue) > Mathf.Abs(leftStickUpValue)      ;
		
		if(gameProperties.menuActions.Start.WasPressed || gameProperties.menuActions.Shield.WasPressed)
		{
			SoundManager.instance.play(15);
			PanelManager.instance.LoadPanel("PanelMenu");
		}

		// Swapping tabs also leaves scroll mode first, which unpauses the MenuManager.
		if(!scrolling && m_modeAchievements && gameProperties.menuActions.RightSuper.WasPressed){
			SoundManager.instance.play(17);	
			switchScrollMode(false);
			selectUnlockables();
		}

		if(!scrolling && !m_modeAchievements && gameProperties.menuActions.LeftSuper.WasPressed)
		{
			SoundManager.instance.play(17);
			switchScrollMode(false);
			selectAchievements();
		}

		if(leftStickLeft && m_scrollMode)
		{
			SoundManager.instance.play(41);
			switchScrollMode(false);
		}

		// Scroll mode is entered only when the list holds more entries than the window.
		if(leftStickRight && !m_scrollMode && m_achievements.Count > MAX_ACHIEVEMENTS)
		{
			SoundManager.instance.play(41);
			switchScrollMode(true);
		}

		if(m_scrollMode)
		{
			if(leftStickDown)
			{
				if(changeItem(1)) SoundManager.instance.play(41);
			}else if (leftStickUp){
				if(changeItem(-1)) SoundManager.instance.play(41);
			}
		}

		// Saved after all checks so the next frame compares against this frame's values.
		m_OldleftStickLeftValue  = leftStickLeftValue;
		m_OldleftStickRightValue = leftStickRightValue;
		m_OldleftStickUpValue    = leftStickUpValue;
		m_OldleftStickDownValue  = leftStickDownValue;
	}

	/// <summary>
	/// Moves the window by a_delta if the new start stays in range (6 entries allow 0 to 2) and
	/// redraws. The returned flag lets Update play a sound only when the window actually moved.
	/// </summary>
	private bool changeItem(int a_delta)
	{
		bool changed = false;
		int newCurrentItem = currentItem + a_delta;
		
		if(newCurrentItem >= 0 && newCurrentItem < m_achievements.Count-MAX_ACHIEVEMENTS+1)
		{
			changed = true;
			currentItem = newCurrentItem;
			DisplayAchievements();
		}

		return changed;
	}

	/// <summary>
	/// Pausing the MenuManager while in scroll mode keeps the stick from also driving the menu; the
	/// redraw updates the cursor colour.
	/// </summary>
	private void switchScrollMode(bool a_new)
	{
		m_scrollMode = a_new;
		MenuManager.instance.Pause(a_new);
		DisplayAchievements();
	}

	/// <summary>
	/// a_Init true skips the title animation.
	/// </summary>
	private void selectAchievements(bool a_Init = false)
	{
		m_modeAchievements = true;
		StartCoroutine(scroll(false,!a_Init));
	}

	private void selectUnlockables()
	{
		m_modeAchievements = false;
		StartCoroutine(scroll(true));
	}

	public void ShowAchievements(string a_category)
	{
		currentItem = 0;
		m_achievements.Clear();

		// Destroy all existing achievements
		for(int i = 0; i < GameObject.Find ("AchievementsAnchor").transform.childCount; i++)
		{
			Destroy(GameObject.Find ("AchievementsAnchor").transform.GetChild (i).gameObject);
		}

		if(ProgressionManager.instance.m_achievementsByCategory.ContainsKey(a_category))
		{
			foreach(Achievement achievement in ProgressionManager.instance.m_achievementsByCategory[a_category])
			{
				GameObject achieveClone = (GameObject)Instantiate(Resources.Load("Achievement"),Vector3.zero,Quaternion.identity);
				achieveClone.transform.SetParent(GameObject.Find ("AchievementsAnchor").transform);
				achieveClone.GetComponent<AchievementView>().Initialize(achievement);
				m_achievements.Add(achieveClone.GetComponent<AchievementView>());
			}
			DisplayAchievements();
		}else{
			// An unknown category leaves the list empty and hides the cursor bar and both frames.
			m_cursorBar.SetActive(false);
			m_topAchievement.color = Color.clear;
			m_bottomAchievement.color = Color.clear;
		}
	}

	public void DisplayAchievements()
	{
		// Cursorbar
		if(currentItem > 0 || currentItem+MAX_ACHIEVEMENTS < m_achievements.Count)
		{
			m_cursorBar.SetActive(true);
			int numScrollables = m_achievements.Count-MAX_ACHIEVEMENTS;
			// With 6 entries there are 2 extra, so val = 312/3 = 104. The bar is scaled to (1, 52,
			// 1) and moved down currentItem*104 from CursorBarAnchor. The cursor gets width 134
			// and sits 52 below the bar.
			float val = CURSOR_BAR_MAX/(numScrollables+1);
			m_cursorBar.GetComponent<tk2dSprite>().scale = Vector3.one+Vector3.up*(val/2-1);
			m_cursorBar.transform.position = GameObject.Find("CursorBarAnchor").transform.position+Vector3.down*currentItem*val;

			m_cursorBarCursor.setWidth(val+30);
			Vector3 tempPos = m_cursorBarCursor.transform.localPosition;
			tempPos.y = -val/2;
			m_cursorBarCursor.transform.localPosition = tempPos;

			// The cursor highlight is visible only in scroll mode.
			if(m_scrollMode)
			{
				m_cursorBarCursor.GetComponent<tk2dBaseSprite>().color = Color.white;
			}else{
				m_cursorBarCursor.GetComponent<tk2dBaseSprite>().color = Color.clear;
			}

		}else{
			m_cursorBar.SetActive(false);
		}

		// The frame above the window shows the entry just before it, and the frame below shows the
		// entry just after it. Each frame's sprite depends on that entry's lock state, and both
		// use the achv_frame_top sprite names.
		if(currentItem > 0)
		{
			m_topAchievement.color = Color.white;
			m_topAchievement.SetSprite(m_achievements[currentItem-1].m_achievement.Locked?"achv_frame_top_KO":"achv_frame_top_OK");
		}else
		{
			m_topAchievement.color = Color.clear;
		}
		if(currentItem+MAX_ACHIEVEMENTS < m_achievements.Count)
		{
			m_bottomAchievement.color = Color.white;
			m_bottomAchievement.SetSprite(m_achievements[currentItem+MAX_ACHIEVEMENTS].m_achievement.Locked?"achv_frame_top_KO":"achv_frame_top_OK");
		}else
		{
			m_bottomAchievement.color = Color.clear;
		}

		// Entries outside currentItem to currentItem+3 are hidden; each visible one is moved onto
		// Anchor0 to Anchor3 by its offset in the window.
		for(int i = 0; i < m_achievements.Count; i++)
		{
			if(i < currentItem || i > currentItem+MAX_ACHIEVEMENTS-1)
			{
				m_achievements[i].Hide();
			} else {
				m_achievements[i].Show();
				m_achievements[i].transform.position = GameObject.Find("Anchor"+(i-currentItem)).transform.position;
			}
		}
	}

	/// <summary>
	/// Same rebuild as ShowAchievements but from the unlockables; an unknown category builds and
	/// redraws nothing.
	/// </summary>
	public void ShowUnlockables(string a_category)
	{
		currentItem = 0;
		m_achievements.Clear();
		
		// Destroy all existing achievements
		for(int i = 0; i < GameObject.Find ("AchievementsAnchor").transform.childCount; i++)
		{
			Destroy(GameObject.Find ("AchievementsAnchor").transform.GetChild (i).gameObject);
		}
		
		if(ProgressionManager.instance.m_unlockablesByCategory.ContainsKey(a_category))
		{
			foreach(Unlockable unlockable in ProgressionManager.instance.m_unlockablesByCategory[a_category])
			{
				GameObject achieveClone = (GameObject)Instantiate(Resources.Load("Achievement"),Vector3.zero,Quaternion.identity);
				achieveClone.transform.SetParent(GameObject.Find ("AchievementsAnchor").transform);
				achieveClone.GetComponent<AchievementView>().Initialize(unlockable);
				m_achievements.Add(achieveClone.GetComponent<AchievementView>());
			}
			DisplayAchievements();
		}
	}

	/// <summary>
	/// Slides the outgoing title to a side anchor and fades it to a translucent grey, while the
	/// incoming title moves to the center and turns white. Progress is measured in real time, so
	/// the 0.1-second move ignores the time scale. Final values are set after the loop because the
	/// last frame may stop short of t = 1. The matching menu is loaded at the end, and scrolling is
	/// cleared only then.
	/// </summary>
	private IEnumerator scroll(bool toUnlockables,bool withScroll = true)
	{
		scrolling = true;
		float startTime = Time.realtimeSinceStartup;
		Vector3 curDest = GameObject.Find(toUnlockables?"AnchorTitleLeft":"AnchorTitleRight").transform.position;
		Vector3 nextDest = GameObject.Find("AnchorTitleCenter").transform.position;

		tk2dSprite cur = toUnlockables?m_titleAchievements:m_titleUnlockables;
		tk2dSprite next = !toUnlockables?m_titleAchievements:m_titleUnlockables;

		// Only the outgoing title's label is shown; the centered title's label is hidden.
		next.transform.GetChild(0).GetComponent<tk2dTextMesh>().color = Color.clear;

		Vector3 curPos = cur.transform.position;
		Vector3 nextPos = next.transform.position;

		Color destColor = new Color(0.7f,0.7f,0.7f,0.3f);

		if(withScroll)
		{
			while((Time.realtimeSinceStartup-startTime) < SCROLL_DURATION)
			{
				float t = (Time.realtimeSinceStartup-startTime)/SCROLL_DURATION;
				cur.color = Color.Lerp(Color.white,destColor,t);
				cur.transform.position = Vector3.Lerp(curPos,curDest,t);
				next.color = Color.Lerp(destColor,Color.white,t);
				next.transform.position = Vector3.Lerp (nextPos,nextDest,t);
				yield return new WaitForEndOfFrame();
			}
		}
		cur.color = destColor;
		cur.transform.position = curDest;
		next.color = Color.white;
		next.transform.position = nextDest;
		cur.transform.GetChild(0).GetComponent<tk2dTextMesh>().color = Color.white;
		transform.parent.GetComponentInChildren<MenuManager>().LoadMenu(toUnlockables? "Unlockables": "Achievements",false,!withScroll);

		scrolling = false;
	}
}
