/*
 * Plays GameMain's top-menu buttons through Driver taps and checks the popups, saved settings and
 * services that each button reaches. StartGameMain clears PlayerPrefs and the PlayGames, Billing
 * and Share records, marks two tutorials as seen, taps Start and waits past Loading into GameMain.
 * OpenSettings and ChangeLanguage build on it. Dispose then fails the test if any game script
 * logged an error and turns the network back on.
 */
using System.Linq;
using StandIn;
using StandIn.Services;
using UnityEngine;
using Xunit;

// Part 5, the top menu (jobs 12-15, 17-19), played through GameMain's scene and taps.
public class TopMenuTests : System.IDisposable
{
	/// <summary>
	/// Runs after each test. Reachability is restored because the screenshot test switches the
	/// network off.
	/// </summary>
	public void Dispose()
	{
		Assert.Empty(EngineLoop.Errors);                     // no game script threw along the way
		Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
	}

	static GameManager gm { get { return Singleton<GameManager>.instance; } }
	/// <summary>
	/// Shortens localised lookups in the current language.
	/// </summary>
	static string L(string key) { return Singleton<LocalizeManager>.instance.Get(key); }

	static void StartGameMain()
	{
		PlayerPrefs.DeleteAll();
		PlayGames.Reset();
		Billing.Reset();
		Share.Reset();
		Driver.Start();
		// The seed is set after Driver.Start, so GameMain's random rolls repeat from run to run.
		Random.InitState(0);
		// These two tutorials are marked seen so they do not cover GameMain. FirstSetting is left
		// unseen for the settings tutorial test.
		gm.SetTutorialCheck(eTutorialType.FirstHelp, true);
		gm.SetTutorialCheck(eTutorialType.FirstRetirement, true);
		Assert.True(Driver.Tap("StartMenu.OnClickStart"));
		// Seven seconds covers Loading's 4 to 6 s wait.
		Driver.Wait(7);
		Assert.Equal("GameMain", Application.loadedLevelName);
	}

	static T Find<T>() where T : Component
	{
		return GameObject.Find("UI Root").GetComponentInChildren<T>();
	}

	static void OpenSettings()
	{
		Assert.True(Driver.Tap("UITop.OnClickSetting"));
		// The first settings tap may show the FirstSetting tutorial instead, and closing it opens
		// the settings.
		if (Find<TutorialPopup>() != null)
			Assert.True(Driver.Tap("TutorialPopup.Close"));
		Driver.Wait(0.5f);
		Assert.NotNull(Find<SettingPopup>());
	}

	[Fact]
	public void SettingsOpenOnlyAfterTheFirstSettingTutorial()
	{
		StartGameMain();
		Assert.True(Driver.Tap("UITop.OnClickSetting"));
		Assert.NotNull(Find<TutorialPopup>());
		Assert.Null(Find<SettingPopup>());
		// The tutorial pauses the game, and closing the settings afterwards resumes it.
		Assert.True(gm.isGamePause);

		Assert.True(Driver.Tap("TutorialPopup.Close"));
		Assert.NotNull(Find<SettingPopup>());
		Assert.True(gm.GetTutorialCheck(eTutorialType.FirstSetting));
		Assert.True(Driver.Tap("SettingPopup.Close"));
		Assert.False(gm.isGamePause);

		Assert.True(Driver.Tap("UITop.OnClickSetting"));
		Assert.Null(Find<TutorialPopup>());
		Assert.NotNull(Find<SettingPopup>());
	}

