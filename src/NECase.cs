/*
 * Holds a list of conditions that serve as a case's requirements.
 */
using UnityEngine;
using System.Collections.Generic;

public class NECase
{
	public List<NECondition> m_requirements;
}
