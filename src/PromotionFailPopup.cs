/*
 * Promotion-failure popup with a timed reveal. Awake hides the popup group, and Init sets the
 * texts and shows the first screen effect. ShowScreenEffect02 follows after 1 s, and 2.2 s after
 * that the second effect is hidden, the group is shown and the failure sound plays.
 */
using UnityEngine;

public class PromotionFailPopup : UIBase
{
    public UILabel titleLabel;
    public UILabel descLabel;

    public UISprite screenEffect01;
    public UISprite screenEffect02;
    public GameObject popupGroup;

    void Awake()
    {
        popupGroup.SetActive(false);
    }

    public void Init(string title, string desc, string imgPath)
    {
        SoundManager.instance.PlayEffect(eEffectSoundType.PopupOpen);

        titleLabel.text = title;
        descLabel.text = desc;

        screenEffect01.gameObject.SetActive(true);

        Invoke("ShowScreenEffect02", 1f);
    }

    void ShowScreenEffect02()
    {
        screenEffect02.gameObject.SetActive(true);
        Invoke("OnFinishedScreenEffect02", 2.2f);
    }

    void OnFinishedScreenEffect02()
    {
        screenEffect02.gameObject.SetActive(false);
        popupGroup.SetActive(true);

        SoundManager.instance.PlayEffect(eEffectSoundType.PromotionFail);
    }
}
