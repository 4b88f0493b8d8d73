using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections.Generic;

/// <summary>
/// Script of the GameMain scene: receives the HUD, the twelve desks (Intern..President) and the
/// characters through its public fields and joins them: work and its rewards, promotion, event
/// stories, fever time and the career's end.
/// </summary>
public class GameMain : MonoBehaviour
{
	public UITop uiTop;
	public UIBottom uiBottom;
	public List<Desk> deskList;
	public MyCharacter myCharacter;
	public EmployerCharacter employerCharacter;
	public SecretaryCharacter secretaryCharacter;
	public SkyBackground skyBackground;

	private float m_workTime				= 0f;
	private bool m_isPromotion				= false;
	private bool m_isPromotionSuccess		= false;
	private EventStoryPopup m_eventStoryPopup = null;
	private Dictionary<int, int> m_subGradeCountList = new Dictionary<int, int>();

	private GameManager gm { get { return Singleton<GameManager>.instance; } }
	private PlayerInfo myInfo { get { return Singleton<GameManager>.instance.myPlayerInfo; } }

	void Start()
	{
		// popups of an earlier scene are gone with it
		Singleton<PopupManager>.instance.Clear();
		Singleton<PopupManager>.instance.SetPopupUIRoot(GameObject.Find("UI Root"));
		SoundManager.instance.PlayBGM(eSceneType.GameMain);

		gm.SetGameEnd(false);
		gm.SetFeverTime(false);
		gm.SetEventStory(false);
		gm.SetEventStoryQuestionerGrade(eGrade.None);
		gm.SetGameResume();

		// desk i belongs to grade i+1: MyCharacter stands at charPosArr[grade-1]
		gm.charPosArr = new Vector3[deskList.Count];
		for (int i = 0; i < deskList.Count; ++i)
		{
			Desk desk = deskList[i];
			gm.charPosArr[i] = desk.transform.localPosition;
			desk.SetClickMyDeskCallback(OnClickMyDesk);
			desk.SetRemoveWorkCallback(OnRemoveWork);

			// the saved work back on its desk; on the player's desk this also sets currWorkCount
			desk.SetWorkListStr(gm.GetDeskWorkStr((int)desk.ownerGrade));
			desk.DoWork();
		}

		myCharacter.MoveMyPosition(myInfo.grade);
		myCharacter.SetClickEventStoryCallback(OnClickEventStory);
		employerCharacter.SetFinishAction(EndFeverTime);

		uiTop.SetGameEndCallback(GameEnd);
		uiTop.SetShowShopCallback(ShowShop);
		uiTop.Refresh();

		uiBottom.SetUITopRefreshCallback(uiTop.Refresh);
		uiBottom.SetGameEndCallback(GameEnd);
		uiBottom.Refresh();

		m_workTime = GetNextWorkTime();
	}

	void Update()
	{
		if (gm.isGamePause || gm.isGameEnd)
			return;

		// the President may retire of his own will (UITop's volunteer button)
		if (myInfo.grade == (int)eGrade.President)
			ShowTutorial(eTutorialType.FirstRetirement, null);

		// experience from anywhere (work, part-time job, adventure, event story) starts the promotion
		CheckPromotion();
		CheckSubGrade();

		// Work reaches the player's desk from the grade above while the grade's quota allows it
		// (the works on the desk count against it too: none is left there when the quota is spent).
		m_workTime -= Time.deltaTime;
		if (m_workTime <= 0f)
		{
			m_workTime = GetNextWorkTime();
			if (gm.CheckAvailableWork() && myInfo.processingWorkCount + myInfo.currWorkCount < myInfo.availableWorkCount)
			{
				eGrade seniorGrade = (eGrade)Mathf.Min(myInfo.grade + 1, (int)eGrade.President);
				GetMyDesk().AddWork(seniorGrade, 1);
				myInfo.AddWork(1);
				ShowTutorial(eTutorialType.FirstHelp, null);
			}
		}

		// Desks work by themselves: AddWork stops a desk, DoWork starts it again when it has work.
		for (int i = 0; i < deskList.Count; ++i)
			deskList[i].DoWork();
	}

