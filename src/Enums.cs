/*
 * Player ranks, upgrade kinds, game-end reasons, sounds, rewards and other game categories, shared
 * by the game logic and the UI. Most of these start with None = 0 and end with a Count member.
 * Code often casts the values to int: UITop compares the player's int grade with
 * (int)eGrade.President and passes (int)eGameEndType values as indexes. Where a member sets an
 * explicit number, later members count on from that number, so Count is then not the number of
 * members.
 */
using UnityEngine;

// eGrade
public enum eGrade
{
    /// <summary>
    /// Members are in rank order, so President is 12 and Count is 13 (None included); UITop's
    /// President check depends on this order.
    /// </summary>
    None,
    Intern,
    ContractEmployee,
    Employee,
    AssistantManager,
    Manager,
    DeputyGeneralManager,
    GeneralManager,
    Director,
    ManagingDirector,
    SeniorManagingDirector,
    VicePresident,
    President,
    Count
}

// eSubGrade
public enum eSubGrade
{
    None,
    /// <summary>
    /// Numbering jumps here: Angel is 102, Devil 103, PartTimeJobKing 104 and Count 105, one past
    /// the largest value rather than the member count of five.
    /// </summary>
    SalaryThief = 101,
    Angel,
    Devil,
    PartTimeJobKing,
    Count
}

// eRankType
public enum eRankType
{
    None,
    HighRank,
    Equal,
    LowRank,
    Count
}

// eShopType
public enum eShopType
{
    None,
    NoAds,
    DoubleSeverancePay,
    Money,
    AdventureCharge,
    Count
}

// eTutorialType
public enum eTutorialType
{
    None,
    FirstHelp,
    FirstSleep,
    FirstClickUpgrade,
    FirstClickPartTimeJob,
    FirstClickAdventure,
    FirstClickCollection,
    FirstFeverTime,
    FirstGameEnd,
    /// <summary>
    /// UITop passes (int)FirstSetting, which is 9, to TutorialPopup.Init, so inserting a member
    /// before it changes that number.
    /// </summary>
    FirstSetting,
    FirstLowRankEmployeeAnger,
    FirstRetirement,
    Count
}

// Effect Sound Type
public enum eEffectSoundType
{
    /// <summary>
    /// Each value is passed to SoundManager.PlayEffect; UITop plays TopButtonClick, CameraClick and
    /// MenuClick.
    /// </summary>
    None,
    AddWork,
    Burning,
    ButtonCancel,
    ButtonOk,
    CameraClick,
    CarHorn1,
    CarHorn2,
    CarHorn3,
    CarPassing1,
    CarPassing2,
    Chair1,
    Chair2,
    Chair3,
    Coin1,
    Coin2,
    Coin3,
    EmergencyIcon,
    EmployerAppear,
    EventIcon,
    FeverTime,
    GameEndText,
    HelpIcon,
    MenuClick,
    MorningBird,
    PaperTurn1,
    PaperTurn2,
    PaperTurn3,
    PenWriting,
    PopupClose,
    PopupOpen,
    PromotionFail,
    PromotionSuccess,
    SleepIcon,
    TitleEffect01,
    TitleEffect02,
    TopButtonClick,
    Typing,
    Count
}

// eUpgradeButtonType
public enum eUpgradeButtonType
{
    /// <summary>
    /// This enum and eCollectionButtonType have no Count member.
    /// </summary>
    None,
    Adventure,
    Work,
    Talking,
    Health,
    LeaderShip
}

// eUpgradeWorkType
public enum eUpgradeWorkType
{
    None,
    UpgradeWorkAbility,
    UpgradeTouchWorkAbility,
    ReducedHelpMaxTime,
    Count
}

// eUpgradeTalkingType
public enum eUpgradeTalkingType
{
    None,
    UpgradePromotionPercent,
    UpgradeAddSalary,
    UpgradeAddExp,
    UpgradeLowRankWorkAbility,
    Count
}

