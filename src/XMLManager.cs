/*
 * Reads a set of XML tables bundled under a Resources folder and hands each row to the GameManager
 * singleton as a typed data object. InitXML is the single entry point and calls one loader per
 * table in a fixed sequence. Every loader follows the same path: load the TextAsset, parse it into
 * an XmlDocument, select the row elements, read each child element's text, convert numbers with
 * int.Parse or invariant-culture float.Parse, build the data object and pass it to an Add or Set
 * method. The loaders share no state with each other; the only common target is the GameManager
 * instance. A missing file, a missing element or a malformed number throws and stops the remaining
 * loaders.
 */
using UnityEngine;
using System.Xml;
using System.Globalization;

/// <summary>
/// The class holds no fields of its own; everything it reads ends up in GameManager through the Add
/// and Set calls.
/// </summary>
public class XMLManager : Singleton<XMLManager>
{
    // XML로 설정된 데이터를 로드하고 게임 메니저에 Set해주는 코드
    public XMLManager()
    {
    }

    /// <summary>
    /// Nothing in this class catches exceptions. If one loader fails, the tables loaded before it
    /// stay added and all later loaders never run; a failure in LoadAdventureData, for example,
    /// leaves grades and sub-grades in GameManager but no retirements. Calling InitXML a second
    /// time repeats every Add with the same rows, and how duplicates are handled is left to
    /// GameManager.
    /// </summary>
    public void InitXML()
    {
        // 직급 데이터 불러오기
        LoadGradeData();

        // 서브 직급 데이터 불러오기
        LoadSubGradeData();

        // 모험 데이터 불러오기
        LoadAdventureData();

        // 은퇴 데이터 불러오기
        LoadRetirementData();

        // 초기 플레이어 값 불러오기
        LoadInitPlayerData();

        // 체력 업그레이드 데이터 불러오기
        LoadUpgradeHPData();

        // 일 업그레이드 데이터 불러오기
        LoadUpgradeWorkData();

        // 승진 업그레이드 데이터 불러오기
        LoadUpgradeTalkingData();

        // 리더쉽 업그레이드 데이터 불러오기
        LoadUpgradeLeaderShpData();

        // 오프닝 스토리 데이터 불러오기
        LoadOpeningStoryData();

		//상점 아이템 데이터 불러오기
		LoadShopItemData();

		//이벤트 스토리 데이터 불러오기
		LoadEventStoryData();

		//튜토리얼 텍스트 데이터 불러오기
		LoadTutorialData();

		//아래 라이쎈스 데이터 불러오기
		LoadLicenceData();

		// 푸시 메세지 데이터 불러오기
		LoadPushMessageData();

		// 기타 데이터 불러오기
		LoadEtcData();

		// Language 텍스트 데이터 불러오기
		LoadLanguageData();

		// Achievement 텍스트 데이터 불러오기
		LoadAchievementData();
    }
    
