/*
 * Shows a general message dialog with a title, one or two description lines and a chosen button
 * layout, and runs an optional action when OK is pressed before closing. The shorter Init
 * overloads forward to the full one with defaults: no sub description, no OK action, close button
 * shown and one button.
 */
using UnityEngine;

public class CommonPopup : UIBase
{
    public enum ButtonType
    {
        None,
        One,
        Two,
    }

    public GameObject btnCloseObj;

    public GameObject btnOne;
    public GameObject btnTwo;
    public GameObject descOne;
    public GameObject descTwo;

    public UILabel titleLabel;
    public UILabel okLabel;
    public UILabel okLabel2;
    public UILabel cancelLabel;

    /// <summary>
    /// Replaced on every Init call, so a reused popup drops its earlier action; ClickOk checks it
    /// for null.
    /// </summary>
    private System.Action m_clickOkCallback;
    
    public void Init(string title, string desc)
    {
        Init(title, desc, string.Empty, null, true, ButtonType.One);
    }

    public void Init(string title, string desc, string subDesc)
    {
        Init(title, desc, subDesc, null, true, ButtonType.One);
    }

    public void Init(string title, string desc, string subDesc, System.Action clickOkCallback)
    {
        Init(title, desc,  subDesc, clickOkCallback, true, ButtonType.One);
    }

    public void Init(string title, string desc, string subDesc, System.Action clickOkCallback, bool closeBtnEnable)
    {
        Init(title, desc,  subDesc, clickOkCallback, closeBtnEnable, ButtonType.One);
    }
    

    public void Init(string title, string desc, string subDesc, System.Action clickOkCallback, ButtonType buttonType)
    {
        Init(title, desc,  subDesc, clickOkCallback, true, buttonType);
    }

    public void Init(string title, string desc, string subDesc, System.Action clickOkCallback, bool closeBtnEnable, ButtonType buttonType)
    {
        SoundManager.instance.PlayEffect(eEffectSoundType.PopupOpen);

        titleLabel.text = title;

        okLabel.text = Singleton<LocalizeManager>.instance.Get("Confirm");
        okLabel2.text = Singleton<LocalizeManager>.instance.Get("Confirm");
        cancelLabel.text = Singleton<LocalizeManager>.instance.Get("Cancel");

        m_clickOkCallback = clickOkCallback;

        // Both layouts and both button sets are hidden first, so each Init shows only the ones
        // selected below, even on a popup that was already set up.
        btnOne.SetActive(false);
        btnTwo.SetActive(false);
        descOne.SetActive(false);
        descTwo.SetActive(false);

        // An empty or null subDesc picks the single-label layout. Otherwise desc goes into the
        // first label of the two-label layout and subDesc into the second, in the order
        // GetComponentsInChildren returns them. The length checks allow for fewer labels.
        if (string.IsNullOrEmpty(subDesc))
        {
            descOne.SetActive(true);

            UILabel uilbl = descOne.GetComponentInChildren<UILabel>();
            uilbl.text = desc;
        }
        else
        {
            descTwo.SetActive(true);

            UILabel[] uilbl = descTwo.GetComponentsInChildren<UILabel>();

            if (uilbl.Length > 0)
                uilbl[0].text = desc;
            if (uilbl.Length > 1)
                uilbl[1].text = subDesc;
        }

        // ButtonType.None matches no case and leaves both button sets hidden.
        switch (buttonType)
        {
            case ButtonType.One:
                btnOne.SetActive(true);
                break;
            case ButtonType.Two:
                btnTwo.SetActive(true);
                break;
        }

        // Passing true does nothing here, so the close button keeps whatever active state it
        // already has.
        if (closeBtnEnable == false)
        {
            btnCloseObj.SetActive(false);
        }
    }

    /// <summary>
    /// The action runs before Close, so it executes while the popup is still open.
    /// </summary>
    public void ClickOk()
    {
        if(m_clickOkCallback != null)
        {
            m_clickOkCallback();
        }

        Close();
    }
}
