/*
 * Presents a story event as a two-choice prompt with an animated questioner sprite and reward or
 * cost text on each button, and reports the player's choice through callbacks. Init reads the
 * event data, formats every label with one grade name and appends money amounts. Update flips the
 * character between two frames. OK is refused with a timed alert when a cost exceeds the player's
 * money. Cancel can count as a negative answer and end the game through the callback set by
 * SetGameEndCallback.
 */
using UnityEngine;
using System.Collections.Generic;

public class EventStoryPopup : UIBase
{
    public UILabel titleLabel;
    public UILabel storyLabel;
    public UILabel subDescLabel;

    public UILabel buttonOkLabel;
    public UILabel buttonCancelLabel;

    public UILabel buttonOkAlertLabel;
    public UILabel buttonCancelAlertLabel;

    public UISprite character;
    public UISprite iconSprite;

    public GameObject btnOkAlert;
    public TweenPosition m_btnOkAlertTP;
    public TweenAlpha m_btnOkAlertTA;

    public GameObject btnCancelAlert;
    public TweenPosition m_btnCancelAlertTP;

    /// <summary>
    /// A sprite name prefix built in Init; Update appends _1 or _2 to it.
    /// </summary>
    private string m_characterImgPath = string.Empty;     
    private int m_characterImgIndex;                      

    /// <summary>
    /// The first value counts time since the last frame swap and the second is the threshold. Both
    /// start at 0, so the first swap happens on the second Update, once some delta time has been
    /// added.
    /// </summary>
    private float m_characterTime = 0;                    
    private float m_characterPassTime;                    

    /// <summary>
    /// Each flag blocks repeated presses. OK is reopened only by ResetBtnOkAlert after a refused
    /// click, and nothing in this class clears the cancel flag.
    /// </summary>
    private bool m_isClickOk        = false;
    private bool m_isClickCancel    = false;

    /// <summary>
    /// True when the event's questioner grade equals the player's own grade; such cancels are not
    /// counted as negative answers.
    /// </summary>
    private bool m_isSelfQuestion   = false;

    private int m_index;
    private string m_gradeName = string.Empty;

    public delegate void ClickOkCallback(int _index, string _gradeName);
    private ClickOkCallback m_clickOkCallback;

    public delegate void ClickCancelCallback(int _index, string _gradeName);
    private ClickCancelCallback m_clickCancelCallback;

    public delegate void GameEndCallback(eGameEndType _type, int _index);
    private GameEndCallback m_gameEndCallback;

    private Dictionary<int, float> m_okRewardList;
    private Dictionary<int, float> m_cancelRewardList;

    void Awake()
    {
        m_characterImgIndex = 1;
    }

    void Update()
    {
        // After a swap, the timer restarts at this frame's delta and the threshold becomes that
        // delta plus 0.4. The next swap therefore comes once about 0.4 more seconds have
        // accumulated, giving the two-frame loop.
        if (m_characterTime > m_characterPassTime)
        {                           
            character.spriteName = m_characterImgPath + "_" + m_characterImgIndex;
            character.MakePixelPerfect_x5();
            // The scale of 2 is applied after pixel-perfect sizing, so the shown size depends on
            // both steps.
            character.transform.localScale = new Vector3(2,2,2);
                        
            m_characterImgIndex++;
            if (m_characterImgIndex > 2)
            {
                m_characterImgIndex = 1;
            }
                                  
            m_characterTime     = Time.deltaTime; 
            m_characterPassTime = Time.deltaTime + 0.4f; // 0.4 초 
        }
        else
        {
            m_characterTime += Time.deltaTime;           
        }
    }