    // 직급 데이터를 불러와 Set해주는 함수
    private void LoadGradeData()
    {
        // Resources.Load takes a path relative to a Resources folder, without the file extension.
        // If no asset exists there, or the asset is not a TextAsset, the as-cast yields null and
        // textAsset.text throws NullReferenceException.
        TextAsset textAsset = Resources.Load("XML/Grades") as TextAsset;

        XmlDocument xmlDocument = new XmlDocument();
        // LoadXml parses the whole text at once and throws XmlException if it is not well-formed,
        // so a broken file adds no grades at all.
        xmlDocument.LoadXml(textAsset.text);

        // The path is relative to the document node, so it only matches when the root element is
        // named grades. With any other root the list is empty, the loop never runs and no grade is
        // added, and no error is raised.
        XmlNodeList xmlNodeList = xmlDocument.SelectNodes("grades/grade");

        // SelectNodes returns rows in document order, so grades reach GameManager in the order
        // they appear in the file.
        foreach (XmlNode node in xmlNodeList)
        {
            // SelectSingleNode returns the first child with that exact, case-sensitive name, so
            // only the first of two duplicate elements is used. A missing element returns null and
            // .InnerText then throws, so all seventeen fields below are required in every grade
            // row.
            string wIndex = node.SelectSingleNode("index").InnerText;
            string wAvailableWork = node.SelectSingleNode("availablework").InnerText;
            string wExperience = node.SelectSingleNode("experience").InnerText;
            string wWorkHp = node.SelectSingleNode("workhp").InnerText;
            string wRewardMoney = node.SelectSingleNode("rewardmoney").InnerText;
            string wRewardExp = node.SelectSingleNode("rewardexp").InnerText;
            string wPromotionPercent = node.SelectSingleNode("promotionpercent").InnerText;
            string wSeverancePay = node.SelectSingleNode("severancepay").InnerText;
            string wImgPath = node.SelectSingleNode("imgpath").InnerText;
            string wHelpMinTime = node.SelectSingleNode("helpmintime").InnerText;
            string wHelpMaxTime = node.SelectSingleNode("helpmaxtime").InnerText;
			string wLowRankWorkHp = node.SelectSingleNode("lowrankworkhp").InnerText;
			string wLowRankWorkAbility = node.SelectSingleNode("lowrankworkability").InnerText;
			// The element name in quotes is lowrankminushpataddwork, which differs from the
			// variable name; only the quoted name has to match the XML.
			string wLowRankMinusHpAddWork = node.SelectSingleNode("lowrankminushpataddwork").InnerText;
			string wLowRankTouchHpConsume = node.SelectSingleNode("lowranktouchhpconsume").InnerText;
			string wLowRankTouchWorkAbility = node.SelectSingleNode("lowranktouchworkability").InnerText;
			string wPartTimeJobRewardExp = node.SelectSingleNode("parttimejobrewardexp").InnerText;

            // int.Parse accepts surrounding whitespace and a leading sign, so " 12 " gives 12 and
            // "-3" gives -3. "12.0" throws FormatException, and anything above 2147483647 throws
            // OverflowException. No range checks follow, so each value goes to GradeData exactly
            // as written.
            int iIndex = int.Parse(wIndex);
            int iAvailableWork = int.Parse(wAvailableWork);
            int iExperience = int.Parse(wExperience);
            int iWorkHp = int.Parse(wWorkHp);
            int iRewardMoney = int.Parse(wRewardMoney);
            int iRewardExp = int.Parse(wRewardExp);
            int iPromotionPercent = int.Parse(wPromotionPercent);
            int iSeverancePay = int.Parse(wSeverancePay);
            // The image path is not parsed, so it is kept exactly as the element's text, including
            // any whitespace inside the element.
            string sImgPath = wImgPath;
            // helpmintime and helpmaxtime are parsed independently; nothing here requires the
            // minimum to be at most the maximum.
            int iHelpMinTime = int.Parse(wHelpMinTime);
            int iHelpMaxTime = int.Parse(wHelpMaxTime);
			int iLowRankWorkHp = int.Parse(wLowRankWorkHp);
			int iLowRankWorkAbility = int.Parse(wLowRankWorkAbility);
			int iLowRankMinusHpAddWork = int.Parse(wLowRankMinusHpAddWork);
			int iLowRankTouchHpConsume = int.Parse(wLowRankTouchHpConsume);
			int iLowRankTouchWorkAbility = int.Parse(wLowRankTouchWorkAbility);
			int iPartTimeJobRewardExp = int.Parse(wPartTimeJobRewardExp);
         
            // Sixteen of the seventeen arguments are ints. Swapping two of them would still
            // compile, so this order has to stay matched to the GradeData constructor by hand.
            GradeData gradeData = new GradeData(iIndex, iAvailableWork, iExperience, iWorkHp,iRewardMoney,
			                                    iRewardExp, iPromotionPercent, iSeverancePay, sImgPath,
			                                    iHelpMinTime, iHelpMaxTime, iLowRankWorkHp, iLowRankWorkAbility,
			                                    iLowRankMinusHpAddWork, iLowRankTouchHpConsume, iLowRankTouchWorkAbility,
			                                    iPartTimeJobRewardExp);

			// The key is read back from gradeData.index rather than taken from iIndex, so it is
			// whatever the constructed object exposes.
			Singleton<GameManager>.instance.AddGradeData (gradeData.index, gradeData);
        }
    }

    // 서브 직급 데이터를 불러와 Set해주는 함수
    private void LoadSubGradeData()
    {
        // Uses the same pattern as the grade loader on the subgrades table, which has five
        // required fields per row.
        TextAsset textAsset = Resources.Load("XML/SubGrades") as TextAsset;

        XmlDocument xmlDocument = new XmlDocument();
        xmlDocument.LoadXml(textAsset.text);

        XmlNodeList xmlNodeList = xmlDocument.SelectNodes("subgrades/subgrade");

        foreach (XmlNode node in xmlNodeList)
        {
            string wIndex = node.SelectSingleNode("index").InnerText;
            string wImgPath = node.SelectSingleNode("imgpath").InnerText;
            string wCheckNum = node.SelectSingleNode("checknum").InnerText;
            string wPercent = node.SelectSingleNode("percent").InnerText;
            string wReward = node.SelectSingleNode("reward").InnerText;

            int iIndex = int.Parse(wIndex);
            string sImgPath = wImgPath;
            int iCheckNum = int.Parse(wCheckNum);
            int iPercent = int.Parse(wPercent);
            // reward is not parsed; its text is passed unchanged to SubGradeData.
            string sReward = wReward;

            SubGradeData subGradeData = new SubGradeData(iIndex, sImgPath, iCheckNum, iPercent, sReward);

            // Sub-grades are keyed by their index, the same way grades are.
            Singleton<GameManager>.instance.AddSubGradeData(subGradeData.index, subGradeData);
        }
    }

    // 모험 데이터를 불러와 Set해주는 함수
    private void LoadAdventureData()
    {
        // Reads the adventures table with five required fields per row. Two of the fields are
        // reward strings that are passed through as text.
        TextAsset textAsset = Resources.Load("XML/Adventures") as TextAsset;

        XmlDocument xmlDocument = new XmlDocument();
        xmlDocument.LoadXml(textAsset.text);

        XmlNodeList xmlNodeList = xmlDocument.SelectNodes("adventures/adventure");

        foreach (XmlNode node in xmlNodeList)
        {
            string wIndex = node.SelectSingleNode("index").InnerText;
            string wSuccessReward = node.SelectSingleNode("successreward").InnerText;
            string wFailReward = node.SelectSingleNode("failreward").InnerText;
            string wRequireMoney = node.SelectSingleNode("requiremoney").InnerText;
            // The variable name wRetirmentIndex is spelled differently from the element
            // retirementindex; only the quoted element name has to match the XML.
            string wRetirmentIndex = node.SelectSingleNode("retirementindex").InnerText;

            int iIndex = int.Parse(wIndex);
            string sSuccessReward = wSuccessReward;
            string sFailReward = wFailReward;
            int iRequireMoney = int.Parse(wRequireMoney);
            // InitXML runs the retirement loader after this one, so no retirement rows exist yet
            // at this point. The index is stored as a plain int and is not checked against the
            // retirement table.
            int iRetirementIndex = int.Parse(wRetirmentIndex);

            AdventureData adventureData = new AdventureData(iIndex, sSuccessReward, sFailReward, 
			                                                iRequireMoney, iRetirementIndex);

            Singleton<GameManager>.instance.AddAdventureData(adventureData.index, adventureData);
        }
    }

