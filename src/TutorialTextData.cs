/*
 * Pairs a tutorial index with a count, both set once in the constructor.
 */
using UnityEngine;

public class TutorialTextData
{
	private int m_index;
	public int index
	{
		get { return m_index; }
	}

	private int m_count;
	public int count
	{
		get { return m_count; }
	}

	public TutorialTextData(int index, int count)
	{
		m_index = index;
		m_count = count;
	}
}
