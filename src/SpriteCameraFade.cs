/*
 * Fades a full-screen overlay sprite between colors. StartFade sets a per-second color change and
 * runs Fade, which steps the sprite color each frame on real time. Once the alpha reaches the
 * target, Fade calls the stored callback.
 */
using UnityEngine;
using System.Collections;
using System;

public class SpriteCameraFade : MonoBehaviour 
{
    tk2dSprite fadeSprite;
	
    Color m_CurrentScreenOverlayColor = new Color(0.0f, 0.0f, 0.0f, 0.0f);
    Color m_TargetScreenOverlayColor = new Color(0.0f, 0.0f, 0.0f, 0.0f);
    /// <summary>
    /// The change per second: fading from alpha 0 to 1 over 0.5 seconds gives 2.
    /// </summary>
    Color m_DeltaColor = new Color(0.0f, 0.0f, 0.0f, 0.0f);
    
    public float maxHeight = 20f;
    public float maxWidth = 20f;
	
	// callback exécuté quand le fondu est terminé
	System.Action m_Action;
	
    void Awake()
    {
        fadeSprite = GetComponent<tk2dSprite>();
        SetScreenOverlayColor(m_CurrentScreenOverlayColor);
    }
	
    public void SetScreenOverlayColor(Color newScreenOverlayColor)
    {
        m_CurrentScreenOverlayColor = newScreenOverlayColor;
		
        if (fadeSprite == null)
            fadeSprite = GetComponent<tk2dSprite>();
		
        fadeSprite.color = m_CurrentScreenOverlayColor;
		
        // The sprite is rescaled to maxWidth by maxHeight on every color change.
        fadeSprite.scale = new Vector3(maxWidth, maxHeight, 0f);
    }
    
    public void StartFade(Color newScreenOverlayColor, float fadeDuration, System.Action onComplete = null)
    {
		m_Action = onComplete;

        // A zero or negative duration sets the color at once, and the stored callback is not
        // called on this path.
        if (fadeDuration <= 0.0f)
        {
            SetScreenOverlayColor(newScreenOverlayColor);
        }
        else
        {
            m_TargetScreenOverlayColor = newScreenOverlayColor;
            m_DeltaColor = (m_TargetScreenOverlayColor - m_CurrentScreenOverlayColor) / fadeDuration;
            StartCoroutine(Fade());
        }

    }
	
    IEnumerator Fade()
    {
        // Uses real time, so the fade runs at the same speed whatever Time.timeScale is.
        float lastTime = Time.realtimeSinceStartup;
        bool isFading = true;
        while (isFading)
        {
            float currentTime = Time.realtimeSinceStartup;
            float deltaTime = currentTime - lastTime;
            lastTime = currentTime;
			
            // Completion is judged on alpha alone. The last step may overshoot, and the next frame
            // snaps to the target.
            if ((m_DeltaColor.a > 0.0f && m_CurrentScreenOverlayColor.a >= m_TargetScreenOverlayColor.a)
                || (m_DeltaColor.a < 0.0f && m_CurrentScreenOverlayColor.a <= m_TargetScreenOverlayColor.a))
            {
                m_CurrentScreenOverlayColor = m_TargetScreenOverlayColor;
                SetScreenOverlayColor(m_CurrentScreenOverlayColor);
                m_DeltaColor = new Color(0.0f, 0.0f, 0.0f, 0.0f);
                isFading = false;
            }
            else
            {
                SetScreenOverlayColor(m_CurrentScreenOverlayColor + m_DeltaColor * deltaTime);
            }

            yield return new WaitForEndOfFrame();
        }
		
		// One more frame passes before the callback runs.
		yield return null;
		
		if (m_Action != null)
		{
			m_Action();
		}
    }
}