    // 은퇴 데이터를 불러와 Set해주는 함수
    private void LoadRetirementData()
    {
        // Reads the retirements table, where three of the six fields are floats and the type and
        // image path stay text.
        TextAsset textAsset = Resources.Load("XML/Retirements") as TextAsset;

        XmlDocument xmlDocument = new XmlDocument();
        xmlDocument.LoadXml(textAsset.text);

        XmlNodeList xmlNodeList = xmlDocument.SelectNodes("retirements/retirement");

        foreach (XmlNode node in xmlNodeList)
        {
            string wIndex = node.SelectSingleNode("index").InnerText;
            string wType = node.SelectSingleNode("type").InnerText;
            string wPercent = node.SelectSingleNode("percent").InnerText;
        	string wIncreasedPercent = node.SelectSingleNode("increasedpercent").InnerText;
        	string wMaxPercent = node.SelectSingleNode("maxpercent").InnerText;
			string wGameEndTextImgPath = node.SelectSingleNode("gameendtextimgpath").InnerText;

            int iIndex = int.Parse(wIndex);
            string sType = wType;
            // The tables write decimals with a point, so these percent values parse the same under
            // every device locale.
            float fPercent = float.Parse(wPercent, CultureInfo.InvariantCulture) ;
            // The invariant culture treats a comma as a group separator. A value written as "1,5"
            // therefore parses as 15, not 1.5, so this table must never use a comma as the decimal
            // mark.
            float fIncreasedPercent = float.Parse(wIncreasedPercent, CultureInfo.InvariantCulture) ;
            // Nothing here compares percent with maxpercent or clamps either one; all three values
            // go to RetirementData exactly as parsed.
            float fMaxPercent = float.Parse(wMaxPercent, CultureInfo.InvariantCulture) ;
			string sGameEndTextImgPath = wGameEndTextImgPath;

            RetirementData retirementData = new RetirementData(iIndex, sType, fPercent, fIncreasedPercent, fMaxPercent, sGameEndTextImgPath);

            Singleton<GameManager>.instance.AddRetirementData(retirementData.index, retirementData);
        }
    }

    // 초기 플레이어 데이터를 불러와 Set해주는 함수
    private void LoadInitPlayerData()
    {
        // Reads the starting player values from the players table. Each row has eighteen required
        // fields.
        TextAsset textAsset = Resources.Load("XML/Players") as TextAsset;

        XmlDocument xmlDocument = new XmlDocument();
        xmlDocument.LoadXml(textAsset.text);

        XmlNodeList xmlNodeList = xmlDocument.SelectNodes("players/player");

        foreach (XmlNode node in xmlNodeList)
        {
            string wLevel = node.SelectSingleNode("level").InnerText;
            string wGrade = node.SelectSingleNode("grade").InnerText;
            string wMoney = node.SelectSingleNode("money").InnerText;
            string wExperience = node.SelectSingleNode("experience").InnerText;
            string wHp = node.SelectSingleNode("hp").InnerText;
            string wHpChargingTime = node.SelectSingleNode("hpchargingtime").InnerText;
            string wHpChargeQuantity = node.SelectSingleNode("hpchargequantity").InnerText;
            string wWorkSpeed = node.SelectSingleNode("workspeed").InnerText;
            string wWorkAbility = node.SelectSingleNode("workability").InnerText;
            string wNumOfPossibleAdventure = node.SelectSingleNode("numofpossibleadventure").InnerText;
        	string wTouchWorkAbility = node.SelectSingleNode("touchworkability").InnerText;
        	string wTouchHpConsume = node.SelectSingleNode("touchhpconsume").InnerText;

            // The promotion and answer-count fields are parsed in this order, and the constructor
            // receives them in the same order.
            string wIncreasedPromotionPercent = node.SelectSingleNode("increasedpromotionpercent").InnerText;
            string wPromotionFailCount = node.SelectSingleNode("promotionfailcount").InnerText;
            string wPositiveAnswerCount = node.SelectSingleNode("positiveanswercount").InnerText;
            string wTotalPositiveAnswerCount = node.SelectSingleNode("totalpositiveanswercount").InnerText;
            string wNegativeAnswerCount = node.SelectSingleNode("negativeanswercount").InnerText;
			string wTotalNegativeAnswerCount = node.SelectSingleNode("totalnegativeanswercount").InnerText;

            int iLevel = int.Parse(wLevel);
            int iGrade = int.Parse(wGrade);
            int iMoney = int.Parse(wMoney);
            int iExperience = int.Parse(wExperience);
            int iHp = int.Parse(wHp);
            // hpchargingtime is a float, parsed with a decimal point as the retirement percentages are.
            float fHpChargingTime = float.Parse(wHpChargingTime, CultureInfo.InvariantCulture);
            int iHpChargeQuantity = int.Parse(wHpChargeQuantity);
            int iWorkSpeed = int.Parse(wWorkSpeed);
            int iWorkAbility = int.Parse(wWorkAbility);
            int iNumOfPossibleAdventure = int.Parse(wNumOfPossibleAdventure);
            int iTouchWorkAbility = int.Parse(wTouchWorkAbility);
            int iTouchHpConsume = int.Parse(wTouchHpConsume);

            // Only hpchargingtime and increasedpromotionpercent are floats. The other sixteen
            // fields go through int.Parse, so writing "3.0" in any of them throws FormatException.
            float fIncreasedPromotionPercent = float.Parse(wIncreasedPromotionPercent, CultureInfo.InvariantCulture);
            int iPromotionFailCount = int.Parse(wPromotionFailCount);
            int iPositiveAnswerCount = int.Parse(wPositiveAnswerCount);
			int iTotalPositiveAnswerCount = int.Parse(wTotalPositiveAnswerCount);
            int iNegativeAnswerCount = int.Parse(wNegativeAnswerCount);
			int iTotalNegativeAnswerCount = int.Parse(wTotalNegativeAnswerCount);

            // Each answer count is passed before its total (positive, total positive, negative,
            // total negative), the order in which they are read above. Keep this sequence matched
            // to the InitPlayerData constructor.
            InitPlayerData initPlayerData = new InitPlayerData(iLevel, iGrade, iMoney, iExperience, iHp, fHpChargingTime, iHpChargeQuantity, iWorkSpeed, iWorkAbility,
                                                               iNumOfPossibleAdventure, iTouchWorkAbility, iTouchHpConsume, fIncreasedPromotionPercent, iPromotionFailCount, iPositiveAnswerCount, iTotalPositiveAnswerCount,
			                                                   iNegativeAnswerCount, iTotalNegativeAnswerCount);

            // SetInitPlayerData is called once for each player row, in file order, so with several
            // rows it is called several times. Which values remain depends on SetInitPlayerData.
            Singleton<GameManager>.instance.SetInitPlayerData(initPlayerData);
        }
    }

