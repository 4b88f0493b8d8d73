using UnityEngine;
using StandIn.Services;

/// <summary>
/// The game's door to the phone's services: Google Play sign-in, leaderboard, achievements and
/// cloud save, social sharing, screen capture and billing. Here each goes to its stand-in in
/// stubs/Services.
/// </summary>
public class PluginManager : Singleton<PluginManager>
{
	// Signed in to Google Play.
	public bool CheckConnection()
	{
		return PlayGames.isSignedIn;
	}

	public void Connect()
	{
		PlayGames.SignIn(null);
	}

	public void DisConnect()
	{
		PlayGames.SignOut();
	}

	// Not signed in: the sign-in comes first, as the screens need an account.
	public void ShowLeaderBoardUI()
	{
		if (!CheckConnection())
			Connect();
		if (CheckConnection())
			PlayGames.ShowLeaderboardUI();
	}

	public void ShowAchievementUI()
	{
		if (!CheckConnection())
			Connect();
		if (CheckConnection())
			PlayGames.ShowAchievementsUI();
	}

	// Unlocks only while signed in.
	public void SetAchievement(string id)
	{
		if (!CheckConnection())
			return;
		PlayGames.UnlockAchievement(id);
	}

	// Uploads the encrypted save while signed in; false when not.
	public bool SaveToCloud(string saveData)
	{
		if (!CheckConnection())
			return false;
		return PlayGames.UploadCloudSave(saveData);
	}

	// The callback gets the uploaded save, or null when not signed in or nothing is there.
	public void LoadFromCloud(System.Action<string> callback)
	{
		string saveData = CheckConnection() ? PlayGames.FetchCloudSave() : null;
		if (callback != null)
			callback(saveData);
	}

	public void ScreenShot(System.Action<Texture2D> callback)
	{
		Texture2D texture = StandIn.Services.ScreenCapture.Capture();
		if (callback != null)
			callback(texture);
	}

	public void SNSShareTwitter(Texture2D texture)
	{
		Share.Post("Twitter", texture);
	}

	public void SNSShareFaceBook(Texture2D texture)
	{
		Share.Post("FaceBook", texture);
	}

	public void SNSShareInstagram(Texture2D texture)
	{
		Share.Post("Instagram", texture);
	}

	public void SNSShareEtc(Texture2D texture)
	{
		Share.Post("Etc", texture);
	}

	// The callback gets true when the store says the item is paid.
	public void Purchase(string sku, System.Action<bool> callback)
	{
		Billing.Purchase(sku, callback);
	}
}
