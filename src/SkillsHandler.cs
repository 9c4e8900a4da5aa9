using UnityEngine;

/// <summary>
/// The fighter's skill levels (from its Character, raised by power-ups) turned into its
/// attributes through SkillsManager: Speed the top run speed, Damage the shotgun damage, Range the
/// shotgun reach, Melee the melee damage, Rate the shots a second.
/// </summary>
public class SkillsHandler : MonoBehaviour {
	public float skill_speed;
	public float skill_fire;
	public float skill_range;
	public float skill_melee;
	public float skill_rate;

	private float[] m_saved;
	private SkillsManager m_skillsManager;

	void Awake() {
		m_skillsManager = FindObjectOfType<SkillsManager>();
	}

	public void Initialize(Character a_character) {
		skill_speed = a_character.skill_speed;
		skill_fire = a_character.skill_fire;
		skill_range = a_character.skill_range;
		skill_melee = a_character.skill_melee;
		skill_rate = a_character.skill_rate;
		applySkills();
	}

	public float getSkill(string a_skill) {
		switch (a_skill) {
			case ConstantDefs.SKILL_SPEED: return skill_speed;
			case ConstantDefs.SKILL_FIRE: return skill_fire;
			case ConstantDefs.SKILL_RANGE: return skill_range;
			case ConstantDefs.SKILL_MELEE: return skill_melee;
			case ConstantDefs.SKILL_RATE: return skill_rate;
		}
		return 0f;
	}

	/// <summary>
	/// One level up, not past SKILL_MAX; a skill already above it stays as it is.
	/// </summary>
	public void powerUp(string a_skill) {
		float skill = getSkill(a_skill);
		if (skill < ConstantDefs.SKILL_MAX) {
			setSkill(a_skill, skill + 1f);
		}
		applySkills();
	}

	public void powerUpToAmount(string[] a_skills, float[] a_amounts) {
		for (int i = 0; i < a_skills.Length; i++) {
			setSkill(a_skills[i], a_amounts[i]);
		}
		applySkills();
	}

	public void saveSkills() {
		m_saved = new float[] { skill_speed, skill_fire, skill_range, skill_melee, skill_rate };
	}

	public void revertSavedSkills() {
		if (m_saved != null) {
			skill_speed = m_saved[0];
			skill_fire = m_saved[1];
			skill_range = m_saved[2];
			skill_melee = m_saved[3];
			skill_rate = m_saved[4];
			applySkills();
		}
	}

	private void setSkill(string a_skill, float a_value) {
		switch (a_skill) {
			case ConstantDefs.SKILL_SPEED: skill_speed = a_value; break;
			case ConstantDefs.SKILL_FIRE: skill_fire = a_value; break;
			case ConstantDefs.SKILL_RANGE: skill_range = a_value; break;
			case ConstantDefs.SKILL_MELEE: skill_melee = a_value; break;
			case ConstantDefs.SKILL_RATE: skill_rate = a_value; break;
		}
	}

	private void applySkills() {
		PlayerControlScript player = GetComponent<PlayerControlScript>();
		player._maxSpeed = m_skillsManager.getAttributeFromSkill(ConstantDefs.SKILL_SPEED, skill_speed);
		Transform shotgun = transform.FindChild("Sprite/Shotgun");
		// Rate is in shots a second; the Fire clip plays once a shot, so its speed is that many
		// clips a second.
		tk2dSpriteAnimationClip fire = shotgun.GetComponentInChildren<tk2dSpriteAnimator>().GetClipByName(ConstantDefs.ANM_FIRE);
		player.rateOfFire = m_skillsManager.getAttributeFromSkill(ConstantDefs.SKILL_RATE, skill_rate) * fire.frames.Length;
		shotgun.GetComponentInChildren<ParticuleWeaponScript>().damage = Mathf.RoundToInt(m_skillsManager.getAttributeFromSkill(ConstantDefs.SKILL_FIRE, skill_fire));
		shotgun.GetComponentInChildren<ShotgunFiringScript>().m_range = m_skillsManager.getAttributeFromSkill(ConstantDefs.SKILL_RANGE, skill_range);
		shotgun.GetComponent<MeleeWeaponScript>().damage = Mathf.RoundToInt(m_skillsManager.getAttributeFromSkill(ConstantDefs.SKILL_MELEE, skill_melee));
	}
}
