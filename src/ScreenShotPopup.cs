/*
 * Shows a captured screenshot with a localized prompt and passes it to one of four share calls on
 * PluginManager. Init must run before any click handler, because it stores the texture those
 * handlers send. Each handler plays a button sound, checks the network, and then returns with a
 * warning if no texture is held. On network failure, this popup is recorded in the popup history
 * and a common popup shows the localized network message.
 */
using UnityEngine;

public class ScreenShotPopup : UIBase {
	public UILabel m_title = null;
	public UILabel m_desc = null;
	public UITexture m_texture = null;
	private Texture2D m_texture2D = null;

	public void Init(string title, Texture2D tex)
	{
		SoundManager.instance.PlayEffect(eEffectSoundType.PopupOpen);
		m_title.text = title;
		m_desc.text = Singleton<LocalizeManager>.instance.Get("YouWantToPost");
		m_texture2D = tex;
		m_texture.mainTexture = tex;
		// The sizing is done in two stages. While the ratio is Free, width and height take the
		// screen size, so the widget's shape matches the screen. Switching to BasedOnWidth then
		// lets the width of 400 drive the height in that shape.
		m_texture.keepAspectRatio = UIWidget.AspectRatioSource.Free;
		m_texture.width = Screen.width;
		m_texture.height = Screen.height;
		m_texture.keepAspectRatio = UIWidget.AspectRatioSource.BasedOnWidth;
		m_texture.width = 400;
	}

	public void OnClickTwitter()
	{
		SoundManager.instance.PlayEffect(eEffectSoundType.ButtonOk);
		if(!Singleton<GameManager>.instance.CheckNetwork())
		{
			ShowNetworkFailPopup();
			return;
		}

		// A null texture means Init was never called or was given null. The share call is skipped
		// in that case.
		if(m_texture2D == null)
		{
			Debug.LogWarning("ScreenShotPopup:: OnClickTwitter - m_texture2D is null.");
			return;
		}
		Singleton<PluginManager>.instance.SNSShareTwitter(m_texture2D);
	}
	public void OnClickFaceBook()
	{		
		SoundManager.instance.PlayEffect(eEffectSoundType.ButtonOk);
		if(!Singleton<GameManager>.instance.CheckNetwork())
		{
			ShowNetworkFailPopup();
			return;
		}

		if(m_texture2D == null)
		{
			Debug.LogWarning("ScreenShotPopup:: OnClickFaceBook - m_texture2D is null.");
			return;
		}
		Singleton<PluginManager>.instance.SNSShareFaceBook(m_texture2D);
	}

	public void OnClickInstagram()
	{		
		SoundManager.instance.PlayEffect(eEffectSoundType.ButtonOk);
		if(!Singleton<GameManager>.instance.CheckNetwork())
		{
			ShowNetworkFailPopup();
			return;
		}

		if(m_texture2D == null)
		{
			Debug.LogWarning("ScreenShotPopup:: OnClickInstagram - m_texture2D is null.");
			return;
		}
		Singleton<PluginManager>.instance.SNSShareInstagram(m_texture2D);
	}

	public void OnClickEtc()
	{
		SoundManager.instance.PlayEffect(eEffectSoundType.ButtonOk);
		if(!Singleton<GameManager>.instance.CheckNetwork())
		{
			ShowNetworkFailPopup();
			return;
		}

		if(m_texture2D == null)
		{
			Debug.LogWarning("ScreenShotPopup:: OnClickEtc - m_texture2D is null.");
			return;
		}
		Singleton<PluginManager>.instance.SNSShareEtc(m_texture2D);
	}

	void ShowNetworkFailPopup()
	{
		// This popup is recorded in the history before the common popup is shown on top of it.
		Singleton<PopupManager>.instance.AddHistoryPopup(this.gameObject);
		CommonPopup popup = Singleton<PopupManager>.instance.Show<CommonPopup>(true);
		popup.Init(Singleton<LocalizeManager>.instance.Get("Networks"),
				Singleton<LocalizeManager>.instance.Get("NetworkConnectionIsUnstable"));
	}
}
