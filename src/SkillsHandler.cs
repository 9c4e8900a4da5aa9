using UnityEngine;

public class SkillsHandler : MonoBehaviour {
	public float skill_fire;

	public float getSkill(string a_skill) {
		throw new System.NotImplementedException();
	}

	public void powerUp(string a_skill) {
		throw new System.NotImplementedException();
	}

	public void powerUpToAmount(string[] a_skills, float[] a_amounts) {
		throw new System.NotImplementedException();
	}

	public void saveSkills() {
		throw new System.NotImplementedException();
	}

	public void revertSavedSkills() {
		throw new System.NotImplementedException();
	}
}
