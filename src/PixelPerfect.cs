/*
 * Snaps this object's world position to the screen pixel grid after all updates each frame, using
 * the number of pixels per world unit of the orthographic camera tagged "FinalCamera". With
 * m_CorrectPosition set, the local position is first reset to its start value so snapping never
 * builds up across frames.
 */
using UnityEngine;

public class PixelPerfect : MonoBehaviour {
    private Vector3 m_defaultLocalPos;
    private float m_Factor;
    public bool m_CorrectPosition = true;
    public bool m_Floor;

	private void Awake() {
		// Pixels per world unit: a 720-pixel screen with orthographic size 180 gives 720 / 360 =
		// 2.
		m_Factor = Screen.height / ( GameObject.FindWithTag("FinalCamera").GetComponent<Camera>().orthographicSize * 2.0f);
	}
    private void Start() {
        m_defaultLocalPos = transform.localPosition;
    }

    private void LateUpdate() {
        if (m_CorrectPosition) {
            transform.localPosition = m_defaultLocalPos;
        }
        Vector3 pos = transform.position;
        pos.x = m_Floor ? FloorToNearestPixel(pos.x) : RoundToNearestPixel(pos.x);
        pos.y = m_Floor ? FloorToNearestPixel(pos.y) :RoundToNearestPixel(pos.y);
        transform.position = pos;
    }

    public float RoundToNearestPixel(float unityUnits) {
		// With a factor of 2, 10.3 units is 20.6 pixels, rounds to 21 and returns 10.5.
		float valueInPixels = ( m_Factor )* unityUnits;
        valueInPixels = Mathf.RoundToInt(valueInPixels);
		float result = valueInPixels / m_Factor;
        return result;
    }

    public float FloorToNearestPixel(float unityUnits) {
		float valueInPixels = (m_Factor) * unityUnits;
        valueInPixels = Mathf.Round(valueInPixels);
		float result = valueInPixels / ( m_Factor);
        return result;
    }
}
