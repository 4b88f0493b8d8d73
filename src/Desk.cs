/*
 * Holds one grade's stack of work items on a desk, adds them from the game manager or from a saved
 * string, and knocks them down on a timer and on clicks. AddWork reuses pooled Work objects or
 * creates new ones, stacking them upward through m_nextPosition, and RemoveWork hides the top one
 * and lowers that position again. After DoWork starts the timer, Update attacks the top item every
 * m_workSpeed seconds until the count reaches zero. The player's own desk keeps its count in step
 * with myPlayerInfo, other desks count on their own, and each removal is reported through the
 * remove callback.
 */
using UnityEngine;
using System.Collections.Generic;

public class Desk : MonoBehaviour 
{	
	[HideInInspector]
	public delegate void ClickMyDeskCallback();
	public delegate void RemoveWorkCallback(int _grade, int _workCount, int _remainWorkCount,
		                                    int _rewardMoney, int _rewardExp);

	public eGrade ownerGrade;
	/// <summary>
	/// Number of active work items; items below this index in m_workList are shown, and the top one
	/// is at m_workCount - 1.
	/// </summary>
	public int	m_workCount						= 0;
	public GameObject workGroup;
	public UILabel gradeLabel;
	public UIButton deskBtn;
	public BoxCollider deskBoxCollider;

	private bool m_isDoWork 					= false;
	private float m_time						= 0f;
	private float m_passTime					= 0f;
	/// <summary>
	/// Seconds between automatic attacks; fever time scales it down and EndFeverTime restores the
	/// player's base value.
	/// </summary>
	private float m_workSpeed					= 0f;
	/// <summary>
	/// Local position for the next work item; each add raises its y and each removal lowers it.
	/// </summary>
	private Vector3 m_nextPosition				= Vector3.zero;
	/// <summary>
	/// Pool of created Work objects; removed items are hidden rather than destroyed and are reused
	/// by later adds until Clear destroys them all.
	/// </summary>
	private List<Work> m_workList				= new List<Work>();
	private ClickMyDeskCallback m_clickMyDeskCallback = null;
	private RemoveWorkCallback m_removeWorkCallback = null;

	private void Awake()
	{		
		m_workSpeed = Singleton<GameManager>.instance.myPlayerInfo.workSpeed;

		gradeLabel.text = Singleton<LocalizeManager>.instance.Get(string.Format("GradeNameShort{0:00}", (int)ownerGrade));

		// Only the desk whose grade equals the player's grade takes clicks and gets the
		// highlighted label.
		bool isMyDeskObj = ((int)ownerGrade == Singleton<GameManager>.instance.myPlayerInfo.grade);
		EnableMyDeskObj(isMyDeskObj);
	}
	
	private void Update()
	{	
		if (!m_isDoWork)
			return;		

		if (Singleton<GameManager>.instance.isGamePause)
			return;
		
		// m_time starts at one frame's delta and m_passTime at that delta plus m_workSpeed, so an
		// attack fires once more than m_workSpeed seconds have built up; with a speed of 1 that is
		// about once a second.
		if (m_time > m_passTime)
		{			
			if ((int)ownerGrade == Singleton<GameManager>.instance.myPlayerInfo.grade)
			{
				// The player's desk attacks only while the game manager reports that work is
				// available.
				if (Singleton<GameManager>.instance.CheckAvailableWork())
					AttackWork(Singleton<GameManager>.instance.myPlayerInfo.workAbility);
			}
			else
			{
				GradeData gradeData = Singleton<GameManager>.instance.GetGradeData(ownerGrade);
				AttackWork(gradeData.lowRankWorkAbility);
			}
			
			m_time = Time.deltaTime;
			m_passTime = Time.deltaTime + m_workSpeed;
		}
		else
		{
			m_time += Time.deltaTime;
		}
	}

	public void SetClickMyDeskCallback(ClickMyDeskCallback callback)
	{
		m_clickMyDeskCallback = callback;
	}

	public void SetRemoveWorkCallback(RemoveWorkCallback callback)
	{
		m_removeWorkCallback = callback;
	}

	public void OnClickMyDesk()
	{
		if (Singleton<GameManager>.instance.isGamePause)
			return;			
		
		if (Singleton<GameManager>.instance.isGameEnd)
			return;

		if (m_workCount <= 0)
			return;

		// A click starts the automatic timer if it is idle and also lands an immediate touch
		// attack.
		DoWork();
		if (Singleton<GameManager>.instance.CheckAvailableWork())
			AttackWork(Singleton<GameManager>.instance.myPlayerInfo.touchWorkAbility);		

		if (m_clickMyDeskCallback != null)
			m_clickMyDeskCallback();
	}

	public void HardWorkLowRank()
	{
		// While the event story is on, the desk whose grade is the questioner grade is left alone.
		if (Singleton<GameManager>.instance.isEventStory && Singleton<GameManager>.instance.eventStoryQuestionerGrade == ownerGrade)
			return;

		GradeData gradeData = Singleton<GameManager>.instance.GetGradeData(ownerGrade);
		AttackWork(gradeData.lowRankTouchWorkAbility);
	}

