/*
 * Popup for a timed part-time job. If GameManager reports a cooldown, Init hides the OK button and
 * Update counts the remaining time down on the charge label about once per second, bringing the
 * button back when the time runs out. OnClickOk invokes the action given to Init, then swaps the
 * button for a connecting message.
 */
using UnityEngine;

public class PartTimeJobPopup : UIBase
{
    public UILabel titleLabel;
    public UILabel descLabel;
    public UILabel chargeLabel;
    public UISprite btnOkSprie;

    private bool m_isCheckTime;
    private int m_remainMinute;
    private int m_remainSecend;
    private float m_time;
    private float m_passTime;

    System.Action m_clickOkAction;

    public void Init(System.Action clickOkAction)
    {
        SoundManager.instance.PlayEffect(eEffectSoundType.PopupOpen);

        m_clickOkAction = clickOkAction;

        titleLabel.text = LocalizeManager.instance.Get("PartTimeWork");
        descLabel.text = LocalizeManager.instance.Get("PartTimeWorkDesc");

        if(GameManager.instance.isCheckPartTimeJobTime == true)
        {
            chargeLabel.gameObject.SetActive(true);
            btnOkSprie.gameObject.SetActive(false);
            m_isCheckTime = true;

            // Both timers start equal, so the first Update only accumulates time; the first label
            // update comes on the frame after.
            m_time = Time.deltaTime;
            m_passTime = Time.deltaTime;

            var remainTime = GameManager.instance.partTimeJobChargeTime - System.DateTime.Now;
            // TimeSpan.Minutes and Seconds are components, not totals, so any whole hours in the
            // remaining span are not part of the countdown.
            m_remainMinute = remainTime.Minutes;
            m_remainSecend = remainTime.Seconds;
        }
        else
        {
            chargeLabel.gameObject.SetActive(false);
            btnOkSprie.gameObject.SetActive(true);
        }
    }

    void Update()
    {
        if (m_isCheckTime == false)
            return;

        // m_time accumulates frame time until it passes m_passTime, which is reset to one second
        // past the current frame, giving roughly one tick per second.
        if (m_time > m_passTime)
        {
            if( m_remainMinute >= 0 && m_remainSecend >= 0 )
            {
                chargeLabel.text = LocalizeManager.instance.Get("NextToPartTimeWork");
                chargeLabel.text += string.Format(" {0:00}:{1:00}", m_remainMinute, m_remainSecend);
                m_remainSecend -= 1;

                // Example: 01:00 is shown and the seconds drop to -1, so the time becomes 0 min 59
                // s. After 00:00 is shown the minutes become -1, and the next tick takes the else
                // branch and brings the button back.
                if(m_remainSecend < 0)
                {
                    m_remainMinute -= 1;
                    m_remainSecend = 59;
                }
            }
            else
            {
                chargeLabel.text = LocalizeManager.instance.Get("NextToPartTimeWork");
                chargeLabel.text += " 00:00";
                chargeLabel.gameObject.SetActive(false);
                btnOkSprie.gameObject.SetActive(true);

                m_isCheckTime = false;
            }

            m_time = Time.deltaTime;
            m_passTime = Time.deltaTime + 1f;
        }
        else
        {
            m_time += Time.deltaTime;
        }
    }

    public void OnClickOk()
    {
        if (m_clickOkAction != null)
            m_clickOkAction();

        btnOkSprie.gameObject.SetActive(false);
        chargeLabel.gameObject.SetActive(true);
        chargeLabel.text = LocalizeManager.instance.Get("Connecting");
    }
}
