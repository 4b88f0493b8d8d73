/*
 * Pairs an opening story index with a float time value for click text, both fixed at construction.
 */
using UnityEngine;

public class OpeningStory
{
	private int m_index;
	public int index { get { return m_index; } }
	private float m_clickTextViewTime;
	public float clickTextViewTime { get { return m_clickTextViewTime; } }

	public OpeningStory(int index, float clickTextViewTime)
	{
		m_index = index;
		m_clickTextViewTime = clickTextViewTime;
	}
}
