/*
 * Each test builds a new player through StartGameMain and plays the GameMain scene: work on the
 * desks, promotion, event stories, fever time, the HUD and voluntary retirement. StartGameMain
 * clears prefs, seeds Random, sets two tutorial flags, runs optional setup in the start menu, then
 * taps Start and waits through loading. FinishOneWork is the shared step: it waits for work and
 * taps the player's desk until one work is done. ForceWorkEvent swaps the GameManager's EtcData so
 * each finished work starts fever or an event story, and keeps the old data for Dispose. Dispose
 * puts that data back before it checks that the engine logged no errors.
 */
using System;
using StandIn;
using UnityEngine;
using Xunit;

// Jobs 2-7 through the GameMain scene, played with the host's taps and waits.
public class GameMainTests : IDisposable
{
	static GameManager gm { get { return Singleton<GameManager>.instance; } }
	static PlayerInfo me { get { return gm.myPlayerInfo; } }

	/// <summary>
	/// EtcData replaced by ForceWorkEvent, or null when the test replaced none; the GameManager
	/// singleton outlives the test, so it must be put back.
	/// </summary>
	EtcData m_etcData;

	public void Dispose()
	{
		// Restoring comes before the errors assert, so a failing assert cannot leave the changed
		// data to later tests.
		if (m_etcData != null)
			gm.SetEtcData(m_etcData);
		Assert.Empty(EngineLoop.Errors);
	}

	// A new player; `before` runs in the start menu, then the start tap and Loading.
	static void StartGameMain(Action before = null, bool tutorialsSeen = true)
	{
		PlayerPrefs.DeleteAll();
		Driver.Start();
		UnityEngine.Random.InitState(0);
		gm.SetTutorialCheck(eTutorialType.FirstHelp, tutorialsSeen);
		gm.SetTutorialCheck(eTutorialType.FirstRetirement, tutorialsSeen);
		// Runs after seeding and before the start tap, so a change such as AddGrade carries into
		// GameMain.
		if (before != null)
			before();
		Assert.True(Driver.Tap("StartMenu.OnClickStart"));
		Driver.Wait(7);
		Assert.Equal("GameMain", Application.loadedLevelName);
	}

	// Every work the player finishes starts the fever time (or the event story).
	void ForceWorkEvent(bool fever)
	{
		EtcData e = m_etcData = gm.etcData;
		// Copies every field of the current row except the third to sixth, where 100 goes in the
		// fourth for fever or in the sixth for the event story, and 0 in the other.
		gm.SetEtcData(new EtcData(e.repeatOpeningNum, e.skipOpeningNum, 1, fever ? 100 : 0, 1, fever ? 0 : 100,
			e.partTimeJobRewardMin, e.partTimeJobRewardMax, e.contractEmployeeFailCount, e.promotionFailCount,
			e.negativeAnswerCheckNum, e.goodIconMaxCount, e.lowRankEmployeeAngerCheckNum,
			e.addPromotionPercentAtClassType, e.loadingTextCount, e.employerTextCount));
	}

	// Waits for work on the player's desk and taps it until one work is done.
	static void FinishOneWork()
	{
		int total = me.totalWorkCount;
		// The 300-pass cap makes a stalled game fail at the assert below instead of looping
		// forever; each pass either waits a second for work or taps the desk.
		for (int i = 0; i < 300 && me.totalWorkCount == total; i++)
		{
			if (me.currWorkCount == 0)
				Driver.Wait(1);
			else
				Assert.True(Driver.Tap("Desk.OnClickMyDesk", me.grade));
		}
		Assert.Equal(total + 1, me.totalWorkCount);
	}

	static string Label(object text)
	{
		return "label \"" + text + "\"";
	}

	static Desk GetDesk(int grade)
	{
		// Grades start at 1 and deskList at 0, so grade 1 is deskList[0].
		return GameObject.Find("GameMain").GetComponent<GameMain>().deskList[grade - 1];
	}

	[Fact]
	public void TheFirstWorkShowsItsTutorialOnce()
	{
		StartGameMain(null, false);
		// Waits up to 30 seconds for the first work, which brings on the FirstHelp tutorial
		// because StartGameMain left it unseen.
		for (int i = 0; i < 30 && me.currWorkCount == 0; i++)
			Driver.Wait(1);
		Assert.True(Singleton<PopupManager>.instance.IsContainPopup<TutorialPopup>());
		Assert.True(gm.isGamePause);
		Assert.True(Driver.Tap("TutorialPopup.Close"));
		Assert.True(gm.GetTutorialCheck(eTutorialType.FirstHelp));
		Assert.False(gm.isGamePause);
	}

