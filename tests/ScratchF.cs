using System;
using StandIn;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

public class ScratchF
{
	ITestOutputHelper o; public ScratchF(ITestOutputHelper o) { this.o = o; }
	static GameManager gm { get { return Singleton<GameManager>.instance; } }
	static PlayerInfo me { get { return gm.myPlayerInfo; } }

	[Fact]
	public void Bot()
	{
		PlayerPrefs.DeleteAll();
		Driver.Start();
		Driver.Tap("StartMenu.OnClickStart");
		Driver.Wait(7);
		string last = "";
		int answers = 0;
		for (int t = 0; t < 3000; t++)
		{
			string s = Driver.Show();
			string state = string.Format("lvl {0} grade {1} money {2} exp {3} hp {4} fail {5} pct {6} fever {7} event {8} pause {9} end {10} sub {11} work {12} proc {13}/{14} scene {15}",
				me.level, me.grade, me.money, me.experience, me.hp, me.promotionFailCount, me.promotionPercent, gm.isFeverTime, gm.isEventStory, gm.isGamePause, gm.isGameEnd, me.subGrade, me.currWorkCount, me.processingWorkCount, me.availableWorkCount, Application.loadedLevelName);
			string popups = "";
			foreach (var line in s.Split('\n')) if (line.StartsWith("[popup")) popups += line;
			string key = state.Substring(0, state.IndexOf(" hp")) + popups + gm.isFeverTime + gm.isEventStory + gm.isGameEnd + me.grade;
			if (key != last) { o.WriteLine("t=" + t + " " + state + " " + popups); last = key; }
			if (s.Contains("[popup PromotionSuccessPopup]")) Driver.Tap("PromotionSuccessPopup.Close");
			else if (s.Contains("[popup PromotionFailPopup]")) Driver.Tap("PromotionFailPopup.Close");
			else if (s.Contains("[popup TutorialPopup]")) Driver.Tap("TutorialPopup.Close");
			else if (s.Contains("[popup EventStoryPopup]")) { Driver.Tap((answers++ % 3 == 2) ? "EventStoryPopup.OnClickCancel" : "EventStoryPopup.OnClickOk"); Driver.Tap("EventStoryPopup.OnClickCancel"); }
			else if (gm.isEventStory) Driver.Tap("MyCharacter.OnClickEventStory");
			else if (me.hp > 30 && me.currWorkCount > 0 && Application.loadedLevelName == "GameMain") Driver.Tap("Desk.OnClickMyDesk", me.grade);
			Driver.Wait(1);
		}
		foreach (var e in EngineLoop.Errors) o.WriteLine(e.ToString());
	}
}
