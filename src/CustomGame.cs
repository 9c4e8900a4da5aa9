/*
 * Holds an index; Load and Save are empty and do nothing.
 */
using UnityEngine;

public class CustomGame
{
	public int	m_Index;

	public void Load()
	{
	}

	public void Save()
	{
	}
}