	void OnApplicationPause(bool pause)
	{
		if (pause)
			SaveGame();
	}

	void OnApplicationQuit()
	{
		SaveGame();
	}

	//=========================================================
	// Work
	//=========================================================
	private Desk GetMyDesk()
	{
		return deskList[myInfo.grade - 1];
	}

	/// <summary>
	/// Seconds until the next work arrives: the grade's help time (helpMaxTime already shortened
	/// by the work upgrades' reducedHelpMaxTime).
	/// </summary>
	private float GetNextWorkTime()
	{
		GradeData gradeData = gm.GetMyGradeData();
		float minTime = gradeData.helpMinTime;
		float maxTime = Mathf.Max(minTime, gradeData.helpMaxTime);
		return Mathf.Max(0.5f, Random.Range(minTime, maxTime));
	}

	private void OnClickMyDesk()
	{
		myInfo.MinusHP(myInfo.touchHPConsume);
		uiTop.Refresh();

		if (myInfo.hp <= 0)
			CheckGameEnd(eGameEndType.OverWork, (int)eGameEndType.OverWork);
	}

	private void OnRemoveWork(int grade, int workCount, int remainWorkCount, int rewardMoney, int rewardExp)
	{
		int money = 0;
		int exp = 0;
		bool isMyWork = (grade == myInfo.grade);
		if (isMyWork)
		{
			money = myInfo.GetCalculateMoney(workCount, rewardMoney);
			exp = myInfo.GetCalculateExp(workCount, rewardExp);

			// one coin and one star per finished work (their number labels are hidden)
			myCharacter.ShowGainMoneyAni(workCount);
			myCharacter.ShowGainExpAni(workCount);

			// the finished work passes down to the desk below
			if (grade > 1)
				deskList[grade - 2].AddWork((eGrade)grade, workCount);
		}
		else
		{
			// a lower desk's work pays the leadership share
			if (!gm.isNoMoneyToPromotion)
				money = myInfo.upgradeLowRankAddMoney * workCount;
			exp = myInfo.upgradeLowRankAddExp * workCount;
		}

		myInfo.AddMoney(money);
		myInfo.AddExp(exp);
		if (myInfo.money > myInfo.highMoney)
			myInfo.SetHighMoney(myInfo.money);

		uiTop.Refresh();

		CheckPromotion();
		if (isMyWork && !m_isPromotion)
			CheckWorkEvent();
	}

	/// <summary>
	/// Every feverTimeCheckNum and eventStoryCheckNum works the player finished, the roll on
	/// their percent.
	/// </summary>
	private void CheckWorkEvent()
	{
		if (gm.isFeverTime || gm.isEventStory)
			return;

		EtcData etcData = gm.etcData;
		int total = myInfo.totalWorkCount;
		if (etcData.feverTimeCheckNum > 0 && total % etcData.feverTimeCheckNum == 0
			&& Random.Range(0f, 100f) < etcData.feverTimePercent)
		{
			StartFeverTime();
		}
		else if (etcData.eventStoryCheckNum > 0 && total % etcData.eventStoryCheckNum == 0
			&& Random.Range(0f, 100f) < etcData.eventStoryPercent)
		{
			StartEventStory();
		}
	}

	//=========================================================
	// Promotion
	//=========================================================
	private void CheckPromotion()
	{
		if (m_isPromotion || gm.isGameEnd)
			return;

		if (myInfo.grade >= (int)eGrade.President)
			return;

		if (myInfo.experience < gm.GetMyGradeData().experience)
			return;

		m_isPromotion = true;
		gm.SetGamePause();

		PromotionPopup popup = Singleton<PopupManager>.instance.Show<PromotionPopup>();
		popup.Init(Singleton<LocalizeManager>.instance.Get("PromotionStandBy"), OnPromotionRoll);
		popup.SetCloseCallback(ShowPromotionResult);
	}

