/*
 * Covers three pieces of shared plumbing: SimpleJSON parsing and re-writing with escapes and
 * nesting, LocalizeManager's fallback to English text and to the key itself, and PopupManager's
 * history, where a row in one popup hides it and closing the next popup shows it again.
 */
using SimpleJSON;
using StandIn;
using UnityEngine;
using Xunit;

public class LocalizeJsonTests
{
	[Fact]
	public void JsonTextIsParsedAndWrittenAgain()
	{
		string text = "{ \"player\": { \"level\": 7, \"promotionPercent\": 12.5, \"name\": \"a \\\"b\\\"\\n\\\\c\\u0041\" },"
			+ " \"collection\": [ 101, [ true, {} ], \"x\" ] }";

		JSONNode node = JSON.Parse(text);
		Assert.Equal(7, node["player"]["level"].AsInt);
		Assert.Equal(12.5f, node["player"]["promotionPercent"].AsFloat);
		Assert.Equal("a \"b\"\n\\cA", node["player"]["name"].Value);
		Assert.True(node["collection"][1][0].AsBool);
		// A missing key is compared with == rather than Assert.Null because the node type
		// overloads equality with null.
		Assert.True(node["missing"] == null);

		string written = node.ToString();
		JSONNode again = JSON.Parse(written);
		// Writing is stable: parsing the written text and writing it again gives the same string.
		Assert.Equal(written, again.ToString());
		Assert.Equal("a \"b\"\n\\cA", again["player"]["name"].Value);
		Assert.Equal(101, again["collection"][0].AsInt);
		Assert.Equal(3, again["collection"].Count);

		Assert.Throws<System.FormatException>(() => JSON.Parse("{\"a\": [1, 2}"));
	}

	[Fact]
	public void TextsFallBackToEnglish()
	{
		PlayerPrefs.DeleteAll();
		LocalizeManager localize = Singleton<LocalizeManager>.instance;
		string english = localize.Get("Confirm");

		localize.SetCurrLanguage(LocalizeManager.eLanguageType.Korean);
		string korean = localize.Get("Confirm");
		localize.SetCurrLanguage(LocalizeManager.eLanguageType.Japanese);
		string japanese = localize.Get("Confirm");
		// Clearing PlayerPrefs afterwards makes currLanguage read back English, so the chosen
		// language is held there.
		PlayerPrefs.DeleteAll();

		Assert.NotEqual(english, korean);
		// Japanese has no text of its own for this key and falls back to English. An unknown key
		// returns the key itself.
		Assert.Equal(english, japanese);
		Assert.Equal("NoSuchKey", localize.Get("NoSuchKey"));
		Assert.Equal(LocalizeManager.eLanguageType.English, localize.currLanguage);
	}

	[Fact]
	public void ClosingAPopupBringsBackTheOneKeptInHistory()
	{
		PlayerPrefs.DeleteAll();
		Driver.Start();
		TutorialViewPopup view = Singleton<PopupManager>.instance.Show<TutorialViewPopup>(true);
		// One step lets the popup's start-up code run before its rows are tapped.
		EngineLoop.Step(0.05f);

		// A row hides the list, keeps it in history and opens that tutorial.
		Assert.True(Driver.Tap("TutorialViewItem.OnClickScrollViewItem", 2));
		Assert.False(view.gameObject.activeSelf);
		TutorialPopup tutorial = GameObject.Find("UI Root").GetComponentInChildren<TutorialPopup>();
		Assert.NotNull(tutorial);

		bool closed = false;
		tutorial.SetCloseCallback(() => closed = true);
		Assert.True(Driver.Tap("TutorialPopup.Close"));

		Assert.True(closed);
		// Closing destroys the popup, and a destroyed Unity object compares equal to null.
		Assert.True(tutorial == null);
		Assert.True(view.gameObject.activeSelf);
		Assert.False(Singleton<PopupManager>.instance.IsContainPopup<TutorialPopup>());
		Assert.True(Singleton<PopupManager>.instance.IsContainPopup<TutorialViewPopup>());
	}
}
