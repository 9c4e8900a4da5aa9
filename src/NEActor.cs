/*
 * Data holder for a scene actor: name, cases, reference and cinematic flag.
 */
using UnityEngine;
using System.Collections.Generic;

public class NEActor
{
	public NEScene m_scene;
	
	public string m_name;
	public List<NECase> m_cases;
	public string m_reference;

	public bool m_allowCinematic;
}
