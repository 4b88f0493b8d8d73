/*
 * Holds one adventure's settings: its index, the money it requires, a retirement index, and two
 * reward tables built from text, one for success and one for failure. The constructor fills every
 * field, and the properties only read them back.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Globalization;

public class AdventureData
{
    int m_index;
    int m_requireMoney;
    int m_retirementIndex;
    Dictionary<int, float> m_successRewardList = new Dictionary<int, float>();
    Dictionary<int, float> m_failRewardList = new Dictionary<int, float>();

    public AdventureData(int index, string successReward, string failReward, int requireMoney, int retirementIndex)
    {
        m_index = index;
        m_requireMoney = requireMoney;
        m_retirementIndex = retirementIndex;

        // Each reward string is a comma-separated list of key=value pairs. For example,
        // "1=2.5,3=10" yields {1: 2.5f, 3: 10f}. Values are parsed with the invariant culture, so
        // the decimal separator is always a period.
        string[] rewardDatas = successReward.Split(',');
        foreach (string rewardData in rewardDatas)
        {
            string[] keyValue = rewardData.Split('=');
            // A piece with no '=' is skipped, including the single empty piece from an empty
            // string. Text after a second '=' is ignored.
            if(keyValue.Length <= 1)
            {
                continue;
            }
            string strKey = keyValue[0];
            string strValue = keyValue[1];

            int key = int.Parse(strKey);
            float value = float.Parse(strValue, CultureInfo.InvariantCulture);
            // A repeated key makes Add throw, and malformed numbers make the Parse calls throw, so
            // bad data stops construction.
            m_successRewardList.Add(key, value);
        }

        // The failure rewards use the same format and fill the second table.
        rewardDatas = failReward.Split(',');
        foreach (string rewardData in rewardDatas)
        {
            string[] keyValue = rewardData.Split('=');
            if(keyValue.Length <= 1)
            {
                continue;
            }
            string strKey = keyValue[0];
            string strValue = keyValue[1];

            int key = int.Parse(strKey);
            float value = float.Parse(strValue, CultureInfo.InvariantCulture);
            m_failRewardList.Add(key, value);
        }
    }

    public int index { get { return m_index; } }
    /// <summary>
    /// The dictionaries are returned directly, not copied, so callers can change them.
    /// </summary>
    public Dictionary<int, float> successRewardList { get { return m_successRewardList; } }
    public Dictionary<int, float> failRewardList { get { return m_failRewardList; } }
    public int requireMoney { get { return m_requireMoney; } }
    public int retirementIndex { get { return m_retirementIndex; } }
}
