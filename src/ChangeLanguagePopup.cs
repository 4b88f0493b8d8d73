/*
 * Lists the languages as buttons, marks the current one as selected and unclickable, and asks for
 * confirmation before switching. Start labels the buttons; each OnClick handler passes its
 * language to ConfirmChangeLanguage, which shows a CommonPopup whose OK callback sets the language
 * and reloads the current scene so its labels are rebuilt in the new language.
 */
using UnityEngine;
using System;

public class ChangeLanguagePopup : UIBase {

    public UILabel m_title;

    public UIButton[] btnLanguageArr;
    public UILabel[] btnLanguageLabelArr;
    public UILabel[] btnLanguageSelectedArr;

    public UILabel m_alert;

	public void Start() {
        m_title.text = Singleton<LocalizeManager>.instance.Get("ChangeLanguagePopupTitle");

        // The arrays are walked in step with the enum, starting at English and adding one per
        // slot, so slot i shows English + i; all three arrays must follow that order and be the
        // same length, or buttons and labels are mismatched or an index runs out of range.
        LocalizeManager.eLanguageType startLanType = LocalizeManager.eLanguageType.English;
        for (int i = 0; i < btnLanguageLabelArr.Length; i++) {
            UILabel label = btnLanguageLabelArr[i];
            label.text = Singleton<GameManager>.instance.GetLanguageStr(startLanType);

            UILabel btnSelectedLabel = btnLanguageSelectedArr[i];
            // Every "Selected" marker is hidden first; only the slot matching the current language
            // turns its marker back on below.
            btnSelectedLabel.gameObject.SetActive(false);

            // Selected 표시
            if (startLanType == Singleton<LocalizeManager>.instance.currLanguage) {
                // 버튼 라벨 비활성
                label.effectColor = Color.gray;

                // For the current language the button is disabled, its sprite grayed and its
                // collider turned off, so the language already in use can't be picked again.
                UIButton btn = btnLanguageArr[i];

                if (btn != null) {
                    btn.enabled = false;
                }

                UISprite btnSprite = btn.GetComponent<UISprite>();
                if (btnSprite != null) {
                    btnSprite.color = Color.gray;
                }

                BoxCollider boxCollider = btn.GetComponent<BoxCollider>();
                if (boxCollider != null) {
                    boxCollider.enabled = false;
                }

                // 표시할 스트링 표시
                btnSelectedLabel.text = Singleton<LocalizeManager>.instance.Get("Selected");
                btnSelectedLabel.gameObject.SetActive(true);
            }

            // 다음 언어로
            startLanType += 1;
        }

        // 주의 문구
        m_alert.text = Singleton<LocalizeManager>.instance.Get("OptionChangeLanguageAlert");
    }
	
	public void OnClickEnglish() {
        ConfirmChangeLanguage(LocalizeManager.eLanguageType.English);
    }

    public void OnClickJapanese() {
        ConfirmChangeLanguage(LocalizeManager.eLanguageType.Japanese);
    }

    public void OnClickPortugueseBrazil() {
        ConfirmChangeLanguage(LocalizeManager.eLanguageType.PortugueseBrazil);
    }

    public void OnClickChineseSimplified() {
        ConfirmChangeLanguage(LocalizeManager.eLanguageType.ChineseSimplified);
    }

    public void OnClickChineseTraditional() {
        ConfirmChangeLanguage(LocalizeManager.eLanguageType.ChineseTraditional);
    }

    public void OnClickSpanish() {
        ConfirmChangeLanguage(LocalizeManager.eLanguageType.Spanish);
    }

    public void OnClickPortuguesePortugal() {
        ConfirmChangeLanguage(LocalizeManager.eLanguageType.PortuguesePortugal);
    }

    public void OnClickFrench() {
        ConfirmChangeLanguage(LocalizeManager.eLanguageType.French);
    }

    public void OnClickKorean() {
        ConfirmChangeLanguage(LocalizeManager.eLanguageType.Korean);
    }

    public void OnClickRussian() {
        ConfirmChangeLanguage(LocalizeManager.eLanguageType.Russian);
    }

    public void OnClickPolish() {
        ConfirmChangeLanguage(LocalizeManager.eLanguageType.Polish);
    }

    public void OnClickSpanishMexico() {
        ConfirmChangeLanguage(LocalizeManager.eLanguageType.SpanishMexico);
    }

    public void OnClickGerman() {
        ConfirmChangeLanguage(LocalizeManager.eLanguageType.German);
    }

    public void OnClickTurkish() {
        ConfirmChangeLanguage(LocalizeManager.eLanguageType.Turkish);
    }

    public void OnClickItalian() {
        ConfirmChangeLanguage(LocalizeManager.eLanguageType.Italian);
    }

    private void ConfirmChangeLanguage(LocalizeManager.eLanguageType type) {
        // Registers this popup in the popup manager's history before the confirmation popup is
        // shown over it.
        Singleton<PopupManager>.instance.AddHistoryPopup(gameObject);

        // 팝업
        var language = Singleton<GameManager>.instance.GetLanguageStr(type);
        var titleMsg = Singleton<LocalizeManager>.instance.Get("ChangeLanguageTitle");
        var eventMessage = string.Format(Singleton<LocalizeManager>.instance.Get("ChangeLanguageDesc"), language);

        CommonPopup popup = Singleton<PopupManager>.instance.Show<CommonPopup>(true);
        // Nothing changes until the OK callback runs; the language is set before any scene load,
        // so the reloaded scene reads the new setting.
        popup.Init(titleMsg, eventMessage, string.Empty, 
            () => {
                Singleton<LocalizeManager>.instance.SetCurrLanguage(type);

                // The scene name is compared with the eSceneType member names, so those must
                // match. Only GameMain and StartMenu reload; in any other scene the language is
                // stored but the scene stays as it is.
                var curSceneName = Application.loadedLevelName;
                if (curSceneName.Equals(eSceneType.GameMain.ToString())) {
                    // In GameMain, the data is saved with the desks' work (GameMain's own save, as on a pause
                    // or a quit), then the work count reset, before leaving the scene: the reload puts the saved work
                    // back. It passes through the Loading scene with GameMain as both the previous and the next scene.
                    GameObject.Find("GameMain").GetComponent<GameMain>().SaveGame();
                    Singleton<GameManager>.instance.myPlayerInfo.ResetCurrWorkCount();

                    // TitleScene에서 로딩씬으로 넘어가기 위한 값
                    Singleton<GameManager>.instance.SetPrevSceneNum((int)eSceneType.GameMain);
                    Singleton<GameManager>.instance.SetNextSceneNum((int)eSceneType.GameMain);
                    UnityEngine.SceneManagement.SceneManager.LoadScene((int)eSceneType.Loading);
                }
                else if (curSceneName.Equals(eSceneType.StartMenu.ToString())) {                    
                    // StartMenu is loaded directly rather than through the Loading scene, with
                    // both the previous and the next scene set to StartMenu.
                    Singleton<GameManager>.instance.SetPrevSceneNum((int)eSceneType.StartMenu);
                    Singleton<GameManager>.instance.SetNextSceneNum((int)eSceneType.StartMenu);

                    UnityEngine.SceneManagement.SceneManager.LoadScene((int)eSceneType.StartMenu);
                }                
            });
    }
}
