/*
 * Keeps the loaded tables, the live game state and the saved state in one singleton, and turns the
 * saved state into an encrypted string and back. The table Add methods key rows by index, so
 * loading twice replaces rows instead of duplicating them, and the Get methods return null for a
 * missing row instead of throwing. GameMain and the popups set the unsaved flags and call rule
 * methods such as CheckGameEnd, which combine the retirement table with meet counts kept in the
 * save. SaveGameData builds JSON in MakeSaveJson, encrypts it and stores it. ApplySaveData
 * reverses that and must read every key MakeSaveJson writes. CreateMyPlayerInfo or a load must run
 * before anything reads myPlayerInfo.
 */
using UnityEngine;
using System.Collections.Generic;
using SimpleJSON;

/// <summary>
/// Holds the tables XMLManager loads, the player and the game's state, the rules that read them, and
/// the save (JSON made with SimpleJSON, encrypted with EncryptString, kept in PlayerPrefs).
/// </summary>
public class GameManager : Singleton<GameManager>
{
    //-----------------------------------------------------------------------------
    // 상수
    //-----------------------------------------------------------------------------
    public const string SAVE_PASSWORD = "OfficeLifeSaveData";
    /// <summary>
    /// PlayerPrefs entry that holds the whole encrypted save; SaveGameData writes it and both
    /// LoadGameData overloads read or replace it.
    /// </summary>
    public const string SAVE_KEY = "SaveData";

    //-----------------------------------------------------------------------------
    // 테이블
    //-----------------------------------------------------------------------------
    Dictionary<int, GradeData> m_gradeDataList = new Dictionary<int, GradeData>();
    /// <summary>
    /// Each table maps a row index to its row; the index is the key the Get methods and the game
    /// code use.
    /// </summary>
    Dictionary<int, SubGradeData> m_subGradeDataList = new Dictionary<int, SubGradeData>();
    Dictionary<int, AdventureData> m_adventureDataList = new Dictionary<int, AdventureData>();
    Dictionary<int, RetirementData> m_retirementDataList = new Dictionary<int, RetirementData>();
    Dictionary<int, UpgradeHPData> m_upgradeHPDataList = new Dictionary<int, UpgradeHPData>();
    Dictionary<int, UpgradeWorkData> m_upgradeWorkDataList = new Dictionary<int, UpgradeWorkData>();
    Dictionary<int, UpgradeTalkingData> m_upgradeTalkingDataList = new Dictionary<int, UpgradeTalkingData>();
    Dictionary<int, UpgradeLeaderShipData> m_upgradeLeaderShipDataList = new Dictionary<int, UpgradeLeaderShipData>();
    Dictionary<int, OpeningStory> m_openingStoryDataList = new Dictionary<int, OpeningStory>();
    Dictionary<int, ShopItemData> m_shopItemDataList = new Dictionary<int, ShopItemData>();
    Dictionary<int, EventStoryData> m_eventStoryDataList = new Dictionary<int, EventStoryData>();
    Dictionary<int, TutorialTextData> m_tutorialTextDataList = new Dictionary<int, TutorialTextData>();
    /// <summary>
    /// Kept as a list, in load order, because licence rows carry no index; GetLicenceTextData
    /// numbers them from 1.
    /// </summary>
    List<LicenceTextData> m_licenceTextDataList = new List<LicenceTextData>();
    Dictionary<int, PushMessageData> m_pushMessageDataList = new Dictionary<int, PushMessageData>();
    /// <summary>
    /// One row per language, keyed by the language itself, so GetLanguageStr can look up any
    /// language's name.
    /// </summary>
    Dictionary<LocalizeManager.eLanguageType, LanguageData> m_languageDataList = new Dictionary<LocalizeManager.eLanguageType, LanguageData>();
    Dictionary<int, AchievementData> m_achievementDataList = new Dictionary<int, AchievementData>();
    InitPlayerData m_initPlayerData;
    EtcData m_etcData;

    //-----------------------------------------------------------------------------
    // 게임 상태 (저장 안 함)
    //-----------------------------------------------------------------------------
    PlayerInfo m_myPlayerInfo;
    /// <summary>
    /// Everything from here to the next group lasts only for this run; ClearSavedState leaves it
    /// alone and MakeSaveJson writes none of it except m_isNoMoneyToPromotion, which goes into the
    /// player section.
    /// </summary>
    bool m_isGamePause;
    bool m_isGameEnd;
    bool m_isFeverTime;
    bool m_isEventStory;
    /// <summary>
    /// Grade of the character asking the pending event story; GameMain sets it to None whenever no
    /// story is pending.
    /// </summary>
    eGrade m_eventStoryQuestionerGrade = eGrade.None;
    bool m_isNoMoneyToPromotion;
    /// <summary>
    /// One local position per desk, indexed by grade minus one; GameMain fills it in Start, so it
    /// stays empty until the GameMain scene has started.
    /// </summary>
    Vector3[] m_charPosArr = new Vector3[0];
    /// <summary>
    /// Scene numbers GameMain sets before it loads the Loading scene, to say where the player came
    /// from and where to go next.
    /// </summary>
    int m_prevSceneNum;
    int m_nextSceneNum;

