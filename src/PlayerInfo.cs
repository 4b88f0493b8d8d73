/*
 * Holds the player's mutable state: level, grade, money, HP, work counters, adventure chances,
 * promotion odds, upgrade levels and lifetime statistics. The constructor restores saved values,
 * then rebuilds derived stats (work ability, max HP, charge quantity, money and exp bonuses) by
 * summing upgrade tables from level 1 up to each stored upgrade level, read via the GameManager
 * singleton. AddGrade and ResetAtGameOver clear per-grade counters and rerun the same Reset*
 * helpers in a fixed order. The order matters because the leadership step adds onto the max HP
 * that the HP step has just set, and the class bonus is added after the talking step rebuilds the
 * promotion percent. The other members are small adders and setters, some clamped at zero or at
 * max HP.
 */
using UnityEngine;

/// <summary>
/// 사용자 정보 클래스
/// </summary>
public class PlayerInfo 
{
    int m_level;
    int m_grade;
    int m_highScoreGrade;
    int m_money;
    int m_highMoney;
    int m_experience;
    int m_hp;
    int m_maxHP;
    /// <summary>
    /// Not changed by any method here except ResetAtGameOver, which restores it from
    /// InitPlayerData.
    /// </summary>
    float m_hpChargingTime;
    int m_hpChargeQuantity;
    int m_currWorkCount;
    int m_workSpeed;
    int m_workAbility;
    int m_availableWorkCount;
    /// <summary>
    /// Kept as a float so fractional amounts from AddProcessingWorkCount can build up. The
    /// processingWorkCount property turns it into an int.
    /// </summary>
    float m_processingWorkCount;
    int m_TotalWorkCount;

    int m_numOfPossibleAdventure;

    /// <summary>
    /// Rebuilt by ResetPromotionPercent and ResetUpgradeTalkingDataValues, and also changed
    /// directly by the Add, Minus and Set promotion methods. Nothing clamps it to a range.
    /// </summary>
    float m_promotionPercent;
    /// <summary>
    /// The fixed step used by the parameterless AddPromotionPercent and MinusPromotionPercent.
    /// </summary>
    float m_increasedPromotionPercent;

    int m_upgradeAdventureCount;
    int m_upgradeWorkCount;
    int m_upgradeTalingCount;
    int m_upgradeHPCount;
    int m_upgradeLeaderShipCount;
    int m_upgradeAddMoney;
    int m_upgradeAddExp;
    int m_upgradeLowRankAddMoney;
    int m_upgradeLowRankAddExp;
    int m_upgradeLowRankWorkAbility;
    int m_touchWorkAbility;
    int m_touchHPConsume;
    int m_promotionFailCount;
    int m_positiveAnswerCount;
    int m_totalPositiveAnswerCount;
    int m_negativeAnswerCount;
    int m_totalNegativeAnswerCount;
    int m_minusHelpMaxTime;
    int m_interviewFailCount;

    
    int m_retirementCount;
    int m_adventureCount;
    int m_partTimeJobCount;
    int m_totalAdventureSuccessCount;
    int m_totalAdventureFailCount;

    eSubGrade m_subGrade;

