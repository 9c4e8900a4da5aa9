/*
 * Plain data record for one unlockable item, filled by the XML parser; m_parent points to the
 * achievement that lists it.
 */
using UnityEngine;


public class Unlockable
{
	#region ATTRIBUTES
	public string m_title;
    public string m_category;
    public string m_description;

    public Achievement m_parent;

	public string m_image;
	
	//BOOLS
	public bool m_locked = true;
	#endregion
	
	#region GET/SET
	
	public virtual bool Locked
	{
		get {return m_locked;}
		set {m_locked = value;}
	}

    public string m_unlock;
	#endregion
}