	/// <summary>
	/// At the end of PromotionPopup's effect: the roll on promotionPercent.
	/// </summary>
	private void OnPromotionRoll()
	{
		// a career that ended meanwhile (HP out on the tap that finished the work) rolls nothing
		if (gm.isGameEnd)
			return;

		m_isPromotionSuccess = Random.Range(0f, 100f) < myInfo.promotionPercent;
		if (m_isPromotionSuccess)
		{
			myInfo.AddGrade(1);
			myInfo.ResetCurrWorkCount();
			for (int i = 0; i < deskList.Count; ++i)
				deskList[i].Clear();

			myCharacter.MoveMyPosition(myInfo.grade);
			myCharacter.RefreshCharSprite();
			// RefreshCharSprite hides the event icon: a pending event story stays on it
			myCharacter.eventSprite.gameObject.SetActive(gm.isEventStory);
			m_workTime = GetNextWorkTime();
		}
		else
		{
			// the experience is earned again, with the grade's work quota given back, for the next
			// roll, which has a better chance
			myInfo.AddPromotionFailCount();
			myInfo.ResetExp();
			myInfo.AddProcessingWorkCount(-myInfo.processingWorkCount);
			myInfo.AddPromotionPercent();
		}

		uiTop.Refresh();
	}

	private void ShowPromotionResult()
	{
		if (gm.isGameEnd)
			return;

		string gradeName = myInfo.GetMyGradeName();
		string imgPath = gm.GetMyGradeData().imgPath;
		if (m_isPromotionSuccess)
		{
			PromotionSuccessPopup popup = Singleton<PopupManager>.instance.Show<PromotionSuccessPopup>();
			popup.Init(Singleton<LocalizeManager>.instance.Get("PromotionSuccessTitle"),
				string.Format(Singleton<LocalizeManager>.instance.Get("PromotionSuccessDesc"), gradeName), gradeName, imgPath);
			popup.SetCloseCallback(EndPromotion);
			return;
		}

		// Reading of EtcData's rules: an Intern or a ContractEmployee meets its InternFail /
		// ContractEmployeeFail end at every contractEmployeeFailCount-th failure, the other
		// grades the PromotionFail end at every promotionFailCount-th failure; between those the
		// failures only raise the chance.
		eGameEndType endType = eGameEndType.PromotionFail;
		int checkNum = gm.etcData.promotionFailCount;
		if (myInfo.grade == (int)eGrade.Intern || myInfo.grade == (int)eGrade.ContractEmployee)
		{
			endType = (myInfo.grade == (int)eGrade.Intern) ? eGameEndType.InternFail : eGameEndType.ContractEmployeeFail;
			checkNum = gm.etcData.contractEmployeeFailCount;
		}

		if (checkNum > 0 && myInfo.promotionFailCount % checkNum == 0 && gm.CheckGameEnd(endType, (int)endType))
		{
			m_isPromotion = false;
			GameEnd(endType, (int)endType);
			return;
		}

		PromotionFailPopup failPopup = Singleton<PopupManager>.instance.Show<PromotionFailPopup>();
		failPopup.Init(Singleton<LocalizeManager>.instance.Get("PromotionFailTitle"),
			string.Format(Singleton<LocalizeManager>.instance.Get("PromotionFailDesc"), gradeName), imgPath);
		failPopup.SetCloseCallback(EndPromotion);
	}

	private void EndPromotion()
	{
		m_isPromotion = false;
		if (gm.isGameEnd)
			return;

		gm.SetGameResume();
		SaveGame();
	}

