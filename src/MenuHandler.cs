/*
 * Drives one on-screen menu: Initialize builds item views from a Menu's options, then input calls
 * changeItem to move the highlight, and changeNumericItem, changeEnumItem or
 * changeCustomCategoriesItem to alter the highlighted item once the isCurrentItem checks pick the
 * right one. Moving the highlight restyles the cursor and shows unlock hints for locked options;
 * selectItem flashes the item, then processMenuItem applies its setters and performs its action.
 * changeItem keeps currentItem and currentMenuItem in step, and m_enabled gates every input
 * method.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using ElreNexStoryFlow;

public class MenuHandler : MonoBehaviour
{
	public const float CUSOR_SIZE_DELTA = 50f;
	public const float CUSOR_SIZE_VALUE_DELTA = 40f;

	public List<CustomMenuItem> m_items;
	public int currentItem;
	protected CustomMenuItem currentMenuItem;
	
	protected tk2dSlicedSprite cursor;

	protected SoundManager soundManager;
	protected PermanentGameProperties gameProperties;

	public bool m_enabled = true;
	protected LocalizedText m_title;
	protected tk2dSprite m_titleBar;
	public bool m_backAvailable;
	public bool m_VerticalCentered;
	public bool m_LeftJustified;
    public float m_LeftAnchorX;

	private LocalizedText m_unlockTm;
	private LocalizedText m_unlockShadowTm;

	public void Enable()
	{
		m_enabled = true;
		// Moving by -currentItem lands on the first item; a delta of 0 still passes the bounds
		// check, so the item is reselected and the cursor refreshed.
		changeItem(-currentItem);
	}

	public void Disable()
	{
		m_enabled = false;
		if(m_unlockTm != null)
		{
			m_unlockTm.UpdateParameters("");
			m_unlockShadowTm.UpdateParameters("");
		}
	}

	void Awake()
	{
		gameProperties = GameObject.Find("_PermanentGameProperties").GetComponent<PermanentGameProperties>();

		// The unlock hint text is optional; when present, a child named Shadow carrying the same
		// text is expected under it.
		m_unlockTm = transform.Find("Cursor/UnlockTm") == null ? null : transform.Find("Cursor/UnlockTm").GetComponent<LocalizedText>();
		m_unlockShadowTm = m_unlockTm == null ? null : m_unlockTm.transform.FindChild("Shadow").GetComponent<LocalizedText>();

		cursor = GetComponentInChildren<tk2dSlicedSprite>();

		if(m_unlockTm != null)
		{
			m_unlockTm.UpdateParameters("");
			m_unlockShadowTm.UpdateParameters("");
		}

		soundManager = GameObject.Find("SoundManager").GetComponent<SoundManager>();
	}

	public bool isCurrentItemNumeric()
	{
		// Also true for subclasses such as CustomSliderMenuItem, so sliders take the numeric input
		// path.
		return currentMenuItem.GetType() == typeof(CustomNumericMenuItem) || currentMenuItem.GetType().IsSubclassOf(typeof(CustomNumericMenuItem));
	}

	public bool isCurrentItemEnum()
	{
		return currentMenuItem.GetType() == typeof(CustomEnumMenuItem) || currentMenuItem.GetType().IsSubclassOf(typeof(CustomEnumMenuItem));
	}

	public bool isCurrentItemLanguage()
	{
		return currentMenuItem.GetType() == typeof(CustomLanguageMenuItem);
	}

	public bool isCurrentItemCustomCategories()
	{
		return currentMenuItem.GetType() == typeof(MenuCustomCategories);
	}

	public bool changeItem(int delta)
	{
		bool changed = false;
		// The target index must stay within the list: with 4 items at index 3, delta +1 gives 4
		// and is refused, returning false with nothing changed.
		if(m_enabled && currentItem + delta <= m_items.Count - 1 && currentItem + delta >= 0)
		{
			changed = true;
			if(currentMenuItem != null)
    		{
    			// The old item is deselected before the index moves, so only one item shows the
    			// selected colour.
    			currentMenuItem.Selected = false;
    		}
    		currentItem += delta;
    		currentMenuItem = m_items[currentItem];
			bool locked = currentMenuItem.m_menuOption != null && !string.IsNullOrEmpty(currentMenuItem.m_menuOption.m_unlockable) && 
				(ProgressionManager.instance.m_unlockables[currentMenuItem.m_menuOption.m_unlockable].Locked);

    		currentMenuItem.Selected = true;
    		
    		float sizeDelta = 0f;
    		// Value and enum items get a different cursor sprite and a smaller margin (40 instead
    		// of 50) added to the item's pixelWidth.
    		if(isCurrentItemNumeric() || isCurrentItemEnum())
    		{
    			cursor.spriteId = 33;
    			sizeDelta = CUSOR_SIZE_VALUE_DELTA;
    		}
    		else
    		{
    			cursor.spriteId = 27;
    			sizeDelta = CUSOR_SIZE_DELTA;
    		}
    		
    		cursor.GetComponent<MenuCursorHandler>().setWidth(currentMenuItem.pixelWidth + sizeDelta);
    		cursor.transform.position = currentMenuItem.transform.FindChild("Anchor").position;

			if(locked)
			{
				// This is set after the sprite id above, so for locked options it overrides that
				// choice.
				cursor.SetSprite("lock_menu_double");

				if(m_unlockTm != null)
				{
					string unlockString = LocalizationManager.instance.GetText(ConstantDefs.UNLOCKABLE_PREFIX + 
						ProgressionManager.instance.m_unlockables[currentMenuItem.m_menuOption.m_unlockable].m_title + ConstantDefs.UNLOCK_SUFFIX);
					
					m_unlockTm.UpdateParameters(unlockString);
					m_unlockShadowTm.UpdateParameters(unlockString);

					// The hint is shifted right, in its parent's space, by half the cursor width
					// plus 30.
					m_unlockTm.transform.localPosition = Vector3.right * (cursor.GetComponent<MenuCursorHandler>().getWidth() / 2 + 30);
				}
			}
			else if(m_unlockTm != null)
			{
				m_unlockTm.UpdateParameters("");
				m_unlockShadowTm.UpdateParameters("");
			}

			// Message-sender options fire their event when highlighted, passing the option key to
			// the object named by the option value.
			if(currentMenuItem.m_menuOption != null && currentMenuItem.m_menuOption.m_type ==  MenuOptionType.MessageSender)
			{
				GameObject.Find(currentMenuItem.m_menuOption.m_value).SendMessage(currentMenuItem.m_menuOption.m_event, currentMenuItem.m_menuOption.m_key, SendMessageOptions.DontRequireReceiver);
			}
		}
		return changed;
	}

	public bool changeNumericItem(int delta)
	{
		bool changed = false;
		// Callers must check isCurrentItemNumeric first, as the casts throw for other item types;
		// both bounds are inclusive, so the value can reach minValue and maxValue.
		if(m_enabled && ((CustomNumericMenuItem)currentMenuItem).currentValue + delta <= ((CustomNumericMenuItem)currentMenuItem).maxValue && 
		   ((CustomNumericMenuItem)currentMenuItem).currentValue + delta >= ((CustomNumericMenuItem)currentMenuItem).minValue)
		{
			changed = true;
			
			((CustomNumericMenuItem)currentMenuItem).setValue(
				((CustomNumericMenuItem)currentMenuItem).currentValue + delta);
		}
		return changed;
	}

	public virtual bool changeEnumItem(int delta)
	{
		bool changed = false;
		// The value is an index into labels, so it stays between 0 and labels.Count - 1.
		if(m_enabled && ((CustomEnumMenuItem)currentMenuItem).currentValue + delta < ((CustomEnumMenuItem)currentMenuItem).labels.Count && 
		   ((CustomEnumMenuItem)currentMenuItem).currentValue + delta >= 0)
		{
			changed = true;
			((CustomEnumMenuItem)currentMenuItem).setValue(
				((CustomEnumMenuItem)currentMenuItem).currentValue + delta);
		}
		return changed;
	}

	public virtual bool changeCustomCategoriesItem(int delta)
	{
		bool changed = false;
		if(m_enabled)
		{
			// Reports a change whenever enabled; the item itself decides what the delta does and
			// moves the cursor.
			changed = true;

			((MenuCustomCategories)currentMenuItem).ChangeItemSelected(delta, cursor.GetComponent<MenuCursorHandler>());
		}
		return changed;
	}

	//Select option
	public virtual void selectItem()
	{
		// Message-sender options are left out here because changeItem already sends their event on
		// highlight.
		if(m_enabled && currentMenuItem.m_menuOption.m_type != MenuOptionType.MessageSender)
		{
			// Only options with no unlockable, or an unlocked one, run; locked ones just play the
			// error sound.
			if(string.IsNullOrEmpty(currentMenuItem.m_menuOption.m_unlockable) || 
			   !ProgressionManager.instance.m_unlockables[currentMenuItem.m_menuOption.m_unlockable].Locked)
			{
				SoundManager.instance.play(SoundManager.SOUND.ACCEPT);
				StopCoroutine("flashAndProcess");
				StartCoroutine(flashAndProcess());
			}
			else
			{
				SoundManager.instance.play(SoundManager.SOUND.ERROR_ACTION);
			}
		}
	}

	protected IEnumerator flashAndProcess()
	{
		// The processing flag stays set while the item flashes and is cleared just before the
		// action runs.
		MenuManager.instance.processing = true;
		// Three blinks of 5 frames hidden and 5 shown, except that the shown pause after the
		// second blink is skipped: 25 frames in all before processing.
		for(int i = 0; i < 3; ++i)
		{
			currentMenuItem.setApha(0f);
			for(int j = 0; j < 5; ++j)
			{
				yield return new WaitForEndOfFrame();
			}
			currentMenuItem.setApha(1f);
			if(i != 1)
			{
				for(int j = 0; j < 5; ++j)
				{
					yield return new WaitForEndOfFrame();
				}
			}
		}
		MenuManager.instance.processing = false;
		processMenuItem();
	}

	public void setAlpha(float alpha)
	{
		for(int i = 0; i < m_items.Count; ++i)
		{
			m_items[i].setApha(alpha);
		}
		Color c = cursor.color;
		c.a = alpha;
		cursor.color = c;
	}

	//Process selected item
	protected void processMenuItem()
	{
		// Setters are written before the action, so a launched scene, panel or menu reads the new
		// values.
		if(currentMenuItem.m_menuOption.m_setters != null)
		{
			foreach(MenuSetter setter in currentMenuItem.m_menuOption.m_setters)
			{
				PermanentGameProperties.instance.SetValue(setter.m_key, setter.m_value);
			}
		}
		switch(currentMenuItem.m_menuOption.m_type)
		{
		case MenuOptionType.Back:

			MenuManager.instance.Back();
			break;
		case MenuOptionType.FunctionLauncher:

			// Items validate their values before a function, scene or panel launch; Back and
			// Submenu skip this step.
			validateAllItems();
			MenuManager.instance.SendMessage(currentMenuItem.m_menuOption.m_value, SendMessageOptions.DontRequireReceiver);
			break;
		case MenuOptionType.SceneLauncher:

			validateAllItems();
			quitAndLoadScene(currentMenuItem.m_menuOption.m_value);
			break;
		case MenuOptionType.PanelLauncher:

			validateAllItems();
			PanelManager.instance.LoadPanel(currentMenuItem.m_menuOption.m_value);
			break;
		case MenuOptionType.Submenu:

			MenuManager.instance.LoadMenu(currentMenuItem.m_menuOption.m_value);
			break;
		case MenuOptionType.MessageSender:

			GameObject.Find(currentMenuItem.m_menuOption.m_value).SendMessage(currentMenuItem.m_menuOption.m_event, currentMenuItem.m_menuOption.m_key, SendMessageOptions.DontRequireReceiver);
			break;
		}
	}

	void validateAllItems()
	{
		foreach(CustomMenuItem item in m_items)
		{
			item.ValidateValue();
		}
	}

	public void Initialize(Menu a_menu)
	{
		m_items = new List<CustomMenuItem>();

		// The layout flags are copied first because populateOptions reads them.
		m_VerticalCentered = a_menu.m_verticalCentered;
		m_LeftJustified = a_menu.m_leftJustified;
        m_LeftAnchorX = a_menu.m_LeftAnchorX;
				
		populateOptions(a_menu);
		
		// At least one option is required, as m_items[0] throws on an empty list.
		currentItem = 0;
		currentMenuItem = m_items[currentItem];
	}

	protected virtual void populateOptions(Menu a_menu)
	{
		// With vertical centring the offset is DELTA_Y times (count / 2 - 1/2), so for 5 options
		// it is 2 * DELTA_Y and the third item lands at y 0.
		float deltaY = MenuManager.instance.DELTA_Y * (m_VerticalCentered? ((float)a_menu.m_options.Count / 2 - (float)(1f/2)) : 0);
		foreach(MenuOption option in a_menu.m_options)
		{
			//add the referenced Menu
			if(option.m_type == MenuOptionType.Ref)
			{
				// Ref options splice in another menu's options; the recursive call computes its
				// own centring offset from that menu's option count.
				populateOptions(MenuManager.instance.m_menus[option.m_value]);
				continue;
			}

			// The row index is the count of items already under Options, so spliced-in items
			// continue the same sequence.
			int numItems = transform.FindChild("Options").GetComponentsInChildren<CustomMenuItem>().Length;
			float currentItemY = numItems * MenuManager.instance.DELTA_Y;

			// Options not listed below, Back included, use the plain MenuItem prefab, loaded from
			// Resources by name.
			string menuItemTypeObj = "MenuItem";
			switch(option.m_type)
			{
			case MenuOptionType.Image:
				menuItemTypeObj = "MenuImageItem";
				break;
			case MenuOptionType.Value:
				menuItemTypeObj = "MenuValueItem";
				break;
			case MenuOptionType.Multivalue:
				menuItemTypeObj = "MenuMultiValueItem";
				break;
			case MenuOptionType.Controller:
				menuItemTypeObj = "MenuControllerItem";
				break;
			case MenuOptionType.Language:
				menuItemTypeObj = "MenuLanguageItem";
				break;
			case MenuOptionType.Slider:
				menuItemTypeObj = "MenuSliderItem";
				break;
			case MenuOptionType.Back:
				m_backAvailable = true;
				break;
			}

			// Y grows downward: the item is placed at Vector3.down times this value, and SetParent
			// with false keeps it as a local position.
			float localPosY = -deltaY + currentItemY;

			GameObject item = (GameObject)Instantiate(Resources.Load(menuItemTypeObj), 
				Vector3.down * localPosY, Quaternion.identity);
			item.transform.SetParent(transform.FindChild("Options"), false);
			CustomMenuItem menuItem = item.GetComponent<CustomMenuItem>();
			menuItem.Initialize(option);
			// The option keeps a reference to its view, and the item starts unselected so it shows
			// its normal colour.
			option.m_view = menuItem;
			menuItem.Selected = false;
			
			if(m_LeftJustified){
				menuItem.Justify(m_LeftAnchorX);
            }
			
			m_items.Add(menuItem);
		}
	}

	public void quitAndLoadScene(string a_scene, Action a_action = null)
	{
		// An empty scene name falls back to the levelScene property.
		string scene = string.IsNullOrEmpty(a_scene) ? PermanentGameProperties.instance.GetValue("levelScene") : a_scene;
		
		PlayerManager playerManager = UnityEngine.Object.FindObjectOfType<PlayerManager>();
		// A PlayerManager, when present, handles the exit itself; a_action runs only in the fade
		// branch.
		if(playerManager != null)
		{
			playerManager.quitAndLoadScene(scene);
		}
		// The story screen is left through its own exit, as its pause is resumed through it.
		else if(StoryManager.instance != null)
		{
			StoryManager.instance.Exit();
		}
		else
		{
			SpriteCameraFade fade = GameObject.Find("FadePixelScreen").GetComponent<SpriteCameraFade>();
			// Fades to opaque black over 0.25 seconds, then runs the optional action and loads the
			// scene.
			fade.StartFade(new Color(0,0,0,1), 0.25f, () =>
			{
				if(a_action != null)
					a_action();

                UnityEngine.SceneManagement.SceneManager.LoadScene(scene);
			});
		}
	}

	public void SetCursorVisible(bool a_visible)
	{
		// Hiding sets a clear colour rather than disabling the cursor, so it keeps its position
		// and width.
		cursor.color = a_visible? Color.white : Color.clear;
	}

	public CustomMenuItem GetMenuItemByName(string a_name)
	{
		// Returns the first item whose option name matches, or null when none does.
		foreach(CustomMenuItem item in m_items)
		{
			if(item.m_menuOption.m_name == a_name)
			{
				return item;
			}
		}
		return null;
	}
}