    // 일 업그레이드 데이터를 불러와 Set해주는 함수
    private void LoadUpgradeWorkData()
    {
        // Reads the work upgrade table, in which all six fields are ints.
        TextAsset textAsset = Resources.Load("XML/UpgradeWork") as TextAsset;

        XmlDocument xmlDocument = new XmlDocument();
        xmlDocument.LoadXml(textAsset.text);

        XmlNodeList xmlNodeList = xmlDocument.SelectNodes("works/work");

        foreach (XmlNode node in xmlNodeList)
        {
            string wIndex = node.SelectSingleNode("index").InnerText;
            string wPrice = node.SelectSingleNode("price").InnerText;
            string wType = node.SelectSingleNode("type").InnerText;
            string wUpgradeWorkAbility = node.SelectSingleNode("upgradeworkability").InnerText;
			string wUpgradeTouchWorkAbility = node.SelectSingleNode("upgradetouchworkability").InnerText;
			// reducedhelpmaxtime is parsed as an int, like the help times in the grade table.
			string wReducedHelpMaxTime = node.SelectSingleNode("reducedhelpmaxtime").InnerText;

            int iIndex = int.Parse(wIndex);
            int iPrice = int.Parse(wPrice);
            // type stays a plain int here, with no enum cast, unlike ShopType and the achievement
            // Type further down.
            int iType = int.Parse(wType);
            int iUpgradeWorkAbility = int.Parse(wUpgradeWorkAbility);
			int iUpgradeTouchWorkAbility = int.Parse(wUpgradeTouchWorkAbility);
			int iReducedHelpMaxTime = int.Parse(wReducedHelpMaxTime);

            UpgradeWorkData upgradeWorkData = new UpgradeWorkData(iIndex, iPrice, iType, iUpgradeWorkAbility, iUpgradeTouchWorkAbility,
				                                                  iReducedHelpMaxTime);

            // Unlike grades, no index is passed beside the object; iIndex travels only inside
            // UpgradeWorkData, and the calls follow file order.
            Singleton<GameManager>.instance.AddUpgradeWorkData(upgradeWorkData);
        }
    }

    // 승진 업그레이드 데이터를 불러와 Set해주는 함수
    private void LoadUpgradeTalkingData()
    {
        // Reads the talking upgrade table, which has seven required fields per row.
        TextAsset textAsset = Resources.Load("XML/UpgradeTalking") as TextAsset;

        XmlDocument xmlDocument = new XmlDocument();
        xmlDocument.LoadXml(textAsset.text);

        XmlNodeList xmlNodeList = xmlDocument.SelectNodes("talkings/talking");

        foreach (XmlNode node in xmlNodeList)
        {
            string wIndex = node.SelectSingleNode("index").InnerText;
            string wPrice = node.SelectSingleNode("price").InnerText;
            string wType = node.SelectSingleNode("type").InnerText;
            string wUpgradePromotionPercent = node.SelectSingleNode("upgradepromotionpercent").InnerText;
            string wUpgradeAddMoney = node.SelectSingleNode("upgradeaddmoney").InnerText;
            string wUpgradeAddExp = node.SelectSingleNode("upgradeaddexp").InnerText;
			string wUpgradeLowRankWorkAbility = node.SelectSingleNode("upgradelowrankworkability").InnerText;

            int iIndex = int.Parse(wIndex);
            int iPrice = int.Parse(wPrice);
            int iType = int.Parse(wType);
            // upgradepromotionpercent is the only float field in this row and parses with a
            // decimal point under every locale.
            float fUpgradePromotionPercent = float.Parse(wUpgradePromotionPercent, CultureInfo.InvariantCulture);
            int iUpgradeAddMoney = int.Parse(wUpgradeAddMoney);
            int iUpgradeAddExp = int.Parse(wUpgradeAddExp);
			int iUpgradeLowRankWorkAbility = int.Parse(wUpgradeLowRankWorkAbility);

            UpgradeTalkingData upgradeTalkingData = new UpgradeTalkingData(iIndex, iPrice, iType, fUpgradePromotionPercent, iUpgradeAddMoney, 
				                                                        iUpgradeAddExp, iUpgradeLowRankWorkAbility);

            // Like the other upgrade tables, the whole object is passed without a separate key.
            Singleton<GameManager>.instance.AddUpgradeTalkingData(upgradeTalkingData);
        }
    }