	[Fact]
	public void SoundOffStopsEffectsAndIsKept()
	{
		StartGameMain();
		AudioSource[] sources = SoundManager.instance.GetComponents<AudioSource>();
		Assert.Contains(sources, s => s.isPlaying);            // GameMain's music
		OpenSettings();
		Assert.True(Driver.Tap("SettingPopup.OnClickSound"));
		Assert.False(gm.settingSound);
		Assert.Equal(L("SoundOff"), Find<SettingPopup>().btnSoundLabel.text);
		// With sound off, looping music must stop. Effects already playing are not checked here.
		Assert.DoesNotContain(sources, s => s.loop && s.isPlaying);

		foreach (AudioSource s in sources)                     // blank clips never end by themselves
			s.Stop();
		Assert.True(Driver.Tap("SettingPopup.OnClickCredits"));
		// The credits tap must not start a click sound once sound is off.
		Assert.DoesNotContain(sources, s => s.isPlaying);

		// Setting true in memory shows that the next start reads the saved false rather than
		// keeping the value in memory.
		gm.SetSettingSound(true);                              // as a new process would hold
		Driver.Start();                                        // the next start reads the saved setting
		Driver.Wait(1);
		Assert.False(gm.settingSound);
		Assert.DoesNotContain(SoundManager.instance.GetComponents<AudioSource>(), s => s.isPlaying);
	}

	// Settings -> Language -> the button -> OK, and the wait until GameMain is back.
	static void ChangeLanguage(string button)
	{
		OpenSettings();
		Assert.True(Driver.Tap("SettingPopup.OnClickLanguage"));
		Assert.True(Driver.Tap("ChangeLanguagePopup." + button));
		Assert.True(Driver.Tap("CommonPopup.ClickOk"));
		Assert.Equal("Loading", Application.loadedLevelName);
		// The loop waits at most 100 × 0.1 s = 10 s for Loading to hand back to GameMain.
		for (int i = 0; i < 100 && Application.loadedLevelName != "GameMain"; i++)
			Driver.Wait(0.1f);
		Assert.Equal("GameMain", Application.loadedLevelName);
		Driver.Wait(0.05f);                                    // GameMain's Start
	}

	static string DesksWork()
	{
		// Every desk's work string is joined into one text, so the desks can be compared before
		// and after the reload.
		return string.Join("|", GameObject.Find("GameMain").GetComponent<GameMain>().deskList.Select(d => d.GetWorkListStr()));
	}

	[Fact]
	public void ChoosingKoreanReloadsGameMainInKoreanWithTheDesksAsTheyWere()
	{
		StartGameMain();
		string english = Find<UITop>().gradeTextLabel.text;
		PlayerInfo me = gm.myPlayerInfo;
		// Waits up to 60 s for at least two works to arrive.
		for (int i = 0; i < 60 && me.currWorkCount < 2; i++)
			Driver.Wait(1);
		EngineLoop.Quit();                                     // saved with these works on the desk, as on a quit
		int total = me.totalWorkCount;
		// Each tap works on the player's own desk, found by grade, until the total rises, for at
		// most 300 taps. Memory then differs from the quit save.
		for (int i = 0; i < 300 && me.totalWorkCount == total; i++)   // then one work is finished
			Assert.True(Driver.Tap("Desk.OnClickMyDesk", me.grade));
		Assert.True(me.currWorkCount > 0);                     // and the language changed while the desk holds work
		string desks = DesksWork();
		int works = me.currWorkCount, money = me.money, experience = me.experience, hp = me.hp;

		ChangeLanguage("OnClickKorean");
		Assert.Equal(LocalizeManager.eLanguageType.Korean, Singleton<LocalizeManager>.instance.currLanguage);
		UITop uiTop = Find<UITop>();
		Assert.Equal(L("UITop_GradeText"), uiTop.gradeTextLabel.text);
		Assert.NotEqual(english, uiTop.gradeTextLabel.text);
		Assert.False(gm.isGamePause);
		// The reloaded desks and stats must match memory after the finished work, not the older
		// quit save.
		Assert.Equal(desks, DesksWork());
		Assert.Equal(works, me.currWorkCount);
		Assert.Equal(money, me.money);
		Assert.Equal(experience, me.experience);
		Assert.Equal(hp, me.hp);
	}

