/*
 * Holds one retirement row: an index, a type string, a starting percent, a per-step increase, a
 * maximum percent and an image path for game-end text. Nothing here clamps percent to maxPercent.
 */
using UnityEngine;

public class RetirementData
{
	private int m_index;
	public int index { get { return m_index; } }

	private string m_type;
	public string type { get { return m_type; } }

	private float m_percent;
	public float percent { get { return m_percent; } }

	private float m_increasedPercent;
	public float increasedPercent { get { return m_increasedPercent; } }

	private float m_maxPercent;
	public float maxPercent { get { return m_maxPercent; } }

	/// <summary>
	/// The null initialiser is always replaced by the constructor argument.
	/// </summary>
	private string m_gameEndTextImgPath = null;
	public string gameEndTextImgPath { get { return m_gameEndTextImgPath; } }

	public RetirementData(int index, string type, float percent, float increasedPercent, float maxPercent, string gameEndTextImgPath)
	{
		m_index = index;
		m_type = type;
		m_percent = percent;
		m_increasedPercent = increasedPercent;
		m_maxPercent = maxPercent;
		m_gameEndTextImgPath = gameEndTextImgPath;
	}
}