    /// <summary>
    /// The parameter order differs from the field order, and maxHP, hpChargeQuantity, workAbility
    /// and touchWorkAbility are not parameters, because they are derived below. subGrade arrives as
    /// an int and is cast to eSubGrade without a range check.
    /// </summary>
    public PlayerInfo(int level, int grade, int money, int highMoney, int experience, int hp, float hpChargingTime, int currWorkCount, int workSpeed, int availableWorkCount, int totalWorkCount, int processingWorkCount,
        int numOfPossibleAdventure, 
        float promotionPercent, float increasedPromotionPercent,
        int upgradeAdventureCount, int upgradeWorkCount, int upgradeTalingCount, int upgradeHPCount, int upgradeLeaderShipCount, int highScoreGrade, int touchHPConsume,
        int promotionFailCount, int positiveAnswerCount, int totalPositiveAnswerCount, int negativeAnswerCount, int totalNegativeAnswerCount, int minusHelpMaxTime, int interviewFailCount, int retirementCount, int adventureCount, int partTimeJobCount, int totalAdventureSuccessCount, int totalAdventureFailCount,
        int subGrade)
    {
        m_level = level;
        m_grade = grade;
        m_money = money;
        m_highMoney = highMoney;
        m_experience = experience;
        m_hp = hp;
        m_hpChargingTime = hpChargingTime;
        m_currWorkCount = currWorkCount;
        m_workSpeed = workSpeed;
        m_availableWorkCount = availableWorkCount;
        m_processingWorkCount = processingWorkCount;
        m_TotalWorkCount = totalWorkCount;
        m_numOfPossibleAdventure = numOfPossibleAdventure;
        m_promotionPercent = promotionPercent;
        m_increasedPromotionPercent = increasedPromotionPercent;
        m_upgradeAdventureCount = upgradeAdventureCount;
        m_upgradeWorkCount = upgradeWorkCount;
        m_upgradeTalingCount = upgradeTalingCount;
        m_upgradeHPCount = upgradeHPCount;
        m_upgradeLeaderShipCount = upgradeLeaderShipCount;
        m_highScoreGrade = highScoreGrade;
        m_touchHPConsume = touchHPConsume;
        m_promotionFailCount = promotionFailCount;
        m_positiveAnswerCount = positiveAnswerCount;
        m_totalPositiveAnswerCount = totalPositiveAnswerCount;
        m_negativeAnswerCount = negativeAnswerCount;
        m_totalNegativeAnswerCount = totalNegativeAnswerCount;
        m_minusHelpMaxTime = minusHelpMaxTime;
        m_interviewFailCount = interviewFailCount;
        m_retirementCount = retirementCount;
        m_adventureCount = adventureCount;
        m_partTimeJobCount = partTimeJobCount;
        m_totalAdventureSuccessCount = totalAdventureSuccessCount;
        m_totalAdventureFailCount = totalAdventureFailCount;
        m_subGrade = (eSubGrade)subGrade;

        // Rebuilds the money, exp and low-rank ability bonuses from zero by summing talking
        // upgrade levels 1 through m_upgradeTalingCount. For example, a count of 2 adds the data
        // for levels 1 and 2. Unlike ResetUpgradeTalkingDataValues, this loop leaves the saved
        // m_promotionPercent as it is.
        m_upgradeAddMoney = 0;
        m_upgradeAddExp = 0;
        m_upgradeLowRankWorkAbility = 0;

        for (int i = 0; i < m_upgradeTalingCount; i++)
        {
            // GameManager's upgrade tables must be loaded before a PlayerInfo is built.
            UpgradeTalkingData data = Singleton<GameManager>.instance.GetUpgradeTalkingData(i + 1);
            m_upgradeAddMoney += data.upgradeAddMoney;
            m_upgradeAddExp += data.upgradeAddExp;
            m_upgradeLowRankWorkAbility += data.upgradeLowRankWorkAbility;
        }

        // 초기 알바 능력, 리더쉽 업그레이드 수치 추가
        ResetUpgradeWorkDataValues();
        // Runs before the leadership step because it overwrites m_maxHP with the base value, and
        // the leadership step then adds its HP bonuses on top. m_hp keeps its saved value and is
        // not clamped to the rebuilt maximum.
        ResetUpgradeHPDataValues();
        ResetUpgradeLeaderShipDataValues();
    }

    public int    level { get { return m_level; } }
    public int    grade { get { return m_grade; } }
    public int    highScoreGrade { get { return m_highScoreGrade; } }
    public int    money { get { return m_money; } }
    public int    highMoney { get { return m_highMoney; } }
    public int    experience { get { return m_experience; } }
    public int    hp { get { return m_hp;} }
    public int    maxHP {get {return m_maxHP;}}
    public float  hpChargingTime { get { return m_hpChargingTime;} }
    public int    hpChargeQuantity { get{return m_hpChargeQuantity;}}
    public int    currWorkCount { get { return m_currWorkCount;}}
    public int    workSpeed { get { return m_workSpeed;}}
    public int    workAbility { get { return m_workAbility;}}
    public int    availableWorkCount { get { return m_availableWorkCount;}}
    /// <summary>
    /// 처리해야할 알바 숫자
    /// </summary>
    public int    processingWorkCount 
    { 
        get 
        {
            // Returns the truncated count, except when the fraction exceeds 0.1 and the whole part
            // is a multiple of 5, which rounds up by one. For example, 10.5 gives 11, 0.5 gives 1,
            // 7.5 gives 7 and 10.05 gives 10.
            if (m_processingWorkCount - 0.1f > (int)m_processingWorkCount)
            {
                int remainder = ((int)m_processingWorkCount) % 5;
                if (remainder == 0)
                {
                    return ((int)m_processingWorkCount) + 1;
                }
                else
                {
                    return (int)m_processingWorkCount;
                }
            }
            else
            {
                return (int)m_processingWorkCount;
            }
        }
    }
    /// <summary>
    /// 처리한 알바 숫자
    /// </summary>
    public int  totalWorkCount { get { return m_TotalWorkCount; } }

