/*
 * Draws a debug overlay of the camera-follow thresholds. Initialize sizes two circles to the inner
 * and outer radii, and UpdateHUD moves a target marker to the followed point's pixel offset from
 * screen center and tints it by state. CameraScrollingScript uses WorldToCenteredSreenPoint for
 * both its thresholds and this HUD, so circle radii and marker offsets share one pixel scale.
 */
using UnityEngine;

public class CameraHUD : MonoBehaviour
{
    const float m_ScreenWidth = 960.0f;
    const float m_ScreenHeight = 540.0f;
    const float m_CircleSize = 128.0f;

    Transform m_BigCircle;
    Transform m_SmallCircle;
    Transform m_Target;

    SpriteRenderer m_TargetSprite;

    float m_BigRadius;

    Color m_colorOK = Color.green;
    Color m_colorKO = Color.red;
    Color m_colorFollowing = Color.yellow;

    void Awake()
    {
        m_BigCircle = transform.FindChild("BigCircle");
        m_SmallCircle = transform.FindChild("SmallCircle");
        m_Target = transform.FindChild("Target");

        m_TargetSprite = m_Target.GetComponent<SpriteRenderer>();
    }

    public void Initialize(float a_smallRadius, float a_BigRadius)
    {
        m_BigRadius = a_BigRadius;
        // Scale works out to radius / m_CircleSize, so a radius of 100 gives 100 / 128 ≈ 0.78.
        Vector3 scale = new Vector3(2.0f * a_smallRadius / (m_CircleSize * 2.0f), 2.0f * a_smallRadius / (m_CircleSize * 2.0f), 1.0f);
        Vector3 scale2 = new Vector3(2.0f * a_BigRadius / (m_CircleSize * 2.0f), 2.0f * a_BigRadius / (m_CircleSize * 2.0f), 1.0f);

        m_SmallCircle.transform.localScale = scale;
        m_BigCircle.transform.localScale = scale2;
    }

    public void UpdateHUD(Vector3 a_Viewpoint, bool m_Following)
    {
        m_Target.localPosition = a_Viewpoint;

        // Yellow while the camera is catching up; otherwise green inside the outer radius and red
        // beyond it.
        m_TargetSprite.color = m_Following ? m_colorFollowing : a_Viewpoint.magnitude <= m_BigRadius ? m_colorOK : m_colorKO;
    }

    public static Vector3 WorldToCenteredSreenPoint(Vector3 a_Worldpoint)
    {
        // Subtracting 0.5 moves the origin to the viewport center, so on-screen x and y run from
        // -0.5 to 0.5. On a 960-pixel-wide camera, viewport x 0.75 becomes 240 pixels. The z is
        // fixed at 1, so the magnitude is never below 1.
        Vector3 ViewportPoint = Camera.main.WorldToViewportPoint(a_Worldpoint) - Vector3.one / 2f;
        return Vector3.right * ViewportPoint.x * Camera.main.pixelWidth + Vector3.up * ViewportPoint.y * Camera.main.pixelHeight + Vector3.forward;
    }
}
