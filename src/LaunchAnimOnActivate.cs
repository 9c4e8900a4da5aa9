/*
 * Plays the tk2d animator's default clip every time the object is enabled.
 */
using UnityEngine;

public class LaunchAnimOnActivate : MonoBehaviour {

    tk2dSpriteAnimator m_anim;

    void Awake()
    {
        m_anim = GetComponent<tk2dSpriteAnimator>();
    }

    void OnEnable()
    {
        m_anim.Play();
    }
}
