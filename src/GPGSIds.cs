/*
 * Holds the Google Play Games identifiers for one leaderboard and five achievements as
 * compile-time string constants, so that calls can refer to them by name.
 */
using UnityEngine;

public static class GPGSIds
{
    public const string leaderboard_score = "YOUR_LEADERBOARD_SCORE_ID";
    public const string achievement_achievement01 = "YOUR_ACHIEVEMENT_01_ID";
    public const string achievement_achievement02 = "YOUR_ACHIEVEMENT_02_ID";
    public const string achievement_achievement03 = "YOUR_ACHIEVEMENT_03_ID";
    public const string achievement_achievement04 = "YOUR_ACHIEVEMENT_04_ID";
    public const string achievement_achievement05 = "YOUR_ACHIEVEMENT_05_ID";
}
