/*
 * Animates the children named Big and Small. Both spin a full turn every three seconds in opposite
 * directions, while Small also ping-pongs its scale between 1 and 2.
 */
using UnityEngine;

public class LootUI : MonoBehaviour {

    private Transform m_big;
    private Transform m_small;

    void Awake()
    {
        m_big = transform.FindChild("Big");
        m_small = transform.FindChild("Small");
    }

    void Start()
    {
        LeanTween.value(gameObject, x => 
        {
            m_big.transform.eulerAngles = Vector3.forward * x;
            m_small.transform.eulerAngles = Vector3.back * x;
        },0f, 360f, 3.0f).setLoopType(LeanTweenType.linear);

        LeanTween.value(gameObject, x => 
        {
            m_small.transform.localScale = Vector3.one * x;
        },1f, 2f, 3.0f).setLoopPingPong();

    }
}
