/*
 * Gives one player a cursor on the team-select screen. Awake creates a "TeamCursor" child and
 * Start sets its inner sprite to m_image. Once an input set is assigned through Device, the cursor
 * shows, and horizontal stick pushes ask TeamSelectManager to change this player's character by -1
 * or 1. Input is ignored while that manager is quitting or launching.
 */
using UnityEngine;

public class TeamSelectorHandler : MonoBehaviour {
	public string m_image;
	public int m_playerNb;
	public int m_position;
	private ActionSet m_device;
	private float m_OldleftStickLeftValue;
	private float m_OldleftStickRightValue;
	private tk2dSlicedSprite m_cursor;


	/// <summary>
	/// Assigning a device shows the cursor; assigning null hides it, because ShowCursor checks the
	/// device.
	/// </summary>
	public ActionSet Device{
		set{
			m_device = value;
			ShowCursor(true);
		}
		get{return m_device;}
	}

	public void ShowCursor(bool a_visible){
		m_cursor.color = m_device == null || !a_visible ? Color.clear : Color.white;
	}
	// Use this for initialization
	void Awake () {
		GameObject characterCursor = (GameObject)GameObject.Instantiate (Resources.Load ("TeamCursor"), transform.position, Quaternion.identity);
		characterCursor.transform.SetParent (transform, true);
		m_cursor = characterCursor.GetComponent<tk2dSlicedSprite> ();
	
	}

	void Start(){
		m_cursor.transform.FindChild ("Sprite").GetComponent<tk2dSprite> ().SetSprite (m_image);

	
	}

	// Update is called once per frame
	void Update () {
		if (m_device != null && !TeamSelectManager.instance.quitting && !TeamSelectManager.instance.launching) {

			float up = m_device.Up.Value;
			float down = m_device.Down.Value;
			float left = m_device.Left.Value;
			float right = m_device.Right.Value;
			// A push counts once, on the frame the value first reaches STICK_PRECISION from below.
			var leftPushed = left >= 0.0f && m_OldleftStickLeftValue >= 0.0f && m_OldleftStickLeftValue < ConstantDefs.STICK_PRECISION && left >= ConstantDefs.STICK_PRECISION;
			var rightPushed = right >= 0.0f && m_OldleftStickRightValue >= 0.0f && m_OldleftStickRightValue < ConstantDefs.STICK_PRECISION && right >= ConstantDefs.STICK_PRECISION;
			
			// A horizontal push must also exceed both vertical values, so a diagonal of left 0.6
			// and up 0.8 is ignored.
			leftPushed = leftPushed && Mathf.Abs(left) > Mathf.Abs(down) && Mathf.Abs(left) > Mathf.Abs(up);
			rightPushed = rightPushed && Mathf.Abs(right) > Mathf.Abs(down) && Mathf.Abs(right) > Mathf.Abs(up);
			
			if (leftPushed || rightPushed) {
				SoundManager.instance.play(41);
				if(leftPushed){
					TeamSelectManager.instance.ChangeTeamCharacter(this,-1);
				}
				else if(rightPushed){
					TeamSelectManager.instance.ChangeTeamCharacter(this,1);
				}
				
			}
			
			m_OldleftStickLeftValue = left;
			m_OldleftStickRightValue = right;
		}
	}


}
