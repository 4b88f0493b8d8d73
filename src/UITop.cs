/*
 * Runs the top bar of the game screen: it shows the player's level, grade, money, HP, experience
 * and promotion chance, and handles the top buttons. Awake caches the GameManager's PlayerInfo,
 * fills the static texts and calls Refresh. Update refills HP on a timer, but only while Refresh
 * has found HP below its maximum. Most button handlers ignore clicks during fever time, pause the
 * game, play a tween from btnTPList and open a popup whose close callback resumes the game. Shop
 * and game-end actions are handed to delegates that the owner sets through SetShowShopCallback and
 * SetGameEndCallback.
 */
using UnityEngine;
using System.Collections.Generic;

public class UITop : MonoBehaviour
{
    public delegate void ShowShopCallback();

    public delegate void GameEndCallback(eGameEndType _type, int _index);

    public delegate void AchievementClearCallback(string _id);



    // UISprite
    public UISprite exProgressBar;
    public UISprite hpProgressBar;

    // UILabel
    public UILabel levelLabel;
    public UILabel moneyLabel;
    public UILabel hpStatusLabel;
    public UILabel exStatusLabel;
    public UILabel promotionPercentLabel;
    public UILabel gradeLabel;
    public UILabel levelTextLabel;
    public UILabel experienceTextLabel;
    public UILabel gradeTextLabel;
    public UILabel HPTextLabel;
    public UILabel myCompanyLabel;
    public UILabel myCompanyShadowLabel;

    // UIButton
    public UIButton btnVolunteer;

    // GameObject
    public GameObject otherCompany;
    public GameObject myCompany;

    // TweenPosition
    public List<TweenPosition> btnTPList;

    // Initialize
    private float m_time;
    /// <summary>
    /// Together with m_time, forms the HP recharge timer: m_passTime is the threshold that m_time
    /// must pass before HP is added.
    /// </summary>
    private float m_passTime;
    /// <summary>
    /// Set by Refresh; while false, Update neither counts time nor adds HP.
    /// </summary>
    private bool m_isHPRechargingTime;
    private string m_promotionPercentStr = string.Empty;
    /// <summary>
    /// Set while a camera click is being handled, so a second click is ignored until the game-end
    /// branch or the screenshot callback clears it.
    /// </summary>
    private bool m_checkClickCamera;

    // Information
    private PlayerInfo m_myPlayerInfo;

    private ShowShopCallback m_showShopCallback;
    private GameEndCallback m_gameEndCallback;

    //=========================================================
    // Init
    //=========================================================
    void Awake()
    {
        // PlayerInfo
        m_myPlayerInfo = Singleton<GameManager>.instance.myPlayerInfo;

        // time
        m_time = Time.deltaTime;
        // The timer starts at deltaTime and ends at deltaTime + hpChargingTime, so HP is added
        // after about hpChargingTime seconds of unpaused play.
        m_passTime = Time.deltaTime + m_myPlayerInfo.hpChargingTime;

        m_checkClickCamera = false;

        // UILabel
        levelLabel.text = m_myPlayerInfo.level.ToString();
        otherCompany.SetActive(true);

        // UI Text
        experienceTextLabel.text = Singleton<LocalizeManager>.instance.Get("UITop_Experience");
        gradeTextLabel.text = Singleton<LocalizeManager>.instance.Get("UITop_GradeText");
        HPTextLabel.text = Singleton<LocalizeManager>.instance.Get("UITop_HPText");
        myCompanyLabel.text = Singleton<LocalizeManager>.instance.Get("UITop_MyCompany");
        myCompanyShadowLabel.text = Singleton<LocalizeManager>.instance.Get("UITop_MyCompany");
        myCompany.SetActive(false);

        // PromotionPercent String
        m_promotionPercentStr = Singleton<LocalizeManager>.instance.Get("UITop_Percent");

        // TweenPosition From, To
        for (int i = 0; i < btnTPList.Count; ++i)
        {
            TweenPosition btnTP = btnTPList[i];
            // Each tween starts at the button's current position and takes its end x from that
            // position too, so it moves the button only along y and z as set in the inspector.
            btnTP.from = btnTP.transform.localPosition;
            Vector3 toPos = btnTP.to;
            toPos.x = btnTP.transform.localPosition.x;
            btnTP.to = toPos;
        }

        //----------------------------------------

        // Level Language
        if (Singleton<LocalizeManager>.instance.currLanguage == LocalizeManager.eLanguageType.English)
        {
            string level = m_myPlayerInfo.level.ToString();
            // Only in English: levels below 20 use the localized text, while higher levels get a
            // suffix from the last digit, e.g. 21 gives "st Co.", 22 "nd Co.", 23 "rd Co." and 24
            // falls back to the localized text.
            if (m_myPlayerInfo.level < 20)
            {
                levelTextLabel.text = Singleton<LocalizeManager>.instance.Get("UITop_LevelText");
            }
            else if (level.EndsWith("1"))
            {
                levelTextLabel.text = "st Co.";
            }
            else if (level.EndsWith("2"))
            {
                levelTextLabel.text = "nd Co.";
            }
            else if (level.EndsWith("3"))
            {
                levelTextLabel.text = "rd Co.";
            }
            else
            {
                levelTextLabel.text = Singleton<LocalizeManager>.instance.Get("UITop_LevelText");
            }
        }
        else
        {
            levelTextLabel.text = Singleton<LocalizeManager>.instance.Get("UITop_LevelText");
        }

        // Refresh
        Refresh();
    }

