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

        string titleKey = (type == eUpgradeButtonType.Health) ? "UpgradeHP" : "Upgrade" + type.ToString();
        titleLabel.text = Singleton<LocalizeManager>.instance.Get(titleKey);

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
        int price = GetPrice(index);
        if (myPlayerInfo.money < price)
        {
            ShowMessage(Singleton<LocalizeManager>.instance.Get("LackOfMoneyAlert"), Singleton<LocalizeManager>.instance.Get("LackOfMoneyDesc"));
            return;
        }

        myPlayerInfo.MinusMoney(price);
        ApplyUpgrade(index);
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

        if (Singleton<GameManager>.instance.GetTutorialCheck(eTutorialType.FirstClickAdventure))
        {
            ShowAdventureConfirm(index);
            return;
        }

        TutorialPopup popup = Singleton<PopupManager>.instance.Show<TutorialPopup>(false);
        popup.Init((int)eTutorialType.FirstClickAdventure);
        popup.SetCloseCallback(() =>
        {
            Singleton<GameManager>.instance.SetTutorialCheck(eTutorialType.FirstClickAdventure, true);
            ShowAdventureConfirm(index);
        });
    }

    void ShowAdventureConfirm(int index)
    {
        AdventureConfirmPopup popup = Singleton<PopupManager>.instance.Show<AdventureConfirmPopup>(true);
        popup.Init(GetTitle(index), () => StartAdventure(index, popup));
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
            ShowMessage(Singleton<LocalizeManager>.instance.Get("NoAdventureCount"), Singleton<LocalizeManager>.instance.Get("NoAdventureCountDesc"));
            return;
        }

        if (myPlayerInfo.money < data.requireMoney)
        {
            ShowMessage(Singleton<LocalizeManager>.instance.Get("LackOfMoneyAlert"), Singleton<LocalizeManager>.instance.Get("LackOfMoneyDesc"));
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
            ApplyOkRewards(data.successRewardList);
            myPlayerInfo.AddTotalAdventureSuccessCount(1);
            myPlayerInfo.AddUpgradeAdventureCount(1);
            Refresh();
            ShowMessage(Singleton<LocalizeManager>.instance.Get("AdventureSuccess"), Singleton<LocalizeManager>.instance.Get("AdventureSuccessDesc"));
            return;
        }

        ApplyCancelRewards(data.failRewardList);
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

        ShowMessage(Singleton<LocalizeManager>.instance.Get("AdventureFail"), Singleton<LocalizeManager>.instance.Get("AdventureFailDesc"));
    }

    //-----------------------------------------------------------------------------
    // 기타 함수
    //-----------------------------------------------------------------------------
    void AddItems()
    {
        int backImgRandomNum = Random.Range(0, 4);

        for (int index = 1; ; index++)
        {
            int price = GetPrice(index);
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
            item.Init(index, backImgRandomNum, m_type, GetTitle(index), price.ToString(), OnClickItem);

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
            item.SetEnable(isNext && (m_type == eUpgradeButtonType.Adventure || myPlayerInfo.money >= GetPrice(index)));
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

    void ShowMessage(string title, string desc)
    {
        Singleton<PopupManager>.instance.AddHistoryPopup(gameObject);

        CommonPopup commonPopup = Singleton<PopupManager>.instance.Show<CommonPopup>(false);
        commonPopup.Init(title, desc);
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

    /// <summary>
    /// The row's price (an adventure's requireMoney), or -1 when the table has no such row.
    /// </summary>
    int GetPrice(int index)
    {
        GameManager gameManager = Singleton<GameManager>.instance;
        switch (m_type)
        {
            case eUpgradeButtonType.Adventure:
            {
                AdventureData data = gameManager.GetAdventureData(index);
                return (data == null) ? -1 : data.requireMoney;
            }
            case eUpgradeButtonType.Work:
            {
                UpgradeWorkData data = gameManager.GetUpgradeWorkData(index);
                return (data == null) ? -1 : data.price;
            }
            case eUpgradeButtonType.Talking:
            {
                UpgradeTalkingData data = gameManager.GetUpgradeTalkingData(index);
                return (data == null) ? -1 : data.price;
            }
            case eUpgradeButtonType.Health:
            {
                UpgradeHPData data = gameManager.GetUpgradeHPData(index);
                return (data == null) ? -1 : data.price;
            }
            case eUpgradeButtonType.LeaderShip:
            {
                UpgradeLeaderShipData data = gameManager.GetUpgradeLeaderShipData(index);
                return (data == null) ? -1 : data.price;
            }
        }
        return -1;
    }

    /// <summary>
    /// An upgrade step is titled by its row's type (e.g. UpgradeWorkType01), a format that receives
    /// the row's values in constructor order; an adventure by AdventureTitleNN.
    /// </summary>
    string GetTitle(int index)
    {
        GameManager gameManager = Singleton<GameManager>.instance;
        LocalizeManager localizeManager = Singleton<LocalizeManager>.instance;
        switch (m_type)
        {
            case eUpgradeButtonType.Adventure:
                return localizeManager.Get(string.Format("AdventureTitle{0:00}", index));
            case eUpgradeButtonType.Work:
            {
                UpgradeWorkData data = gameManager.GetUpgradeWorkData(index);
                return string.Format(localizeManager.Get(string.Format("UpgradeWorkType{0:00}", data.type)),
                    data.upgradeWorkAbility, data.upgradeTouchWorkAbility, data.reducedHelpMaxTime);
            }
            case eUpgradeButtonType.Talking:
            {
                UpgradeTalkingData data = gameManager.GetUpgradeTalkingData(index);
                return string.Format(localizeManager.Get(string.Format("UpgradeTalkingType{0:00}", data.type)),
                    data.upgradePromotionPercent, data.upgradeAddMoney, data.upgradeAddExp, data.upgradeLowRankWorkAbility);
            }
            case eUpgradeButtonType.Health:
            {
                UpgradeHPData data = gameManager.GetUpgradeHPData(index);
                return string.Format(localizeManager.Get(string.Format("UpgradeHPType{0:00}", data.type)),
                    data.upgradeHP, data.upgradeHPChargeQuantity);
            }
            case eUpgradeButtonType.LeaderShip:
            {
                UpgradeLeaderShipData data = gameManager.GetUpgradeLeaderShipData(index);
                return string.Format(localizeManager.Get(string.Format("UpgradeLeaderShipType{0:00}", data.type)),
                    data.upgradeLeaderShipHP, data.upgradeLeaderShipMoney, data.upgradeLeaderShipExp);
            }
        }
        return string.Empty;
    }

    /// <summary>
    /// Adds the count and the step's values, as PlayerInfo's ResetUpgrade*DataValues derive them
    /// from the counts.
    /// </summary>
    void ApplyUpgrade(int index)
    {
        GameManager gameManager = Singleton<GameManager>.instance;
        PlayerInfo myPlayerInfo = gameManager.myPlayerInfo;
        switch (m_type)
        {
            case eUpgradeButtonType.Work:
            {
                UpgradeWorkData data = gameManager.GetUpgradeWorkData(index);
                myPlayerInfo.AddUpgradeWorkCount(1);
                myPlayerInfo.AddWorkAbility(data.upgradeWorkAbility);
                myPlayerInfo.AddTouchWorkAbility(data.upgradeTouchWorkAbility);
                myPlayerInfo.AddMinusHelpMaxTime(data.reducedHelpMaxTime);
            }
            break;
            case eUpgradeButtonType.Talking:
            {
                UpgradeTalkingData data = gameManager.GetUpgradeTalkingData(index);
                myPlayerInfo.AddUpgradeTalkingCount(1);
                myPlayerInfo.AddPromotionPercent(data.upgradePromotionPercent);
                myPlayerInfo.AddUpgradeAddMoney(data.upgradeAddMoney);
                myPlayerInfo.AddUpgradeAddExp(data.upgradeAddExp);
                myPlayerInfo.AddUpgradeLowRankWorkAbility(data.upgradeLowRankWorkAbility);
            }
            break;
            case eUpgradeButtonType.Health:
            {
                UpgradeHPData data = gameManager.GetUpgradeHPData(index);
                myPlayerInfo.AddUpgradeHPCount(1);
                myPlayerInfo.AddMaxHP(data.upgradeHP);
                myPlayerInfo.AddHPChargeQuantity(data.upgradeHPChargeQuantity);
            }
            break;
            case eUpgradeButtonType.LeaderShip:
            {
                UpgradeLeaderShipData data = gameManager.GetUpgradeLeaderShipData(index);
                myPlayerInfo.AddLeaderShipCount(1);
                myPlayerInfo.AddMaxHP(data.upgradeLeaderShipHP);
                myPlayerInfo.AddUpgradeLowRankAddMoney(data.upgradeLeaderShipMoney);
                myPlayerInfo.AddUpgradeLowRankAddExp(data.upgradeLeaderShipExp);
            }
            break;
        }
    }

    /// <summary>
    /// Success rewards are keyed by eOkRewardType; the ones an adventure can give are applied.
    /// </summary>
    void ApplyOkRewards(Dictionary<int, float> rewardList)
    {
        PlayerInfo myPlayerInfo = Singleton<GameManager>.instance.myPlayerInfo;
        foreach (int key in rewardList.Keys)
        {
            float value = rewardList[key];
            switch ((eOkRewardType)key)
            {
                case eOkRewardType.PromotionPercentUp:
                    myPlayerInfo.AddPromotionPercent(value);
                    break;
                case eOkRewardType.PromotionPercentDown:
                    myPlayerInfo.MinusPromotionPercent(value);
                    break;
                case eOkRewardType.PlusMoney:
                    AddMoney((int)value);
                    break;
                case eOkRewardType.MinusMoney:
                    myPlayerInfo.MinusMoney((int)value);
                    break;
                case eOkRewardType.PlusHP:
                    myPlayerInfo.AddHP((int)value);
                    break;
                case eOkRewardType.MinusHP:
                    myPlayerInfo.MinusHP((int)value);
                    break;
                case eOkRewardType.ExpUp:
                    myPlayerInfo.AddExp((int)value);
                    break;
            }
        }
    }

    /// <summary>
    /// Failure rewards are keyed by eCancelRewardType; the career end is CheckGameEnd's roll, so
    /// GameEnd here adds nothing.
    /// </summary>
    void ApplyCancelRewards(Dictionary<int, float> rewardList)
    {
        PlayerInfo myPlayerInfo = Singleton<GameManager>.instance.myPlayerInfo;
        foreach (int key in rewardList.Keys)
        {
            float value = rewardList[key];
            switch ((eCancelRewardType)key)
            {
                case eCancelRewardType.PromotionPercentDown:
                    myPlayerInfo.MinusPromotionPercent(value);
                    break;
                case eCancelRewardType.PromotionPercentUp:
                    myPlayerInfo.AddPromotionPercent(value);
                    break;
                case eCancelRewardType.PromotionPercentZero:
                    myPlayerInfo.SetPromotionPercent(0f);
                    break;
                case eCancelRewardType.PlusMoney:
                    AddMoney((int)value);
                    break;
                case eCancelRewardType.MinusMoney:
                    myPlayerInfo.MinusMoney((int)value);
                    break;
                case eCancelRewardType.MinusHP:
                    myPlayerInfo.MinusHP((int)value);
                    break;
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