    public void Init(int index, string charImgPath, ClickOkCallback clickOkCallback, ClickCancelCallback clickCancelCallback)
    { 
        SoundManager.instance.PlayEffect(eEffectSoundType.PopupOpen);

        m_index = index;

        EventStoryData data = Singleton<GameManager>.instance.GetEventStoryData(m_index);

        // The grade name defaults to the player's grade; for low-rank events it is replaced by the
        // grade of the randomly chosen questioner. Every story string below fills {0} with this
        // name.
        m_gradeName = Singleton<LocalizeManager>.instance.Get(string.Format("GradeName{0:00}", Singleton<GameManager>.instance.myPlayerInfo.grade));

        if (data.rankType == (int)eRankType.LowRank)
        {
            m_gradeName = Singleton<LocalizeManager>.instance.Get(string.Format("GradeName{0:00}", data.randomQuestioner));
        }
        
        string title = Singleton<LocalizeManager>.instance.Get(string.Format("EventStoryTitle{0:00}", data.index));
        titleLabel.text = string.Format(title, m_gradeName);

        string desc = Singleton<LocalizeManager>.instance.Get(string.Format("EventStoryDesc{0:00}", data.index));
        storyLabel.text = string.Format(desc, m_gradeName);

        string subDesc = Singleton<LocalizeManager>.instance.Get(string.Format("EventStorySubDesc{0:00}", data.index));
        subDescLabel.text = string.Format(subDesc, m_gradeName); 
        
        string okLabel = Singleton<LocalizeManager>.instance.Get(string.Format("EventStoryOkLabel{0:00}", data.index));
        buttonOkLabel.text = string.Format(okLabel, m_gradeName);

        string cancelLabel = Singleton<LocalizeManager>.instance.Get(string.Format("EventStoryCancelLabel{0:00}", data.index));
        buttonCancelLabel.text = string.Format(cancelLabel, m_gradeName);

        buttonOkAlertLabel.text = Singleton<LocalizeManager>.instance.Get("LackOfMoneyAlert"); 
        buttonCancelAlertLabel.text = Singleton<LocalizeManager>.instance.Get("LackOfMoneyAlert"); 

        // Kept for OnClickOk, which checks the cost entries against the player's money.
        m_okRewardList     = data.okRewardList;
        m_cancelRewardList = data.cancelRewardList;

        m_isSelfQuestion = (data.randomQuestioner == Singleton<GameManager>.instance.myPlayerInfo.grade);

        m_clickOkCallback     = clickOkCallback;
        m_clickCancelCallback = clickCancelCallback;

        // Hidden first and turned on only by an icon reward; with several icon rewards, the last
        // one in the list sets the sprite.
        iconSprite.gameObject.SetActive(false);    

        foreach (int key in m_okRewardList.Keys)
        {
            float value = m_okRewardList[key];
            int intValue = (int)value;

            switch ((eOkRewardType)key)
            {
                case eOkRewardType.PlusMoney:
                    // Amounts are truncated to int before being appended after the localized
                    // button text, so a value of 150.7 appends the PlusMoney text with 150.
                    buttonOkLabel.text += string.Format(Singleton<LocalizeManager>.instance.Get("PlusMoney"), intValue);
                    break;
                case eOkRewardType.MinusMoney:
                // BuyLotto shows the same minus-money text as MinusMoney, with its value as the
                // price.
                case eOkRewardType.BuyLotto:
                    buttonOkLabel.text += string.Format(Singleton<LocalizeManager>.instance.Get("MinusMoney"), intValue);
                   
                    break;
               
                case eOkRewardType.BuyCar:
                    iconSprite.gameObject.SetActive(true);
                    iconSprite.spriteName = "CarIcon";
                    iconSprite.MakePixelPerfect_x5();
                                     
                    break;
                case eOkRewardType.GetMarried:
                    iconSprite.gameObject.SetActive(true);
                    iconSprite.spriteName = "MarryIcon";
                    iconSprite.MakePixelPerfect_x5();

                    break;
                case eOkRewardType.BuyHouse:
                    iconSprite.gameObject.SetActive(true);
                    iconSprite.spriteName = "HouseIcon";
                    iconSprite.MakePixelPerfect_x5();

                    break;
                case eOkRewardType.GoodIconSNS:
                case eOkRewardType.GoodIconReview:
                    iconSprite.gameObject.SetActive(true);
                    iconSprite.spriteName = "GoodIcon";
                    iconSprite.MakePixelPerfect_x5();
                    break;
                case eOkRewardType.GoodIconBonus:
                    iconSprite.gameObject.SetActive(true);
                    iconSprite.spriteName = "GoodIcon";
                    iconSprite.MakePixelPerfect_x5();
                    break;
            }
        }

        foreach (int key in m_cancelRewardList.Keys)
        {
            float value = m_cancelRewardList[key];
            int intValue = (int)value;

            switch ((eCancelRewardType)key)
            {
                case eCancelRewardType.PlusMoney:
                    buttonCancelLabel.text += string.Format(Singleton<LocalizeManager>.instance.Get("PlusMoney"), intValue);
                    break;
                case eCancelRewardType.MinusMoney:
                    buttonCancelLabel.text += string.Format(Singleton<LocalizeManager>.instance.Get("MinusMoney"), intValue);
                    break;
            }
        }

        // charImgPath is a format string whose {0} becomes 01; Update then adds _1 or _2 to the
        // result.
        m_characterImgPath = string.Format(charImgPath, "01");

        // The alert tweens start from the alert buttons' current positions, so each replay in
        // OnClickOk begins where the buttons sit now.
        m_btnOkAlertTP.from = btnOkAlert.transform.localPosition;
        m_btnCancelAlertTP.from = btnCancelAlert.transform.localPosition;
    }

