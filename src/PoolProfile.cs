/*
 * Profile loaded from XML: a name plus the pool definitions that Initialize preloads.
 */
using UnityEngine;
using System.Collections.Generic;

public class PoolProfile {

	public string m_name;
	public List<PoolDef> m_poolDefs;
}
