/*
 * Slides a two-line message (message and object text) in from the side of the GUI camera, holds
 * it, slides it back and destroys itself. Awake parents the message to the camera and records the
 * hidden position; Initialize sets the text and runs the LeanTween sequence.
 */
using UnityEngine;

public class SystemMessage : MonoBehaviour 
{
	public Vector3 m_DefaultPosition;
	public float m_MaxAdvance;

	private tk2dTextMesh m_MessageTm;
	private tk2dTextMesh m_ObjectTm;

	private Transform m_Root;
	private float m_MinAdvance;

	void Awake()
	{
		GameObject guiCamera = GameObject.Find("tk2dGUICamera");

		if(guiCamera == null)
		{
			// Without a GUI camera the message removes itself, and the rest of Awake is skipped.
			Destroy(this.gameObject);
			return;
		}

		// Passing false keeps local values, so m_DefaultPosition is applied relative to the camera
		// on the next line.
		transform.SetParent(guiCamera.transform, false);

		transform.localPosition = m_DefaultPosition;

		m_Root = transform.Find("Root");

		// The root's starting x is where the message slides back to before it is destroyed.
		m_MinAdvance = m_Root.localPosition.x;

		m_MessageTm = m_Root.Find("Message").GetComponent<tk2dTextMesh>();
		m_ObjectTm = m_Root.Find("Object").GetComponent<tk2dTextMesh>();
	}

	public void Initialize(string a_Message, string a_Object)
	{
		m_MessageTm.text = a_Message;
		m_ObjectTm.text = a_Object;

		// Tweens ignore time scale, so the message still animates while the game is paused.
		// Timing: 0.5 s in, 2 s hold, 0.5 s out, then destroy.
		LeanTween.moveLocalX(m_Root.gameObject, m_MaxAdvance, 0.5f).setIgnoreTimeScale(true).setEase(LeanTweenType.easeOutQuart).setOnComplete(()=>{
			LeanTween.moveLocalX(m_Root.gameObject, m_MinAdvance, 0.5f).setIgnoreTimeScale(true).setEase(LeanTweenType.easeOutQuart).setDelay(2.0f).setOnComplete(()=>{
				Destroy(this.gameObject);
			});
		});
	}
}