	//=========================================================
	// Sub grade
	//=========================================================
	/// <summary>
	/// Reading of the counters a SubGradeData's checkNum counts: SalaryThief the promotion
	/// failures at the current grade, Angel the accepted event stories, Devil the refused ones,
	/// PartTimeJobKing the part-time jobs done. Each time a counter changes and has reached
	/// checkNum, the roll on percent; one sub grade a career.
	/// </summary>
	private void CheckSubGrade()
	{
		if (myInfo.subGrade != eSubGrade.None)
			return;

		foreach (SubGradeData data in gm.subGradeDataList.Values)
		{
			int count = GetSubGradeCount((eSubGrade)data.index);
			int lastCount;
			bool isSeen = m_subGradeCountList.TryGetValue(data.index, out lastCount);
			m_subGradeCountList[data.index] = count;
			if (!isSeen || count == lastCount || count < data.checkNum)
				continue;

			if (Random.Range(0, 100) >= data.percent)
				continue;

			myInfo.SetSubGrade((eSubGrade)data.index);
			gm.AddMySubGrade((eSubGrade)data.index);
			myInfo.ResetPromotionPercent();
			myCharacter.RefreshCharSprite();
			myCharacter.eventSprite.gameObject.SetActive(gm.isEventStory);
			uiTop.Refresh();
			return;
		}
	}

	private int GetSubGradeCount(eSubGrade subGrade)
	{
		switch (subGrade)
		{
			case eSubGrade.SalaryThief:		return myInfo.promotionFailCount;
			case eSubGrade.Angel:			return myInfo.totalPositiveAnswerCount;
			case eSubGrade.Devil:			return myInfo.totalNegativeAnswerCount;
			case eSubGrade.PartTimeJobKing:	return myInfo.partTimeJobCount;
		}
		return 0;
	}

	//=========================================================
	// Event story
	//=========================================================
	/// <summary>
	/// A row fits when the player's grade is among its respondents and a questioner of its rank
	/// type can be found.
	/// </summary>
	private void StartEventStory()
	{
		int myGrade = myInfo.grade;
		List<EventStoryData> fitList = new List<EventStoryData>();
		foreach (EventStoryData data in gm.eventStoryDataList.Values)
		{
			if (!data.respondentList.ContainsValue(myGrade))
				continue;

			data.SetRandomQuestioner((eRankType)data.rankType, myGrade);
			if (data.randomQuestioner == 0)
				continue;

			fitList.Add(data);
		}

		if (fitList.Count == 0)
			return;

		EventStoryData eventStory = fitList[Random.Range(0, fitList.Count)];
		gm.SetEventStoryQuestionerGrade((eGrade)eventStory.randomQuestioner);
		myCharacter.ChangeEventStroyState(eventStory.index);
		SoundManager.instance.PlayEffect(eEffectSoundType.EventIcon);
	}

	private void OnClickEventStory(int eventStoryIndex, string imgPath)
	{
		// under another popup the event waits on the character
		if (gm.isGamePause || gm.isGameEnd)
		{
			myCharacter.ChangeEventStroyState(eventStoryIndex);
			return;
		}

		gm.SetGamePause();

		m_eventStoryPopup = Singleton<PopupManager>.instance.Show<EventStoryPopup>();
		m_eventStoryPopup.Init(eventStoryIndex, imgPath, OnClickEventStoryOk, OnClickEventStoryCancel);
		m_eventStoryPopup.SetGameEndCallback(GameEnd);
		m_eventStoryPopup.SetCloseCallback(EndEventStory);
	}