    // 리더쉽 업그레이드 데이터를 불러와 Set해주는 함수
    private void LoadUpgradeLeaderShpData()
    {
        // Reads the leadership upgrade table. All six fields are ints, so this loader does no
        // float parsing.
        TextAsset textAsset = Resources.Load("XML/UpgradeLeaderShip") as TextAsset;

        XmlDocument xmlDocument = new XmlDocument();
        xmlDocument.LoadXml(textAsset.text);

        XmlNodeList xmlNodeList = xmlDocument.SelectNodes("leaderships/leadership");

        foreach (XmlNode node in xmlNodeList)
        {
            string wIndex = node.SelectSingleNode("index").InnerText;
            string wPrice = node.SelectSingleNode("price").InnerText;
            string wType = node.SelectSingleNode("type").InnerText;
            string wUpgradeLeaderShipHp = node.SelectSingleNode("upgradeleadershiphp").InnerText;
            string wUpgradeLeaderShipMoney = node.SelectSingleNode("upgradeleadershipmoney").InnerText;
            string wUpgradeLeaderShipExp = node.SelectSingleNode("upgradeleadershipexp").InnerText;

            int iIndex = int.Parse(wIndex);
            int iPrice = int.Parse(wPrice);
            int iType = int.Parse(wType);
            int iUpgradeLeaderShipHp = int.Parse(wUpgradeLeaderShipHp);
            int iUpgradeLeaderShipMoney = int.Parse(wUpgradeLeaderShipMoney);
            int iUpgradeLeaderShipExp = int.Parse(wUpgradeLeaderShipExp);

            UpgradeLeaderShipData upgradeLeaderShipData = new UpgradeLeaderShipData(iIndex, iPrice, iType, iUpgradeLeaderShipHp, iUpgradeLeaderShipMoney,iUpgradeLeaderShipExp);

			Singleton<GameManager>.instance.AddUpgradeLeaderShipData(upgradeLeaderShipData);
        }
    }

    // 체력 업그레이드 데이터를 불러와 Set해주는 함수
    private void LoadUpgradeHPData()
    {
        // This loader is declared last among the four upgrade loaders, but InitXML runs it first.
        // It reads five int fields per row.
        TextAsset textAsset = Resources.Load("XML/UpgradeHP") as TextAsset;

        XmlDocument xmlDocument = new XmlDocument();
        xmlDocument.LoadXml(textAsset.text);

        XmlNodeList xmlNodeList = xmlDocument.SelectNodes("hps/hp");

        foreach (XmlNode node in xmlNodeList)
        {
            string wIndex = node.SelectSingleNode("index").InnerText;
            string wPrice = node.SelectSingleNode("price").InnerText;
            string wType = node.SelectSingleNode("type").InnerText;
            string wUpgradeHP = node.SelectSingleNode("upgradehp").InnerText;
            string wUpgradeHpChargeQuantity = node.SelectSingleNode("upgradehpchargequantity").InnerText;

            int iIndex = int.Parse(wIndex);
            int iPrice = int.Parse(wPrice);
            int iType = int.Parse(wType);
            int iUpgradeHP = int.Parse(wUpgradeHP);
            int iUpgradeHpChargeQuantity = int.Parse(wUpgradeHpChargeQuantity);

            UpgradeHPData upgradeHPData = new UpgradeHPData(iIndex, iPrice, iType, iUpgradeHP, iUpgradeHpChargeQuantity);

            Singleton<GameManager>.instance.AddUpgradeHPData(upgradeHPData);
        }
    }
		                                                  
		 
	// 오프닝 스토리 데이터드를 불러와 Set해주는 함수
	private void LoadOpeningStoryData()
	{
		// The root element is storys and each row is story, so the XML must use these exact names.
		TextAsset textAsset = Resources.Load("XML/OpeningStory") as TextAsset;
		
		XmlDocument xmlDocument = new XmlDocument();
		xmlDocument.LoadXml(textAsset.text);
		
		XmlNodeList xmlNodeList = xmlDocument.SelectNodes("storys/story");
		
		foreach (XmlNode node in xmlNodeList)
		{
			string wIndex = node.SelectSingleNode("index").InnerText;
			string wClickTextViewTime = node.SelectSingleNode("clicktextviewtime").InnerText;
			
			int iIndex = int.Parse (wIndex);
			// clicktextviewtime is a float and parses with a decimal point under every locale.
			float fClickTextViewTime = float.Parse (wClickTextViewTime, CultureInfo.InvariantCulture);
			
			// Each opening story row carries only an index and a display time.
			OpeningStory openingStory = new OpeningStory(iIndex, fClickTextViewTime);
			
			Singleton<GameManager>.instance.AddOpeningStoryData(openingStory);
		}
	}