    //-----------------------------------------------------------------------------
    // 저장하는 상태
    //-----------------------------------------------------------------------------
    bool m_settingSound = true;
    bool m_isNoAds;
    bool m_buyDoubleSeverancePay;
    bool m_haveCar;
    bool m_getMarried;
    bool m_haveHouse;
    /// <summary>
    /// Held between 0 and EtcData's goodIconMaxCount by AddGoodIconCount; reaching the maximum
    /// counts as one owned item in GetCharacterClassType.
    /// </summary>
    int m_goodIconCount;
    bool m_companySecretSpillEvent;
    // retirement index -> is new (not yet seen in the collection)
    Dictionary<int, bool> m_myRetirementList = new Dictionary<int, bool>();
    // retirement index -> times that end was met (raises its survival percent)
    Dictionary<int, int> m_myRetirementMeetCount = new Dictionary<int, int>();
    /// <summary>
    /// Sub grade numbers the player has held, without duplicates; AddMySubGrade only appends a
    /// number that isn't already in it.
    /// </summary>
    List<int> m_mySubGradeList = new List<int>();
    Dictionary<int, bool> m_tutorialCheckList = new Dictionary<int, bool>();
    /// <summary>
    /// Grade to the text Desk.GetWorkListStr gave for that grade's desk; an empty string stands for
    /// an empty desk.
    /// </summary>
    Dictionary<int, string> m_deskWorkStrList = new Dictionary<int, string>();
    /// <summary>
    /// Stored in the save as a tick count; a tick string that won't parse comes back as a DateTime
    /// of 0 ticks.
    /// </summary>
    System.DateTime m_adventureChargeTime;
    bool m_isCheckAdventureTime;
    System.DateTime m_partTimeJobChargeTime;
    bool m_isCheckPartTimeJobTime;

    //-----------------------------------------------------------------------------
    // 프로퍼티
    //-----------------------------------------------------------------------------
    public Dictionary<int, GradeData> gradeDataList { get { return m_gradeDataList; } }
    public Dictionary<int, SubGradeData> subGradeDataList { get { return m_subGradeDataList; } }
    public Dictionary<int, AdventureData> adventureDataList { get { return m_adventureDataList; } }
    public Dictionary<int, RetirementData> retirementDataList { get { return m_retirementDataList; } }
    public Dictionary<int, EventStoryData> eventStoryDataList { get { return m_eventStoryDataList; } }
    public Dictionary<int, OpeningStory> openingStoryDataList { get { return m_openingStoryDataList; } }
    public Dictionary<int, PushMessageData> pushMessageDataList { get { return m_pushMessageDataList; } }
    public Dictionary<int, AchievementData> achievementDataList { get { return m_achievementDataList; } }
    public InitPlayerData initPlayerData { get { return m_initPlayerData; } }
    public EtcData etcData { get { return m_etcData; } }

    public PlayerInfo myPlayerInfo { get { return m_myPlayerInfo; } }
    public bool isGamePause { get { return m_isGamePause; } }
    public bool isGameEnd { get { return m_isGameEnd; } }
    public bool isFeverTime { get { return m_isFeverTime; } }
    public bool isEventStory { get { return m_isEventStory; } }
    public eGrade eventStoryQuestionerGrade { get { return m_eventStoryQuestionerGrade; } }
    public bool isNoMoneyToPromotion { get { return m_isNoMoneyToPromotion; } }
    /// <summary>
    /// Settable because GameMain replaces the whole array in Start; readers index it by grade minus
    /// one.
    /// </summary>
    public Vector3[] charPosArr { get { return m_charPosArr; } set { m_charPosArr = value; } }
    public int prevSceneNum { get { return m_prevSceneNum; } }
    public int nextSceneNum { get { return m_nextSceneNum; } }

    public bool settingSound { get { return m_settingSound; } }
    public bool isNoAds { get { return m_isNoAds; } }
    public bool buyDoubleSeverancePay { get { return m_buyDoubleSeverancePay; } }
    public bool haveCar { get { return m_haveCar; } }
    public bool getMarried { get { return m_getMarried; } }
    public bool haveHouse { get { return m_haveHouse; } }
    public int goodIconCount { get { return m_goodIconCount; } }
    public System.DateTime adventureChargeTime { get { return m_adventureChargeTime; } set { m_adventureChargeTime = value; } }
    public bool isCheckAdventureTime { get { return m_isCheckAdventureTime; } set { m_isCheckAdventureTime = value; } }
    public System.DateTime partTimeJobChargeTime { get { return m_partTimeJobChargeTime; } set { m_partTimeJobChargeTime = value; } }
    public bool isCheckPartTimeJobTime { get { return m_isCheckPartTimeJobTime; } set { m_isCheckPartTimeJobTime = value; } }

