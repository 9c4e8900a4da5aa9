/*
 * When activated, loads the menu named by m_MenuToLoad through a MenuManager in its children, if a
 * name is set, then raises OnActivate.
 */
using UnityEngine;

public class PanelHandler : MonoBehaviour
{
    public delegate void PanelEvent();
    public PanelEvent OnActivate;

    public string m_MenuToLoad;

    public void Activate()
    {
        if (!string.IsNullOrEmpty(m_MenuToLoad))
        {
            GetComponentInChildren<MenuManager>().LoadMenu(m_MenuToLoad, false, false);
        }
        if (OnActivate != null)
        {
            OnActivate();
        }
    }
}
