/*
 * Shows a confirmation popup for starting an adventure, with the remaining count and, when the
 * game asks for it, a countdown to the next charge. Init fills the labels, stores the OK callback
 * and shows one of the two groups; Update ticks the countdown once a second only while
 * m_isCheckTime is set; OnClickOk runs the stored callback.
 */
using UnityEngine;
using System;

public class AdventureConfirmPopup : UIBase {

    public UILabel titleLabel;
    public UILabel descLabel;

    public UILabel descLable2;
    public UILabel subDescLabel;

    public GameObject oneGroup;
    public GameObject twoGroup;

    /// <summary>
    /// Set by Init; Update does nothing while it is false, and clears it itself once the countdown
    /// has shown 00:00.
    /// </summary>
    private bool m_isCheckTime = false;
    private int m_remainMinute;
    private int m_remainSecend;
    
    private float m_time;
    private float m_passTime;

    private string m_nextToChargingStr;

    private Action m_clickOkAction;

	public void Init(string title, Action clickOkAction) {
        SoundManager.instance.PlayEffect(eEffectSoundType.PopupOpen);

        m_clickOkAction = clickOkAction;     

        titleLabel.text = title;

        string msg = Singleton<LocalizeManager>.instance.Get("DoYouWantToStartAdventure");
        string numStr = Singleton<LocalizeManager>.instance.Get("RemainCount");
        msg += "\n" + string.Format(numStr, Singleton<GameManager>.instance.myPlayerInfo.numOfPossibleAdventure);
        descLabel.text = msg;
        descLable2.text = msg;

        m_nextToChargingStr = Singleton<LocalizeManager>.instance.Get("NextToCharging");

        oneGroup.SetActive(false);
        twoGroup.SetActive(false);

        if (Singleton<GameManager>.instance.isCheckAdventureTime == true) {
            // 시간체크
            m_isCheckTime = true;

            twoGroup.SetActive(true);

            m_time = Time.deltaTime;
            m_passTime = Time.deltaTime;

            // Only the Minutes and Seconds parts of the span are kept, so whole hours are dropped;
            // a charge time already past gives negative parts, which Update shows at once as
            // 00:00.
            var span = Singleton<GameManager>.instance.adventureChargeTime - DateTime.Now;
            m_remainMinute = span.Minutes;
            m_remainSecend = span.Seconds;     
        }
        else {
            m_isCheckTime = false;

            oneGroup.SetActive(true);
        }        
    }

    void Update() {
         if (m_isCheckTime == false) {
            return;
        }

        // Both timers start equal, so the first label update comes on the second frame; after that
        // m_passTime is set one second ahead of m_time.
        if (m_time > m_passTime) {
            if (m_remainMinute >= 0 && m_remainSecend >= 0) {
                subDescLabel.text = m_nextToChargingStr + string.Format(" {0:00}:{1:00}", m_remainMinute, m_remainSecend);

                // Example: 01:00 is shown, the seconds go to -1 and wrap to 00:59 for the next
                // tick; after 00:00 the minute drops to -1, and the next tick takes the else
                // branch and stops.
                m_remainSecend--;
                if (m_remainSecend < 0) {
                    m_remainMinute--;
                    m_remainSecend = 59;
                }
            }
            else {
                subDescLabel.text = m_nextToChargingStr + " 00:00";
                m_isCheckTime = false;                
            }

            m_time = Time.deltaTime;
            m_passTime = Time.deltaTime + 1.0f;
        }
        else {
            m_time += Time.deltaTime;
        }
    }	

    public void OnClickOk() {
        SoundManager.instance.PlayEffect(eEffectSoundType.ButtonOk);

        if (m_clickOkAction != null) {
            m_clickOkAction();
        }
    }
}
