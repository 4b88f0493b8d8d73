using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// List of the steps of one upgrade category (Work: UpgradeWork, Talking: UpgradeTalking, Health:
/// UpgradeHP, LeaderShip: UpgradeLeaderShip), or of the Adventures rows. Steps bought show complete,
/// only the next one can be bought, and an upgrade step needs its price in hand.
/// </summary>
public class UpgradeViewPopup : UIBase
{
    //-----------------------------------------------------------------------------
    // 변수
    //-----------------------------------------------------------------------------
    public UILabel titleLabel;
    public UIGrid grid;
    public UIScrollView scrollView;
    public GameObject scrollViewItem;

    // The Adventures table holds no chance of success: an adventure is a coin toss.
    const int ADVENTURE_SUCCESS_PERCENT = 50;

    eUpgradeButtonType m_type;
    string m_titleKey;
    System.Action m_refreshAction;
    List<UpgradeViewItem> m_itemList = new List<UpgradeViewItem>();

    //-----------------------------------------------------------------------------
    // 콜백
    //-----------------------------------------------------------------------------
    /// <summary>
    /// refreshAction (UITop.Refresh) runs after each purchase or adventure so the HUD follows.
    /// </summary>
    public void Init(eUpgradeButtonType type, System.Action refreshAction)
    {
        SoundManager.instance.PlayEffect(eEffectSoundType.PopupOpen);

        m_type = type;
        m_refreshAction = refreshAction;

        m_titleKey = (type == eUpgradeButtonType.Health) ? "UpgradeHP" : "Upgrade" + type.ToString();
        titleLabel.text = Singleton<LocalizeManager>.instance.Get(m_titleKey);

        AddItems();
        RefreshItems();
        scrollView.ResetPosition();
    }

    //-----------------------------------------------------------------------------
    // 이벤트 함수
    //-----------------------------------------------------------------------------
    void OnClickItem(int index, eUpgradeButtonType type)
    {
        // Only the next step is open (the buttons of the others are disabled).
        if (index != GetBoughtCount() + 1)
        {
            return;
        }

        if (m_type == eUpgradeButtonType.Adventure)
        {
            OnClickAdventure(index);
            return;
        }

        PlayerInfo myPlayerInfo = Singleton<GameManager>.instance.myPlayerInfo;
        int price = GetStep(index, false);
        if (myPlayerInfo.money < price)
        {
            ShowMessage("LackOfMoneyAlert", "LackOfMoneyDesc");
            return;
        }

        myPlayerInfo.MinusMoney(price);
        GetStep(index, true);
        SoundManager.instance.PlayEffect(eEffectSoundType.Coin2);

        Refresh();
    }

    /// <summary>
    /// The first adventure tap shows its tutorial once; the confirm popup follows.
    /// </summary>
    void OnClickAdventure(int index)
    {
        // Kept in history so the popups opened from here come back to this list, not UpgradePopup.
        Singleton<PopupManager>.instance.AddHistoryPopup(gameObject);
        UIBottom.ShowWithTutorial(eTutorialType.FirstClickAdventure, () => ShowAdventureConfirm(index));
    }

    void ShowAdventureConfirm(int index)
    {
        AdventureConfirmPopup popup = Singleton<PopupManager>.instance.Show<AdventureConfirmPopup>(true);
        popup.Init(m_itemList[index - 1].titleLabel.text, () => StartAdventure(index, popup));
    }

    /// <summary>
    /// Needs an attempt left and the row's requireMoney. Pays them, starts the recharge wait if none
    /// runs, and rolls: success applies successRewardList and opens the next row; failure applies
    /// failRewardList and may end the career (AdventureFail with the row's retirementIndex).
    /// </summary>
    void StartAdventure(int index, AdventureConfirmPopup popup)
    {
        GameManager gameManager = Singleton<GameManager>.instance;
        PlayerInfo myPlayerInfo = gameManager.myPlayerInfo;
        AdventureData data = gameManager.GetAdventureData(index);

        popup.Close();

        if (myPlayerInfo.numOfPossibleAdventure <= 0)
        {
            ShowMessage("NoAdventureCount", "NoAdventureCountDesc");
            return;
        }

        if (myPlayerInfo.money < data.requireMoney)
        {
            ShowMessage("LackOfMoneyAlert", "LackOfMoneyDesc");
            return;
        }

        myPlayerInfo.MinusMoney(data.requireMoney);
        myPlayerInfo.MinusNumOfPossibleAdventure(1);
        myPlayerInfo.AddAdventureCount(1);

        if (gameManager.isCheckAdventureTime == false)
        {
            gameManager.isCheckAdventureTime = true;
            gameManager.adventureChargeTime = System.DateTime.Now.AddMinutes(UIBottom.ADVENTURE_CHARGE_MINUTES);
        }

        if (Random.Range(0, 100) < ADVENTURE_SUCCESS_PERCENT)
        {
            ApplyRewards(data.successRewardList, true);
            myPlayerInfo.AddTotalAdventureSuccessCount(1);
            myPlayerInfo.AddUpgradeAdventureCount(1);
            Refresh();
            ShowMessage("AdventureSuccess", "AdventureSuccessDesc");
            return;
        }

        ApplyRewards(data.failRewardList, false);
        myPlayerInfo.AddTotalAdventureFailCount(1);
        Refresh();

        if (gameManager.CheckGameEnd(eGameEndType.AdventureFail, data.retirementIndex))
        {
            // The menus close first (UpgradePopup's close resumes), then GameMain ends the career.
            Close();
            Singleton<PopupManager>.instance.Close<UpgradePopup>();
            UIBottom.GameEnd(eGameEndType.AdventureFail, data.retirementIndex);
            return;
        }

        ShowMessage("AdventureFail", "AdventureFailDesc");
    }

