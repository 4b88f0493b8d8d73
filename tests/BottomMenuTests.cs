/*
 * Each test builds a new player: it clears PlayerPrefs, starts the driver, seeds Random with 0,
 * marks two tutorials as seen, taps Start and waits through loading into GameMain. It then plays
 * the bottom menu (upgrades, adventures, collection, part-time job) with Driver taps and waits. It
 * checks the player data held by the GameManager singleton and the screen text from Driver.Show.
 * OpenWithTutorial gets a feature past its first-time tutorial, and OpenFirstAdventure builds on
 * it. SeedRolls fixes the next two rolls so the adventure's outcome is known. Dispose fails the
 * test if the engine loop recorded any error.
 */
using System;
using StandIn;
using UnityEngine;
using Xunit;

// Jobs 8-11 and 16 through the GameMain scene's bottom menu, played with the host's taps and waits.
public class BottomMenuTests : IDisposable
{
	/// <summary>
	/// Each access reads the singleton again, so these follow whatever GameManager exists after
	/// Driver.Start.
	/// </summary>
	static GameManager gm { get { return Singleton<GameManager>.instance; } }
	static PlayerInfo me { get { return gm.myPlayerInfo; } }

	public BottomMenuTests()
	{
		// The stub keeps prefs in a file on disk, so without this a test would inherit the
		// previous test's saved player.
		PlayerPrefs.DeleteAll();
		Driver.Start();
		// Seed 0 makes any roll during startup and loading the same on every run.
		UnityEngine.Random.InitState(0);
		gm.SetTutorialCheck(eTutorialType.FirstHelp, true);
		gm.SetTutorialCheck(eTutorialType.FirstRetirement, true);
		Assert.True(Driver.Tap("StartMenu.OnClickStart"));
		// Seven seconds covers the Loading scene before GameMain is up.
		Driver.Wait(7);
		Assert.Equal("GameMain", Application.loadedLevelName);
	}

	public void Dispose()
	{
		// Runs after each test, so an engine error logged during any tap or wait fails that test
		// even when its own asserts passed.
		Assert.Empty(EngineLoop.Errors);
	}

	static string Text(string key)
	{
		return LocalizeManager.instance.Get(key);
	}

	static UIBottom Bottom()
	{
		return GameObject.Find("GameMain").GetComponent<GameMain>().uiBottom;
	}

	// The first tap on a bottom button shows its tutorial; closing it opens the feature.
	static void OpenWithTutorial(string tap, eTutorialType tutorial)
	{
		// Precondition: the tutorial must still be unseen, or the tap would open the feature
		// directly and the Close tap would fail.
		Assert.False(gm.GetTutorialCheck(tutorial));
		Assert.True(Driver.Tap(tap));
		Assert.True(gm.isGamePause);
		Assert.True(Driver.Tap("TutorialPopup.Close"));
		Assert.True(gm.GetTutorialCheck(tutorial));
	}

	// The adventure list, the first row tapped and its tutorial closed: the confirm popup is up.
	static void OpenFirstAdventure()
	{
		OpenWithTutorial("UIBottom.OnClickUpgrade", eTutorialType.FirstClickUpgrade);
		Assert.True(Driver.Tap("UpgradePopup.OnClickAdventure"));
		Assert.True(Driver.Tap("UpgradeViewItem.OnClickScrollViewItem"));
		Assert.True(Driver.Tap("TutorialPopup.Close"));
		Assert.Contains("[popup AdventureConfirmPopup]", Driver.Show());
	}

	// Seeds the engine's Random so that the next two rolls (the adventure's, then CheckGameEnd's) fall as wanted.
	static void SeedRolls(Func<int, int, bool> wanted)
	{
		// Tries seeds 0, 1, 2 and so on with no upper bound; it only returns once some seed gives
		// two rolls that `wanted` accepts.
		for (int seed = 0; ; seed++)
		{
			UnityEngine.Random.InitState(seed);
			// Range(0, 100) gives 0 to 99, matching the game's percent rolls.
			int adventureRoll = UnityEngine.Random.Range(0, 100);
			if (wanted(adventureRoll, UnityEngine.Random.Range(0, 100)))
			{
				// Re-seeding with the kept seed rewinds the generator, so the game's next two
				// rolls are exactly the pair just tested. For example, under `adventure < 50` a
				// seed whose first roll is 37 is kept.
				UnityEngine.Random.InitState(seed);
				return;
			}
		}
	}

