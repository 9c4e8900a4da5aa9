/*
 * Adds a target count and progress to Unlockable; turning its lock from locked to unlocked also
 * unlocks each key in m_unlocks through ProgressionManager.
 */
using UnityEngine;
using System.Collections.Generic;

public class Achievement : Unlockable
{
	public string m_variable;
	public int m_value;
	public int m_currentProgress;

	public List<string> m_unlocks;

	public bool m_forceShow;

	public override bool Locked
	{
		get
		{
			return m_locked;
		}
		set
		{
			bool previous = m_locked;
			m_locked = value;
			if(previous && !m_locked && m_unlocks != null)
			{
				foreach (string key in m_unlocks)
				{
					ProgressionManager.instance.m_unlockables[key].Locked = false;
				}
			}
		}
	}
}
