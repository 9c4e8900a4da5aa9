/*
 * Drives the global Time.timeScale and the downward Physics.gravity from one speed/gravity pair.
 * It resets the pair to defaults on Awake and OnDestroy. increaseSpeed keeps a single saved pair,
 * so revertSpeed undoes only the most recent increase.
 */
using UnityEngine;

public class SpeedManager : MonoBehaviour {

    public float currentTimeScale;
    public float currentGravity;

    private float savedTimeScale;
    private float savedGravity;

    private void Awake()
    {
        revertToDefault();
    }

    public void loadSpeedFromProperties()
    {
        int s_speed = int.Parse(PermanentGameProperties.instance.GetValue("speed", false, null));
        // The level is read from the "speed" property, and int.Parse throws on non-numeric text.
        // Level 1 gives 1.0 and 14.81, and level 3 gives 1.3 and 13.41.
        currentTimeScale = 1.0f + (s_speed-1)*0.15f;
        currentGravity = 14.81f + (s_speed - 1) * (-0.7f);
        applySpeed();
    }

	public void increaseSpeed(float factorSpeed, float factorGravity)
    {
        // The values from before this call overwrite any earlier saved pair.
        savedTimeScale = currentTimeScale;
        savedGravity = currentGravity;

        currentTimeScale *= factorSpeed;
        currentGravity *= factorGravity;

        applySpeed();
    }

    private void applySpeed()
    {
        Time.timeScale = currentTimeScale;
        // Gravity always points along negative Y, with magnitude currentGravity.
        Physics.gravity = new Vector3(0, -1, 0)*(currentGravity);
    }

    public void revertSpeed()
    {
        currentTimeScale = savedTimeScale;
        currentGravity = savedGravity;

        applySpeed();
    }

    public void revertToDefault()
    {
        currentTimeScale = 1.0f;
        currentGravity = 14.81f;

        applySpeed();
    }

    private void OnDestroy()
    {
        revertToDefault();
    }
}