    public int    numOfPossibleAdventure { get { return m_numOfPossibleAdventure;}}
    public float  promotionPercent { get { return m_promotionPercent; }}
    public float  increasedPromotionPercent { get { return m_increasedPromotionPercent; } }
    public int    upgradeAdventureCount { get { return m_upgradeAdventureCount;}}
    public int    upgradeWorkCount {get {return m_upgradeWorkCount;}}
    public int    upgradeTalingCount { get { return m_upgradeTalingCount; }}
    public int    upgradeHPCount { get { return m_upgradeHPCount; } }
    public int    upgradeLeaderShipCount { get { return m_upgradeLeaderShipCount; } }
    public int    upgradeAddMoney { get { return m_upgradeAddMoney;}}
    public int    upgradeAddExp { get { return m_upgradeAddExp;}}
    public int    upgradeLowRankAddMoney { get { return m_upgradeLowRankAddMoney; } }
    public int    upgradeLowRankAddExp { get { return m_upgradeLowRankAddExp; } }
    public int    upgradeLowRankWorkAbility { get { return m_upgradeLowRankWorkAbility;}}
    public int    touchWorkAbility { get { return m_touchWorkAbility;}}
    public int    touchHPConsume { get { return m_touchHPConsume; } }
    public int    promotionFailCount { get { return m_promotionFailCount;}}
    public int    positiveAnswerCount { get { return m_positiveAnswerCount; } }
    public int    totalPositiveAnswerCount { get { return m_totalPositiveAnswerCount; } }
    public int    negativeAnswerCount { get { return m_negativeAnswerCount; } }
    public int    totalNegativeAnswerCount { get { return m_totalNegativeAnswerCount; } }
    public int    minusHelpMaxTime { get { return m_minusHelpMaxTime; } }
    public int    interviewFailCount { get { return m_interviewFailCount; } }
    
    public int    retirementCount { get { return m_retirementCount; } }
    public int    adventureCount { get { return m_adventureCount; } }
    public int    partTimeJobCount { get { return m_partTimeJobCount; } }
    public int    totalAdventureSuccessCount { get { return m_totalAdventureSuccessCount; } }
    public int    totalAdventureFailCount { get { return m_totalAdventureFailCount; } }
    public eSubGrade subGrade { get { return m_subGrade; } }

    /// <summary>
    /// 사용자 레벨을 더합니다.
    /// </summary>
    /// <param name="value"></param>
    public void AddLevel(int value)
    {
        m_level += value;
    }

    /// <summary>
    /// 사용자 호칭(직급)을 더합니다.
    /// </summary>
    /// <param name="value"></param>
    public void AddGrade(int value)
    {
        // The grade is raised first. Then experience and processing work restart at zero, and the
        // available-work quota is taken from GetMyGradeData.
        m_grade += value;
        GradeData gradeData = Singleton<GameManager>.instance.GetMyGradeData();
        m_experience = 0;
        m_availableWorkCount = gradeData.availableWork;
        m_processingWorkCount = 0;
        // highScoreGrade only ever rises, so it keeps the best grade reached across game overs.
        if (m_grade > m_highScoreGrade)
        {
            m_highScoreGrade = m_grade;
        }

        // 초기 업그레이드 수치 초기화
        ResetUpgradeTalkingDataValues();
        ResetUpgradeWorkDataValues();
        ResetUpgradeHPDataValues();
        ResetUpgradeLeaderShipDataValues();

        ResetPromotionFailCount();
        ResetNegativeAnswerCount();

        // 클래스 별 승진 확률 추가
        AddPromotionPercentAtClassType();

        // Clears the flag that makes GetCalculateMoney return zero, so work pays again after a
        // promotion.
        Singleton<GameManager>.instance.SetIsNoMoneyToPromotion(false);
    }

    /// <summary>
    /// 현재 내 호칭을 리턴합니다.
    /// </summary>
    /// <returns></returns>
    public string GetMyGradeName()
    {
        string gradeName = string.Empty;
        // Keys are "GradeName" plus a zero-padded two-digit number, so grade 3 gives
        // "GradeName03". With a sub-grade, its index is looked up the same way and placed before
        // the grade name, separated by a space.
        if (m_subGrade == eSubGrade.None)
        {
            gradeName = Singleton<LocalizeManager>.instance.Get(string.Format("GradeName{0:00}", grade));
        }
        else
        {
            SubGradeData subGradeData = Singleton<GameManager>.instance.GetSubGradeData(m_subGrade);
            gradeName = Singleton<LocalizeManager>.instance.Get(string.Format("GradeName{0:00}", subGradeData.index));
            gradeName += " " + Singleton<LocalizeManager>.instance.Get(string.Format("GradeName{0:00}", grade));
        }
        return gradeName;
    }

