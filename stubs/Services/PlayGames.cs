// Stand-in for Google Play Games services (the host's account service, not this game): sign-in,
// the leaderboard and achievements screens, achievement unlocks and the cloud save slot.
// Sign-in succeeds on request; the screens are only announced on the log; the cloud save keeps
// the last text uploaded while signed in, for this process.
using System.Collections.Generic;

namespace StandIn.Services
{
    public static class PlayGames
    {
        public static bool isSignedIn { get; private set; }

        public static readonly List<string> unlockedAchievements = new List<string>();
        public static int leaderboardShownCount { get; private set; }
        public static int achievementsShownCount { get; private set; }

        static string s_cloudSave;

        public static void Reset()
        {
            isSignedIn = false;
            unlockedAchievements.Clear();
            leaderboardShownCount = 0;
            achievementsShownCount = 0;
            s_cloudSave = null;
        }

        public static void SignIn(System.Action<bool> callback)
        {
            isSignedIn = true;
            UnityEngine.Debug.Log("PlayGames:: signed in");
            if (callback != null)
                callback(true);
        }

        public static void SignOut()
        {
            isSignedIn = false;
            UnityEngine.Debug.Log("PlayGames:: signed out");
        }

        public static bool UnlockAchievement(string id)
        {
            if (!isSignedIn)
                return false;
            if (!unlockedAchievements.Contains(id))
                unlockedAchievements.Add(id);
            UnityEngine.Debug.Log("PlayGames:: achievement unlocked " + id);
            return true;
        }

        public static void ShowLeaderboardUI()
        {
            leaderboardShownCount++;
            UnityEngine.Debug.Log("PlayGames:: leaderboard screen");
        }

        public static void ShowAchievementsUI()
        {
            achievementsShownCount++;
            UnityEngine.Debug.Log("PlayGames:: achievements screen (" + unlockedAchievements.Count + " unlocked)");
        }

        public static bool UploadCloudSave(string data)
        {
            if (!isSignedIn)
                return false;
            s_cloudSave = data;
            return true;
        }

        /// <summary>
        /// null when not signed in or nothing was uploaded.
        /// </summary>
        public static string FetchCloudSave()
        {
            return isSignedIn ? s_cloudSave : null;
        }
    }
}
