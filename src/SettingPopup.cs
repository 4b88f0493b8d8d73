using UnityEngine;

/// <summary>
/// Settings menu opened from UITop: sound on/off, language, tutorials, credits, other games and
/// load from server. Each sub popup is shown with this one kept in the history list, so closing
/// it comes back here.
/// </summary>
public class SettingPopup : UIBase
{
    //-----------------------------------------------------------------------------
    // 변수
    //-----------------------------------------------------------------------------
    public UILabel titleLabel;
    public UILabel btnSoundLabel;
    public UILabel btnLanguageLabel;
    public UILabel btnTutorialLabel;
    public UILabel btnCreditsLabel;
    public UILabel btnOtherGamesLabel;
    public UILabel btnLoadFromServerLabel;

    //-----------------------------------------------------------------------------
    // 콜백
    //-----------------------------------------------------------------------------
    public void Start()
    {
        SoundManager.instance.PlayEffect(eEffectSoundType.PopupOpen);
        titleLabel.text = Singleton<LocalizeManager>.instance.Get("Setting");
        btnLanguageLabel.text = Singleton<LocalizeManager>.instance.Get("ChangeLanguage");
        btnTutorialLabel.text = Singleton<LocalizeManager>.instance.Get("TutorialSeeAgain");
        btnCreditsLabel.text = Singleton<LocalizeManager>.instance.Get("Credits");
        btnOtherGamesLabel.text = Singleton<LocalizeManager>.instance.Get("ObleFenGames");
        btnLoadFromServerLabel.text = Singleton<LocalizeManager>.instance.Get("LoadFromServer");
        RefreshSoundLabel();
    }

    //-----------------------------------------------------------------------------
    // 이벤트 함수
    //-----------------------------------------------------------------------------
    public void OnClickSound()
    {
        bool isOn = !Singleton<GameManager>.instance.settingSound;
        Singleton<GameManager>.instance.SetSettingSound(isOn);
        Singleton<GameManager>.instance.SaveGameData();

        // Off stops this scene's music (PlayEffect and PlayBGM check the setting themselves); on
        // starts it again and plays the click that off would have swallowed.
        eSceneType sceneType = (eSceneType)System.Enum.Parse(typeof(eSceneType), Application.loadedLevelName);
        if (isOn)
        {
            SoundManager.instance.PlayBGM(sceneType);
            SoundManager.instance.PlayEffect(eEffectSoundType.MenuClick);
        }
        else
        {
            SoundManager.instance.StopBGM(sceneType);
        }

        RefreshSoundLabel();
    }

    public void OnClickLanguage()
    {
        ShowSubPopup<ChangeLanguagePopup>();
    }

    public void OnClickTutorial()
    {
        ShowSubPopup<TutorialViewPopup>();
    }

    public void OnClickCredits()
    {
        ShowSubPopup<SettingDetailPopup>();
    }

    public void OnClickOtherGames()
    {
        ShowSubPopup<ObleFenPopup>();
    }

    public void OnClickLoadFromServer()
    {
        SoundManager.instance.PlayEffect(eEffectSoundType.MenuClick);

        if (!Singleton<GameManager>.instance.CheckNetwork())
        {
            ShowMessage("Networks", "NetworkConnectionIsUnstable");
            return;
        }

        // Not signed in, or nothing uploaded: the cloud answers null.
        Singleton<PluginManager>.instance.LoadFromCloud(OnLoadFromCloud);
    }

    //-----------------------------------------------------------------------------
    // 기타 함수
    //-----------------------------------------------------------------------------
    void RefreshSoundLabel()
    {
        btnSoundLabel.text = Singleton<LocalizeManager>.instance.Get(Singleton<GameManager>.instance.settingSound ? "SoundOn" : "SoundOff");
    }

    T ShowSubPopup<T>() where T : UIBase
    {
        SoundManager.instance.PlayEffect(eEffectSoundType.MenuClick);
        Singleton<PopupManager>.instance.AddHistoryPopup(this.gameObject);
        Hide();
        return Singleton<PopupManager>.instance.Show<T>(true);
    }

    void ShowMessage(string titleKey, string descKey)
    {
        Singleton<PopupManager>.instance.AddHistoryPopup(this.gameObject);
        CommonPopup popup = Singleton<PopupManager>.instance.Show<CommonPopup>(true);
        popup.Init(Singleton<LocalizeManager>.instance.Get(titleKey), Singleton<LocalizeManager>.instance.Get(descKey));
    }

    void OnLoadFromCloud(string saveData)
    {
        if (string.IsNullOrEmpty(saveData))
        {
            ShowMessage("LoadFromServer", "LoadFromServerFailDesc");
            return;
        }

        LoadFromServerPopup popup = ShowSubPopup<LoadFromServerPopup>();
        popup.Init(saveData);
        popup.SetOnClickConfirmCallback(OnConfirmLoadFromServer);
    }

    /// <summary>
    /// The server's save becomes the current game, and GameMain is reloaded through Loading as the
    /// language change does.
    /// </summary>
    void OnConfirmLoadFromServer(string saveData)
    {
        if (!Singleton<GameManager>.instance.LoadGameData(saveData))
        {
            return;
        }

        Singleton<GameManager>.instance.SetPrevSceneNum((int)eSceneType.GameMain);
        Singleton<GameManager>.instance.SetNextSceneNum((int)eSceneType.GameMain);
        UnityEngine.SceneManagement.SceneManager.LoadScene((int)eSceneType.Loading);
    }
}