	[Fact]
	public void WorkUpgradeIsBoughtOnceAndTheNextStepIsRefusedWithoutItsPrice()
	{
		OpenWithTutorial("UIBottom.OnClickUpgrade", eTutorialType.FirstClickUpgrade);
		Assert.True(Driver.Tap("UpgradePopup.OnClickWork"));
		UpgradeWorkData step1 = gm.GetUpgradeWorkData(1), step2 = gm.GetUpgradeWorkData(2);
		int money = me.money, workAbility = me.workAbility;

		Assert.True(Driver.Tap("UpgradeViewItem.OnClickScrollViewItem", 1));
		Assert.Equal(money - step1.price, me.money);
		Assert.Equal(workAbility + step1.upgradeWorkAbility, me.workAbility);
		Assert.Equal(1, me.upgradeWorkCount);
		Assert.Contains("label \"" + me.money + "\"", Driver.Show());

		// The refusal below relies on this: after buying step 1 the player cannot pay for step 2,
		// so the tap returns false and money and count stay as they were.
		Assert.True(me.money < step2.price);
		Assert.False(Driver.Tap("UpgradeViewItem.OnClickScrollViewItem", 2));
		Assert.Equal(money - step1.price, me.money);
		Assert.Equal(1, me.upgradeWorkCount);

		// closing both popups resumes; the next time there is no tutorial
		Assert.True(Driver.Tap("UpgradeViewPopup.Close"));
		Assert.True(Driver.Tap("UpgradePopup.Close"));
		Assert.False(gm.isGamePause);
		Assert.True(Driver.Tap("UIBottom.OnClickUpgrade"));
		Assert.DoesNotContain("[popup TutorialPopup]", Driver.Show());
		Assert.Contains("[popup UpgradePopup]", Driver.Show());
	}

	[Fact]
	public void LeadershipIsLockedBelowBestGradeSix()
	{
		OpenWithTutorial("UIBottom.OnClickUpgrade", eTutorialType.FirstClickUpgrade);
		Assert.True(Driver.Tap("UpgradePopup.OnClickLeaderShip"));
		string screen = Driver.Show();
		Assert.Contains("[popup CommonPopup]", screen);
		Assert.Contains(Text("UpgradeLeaderShipDisabledTitle"), screen);
		Assert.DoesNotContain("[popup UpgradeViewPopup]", screen);
		Assert.True(Driver.Tap("CommonPopup.ClickOk"));

		// AddGrade takes a difference, so 6 - grade lands exactly on grade 6; from grade 1 it adds
		// 5.
		me.AddGrade(6 - me.grade);
		Assert.True(Driver.Tap("UpgradePopup.OnClickLeaderShip"));
		screen = Driver.Show();
		Assert.Contains("[popup UpgradeViewPopup]", screen);
		Assert.Contains(Text("UpgradeLeaderShip"), screen);
		Assert.Contains(gm.GetUpgradeLeaderShipData(1).price.ToString(), screen);
	}

	[Fact]
	public void AdventureSpendsAnAttemptAndItsMoneyAndIsRefusedWithoutAttempts()
	{
		OpenFirstAdventure();
		AdventureData row = gm.GetAdventureData(1);
		int money = me.money, exp = me.experience, attempts = me.numOfPossibleAdventure;

		// A first roll under 50 gives the success branch here; the retirement test below uses 50
		// or more for failure.
		SeedRolls((adventure, end) => adventure < 50);
		Assert.True(Driver.Tap("AdventureConfirmPopup.OnClickOk"));
		Assert.Equal(attempts - 1, me.numOfPossibleAdventure);
		// Net money on success is the row's cost taken off, then its PlusMoney reward added.
		Assert.Equal(money - row.requireMoney + (int)row.successRewardList[(int)eOkRewardType.PlusMoney], me.money);
		Assert.Equal(exp + (int)row.successRewardList[(int)eOkRewardType.ExpUp], me.experience);
		Assert.Equal(1, me.upgradeAdventureCount);
		Assert.Equal(1, me.totalAdventureSuccessCount);
		Assert.True(gm.isCheckAdventureTime);
		Assert.Contains(Text("AdventureSuccess"), Driver.Show());
		Assert.True(Driver.Tap("CommonPopup.ClickOk"));

		// the recharge countdown shows on the next confirm; with no attempt left it is refused
		me.MinusNumOfPossibleAdventure(me.numOfPossibleAdventure);
		money = me.money;
		Assert.True(Driver.Tap("UpgradeViewItem.OnClickScrollViewItem", 2));
		Driver.Wait(2);
		// The countdown reads 29:5x: the 30-minute recharge started by the adventure, less the two
		// seconds just waited.
		Assert.Contains(Text("NextToCharging") + " 29:5", Driver.Show());
		Assert.True(Driver.Tap("AdventureConfirmPopup.OnClickOk"));
		Assert.Equal(money, me.money);
		// Still 1: the refused confirm is not counted as an adventure.
		Assert.Equal(1, me.adventureCount);
		Assert.Contains(Text("NoAdventureCount"), Driver.Show());

		// one attempt comes back a wait, the next wait counted on from the last while any is missing:
		// away 31 minutes, two come back
		gm.adventureChargeTime = DateTime.Now.AddMinutes(-UIBottom.ADVENTURE_CHARGE_MINUTES - 1);
		Driver.Wait(0.1f);
		Assert.Equal(2, me.numOfPossibleAdventure);
		Assert.True(gm.isCheckAdventureTime);
		Assert.True(gm.adventureChargeTime > DateTime.Now.AddMinutes(UIBottom.ADVENTURE_CHARGE_MINUTES - 2));
	}

