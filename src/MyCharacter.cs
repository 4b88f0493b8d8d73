/*
 * Shows the player's own character, choosing its image from the current grade or sub grade and
 * starting its frame animation after a random delay. A click lights a fire effect for half a
 * second. The event story icon, once turned on, reports its story index and image path through the
 * callback when clicked. The character sits either in a slot shifted 80 units to the right or in
 * its own slot, and only in its own slot does Update play the hard-work animation while the player
 * has work.
 */
using UnityEngine;

public class MyCharacter : CharacterBase
{
	[HideInInspector]
	public delegate void ClickEventStoryCallback(int _eventStoryIndex, string _imgPath);

	public UISprite fireEffectSprite;
	public UISprite eventSprite;

	private const float FIRE_TIME_GAB = 0.5f;

	private bool m_isMyPosition				 = false;
	private bool m_isClickMyChar			 = false;
	private int m_eventStoryIndex			 = 0;
	private float m_time					 = 0f;
	private float m_passTime				 = 0f;
	private ClickEventStoryCallback m_clickEventStoryCallback = null;

	protected override void Awake()
	{
		m_charSprite = transform.GetComponent<UISprite>();
		m_charCA = transform.GetComponent<CharacterAnimation>();

		RefreshCharSprite();
	}

	private void Update()
	{
		if (m_isMyPosition && Singleton<GameManager>.instance.myPlayerInfo.currWorkCount > 0)
			ShowHardWorkAni();

		if (!m_isClickMyChar)
			return;

		if (m_time > m_passTime)
		{
			fireEffectSprite.gameObject.SetActive(false);
			m_isClickMyChar = false;
		}
		else
		{
			m_time += Time.deltaTime;
		}		
	}

	public void SetClickEventStoryCallback(ClickEventStoryCallback callback)
	{
		m_clickEventStoryCallback = callback;
	}

	public void RefreshCharSprite()
	{
		if (Singleton<GameManager>.instance.myPlayerInfo.subGrade == eSubGrade.None)
		{
			GradeData gradeData = Singleton<GameManager>.instance.GetMyGradeData();
			// Image paths are format strings: filling in "01" and adding "_1" gives the first
			// frame's sprite name, and the path alone serves as the animation prefix.
			m_charImgPath = string.Format(gradeData.imgPath, "01");
		}
		else
		{
			SubGradeData subGradeData = Singleton<GameManager>.instance.GetCurrSubGradeData();
			m_charImgPath = string.Format(subGradeData.imgPath, "01");
		}
		
		m_charSprite.spriteName = m_charImgPath + "_1";
		m_charSprite.MakePixelPerfect_x5();					

		m_charCA.enabled = false;
		eventSprite.gameObject.SetActive (false);
		
		// The animation stays off until Invoke calls StartCharacterAnimation, between 0 and 1
		// seconds later.
		float randTime = Random.Range(0f, 1f);
		Invoke("StartCharacterAnimation", randTime);	
	}

	public void OnClickMyCharacter()
	{
		if (Singleton<GameManager>.instance.isGamePause)
			return;			
		
		if (Singleton<GameManager>.instance.isGameEnd)
			return;
		
		// Clicks made while the effect is showing are ignored, so the timer is not extended.
		if (!m_isClickMyChar)
		{			
			m_isClickMyChar = true;
			m_time = Time.deltaTime;
			m_passTime = Time.deltaTime + FIRE_TIME_GAB;	

			fireEffectSprite.gameObject.SetActive(true);
			SoundManager.instance.PlayEffect(eEffectSoundType.Burning);
		}		
	}

	public void OnClickEventStory()
	{
		if (!Singleton<GameManager>.instance.isEventStory)
			return;

		// The event flag is cleared before the callback runs, so a second click does nothing.
		Singleton<GameManager>.instance.SetEventStory(false);
		eventSprite.gameObject.SetActive(false);

		if (m_clickEventStoryCallback != null)
			m_clickEventStoryCallback(m_eventStoryIndex, m_charImgPath);
	}	

	public void MovePostion(int index)
	{
		if (Singleton<GameManager>.instance.isGameEnd)
			return;

		// Slot indexes are 1-based: 1 maps to charPosArr[0], and 0 or any value past the end of
		// the array is ignored.
		if (index == 0 || index > Singleton<GameManager>.instance.charPosArr.Length)
			return;

		m_isMyPosition = false;
		Vector3 pos = Singleton<GameManager>.instance.charPosArr[index-1];
		pos.x += 80;
		transform.localPosition = pos;
	}

	public void MoveMyPosition(int index)
	{
		if (Singleton<GameManager>.instance.isGameEnd)
			return;

		if (index == 0 || index > Singleton<GameManager>.instance.charPosArr.Length)
			return;

		m_isMyPosition = true;
		transform.localPosition = Singleton<GameManager>.instance.charPosArr[index-1];		
	}

	public void StartFeverTime()
	{
		eventSprite.gameObject.SetActive(false);
	}

	public void EndFeverTime()
	{
	}

	public void ChangeEventStroyState(int eventStoryIndex)
	{
		m_eventStoryIndex = eventStoryIndex;
		Singleton<GameManager>.instance.SetEventStory(true);
		eventSprite.gameObject.SetActive(true);
	}

	private void StartCharacterAnimation()
	{
		m_charCA.enabled = true;
		m_charCA.namePrefix = m_charImgPath;
	}
}
