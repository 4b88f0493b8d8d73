using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using StandIn;
using StandIn.Services;
using UnityEngine;
using Xunit;

// Job 1 (start, Loading) and job 17's round trip (a save made by one start is found by the next), through the host's driver.
public class StartTests : System.IDisposable
{
	static GameManager gm { get { return Singleton<GameManager>.instance; } }

	public StartTests()
	{
		PlayerPrefs.DeleteAll();
		PlayGames.Reset();
		Billing.Reset();
		Share.Reset();
		Random.InitState(0);
	}

	public void Dispose()
	{
		Assert.Empty(EngineLoop.Errors);
	}

	[Fact]
	public void StartTapGoesThroughLoadingToGameMain()
	{
		Driver.Start();
		Assert.Equal("StartMenu", Application.loadedLevelName);
		Assert.True(Driver.Tap("StartMenu.OnClickStart"));
		float tapped = Time.time;
		Driver.Wait(Driver.FrameTime);
		Assert.Equal("Loading", Application.loadedLevelName);

		// The tip is one of the LoadingText01.. texts of the localisation table.
		LocalizeManager localize = Singleton<LocalizeManager>.instance;
		string[] tips = Enumerable.Range(1, gm.etcData.loadingTextCount)
			.Select(i => localize.Get(string.Format("LoadingText{0:00}", i))).ToArray();
		Assert.DoesNotContain(tips, t => t.StartsWith("LoadingText"));
		string screen = Driver.Show();
		Assert.Contains(tips, t => screen.Contains("label \"" + t.Replace("\n", "\\n") + "\""));

		// The character's sprite alternates _1 and _2 until GameMain is loaded.
		List<string> frames = new List<string>();
		string character = null;
		while (Application.loadedLevelName == "Loading" && Time.time - tapped < 7f)
		{
			Match m = Regex.Match(Driver.Show(), @"sprite (Character_\d\d_\d\d)_([12])\n");
			Assert.True(m.Success);
			Assert.Equal(character ?? m.Groups[1].Value, m.Groups[1].Value);
			character = m.Groups[1].Value;
			if (frames.Count == 0 || frames[frames.Count - 1] != m.Groups[2].Value)
				frames.Add(m.Groups[2].Value);
			Driver.Wait(Driver.FrameTime);
		}
		Assert.True(frames.Count >= 6);

		// Loading's 4-6 one-second ticks: GameMain after 4-6 s (one frame more per tick), not before 4 s.
		float elapsed = Time.time - tapped;
		Assert.Equal("GameMain", Application.loadedLevelName);
		Assert.InRange(elapsed, 4f, 6.5f);
	}

	[Fact]
	public void TheSaveOfOneStartIsFoundByTheNext()
	{
		Driver.Start();
		Assert.True(Driver.Tap("StartMenu.OnClickStart"));
		Driver.Wait(7);
		Assert.Equal("GameMain", Application.loadedLevelName);
		gm.myPlayerInfo.AddMoney(12345);
		int money = gm.myPlayerInfo.money;
		EngineLoop.Quit();                          // GameMain saves as the app ends

		gm.CreateMyPlayerInfo();                    // the next run's memory starts blank
		Assert.NotEqual(money, gm.myPlayerInfo.money);
		Driver.Start();
		Assert.Equal(money, gm.myPlayerInfo.money);
	}
}
