/*
 * Holds one localisation row: a language type and one text for each of fifteen languages. The
 * constructor stores every string as given and sets the type by casting an int.
 */
using UnityEngine;

public class LanguageData
{
	private LocalizeManager.eLanguageType m_type;
	public LocalizeManager.eLanguageType type { get { return m_type; } }
	private string m_english;
	public string english { get { return m_english; } }
	private string m_japanese;
	public string japanese { get { return m_japanese; } }
	private string m_portugueseBrazil;
	public string portugueseBrazil { get { return m_portugueseBrazil; } }
	private string m_chineseSimplified;
	public string chineseSimplified { get { return m_chineseSimplified; } }
	private string m_chineseTraditional;
	public string chineseTraditional { get { return m_chineseTraditional; } }
	private string m_spanish;
	public string spanish { get { return m_spanish; } }
	private string m_portuguesePortugal;
	public string portuguesePortugal { get { return m_portuguesePortugal; } }
	private string m_french;
	public string french { get { return m_french; } }
	private string m_korean;
	public string korean { get { return m_korean; } }
	private string m_russian;
	public string russian { get { return m_russian; } }
	private string m_polish;
	public string polish { get { return m_polish; } }
	private string m_spanishMexico;
	public string spanishMexico { get { return m_spanishMexico; } }
	private string m_german;
	public string german { get { return m_german; } }
	private string m_turkish;
	public string turkish { get { return m_turkish; } }
	private string m_italian;
	public string italian { get { return m_italian; } }
	/// <summary>
	/// The string parameters follow the field order. A null or empty cell stays null or empty, and
	/// nothing here falls back to another language.
	/// </summary>
	public LanguageData(int type, string english, string japanese, string portugueseBrazil, string chineseSimplified, string chineseTraditional, string spanish, string portuguesePortugal, string french,
						string korean, string russian, string polish, string spanishMexico, string german, string turkish, string italian)
	{
		// The cast does no range check, so an int that matches no eLanguageType member is kept as
		// that raw value.
		m_type = (LocalizeManager.eLanguageType)type;
		m_english = english;
		m_japanese = japanese;
		m_portugueseBrazil = portugueseBrazil;
		m_chineseSimplified = chineseSimplified;
		m_chineseTraditional = chineseTraditional;
		m_spanish = spanish;
		m_portuguesePortugal = portuguesePortugal;
		m_french = french;

		m_korean = korean;
		m_russian = russian;
		m_polish = polish;
		m_spanishMexico = spanishMexico;
		m_german = german;
		m_turkish = turkish;
		m_italian = italian;
	}
}