    //-----------------------------------------------------------------------------
    // 테이블 (XMLManager) - a second InitXML replaces rows by their index
    //-----------------------------------------------------------------------------
    public void AddGradeData(int index, GradeData data) { m_gradeDataList[index] = data; }
    public void AddSubGradeData(int index, SubGradeData data) { m_subGradeDataList[index] = data; }
    public void AddAdventureData(int index, AdventureData data) { m_adventureDataList[index] = data; }
    public void AddRetirementData(int index, RetirementData data) { m_retirementDataList[index] = data; }
    public void SetInitPlayerData(InitPlayerData data) { m_initPlayerData = data; }
    /// <summary>
    /// These take the index from the row itself; two rows with the same index leave only the one
    /// added last.
    /// </summary>
    public void AddUpgradeHPData(UpgradeHPData data) { m_upgradeHPDataList[data.index] = data; }
    public void AddUpgradeWorkData(UpgradeWorkData data) { m_upgradeWorkDataList[data.index] = data; }
    public void AddUpgradeTalkingData(UpgradeTalkingData data) { m_upgradeTalkingDataList[data.index] = data; }
    public void AddUpgradeLeaderShipData(UpgradeLeaderShipData data) { m_upgradeLeaderShipDataList[data.index] = data; }
    public void AddOpeningStoryData(OpeningStory data) { m_openingStoryDataList[data.index] = data; }
    public void AddShopItemData(ShopItemData data) { m_shopItemDataList[data.index] = data; }
    public void AddEventStoryData(EventStoryData data) { m_eventStoryDataList[data.index] = data; }
    public void AddTutorialTextData(TutorialTextData data) { m_tutorialTextDataList[data.index] = data; }
    public void AddPushMessageData(PushMessageData data) { m_pushMessageDataList[data.index] = data; }
    /// <summary>
    /// Keyed by language type, so each language keeps only its last row.
    /// </summary>
    public void AddLanguageData(LanguageData data) { m_languageDataList[data.type] = data; }
    public void AddAchievementData(int index, AchievementData data) { m_achievementDataList[index] = data; }
    public void SetEtcData(EtcData data) { m_etcData = data; }

    /// <summary>
    /// Licence rows have no index, so a row equal to one already held (a second InitXML) is skipped.
    /// </summary>
    public void AddLicenceTextData(LicenceTextData data)
    {
        // Linear scan: a row is a duplicate only when group, title flag and text all match, so a
        // second load adds nothing while rows that differ in any of these are kept.
        foreach (LicenceTextData d in m_licenceTextDataList)
        {
            if (d.group == data.group && d.isTitle == data.isTitle && d.text == data.text)
                return;
        }
        m_licenceTextDataList.Add(data);
    }

    /// <summary>
    /// Find returns null for an unknown grade, so callers that read a field of the result need the
    /// row to exist.
    /// </summary>
    public GradeData GetGradeData(int grade) { return Find(m_gradeDataList, grade); }
    public GradeData GetGradeData(eGrade grade) { return Find(m_gradeDataList, (int)grade); }
    /// <summary>
    /// Uses the player's current grade, so it needs a player; after a promotion it returns the new
    /// grade's row.
    /// </summary>
    public GradeData GetMyGradeData() { return GetGradeData(m_myPlayerInfo.grade); }
    public SubGradeData GetSubGradeData(eSubGrade subGrade) { return Find(m_subGradeDataList, (int)subGrade); }
    public AdventureData GetAdventureData(int index) { return Find(m_adventureDataList, index); }
    public RetirementData GetRetirementData(int index) { return Find(m_retirementDataList, index); }
    public EventStoryData GetEventStoryData(int index) { return Find(m_eventStoryDataList, index); }
    // Upgrade steps, tutorial texts and shop items are numbered from 1.
    public UpgradeHPData GetUpgradeHPData(int index) { return Find(m_upgradeHPDataList, index); }
    public UpgradeWorkData GetUpgradeWorkData(int index) { return Find(m_upgradeWorkDataList, index); }
    public UpgradeTalkingData GetUpgradeTalkingData(int index) { return Find(m_upgradeTalkingDataList, index); }
    public UpgradeLeaderShipData GetUpgradeLeaderShipData(int index) { return Find(m_upgradeLeaderShipDataList, index); }
    public TutorialTextData GetTutorialTextData(int index) { return Find(m_tutorialTextDataList, index); }
    /// <summary>
    /// Count of rows, not the highest index; looping 1..Count only reaches every row when the
    /// indexes have no gaps.
    /// </summary>
    public int GetTutorialTextDataListCount() { return m_tutorialTextDataList.Count; }
    public ShopItemData GetShopItemData(int index) { return Find(m_shopItemDataList, index); }
    public int GetShopItemDataListCount() { return m_shopItemDataList.Count; }

    public LicenceTextData GetLicenceTextData(int index)
    {
        // Index is 1-based: 1 gives the first row loaded; 0, a negative or anything above Count
        // gives null instead of an out-of-range exception.
        if (index < 1 || index > m_licenceTextDataList.Count)
            return null;
        return m_licenceTextDataList[index - 1];
    }

    public int GetLicenceTextDataCount() { return m_licenceTextDataList.Count; }

    /// <summary>
    /// The row of the sub grade the player holds, or null when there is none.
    /// </summary>
    public SubGradeData GetCurrSubGradeData()
    {
        // Also covers a call before any player exists, so the collection screens can ask safely.
        if (m_myPlayerInfo == null || m_myPlayerInfo.subGrade == eSubGrade.None)
            return null;
        return GetSubGradeData(m_myPlayerInfo.subGrade);
    }