	private void OnClickEventStoryOk(int index, string gradeName)
	{
		EventStoryData data = gm.GetEventStoryData(index);
		foreach (KeyValuePair<int, float> reward in data.okRewardList)
		{
			int value = (int)reward.Value;
			switch ((eOkRewardType)reward.Key)
			{
				case eOkRewardType.PromotionPercentUp:		myInfo.AddPromotionPercent(reward.Value); break;
				case eOkRewardType.PromotionPercentDown:	myInfo.MinusPromotionPercent(reward.Value); break;
				case eOkRewardType.PlusMoney:				myInfo.AddMoney(value); break;
				case eOkRewardType.MinusMoney:
				case eOkRewardType.BuyLotto:
				case eOkRewardType.StudentLoan:
				case eOkRewardType.MotherLuxuryBag:			myInfo.MinusMoney(value); break;
				case eOkRewardType.NoSalaryToPromotion:		gm.SetIsNoMoneyToPromotion(true); break;
				case eOkRewardType.PlusHP:					myInfo.AddHP(value); break;
				case eOkRewardType.MinusHP:					myInfo.MinusHP(value); break;
				case eOkRewardType.ExpUp:					myInfo.AddExp(value); break;
				case eOkRewardType.BuyCar:					myInfo.MinusMoney(value); gm.SetHaveCar(true); break;
				case eOkRewardType.GetMarried:				myInfo.MinusMoney(value); gm.SetGetMarried(true); break;
				case eOkRewardType.BuyHouse:				myInfo.MinusMoney(value); gm.SetHaveHouse(true); break;
				case eOkRewardType.GoodIconSNS:
				case eOkRewardType.GoodIconReview:
				case eOkRewardType.GoodIconBonus:			gm.AddGoodIconCount(1); break;
				case eOkRewardType.GoToFaceBook:			Application.OpenURL("https://www.facebook.com/"); break;
				case eOkRewardType.GoToObleFen:				Singleton<PopupManager>.instance.Show<ObleFenPopup>(); break;
			}
		}

		myInfo.AddPositiveAnswerCount();
		CloseEventStory();
	}

	private void OnClickEventStoryCancel(int index, string gradeName)
	{
		EventStoryData data = gm.GetEventStoryData(index);
		foreach (KeyValuePair<int, float> reward in data.cancelRewardList)
		{
			int value = (int)reward.Value;
			switch ((eCancelRewardType)reward.Key)
			{
				case eCancelRewardType.PromotionPercentUp:		myInfo.AddPromotionPercent(reward.Value); break;
				case eCancelRewardType.PromotionPercentDown:	myInfo.MinusPromotionPercent(reward.Value); break;
				case eCancelRewardType.PromotionPercentZero:	myInfo.SetPromotionPercent(0f); break;
				case eCancelRewardType.PlusMoney:				myInfo.AddMoney(value); break;
				case eCancelRewardType.MinusMoney:				myInfo.MinusMoney(value); break;
				case eCancelRewardType.MinusHP:					myInfo.MinusHP(value); break;
				case eCancelRewardType.GameEnd:
					if (gm.CheckGameEnd(eGameEndType.EventStoryFail, data.retirementIndex))
					{
						GameEnd(eGameEndType.EventStoryFail, data.retirementIndex);
						CloseEventStory();
						return;
					}
					break;
			}
		}

		CloseEventStory();
	}

	private void CloseEventStory()
	{
		if (m_eventStoryPopup != null)
			m_eventStoryPopup.Close();
		m_eventStoryPopup = null;
	}

	private void EndEventStory()
	{
		m_eventStoryPopup = null;
		gm.SetEventStoryQuestionerGrade(eGrade.None);
		if (gm.isGameEnd)
			return;

		gm.SetGameResume();
		uiTop.Refresh();
		CheckPromotion();
		SaveGame();
	}

	//=========================================================
	// Fever time
	//=========================================================
	private void StartFeverTime()
	{
		gm.SetFeverTime(true);

		// MyCharacter.StartFeverTime hides the event icon: a pending event story is dropped
		gm.SetEventStory(false);
		gm.SetEventStoryQuestionerGrade(eGrade.None);

		SoundManager.instance.StopBGM(eSceneType.GameMain);
		SoundManager.instance.PlayEffect(eEffectSoundType.FeverTime);

		for (int i = 0; i < deskList.Count; ++i)
			deskList[i].StartFeverTime();
		myCharacter.StartFeverTime();
		secretaryCharacter.ShowText();

		// the employer walks in once the popup's show is over; his walk out ends the fever
		FeverTimePopup popup = Singleton<PopupManager>.instance.Show<FeverTimePopup>();
		popup.SetCloseCallback(employerCharacter.StartWalkIn);
	}

