/*
 * Pulses a tk2d sliced sprite cursor's width: each frame the width is the base width plus a sine
 * wave of size movementAmplitude. It uses realtimeSinceStartup, so the pulse ignores timeScale.
 */
using UnityEngine;

public class MenuCursorHandler : MonoBehaviour
{
    public float speedFactor = 10.0f;
    public float movementAmplitude = 10.0f;

    private tk2dSlicedSprite sprite;
    private Vector2 default_dimensions;
    private float startTime;
    private bool initialized;

    void Awake()
    {
        Initialize();
    }

    /// <summary>
    /// Runs only once, so setWidth, Hide and Show also work when called before Awake has run.
    /// </summary>
    public void Initialize()
    {
        if (!initialized)
        {
            initialized = true;
            sprite = GetComponent<tk2dSlicedSprite>();
            default_dimensions = sprite.dimensions;
            startTime = Time.realtimeSinceStartup;
        }
    }

    void Update()
    {
        sprite.dimensions = default_dimensions + Mathf.Sin((Time.realtimeSinceStartup - startTime) * speedFactor) * movementAmplitude * Vector2.right;
    }

    public float getWidth()
    {
        return sprite.dimensions.x;
    }

    public void setWidth(float width)
    {
        Initialize();
        default_dimensions.x = width;
        sprite.dimensions = default_dimensions;
        // Resetting startTime restarts the sine at zero, so the new width first shows without any
        // offset.
        startTime = Time.realtimeSinceStartup;
    }

    public void Hide()
    {
        Initialize();
        sprite.color = Color.clear;
    }

    public void Show()
    {
        Initialize();
        sprite.color = Color.white;
    }
}
