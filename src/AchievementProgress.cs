using UnityEngine;

/// <summary>
/// Pairs an achievement with the amount of progress gained.
/// </summary>
public class AchievementProgress
{
	public Achievement m_achievement;
	public int m_progress;
}
