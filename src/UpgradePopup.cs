/*
 * Upgrade menu with five category buttons whose labels Start localizes. Each handler plays a click
 * sound, records this popup in the history, hides it, and opens UpgradeViewPopup for its category
 * with the refresh action stored through SetUITopRefreshCallback. Leadership first checks the
 * player's best grade and may show an info popup instead. If SetUITopRefreshCallback was never
 * called, the views receive a null action.
 */
using UnityEngine;

public class UpgradePopup : UIBase 
{
	//-----------------------------------------------------------------------------
	// 변수
	//-----------------------------------------------------------------------------
    public UILabel titleLabel;
    public UILabel btnAdventureLabel;
    public UILabel btnWorkLabel;
    public UILabel btnTalkingLabel;
    public UILabel btnHealthLabel;
    public UILabel btnLeaderShipLabel;
    
	/// <summary>
	/// Refresh action passed unchanged to each UpgradeViewPopup opened from here; null until it is
	/// set.
	/// </summary>
	System.Action m_refreshAction;
	
	//-----------------------------------------------------------------------------
	// 콜백
	//-----------------------------------------------------------------------------
    public void Start() 
    {
		SoundManager.instance.PlayEffect(eEffectSoundType.PopupOpen);
		titleLabel.text = Singleton<LocalizeManager>.instance.Get("Upgrade");
        btnAdventureLabel.text = Singleton<LocalizeManager>.instance.Get("UpgradeAdventure");
        btnWorkLabel.text = Singleton<LocalizeManager>.instance.Get("UpgradeWork");
        btnTalkingLabel.text = Singleton<LocalizeManager>.instance.Get("UpgradeTalking");
        btnHealthLabel.text = Singleton<LocalizeManager>.instance.Get("UpgradeHP");
        btnLeaderShipLabel.text = Singleton<LocalizeManager>.instance.Get("UpgradeLeaderShip");
    }
	
	//-----------------------------------------------------------------------------
	// 이벤트 함수
	//-----------------------------------------------------------------------------
    public void OnClickAdventure()
    {
		SoundManager.instance.PlayEffect(eEffectSoundType.MenuClick);
        // History is recorded before Hide and Show so that going back from the view reopens this
        // menu.
        Singleton<PopupManager>.instance.AddHistoryPopup(this.gameObject);
        Hide();
        // Adventure, Work, Talking and Health pass true to Show, while OnClickLeaderShip passes
        // false.
        UpgradeViewPopup upgradeViewPopup = Singleton<PopupManager>.instance.Show<UpgradeViewPopup>(true);
        upgradeViewPopup.Init(eUpgradeButtonType.Adventure, m_refreshAction);
    }

    public void OnClickWork()
    {
		SoundManager.instance.PlayEffect(eEffectSoundType.MenuClick);
        Singleton<PopupManager>.instance.AddHistoryPopup(this.gameObject);
        Hide();
        UpgradeViewPopup upgradeViewPopup = Singleton<PopupManager>.instance.Show<UpgradeViewPopup>(true);
        upgradeViewPopup.Init(eUpgradeButtonType.Work, m_refreshAction);
    }

    public void OnClickTalking()
    {
		SoundManager.instance.PlayEffect(eEffectSoundType.MenuClick);
        Singleton<PopupManager>.instance.AddHistoryPopup(this.gameObject);
        Hide();
        UpgradeViewPopup upgradeViewPopup = Singleton<PopupManager>.instance.Show<UpgradeViewPopup>(true);
        upgradeViewPopup.Init(eUpgradeButtonType.Talking, m_refreshAction);
    }

    public void OnClickHealth()
    {
		SoundManager.instance.PlayEffect(eEffectSoundType.MenuClick);
        Singleton<PopupManager>.instance.AddHistoryPopup(this.gameObject);
        Hide();
        UpgradeViewPopup upgradeViewPopup = Singleton<PopupManager>.instance.Show<UpgradeViewPopup>(true);
        upgradeViewPopup.Init(eUpgradeButtonType.Health, m_refreshAction);
    }

    public void OnClickLeaderShip()
    {
		SoundManager.instance.PlayEffect(eEffectSoundType.MenuClick);
        
        // Leadership is locked below best-score grade DeputyGeneralManager. The player gets an info popup and this
        // menu stays open, with no history entry.
        if(Singleton<GameManager>.instance.myPlayerInfo.highScoreGrade < (int)eGrade.DeputyGeneralManager)
        {
            // The info popup opens on top of this menu without hiding it.
            CommonPopup commonPopup = Singleton<PopupManager>.instance.Show<CommonPopup>(false);
            commonPopup.Init(Singleton<LocalizeManager>.instance.Get("UpgradeLeaderShipDisabledTitle")
                , Singleton<LocalizeManager>.instance.Get("UpgradeLeaderShipDisabledDesc"));
            return;
        }

        Singleton<PopupManager>.instance.AddHistoryPopup(this.gameObject);
        Hide();
        // Reached only when the grade check above passes.
        UpgradeViewPopup upgradeViewPopup = Singleton<PopupManager>.instance.Show<UpgradeViewPopup>(false);
        upgradeViewPopup.Init(eUpgradeButtonType.LeaderShip, m_refreshAction);
    }
	
	//-----------------------------------------------------------------------------
	// 기타 함수
	//-----------------------------------------------------------------------------
    public void SetUITopRefreshCallback(System.Action refreshAction)
    {
		// A later call replaces the stored action. Views already open keep the action they were
		// given when opened.
		m_refreshAction = refreshAction;
    }
}
