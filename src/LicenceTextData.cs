/*
 * Holds one line of licence text, the group it belongs to and whether it is a title line, all
 * fixed at construction.
 */
using UnityEngine;

public class LicenceTextData
{
	private int m_group;
	public int group { get { return m_group; } }
	private bool m_isTitle;
	public bool isTitle { get { return m_isTitle; } }
	private string m_text;
	public string text { get { return m_text; } }

	public LicenceTextData(int group, bool isTitle, string text)
	{
		m_group = group;
		m_isTitle = isTitle;
		m_text = text;
	}
}