    /// <summary>
    /// The name of a language written in the current language (English when that cell is empty).
    /// </summary>
    public string GetLanguageStr(LocalizeManager.eLanguageType type)
    {
        LanguageData data;
        // A language with no row falls back to the enum's own name, so the caller always gets some
        // text.
        if (!m_languageDataList.TryGetValue(type, out data))
            return type.ToString();

        string str = data.english;
        // The column is chosen by the language currently shown, not by the language being named;
        // English and any language not listed keep the english column set just above.
        switch (Singleton<LocalizeManager>.instance.currLanguage)
        {
            case LocalizeManager.eLanguageType.Japanese: str = data.japanese; break;
            case LocalizeManager.eLanguageType.PortugueseBrazil: str = data.portugueseBrazil; break;
            case LocalizeManager.eLanguageType.ChineseSimplified: str = data.chineseSimplified; break;
            case LocalizeManager.eLanguageType.ChineseTraditional: str = data.chineseTraditional; break;
            case LocalizeManager.eLanguageType.Spanish: str = data.spanish; break;
            case LocalizeManager.eLanguageType.PortuguesePortugal: str = data.portuguesePortugal; break;
            case LocalizeManager.eLanguageType.French: str = data.french; break;
            case LocalizeManager.eLanguageType.Korean: str = data.korean; break;
            case LocalizeManager.eLanguageType.Russian: str = data.russian; break;
            case LocalizeManager.eLanguageType.Polish: str = data.polish; break;
            case LocalizeManager.eLanguageType.SpanishMexico: str = data.spanishMexico; break;
            case LocalizeManager.eLanguageType.German: str = data.german; break;
            case LocalizeManager.eLanguageType.Turkish: str = data.turkish; break;
            case LocalizeManager.eLanguageType.Italian: str = data.italian; break;
        }
        // An empty or null cell in the chosen column falls back to english, so a row needs only
        // its english cell filled.
        return string.IsNullOrEmpty(str) ? data.english : str;
    }

    /// <summary>
    /// TryGetValue leaves data at its default, null for these reference types, when the index is
    /// missing, so every Get method returns null instead of throwing.
    /// </summary>
    static T Find<T>(Dictionary<int, T> list, int index) where T : class
    {
        T data;
        list.TryGetValue(index, out data);
        return data;
    }

    //-----------------------------------------------------------------------------
    // 게임 상태
    //-----------------------------------------------------------------------------
    public void SetGamePause() { m_isGamePause = true; }
    /// <summary>
    /// Pause and end are plain flags: GameMain's Update and the popups read them, so the caller
    /// setting one is also the one that must clear it.
    /// </summary>
    public void SetGameResume() { m_isGamePause = false; }
    public void SetGameEnd(bool value) { m_isGameEnd = value; }
    public void SetFeverTime(bool value) { m_isFeverTime = value; }
    public void SetEventStory(bool value) { m_isEventStory = value; }
    public void SetEventStoryQuestionerGrade(eGrade grade) { m_eventStoryQuestionerGrade = grade; }
    public void SetIsNoMoneyToPromotion(bool value) { m_isNoMoneyToPromotion = value; }
    public void SetPrevSceneNum(int sceneNum) { m_prevSceneNum = sceneNum; }
    public void SetNextSceneNum(int sceneNum) { m_nextSceneNum = sceneNum; }

    public void SetSettingSound(bool value) { m_settingSound = value; }
    public void SetNoAds(bool value) { m_isNoAds = value; }
    public void SetBuyDoubleSeverancePay(bool value) { m_buyDoubleSeverancePay = value; }
    public void SetHaveCar(bool value) { m_haveCar = value; }
    public void SetGetMarried(bool value) { m_getMarried = value; }
    public void SetHaveHouse(bool value) { m_haveHouse = value; }
    public void SetCompanySecretSpillEvent(bool value) { m_companySecretSpillEvent = value; }

    /// <summary>
    /// Good icons count up to EtcData's goodIconMaxCount.
    /// </summary>
    public void AddGoodIconCount(int value)
    {
        // Clamped after adding, so a large gain stops at goodIconMaxCount (max 3, count 2, add 5
        // gives 3), and a negative value never drops below 0; before EtcData is loaded only the
        // lower bound applies.
        m_goodIconCount += value;
        if (m_etcData != null && m_goodIconCount > m_etcData.goodIconMaxCount)
            m_goodIconCount = m_etcData.goodIconMaxCount;
        if (m_goodIconCount < 0)
            m_goodIconCount = 0;
    }

    public bool GetTutorialCheck(eTutorialType type)
    {
        bool value;
        // A tutorial never recorded reads false, i.e. not yet shown; GameMain's ShowTutorial then
        // shows it and records true.
        m_tutorialCheckList.TryGetValue((int)type, out value);
        return value;
    }

    public void SetTutorialCheck(eTutorialType type, bool value) { m_tutorialCheckList[(int)type] = value; }

    /// <summary>
    /// Desk.GetWorkListStr of the desk of that grade, kept in the save.
    /// </summary>
    public string GetDeskWorkStr(int grade)
    {
        string str;
        // A grade with no saved entry gives an empty string, the same as a saved empty desk, so
        // callers can pass it to the desk either way.
        return m_deskWorkStrList.TryGetValue(grade, out str) ? str : string.Empty;
    }

    public void SetDeskWorkStr(int grade, string str) { m_deskWorkStrList[grade] = str; }

    //-----------------------------------------------------------------------------
    // 규칙
    //-----------------------------------------------------------------------------
    /// <summary>
    /// The player's desk works only while the works finished at this grade are under the grade's
    /// quota (availableWorkCount, set from the grade's availableWork at each promotion).
    /// </summary>
    public bool CheckAvailableWork()
    {
        // The quota counts finished works at this grade: with availableWorkCount 10, the tenth
        // finished work makes this false and stops new work arriving.
        return m_myPlayerInfo.processingWorkCount < m_myPlayerInfo.availableWorkCount;
    }