    /// <summary>
    /// 내 퇴직금을 리턴합니다.
    /// </summary>
    /// <returns></returns>
    public int GetMySeverancePay()
    {
        // Starts from the grade's severance pay. It adds one more base amount if the double option
        // was bought, and another if the current sub-grade's rewards contain a SeverancePayDouble
        // key. For example, a base of 100 with both gives 300.
        GradeData gradeData = Singleton<GameManager>.instance.GetMyGradeData();
        int value = gradeData.severancePay;
        int result = value;

        if (Singleton<GameManager>.instance.buyDoubleSeverancePay)
        {
            result += value;
        }

        SubGradeData subGradeData = Singleton<GameManager>.instance.GetCurrSubGradeData();
        if(subGradeData != null)
        {
            System.Collections.Generic.Dictionary<int, float> rewardList = subGradeData.rewardList;
            foreach (int key in rewardList.Keys)
            {
                // Only the key's presence counts, and the reward value is not read. Dictionary
                // keys are unique, so the sub-grade adds at most one base amount.
                if ((eSubGradeRewardType)key == eSubGradeRewardType.SeverancePayDouble)
                {
                    result += value;
                }
            }
        }

        return result;
    }


    /// <summary>
    /// 내 승진 확률을 다시 계산합니다.
    /// </summary>
    public void ResetPromotionPercent()
    {
        // Recomputes from scratch: the grade base, plus each talking upgrade level's bonus, plus
        // the retirement bonus, plus sub-grade increases and decreases, plus the class bonus.
        GradeData gradeData = Singleton<GameManager>.instance.GetMyGradeData();
        m_promotionPercent = gradeData.promotionPercent;

        for (int i = 0; i < m_upgradeTalingCount; i++)
        {
            UpgradeTalkingData data = Singleton<GameManager>.instance.GetUpgradeTalkingData(i + 1);
            m_promotionPercent += data.upgradePromotionPercent;
        }

        // 현직자 증가 승진 확률 추가
        int retirementListCount = Singleton<GameManager>.instance.GetMyRetirementListCount();
        // The divisor is the retirement table size minus one.
        int retirementDataCount = Singleton<GameManager>.instance.retirementDataList.Count - 1;
        float ratio = retirementListCount / (float)retirementDataCount;
        // The ratio is scaled to whole points and truncated. For example, 3 of 7 gives 0.43 × 10,
        // so 4 points are added.
        int percentOfRatio = (int)(ratio * 10);
        m_promotionPercent += percentOfRatio;

        // 부직급 퇴직정산 보험 효과 적용
        if (Singleton<GameManager>.instance.myPlayerInfo.subGrade != eSubGrade.None)
        {
            // The check above reads the sub-grade through GameManager.myPlayerInfo, not this
            // object's field. PromotionPercentUp adds its table value, PromotionPercentDown
            // subtracts it, and other keys are ignored.
            SubGradeData subGradeData = Singleton<GameManager>.instance.GetCurrSubGradeData();
            System.Collections.Generic.Dictionary<int, float> rewardList = subGradeData.rewardList;
            foreach (int key in rewardList.Keys)
            {
                float value = rewardList[key];
                switch ((eSubGradeRewardType)key)
                {
                    case eSubGradeRewardType.PromotionPercentUp:
                        m_promotionPercent += value;
                        break;
                    case eSubGradeRewardType.PromotionPercentDown:
                        m_promotionPercent -= value;
                        break;
                }
            }
        }

        // 클래스 별 승진 확률 추가
        AddPromotionPercentAtClassType();
    }

    /// <summary>
    /// 화술 업그레이드항목 내 데이터를 셋팅
    /// </summary>
    private void ResetUpgradeTalkingDataValues()
    {
        // Repeats the first steps of ResetPromotionPercent and also rebuilds the money, exp and
        // low-rank ability bonuses. It leaves out sub-grade effects and the class bonus, which
        // AddGrade and ResetAtGameOver add afterwards.
        GradeData gradeData = Singleton<GameManager>.instance.GetMyGradeData();
        m_promotionPercent = gradeData.promotionPercent;
        m_upgradeAddMoney = 0;
        m_upgradeAddExp = 0;
        m_upgradeLowRankWorkAbility = 0;
        for (int i = 0; i < m_upgradeTalingCount; i++)
        {
            UpgradeTalkingData data = Singleton<GameManager>.instance.GetUpgradeTalkingData(i + 1);
            m_promotionPercent += data.upgradePromotionPercent;
            m_upgradeAddMoney += data.upgradeAddMoney;
            m_upgradeAddExp += data.upgradeAddExp;
            m_upgradeLowRankWorkAbility += data.upgradeLowRankWorkAbility;
        }

        // 현직자 증가 승진 확률 추가
        int retirementListCount = Singleton<GameManager>.instance.GetMyRetirementListCount();
        // Uses the same retirement formula as ResetPromotionPercent: the list count over the table
        // size minus one, times 10, truncated.
        int retirementDataCount = Singleton<GameManager>.instance.retirementDataList.Count - 1;
        float ratio = retirementListCount / (float)retirementDataCount;
        int percentOfRatio = (int)(ratio * 10);
        m_promotionPercent += percentOfRatio;
    }

