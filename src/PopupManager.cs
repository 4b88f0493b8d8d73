/*
 * Loads popup prefabs from Resources by the name of their component type, parents them under a UI
 * root and tracks each open one in a dictionary keyed by that type name, so it can later be closed
 * or queried. A single top-popup reference marks the popup that CloseTopPopup closes. Show sets it
 * only when asked, and the close and remove paths reset it unless the popup's name starts with
 * "TutorialPopup". A separate history list holds popups that ShowHistoryPopup can reactivate, last
 * added first. SetPopupUIRoot should run before Show; otherwise Show looks up an object named "UI
 * Root".
 */
using UnityEngine;
using System.Collections.Generic;

public class PopupManager : Singleton<PopupManager>
{
	/// <summary>
	/// The popup CloseTopPopup acts on; set by Show with enableBackBtn, by AddHistoryPopup and by
	/// ShowHistoryPopup.
	/// </summary>
	GameObject m_topPopup;
	List<GameObject> m_historyPopupList = new List<GameObject>();
	/// <summary>
	/// Keyed by the full type name of the popup's component, the same string Close&lt;T&gt; and
	/// IsContainPopup&lt;T&gt; build and Close(string) expects.
	/// </summary>
	Dictionary<string, GameObject> m_popupList = new Dictionary<string, GameObject>();
	GameObject m_UIRoot;

	public void Clear()
	{
		m_historyPopupList.Clear();
		m_popupList.Clear();
		m_topPopup = null;
	}

	public void SetPopupUIRoot(GameObject obj)
	{
		m_UIRoot = obj;
	}

	public T Show<T>(bool enableBackBtn = false) where T : UIBase
	{
		// A type named ExamplePopup loads Resources/Prefabs/ExamplePopup; a namespaced type puts
		// its namespace into the path.
		string path = "Prefabs/" + typeof(T).ToString();
		Object rawObj = Resources.Load(path);
		if (rawObj == null)
		{
			Debug.LogWarning("PopupManager:: Show - rawObj is null. path: " + path);
			return null;
		}

		GameObject obj = Object.Instantiate(rawObj) as GameObject;
		if (obj == null)
		{
			Debug.LogWarning("PopupManager:: Show - obj is null. path: " + path);
			return null;
		}

		if(m_UIRoot == null)
			m_UIRoot = GameObject.Find("UI Root");

		// Assigning parent keeps world scale, so localScale is reset to one to make the popup take
		// on the root's scale.
		obj.transform.parent = m_UIRoot.transform;
		obj.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		T popup = obj.GetComponent<T>();
		if (popup == null)
		{
			Debug.LogWarning("PopupManager:: Show - popup is null. path: " + path);
			return null;
		}

		popup.Show();

		// A second Show of the same type still creates and shows a new object, but only the first
		// stays registered, and the duplicate never becomes the top popup.
		if (m_popupList.ContainsKey(typeof(T).ToString()))
		{
			Debug.LogWarning("PopupManager:: Show - m_popupList is Already Exist. path : " + typeof(T).ToString());
		}
		else
		{
			m_popupList.Add(typeof(T).ToString(), obj);

			if (enableBackBtn)
				m_topPopup = obj;
		}

		return popup;
	}

	public void Close(string path)
	{
		if (!m_popupList.ContainsKey(path))
			return;

		UIBase popup = m_popupList[path].GetComponent<UIBase>();
		if (popup != null)
			popup.Close();

		m_popupList.Remove(path);

		// Tutorial popups leave the top-popup reference untouched, so closing one keeps the
		// back-button target.
		if (!popup.name.StartsWith("TutorialPopup"))
		{
			m_topPopup = null;
		}
	}


	public void Close<T>() where T : UIBase
	{
		string path = typeof(T).ToString();
		if (!m_popupList.ContainsKey(path))
			return;

		UIBase popup = m_popupList[path].GetComponent<UIBase>();
		if (popup != null)
			popup.Close();

		m_popupList.Remove(path);

		if (!popup.name.StartsWith("TutorialPopup"))
		{
			m_topPopup = null;
		}
	}

	/// <summary>
	/// Drops tracking without calling Close on the popup.
	/// </summary>
	public void RemovePopup(string path)
	{
		if (!m_popupList.ContainsKey(path))
			return;

		GameObject obj = m_popupList[path];
		if (obj != null)
		{
			if (!m_popupList[path].name.StartsWith("TutorialPopup"))
			{
				m_topPopup = null;
			}
		}

		m_popupList.Remove(path);
	}

	public void AddHistoryPopup(GameObject obj)
	{
		if (m_historyPopupList.Contains(obj))
			return;

		m_historyPopupList.Add(obj);
		m_topPopup = obj;
	}

	public void RemoveHistoryPopup(GameObject obj)
	{
		if (m_historyPopupList.Contains(obj))
			m_historyPopupList.Remove(obj);
	}

	public void ShowHistoryPopup()
	{
		if (m_historyPopupList.Count <= 0)
			return;

		// Only the last entry is reactivated, and it stays in the list; a destroyed entry compares
		// equal to null and empties the whole history.
		GameObject obj = m_historyPopupList[m_historyPopupList.Count - 1];
		if (obj == null)
		{
			m_historyPopupList.Clear();
			return;
		}

		obj.SetActive(true);

		m_topPopup = obj;
	}

	public bool IsContainPopup<T>() where T : UIBase
	{
        if (m_popupList.ContainsKey(typeof(T).ToString()))
			return true;

		return false;
	}

	public int GetCurrentPopupCount()
	{
		return m_popupList.Count;
	}

	public void CloseTopPopup()
	{
		if (m_topPopup == null)
			return;

		UIBase popup = m_topPopup.GetComponent<UIBase>();
		if (popup == null)
			return;

        // Only closes the UI; the dictionary entry and m_topPopup are left as they are here.
        popup.Close();
    }
}
