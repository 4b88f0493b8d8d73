/*
 * Holds one sub-grade's settings and a reward table parsed from text. PlayerInfo reads the table's
 * keys as eSubGradeRewardType values to adjust promotion odds and severance pay.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Globalization;



public class SubGradeData
{
    int m_index;
    string m_imgPath;
    int m_checkNum;
    int m_percent;
    Dictionary<int, float> m_rewardList = new Dictionary<int, float>();

    public SubGradeData(int index, string imgPath, int checkNum, int percent, string reward)
    {
        m_index = index;
        m_imgPath = imgPath;
        m_checkNum = checkNum;
        m_percent = percent;

        // Uses the same key=value list format as the adventure rewards. A piece with no '=' is
        // skipped, and a repeated key or a malformed number throws during construction.
        string[] rewardDatas = reward.Split(',');
        foreach(string rewardData in rewardDatas)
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
            m_rewardList.Add(key, value);
        }
    }

    public int index { get { return m_index; } }
    public string imgPath { get { return m_imgPath; } }
    public int checkNum { get { return m_checkNum; } }
    public int percent { get { return m_percent; } }
    /// <summary>
    /// Returned directly, not copied, so changes by callers show up everywhere it is read.
    /// </summary>
    public Dictionary<int, float> rewardList { get { return m_rewardList; } }
}
