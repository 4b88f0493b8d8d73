/*
 * Holds one grade's settings, stored once by the constructor and read back through properties.
 * helpMaxTime and lowRankWorkAbility differ from the others: each read combines the stored value
 * with the current player's upgrade state, taken from the GameManager singleton. Their results
 * therefore change as the player upgrades, without this object changing. The remaining properties
 * return their fields unchanged.
 */
using UnityEngine;

public class GradeData
{
    int m_index;
    int m_availableWork;
    int m_experience;
    int m_workHP;
    int m_rewardMoney;
    int m_rewardExp;
    int m_promotionPercent;
    int m_severancePay;
    string m_imgPath;
    int m_helpMinTime;
    int m_helpMaxTime;
    int m_lowRankWorkHP;
    int m_lowRankWorkAbility;
    int m_lowRankMinusHPAtAddWork;
    int m_lowRankTouchHPConsume;
    int m_lowRankTouchWorkAbility;
    int m_partTimeJobRewardExp;

    /// <summary>
    /// Arguments are stored without checks. Most are ints, so passing two in the wrong order still
    /// compiles.
    /// </summary>
    public GradeData(int index, int availableWork, int experience, int workHP, int rewardMoney, int rewardExp, int promotionPercent, int severancePay, string imgPath, int helpMinTime, int helpMaxTime, int lowRankWorkHP, int lowRankWorkAbility, int lowRankMinusHPAtAddWork, int lowRankTouchHPConsume, int lowRankTouchWorkAbility, int partTimeJobRewardExp)
    {
        m_index = index;
        m_availableWork = availableWork;
        m_experience = experience;
        m_workHP = workHP;
        m_rewardMoney = rewardMoney;
        m_rewardExp = rewardExp;
        m_promotionPercent = promotionPercent;
        m_severancePay = severancePay;
        m_imgPath = imgPath;
        m_helpMinTime = helpMinTime;
        m_helpMaxTime = helpMaxTime;
        m_lowRankWorkHP = lowRankWorkHP;
        m_lowRankWorkAbility = lowRankWorkAbility;
        m_lowRankMinusHPAtAddWork = lowRankMinusHPAtAddWork;
        m_lowRankTouchHPConsume = lowRankTouchHPConsume;
        m_lowRankTouchWorkAbility = lowRankTouchWorkAbility;
        m_partTimeJobRewardExp = partTimeJobRewardExp;
    }

    public int index { get { return m_index; } }
    public int availableWork { get { return m_availableWork; } }
    public int experience { get { return m_experience; } }
    public int workHP { get { return m_workHP; } }
    public int rewardMoney { get { return m_rewardMoney; } }
    public int rewardExp { get { return m_rewardExp; } }
    public int promotionPercent { get { return m_promotionPercent; } }
    public int severancePay { get { return m_severancePay; } }
    public string imgPath { get { return m_imgPath; } }
    public int helpMinTime { get { return m_helpMinTime; } }
    /// <summary>
    /// Returns the stored maximum minus the player's accumulated reduction, which PlayerInfo
    /// rebuilds from work upgrades. For example, 30 - 5 = 25. No floor is applied, so the result
    /// can drop below helpMinTime or zero.
    /// </summary>
    public int helpMaxTime { get { return m_helpMaxTime - Singleton<GameManager>.instance.myPlayerInfo.minusHelpMaxTime; } }
    public int lowRankWorkHP { get { return m_lowRankWorkHP; } }
    /// <summary>
    /// Adds the player's low-rank work ability bonus, which PlayerInfo sums from talking upgrades.
    /// For example, 4 + 2 = 6. GameManager.myPlayerInfo must exist whenever this is read.
    /// </summary>
    public int lowRankWorkAbility { get { return m_lowRankWorkAbility + Singleton<GameManager>.instance.myPlayerInfo.upgradeLowRankWorkAbility; } }
    /// <summary>
    /// 근무 압박면접 예하직원 HP Bonus
    /// </summary>
    public int lowRankMinusHPAtAddWork { get { return m_lowRankMinusHPAtAddWork; } }
    /// <summary>
    /// 3번째 면접 터치 시 HP 비용
    /// </summary>
    public int lowRankTouchHPConsume { get { return m_lowRankTouchHPConsume; } }
    /// <summary>
    /// 3번째 면접 터치 시 근무 능력
    /// </summary>
    public int lowRankTouchWorkAbility { get { return m_lowRankTouchWorkAbility; } }
    /// <summary>
    /// 알바 근무 시 rewardExp 
    /// </summary>
    public int partTimeJobRewardExp { get { return m_partTimeJobRewardExp; } }
}
