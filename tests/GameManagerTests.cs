/*
 * Checks GameManager's loaded tables and the PlayerInfo formulas built on them, with every test
 * starting from one known state. The constructor resets the engine loop, clears PlayerPrefs,
 * reloads the XML tables, creates a fresh player from the init row and resumes the game, in that
 * order. The tests then change the player through GameManager and PlayerInfo calls and compare the
 * results with sums and products read from the same tables. None of them depend on fixed numbers
 * from the data files.
 */
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

// GameManager: the tables, the PlayerInfo rules that read them, career ends and the save.
public class GameManagerTests
{
    /// <summary>
    /// One singleton instance is shared by every test, so the constructor has to rebuild its state
    /// rather than rely on a new object.
    /// </summary>
    readonly GameManager gm = Singleton<GameManager>.instance;

    public GameManagerTests()
    {
        EngineLoop.Reset();
        // Clearing PlayerPrefs before the tables load and the player is created means no earlier
        // test's save can leak in. The save test depends on this when it expects its first load to
        // fail.
        PlayerPrefs.DeleteAll();
        Singleton<XMLManager>.instance.InitXML();
        gm.CreateMyPlayerInfo();
        gm.SetGameResume();
    }

    [Fact]
    public void InitXML_LoadsEveryTable()
    {
        for (eGrade g = eGrade.Intern; g <= eGrade.President; g++)
            Assert.NotNull(gm.GetGradeData(g));
        // The loop stops before the Count sentinel, while the grade loop above includes President.
        for (eSubGrade s = eSubGrade.SalaryThief; s < eSubGrade.Count; s++)
            Assert.NotNull(gm.GetSubGradeData(s));
        Assert.NotEmpty(gm.adventureDataList);
        foreach (eGameEndType t in new[] { eGameEndType.NegativeAnswer, eGameEndType.CompanySecretSpill, eGameEndType.VolunteeredRetirement,
            eGameEndType.OverWork, eGameEndType.PromotionFail, eGameEndType.EventStoryFail, eGameEndType.AdventureFail })
            Assert.NotNull(gm.GetRetirementData((int)t));
        Assert.NotNull(gm.initPlayerData);
        Assert.NotNull(gm.GetUpgradeHPData(1));
        Assert.NotNull(gm.GetUpgradeWorkData(1));
        Assert.NotNull(gm.GetUpgradeTalkingData(1));
        Assert.NotNull(gm.GetUpgradeLeaderShipData(1));
        Assert.NotEmpty(gm.openingStoryDataList);
        Assert.Equal((int)eShopType.Count - 1, gm.GetShopItemDataListCount());
        Assert.NotEmpty(gm.eventStoryDataList);
        Assert.Equal((int)eTutorialType.Count - 1, gm.GetTutorialTextDataListCount());
        // Licence rows are looked up from 1, so the row whose index equals the count must exist.
        Assert.NotNull(gm.GetLicenceTextData(gm.GetLicenceTextDataCount()));
        Assert.NotEmpty(gm.pushMessageDataList);
        Assert.NotNull(gm.etcData);
        Assert.NotEmpty(gm.achievementDataList);
        // The label of a language is itself localised. Reading the Korean entry before and after
        // switching to Korean must give different strings.
        string korean = gm.GetLanguageStr(LocalizeManager.eLanguageType.Korean);
        Singleton<LocalizeManager>.instance.SetCurrLanguage(LocalizeManager.eLanguageType.Korean);
        Assert.NotEqual(korean, gm.GetLanguageStr(LocalizeManager.eLanguageType.Korean));
        // Every row of an event story or an adventure ends through a retirement row of its own.
        foreach (EventStoryData e in gm.eventStoryDataList.Values.Where(e => e.retirementIndex != 0))
            Assert.NotNull(gm.GetRetirementData(e.retirementIndex));
        // Unlike event stories, adventures are not filtered on a zero index, so every adventure
        // must name an existing retirement row.
        foreach (AdventureData a in gm.adventureDataList.Values)
            Assert.NotNull(gm.GetRetirementData(a.retirementIndex));
    }

    [Fact]
    public void RewardRows_ReadDecimalPointsUnderACommaLocale()
    {
        CultureInfo before = CultureInfo.CurrentCulture;
        // Under de-DE the decimal separator is a comma, so "1.5" only reads as 1.5 if the reward
        // parser does not follow the current culture.
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        try
        {
            // A reward string maps a reward key to its value: "2=1.5" stores 1.5 under key 2.
            AdventureData adventure = new AdventureData(1, "2=1.5", "6=0.5", 100, 0);
            Assert.Equal(1.5f, adventure.successRewardList[2]);
            Assert.Equal(0.5f, adventure.failRewardList[6]);
            EventStoryData story = new EventStoryData(1, 1, "2", "1", "2=2.5", "3=0.25", 0);
            Assert.Equal(2.5f, story.okRewardList[2]);
            Assert.Equal(0.25f, story.cancelRewardList[3]);
            Assert.Equal(1.5f, new SubGradeData(1, "", 1, 30, "4=1.5").rewardList[4]);
        }
        finally
        {
            // CurrentCulture belongs to the thread, so it is restored even when an assertion
            // throws, keeping later tests unaffected.
            CultureInfo.CurrentCulture = before;
        }
    }

