using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Script of the StartMenu scene: loads the tables once per run of the program, then the saved
/// game (or a new player, saved at once), plays the start-menu music, and goes through Loading to
/// GameMain on the start tap.
/// </summary>
public class StartMenu : MonoBehaviour
{
	public UILabel startLabel;
	public UILabel languageLabel;
	public UILabel versionLabel;

	static bool s_isInitXML;

	void Awake()
	{
		if (!s_isInitXML)
		{
			Singleton<XMLManager>.instance.InitXML();
			s_isInitXML = true;
		}

		if (!Singleton<GameManager>.instance.LoadGameData())
		{
			Singleton<GameManager>.instance.CreateMyPlayerInfo();
			Singleton<GameManager>.instance.SaveGameData();
		}
	}

	void Start()
	{
		// Popups of an earlier scene are gone with it.
		Singleton<PopupManager>.instance.Clear();
		Singleton<PopupManager>.instance.SetPopupUIRoot(GameObject.Find("UI Root"));

		startLabel.text = Singleton<LocalizeManager>.instance.Get("GameStart");
		languageLabel.text = Singleton<LocalizeManager>.instance.Get("Language");
		versionLabel.text = string.Format("v.{0}", Application.version);

		SoundManager.instance.PlayBGM(eSceneType.StartMenu);
	}

	public void OnClickStart()
	{
		// An open popup lies over the menu.
		if (Singleton<PopupManager>.instance.GetCurrentPopupCount() > 0)
			return;

		SoundManager.instance.PlayEffect(eEffectSoundType.ButtonOk);

		Singleton<GameManager>.instance.SetPrevSceneNum((int)eSceneType.StartMenu);
		Singleton<GameManager>.instance.SetNextSceneNum((int)eSceneType.GameMain);
		SceneManager.LoadScene((int)eSceneType.Loading);
	}

	public void OnClickLanguage()
	{
		if (Singleton<PopupManager>.instance.GetCurrentPopupCount() > 0)
			return;

		SoundManager.instance.PlayEffect(eEffectSoundType.MenuClick);
		Singleton<PopupManager>.instance.Show<ChangeLanguagePopup>(true);
	}
}