    /// <summary>
    /// 알바 능력 업그레이드항목 내 데이터를 셋팅
    /// </summary>
    private void ResetUpgradeWorkDataValues()
    {
        // Starts from the InitPlayerData base values and adds each work upgrade level from 1
        // through m_upgradeWorkCount. It also rebuilds m_minusHelpMaxTime, the amount
        // GradeData.helpMaxTime subtracts.
        InitPlayerData initPlayerData = Singleton<GameManager>.instance.initPlayerData;
        m_workAbility = initPlayerData.workAbility;
        m_touchWorkAbility = initPlayerData.touchWorkAbility;
        m_minusHelpMaxTime = 0;
        for (int i = 0; i < m_upgradeWorkCount; i++)
        {
            UpgradeWorkData data = Singleton<GameManager>.instance.GetUpgradeWorkData(i + 1);
            m_workAbility += data.upgradeWorkAbility;
            m_touchWorkAbility += data.upgradeTouchWorkAbility;
            m_minusHelpMaxTime += data.reducedHelpMaxTime;
        }
    }
    /// <summary>
    /// 체력 충전기 업그레이드항목 내 데이터를 셋팅
    /// </summary>
    private void ResetUpgradeHPDataValues()
    {
        // Overwrites max HP and charge quantity with the base values, then adds each HP upgrade
        // level. Current HP is not changed here.
        InitPlayerData initPlayerData = Singleton<GameManager>.instance.initPlayerData;
        m_maxHP = initPlayerData.hp;
        m_hpChargeQuantity = initPlayerData.hpChargeQuantity;
        for (int i = 0; i < m_upgradeHPCount; i++)
        {
            UpgradeHPData data = Singleton<GameManager>.instance.GetUpgradeHPData(i + 1);
            m_maxHP += data.upgradeHP;
            m_hpChargeQuantity += data.upgradeHPChargeQuantity;
        }
    }
    /// <summary>
    /// 리더십 업그레이드항목 내 데이터를 셋팅
    /// </summary>
    private void ResetUpgradeLeaderShipDataValues()
    {
        // Only the low-rank money and exp bonuses are zeroed. m_maxHP is not, so each leadership
        // level's HP adds to whatever the HP step left. Running this twice without the HP step in
        // between would count the HP bonus twice.
        m_upgradeLowRankAddMoney = 0;
        m_upgradeLowRankAddExp = 0;

        for (int i = 0; i < m_upgradeLeaderShipCount; i++)
        {
            UpgradeLeaderShipData data = Singleton<GameManager>.instance.GetUpgradeLeaderShipData(i + 1);
            m_maxHP += data.upgradeLeaderShipHP;
            m_upgradeLowRankAddMoney += data.upgradeLeaderShipMoney;
            m_upgradeLowRankAddExp += data.upgradeLeaderShipExp;
        }
    }

    /// <summary>
    /// 승진 확률 클래스 별 추가 합니다.
    /// </summary>
    private void AddPromotionPercentAtClassType()
    {
        // Adds addPercent once for each class value from 1 that comes before the player's class.
        // For example, class 3 gets 2 × addPercent and class 1 gets nothing. A class of 0, or one
        // not below Count, never matches, so it gets (Count - 1) × addPercent. Each call adds
        // again, so it must follow a reset.
        int addPercent = Singleton<GameManager>.instance.etcData.addPromotionPercentAtClassType;
        eCharacterClassType myCharacterType = Singleton<GameManager>.instance.GetCharacterClassType();

        for (int i = 1; i < (int)eCharacterClassType.Count; i++)
        {
            if (myCharacterType == (eCharacterClassType)i)
            {
                break;
            }
            m_promotionPercent += addPercent;
        }
    }
    /// <summary>
    /// 사용자 돈을 더합니다
    /// </summary>
    /// <param name="value"></param>
    public void AddMoney(int value)
    {
        m_money += value;
    }

