/*
 * Resolves m_target as a tag path. If an object is found, it is registered in the scene context
 * under the given key or m_name; otherwise nothing is registered and null is returned.
 */
using UnityEngine;

public class NEReference
{
	public NEScene m_scene;
	
	public string m_name;
	public string m_target;
	
	public INEHandled Evaluate (string a_key = null)
	{
		INEHandled o = NEUtils.InterpretTagAsReference (m_scene.m_context, m_target);
		
		if (o != null)
		{
			m_scene.m_context.Register (a_key == null ? m_name : a_key, o);
			return o;
		}
		
		return null;
	}
}