    [Fact]
    public void PromotionPercent_AddsTalkingUpgradesRetirementsAndClass()
    {
        PlayerInfo p = gm.myPlayerInfo;
        float expected = gm.GetMyGradeData().promotionPercent;
        Assert.Equal(expected, p.promotionPercent);

        p.AddUpgradeTalkingCount(1);
        expected += gm.GetUpgradeTalkingData(1).upgradePromotionPercent;

        // Half of the retirements met gives (int)(0.5 * 10) = 5.
        int[] indexes = gm.retirementDataList.Keys.Where(i => i != 107).ToArray();
        // The key left out of the list is also left out of the divisor (Count - 1). With an odd
        // number of rows the integer halving rounds down: 21 rows give 10 met, and 10 / 21 * 10 =
        // 4.76 truncates to 4.
        for (int i = 0; i < indexes.Length / 2; i++)
            gm.AddMyRetirement(indexes[i]);
        expected += (int)(indexes.Length / 2 / (float)(gm.retirementDataList.Count - 1) * 10);

        // A car and a marriage: two classes above SlaveClass.
        gm.SetHaveCar(true);
        gm.SetGetMarried(true);
        Assert.Equal(eCharacterClassType.OrdinaryClass, gm.GetCharacterClassType());
        // Each class step above SlaveClass adds etcData.addPromotionPercentAtClassType once.
        expected += 2 * gm.etcData.addPromotionPercentAtClassType;
        Assert.Equal(2 * gm.etcData.addPromotionPercentAtClassType, gm.GetTotalAddPromotionPercentAtClassType());

        // The expected total is compared only after ResetPromotionPercent recomputes it from all
        // sources, to three decimal places because the parts are floats.
        p.ResetPromotionPercent();
        Assert.Equal(expected, p.promotionPercent, 3);
    }

    [Fact]
    public void SeverancePay_DoublesWithPurchaseAndSubGrade()
    {
        PlayerInfo p = gm.myPlayerInfo;
        int pay = gm.GetMyGradeData().severancePay;
        Assert.Equal(pay, p.GetMySeverancePay());

        // The bought option adds one more base pay.
        gm.SetBuyDoubleSeverancePay(true);
        Assert.Equal(2 * pay, p.GetMySeverancePay());

        // The test takes the first sub-grade whose reward list carries the SeverancePayDouble key.
        SubGradeData sub = gm.subGradeDataList.Values.First(s => s.rewardList.ContainsKey((int)eSubGradeRewardType.SeverancePayDouble));
        p.SetSubGrade((eSubGrade)sub.index);
        // Three times, not four, shows that the two doublings each add one base pay rather than
        // multiply each other.
        Assert.Equal(3 * pay, p.GetMySeverancePay());
    }

    [Fact]
    public void ResetAtGameOver_StartsNextCompanyTwoGradesDown()
    {
        PlayerInfo p = gm.myPlayerInfo;
        int level = p.level;
        // AddGrade takes a difference, so Manager minus the current grade lands exactly on
        // Manager.
        p.AddGrade(eGrade.Manager - (eGrade)p.grade);
        // HP is drained to zero first, so the later hp == maxHP check proves that ResetAtGameOver
        // refills it.
        p.MinusHP(p.hp);
        p.SetSubGrade(eSubGrade.Angel);
        p.ResetAtGameOver();

        // Manager drops to Employee in the next company, while highScoreGrade keeps the best grade
        // reached and the sub-grade is cleared.
        Assert.Equal(level + 1, p.level);
        Assert.Equal((int)eGrade.Employee, p.grade);
        Assert.Equal((int)eGrade.Manager, p.highScoreGrade);
        Assert.Equal(eSubGrade.None, p.subGrade);
        Assert.Equal(p.maxHP, p.hp);
        Assert.Equal(1, p.retirementCount);

        // A President starts again as an Intern.
        p.AddGrade(eGrade.President - (eGrade)p.grade);
        // President is a special case: it goes back to Intern rather than two grades down.
        p.ResetAtGameOver();
        Assert.Equal((int)eGrade.Intern, p.grade);
    }

