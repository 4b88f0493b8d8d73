using UnityEngine;
using System;

/// <summary>
/// Bottom menu of the main scene: upgrades, part-time job and collection. Each tap pauses the game
/// until its popup closes and shows the feature's first-use tutorial once. It also brings spent
/// adventures back one by one and ends the part-time job's wait.
/// </summary>
public class UIBottom : MonoBehaviour
{
    // Waits of the bottom menu. The popups count them down as minutes and seconds, so each stays
    // under an hour; the tables hold no value for them.
    public const int ADVENTURE_CHARGE_MINUTES = 30;
    public const int PART_TIME_JOB_CHARGE_MINUTES = 10;

    // UISprite
    public UISprite collectionNewMark;

    // UILabel
    public UILabel upgradeLabel;
    public UILabel partTimeJobLabel;
    public UILabel collectionLabel;

    private System.Action m_uiTopRefreshAction;
    private Action<eGameEndType, int> m_gameEndCallback;

    // The upgrade view that runs an adventure is opened by UpgradePopup, which passes on only the
    // HUD refresh, so an adventure's career end reaches GameMain through the scene's UIBottom.
    private static UIBottom s_current;

    //=========================================================
    // Init
    //=========================================================
    void Awake()
    {
        s_current = this;
    }

    void Start()
    {
        upgradeLabel.text = Singleton<LocalizeManager>.instance.Get("Upgrade");
        partTimeJobLabel.text = Singleton<LocalizeManager>.instance.Get("PartTimeWork");
        collectionLabel.text = Singleton<LocalizeManager>.instance.Get("Collection");

        Refresh();
    }

    //=========================================================
    // Update
    //=========================================================
    void Update()
    {
        GameManager gameManager = Singleton<GameManager>.instance;
        DateTime now = DateTime.Now;

        // One spent adventure comes back per wait; the next wait runs on from this one's end while
        // any is missing, so time away from the game counts.
        if (gameManager.isCheckAdventureTime && now >= gameManager.adventureChargeTime)
        {
            PlayerInfo myPlayerInfo = gameManager.myPlayerInfo;
            myPlayerInfo.AddNumOfPossibleAdventure(1);
            if (myPlayerInfo.numOfPossibleAdventure < gameManager.initPlayerData.numOfPossibleAdventure)
            {
                gameManager.adventureChargeTime = gameManager.adventureChargeTime.AddMinutes(ADVENTURE_CHARGE_MINUTES);
            }
            else
            {
                gameManager.isCheckAdventureTime = false;
            }
        }

        if (gameManager.isCheckPartTimeJobTime && now >= gameManager.partTimeJobChargeTime)
        {
            gameManager.isCheckPartTimeJobTime = false;
        }
    }

    //=========================================================
    // Function
    //=========================================================
    /// <summary>
    /// Shows the collection's new mark while a recorded retirement has not been looked at.
    /// </summary>
    public void Refresh()
    {
        collectionNewMark.gameObject.SetActive(Singleton<GameManager>.instance.IsExistMyRetirementNew());
    }

    public void SetUITopRefreshCallback(System.Action refreshAction)
    {
        m_uiTopRefreshAction = refreshAction;
    }

    /// <summary>
    /// Called with an end CheckGameEnd has already decided, as UITop's callback is.
    /// </summary>
    public void SetGameEndCallback(Action<eGameEndType, int> callback)
    {
        m_gameEndCallback = callback;
    }

    public static void GameEnd(eGameEndType type, int index)
    {
        if (s_current != null && s_current.m_gameEndCallback != null)
        {
            s_current.m_gameEndCallback(type, index);
        }
    }

    /// <summary>
    /// The first use shows the feature's tutorial, and the action runs when it closes.
    /// </summary>
    public static void ShowWithTutorial(eTutorialType type, System.Action action)
    {
        if (Singleton<GameManager>.instance.GetTutorialCheck(type))
        {
            action();
            return;
        }

        TutorialPopup popup = Singleton<PopupManager>.instance.Show<TutorialPopup>(false);
        popup.Init((int)type);
        popup.SetCloseCallback(() =>
        {
            Singleton<GameManager>.instance.SetTutorialCheck(type, true);
            action();
        });
    }