    /// <summary>
    /// 사용자 최고돈을 셋팅합니다.
    /// </summary>
    /// <param name="value"></param>
    public void SetHighMoney(int value)
    {
        // Replaces the value without comparing it to the current one.
        m_highMoney = value;
    }

    /// <summary>
    /// 사용자 돈을 지불합니다
    /// </summary>
    /// <param name="value"></param>
    public void MinusMoney(int value)
    {
        // Clamped at zero, so paying more than the balance leaves 0 rather than a negative amount.
        m_money -= value;
        if(m_money < 0)
        {
            m_money = 0;
        }
    }

    /// <summary>
    /// 업그레이드 돈 적용된 수치 리턴
    /// </summary>
    /// <param name="workCount"></param>
    /// <param name="rewardMoney"></param>
    /// <returns></returns>
    public int GetCalculateMoney(int workCount, int rewardMoney)
    {
        // Returns zero while the no-money-to-promotion flag is set. Otherwise it returns (reward +
        // bonus) × workCount, and the SalaryThief sub-grade adds 1 per unit. For example, a reward
        // of 10, a bonus of 2 and 3 works give 36, or 39 as SalaryThief.
        if (Singleton<GameManager>.instance.isNoMoneyToPromotion)
        {
            return 0;
        }

        if (Singleton<GameManager>.instance.myPlayerInfo.subGrade == eSubGrade.SalaryThief)
        {
            return (rewardMoney + m_upgradeAddMoney + 1) * workCount;
        }
        else
        {
            return (rewardMoney + m_upgradeAddMoney) * workCount;
        }
    }

    /// <summary>
    /// 업그레이드 경험치 적용된 수치 리턴
    /// </summary>
    /// <param name="workCount"></param>
    /// <param name="rewardExp"></param>
    /// <returns></returns>
    public int GetCalculateExp(int workCount, int rewardExp)
    {
        // Unaffected by the no-money flag or sub-grade. For example, (10 + 3) × 2 = 26.
        return (rewardExp + m_upgradeAddExp) * workCount;
    }

    /// <summary>
    /// 사용자 경험치를 더합니다
    /// </summary>
    /// <param name="value"></param>
    public void AddExp(int value)
    {
        m_experience += value;
    }

    /// <summary>
    /// 승진 해서 경험치를 0으로
    /// </summary>
    public void ResetExp()
    {
        m_experience = 0;
    }

    /// <summary>
    /// 사용자 최대 체력을 더합니다
    /// </summary>
    /// <param name="value"></param>
    public void AddMaxHP(int value)
    {
        // Changes to max HP are replaced the next time ResetUpgradeHPDataValues runs.
        m_maxHP += value;
    }

    /// <summary>
    /// 게임 오버 후 코인 게임오버로 사용
    /// </summary>
    public void ResetHP()
    {
        // Uses the current max HP, so any HP or leadership bonuses already added are included.
        m_hp = m_maxHP;
    }

    /// <summary>
    /// 사용자 체력을 더합니다
    /// </summary>
    /// <param name="value"></param>
    public void AddHP(int value)
    {
        // Clamped at max HP, so a heal of 50 with 90 of 100 HP gives 100.
        m_hp += value;
        if (m_hp > m_maxHP)
        {
            m_hp = m_maxHP;
        } 
    }

    /// <summary>
    /// 사용자 체력을 뺍니다
    /// </summary>
    /// <param name="value"></param>
    public void MinusHP(int value)
    {
        // Clamped at zero.
        m_hp -= value;
        if (m_hp < 0)
        {
            m_hp = 0;
        }
    }

    /// <summary>
    /// 사용자 충전기 양을 더합니다
    /// </summary>
    /// <param name="value"></param>
    public void AddHPChargeQuantity(int value)
    {
        // Like AddMaxHP, this is replaced the next time ResetUpgradeHPDataValues runs.
        m_hpChargeQuantity += value;
    }

    /// <summary>
    /// 사용자 알바를 더합니다
    /// </summary>
    /// <param name="value"></param>
    public void AddWork(int value)
    {
        m_currWorkCount += value;
    }

    /// <summary>
    /// 사용자 알바를 제거 합니다.
    /// </summary>
    public void RemoveWork(int value)
    {
        // The current count is clamped at zero, but the processing and total counts grow by the
        // full value passed, not by the amount actually removed. For example, with 2 current,
        // RemoveWork(5) leaves 0 and adds 5 to both.
        m_currWorkCount -= value;
        if (m_currWorkCount < 0)
        {
            m_currWorkCount = 0;
        }

        AddProcessingWorkCount(value);
        AddTotalWorkCount(value);
    }