    [Fact]
    public void CheckGameEnd_RollsAgainstSurvivalPercentThatRisesEachTimeMet()
    {
        // The chosen row can still rise on its first meeting, so the increase is visible.
        RetirementData data = gm.retirementDataList.Values.First(r => r.increasedPercent > 0 && r.maxPercent > r.percent);
        Assert.Equal(data.percent, gm.GetRetirementPercent(data.index));

        gm.AddMyRetirement(data.index);
        // One meeting adds increasedPercent, and the sum is capped at maxPercent.
        Assert.Equal(Mathf.Min(data.percent + data.increasedPercent, data.maxPercent), gm.GetRetirementPercent(data.index));
        Assert.True(gm.IsExistMyRetirement(data.index) && gm.GetMyRetirementIsNew(data.index) && gm.IsExistMyRetirementNew());
        // Clearing the only new flag leaves no retirement marked new.
        gm.SetMyRetirementIsNew(data.index, false);
        Assert.False(gm.IsExistMyRetirementNew());

        // One hundred more meetings push past any cap, so the value must sit at maxPercent.
        for (int i = 0; i < 100; i++)
            gm.AddMyRetirement(data.index);
        float survival = gm.GetRetirementPercent(data.index);
        Assert.Equal(data.maxPercent, survival);

        // A fixed seed makes the 4000 rolls repeatable. Dividing the count of ends by 40 turns it
        // into a percentage: 1200 ends give 30. Because the stored percent is the chance to
        // survive, the end rate must fall within 3 points of 100 minus survival.
        Random.InitState(7);
        int ends = Enumerable.Range(0, 4000).Count(i => gm.CheckGameEnd(eGameEndType.None, data.index));
        Assert.InRange(ends / 40f, 100f - survival - 3f, 100f - survival + 3f);

        // Without a row there is nothing to survive on.
        Assert.True(gm.CheckGameEnd(eGameEndType.None, -1));
    }

    [Fact]
    public void Save_IsReadBackAndByLoadFromServerPopup()
    {
        // The constructor cleared PlayerPrefs, so no save exists yet.
        Assert.False(gm.LoadGameData());

        PlayerInfo p = gm.myPlayerInfo;
        p.AddMoney(1234);
        p.AddUpgradeWorkCount(1);
        p.SetSubGrade(eSubGrade.Devil);
        p.AddLevel(4);
        gm.AddMyRetirement((int)eGameEndType.OverWork);
        gm.SetTutorialCheck(eTutorialType.FirstSetting, true);
        gm.SetDeskWorkStr((int)eGrade.Intern, "3,1");
        gm.SetHaveHouse(true);
        gm.SaveGameData();
        // Money is read after saving, so the reload is compared with exactly what was written.
        int money = p.money;

        // CreateMyPlayerInfo replaces the player with init data, which is why money differs before
        // the load.
        gm.CreateMyPlayerInfo();
        Assert.NotEqual(money, gm.myPlayerInfo.money);
        Assert.True(gm.LoadGameData());
        p = gm.myPlayerInfo;
        Assert.Equal(money, p.money);
        // The restored work ability equals the init value plus the level-1 upgrade, the same as
        // after the single AddUpgradeWorkCount.
        Assert.Equal(gm.initPlayerData.workAbility + gm.GetUpgradeWorkData(1).upgradeWorkAbility, p.workAbility);
        Assert.Equal(eSubGrade.Devil, p.subGrade);
        Assert.True(gm.GetMySubGrade((int)eSubGrade.Devil));
        Assert.True(gm.GetMyRetirementIsNew((int)eGameEndType.OverWork));
        Assert.True(gm.GetTutorialCheck(eTutorialType.FirstSetting));
        Assert.Equal("3,1", gm.GetDeskWorkStr((int)eGrade.Intern));
        Assert.True(gm.haveHouse);

        // The popup can only be shown under a registered UI root. Init is given the raw saved
        // string stored under SAVE_KEY.
        GameObject root = new GameObject("UI Root");
        Singleton<PopupManager>.instance.Clear();
        Singleton<PopupManager>.instance.SetPopupUIRoot(root);
        LoadFromServerPopup popup = Singleton<PopupManager>.instance.Show<LoadFromServerPopup>();
        popup.Init(PlayerPrefs.GetString(GameManager.SAVE_KEY, ""));
        Assert.Contains("Lv. : " + p.level, popup.m_information.text);
        Assert.Contains(money.ToString(), popup.m_information.text);

        // A string that is not a save makes the load return false and leaves the current player's
        // money untouched.
        Assert.False(gm.LoadGameData("not a save"));
        Assert.Equal(money, gm.myPlayerInfo.money);
    }
}