    //=========================================================
    // Update
    //=========================================================
    void Update()
    {
        // Returning while paused also stops m_time from advancing, so paused time does not count
        // toward the recharge.
        if (Singleton<GameManager>.instance.isGamePause)
        {
            return;
        }

        // If the condition to charge hp is not satisfied, return
        if (m_isHPRechargingTime == false)
        {
            return;
        }

        // time
        if (m_time > m_passTime)
        {
            // Example with hpChargingTime 10: m_time grows each frame until it passes 10 +
            // deltaTime, then HP grows by hpChargeQuantity, the timer restarts and Refresh updates
            // the bars and decides whether recharging continues.
            m_time = Time.deltaTime;
            m_passTime = Time.deltaTime + m_myPlayerInfo.hpChargingTime;
            m_myPlayerInfo.AddHP(m_myPlayerInfo.hpChargeQuantity);

            Refresh();
        }
        else
        {
            m_time += Time.deltaTime;
        }
    }

    //=========================================================
    // Function
    //=========================================================
    public void Refresh()
    {
        if (Singleton<GameManager>.instance.isGameEnd)
        {
            return;
        }

        // The current grade's experience value is the denominator of the experience bar and label.
        GradeData myGradeData = Singleton<GameManager>.instance.GetMyGradeData();

        exProgressBar.fillAmount = (float)m_myPlayerInfo.experience / (float)myGradeData.experience;
        hpProgressBar.fillAmount = (float)m_myPlayerInfo.hp / (float)m_myPlayerInfo.maxHP;
        
        // UILabel
        gradeLabel.text = m_myPlayerInfo.GetMyGradeName();
        moneyLabel.text = m_myPlayerInfo.money.ToString();

        // Displayed values are capped without changing the player data: a promotion chance above
        // 100 shows as 100%, and HP of 120 with maxHP 100 shows "100/100"; experience is capped
        // the same way.
        if (m_myPlayerInfo.promotionPercent > 100f)
        {
            promotionPercentLabel.text = m_promotionPercentStr + "100%";
        }
        else
        {
            promotionPercentLabel.text = m_promotionPercentStr + m_myPlayerInfo.promotionPercent + "%";
        }

        if (m_myPlayerInfo.hp > m_myPlayerInfo.maxHP)
        {
            hpStatusLabel.text = "" + m_myPlayerInfo.maxHP + "/" + m_myPlayerInfo.maxHP;
        }
        else
        {
            hpStatusLabel.text = "" + m_myPlayerInfo.hp + "/" + m_myPlayerInfo.maxHP;
        }

        if (m_myPlayerInfo.experience > myGradeData.experience)
        {
            exStatusLabel.text = "" + myGradeData.experience + "/" + myGradeData.experience;
        }
        else
        {
            exStatusLabel.text = "" + m_myPlayerInfo.experience + "/" + myGradeData.experience;
        }
        
        // When HP is above maxHP, neither branch runs and the flag keeps its previous value.
        if (m_myPlayerInfo.hp < m_myPlayerInfo.maxHP)
        {
            m_isHPRechargingTime = true;
        }
        else if (m_myPlayerInfo.hp == m_myPlayerInfo.maxHP)
        {
            m_isHPRechargingTime = false;
        }

        // At President rank, the volunteer retirement button and the own-company objects replace
        // the promotion chance label and the other-company object.
        if (m_myPlayerInfo.grade == (int)eGrade.President)
        {
            btnVolunteer.gameObject.SetActive(true);
            promotionPercentLabel.gameObject.SetActive(false);
            myCompany.SetActive(true);
            otherCompany.SetActive(false);
        }
        else
        {
            btnVolunteer.gameObject.SetActive(false);
            promotionPercentLabel.gameObject.SetActive(true);
            myCompany.SetActive(false);
            otherCompany.SetActive(true);
        }
    }

