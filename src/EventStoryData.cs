/*
 * Holds one event story row: a rank type, questioner and respondent grades given as
 * comma-separated integers, reward multipliers keyed by integer for a positive or a negative
 * answer, and a retirement index. The constructor parses every text field once.
 * SetRandomQuestioner can later replace the chosen questioner grade by starting at a random
 * position in the questioner list and scanning forward for a grade that fits the player's rank
 * relation.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Globalization;

public class EventStoryData
{
	// index
	private int m_index;
	public int index { get { return m_index; } }

	// 랭크 타입
	private int m_rankType;
	public int rankType { get { return m_rankType; } }

	// 질문 대상
	private string m_questioner;
	public string questioner { get { return m_questioner; } }
	/// <summary>
	/// Maps each position in the questioner text to its grade, so keys run 0 to n-1 in text order;
	/// "3,5,7" gives {0: 3, 1: 5, 2: 7}.
	/// </summary>
	private Dictionary<int, int> m_questionerList;
	public Dictionary<int, int> questionerList { get { return m_questionerList; } }

	// 답변  대상
	private string m_respondent;
	public string respondent { get { return m_respondent; } }
	private Dictionary<int, int> m_respondentList;
	public Dictionary<int, int> respondentList { get { return m_respondentList; } }

	// 질문자 중에 선택한 한명
	private int m_randomQuestioner;
	public int randomQuestioner { get { return m_randomQuestioner; } }

	// 긍정 답변시 보상 
	private Dictionary<int, float> m_okRewardList = new Dictionary<int, float>();
	public Dictionary<int, float> okRewardList
	{
		get { return m_okRewardList; }
	}

	// 부정 답변시 보상 
	private Dictionary<int, float> m_cancelRewardList = new Dictionary<int, float>();
	public Dictionary<int, float> cancelRewardList
	{
		get { return m_cancelRewardList; }
	}

	// 은퇴 인덱스
	private int m_retirementIndex;
	public int retirementIndex { get { return m_retirementIndex; } }

	public EventStoryData(int index, int rankType, string questioner, string respondent, string okReward, string cancelReward, int retirementIndex)
	{
		m_index = index;
		m_rankType = rankType;
		m_questioner = questioner;
		m_respondent = respondent;
		m_retirementIndex = retirementIndex;

		// Parts with no '=' are skipped, so an empty string gives an empty list. A repeated key
		// makes Add throw, and text that is not a number makes Parse throw. Multipliers are read
		// with a decimal point under every locale.
		string[] okRewardParts = okReward.Split(',');
		// For example "1=1.5,2=0.5" gives {1: 1.5, 2: 0.5}, and a part such as "1=2=3" uses only
		// its first two pieces.
		foreach (string str in okRewardParts)
		{
			string[] s = str.Split('=');
			if (s.Length <= 1)
				continue;

			string key = s[0];
			string value = s[1];

			int reward_key = int.Parse(key);
			float reward_multi = float.Parse(value, CultureInfo.InvariantCulture);
			m_okRewardList.Add(reward_key, reward_multi);
		}

		string[] cancelRewardParts = cancelReward.Split(',');
		foreach (string str in cancelRewardParts)
		{
			string[] s = str.Split('=');
			if (s.Length <= 1)
				continue;

			string key = s[0];
			string value = s[1];

			int reward_key = int.Parse(key);
			float reward_multi = float.Parse(value, CultureInfo.InvariantCulture);
			m_cancelRewardList.Add(reward_key, reward_multi);
		}

		string[] questionerParts = questioner.Split(',');
		m_questionerList = new Dictionary<int, int>();
		for (int i = 0; i < questionerParts.Length; i++)
		{
			m_questionerList.Add(i, int.Parse(questionerParts[i]));
		}

		if (m_questionerList.Count > 0)
			m_randomQuestioner = m_questionerList[0];
		else
			m_randomQuestioner = 0;

		string[] respondentParts = respondent.Split(',');
		m_respondentList = new Dictionary<int, int>();
		for (int i = 0; i < respondentParts.Length; i++)
		{
			m_respondentList.Add(i, int.Parse(respondentParts[i]));
		}

	}

	/// <summary>
	/// HighRank and LowRank start at a random position and move only to later positions until a
	/// grade is above, or below, myGrade. The search never wraps, so if nothing fits the result
	/// stays 0. With grades 3,5,7 and myGrade 5, HighRank gives 7 from any start, while LowRank
	/// gives 3 from start 0 and 0 otherwise. Equal always gives myGrade, and any other type leaves
	/// 0.
	/// </summary>
	public void SetRandomQuestioner(eRankType type, int myGrade)
	{
		m_randomQuestioner = 0;

		if (m_questionerList.Count == 0)
		{
			Debug.LogWarning("Defines:: SetRandomQuestioner - m_questionerList count is 0");
			return;
		}

		int startIndex = Random.Range(0, m_questionerList.Count);
		int idx = 0;
		
		foreach(int key in m_questionerList.Keys)
		{
			if (idx != startIndex)
			{
				++idx;
				continue;
			}

			int grade = m_questionerList[key];
			if (type == eRankType.HighRank)
			{
				// idx is not advanced on a skipped grade, so it stays equal to startIndex and the
				// next key is tested as well.
				if (grade <= myGrade)
					continue;

				m_randomQuestioner = grade;
				break;
			}
			else if (type == eRankType.Equal)
			{
				m_randomQuestioner = myGrade;
			}
			else if (type == eRankType.LowRank)
			{
				if (grade >= myGrade)
					continue;

				m_randomQuestioner = grade;
				break;
			}

			++idx;
		}
	}
}
