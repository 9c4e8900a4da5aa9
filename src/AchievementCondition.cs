/*
 * Holds a tracked variable, target value, progress label and current progress.
 */
using UnityEngine;

public class AchievementCondition
{
	public string m_variable;
	public float m_value;
	public string m_progressLabel;
	public float m_currentProgress;
}
