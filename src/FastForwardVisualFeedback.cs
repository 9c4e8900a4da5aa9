/*
 * Plays a looping jitter and blink effect. Start stores every child's local position and scale,
 * and each frame Update pulls each child toward a randomly shifted height and gives it a randomly
 * stretched y scale. A coroutine meanwhile switches the parent's child named Sprite on and off.
 */
using UnityEngine;
using System.Collections;

public class FastForwardVisualFeedback : MonoBehaviour {

    private Vector3[] m_initialPosition;
    private Vector3[] m_initialScale;
    private GameObject m_sprite;

	// Use this for initialization
	void Start () {
        // Both arrays are sized once from the current child count, so Update's indexing relies on
        // no children being added later.
        m_initialPosition = new Vector3[transform.childCount];
        m_initialScale = new Vector3[transform.childCount];
        m_sprite = transform.parent.FindChild("Sprite").gameObject;
	    for(int i=0;i<transform.childCount;i++){
            m_initialPosition[i] = transform.GetChild(i).localPosition;
            m_initialScale[i] = transform.GetChild(i).localScale;
        }
        StartCoroutine("cr_blink");
	}
	
	// Update is called once per frame
	void Update () {
        for (int i = 0; i < transform.childCount; i++) {
            transform.GetChild(i).localPosition = Vector3.Lerp(transform.GetChild(i).localPosition,
                m_initialPosition[i] + Vector3.down*UnityEngine.Random.Range(-100f, 100f), Time.deltaTime);
            transform.GetChild(i).localScale = m_initialScale[i] + Vector3.down*UnityEngine.Random.Range(-1f, 1f);
        }
	}

    IEnumerator cr_blink() {
        while (true) {
            m_sprite.SetActive(true);
            // Repeats without end: 0.5 s shown, then 0.25 s hidden, a 0.75 s cycle.
            yield return new WaitForSeconds(0.5f);
            m_sprite.SetActive(false);
            yield return new WaitForSeconds(0.25f);
        }
    }
}
