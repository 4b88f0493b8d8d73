using UnityEngine;
using System.Collections.Generic;
using System.Xml;

/// <summary>
/// Texts of the localisation table (Resources/XML/Localize.xml) in the current language. Each row
/// holds a key and one element per language, named after eLanguageType in lower case; a missing or
/// empty language falls back to English, and an unknown key gives the key itself.
/// </summary>
public class LocalizeManager : Singleton<LocalizeManager>
{
	// Same order as LanguageData's columns and ChangeLanguagePopup's buttons.
	public enum eLanguageType
	{
		English,
		Japanese,
		PortugueseBrazil,
		ChineseSimplified,
		ChineseTraditional,
		Spanish,
		PortuguesePortugal,
		French,
		Korean,
		Russian,
		Polish,
		SpanishMexico,
		German,
		Turkish,
		Italian,
		Count,
	}

	const string LANGUAGE_KEY = "Language";

	// key -> (language element name -> text)
	Dictionary<string, Dictionary<string, string>> m_textDic;

	/// <summary>
	/// Read from PlayerPrefs each time, so a cleared PlayerPrefs gives English again.
	/// </summary>
	public eLanguageType currLanguage
	{
		get
		{
			int type = PlayerPrefs.GetInt(LANGUAGE_KEY, (int)eLanguageType.English);
			if (type < 0 || type >= (int)eLanguageType.Count)
				return eLanguageType.English;
			return (eLanguageType)type;
		}
	}

	public void SetCurrLanguage(eLanguageType type)
	{
		PlayerPrefs.SetInt(LANGUAGE_KEY, (int)type);
		PlayerPrefs.Save();
	}

	public string Get(string key)
	{
		if (m_textDic == null)
			LoadTable();

		Dictionary<string, string> texts;
		if (string.IsNullOrEmpty(key) || !m_textDic.TryGetValue(key, out texts))
		{
			Debug.LogWarning("LocalizeManager:: Get - key is not found. key: " + key);
			return key;
		}

		string text;
		if (texts.TryGetValue(currLanguage.ToString().ToLower(), out text) && !string.IsNullOrEmpty(text))
			return text;

		if (texts.TryGetValue(eLanguageType.English.ToString().ToLower(), out text))
			return text;

		return string.Empty;
	}

	void LoadTable()
	{
		m_textDic = new Dictionary<string, Dictionary<string, string>>();

		TextAsset textAsset = Resources.Load("XML/Localize") as TextAsset;
		if (textAsset == null)
		{
			Debug.LogWarning("LocalizeManager:: LoadTable - XML/Localize is not found.");
			return;
		}

		XmlDocument xmlDocument = new XmlDocument();
		xmlDocument.LoadXml(textAsset.text);

		foreach (XmlNode node in xmlDocument.SelectNodes("localizes/localize"))
		{
			XmlNode keyNode = node.SelectSingleNode("key");
			if (keyNode == null)
				continue;

			Dictionary<string, string> texts = new Dictionary<string, string>();
			foreach (XmlNode child in node.ChildNodes)
			{
				if (child.NodeType == XmlNodeType.Element && child.Name != "key")
					texts[child.Name] = child.InnerText;
			}

			m_textDic[keyNode.InnerText] = texts;
		}
	}
}
