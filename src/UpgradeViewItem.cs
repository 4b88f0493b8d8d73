/*
 * Shows one purchasable upgrade row. Init fills the title and the localized buy and price text,
 * picks a button and background sprite pair from the row index, stores the click callback and
 * shows the ready group. A click plays the menu sound and hands the stored index and type back to
 * that callback. SetComplete switches the row to its finished look, and SetEnable dims or restores
 * the buy button.
 */
using UnityEngine;
using System;

public class UpgradeViewItem : MonoBehaviour {
    public UILabel titleLabel;
    public UILabel priceLabel;
    public UILabel buyLabel;
    public UIButton btnBuy;
    public UISprite backSprite;

    public GameObject m_readyGroup;
    public GameObject m_completeGroup;

    private int m_index;
    private eUpgradeButtonType m_type;
    /// <summary>
    /// Set by Init; while it is still null, a click only plays the sound.
    /// </summary>
    private Action<int, eUpgradeButtonType> m_onClickAction; // (index, eUpgradeButtonType)

    public void Init(int index, int backImgRandomNum, eUpgradeButtonType type, string title, string requireMoney, Action<int, eUpgradeButtonType> onClickAction) {
        m_index = index;
        m_type = type;
        titleLabel.text = title;
        buyLabel.text = Singleton<LocalizeManager>.instance.Get("Buy");
        priceLabel.text = Singleton<LocalizeManager>.instance.Get("Price") + " : " + requireMoney;
        m_onClickAction = onClickAction;

        UISprite btnSprite = btnBuy.GetComponent<UISprite>();
        // Cycles the four sprite pairs by row index offset by the random number, so neighbouring
        // rows differ; e.g. index 5 with 2 gives 7 % 4 = 3, which picks Btn_Confirm with
        // UpgradeBack04. A negative sum gives a negative remainder that no case matches, so the
        // previous sprites stay.
        switch ((index + backImgRandomNum) % 4) {
            case 0:
                btnSprite.spriteName = "Btn_Pink";
                backSprite.spriteName = "UpgradeBack01";
                break;
            case 1:
                btnSprite.spriteName = "Btn_Cancel";
                backSprite.spriteName = "UpgradeBack02";
                break;
            case 2:
                btnSprite.spriteName = "Btn_Ok";
                backSprite.spriteName = "UpgradeBack03";
                break;
            case 3:
                btnSprite.spriteName = "Btn_Confirm";
                backSprite.spriteName = "UpgradeBack04";
                break;
        }

        // Init always resets the row to ready, so SetComplete has to be called after it.
        m_readyGroup.SetActive(true);
        m_completeGroup.SetActive(false);
    }

    public void OnClickScrollViewItem() {
        SoundManager.instance.PlayEffect(eEffectSoundType.MenuClick);
        if (m_onClickAction != null) {
            m_onClickAction(m_index, m_type);
        }
    }

    public void SetComplete(bool isComplete) {
        // Both groups are hidden first so that each branch turns on only the group it needs.
        m_readyGroup.SetActive(false);
        m_completeGroup.SetActive(false);
        if (isComplete) {
            priceLabel.gameObject.SetActive(false);
            btnBuy.gameObject.SetActive(false);
            m_completeGroup.SetActive(true);
            // Moves and resizes the title into the space left by the hidden price and button.
            Vector3 titlePos = titleLabel.transform.localPosition;
            titlePos.x = -48;
            titlePos.y = 0;
            titleLabel.transform.localPosition = titlePos;
            // The aspect lock is released so width and height can both be set, then tied to height
            // again.
            titleLabel.keepAspectRatio = UIWidget.AspectRatioSource.Free;
            titleLabel.width = 300;
            titleLabel.height = 80;
            titleLabel.keepAspectRatio = UIWidget.AspectRatioSource.BasedOnHeight;
        }
        else {
            m_readyGroup.SetActive(true);
            btnBuy.gameObject.SetActive(true);
        }
    }

    private void SetActive(bool isAtctive) {
        if (isAtctive) {
            btnBuy.gameObject.SetActive(true);
        }
        else {
            btnBuy.gameObject.SetActive(false);
        }
    }

    public void SetEnable(bool isEnable) {
        // The scale component and the child label are optional and are skipped when missing, while
        // the UIButton itself is always toggled.
        UIButtonScale btnScale = btnBuy.GetComponent<UIButtonScale>();
        UILabel btnLabel = btnBuy.GetComponentInChildren<UILabel>();
        if (isEnable) {
            btnBuy.enabled = true;
            if (btnScale != null)
                btnScale.enabled = true;

            if (btnLabel != null)
                btnLabel.color = Color.white;
        }
        else {
            // The button object stays visible; the gray label is the visible cue that it is
            // disabled.
            btnBuy.enabled = false;
            if (btnScale != null)
                btnScale.enabled = false;

            if (btnLabel != null)
                btnLabel.color = Color.gray;
        }
    }
}
