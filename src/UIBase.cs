using UnityEngine;

/// <summary>
/// Base of every popup and screen shown through PopupManager. Close unregisters the popup, leaves
/// the history list, brings back the last popup kept in history, runs the close callback and
/// destroys the object (at the end of the frame).
/// </summary>
public class UIBase : MonoBehaviour
{
	System.Action m_closeCallback;
	bool m_isClosed;

	public void Show()
	{
		gameObject.SetActive(true);
	}

	public void Hide()
	{
		gameObject.SetActive(false);
	}

	public void SetCloseCallback(System.Action callback)
	{
		m_closeCallback = callback;
	}

	/// <summary>
	/// Public and without parameters, so close buttons and Invoke("Close", t) reach it by name. A
	/// second call (a tap during a pending Invoke) does nothing.
	/// </summary>
	public void Close()
	{
		if (m_isClosed)
			return;
		m_isClosed = true;

		if (SoundManager.instance != null)
			SoundManager.instance.PlayEffect(eEffectSoundType.PopupClose);

		// A popup that put itself in history (before opening a message) leaves it, so the history
		// popup shown next is the one below it.
		Singleton<PopupManager>.instance.RemovePopup(GetType().ToString());
		Singleton<PopupManager>.instance.RemoveHistoryPopup(gameObject);
		Singleton<PopupManager>.instance.ShowHistoryPopup();

		// Runs after the history popup is back, so a popup the callback opens lies on top of it.
		System.Action callback = m_closeCallback;
		m_closeCallback = null;
		if (callback != null)
			callback();

		Destroy(gameObject);
	}
}