	public void StartFeverTime()
	{
		// With a base speed of 1 second, the player's desk attacks every 0.5 seconds during fever
		// and the other desks every 0.4 seconds.
		if ((int)ownerGrade == Singleton<GameManager>.instance.myPlayerInfo.grade)
			m_workSpeed = Singleton<GameManager>.instance.myPlayerInfo.workSpeed * 0.5f;
		else
			m_workSpeed = Singleton<GameManager>.instance.myPlayerInfo.workSpeed * 0.4f;
	}

	public void EndFeverTime()
	{
		m_workSpeed = Singleton<GameManager>.instance.myPlayerInfo.workSpeed;
	}

	public void Clear()
	{
		m_isDoWork = false;
		m_workCount = 0;
		m_nextPosition = Vector3.zero;

		// Work objects are destroyed here, so later adds have to create new ones through
		// CreateWork.
		RemoveAllWork();

		bool isMyDeskObj = ((int)ownerGrade == Singleton<GameManager>.instance.myPlayerInfo.grade);
		EnableMyDeskObj(isMyDeskObj);		
	}
	
	public void DoWork()
	{
		if (m_isDoWork)
			return;

		if (m_workCount <= 0)
			return;

		m_time = Time.deltaTime;
		m_passTime = Time.deltaTime + m_workSpeed;

		m_isDoWork = true;
	}

	public void AddWork(eGrade seniorGrade, int count, int remainHP = -1)
	{
		// eGrade seniorGrade : 본인이 줄 탈 사람.
		int beforeCount = m_workCount;
		m_workCount += count;

		// 몇 갭 밖에 안되니깐 이벤트 걸어서 각각 사운드 재생하지 않고 여기에서 재생하자
		if ((int)ownerGrade == Singleton<GameManager>.instance.myPlayerInfo.grade && remainHP == -1)
			SoundManager.instance.PlayEffect(eEffectSoundType.AddWork);

		// Adding work stops the automatic timer; DoWork or a click has to start it again.
		m_isDoWork = false;
		for (int i = 0; i < count; ++i)
		{
			Work work = null;
			// Pooled items from index beforeCount up are reactivated before any new object is
			// made; with 2 active and 4 pooled, adding 3 reuses indexes 2 and 3 and creates one
			// more.
			if (m_workList.Count > 0 && beforeCount < m_workList.Count)
			{
				work = m_workList[beforeCount];
				work.gameObject.SetActive(true);
			}
			else
				work = CreateWork();

			work.Init(beforeCount, ownerGrade, seniorGrade, remainHP);
			SettingWorkPos(work.gameObject, beforeCount);

			++beforeCount;
		}
	}

	/// <summary>
	/// Builds a save string: the owner grade, then one ",HP=seniorGrade" entry per active item from
	/// the bottom up. It returns empty when there is no work, and only the grade when the count
	/// exceeds the pool size. Grade 2 holding items with HP 5 and 3 from grade 4 gives "2,5=4,3=4".
	/// </summary>
	public string GetWorkListStr()
	{
		// { grade = 건 잡을 사람, HP, HP, HP, ... }
		string str = string.Empty + (int)ownerGrade;

		int count = 0;
		if ((int)ownerGrade == Singleton<GameManager>.instance.myPlayerInfo.grade)
			count = Singleton<GameManager>.instance.myPlayerInfo.currWorkCount;
		else
			count = m_workCount;

		if (count <= 0)
			return string.Empty;

		for (int i=0; i<count; ++i)
		{
			if (count > m_workList.Count)
				continue;			
			
			Work work = m_workList[i];
			str += string.Format(",{0}={1}",work.HP, (int)work.seniorGrade);
		}

		return str;
	}

	/// <summary>
	/// Rebuilds the stack from a GetWorkListStr string. The leading grade token has no '=' and is
	/// skipped, and each HP=grade pair adds one item with that HP. A non-numeric part makes
	/// int.Parse throw.
	/// </summary>
	public void SetWorkListStr(string str)
	{
		// { grade = 건 잡을 사람, HP, HP, HP, ... }
		string[] splitArr = str.Split(',');	
		for (int i=0; i<splitArr.Length; ++i)
		{
			string[] data = splitArr[i].Split('=');	
			if (data.Length < 2)
				continue;

			string hpStr = data[0];
			string seniorGradeStr = data[1];

			int hp = int.Parse(hpStr);
			int seniorGrade = int.Parse(seniorGradeStr);
			AddWork((eGrade)seniorGrade, 1, hp);
		}

		// The player's desk writes the rebuilt count back into myPlayerInfo.
		if ((int)ownerGrade == Singleton<GameManager>.instance.myPlayerInfo.grade)
			Singleton<GameManager>.instance.myPlayerInfo.SetCurrWorkCount(m_workCount);
	}

