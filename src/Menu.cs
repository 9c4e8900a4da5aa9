/*
 * Plain data for one menu: its options plus layout settings that MenuHandler.Initialize copies and
 * uses.
 */
using System.Collections.Generic;

public class Menu
{
	public string m_name;
	public string m_label;
	public List<MenuOption> m_options;
	public MenuHandler m_view;
	public float m_deltaY;
	public bool m_leftJustified;
    public float m_LeftAnchorX;
	public bool m_verticalCentered;
}
