/*
 * Action sequence with an alias, which the scene sets to true when starting it.
 */
using UnityEngine;

public class NEBranch : NEActionSequence
{	
	public string m_alias;
}