    /// <summary>
    /// Survival percent of a retirement: the row's percent, plus increasedPercent for each time
    /// that end was met, up to maxPercent. 0 when there is no such row.
    /// </summary>
    public float GetRetirementPercent(int index)
    {
        // A missing retirement row gives 0 here, and CheckGameEnd treats 0 as an end on every
        // roll.
        RetirementData data = GetRetirementData(index);
        if (data == null)
            return 0f;

        int meetCount;
        // An end never met reads 0 meetings. Example: percent 30, increasedPercent 10, met twice
        // gives 50, capped to 45 when maxPercent is 45.
        m_myRetirementMeetCount.TryGetValue(index, out meetCount);
        float percent = data.percent + data.increasedPercent * meetCount;
        return Mathf.Min(percent, data.maxPercent);
    }

    /// <summary>
    /// Rolls 0..99 against the survival percent of retirement row index (for type): true when the
    /// roll is not under it, i.e. the career ends.
    /// </summary>
    public bool CheckGameEnd(eGameEndType type, int index)
    {
        // Integer roll from 0 to 99 inclusive compared with the float percent: percent 45 ends the
        // career on rolls 45..99, 55 in 100; 0 always ends it and 100 or more never does.
        int roll = Random.Range(0, 100);
        return roll >= GetRetirementPercent(index);
    }

    /// <summary>
    /// Records a met end: in the collection as new, and one more meeting for its survival percent.
    /// </summary>
    public void AddMyRetirement(int index)
    {
        // Marks the end as new again even when it was already in the collection, so the collection
        // shows it as new after every meeting.
        m_myRetirementList[index] = true;

        int meetCount;
        // Both dictionaries get the index here, which keeps every meet count paired with a
        // collection entry for MakeSaveJson to write.
        m_myRetirementMeetCount.TryGetValue(index, out meetCount);
        m_myRetirementMeetCount[index] = meetCount + 1;
    }

    public int GetMyRetirementListCount() { return m_myRetirementList.Count; }
    public bool IsExistMyRetirement(int index) { return m_myRetirementList.ContainsKey(index); }

    public bool GetMyRetirementIsNew(int index)
    {
        bool isNew;
        m_myRetirementList.TryGetValue(index, out isNew);
        return isNew;
    }

    public void SetMyRetirementIsNew(int index, bool isNew)
    {
        // Only changes ends already met; an unknown index is ignored, so marking something as seen
        // never adds it to the collection.
        if (m_myRetirementList.ContainsKey(index))
            m_myRetirementList[index] = isNew;
    }

    /// <summary>
    /// True while any met end is still unseen.
    /// </summary>
    public bool IsExistMyRetirementNew() { return m_myRetirementList.ContainsValue(true); }

    /// <summary>
    /// Records a sub grade the player was given (PlayerInfo.SetSubGrade), for the collection.
    /// </summary>
    public void AddMySubGrade(eSubGrade subGrade)
    {
        // None is never recorded, and a repeat is skipped, so the list holds each sub grade once.
        if (subGrade != eSubGrade.None && !m_mySubGradeList.Contains((int)subGrade))
            m_mySubGradeList.Add((int)subGrade);
    }

    /// <summary>
    /// True when the player holds or ever held that sub grade.
    /// </summary>
    public bool GetMySubGrade(int index)
    {
        // The held sub grade counts even before SaveGameData copies it into the list.
        if (m_myPlayerInfo != null && (int)m_myPlayerInfo.subGrade == index)
            return true;
        return m_mySubGradeList.Contains(index);
    }

    /// <summary>
    /// My reading: the class rises one step from SlaveClass for each thing the player owns out of
    /// four: a car, a marriage, a house, and good icons filled to EtcData's goodIconMaxCount. So
    /// nothing owned is SlaveClass and all four is HighClass.
    /// </summary>
    public eCharacterClassType GetCharacterClassType()
    {
        // One step per owned item, four items in all: a car and a house with no marriage and icons
        // short of the maximum give SlaveClass plus 2.
        int count = 0;
        if (m_haveCar)
            count++;
        if (m_getMarried)
            count++;
        if (m_haveHouse)
            count++;
        // A goodIconMaxCount of 0 or less never counts icons as filled, so then at most three
        // steps can be reached.
        if (m_etcData != null && m_etcData.goodIconMaxCount > 0 && m_goodIconCount >= m_etcData.goodIconMaxCount)
            count++;
        return (eCharacterClassType)((int)eCharacterClassType.SlaveClass + count);
    }

    /// <summary>
    /// The class's name from the localisation table; its key is the eCharacterClassType name.
    /// </summary>
    public string GetCharacterClassTypeStr()
    {
        // Looks up the enum name as a localisation key, so renaming an eCharacterClassType member
        // needs the matching key in the table.
        return Singleton<LocalizeManager>.instance.Get(GetCharacterClassType().ToString());
    }

    /// <summary>
    /// The promotion percent PlayerInfo adds for the class: addPromotionPercentAtClassType for
    /// each class below the player's.
    /// </summary>
    public int GetTotalAddPromotionPercentAtClassType()
    {
        // With addPromotionPercentAtClassType 5 and two owned items, the class is two steps above
        // SlaveClass and this returns 10.
        return m_etcData.addPromotionPercentAtClassType * ((int)GetCharacterClassType() - (int)eCharacterClassType.SlaveClass);
    }

