/*
 * Shows one panel at a time from m_panels, looked up by GameObject name. Awake builds the name
 * map, Start hides every panel and shows the first one, and LoadPanel swaps the visible panel and
 * calls its PanelHandler.
 */
using UnityEngine;
using System.Collections.Generic;

public class PanelManager : MonoBehaviour 
{
    [HideInInspector]
    public static PanelManager instance;

    public List<GameObject> m_panels;
    private Dictionary<string, GameObject> m_panelsByName;

    private string m_CurrentPanel;

    private void Awake()
    {
        instance = this;
        m_panelsByName = new Dictionary<string, GameObject>();
        foreach (GameObject panel in m_panels)
        {
            // Dictionary.Add throws on a repeated key, so every panel needs a distinct GameObject
            // name.
            m_panelsByName.Add(panel.name, panel);
        }
    }

    public virtual void Start()
    {
        foreach (GameObject panel in m_panels)
        {
            panel.SetActive(false);
        }
        // m_panels must hold at least one panel, since the first one is shown at start.
        LoadPanel(m_panels[0].name);
    }

    /// <summary>
    /// A null or empty name only hides the current panel. Any other name must be a key in
    /// m_panelsByName.
    /// </summary>
    public void LoadPanel(string a_name)
    {
        if (!string.IsNullOrEmpty(m_CurrentPanel))
        {
            m_panelsByName[m_CurrentPanel].SetActive(false);
        }
        m_CurrentPanel = a_name;
        if (!string.IsNullOrEmpty(m_CurrentPanel))
        {
            m_panelsByName[m_CurrentPanel].SetActive(true);
            if (m_panelsByName[m_CurrentPanel].GetComponent<PanelHandler>() != null)
            {
                m_panelsByName[m_CurrentPanel].GetComponent<PanelHandler>().Activate();
            }
        }
    }
}
