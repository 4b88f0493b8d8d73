/*
 * Holds one push message entry: an index and a time of day split into hour and minute, stored with
 * no range check.
 */
using UnityEngine;

public class PushMessageData
{
	// index
	private int m_index;
	public int index { get { return m_index; } }

	// 시간
	private int m_hour;
	public int hour { get { return m_hour; } }

	// 분
	private int m_minute;
	public int minute { get { return m_minute; } }

	public PushMessageData(int index, int hour, int minute)
	{
		m_index = index;
		m_hour = hour;
		m_minute = minute;
	}
}
