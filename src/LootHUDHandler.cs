/*
 * Shows a percentage gauge as both text and a radial fill; updateGauge takes values from 0 to 100.
 */
using UnityEngine;

public class LootHUDHandler : MonoBehaviour {

    tk2dTextMesh textMesh;
    public int numPlayer;
    private float value;
    tk2dRadialSprite m_sprite;

    void Awake()
    {
        textMesh = GetComponentInChildren<tk2dTextMesh>();
        m_sprite = GetComponentInChildren<tk2dRadialSprite>();
        updateGauge(0);
    }

    public void updateGauge(float a_value)
    {
        value = a_value;
        refreshGUI();
        // A value of 100 or more also calls gaugeComplete.
        if (value >= 100f)
        {
            gaugeComplete();
        }
    }

    private void refreshGUI()
    {
        // The text floors the value while the fill does not: 99.7 shows "99%" and sets
        // VisibleAmount to 0.997.
        textMesh.text = Mathf.FloorToInt(value).ToString() + "%";
        m_sprite.VisibleAmount = value / 100f;
    }

    private void gaugeComplete()
    {

    }

}
