/*
 * Reads base and step values for five named skills from the "skills" XML resource once in Awake.
 * It keeps the object alive across scene loads and turns a skill level into an attribute value as
 * base plus step times level.
 */
using UnityEngine;
using System.Xml;

public class SkillsManager : MonoBehaviour {

	private float speed_base;
	private float speed_step;
	private float fire_base;
	private float fire_step;
	private float range_base;
	private float range_step;
	private float melee_base;
	private float melee_step;
	private float rate_base;
	private float rate_step;

	public float getAttributeFromSkill(string skillName, float skill){

		float skillBase = 0;
		float skillStep = 0;

		// An unknown name leaves base and step at 0, so the result is 0.
		switch(skillName){
			case "Speed":
				skillBase = speed_base;
				skillStep = speed_step;
				break;
			case "Damage":
				skillBase = fire_base;
				skillStep = fire_step;
				break;
			case "Range":
				skillBase = range_base;
				skillStep = range_step;
				break;
			case "Melee":
				skillBase = melee_base;
				skillStep = melee_step;
				break;
			case "Rate":
				skillBase = rate_base;
				skillStep = rate_step;
				break;
		}

		// Linear: base 2 and step 0.5 at skill 4 give 2 + 0.5 × 4 = 4.
		float result = skillBase + (skillStep * skill);
		
		return result;
	}

	// Use this for initialization
	void Awake () {

		DontDestroyOnLoad(transform.gameObject);

		loadSkills ();
	
	}

	private void loadSkills(){


		TextAsset textFile = (TextAsset)Resources.Load ("skills");
		
		XmlDocument xmldoc = new XmlDocument();
		xmldoc.LoadXml(textFile.text);
		
		XmlNode nodeRoot = xmldoc.SelectSingleNode ("/skills");
		
		XmlNodeList skillsNodeList = nodeRoot.SelectNodes ("skill");
		


		foreach (XmlNode node in skillsNodeList) {
			// Names other than the five are ignored. A repeated name overwrites the earlier
			// values, and a skill missing from the file keeps 0.
			string skillName = node.Attributes["name"].Value;

			float skillBase = XMLHelpers.ReadFloatAttribute(node,"baseValue");
			float skillStep = XMLHelpers.ReadFloatAttribute(node,"step");


			switch(skillName){
			case "Speed":
				speed_base = skillBase;
				speed_step = skillStep;
				break;
			case "Damage":
				fire_base = skillBase;
				fire_step = skillStep;
				break;
			case "Range":
				range_base = skillBase;
				range_step = skillStep;
				break;
			case "Melee":
				melee_base = skillBase;
				melee_step = skillStep;
				break;
			case "Rate":
				rate_base = skillBase;
				rate_step = skillStep;
				break;
			}
		}
		
		
	}
}