    /// <summary>
    /// 사용자 알바 개수를 0 초기화 합니다
    /// </summary>
    public void ResetCurrWorkCount()
    {
        m_currWorkCount = 0;
    }

    /// <summary>
    /// 사용자 알바 개수를 셋팅합니다
    /// </summary>
    public void SetCurrWorkCount(int value)
    {
        m_currWorkCount = value;
    }

    /// <summary>
    /// 사용자 알바 능력을 더합니다
    /// </summary>
    public void AddWorkAbility(int value)
    {
        // Replaced the next time ResetUpgradeWorkDataValues runs.
        m_workAbility += value;
    }

    /// <summary>
    /// 처리해야될 알바 숫자를 추가합니다.
    /// </summary>
    public void AddProcessingWorkCount(float value)
    {
        // Accepts fractions. The processingWorkCount property decides how they round.
        m_processingWorkCount += value;
    }

    /// <summary>
    /// 처리한 알바 숫자를 추가합니다.
    /// </summary>
    /// <param name="value"></param>
    private void AddTotalWorkCount(int value)
    {
        m_TotalWorkCount += value;
    }

    /// <summary>
    /// 사용자 정보를 게임오버 시 리셋합니다.
    /// </summary>
    public void ResetAtGameOver()
    {
        // Level goes up by one. Grade drops by two but not below 1, and President restarts at 1.
        // For example, grade 5 becomes 3 and grade 2 becomes 1.
        m_level = m_level + 1;

        if(m_grade == (int)eGrade.President)
        {
            m_grade = 1;
        }else{
            m_grade = m_grade - 2 < 1 ? 1 : m_grade - 2;
        }

        // Fetched after the grade changes, so the available-work quota matches whatever
        // GetMyGradeData returns for the lowered state.
        GradeData gradeData = Singleton<GameManager>.instance.GetMyGradeData();
        InitPlayerData initPlayerData = Singleton<GameManager>.instance.initPlayerData;
        m_experience = initPlayerData.experience;
        m_hpChargingTime = initPlayerData.hpChargingTime;
        m_availableWorkCount = gradeData.availableWork;
        m_processingWorkCount = 0;

        // 부직급 초기화
        m_subGrade = eSubGrade.None;

        ResetCurrWorkCount();
        // Adds one adventure chance only if the player is below the initial amount.
        AddNumOfPossibleAdventure(1);

        AddRetirementCount(1);

        ResetPromotionFailCount();
        ResetNegativeAnswerCount();

        // The same reset order as AddGrade. HP is filled only after the HP and leadership steps,
        // so the new current HP matches the rebuilt max.
        ResetUpgradeTalkingDataValues();
        ResetUpgradeWorkDataValues();
        ResetUpgradeHPDataValues();
        ResetUpgradeLeaderShipDataValues();

        AddPromotionPercentAtClassType();

        // 게임오버 시 HP는 Max에서 새로 시작
        m_hp = m_maxHP;
    }

    public void AddUpgradeAdventureCount(int value)
    {
        m_upgradeAdventureCount += value;
    }

    /// <summary>
    /// 잠입 기회를 줄입니다.
    /// </summary>
    /// <param name="value"></param>
    public void MinusNumOfPossibleAdventure(int value)
    {
        // Clamped at zero.
        m_numOfPossibleAdventure -= value;
        if (m_numOfPossibleAdventure < 0)
        {
            m_numOfPossibleAdventure = 0;
        }
    }

    /// <summary>
    /// 게임오버 시 잠입 횟수를 추가합니다.
    /// </summary>
    public void AddNumOfPossibleAdventure(int value)
    {
        // The cap is checked before adding, not after. For example, with a cap of 3, a current
        // value of 2 and a value of 2, the result is 4.
        if(m_numOfPossibleAdventure >= Singleton<GameManager>.instance.initPlayerData.numOfPossibleAdventure)
        {
            return;
        }
        else
        {
            m_numOfPossibleAdventure += value;
        }
    }

    /// <summary>
    /// 잠입 횟수 추가 구매 성공 시 잠입횟수 리셋합니다.
    /// </summary>
    public void ResetNumOfPossibleAdventure()
    {
        // Sets the chances straight to the initial amount, whatever the current value is.
        m_numOfPossibleAdventure = Singleton<GameManager>.instance.initPlayerData.numOfPossibleAdventure;
    }

    /// <summary>
    /// The upgrade level adders below change only the stored level. Derived stats are recomputed
    /// only when a Reset* helper runs, on construction, AddGrade or ResetAtGameOver. The direct
    /// stat adders further down change those stats in between, and the next reset replaces their
    /// effect.
    /// </summary>
    public void AddUpgradeWorkCount(int value)
    {
        m_upgradeWorkCount += value;
    }