	[Fact]
	public void TheCompanyOrdinalIsEnglishOnlyUnderEnglish()
	{
		StartGameMain();
		// AddLevel takes a difference and brings the company count to 21, whose English suffix is
		// "st".
		gm.myPlayerInfo.AddLevel(21 - gm.myPlayerInfo.level);
		ChangeLanguage("OnClickKorean");
		Assert.Equal(L("UITop_LevelText"), Find<UITop>().levelTextLabel.text);
		ChangeLanguage("OnClickEnglish");
		Assert.Equal("st Co.", Find<UITop>().levelTextLabel.text);
	}

	[Fact]
	public void CreditsListTheLicenceRows()
	{
		StartGameMain();
		OpenSettings();
		Assert.True(Driver.Tap("SettingPopup.OnClickCredits"));
		// The settings popup is hidden in history while the credits are open, and closing the
		// details brings it back.
		Assert.Null(Find<SettingPopup>());                     // hidden in history meanwhile
		SettingDetailItem[] rows = Find<SettingDetailPopup>().GetComponentsInChildren<SettingDetailItem>();
		Assert.Equal(gm.GetLicenceTextDataCount(), rows.Length);
		// The first non-title licence row's text must appear, quoted, in the drawn screen.
		LicenceTextData plain = Enumerable.Range(1, rows.Length).Select(i => gm.GetLicenceTextData(i)).First(d => !d.isTitle);
		Assert.Contains("\"" + plain.text + "\"", Driver.Show());

		Assert.True(Driver.Tap("SettingDetailPopup.Close"));
		Assert.NotNull(Find<SettingPopup>());
	}

	[Fact]
	public void ShopBuyIsRefusedUnlessPaidAndAPaidMoneyRowAddsItsMoney()
	{
		StartGameMain();
		Assert.True(Driver.Tap("UITop.OnClickShop"));
		int count = gm.GetShopItemDataListCount();
		Assert.Equal(count, Find<ShopPopup>().GetComponentsInChildren<ShopPopupItem>().Length);
		// Shop rows are indexed from 1, and the first Money row is used.
		int row = Enumerable.Range(1, count).First(i => gm.GetShopItemData(i).ShopType == eShopType.Money);
		int money = gm.myPlayerInfo.money;

		Assert.True(Driver.Tap("ShopPopupItem.OnClickScrollViewItem", row));
		// The purchase request uses the row's Android SKU even when payment is refused, and the
		// money stays the same.
		Assert.Equal(gm.GetShopItemData(row).SKU_AOS, Billing.lastSku);
		Assert.Equal(L("PurchaseFailDesc"), Find<CommonPopup>().descOne.GetComponentInChildren<UILabel>().text);
		Assert.Equal(money, gm.myPlayerInfo.money);
		Assert.True(Driver.Tap("CommonPopup.ClickOk"));

		// From here on, Billing reports purchases as paid.
		Billing.testPaid = true;
		Assert.True(Driver.Tap("ShopPopupItem.OnClickScrollViewItem", row));
		int paid = money + gm.GetShopItemData(row).changeMoney;
		Assert.Equal(paid, gm.myPlayerInfo.money);
		Assert.Equal(paid.ToString(), Find<UITop>().moneyLabel.text);
		Assert.False(Driver.Tap("ShopPopupItem.OnClickScrollViewItem", row));   // the row shows bought
		// The test spends one adventure and raises the recharge flag, so the refill is seen both
		// restoring the init count and ending the wait.
		gm.myPlayerInfo.MinusNumOfPossibleAdventure(1);                      // a paid refill also ends the recharge wait
		gm.isCheckAdventureTime = true;
		Assert.True(Driver.Tap("ShopPopupItem.OnClickScrollViewItem", Enumerable.Range(1, count).First(i => gm.GetShopItemData(i).ShopType == eShopType.AdventureCharge)));
		Assert.Equal(gm.initPlayerData.numOfPossibleAdventure, gm.myPlayerInfo.numOfPossibleAdventure);
		Assert.False(gm.isCheckAdventureTime);
		// Reloading the save shows that the purchase was written to it.
		Assert.True(gm.LoadGameData());
		Assert.Equal(paid, gm.myPlayerInfo.money);
	}

