/*
 * A speed-up power-down. Perform sets duration to 20, raises game speed through the speed manager,
 * puts a fast-forward overlay under the GUI camera and ramps the theme pitch from 1.0 to 1.2 over
 * 0.65 s. Unperform ramps the pitch back, reverts the speed and destroys the overlay.
 */
using UnityEngine;

public class PowerDownTime : PowerDownGeneric
{
    private GameObject m_feedback;

	protected override void performPowerdown()
	{
        duration = 20;
        gameManager.speedManager.increaseSpeed(1.5f, 0.25f);

        m_feedback = (GameObject)Instantiate(Resources.Load("FastForwardVisualFeedback"), Vector3.zero, Quaternion.identity);
        m_feedback.transform.SetParent(GameObject.Find("tk2dGUICamera").transform, false);

        // Cancelling tweens on this object first stops an earlier pitch ramp from fighting the new
        // one.
        LeanTween.cancel(this.gameObject);
        LeanTween.value(this.gameObject, pitchRamp, 1.0f, 1.2f, 0.65f);
	}
	
	protected override void unperformPowerdown()
	{
        LeanTween.value(this.gameObject, pitchRamp, 1.2f, 1.0f, 0.65f);
        gameManager.speedManager.revertSpeed();
        Destroy(m_feedback);
	}

    private void pitchRamp(float value) 
    {
        SoundManager.instance.SetPitch(ConstantDefs.SOUND_GAME_THEME, value);
    }
}