	// 상점 아이템 데이터를 불러와 Set해주는 함수
	private void LoadShopItemData()
	{
		// Reads the shop items table, which has six required fields per row.
		TextAsset textAsset = Resources.Load ("XML/ShopItems") as TextAsset;

		XmlDocument xmlDocument = new XmlDocument ();
		xmlDocument.LoadXml (textAsset.text);

		XmlNodeList xmlNodeList = xmlDocument.SelectNodes ("shopitems/shopitem");

		foreach (XmlNode node in xmlNodeList) 
		{
			string wIndex = node.SelectSingleNode ("index").InnerText;
			// Element names in this table mix case: ShopType, SKU_AOS and SKU_IOS sit next to
			// lowercase index, price and changemoney. XPath matching is case-sensitive, so each
			// must be written exactly this way in the XML.
			string wShopType = node.SelectSingleNode ("ShopType").InnerText;
			string wSKU_AOS = node.SelectSingleNode ("SKU_AOS").InnerText;
			string wSKU_IOS = node.SelectSingleNode ("SKU_IOS").InnerText;
			string wPrice = node.SelectSingleNode ("price").InnerText;
			string wChangeMoney = node.SelectSingleNode ("changemoney").InnerText;

			int iIndex = int.Parse (wIndex);
			int iShopType = int.Parse (wShopType);
			string sSKU_AOS = wSKU_AOS;
			string sSKU_IOS = wSKU_IOS;
			// price is never parsed as a number, so whatever characters it holds reach
			// ShopItemData unchanged. changemoney is the only numeric amount in the row.
			string sPrice = wPrice;
			int iChangeMoney = int.Parse (wChangeMoney);
			
			// Casting an int to eShopType performs no check. A ShopType value with no matching
			// enum member still produces an eShopType that holds that number.
			ShopItemData shopitemdata = new ShopItemData (iIndex, (eShopType)iShopType, sSKU_AOS, sSKU_IOS, sPrice, iChangeMoney);

			Singleton<GameManager>.instance.AddShopItemData (shopitemdata);
		}
	}

	// 이벤트 스토리 데이터를 불러와 Set해주는 함수
	private void LoadEventStoryData()
	{
		// Reads the event story table, which has seven required fields per row.
		TextAsset textAsset = Resources.Load ("XML/EventStory") as TextAsset;

		XmlDocument xmlDocument = new XmlDocument ();
		xmlDocument.LoadXml (textAsset.text);

		XmlNodeList xmlNodeList = xmlDocument.SelectNodes ("eventstorys/eventstory");

		foreach (XmlNode node in xmlNodeList) 
		{
			string wIndex = node.SelectSingleNode ("index").InnerText;
			string wRankType = node.SelectSingleNode ("ranktype").InnerText;
			string wQuestioner = node.SelectSingleNode ("questioner").InnerText;
			string wRespondent = node.SelectSingleNode ("respondent").InnerText;
			string wOKReward = node.SelectSingleNode ("okreward").InnerText;
			string wCancelReward = node.SelectSingleNode ("cancelreward").InnerText;
			// This element shares the name retirementindex with the adventure table. It is parsed
			// into an int and is not checked against the retirement rows.
			string wIndexofRetirement = node.SelectSingleNode ("retirementindex").InnerText;

			int iIndex = int.Parse (wIndex);
			int iRankType = int.Parse(wRankType);
			string sQuestioner = wQuestioner;
			string sRespondent = wRespondent;
			string sOKReward = wOKReward;
			string sCancelReward = wCancelReward;
			int iIndexofRetirement = int.Parse(wIndexofRetirement);

			// The questioner, respondent and two reward strings are passed as raw text in this
			// order. All four are strings, so swapping two of them would still compile.
			EventStoryData eventstorydata = new EventStoryData(iIndex, iRankType, sQuestioner, sRespondent, sOKReward, sCancelReward, iIndexofRetirement);
			Singleton<GameManager>.instance.AddEventStoryData (eventstorydata);
		}
	}

	// 튜토리얼 텍스트 데이터를 불러와 Set해주는 함수
	private void LoadTutorialData()
	{
		// Each tutorial row holds only an index and a count, and both are ints.
		TextAsset textAsset = Resources.Load ("XML/TutorialText") as TextAsset;
		
		XmlDocument xmlDocument = new XmlDocument ();
		xmlDocument.LoadXml (textAsset.text);
		
		XmlNodeList xmlNodeList = xmlDocument.SelectNodes ("tutorials/tutorial");
		
		foreach (XmlNode node in xmlNodeList) 
		{
			string wIndex = node.SelectSingleNode ("index").InnerText;
			string wCount = node.SelectSingleNode ("count").InnerText;

			int iIndex = int.Parse (wIndex);
			int iCount = int.Parse(wCount);
			
			TutorialTextData tutorialTextData = new TutorialTextData (iIndex, iCount);
			Singleton<GameManager>.instance.AddTutorialTextData (tutorialTextData);
		}				
	}

	// 라이쎈스 텍스트 데이터를 불러와 Set해주는 함수
	private void LoadLicenceData()
	{
		// Licence rows have no index. The group number and the title flag travel with each line of
		// text, and lines are added in file order.
		TextAsset textAsset = Resources.Load ("XML/Licence") as TextAsset;
		
		XmlDocument xmlDocument = new XmlDocument ();
		xmlDocument.LoadXml (textAsset.text);
		
		XmlNodeList xmlNodeList = xmlDocument.SelectNodes ("licences/licence");
		
		foreach (XmlNode node in xmlNodeList) 
		{
			string wGroup = node.SelectSingleNode ("group").InnerText;
			string wIsTitle = node.SelectSingleNode ("istitle").InnerText;
			string wText = node.SelectSingleNode ("text").InnerText;
			
			int iGroup = int.Parse (wGroup);
			int iIsTitle = int.Parse(wIsTitle);
			// Only an istitle value of 1 marks a title; 0, 2 or -1 all give false. A non-numeric
			// value has already thrown in int.Parse above.
			bool bIsTitle = iIsTitle == 1 ? true : false;
			string sText = wText;
			
			LicenceTextData licenceTextData = new LicenceTextData (iGroup, bIsTitle, sText);
			Singleton<GameManager>.instance.AddLicenceTextData (licenceTextData);
		}				
	}