	[Fact]
	public void RankingSignInFlipsTheButtonLabel()
	{
		StartGameMain();
		Assert.True(Driver.Tap("UITop.OnClickRanking"));
		RankingPopup popup = Find<RankingPopup>();
		// Signed out, the button reads Login. Each tap toggles sign-in and the label with it.
		Assert.Equal(L("Login"), popup.btnLogOutLabel.text);

		Assert.True(Driver.Tap("RankingPopup.OnClickLogOut"));
		Assert.True(PlayGames.isSignedIn);
		Assert.Equal(L("Logout"), popup.btnLogOutLabel.text);
		Assert.True(Driver.Tap("RankingPopup.OnClickLeaderBoard"));
		Assert.Equal(1, PlayGames.leaderboardShownCount);

		Assert.True(Driver.Tap("RankingPopup.OnClickLogOut"));
		Assert.False(PlayGames.isSignedIn);
		Assert.Equal(L("Login"), popup.btnLogOutLabel.text);
	}

	[Fact]
	public void ScreenshotIsSharedToTwitterAndNoNetworkSaysSo()
	{
		StartGameMain();
		Random.InitState(1);                                   // the company-secret-spill roll spares the player
		Assert.True(Driver.Tap("UITop.OnClickCamera"));
		ScreenShotPopup popup = Find<ScreenShotPopup>();
		Assert.NotNull(popup.m_texture.mainTexture);
		Assert.True(Driver.Tap("ScreenShotPopup.OnClickTwitter"));
		// Only the Twitter share is recorded, and it carries the popup's own texture.
		Assert.Equal(new[] { "Twitter" }, Share.channels);
		Assert.Same(popup.m_texture.mainTexture, Share.lastImage);

		Application.internetReachability = NetworkReachability.NotReachable;
		Assert.True(Driver.Tap("ScreenShotPopup.OnClickFaceBook"));
		// With no network, the Facebook share is refused, so the channel list still holds one
		// entry.
		Assert.Single(Share.channels);
		Assert.Equal(L("NetworkConnectionIsUnstable"), Find<CommonPopup>().descOne.GetComponentInChildren<UILabel>().text);
	}

	[Fact]
	public void ASaveUploadedWhileSignedInComesBackThroughLoadFromServer()
	{
		StartGameMain();
		OpenSettings();
		Assert.True(Driver.Tap("SettingPopup.OnClickLoadFromServer"));   // not signed in: nothing there
		Assert.Equal(L("LoadFromServerFailDesc"), Find<CommonPopup>().descOne.GetComponentInChildren<UILabel>().text);
		Assert.True(Driver.Tap("CommonPopup.ClickOk"));
		Assert.True(Driver.Tap("SettingPopup.Close"));

		Assert.True(Driver.Tap("UITop.OnClickRanking"));
		Assert.True(Driver.Tap("RankingPopup.OnClickLogOut"));
		Assert.True(Driver.Tap("RankingPopup.Close"));
		OpenSettings();
		int saved = gm.myPlayerInfo.money;                              // paused from here on
		Assert.True(Driver.Tap("SettingPopup.OnClickSound"));           // each toggle saves, and uploads
		Assert.True(Driver.Tap("SettingPopup.OnClickSound"));

		// Money is added after the last upload, so the popup must show the uploaded amount.
		// Confirming reloads GameMain with it, waiting up to 10 s.
		gm.myPlayerInfo.AddMoney(777);
		Assert.True(Driver.Tap("SettingPopup.OnClickLoadFromServer"));
		Assert.Contains(L("Money") + " : " + saved, Find<LoadFromServerPopup>().m_information.text);
		Assert.True(Driver.Tap("LoadFromServerPopup.OnClickBtnConfirm"));
		for (int i = 0; i < 100 && Application.loadedLevelName != "GameMain"; i++)
			Driver.Wait(0.1f);

		Assert.Equal("GameMain", Application.loadedLevelName);
		Assert.Equal(saved, gm.myPlayerInfo.money);
		Assert.Equal(saved.ToString(), Find<UITop>().moneyLabel.text);
	}
}
