/*
 * Ordered list of actions with a cursor. m_parent lets the scene resume an outer sequence after
 * this one ends, and GetNextActionIndex returns -1 at the last action.
 */
using UnityEngine;
using System.Collections.Generic;

public class NEActionSequence
{
	public NEActionSequence m_parent;
	public List<INEAction> m_actions;
	public int m_currentAction;

	public INEAction startAction (int a_index)
	{
		m_currentAction = a_index;
		
		return m_actions == null ? null : m_actions [m_currentAction];
	}

	public int GetNextActionIndex ()
	{
		if (m_actions != null && m_currentAction < m_actions.Count - 1)
			return m_currentAction + 1;
		else
			return -1;
	}

}