// eUpgradeHPType
public enum eUpgradeHPType
{
    None,
    UpgradeHP,
    UpgradeHPChargeQuantity,
    Count
}

// eUpgradeLeaderShipType
public enum eUpgradeLeaderShipType
{
    None,
    /// <summary>
    /// UpgradeHP also appears in eUpgradeHPType; they are separate types that both give it the
    /// value 1.
    /// </summary>
    UpgradeHP,
    UpgradeLowRankMoney,
    UpgradeLowRankExp,
    Count
}

// eCollectionButtonType
public enum eCollectionButtonType
{
    None,
    Grade,
    Retirement
}

// eGameEndType
public enum eGameEndType
{
    /// <summary>
    /// UITop passes these values cast to int as the end index: CompanySecretSpill is 11 and
    /// VolunteeredRetirement is 17.
    /// </summary>
    None,
    InterviewFail,
    NotWork,
    NoWork,
    NoAnswer,
    InternFail,
    ContractEmployeeFail,
    PromotionFail,
    OverWork,
    JuniorEmployeeNoWork,
    CompanyFold,
    CompanySecretSpill,
    LongTimeNoSee,
    WorkMistake,
    NegativeAnswer,
    TwoJob,
    EarlyLeaveWork,
    VolunteeredRetirement,
    LowRankEmployeeAnger,
    /// <summary>
    /// Values jump to 51 here, then AdventureFail is 101 and Count is 102.
    /// </summary>
    EventStoryFail = 51,
    AdventureFail = 101,
    Count
}

// eGameEndTitleType
public enum eGameEndTitleType
{
    None,
    Dismissal,
    InterviewFail,
    VoluntaryRetirement,
    Count
}

// eShowADResultType
public enum eShowADResultType
{
    None,
    Success,    // The ad was successfully shown
    Cancel,     // The ad was skipped before it finished playing
    Fail,       // The ad failed to load
    TodayEnd,   // You have watched all the ads for today.
    Count
}

// eOkRewardType
public enum eOkRewardType
{
    None,
    PromotionPercentUp,
    PlusMoney,
    MinusMoney,
    NoSalaryToPromotion,
    PlusHP,
    MinusHP,
    BuyCar,
    GetMarried,
    BuyHouse,
    BuyLotto,
    StudentLoan,
    GoodIconSNS,
    GoodIconReview,
    MotherLuxuryBag,
    PromotionPercentDown,
    ExpUp,
    GoodIconBonus,
    GoToFaceBook,
    GoToObleFen,
    Count
}

// eCancelRewardType
public enum eCancelRewardType
{
    None,
    PromotionPercentDown,
    PlusMoney,
    MinusMoney,
    GameEnd,
    PromotionPercentZero,
    MinusHP,
    PromotionPercentUp,
    Count
}

// eCharacterClassType
public enum eCharacterClassType
{
    None,
    SlaveClass,
    LowestClass,
    OrdinaryClass,
    MiddleClass,
    HighClass,
    Count
}

// eSceneType
public enum eSceneType
{
    /// <summary>
    /// This enum has no None member, so StartMenu is 0.
    /// </summary>
    StartMenu,
    Opening,
    Loading,
    GameMain,
    GameMain_Major,
    Count
}

// eSubGradeRewardType
public enum eSubGradeRewardType
{
    None,
    PromotionPercentUp,
    PromotionPercentDown,
    SeverancePayDouble,
    PartTimeJobRewardUp,
    RewardMoneyUp,
    Count
}

// eAchievementType
public enum eAchievementType
{
    None,
    Interview,
    Retirement,
    EmployerSecret,
    Adventure,
    PartTimeJob,
    EarnMoney,
    StudentLoan,
    SNS,
    Review,
    Bonus,
    Car,
    Married,
    House,
    Lotto,
    ImEmployer,
    Purchase,
    Count
}

// eWeatherType
public enum eWeatherType
{
    None,
    YellowDust,
    HeatWave,
    Rain,
    FallFoliage,
    Snow,
    Blossom,
    Count
}