    /// <summary>
    /// Sprite path of a grade (1-12) or a sub grade (101-104), as MyCharacter formats it: the row's
    /// imgPath with "01"; the frames add "_1" and "_2".
    /// </summary>
    public string GetCharacterImgPath(int index)
    {
        // Grade rows are tried first, so an index that exists in both tables resolves to the
        // grade; a sub grade row is used only when no grade row has that number.
        GradeData gradeData = GetGradeData(index);
        if (gradeData != null)
            return string.Format(gradeData.imgPath, "01");

        SubGradeData subGradeData = GetSubGradeData((eSubGrade)index);
        if (subGradeData != null)
            return string.Format(subGradeData.imgPath, "01");

        // An index in neither table gives an empty path rather than null.
        return string.Empty;
    }

    public string GetCharacterImgPath(int grade, eSubGrade subGrade)
    {
        // A held sub grade replaces the grade's picture; the grade is used only when there is
        // none.
        if (subGrade == eSubGrade.None)
            return GetCharacterImgPath(grade);
        return GetCharacterImgPath((int)subGrade);
    }

    public bool CheckNetwork()
    {
        // Any reachability other than NotReachable counts, so a carrier connection and a local
        // network both pass.
        return Application.internetReachability != NetworkReachability.NotReachable;
    }

    //-----------------------------------------------------------------------------
    // 플레이어 생성, 저장, 불러오기
    //-----------------------------------------------------------------------------
    /// <summary>
    /// A new game: the player from the Players row, and the saved state (collection, tutorials,
    /// settings, desk work) back to its start.
    /// </summary>
    public void CreateMyPlayerInfo()
    {
        // Runs first so the player below starts with a fresh collection, tutorials, settings and
        // desk work, not those of an earlier game.
        ClearSavedState();

        InitPlayerData d = m_initPlayerData;
        // The starting grade's row must exist: its availableWork becomes the first quota and its
        // promotionPercent the base chance.
        GradeData gradeData = GetGradeData(d.grade);
        // money is passed twice, as money and as highMoney, so the record starts at the starting
        // money; the argument order must match the one in ApplySaveData.
        m_myPlayerInfo = new PlayerInfo(d.level, d.grade, d.money, d.money, d.experience, d.hp, d.hpChargingTime, 0, d.workSpeed, gradeData.availableWork, 0, 0,
            d.numOfPossibleAdventure,
            gradeData.promotionPercent, d.increasedPromotionPercent,
            0, 0, 0, 0, 0, d.grade, d.touchHPConsume,
            d.promotionFailCount, d.positiveAnswerCount, d.totalPositiveAnswerCount, d.negativeAnswerCount, d.totalNegativeAnswerCount, 0, 0, 0, 0, 0, 0, 0,
            (int)eSubGrade.None);
        // Recomputes the starting chance from the player's state after construction.
        m_myPlayerInfo.ResetPromotionPercent();
    }

    void ClearSavedState()
    {
        // Puts every saved field back to a new game's value; the live flags and the player are
        // left to the caller.
        m_settingSound = true;
        m_isNoAds = false;
        m_buyDoubleSeverancePay = false;
        m_haveCar = false;
        m_getMarried = false;
        m_haveHouse = false;
        m_goodIconCount = 0;
        m_companySecretSpillEvent = false;
        m_myRetirementList.Clear();
        m_myRetirementMeetCount.Clear();
        m_mySubGradeList.Clear();
        m_tutorialCheckList.Clear();
        m_deskWorkStrList.Clear();
        m_isCheckAdventureTime = false;
        m_isCheckPartTimeJobTime = false;
    }

    /// <summary>
    /// Writes the save (PlayerPrefs "SaveData") and hands it to the cloud save, which keeps it only
    /// while signed in.
    /// </summary>
    public void SaveGameData()
    {
        // Without a player there is nothing to save, so this is a no-op before CreateMyPlayerInfo
        // or a load.
        if (m_myPlayerInfo == null)
            return;

        // The held sub grade joins the collection at every save, so it survives into later careers
        // even if it is later cleared.
        AddMySubGrade(m_myPlayerInfo.subGrade);

        // One encrypted string goes both to PlayerPrefs and to the cloud, so either copy can be
        // passed to LoadGameData(string).
        string saveData = EncryptString.Encrypt(MakeSaveJson().ToString(), SAVE_PASSWORD);
        PlayerPrefs.SetString(SAVE_KEY, saveData);
        PlayerPrefs.Save();

        // Called after the local save has been written.
        Singleton<PluginManager>.instance.SaveToCloud(saveData);
    }

    /// <summary>
    /// The save kept in PlayerPrefs; false when there is none or it can't be read.
    /// </summary>
    public bool LoadGameData()
    {
        // A missing entry reads as an empty string, which means no save and gives false without
        // touching the current state.
        string saveData = PlayerPrefs.GetString(SAVE_KEY, string.Empty);
        if (string.IsNullOrEmpty(saveData))
            return false;
        return ApplySaveData(saveData);
    }

    /// <summary>
    /// Makes an encrypted save (one from the cloud) the current game and keeps it in PlayerPrefs;
    /// false when it can't be read, and then nothing changes.
    /// </summary>
    public bool LoadGameData(string saveData)
    {
        // Stored only after it applied, so a save that can't be read never replaces the one
        // already in PlayerPrefs.
        if (!ApplySaveData(saveData))
            return false;

        PlayerPrefs.SetString(SAVE_KEY, saveData);
        PlayerPrefs.Save();
        return true;
    }