    public void AddUpgradeTalkingCount(int value)
    {
        m_upgradeTalingCount += value;
    }

    public void AddUpgradeHPCount(int value)
    {
        m_upgradeHPCount += value;
    }

    public void AddLeaderShipCount(int value)
    {
        m_upgradeLeaderShipCount += value;
    }

    public void AddUpgradeAddMoney(int value)
    {
        m_upgradeAddMoney += value;
    }

    public void AddUpgradeAddExp(int value)
    {
        m_upgradeAddExp += value;
    }

    public void AddUpgradeLowRankAddMoney(int value)
    {
        m_upgradeLowRankAddMoney += value;
    }

    public void AddUpgradeLowRankAddExp(int value)
    {
        m_upgradeLowRankAddExp += value;
    }

    public void AddUpgradeLowRankWorkAbility(int value)
    {
        m_upgradeLowRankWorkAbility += value;
    }

    public void AddTouchWorkAbility(int value)
    {
        m_touchWorkAbility += value;
    }

    /// <summary>
    /// 승진 확률 셋팅
    /// </summary>
    public void AddPromotionPercent()
    {
        // Adds the stored step m_increasedPromotionPercent. The overload below adds any amount
        // given.
        m_promotionPercent += m_increasedPromotionPercent;
    }
    public void AddPromotionPercent(float value)
    {
        m_promotionPercent += value;
    }

    /// <summary>
    /// 승진 확률 셋팅
    /// </summary>
    public void MinusPromotionPercent()
    {
        // Subtracts the stored step. Like the adders, it has no floor.
        m_promotionPercent -= m_increasedPromotionPercent;
    }
    public void MinusPromotionPercent(float value)
    {
        m_promotionPercent -= value;
    }

    public void SetPromotionPercent(float value)
    {
        // Overwrites the value, which the next ResetPromotionPercent or talking reset replaces.
        m_promotionPercent = value;
    }

    /// <summary>
    /// 승진 실패 숫자 추가
    /// </summary>
    public void AddPromotionFailCount()
    {
        m_promotionFailCount++;
    }

    /// <summary>
    /// 승진 실패 숫자 0초기화
    /// </summary>
    public void ResetPromotionFailCount()
    {
        m_promotionFailCount = 0;
    }

    /// <summary>
    /// 긍정 개수 추가
    /// </summary>
    public void AddPositiveAnswerCount()
    {
        // Raises both the per-grade count and the lifetime total. ResetPositiveAnswerCount clears
        // only the first, and neither AddGrade nor ResetAtGameOver calls it.
        m_positiveAnswerCount++;
        m_totalPositiveAnswerCount++;
    }

    /// <summary>
    /// 긍정 개수 0초기화
    /// </summary>
    public void ResetPositiveAnswerCount()
    {
        m_positiveAnswerCount = 0;
    }

    /// <summary>
    /// 부정 개수 추가
    /// </summary>
    public void AddNegativeAnswerCount()
    {
        // Raises both counts. AddGrade and ResetAtGameOver clear the per-grade one through
        // ResetNegativeAnswerCount.
        m_negativeAnswerCount++;
        m_totalNegativeAnswerCount++;
    }

    /// <summary>
    /// 부정 개수 0초기화
    /// </summary>
    public void ResetNegativeAnswerCount()
    {
        m_negativeAnswerCount = 0;
    }

    public void AddMinusHelpMaxTime(int value)
    {
        // Lowers GradeData.helpMaxTime by the same amount. The next ResetUpgradeWorkDataValues
        // replaces the total.
        m_minusHelpMaxTime += value;
    }

    public void AddInterviewFailCount(int value)
    {
        m_interviewFailCount += value;
    }

    public void AddRetirementCount(int value)
    {
        // ResetAtGameOver adds one each time it runs.
        m_retirementCount += value;
    }

    public void AddAdventureCount(int value)
    {
        m_adventureCount += value;
    }

    public void AddPartTimeJobCount(int value)
    {
        m_partTimeJobCount += value;
    }

    public void AddTotalAdventureSuccessCount(int value)
    {
        m_totalAdventureSuccessCount += value;
    }

    public void AddTotalAdventureFailCount(int value)
    {
        m_totalAdventureFailCount += value;
    }

    public void SetSubGrade(eSubGrade value)
    {
        // Does not recompute the promotion percent. ResetPromotionPercent applies the new
        // sub-grade's increases and decreases.
        m_subGrade = value;
    }
}