	private void EndFeverTime()
	{
		if (!gm.isFeverTime)
			return;

		gm.SetFeverTime(false);
		for (int i = 0; i < deskList.Count; ++i)
			deskList[i].EndFeverTime();
		myCharacter.EndFeverTime();

		SoundManager.instance.StopBGM(eSceneType.StartMenu);
		if (gm.isGameEnd)
			return;

		SoundManager.instance.PlayBGM(eSceneType.GameMain);
		ShowTutorial(eTutorialType.FirstFeverTime, null);
	}

	//=========================================================
	// Career end
	//=========================================================
	private void CheckGameEnd(eGameEndType type, int index)
	{
		if (gm.CheckGameEnd(type, index))
			GameEnd(type, index);
	}

	/// <summary>
	/// Every end of a career comes here: UITop (volunteer retirement, company secret spill),
	/// EventStoryPopup, HP, promotion and the adventures.
	/// </summary>
	public void GameEnd(eGameEndType type, int index)
	{
		if (gm.isGameEnd)
			return;

		gm.SetGamePause();
		gm.SetGameEnd(true);
		EndFeverTime();

		// the survival percent now and once this end is recorded
		float prevPercent = gm.GetRetirementPercent(index);
		float nextPercent = prevPercent;
		RetirementData data = gm.GetRetirementData(index);
		if (data != null)
			nextPercent = Mathf.Min(prevPercent + data.increasedPercent, data.maxPercent);

		GameEndPopup popup = Singleton<PopupManager>.instance.Show<GameEndPopup>();
		popup.Init(type, index, myInfo.GetMyGradeName(), myInfo.subGrade, myInfo.GetMySeverancePay(),
			prevPercent, nextPercent, OnGameEndPopupEnd);
	}

	private void OnGameEndPopupEnd(eGameEndType type, int index, float prevPercent, float nextPercent,
		string gradeStr, eSubGrade subGrade, int severancePay)
	{
		myInfo.AddMoney(severancePay);
		if (myInfo.money > myInfo.highMoney)
			myInfo.SetHighMoney(myInfo.money);

		gm.AddMyRetirement(index);
		myInfo.ResetAtGameOver();

		// the next company starts with empty desks
		for (int i = 0; i < deskList.Count; ++i)
			gm.SetDeskWorkStr((int)deskList[i].ownerGrade, string.Empty);
		gm.SaveGameData();

		ShowTutorial(eTutorialType.FirstGameEnd, GoToNextCompany);
	}

	private void GoToNextCompany()
	{
		gm.SaveGameData();
		gm.SetGameEnd(false);
		gm.SetPrevSceneNum((int)eSceneType.GameMain);
		gm.SetNextSceneNum((int)eSceneType.GameMain);
		SceneManager.LoadScene((int)eSceneType.Loading);
	}

	//=========================================================
	// Etc
	//=========================================================
	private void ShowShop()
	{
		gm.SetGamePause();
		ShopPopup popup = Singleton<PopupManager>.instance.Show<ShopPopup>(true);
		popup.Init(uiTop.Refresh);
		popup.SetCloseCallback(() =>
		{
			gm.SetGameResume();
			uiTop.Refresh();
		});
	}

	/// <summary>
	/// Shows a first-use tutorial once (the game waits for it), then the action.
	/// </summary>
	private void ShowTutorial(eTutorialType type, System.Action action)
	{
		if (gm.GetTutorialCheck(type))
		{
			if (action != null)
				action();
			return;
		}

		bool isPause = gm.isGamePause;
		gm.SetGamePause();
		TutorialPopup popup = Singleton<PopupManager>.instance.Show<TutorialPopup>();
		popup.Init((int)type);
		popup.SetCloseCallback(() =>
		{
			gm.SetTutorialCheck(type, true);
			if (!isPause)
				gm.SetGameResume();
			if (action != null)
				action();
		});
	}

	public void SaveGame()
	{
		// a career's end makes its own saves: the desks still hold the ended career's work
		if (gm.isGameEnd)
			return;

		for (int i = 0; i < deskList.Count; ++i)
			gm.SetDeskWorkStr((int)deskList[i].ownerGrade, deskList[i].GetWorkListStr());
		gm.SaveGameData();
	}
}