	// 푸시 메세지 데이터를 불러와 Set해주는 함수
	private void LoadPushMessageData()
	{
		// Reads the push message table, with an index, an hour and a minute per row.
		TextAsset textAsset = Resources.Load ("XML/PushMessage") as TextAsset;
		
		XmlDocument xmlDocument = new XmlDocument ();
		xmlDocument.LoadXml (textAsset.text);
		
		XmlNodeList xmlNodeList = xmlDocument.SelectNodes ("pushmessages/pushmessage");
		
		foreach (XmlNode node in xmlNodeList) 
		{
			string wIndex = node.SelectSingleNode ("index").InnerText;
			string wHour = node.SelectSingleNode ("hour").InnerText;
			string wMinute = node.SelectSingleNode ("minute").InnerText;
			
			int iIndex = int.Parse (wIndex);
			int iHour = int.Parse(wHour);
			// hour and minute are not range-checked here, so values such as 25 or 75 reach
			// PushMessageData as written.
			int iMinute = int.Parse(wMinute);
			
			PushMessageData pushMessageData = new PushMessageData (iIndex, iHour, iMinute);
			Singleton<GameManager>.instance.AddPushMessageData (pushMessageData);
		}				
	}

	// 기타 데이터를 불러와 Set해주는 함수
	private void LoadEtcData()
	{
		// The etc table holds settings rather than a list. Each etc node becomes one EtcData
		// passed to SetEtcData, so with several nodes the method is called once for each, in file
		// order.
		TextAsset textAsset = Resources.Load("XML/Etc") as TextAsset;
		
		XmlDocument xmlDocument = new XmlDocument();
		xmlDocument.LoadXml(textAsset.text);
		
		XmlNodeList xmlNodeList = xmlDocument.SelectNodes("etcs/etc");
		
		foreach (XmlNode node in xmlNodeList)
		{
			string wRepeatOpeningNum = node.SelectSingleNode("repeatopeningnum").InnerText;
			string wSkipOpeningNum = node.SelectSingleNode("skipopeningnum").InnerText;
			string wFevertimeCheckNum = node.SelectSingleNode("fevertimechecknum").InnerText;
			string wFevertimePercent = node.SelectSingleNode("fevertimepercent").InnerText;
			string wEventStoryChkNum = node.SelectSingleNode("eventstorychecknum").InnerText;
			string wEventStoryPercent = node.SelectSingleNode("eventstorypercent").InnerText;
			string wPartTimeJobRewardMin = node.SelectSingleNode("parttimejobrewardmin").InnerText;
			string wPartTimeJobRewardMax = node.SelectSingleNode("parttimejobrewardmax").InnerText;
			string wContractEmployeeFailCount = node.SelectSingleNode("contractemployeefailcount").InnerText;
			// promotionfailcount also appears in the players table. The two values are read
			// separately and go to different objects.
			string wPromotionFailCount = node.SelectSingleNode("promotionfailcount").InnerText;
			string wNegativeAnswerChkNum = node.SelectSingleNode("negativeanswerchecknum").InnerText;
			string wGoodIconMaxCount = node.SelectSingleNode("goodiconmaxcount").InnerText;
			string wLowRankEmployeeAngerChkNum = node.SelectSingleNode("lowrankemployeeangerchecknum").InnerText;
			string wAddPromotionPercentAtClassType = node.SelectSingleNode("addpromotionpercentatclasstype").InnerText;
			string wLoadingTextCount = node.SelectSingleNode("loadingtextcount").InnerText;
			string wEmployerTextCount = node.SelectSingleNode("employertextcount").InnerText;
			
			int iRepeatOpeningNum = int.Parse (wRepeatOpeningNum);
			int iSkipOpeningNum = int.Parse (wSkipOpeningNum);
			int iFevertimeCheckNum = int.Parse (wFevertimeCheckNum);
			// Fever-time and event-story percentages are floats and parse with a decimal point
			// under every locale. All other fields in this row are ints.
			float fFevertimePercent = float.Parse (wFevertimePercent, CultureInfo.InvariantCulture);
			int iEventStoryChkNum = int.Parse (wEventStoryChkNum);
			float fEventStoryPercent = float.Parse (wEventStoryPercent, CultureInfo.InvariantCulture);
			// parttimejobrewardmin and parttimejobrewardmax are parsed independently; nothing here
			// requires the minimum not to exceed the maximum.
			int iPartTimeJobRewardMin = int.Parse (wPartTimeJobRewardMin);
			int iPartTimeJobRewardMax = int.Parse (wPartTimeJobRewardMax);
			int iContractEmployeeFailCount = int.Parse (wContractEmployeeFailCount);
			int iPromotionFailCount = int.Parse (wPromotionFailCount);
			int iNegativeAnswerChkNum = int.Parse (wNegativeAnswerChkNum);
			int iGoodIconMaxCount = int.Parse (wGoodIconMaxCount);
			int iLowRankEmployeeAngerChkNum = int.Parse (wLowRankEmployeeAngerChkNum);
			// addpromotionpercentatclasstype is parsed as an int, so a value such as "2.5" throws
			// FormatException.
			int iAddPromotionPercentAtClassType = int.Parse (wAddPromotionPercentAtClassType);
			int iLoadingTextCount = int.Parse (wLoadingTextCount);
			int iEmployerTextCount = int.Parse (wEmployerTextCount);

			// There are sixteen arguments: fourteen ints, plus two floats in the fourth and sixth
			// positions. Keep this order matched to EtcData, because swapping two ints would still
			// compile.
			EtcData etcdata = new EtcData(iRepeatOpeningNum, iSkipOpeningNum, iFevertimeCheckNum, fFevertimePercent, iEventStoryChkNum,
			                              fEventStoryPercent, iPartTimeJobRewardMin, iPartTimeJobRewardMax, iContractEmployeeFailCount,
			                              iPromotionFailCount, iNegativeAnswerChkNum, iGoodIconMaxCount, iLowRankEmployeeAngerChkNum,
			                              iAddPromotionPercentAtClassType, iLoadingTextCount, iEmployerTextCount );
			Singleton<GameManager>.instance.SetEtcData (etcdata);
		}
	}
		                                                 