	[Fact]
	public void RetirementMetByAnAdventureShowsNewInTheCollectionUntilOpened()
	{
		OpenFirstAdventure();
		AdventureData row = gm.GetAdventureData(1);
		int hp = me.hp;
		// Failure on the adventure roll plus a CheckGameEnd roll at or above the row's retirement
		// percent: with these the game ends in that row's retirement.
		SeedRolls((adventure, end) => adventure >= 50 && end >= gm.GetRetirementPercent(row.retirementIndex));
		Assert.True(Driver.Tap("AdventureConfirmPopup.OnClickOk"));
		Assert.Equal(hp - (int)row.failRewardList[(int)eCancelRewardType.MinusHP], me.hp);
		Assert.Equal(1, me.totalAdventureFailCount);
		Assert.Contains("[popup GameEndPopup]", Driver.Show());
		// Twelve seconds covers the game-end popup, then the tutorial that follows it; seven more
		// cover the reload into GameMain.
		Driver.Wait(12);
		Assert.True(Driver.Tap("TutorialPopup.Close"));
		Driver.Wait(7);
		Assert.Equal("GameMain", Application.loadedLevelName);
		Assert.True(Bottom().collectionNewMark.gameObject.activeSelf);

		OpenWithTutorial("UIBottom.OnClickCollection", eTutorialType.FirstClickCollection);
		Assert.True(Driver.Tap("CollectionPopup.OnClickRetirement"));
		// the list skips 107, three entries a row
		int pos = 0;
		foreach (int index in gm.retirementDataList.Keys)
		{
			if (index == row.retirementIndex)
				break;
			if (index != 107)
				pos++;
		}
		CollectionViewItem item = GameObject.Find("UI Root").GetComponentsInChildren<CollectionViewItem>()[pos / 3];
		Assert.True(item.newList[pos % 3].gameObject.activeSelf);
		Assert.Equal(Text(string.Format("RetirementTitle{0:00}", row.retirementIndex)), item.nameLabelList[pos % 3].text);

		// Slot buttons are numbered 01 to 03; the second argument is the item's 1-based position,
		// pos / 3 + 1.
		Assert.True(Driver.Tap("CollectionViewItem.OnClickItem0" + (pos % 3 + 1), pos / 3 + 1));
		Assert.Contains("[popup CollectionDetailPopup]", Driver.Show());
		Assert.False(gm.GetMyRetirementIsNew(row.retirementIndex));
		Assert.False(Bottom().collectionNewMark.gameObject.activeSelf);
	}

	[Fact]
	public void PartTimeJobPaysWithinItsRangeThenCountsDown()
	{
		OpenWithTutorial("UIBottom.OnClickPartTimeJob", eTutorialType.FirstClickPartTimeJob);
		int money = me.money, exp = me.experience;

		Assert.True(Driver.Tap("PartTimeJobPopup.OnClickOk"));
		// InRange includes both ends, so the minimum and maximum rewards both pass.
		Assert.InRange(me.money - money, gm.etcData.partTimeJobRewardMin, gm.etcData.partTimeJobRewardMax);
		Assert.Equal(exp + gm.GetMyGradeData().partTimeJobRewardExp, me.experience);
		Assert.Equal(1, me.partTimeJobCount);
		Assert.True(gm.isCheckPartTimeJobTime);

		Driver.Wait(2);
		// The countdown reads 09:5x, a ten-minute wait less the two seconds just waited.
		Assert.Contains(Text("NextToPartTimeWork") + " 09:5", Driver.Show());
		money = me.money;
		// The tap's result is not checked; what matters is that money does not change while the
		// countdown runs.
		Driver.Tap("PartTimeJobPopup.OnClickOk");
		Assert.Equal(money, me.money);
		Assert.True(Driver.Tap("PartTimeJobPopup.Close"));
		Assert.False(gm.isGamePause);
	}
}
