/*
 * Base for script actions: the scene sets Scene, calls Start, polls Update, then calls Stop.
 */
using UnityEngine;

public abstract class NEAction : INEAction
{
	protected NEScene m_scene;

	public NEScene Scene {
		set {
			m_scene = value;
		}
		get {
			return m_scene;
		}
	}
	
	public abstract NEActionResult Update ();

	public virtual void Start ()
	{
	}

	public virtual void Stop ()
	{
	}

}