    /// <summary>
    /// Every key written here must be read back in ApplySaveData with the same spelling, including
    /// upgradeTalingCount, or that value reloads as 0.
    /// </summary>
    JSONClass MakeSaveJson()
    {
        PlayerInfo p = m_myPlayerInfo;
        JSONClass player = new JSONClass();
        player["level"].AsInt = p.level;
        player["grade"].AsInt = p.grade;
        player["money"].AsInt = p.money;
        player["highMoney"].AsInt = p.highMoney;
        player["experience"].AsInt = p.experience;
        player["hp"].AsInt = p.hp;
        player["hpChargingTime"].AsFloat = p.hpChargingTime;
        player["currWorkCount"].AsInt = p.currWorkCount;
        player["workSpeed"].AsInt = p.workSpeed;
        player["availableWorkCount"].AsInt = p.availableWorkCount;
        player["totalWorkCount"].AsInt = p.totalWorkCount;
        player["processingWorkCount"].AsInt = p.processingWorkCount;
        player["numOfPossibleAdventure"].AsInt = p.numOfPossibleAdventure;
        player["promotionPercent"].AsFloat = p.promotionPercent;
        player["increasedPromotionPercent"].AsFloat = p.increasedPromotionPercent;
        player["upgradeAdventureCount"].AsInt = p.upgradeAdventureCount;
        player["upgradeWorkCount"].AsInt = p.upgradeWorkCount;
        player["upgradeTalingCount"].AsInt = p.upgradeTalingCount;
        player["upgradeHPCount"].AsInt = p.upgradeHPCount;
        player["upgradeLeaderShipCount"].AsInt = p.upgradeLeaderShipCount;
        player["highScoreGrade"].AsInt = p.highScoreGrade;
        player["touchHPConsume"].AsInt = p.touchHPConsume;
        player["promotionFailCount"].AsInt = p.promotionFailCount;
        player["positiveAnswerCount"].AsInt = p.positiveAnswerCount;
        player["totalPositiveAnswerCount"].AsInt = p.totalPositiveAnswerCount;
        player["negativeAnswerCount"].AsInt = p.negativeAnswerCount;
        player["totalNegativeAnswerCount"].AsInt = p.totalNegativeAnswerCount;
        player["minusHelpMaxTime"].AsInt = p.minusHelpMaxTime;
        player["interviewFailCount"].AsInt = p.interviewFailCount;
        player["retirementCount"].AsInt = p.retirementCount;
        player["adventureCount"].AsInt = p.adventureCount;
        player["partTimeJobCount"].AsInt = p.partTimeJobCount;
        player["totalAdventureSuccessCount"].AsInt = p.totalAdventureSuccessCount;
        player["totalAdventureFailCount"].AsInt = p.totalAdventureFailCount;
        player["subGrade"].AsInt = (int)p.subGrade;
        player["isNoMoneyToPromotion"].AsBool = m_isNoMoneyToPromotion;

        JSONClass settings = new JSONClass();
        settings["sound"].AsBool = m_settingSound;
        settings["noAds"].AsBool = m_isNoAds;
        settings["doubleSeverancePay"].AsBool = m_buyDoubleSeverancePay;

        JSONClass collection = new JSONClass();
        collection["haveCar"].AsBool = m_haveCar;
        collection["getMarried"].AsBool = m_getMarried;
        collection["haveHouse"].AsBool = m_haveHouse;
        collection["goodIconCount"].AsInt = m_goodIconCount;
        collection["companySecretSpill"].AsBool = m_companySecretSpillEvent;
        // Each met end becomes an object under its index as a string key, holding its new flag and
        // meet count; a missing meet count is written as 0.
        JSONClass retirements = new JSONClass();
        foreach (KeyValuePair<int, bool> pair in m_myRetirementList)
        {
            JSONClass retirement = new JSONClass();
            retirement["isNew"].AsBool = pair.Value;
            retirement["meetCount"].AsInt = m_myRetirementMeetCount.ContainsKey(pair.Key) ? m_myRetirementMeetCount[pair.Key] : 0;
            retirements[pair.Key.ToString()] = retirement;
        }
        collection["retirements"] = retirements;
        JSONClass subGrades = new JSONClass();
        // Sub grades are written as keys of an object, each set to true; ApplySaveData reads only
        // the keys.
        foreach (int subGrade in m_mySubGradeList)
            subGrades[subGrade.ToString()].AsBool = true;
        collection["subGrades"] = subGrades;

        JSONClass tutorials = new JSONClass();
        foreach (KeyValuePair<int, bool> pair in m_tutorialCheckList)
            tutorials[pair.Key.ToString()].AsBool = pair.Value;

        JSONClass deskWork = new JSONClass();
        foreach (KeyValuePair<int, string> pair in m_deskWorkStrList)
            deskWork[pair.Key.ToString()] = pair.Value;

        JSONClass chargeTime = new JSONClass();
        chargeTime["isCheckAdventureTime"].AsBool = m_isCheckAdventureTime;
        // Ticks go out as a decimal string, which ParseTicks reads back with long.TryParse.
        chargeTime["adventureChargeTime"] = m_adventureChargeTime.Ticks.ToString();
        chargeTime["isCheckPartTimeJobTime"].AsBool = m_isCheckPartTimeJobTime;
        chargeTime["partTimeJobChargeTime"] = m_partTimeJobChargeTime.Ticks.ToString();

        JSONClass root = new JSONClass();
        root["player"] = player;
        root["settings"] = settings;
        root["collection"] = collection;
        root["tutorials"] = tutorials;
        root["deskWork"] = deskWork;
        root["chargeTime"] = chargeTime;
        return root;
    }

