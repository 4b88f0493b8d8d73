using UnityEngine;

public class ObleFenPopup : UIBase
{
    public UILabel m_title;
    public UILabel m_btnDontHearLabel;
    public UILabel m_btnDontSeominMonsters;
    public UILabel m_btnBattlePopLabel;
    public UILabel m_btnObleFenLabel;
    public UILabel m_text;

    void Start()
    {
        m_title.text = LocalizeManager.instance.Get("ObleFenGames");
        m_btnDontHearLabel.text = LocalizeManager.instance.Get("ObleFenDontHear");
        m_btnDontSeominMonsters.text = LocalizeManager.instance.Get("ObleFenSeominMonsters");
        m_btnBattlePopLabel.text = LocalizeManager.instance.Get("ObleFenBattlePop");
        m_btnObleFenLabel.text = LocalizeManager.instance.Get("ObleFenNext");
        m_text.text = LocalizeManager.instance.Get("ObleFenThankYou");
    }

    public void OnClickBtnObleFen()
    {
        SoundManager.instance.PlayEffect(eEffectSoundType.ButtonOk);
        // Opens a web address rather than a store link, unlike the other three handlers.
        Application.OpenURL("https://studio.example/games");
    }

    public void OnClickBtnDontHear()
    {
        SoundManager.instance.PlayEffect(eEffectSoundType.ButtonOk);
        Application.OpenURL("market://details?id=com.oblefen.DontHear_en");
    }

    public void OnClickBtnSeominMonsters()
    {
        SoundManager.instance.PlayEffect(eEffectSoundType.ButtonOk);        
        Application.OpenURL("market://details?id=com.oblefen.SeominMonsters_en");
    }

    public void OnClickBtnBattlePop()
    {
        SoundManager.instance.PlayEffect(eEffectSoundType.ButtonOk);        
        Application.OpenURL("market://details?id=com.oblefen.SummonsPop");
    }
}
