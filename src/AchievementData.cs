using UnityEngine;

/// <summary>
/// One achievement row: what it counts, how many make it, and its store ID for each platform.
/// </summary>
public class AchievementData
{
	// Index
	private int m_index;
	public int index { get { return m_index; } }

	// Type
	private eAchievementType m_type;
	public eAchievementType type { get { return m_type; } }

	// Check Count
	private int m_checkCount;
	public int checkCount { get { return m_checkCount; } }

	// Achievement ID android
	private string m_achievementIDAOS = string.Empty;
	public string achievementIDAOS { get { return m_achievementIDAOS; } }

	// Achievement ID ios
	private string m_achievementIDIOS = string.Empty;
	public string achievementIDIOS { get { return m_achievementIDIOS; } }

	public AchievementData(int index, eAchievementType type, int checkCount, string achievementIDAOS, string achievementIDIOS)
	{
		m_index = index;
		m_type = type;
		m_checkCount = checkCount;
		m_achievementIDAOS = achievementIDAOS;
		m_achievementIDIOS = achievementIDIOS;
	}
}