    bool ApplySaveData(string saveData)
    {
        JSONClass root = null;
        try
        {
            // Decryption or parsing failures are caught and logged, leaving root null so the check
            // below returns false.
            root = JSON.Parse(EncryptString.Decrypt(saveData, SAVE_PASSWORD)) as JSONClass;
        }
        catch (System.Exception e)
        {
            Debug.LogWarning("GameManager:: ApplySaveData - " + e.Message);
        }
        // A save must at least be an object with a player object; anything else is rejected before
        // any state changes.
        if (root == null || !(root["player"] is JSONClass))
            return false;

        // Cleared only after the save passed the check, so a rejected save leaves the current game
        // as it was.
        ClearSavedState();

        JSONNode settings = root["settings"];
        m_settingSound = settings["sound"].AsBool;
        m_isNoAds = settings["noAds"].AsBool;
        m_buyDoubleSeverancePay = settings["doubleSeverancePay"].AsBool;

        JSONNode collection = root["collection"];
        m_haveCar = collection["haveCar"].AsBool;
        m_getMarried = collection["getMarried"].AsBool;
        m_haveHouse = collection["haveHouse"].AsBool;
        m_goodIconCount = collection["goodIconCount"].AsInt;
        m_companySecretSpillEvent = collection["companySecretSpill"].AsBool;
        // Pairs yields nothing for a section that isn't an object, so a missing retirements
        // section leaves the collection empty.
        foreach (KeyValuePair<string, JSONNode> pair in Pairs(collection["retirements"]))
        {
            int index = int.Parse(pair.Key);
            m_myRetirementList[index] = pair.Value["isNew"].AsBool;
            m_myRetirementMeetCount[index] = pair.Value["meetCount"].AsInt;
        }
        foreach (KeyValuePair<string, JSONNode> pair in Pairs(collection["subGrades"]))
            m_mySubGradeList.Add(int.Parse(pair.Key));

        foreach (KeyValuePair<string, JSONNode> pair in Pairs(root["tutorials"]))
            m_tutorialCheckList[int.Parse(pair.Key)] = pair.Value.AsBool;

        foreach (KeyValuePair<string, JSONNode> pair in Pairs(root["deskWork"]))
            m_deskWorkStrList[int.Parse(pair.Key)] = pair.Value.Value;

        JSONNode chargeTime = root["chargeTime"];
        m_isCheckAdventureTime = chargeTime["isCheckAdventureTime"].AsBool;
        // The stored tick string becomes a DateTime; an unparsable string gives 0 ticks.
        m_adventureChargeTime = new System.DateTime(ParseTicks(chargeTime["adventureChargeTime"].Value));
        m_isCheckPartTimeJobTime = chargeTime["isCheckPartTimeJobTime"].AsBool;
        m_partTimeJobChargeTime = new System.DateTime(ParseTicks(chargeTime["partTimeJobChargeTime"].Value));

        JSONNode p = root["player"];
        // Read from the player section, where MakeSaveJson writes it, although it is kept with the
        // unsaved game state.
        m_isNoMoneyToPromotion = p["isNoMoneyToPromotion"].AsBool;
        // Arguments in the same order as the constructor call in CreateMyPlayerInfo; reordering
        // one side only moves values into the wrong fields.
        m_myPlayerInfo = new PlayerInfo(p["level"].AsInt, p["grade"].AsInt, p["money"].AsInt, p["highMoney"].AsInt, p["experience"].AsInt, p["hp"].AsInt,
            p["hpChargingTime"].AsFloat, p["currWorkCount"].AsInt, p["workSpeed"].AsInt, p["availableWorkCount"].AsInt, p["totalWorkCount"].AsInt, p["processingWorkCount"].AsInt,
            p["numOfPossibleAdventure"].AsInt,
            p["promotionPercent"].AsFloat, p["increasedPromotionPercent"].AsFloat,
            p["upgradeAdventureCount"].AsInt, p["upgradeWorkCount"].AsInt, p["upgradeTalingCount"].AsInt, p["upgradeHPCount"].AsInt, p["upgradeLeaderShipCount"].AsInt,
            p["highScoreGrade"].AsInt, p["touchHPConsume"].AsInt,
            p["promotionFailCount"].AsInt, p["positiveAnswerCount"].AsInt, p["totalPositiveAnswerCount"].AsInt, p["negativeAnswerCount"].AsInt, p["totalNegativeAnswerCount"].AsInt,
            p["minusHelpMaxTime"].AsInt, p["interviewFailCount"].AsInt, p["retirementCount"].AsInt, p["adventureCount"].AsInt, p["partTimeJobCount"].AsInt,
            p["totalAdventureSuccessCount"].AsInt, p["totalAdventureFailCount"].AsInt,
            p["subGrade"].AsInt);
        return true;
    }

    static IEnumerable<KeyValuePair<string, JSONNode>> Pairs(JSONNode node)
    {
        // Lets the loading loops treat a missing or non-object section as empty instead of
        // failing.
        JSONClass jsonClass = node as JSONClass;
        if (jsonClass == null)
            yield break;
        foreach (KeyValuePair<string, JSONNode> pair in jsonClass)
            yield return pair;
    }

    static long ParseTicks(string str)
    {
        long ticks;
        // A null, empty or non-numeric string gives 0 ticks instead of throwing, so a bad time
        // field doesn't fail the whole load.
        return long.TryParse(str, out ticks) ? ticks : 0;
    }
}