    /// <summary>
    /// Only one delegate is kept, so a later call replaces the earlier one.
    /// </summary>
    public void SetShowShopCallback(ShowShopCallback callback)
    {
        m_showShopCallback = callback;
    }

    public void SetGameEndCallback(GameEndCallback callback)
    {
        m_gameEndCallback = callback;
    }

    //=========================================================
    // OnClick
    //=========================================================
    public void OnClickSetting()
    {
        if (Singleton<GameManager>.instance.isFeverTime)
        {
            return;
        }

        SoundManager.instance.PlayEffect(eEffectSoundType.TopButtonClick);

        // Pause
        Singleton<GameManager>.instance.SetGamePause();

        // Click handlers use fixed indexes into btnTPList: 0 settings, 1 gold plus, 2 volunteer, 3
        // ranking and 4 camera, so the list needs at least five tweens. Each tween is enabled
        // before it plays; its matching OnFinished handler rewinds and disables it.
        btnTPList[0].enabled = true;
        btnTPList[0].PlayForward();

        bool isComplete = Singleton<GameManager>.instance.GetTutorialCheck(eTutorialType.FirstSetting);

        // On the first visit the tutorial popup comes first; closing it marks the tutorial done
        // and opens the settings popup. The game stays paused until the settings popup closes.
        if (isComplete == false)
        {
            TutorialPopup popup = Singleton<PopupManager>.instance.Show<TutorialPopup>(false);
            popup.Init((int)eTutorialType.FirstSetting);

            popup.SetCloseCallback(() =>
            {
                Singleton<GameManager>.instance.SetTutorialCheck(eTutorialType.FirstSetting, true);

                SettingPopup settingPopup = Singleton<PopupManager>.instance.Show<SettingPopup>(true);
                settingPopup.SetCloseCallback(() =>
                {
                    // CloseCallback
                    Singleton<GameManager>.instance.SetGameResume();
                });
            });
        }
        else
        {
            SettingPopup popup = Singleton<PopupManager>.instance.Show<SettingPopup>(true);
            popup.SetCloseCallback(() =>
            {
                // CloseCallback
                Singleton<GameManager>.instance.SetGameResume();
            });
        }
    }

    public void OnClickGoldPlus()
    {
        if (Singleton<GameManager>.instance.isFeverTime)
        {
            return;
        }

        SoundManager.instance.PlayEffect(eEffectSoundType.TopButtonClick);

        // Unlike the other top buttons, this one does not pause the game; the shop delegate
        // decides what happens.
        btnTPList[1].enabled = true;
        btnTPList[1].PlayForward();

        // ShowShop Callback
        if (m_showShopCallback != null)
        {
            m_showShopCallback();
        }
    }

    /// <summary>
    /// This handler has no fever-time check, so it responds even during fever time.
    /// </summary>
    public void OnClickVolunteer()
    {
        SoundManager.instance.PlayEffect(eEffectSoundType.TopButtonClick);

        // Pause
        Singleton<GameManager>.instance.SetGamePause();

        btnTPList[2].enabled = true;
        btnTPList[2].PlayForward();

        CommonPopup popup = Singleton<PopupManager>.instance.Show<CommonPopup>(true);
        popup.Init(Singleton<LocalizeManager>.instance.Get("VoluntaryRetirement"), Singleton<LocalizeManager>.instance.Get("VoluntaryRetirementDesc"), string.Empty,
            () =>
            {
                // GameEndCallback
                if (m_gameEndCallback != null)
                {
                    // Confirming passes VolunteeredRetirement as both the end type and its int
                    // index, 17.
                    m_gameEndCallback(eGameEndType.VolunteeredRetirement, (int)eGameEndType.VolunteeredRetirement);
                }
            });
        // Resumes only if the game has not ended by the time the popup closes.
        popup.SetCloseCallback(() => { if (!Singleton<GameManager>.instance.isGameEnd) Singleton<GameManager>.instance.SetGameResume(); });
    }