	[Fact]
	public void HudShowsThePlayersRowAndHpComesBackOverTime()
	{
		StartGameMain();
		InitPlayerData row = gm.initPlayerData;
		string screen = Driver.Show();
		Assert.Contains(Label(row.level), screen);
		Assert.Contains(Label(row.money), screen);
		Assert.Contains(Label(row.hp + "/" + row.hp), screen);
		Assert.Contains(Label(row.experience + "/" + gm.GetGradeData(row.grade).experience), screen);
		Assert.Contains(Label(LocalizeManager.instance.Get("GradeName01")), screen);
		Assert.Contains(me.promotionPercent + "%\"", screen);

		FinishOneWork();
		int hp = me.hp;
		Assert.True(hp < row.hp);
		Driver.Wait(row.hpChargingTime + 0.5f);
		// One charge tick adds hpChargeQuantity, capped at the maximum. For example, a maximum of
		// 100 with hp 90 and a quantity of 20 gives 100.
		Assert.Equal(Math.Min(row.hp, hp + row.hpChargeQuantity), me.hp);
		Assert.Contains(Label(me.hp + "/" + row.hp), Driver.Show());
	}

	[Fact]
	public void FinishedWorkPaysTheGradesRewardsAndPassesDown()
	{
		// The player starts GameMain at grade 2, so the grade-1 desk below belongs to someone
		// else.
		StartGameMain(() => me.AddGrade(1));
		int money = me.money;
		int exp = me.experience;
		FinishOneWork();

		// The rewards are checked against the row of the grade above the player's, me.grade + 1.
		GradeData senior = gm.GetGradeData(me.grade + 1);
		Assert.Equal(money + senior.rewardMoney, me.money);
		Assert.Equal(exp + senior.rewardExp, me.experience);
		Assert.Contains(Label(me.money), Driver.Show());

		// the Intern desk below gets the finished work and works it off by itself
		Desk lower = GetDesk(1);
		Assert.Equal(1, lower.m_workCount);
		// The lower desk needs lowRankWorkHP of grade 2 times workSpeed seconds; two more seconds
		// give slack.
		Driver.Wait(gm.GetGradeData(2).lowRankWorkHP * me.workSpeed + 2);
		Assert.Equal(0, lower.m_workCount);
		// Money is unchanged, so the lower desk's finished work pays the player nothing more.
		Assert.Equal(money + senior.rewardMoney, me.money);
		Assert.Equal("refused: disabled button", Driver.TapResult("Desk.OnClickMyDesk", 1));
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void PromotionRollRaisesTheGradeOrCountsAFailure(bool success)
	{
		StartGameMain();
		// One experience point short of the grade's requirement, so the next finished work crosses
		// it and opens the promotion roll.
		me.AddExp(gm.GetMyGradeData().experience - 1);
		// 100 or 0 makes the roll's outcome certain whatever number comes up.
		me.SetPromotionPercent(success ? 100f : 0f);
		FinishOneWork();
		Assert.Contains("[popup PromotionPopup]", Driver.Show());
		Driver.Wait(7);

		string popup = success ? "PromotionSuccessPopup" : "PromotionFailPopup";
		Assert.Contains("[popup " + popup + "]", Driver.Show());
		Assert.Equal(success ? 2 : 1, me.grade);
		Assert.Equal(success ? 0 : 1, me.promotionFailCount);
		Assert.Equal(0, me.experience);
		// After a failure the percent becomes increasedPromotionPercent.
		if (!success)
			Assert.Equal(gm.initPlayerData.increasedPromotionPercent, me.promotionPercent);

		Assert.True(Driver.Tap(popup + ".Close"));
		Assert.False(gm.isGamePause);
		Assert.Contains(Label(me.GetMyGradeName()), Driver.Show());
		// Promoted to grade 2, desk 1 is no longer the player's and is disabled; after a failure
		// the player is still at grade 1 and the tap goes through.
		Assert.Equal(success ? "refused: disabled button" : "tapped", Driver.TapResult("Desk.OnClickMyDesk", 1));
	}

	[Fact]
	public void AcceptedAndRefusedEventStoriesApplyTheirRows()
	{
		StartGameMain();
		ForceWorkEvent(false);
		FinishOneWork();
		Assert.True(gm.isEventStory);
		MyCharacter character = GameObject.Find("GameMain").GetComponent<GameMain>().myCharacter;
		Assert.True(character.eventSprite.gameObject.activeInHierarchy);

		// row 5: accept pays 500 and costs 20 HP
		character.ChangeEventStroyState(5);
		int money = me.money;
		int hp = me.hp;
		Assert.True(Driver.Tap("MyCharacter.OnClickEventStory"));
		Assert.Contains("[popup EventStoryPopup]", Driver.Show());
		Assert.True(gm.isGamePause);
		Assert.True(Driver.Tap("EventStoryPopup.OnClickOk"));
		Assert.Equal(money + 500, me.money);
		Assert.Equal(hp - 20, me.hp);
		Assert.Equal(1, me.totalPositiveAnswerCount);
		Assert.DoesNotContain("[popup EventStoryPopup]", Driver.Show());
		Assert.False(gm.isGamePause);

		// row 6: refusing costs 100
		character.ChangeEventStroyState(6);
		money = me.money;
		Assert.True(Driver.Tap("MyCharacter.OnClickEventStory"));
		Assert.True(Driver.Tap("EventStoryPopup.OnClickCancel"));
		Assert.Equal(money - 100, me.money);
		Assert.Equal(1, me.totalNegativeAnswerCount);
		Assert.False(gm.isGamePause);
		Assert.Contains(Label(me.money), Driver.Show());
	}

	[Fact]
	public void FeverTimeStartsAndEndsWithTheEmployersWalk()
	{
		StartGameMain();
		ForceWorkEvent(true);
		FinishOneWork();
		me.AddProcessingWorkCount(me.availableWorkCount);     // quota spent: no work, so no promotion popup, in the fever
		Assert.True(gm.isFeverTime);
		Assert.Contains("[popup FeverTimePopup]", Driver.Show());

		Transform employer = GameObject.Find("GameMain").GetComponent<GameMain>().employerCharacter.transform;
		// The employer starts off to the side: after 8 seconds it has walked in (larger x), and
		// after 12 more it is back at or past the start.
		float outside = employer.localPosition.x;
		Driver.Wait(8);
		Assert.DoesNotContain("[popup FeverTimePopup]", Driver.Show());
		Assert.True(employer.localPosition.x > outside);
		Assert.True(gm.isFeverTime);

		Driver.Wait(12);
		Assert.False(gm.isFeverTime);
		Assert.True(employer.localPosition.x <= outside);
		// The fever's first-time tutorial appears when it ends and pauses the game until closed.
		Assert.Contains("[popup TutorialPopup]", Driver.Show());
		Assert.True(Driver.Tap("TutorialPopup.Close"));
		Assert.True(gm.GetTutorialCheck(eTutorialType.FirstFeverTime));
		Assert.False(gm.isGamePause);
	}

	[Fact]
	public void VolunteerRetirementAsPresidentStartsTheNextCompany()
	{
		// AddGrade adds to grade 1, so President - 1 lands on President.
		StartGameMain(() => me.AddGrade((int)eGrade.President - 1));
		int money = me.money;
		int severancePay = me.GetMySeverancePay();
		Assert.Equal(gm.GetGradeData(eGrade.President).severancePay, severancePay);

		Assert.True(Driver.Tap("UITop.OnClickVolunteer"));
		Assert.True(Driver.Tap("CommonPopup.ClickOk"));
		Assert.True(gm.isGameEnd);
		Assert.Contains("[popup GameEndPopup]", Driver.Show());
		Driver.Wait(12);

		// The severance pay is added during the game-end sequence covered by the 12-second wait.
		Assert.Equal(money + severancePay, me.money);
		Assert.True(gm.GetMyRetirementIsNew((int)eGameEndType.VolunteeredRetirement));
		Assert.True(Driver.Tap("TutorialPopup.Close"));
		Driver.Wait(7);

		Assert.Equal("GameMain", Application.loadedLevelName);
		// The next company shows as one level higher, with the grade back to 1.
		Assert.Equal(gm.initPlayerData.level + 1, me.level);
		Assert.Equal(1, me.grade);
		Assert.False(gm.isGameEnd);
		Assert.Contains(Label(me.money), Driver.Show());

		// the Loading screen's fade of the music ends with it
		Driver.Wait(20);
		// Twenty seconds lets the Loading screen's fade finish; some looping source must then be
		// playing at volume 0.8 or more.
		Assert.Contains(SoundManager.instance.GetComponents<AudioSource>(), a => a.loop && a.isPlaying && a.volume >= 0.8f);
	}

	[Fact]
	public void APendingEventStoryStaysOnTheCharacterThroughAPromotion()
	{
		StartGameMain();
		MyCharacter character = GameObject.Find("GameMain").GetComponent<GameMain>().myCharacter;
		character.ChangeEventStroyState(1);
		me.SetPromotionPercent(100f);
		// Adding the full requirement with a 100 percent chance brings the promotion on within the
		// 7-second wait, with no work finished.
		me.AddExp(gm.GetMyGradeData().experience);
		Driver.Wait(7);
		Assert.Equal(2, me.grade);
		// The pending story's sprite stays active through the promotion, so the tap below still
		// opens it.
		Assert.True(character.eventSprite.gameObject.activeInHierarchy);
		Assert.True(Driver.Tap("PromotionSuccessPopup.Close"));
		Assert.True(Driver.Tap("MyCharacter.OnClickEventStory"));
		Assert.Contains("[popup EventStoryPopup]", Driver.Show());
	}
}