    //-----------------------------------------------------------------------------
    // 기타 함수
    //-----------------------------------------------------------------------------
    void AddItems()
    {
        int backImgRandomNum = Random.Range(0, 4);

        for (int index = 1; ; index++)
        {
            string title;
            int price = GetStep(index, false, out title);
            if (price < 0)
            {
                break;
            }

            GameObject itemObj = GameObject.Instantiate(scrollViewItem) as GameObject;
            UpgradeViewItem item = (itemObj == null) ? null : itemObj.GetComponent<UpgradeViewItem>();
            if (item == null)
            {
                break;
            }

            item.transform.parent = grid.transform;
            item.transform.localScale = new Vector3(1f, 1f, 1f);
            item.Init(index, backImgRandomNum, m_type, title, price.ToString(), OnClickItem);

            m_itemList.Add(item);
        }
    }

    /// <summary>
    /// Rows up to the bought count are complete; the next one is enabled (an upgrade step only with
    /// its price in hand, an adventure's confirm says what is missing); later ones are disabled.
    /// </summary>
    void RefreshItems()
    {
        PlayerInfo myPlayerInfo = Singleton<GameManager>.instance.myPlayerInfo;
        int boughtCount = GetBoughtCount();

        for (int i = 0; i < m_itemList.Count; i++)
        {
            int index = i + 1;
            UpgradeViewItem item = m_itemList[i];
            if (index <= boughtCount)
            {
                item.SetComplete(true);
                continue;
            }

            item.SetComplete(false);
            bool isNext = (index == boughtCount + 1);
            item.SetEnable(isNext && (m_type == eUpgradeButtonType.Adventure || myPlayerInfo.money >= GetStep(index, false)));
        }
    }

    /// <summary>
    /// After a purchase or an adventure: the rows, the HUD, and the save.
    /// </summary>
    void Refresh()
    {
        RefreshItems();
        Singleton<GameManager>.instance.SaveGameData();

        if (m_refreshAction != null)
        {
            m_refreshAction();
        }
    }

    void ShowMessage(string titleKey, string descKey)
    {
        Singleton<PopupManager>.instance.AddHistoryPopup(gameObject);

        CommonPopup commonPopup = Singleton<PopupManager>.instance.Show<CommonPopup>(false);
        commonPopup.Init(Singleton<LocalizeManager>.instance.Get(titleKey), Singleton<LocalizeManager>.instance.Get(descKey));
    }

    int GetBoughtCount()
    {
        PlayerInfo myPlayerInfo = Singleton<GameManager>.instance.myPlayerInfo;
        switch (m_type)
        {
            case eUpgradeButtonType.Adventure:
                return myPlayerInfo.upgradeAdventureCount;
            case eUpgradeButtonType.Work:
                return myPlayerInfo.upgradeWorkCount;
            case eUpgradeButtonType.Talking:
                return myPlayerInfo.upgradeTalingCount;
            case eUpgradeButtonType.Health:
                return myPlayerInfo.upgradeHPCount;
            case eUpgradeButtonType.LeaderShip:
                return myPlayerInfo.upgradeLeaderShipCount;
        }
        return 0;
    }

    int GetStep(int index, bool isBuy)
    {
        string title;
        return GetStep(index, isBuy, out title);
    }