    /// <summary>
    /// Ignored during fever time, like the top menu. The game pauses until the popup closes, and the
    /// first use shows the tutorial before it.
    /// </summary>
    void OnClickMenu<T>(eTutorialType type, Action<T> initAction) where T : UIBase
    {
        GameManager gameManager = Singleton<GameManager>.instance;
        if (gameManager.isFeverTime)
        {
            return;
        }

        SoundManager.instance.PlayEffect(eEffectSoundType.MenuClick);
        gameManager.SetGamePause();

        ShowWithTutorial(type, () =>
        {
            T popup = Singleton<PopupManager>.instance.Show<T>(true);
            initAction(popup);
            popup.SetCloseCallback(() =>
            {
                Refresh();
                gameManager.SetGameResume();
            });
        });
    }

    /// <summary>
    /// Pays a random amount from partTimeJobRewardMin to partTimeJobRewardMax (plus the sub grade's
    /// PartTimeJobRewardUp) and the grade's experience, then the popup counts down to the next job.
    /// </summary>
    void OnPartTimeJobOk(PartTimeJobPopup popup)
    {
        GameManager gameManager = Singleton<GameManager>.instance;
        System.Action okAction = () => OnPartTimeJobOk(popup);

        // Still waiting for the next job: nothing is paid, the countdown is shown again.
        if (gameManager.isCheckPartTimeJobTime)
        {
            popup.Init(okAction);
            return;
        }

        PlayerInfo myPlayerInfo = gameManager.myPlayerInfo;
        int money = UnityEngine.Random.Range(gameManager.etcData.partTimeJobRewardMin, gameManager.etcData.partTimeJobRewardMax + 1);
        SubGradeData subGradeData = gameManager.GetCurrSubGradeData();
        if (subGradeData != null && subGradeData.rewardList.ContainsKey((int)eSubGradeRewardType.PartTimeJobRewardUp))
        {
            money += (int)subGradeData.rewardList[(int)eSubGradeRewardType.PartTimeJobRewardUp];
        }
        int exp = gameManager.GetMyGradeData().partTimeJobRewardExp;

        myPlayerInfo.AddMoney(money);
        if (myPlayerInfo.money > myPlayerInfo.highMoney)
        {
            myPlayerInfo.SetHighMoney(myPlayerInfo.money);
        }
        myPlayerInfo.AddExp(exp);
        myPlayerInfo.AddPartTimeJobCount(1);

        gameManager.partTimeJobChargeTime = DateTime.Now.AddMinutes(PART_TIME_JOB_CHARGE_MINUTES);
        gameManager.isCheckPartTimeJobTime = true;
        gameManager.SaveGameData();

        SoundManager.instance.PlayEffect(eEffectSoundType.Coin1);
        if (m_uiTopRefreshAction != null)
        {
            m_uiTopRefreshAction();
        }

        // Init again starts the countdown; the description then says what was paid.
        popup.Init(okAction);
        popup.descLabel.text = string.Format(Singleton<LocalizeManager>.instance.Get("PartTimeWorkReward"), money, exp);
    }

    //=========================================================
    // OnClick
    //=========================================================
    public void OnClickUpgrade()
    {
        OnClickMenu<UpgradePopup>(eTutorialType.FirstClickUpgrade, popup => popup.SetUITopRefreshCallback(m_uiTopRefreshAction));
    }

    public void OnClickPartTimeJob()
    {
        OnClickMenu<PartTimeJobPopup>(eTutorialType.FirstClickPartTimeJob, popup => popup.Init(() => OnPartTimeJobOk(popup)));
    }

    public void OnClickCollection()
    {
        OnClickMenu<CollectionPopup>(eTutorialType.FirstClickCollection, popup => popup.SetUIBottomRefreshCallback(Refresh));
    }
}
