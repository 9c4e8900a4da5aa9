/*
 * Loads tips from XML once and hands them out at random without repeats until each has been shown,
 * then starts a new round. The manager is a persistent singleton set in Awake.
 */
using UnityEngine;
using System.Collections.Generic;

public class Tip
{
	public string m_text;
	public string m_image;
}

public class TipsManager : MonoBehaviour 
{
	[HideInInspector]
	public static TipsManager instance;
	
	private List<Tip> m_tips;
	
	//Available Tips
	private List<Tip> m_availableTips;
	
	void Awake()
	{
		instance = this;
		
		// Kept across scene loads so the shuffle state carries over.
		DontDestroyOnLoad(this.gameObject);
		
		m_availableTips = new List<Tip>();
		
		loadTips();
	}
	
	void resetAvailableTips()
	{
		// Appends, so it is called only when the pool is empty or newly created.
		m_availableTips.AddRange(m_tips);
	}
	
	void loadTips()
	{
		XMLParser parser = new XMLParser(false);
		// The second argument is the prefix passed with the Tip type; Tip's fields carry the m_
		// prefix.
		m_tips = parser.XML_parseFile<Tip>("tips", "m_");
		
		resetAvailableTips();
	}
	
	public Tip GetRandomTip()
	{
		if(m_availableTips.Count == 0)
		{
			// Refilling only when empty means every tip is shown once before any repeats.
			resetAvailableTips();
		}

		Tip newTip = m_availableTips[Random.Range(0, m_availableTips.Count)];

		// Removing the drawn tip is what prevents repeats within a round.
		m_availableTips.Remove(newTip);

		return newTip;
	}
}