	// 다국어 텍스트 데이터를 불러와 Set해주는 함수
	private void LoadLanguageData()
	{
		// The root and row names are capitalized (Languages and Language) while the child names
		// are lowercase. Because XPath matching is case-sensitive, both spellings must match the
		// XML exactly.
		TextAsset textAsset = Resources.Load ("XML/Language") as TextAsset;

		XmlDocument xmlDocument = new XmlDocument();
		xmlDocument.LoadXml(textAsset.text);

		XmlNodeList xmlNodeList = xmlDocument.SelectNodes ("Languages/Language");

		foreach(XmlNode node in xmlNodeList)
		{
			string wType = node.SelectSingleNode("type").InnerText;
			string wEnglish = node.SelectSingleNode("english").InnerText;
			string wJapanese = node.SelectSingleNode("japanese").InnerText;
			string wPortuguesebrazil = node.SelectSingleNode("portuguesebrazil").InnerText;
			string wChineseSimplified = node.SelectSingleNode("chinesesimplified").InnerText;
			string wChineseTradtional = node.SelectSingleNode("chinesetraditional").InnerText;
			string wSpanish = node.SelectSingleNode("spanish").InnerText;
			string wPortugueseportugal = node.SelectSingleNode("portugueseportugal").InnerText;
			string wFrench = node.SelectSingleNode("french").InnerText;
			string wKorean = node.SelectSingleNode("korean").InnerText;
			string wRussian = node.SelectSingleNode("russian").InnerText;
			string wPolish = node.SelectSingleNode("polish").InnerText;
			string wSpanishMexico = node.SelectSingleNode("spanishmexico").InnerText;
			string wGerman = node.SelectSingleNode("german").InnerText;
			string wTurkish = node.SelectSingleNode("turkish").InnerText;
			string wItalian = node.SelectSingleNode("italian").InnerText;
    
			// Only type is converted. Each translation is passed as raw text: an empty element
			// gives an empty string, while a missing element throws.
			int iType = int.Parse(wType);

			// Fifteen string arguments follow the int type. Because they are all strings, swapping
			// two languages would still compile, so keep this order matched to LanguageData.
			LanguageData languagedata = new LanguageData(iType, wEnglish, wJapanese, wPortuguesebrazil, wChineseSimplified, wChineseTradtional,
			                                             wSpanish, wPortugueseportugal, wFrench, wKorean, wRussian, wPolish, wSpanishMexico,
			                                             wGerman, wTurkish, wItalian);

			Singleton<GameManager>.instance.AddLanguageData (languagedata);
		}
	}
	
	// 도전 과제 텍스트 데이터를 불러와 Set해주는 함수
	private void LoadAchievementData()
	{
		// Every element name in this table is PascalCase, including Index and Type, unlike the
		// lowercase index used by the other tables.
		TextAsset textAsset = Resources.Load ("XML/Achievement") as TextAsset;
		
		XmlDocument xmlDocument = new XmlDocument();
		xmlDocument.LoadXml(textAsset.text);
		
		XmlNodeList xmlNodeList = xmlDocument.SelectNodes ("Achievements/Achievement");
		
		foreach(XmlNode node in xmlNodeList)
		{
			string wIndex = node.SelectSingleNode("Index").InnerText;
			string wType = node.SelectSingleNode("Type").InnerText;
			string wCheckCount = node.SelectSingleNode("CheckCount").InnerText;
			string wAchievementIDAOS = node.SelectSingleNode("AchievementIDAOS").InnerText;
			string wAchievementIDIOS = node.SelectSingleNode("AchievementIDIOS").InnerText;
    
			int iindex = int.Parse(wIndex);
			int iType = int.Parse(wType);
			int iCheckCount = int.Parse(wCheckCount);
			string saosid = wAchievementIDAOS;
			string siosid = wAchievementIDIOS;
			
			// As with the shop type, the cast to eAchievementType performs no check, so a Type
			// number with no enum member passes through unchanged.
			AchievementData achievementData = new AchievementData(iindex, (eAchievementType)iType, iCheckCount, saosid, siosid);
			
			// The key here is iindex as parsed, passed directly instead of being read back from
			// the object the way the grade loader does.
			Singleton<GameManager>.instance.AddAchievementData (iindex, achievementData);
		}
	}
}