    public void OnClickRanking()
    {
        if (Singleton<GameManager>.instance.isFeverTime)
        {
            return;
        }

        SoundManager.instance.PlayEffect(eEffectSoundType.TopButtonClick);

        // Pause
        Singleton<GameManager>.instance.SetGamePause();

        btnTPList[3].enabled = true;
        btnTPList[3].PlayForward();

        // Ranking Popup
        RankingPopup popup = Singleton<PopupManager>.instance.Show<RankingPopup>(true);
        popup.SetCloseCallback(() =>
        {
            // CloseCallback
            Singleton<GameManager>.instance.SetGameResume();
        });
    }

    public void OnClickCamera()
    {
        if (Singleton<GameManager>.instance.isFeverTime)
        {
            return;
        }

        // 이중 호출 방지 코드
        if (m_checkClickCamera)
            return;
        m_checkClickCamera = true;

        SoundManager.instance.PlayEffect(eEffectSoundType.TopButtonClick);
        SoundManager.instance.PlayEffect(eEffectSoundType.CameraClick);

        btnTPList[4].enabled = true;
        btnTPList[4].PlayForward();

        // If company's secret revealed, perform an action
        bool isGameEnd = Singleton<GameManager>.instance.CheckGameEnd(eGameEndType.CompanySecretSpill, (int)eGameEndType.CompanySecretSpill);
        if (isGameEnd == true)
        {
            m_checkClickCamera = false;

            if (m_gameEndCallback != null)
            {
                m_gameEndCallback(eGameEndType.CompanySecretSpill, (int)eGameEndType.CompanySecretSpill);
            }
            
            Singleton<GameManager>.instance.SetCompanySecretSpillEvent(true);
            Singleton<PluginManager>.instance.SetAchievement("YOUR_COMPANY_SECRET_ACHIEVEMENT_ID");
        }
        else
        {
            // The game stays paused from here until the screenshot popup is closed;
            // OnClickCameraConfirm receives the captured texture.
            Singleton<GameManager>.instance.SetGamePause();
            Singleton<PluginManager>.instance.ScreenShot(OnClickCameraConfirm);
        }
    }

    void OnClickCameraConfirm(Texture2D texture)
    {
        // Clearing the guard here allows the camera button to be used again once the screenshot
        // has arrived.
        m_checkClickCamera = false;

        // Screen Shot Popup
        ScreenShotPopup popup = Singleton<PopupManager>.instance.Show<ScreenShotPopup>(true);
        popup.Init(Singleton<LocalizeManager>.instance.Get("Camera"), texture);
        popup.SetCloseCallback(() =>
        {
            // CloseCallback
            Singleton<GameManager>.instance.SetGameResume();
        });
    }

    public void OnClickShop()
    {
        if (Singleton<GameManager>.instance.isFeverTime)
        {
            return;
        }

        // Plays MenuClick with no tween and no pause, unlike OnClickGoldPlus, which also opens the
        // shop.
        SoundManager.instance.PlayEffect(eEffectSoundType.MenuClick);

        // ShowShop Callback
        if (m_showShopCallback != null)
        {
            m_showShopCallback();
        }
    }

    // TweenPosition End
    public void OnFinishedClickSetting()
    {
        // Rewinding and disabling the tween lets the next click replay it from its start position.
        btnTPList[0].ResetToBeginning();
        btnTPList[0].enabled = false;
    }

    public void OnFinishedClickGoldPlus()
    {
        btnTPList[1].ResetToBeginning();
        btnTPList[1].enabled = false;
    }

    public void OnFinishedClickVolunteer()
    {
        btnTPList[2].ResetToBeginning();
        btnTPList[2].enabled = false;
    }

    public void OnFinishedClickRanking()
    {
        btnTPList[3].ResetToBeginning();
        btnTPList[3].enabled = false;
    }

    public void OnFinishedClickCamera()
    {
        btnTPList[4].ResetToBeginning();
        btnTPList[4].enabled = false;
    }
}
