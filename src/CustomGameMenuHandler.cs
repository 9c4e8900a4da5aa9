/*
 * Menu handler for the custom-game options that saves the current preset after every change it
 * applies. populateOptions first appends the CustomMenuItem children already present, then
 * instantiates a prefab for each option, recursing into menus referenced by Ref options. Three
 * private fields carry the insertion index and the child count across that recursion.
 */
using UnityEngine;

public class CustomGameMenuHandler : MenuHandler {
	
	private bool m_populatingSubMenu = false;
	private int m_populateIndex = 0;
	private int m_populateSubHandlers = 0;
	
	public override void selectItem ()
	{
		// On a categories row, selecting toggles the highlighted item, or all of them, and saves
		// instead of running the base selection.
		if (m_enabled && isCurrentItemCustomCategories()) {
			SoundManager.instance.play((int)_SOUNDS_LIST.WALK_METALISH);
			((MenuCustomCategories)currentMenuItem).SwitchItem();
			CustomGameManager.instance.SaveCustomGame();
		}
		else {
			base.selectItem ();
		}
	}
	
	public override bool changeEnumItem(int delta)
	{
		// Saving happens only when the base handler reports that a value actually changed.
		bool result = base.changeEnumItem(delta);
		if (result) {
			CustomGameManager.instance.SaveCustomGame();
		}
		return result;
	}
	
	public override bool changeCustomCategoriesItem(int delta)
	{
		bool result = base.changeCustomCategoriesItem(delta);
		if (result) {
			CustomGameManager.instance.SaveCustomGame();
		}
		return result;
	}
	
	protected override void populateOptions(Menu a_menu)
	{
		// Sub handlers are on top
		int index = 0;
		int nbSubHandlers = 0;
		// Records whether this call is nested, so the flag can be restored after a recursive call
		// and the outer call continues as the top level.
		bool isSubMenu = m_populatingSubMenu;
		if (isSubMenu) {
			index = m_populateIndex;
			nbSubHandlers = m_populateSubHandlers;
		}
		
		// Only the top-level call collects and initialises the existing child items, and their
		// count becomes nbSubHandlers.
		CustomMenuItem[] childMenuItemScripts = isSubMenu ? null : GetComponentsInChildren<CustomMenuItem>();
		if (childMenuItemScripts != null) {
			nbSubHandlers = childMenuItemScripts.Length;
			foreach(CustomMenuItem cms in childMenuItemScripts) {
				m_items.Add(cms);
				cms.Initialize(null);
				
				if (m_LeftJustified) {
					cms.Justify(m_LeftAnchorX);
				}
			}
		}
		
		foreach(MenuOption op in a_menu.m_options) {
			if (op.m_type == MenuOptionType.Ref) {
				// Sub menu hold by Ref
				m_populateIndex = index;
				m_populateSubHandlers = nbSubHandlers;
				m_populatingSubMenu = true;
				populateOptions(MenuManager.instance.m_menus[op.m_value]);
				m_populatingSubMenu = isSubMenu;
				index = m_populateIndex;
			}
			else {
				// The row offset is (CustomMenuItem count under "Options" − nbSubHandlers) ×
				// DELTA_Y; for example, 5 found with 2 sub handlers places the new item 3 rows
				// down.
				float offsetY = (transform.FindChild("Options").GetComponentsInChildren<CustomMenuItem>().Length - nbSubHandlers) * MenuManager.instance.DELTA_Y;
				string menuItemPath = "MenuItem";
				switch(op.m_type) {
					case MenuOptionType.Image:
						menuItemPath = "MenuImageItem";
					break;
					case MenuOptionType.Value:
						menuItemPath = "MenuValueItem";
					break;
					case MenuOptionType.Multivalue:
						menuItemPath = "MenuMultiValueItem";
					break;
					case MenuOptionType.Controller:
						menuItemPath = "MenuControllerItem";
					break;
					case MenuOptionType.Language:
						menuItemPath = "MenuLanguageItem";
					break;
					case MenuOptionType.Slider:
						menuItemPath = "MenuSliderItem";
					break;
					// Back options still use the plain "MenuItem" prefab but also mark back
					// navigation as available.
					case MenuOptionType.Back:
						m_backAvailable = true;
					break;
				}
				
				GameObject menuItem = (GameObject)Instantiate(Resources.Load(menuItemPath), Vector3.down * offsetY, Quaternion.identity);
				menuItem.transform.SetParent(transform.FindChild("Options"), false);
				CustomMenuItem cmi = menuItem.GetComponent<CustomMenuItem>();
				cmi.Initialize(op);
				op.m_view = cmi;
				cmi.Selected = false;
				if (m_LeftJustified) {
					cmi.Justify(m_LeftAnchorX);
				}
				
				// Inserting at a running index places the generated options, in order, ahead of
				// the child items appended earlier.
				m_items.Insert(index++, cmi);
			}
		}
		m_populateIndex = index;
	}
}