    public void SetGameEndCallback(GameEndCallback callback)
    {
        m_gameEndCallback = callback;
    }

    public void OnClickOk()
    { 
        if (m_isClickOk)
            return;

        m_isClickOk = true;

        // Each cost is compared with the money on its own, not summed. With 500 money, a BuyCar of
        // 300 passes but a MinusMoney of 600 blocks OK because 500 < 600.
        bool possible = true;
        foreach(int key in m_okRewardList.Keys)
        {
            float value = m_okRewardList[key];

            switch((eOkRewardType)key)
            {
                case eOkRewardType.BuyCar:
                case eOkRewardType.GetMarried:
                case eOkRewardType.BuyHouse:
                case eOkRewardType.BuyLotto:
                case eOkRewardType.StudentLoan:
                case eOkRewardType.MinusMoney:
                    if(Singleton<GameManager>.instance.myPlayerInfo.money < (int)value)
                    {
                        possible = false;
                    }
                    break;
            }
        }

        // On success m_isClickOk stays true, so later OK presses are ignored for the life of this
        // popup.
        if (possible == true)
        { 
            if (m_clickOkCallback != null)
                m_clickOkCallback(m_index, m_gradeName);
        }
        else
        {
            m_btnOkAlertTP.gameObject.SetActive(true);
            m_btnOkAlertTP.ResetToBeginning();
            m_btnOkAlertTP.PlayForward();

            m_btnOkAlertTA.ResetToBeginning();
            m_btnOkAlertTA.PlayForward();

            // After two seconds ResetBtnOkAlert hides the alert and clears the flag so OK can be
            // tried again; Invoke finds it by this exact method name.
            Invoke("ResetBtnOkAlert", 2);
        }
    }

    public void OnClickCancel()
    {
        if (m_isClickCancel)
            return;

        m_isClickCancel = true;

        // Only a cancel to a question from another grade counts toward the negative answer limit.
        if (m_isSelfQuestion == false)
        {
            Singleton<GameManager>.instance.myPlayerInfo.AddNegativeAnswerCount();
        }

        // Once the count reaches the configured limit, it is reset whether or not the game ends.
        // If the game ends and an end callback is set, that callback takes the place of the cancel
        // callback and the popup closes. With no end callback, the normal cancel path runs.
        if (Singleton<GameManager>.instance.myPlayerInfo.negativeAnswerCount >= Singleton<GameManager>.instance.etcData.negativeAnswerCheckNum)
        {
            Singleton<GameManager>.instance.myPlayerInfo.ResetNegativeAnswerCount();

            if (Singleton<GameManager>.instance.CheckGameEnd(eGameEndType.NegativeAnswer, (int)eGameEndType.NegativeAnswer))
            {
                if (m_gameEndCallback != null)
                {
                    m_gameEndCallback(eGameEndType.NegativeAnswer, (int)eGameEndType.NegativeAnswer);

                    Close();
                    return;
                }
            }
        }

        if (m_clickCancelCallback != null)
            m_clickCancelCallback(m_index, m_gradeName);
    }

    void ResetBtnOkAlert()
    {
        m_isClickOk = false;
        m_btnOkAlertTP.gameObject.SetActive(false);
    }
}