	/// <summary>
	/// Returns null when the prefab can't be loaded or has no Work component; only objects that
	/// have one join the pool.
	/// </summary>
	private Work CreateWork()
	{
		m_isDoWork = false;

		Object rawObj = Resources.Load("Prefabs/Work");
		if (rawObj == null)
		{
			Debug.LogWarning("Desk:: CreateWorkObj - rawObj is Null. path: Prefabs/Work");
			return null;
		}

		GameObject workObj = Instantiate(rawObj) as GameObject;
		if (workObj == null)
		{
			Debug.LogWarning("Desk:: CreateWorkObj - workObj is Null.");
			return null;
		}

		workObj.transform.parent = workGroup.transform;

		Work work = workObj.GetComponent<Work>();
		if (work != null)		
			m_workList.Add(work);	

		return work;
	}

	/// <summary>
	/// Places an item at m_nextPosition and then advances it. x alternates between -5 for even
	/// indexes and 5 for odd ones, items at indexes 3, 6, 9 and so on are mirrored, and a random
	/// sprite from Work01 to Work05 is picked. Sprites 1 and 4 overlap the next item by 7 units:
	/// with y 0, height 20 and sprite 1, the next y is 13.
	/// </summary>
	private void SettingWorkPos(GameObject workObj, int index)
	{
		workObj.transform.localPosition = m_nextPosition;

		// 위치 처리
		bool isFlip = false;
		if (index != 0 && index % 3 == 0)
			isFlip = true;

		if (isFlip)
			workObj.transform.localScale = new Vector3(-1f, 1f, 1f);
		else
			workObj.transform.localScale = new Vector3(1f, 1f, 1f);

		UISprite uiSprite = workObj.GetComponent<UISprite>();

		int rand = Random.Range(1,6);
		uiSprite.spriteName = "Work0" + rand;
		uiSprite.MakePixelPerfect_x5();
		
		float imgBoundX = (index % 2 == 0) ? -5f : 5f;
		float imgBoundY = (rand == 1 || rand == 4) ? 7f : 0f; 

		float height = (m_nextPosition.y + uiSprite.height) - imgBoundY; 
		m_nextPosition = new Vector3(imgBoundX, height, 0f);	
	}

	private void AttackWork(int attack)
	{
		if (Singleton<GameManager>.instance.isGamePause)
			return;

		// The guard also skips the attack when the pool holds fewer items than the count, because
		// the top index would fall outside it.
		if (m_workCount <= 0 || m_workCount > m_workList.Count)
			return;

		bool isRemoveWork = m_workList[m_workCount - 1].Attack(attack);
		if (isRemoveWork)	
			RemoveWork(1);
	}

	private void RemoveWork(int count)
	{
		if (Singleton<GameManager>.instance.isGamePause)
			return;

		// Event Story
		if (Singleton<GameManager>.instance.eventStoryQuestionerGrade == ownerGrade)
			return;

		// These rewards of 1 are kept when no work object sits at the new count index.
		int rewardMoney = 1;
		int rewardExp = 1;

		if ((int)ownerGrade == Singleton<GameManager>.instance.myPlayerInfo.grade)
		{
			Singleton<GameManager>.instance.myPlayerInfo.RemoveWork(count);
			m_workCount = Singleton<GameManager>.instance.myPlayerInfo.currWorkCount;
		}
		else
		{
			Singleton<GameManager>.instance.myPlayerInfo.AddProcessingWorkCount(0.5f);			
			m_workCount -= count;
		}

		// After the count drops, index m_workCount is the item just removed. It is hidden, and
		// m_nextPosition is lowered by its height, which undoes the 7-unit overlap for sprites
		// ending in 1 or 4.
		if (m_workList.Count > 0 && m_workCount < m_workList.Count)
		{
			Work work = m_workList[m_workCount];
			work.gameObject.SetActive(false);

			rewardMoney = work.rewardMoney;
			rewardExp = work.rewardExp;

			UISprite uiSprite = work.GetComponent<UISprite>();

			float imgBoundY = (uiSprite.spriteName.EndsWith("1") || uiSprite.spriteName.EndsWith("4")) ? 7f : 0f;
			float height = (m_nextPosition.y - uiSprite.height) + imgBoundY;			
			m_nextPosition = new Vector3(m_nextPosition.x, height, 0f);			
		}		

		if (m_workCount <= 0)
			m_isDoWork = false;

		if (m_removeWorkCallback != null)
			m_removeWorkCallback((int)ownerGrade, count, m_workCount, rewardMoney, rewardExp);
	}

	private void RemoveAllWork()
	{
		for (int i=0; i<m_workList.Count; ++i)
		{
			Object.Destroy(m_workList[i].gameObject);
		}	
		m_workList.Clear();
	}

	/// <summary>
	/// Button and collider input are turned on only for the player's desk.
	/// </summary>
	private void EnableMyDeskObj(bool isMyDeskObj)
	{
		deskBtn.enabled = isMyDeskObj;
		deskBoxCollider.enabled = isMyDeskObj;

		if (gradeLabel != null)
		{
			if (isMyDeskObj)
			{
				gradeLabel.color = Color.black;
				gradeLabel.effectStyle = UILabel.Effect.Shadow;
				gradeLabel.effectColor = Color.black;
			}
			else
			{
				gradeLabel.color = Color.gray;
				gradeLabel.effectStyle = UILabel.Effect.None;							
			}
		}
	}
}