    /// <summary>
    /// The row's price (an adventure's requireMoney), or -1 when the table has no such row, and its
    /// title: an upgrade step is titled by its row's type (e.g. UpgradeWorkType01), a format that
    /// receives the row's values in constructor order; an adventure by AdventureTitleNN. isBuy adds
    /// the count and the step's values, as PlayerInfo's ResetUpgrade*DataValues derive them from the
    /// counts.
    /// </summary>
    int GetStep(int index, bool isBuy, out string title)
    {
        GameManager gameManager = Singleton<GameManager>.instance;
        PlayerInfo myPlayerInfo = gameManager.myPlayerInfo;
        string key = m_titleKey + "Type{0:00}";
        title = string.Empty;
        switch (m_type)
        {
            case eUpgradeButtonType.Adventure:
            {
                AdventureData data = gameManager.GetAdventureData(index);
                if (data == null)
                    return -1;
                title = Singleton<LocalizeManager>.instance.Get(string.Format("AdventureTitle{0:00}", index));
                return data.requireMoney;
            }
            case eUpgradeButtonType.Work:
            {
                UpgradeWorkData data = gameManager.GetUpgradeWorkData(index);
                if (data == null)
                    return -1;
                title = Format(key, data.type, data.upgradeWorkAbility, data.upgradeTouchWorkAbility, data.reducedHelpMaxTime);
                if (isBuy)
                {
                    myPlayerInfo.AddUpgradeWorkCount(1);
                    myPlayerInfo.AddWorkAbility(data.upgradeWorkAbility);
                    myPlayerInfo.AddTouchWorkAbility(data.upgradeTouchWorkAbility);
                    myPlayerInfo.AddMinusHelpMaxTime(data.reducedHelpMaxTime);
                }
                return data.price;
            }
            case eUpgradeButtonType.Talking:
            {
                UpgradeTalkingData data = gameManager.GetUpgradeTalkingData(index);
                if (data == null)
                    return -1;
                title = Format(key, data.type, data.upgradePromotionPercent, data.upgradeAddMoney, data.upgradeAddExp, data.upgradeLowRankWorkAbility);
                if (isBuy)
                {
                    myPlayerInfo.AddUpgradeTalkingCount(1);
                    myPlayerInfo.AddPromotionPercent(data.upgradePromotionPercent);
                    myPlayerInfo.AddUpgradeAddMoney(data.upgradeAddMoney);
                    myPlayerInfo.AddUpgradeAddExp(data.upgradeAddExp);
                    myPlayerInfo.AddUpgradeLowRankWorkAbility(data.upgradeLowRankWorkAbility);
                }
                return data.price;
            }
            case eUpgradeButtonType.Health:
            {
                UpgradeHPData data = gameManager.GetUpgradeHPData(index);
                if (data == null)
                    return -1;
                title = Format(key, data.type, data.upgradeHP, data.upgradeHPChargeQuantity);
                if (isBuy)
                {
                    myPlayerInfo.AddUpgradeHPCount(1);
                    myPlayerInfo.AddMaxHP(data.upgradeHP);
                    myPlayerInfo.AddHPChargeQuantity(data.upgradeHPChargeQuantity);
                }
                return data.price;
            }
            case eUpgradeButtonType.LeaderShip:
            {
                UpgradeLeaderShipData data = gameManager.GetUpgradeLeaderShipData(index);
                if (data == null)
                    return -1;
                title = Format(key, data.type, data.upgradeLeaderShipHP, data.upgradeLeaderShipMoney, data.upgradeLeaderShipExp);
                if (isBuy)
                {
                    myPlayerInfo.AddLeaderShipCount(1);
                    myPlayerInfo.AddMaxHP(data.upgradeLeaderShipHP);
                    myPlayerInfo.AddUpgradeLowRankAddMoney(data.upgradeLeaderShipMoney);
                    myPlayerInfo.AddUpgradeLowRankAddExp(data.upgradeLeaderShipExp);
                }
                return data.price;
            }
        }
        return -1;
    }

    static string Format(string key, int type, params object[] values)
    {
        return string.Format(Singleton<LocalizeManager>.instance.Get(string.Format(key, type)), values);
    }

    /// <summary>
    /// Success rewards are keyed by eOkRewardType, failure rewards by eCancelRewardType, whose
    /// members name the same effects alike; the ones an adventure can give are applied. The career
    /// end is CheckGameEnd's roll, so a GameEnd reward adds nothing.
    /// </summary>
    void ApplyRewards(Dictionary<int, float> rewardList, bool isSuccess)
    {
        PlayerInfo myPlayerInfo = Singleton<GameManager>.instance.myPlayerInfo;
        foreach (KeyValuePair<int, float> reward in rewardList)
        {
            int value = (int)reward.Value;
            switch (isSuccess ? ((eOkRewardType)reward.Key).ToString() : ((eCancelRewardType)reward.Key).ToString())
            {
                case "PromotionPercentUp":      myPlayerInfo.AddPromotionPercent(reward.Value); break;
                case "PromotionPercentDown":    myPlayerInfo.MinusPromotionPercent(reward.Value); break;
                case "PromotionPercentZero":    myPlayerInfo.SetPromotionPercent(0f); break;
                case "PlusMoney":               AddMoney(value); break;
                case "MinusMoney":              myPlayerInfo.MinusMoney(value); break;
                case "PlusHP":                  myPlayerInfo.AddHP(value); break;
                case "MinusHP":                 myPlayerInfo.MinusHP(value); break;
                case "ExpUp":                   myPlayerInfo.AddExp(value); break;
            }
        }
    }

    void AddMoney(int value)
    {
        PlayerInfo myPlayerInfo = Singleton<GameManager>.instance.myPlayerInfo;
        myPlayerInfo.AddMoney(value);
        if (myPlayerInfo.money > myPlayerInfo.highMoney)
        {
            myPlayerInfo.SetHighMoney(myPlayerInfo.money);
        }
    }
}
