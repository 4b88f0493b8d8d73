/*
 * Shows a loading screen between two scenes, using the previous and next scene numbers stored in
 * GameManager. Start clears cached data, unused memory and popups, fades the old background music
 * and shows a random localized tip. Update counts roughly one-second ticks, and once a random
 * count of 4 to 6 is reached it stops the old music and loads the next scene. Meanwhile it flips
 * one randomly chosen character between two sprite frames every 0.4 seconds.
 */
using UnityEngine;
using System;
using UnityEngine.SceneManagement;

public class Loading : UIBase
{
	public UILabel textLabel;
	public UILabel versionLabel;
	public UILabel loadingLabel;

	public UISprite character;
	string[] m_charArr = new string[] { "Character_01_01", "Character_01_02", "Character_01_03", "Character_01_04", "Character_01_05", "Character_01_06", "Character_01_07", "Character_01_08", "Character_01_09",
		"Character_02_01", "Character_02_02", "Character_02_03", "Character_02_04", "Character_02_05", "Character_02_06", "Character_02_07",
		"Character_03_01", "Character_03_02", "Character_03_03", "Character_03_04", "Character_03_05", "Character_03_06", "Character_03_07", "Character_03_08",
		"Character_04_01", "Character_04_02", "Character_04_03"};

	eSceneType m_prevScene;
	eSceneType m_nextScene;
	int m_count;
	int m_checkCount;
	int m_characterImgNum;
	int m_characterImgIndex;

	float m_time;
	float m_passTime;
	float m_characterTime;
	float m_characterPassTime;

	void Awake()
	{
		m_characterImgIndex = 1;
		// The character is picked once and kept for the whole screen; only the frame suffix
		// changes later.
		m_characterImgNum = UnityEngine.Random.Range(0, m_charArr.Length);
		character.spriteName = m_charArr[m_characterImgNum] + "_" + "1";
		character.MakePixelPerfect_x5();
		character.transform.localScale = new Vector3(2, 2, 2);

		versionLabel.text = string.Format("v.{0}", Application.version);
	}

	public void Start()
	{
		m_prevScene = (eSceneType)Singleton<GameManager>.instance.prevSceneNum;
		m_nextScene = (eSceneType)Singleton<GameManager>.instance.nextSceneNum;

		// The integer overload excludes the upper bound, so this gives 4, 5 or 6 ticks.
		m_checkCount = UnityEngine.Random.Range(4, 7);
		m_passTime = 1f;
		Caching.CleanCache();
		System.GC.Collect();
		Resources.UnloadUnusedAssets();
		Singleton<PopupManager>.instance.Clear();

		SoundManager.instance.StartVolumeDownBGM(m_prevScene, 0f, 1f);

		// Adding 1 keeps the last tip reachable: with loadingTextCount 12, textNum is 1 to 12,
		// giving keys LoadingText01 to LoadingText12.
		int textNum = UnityEngine.Random.Range(1, Singleton<GameManager>.instance.etcData.loadingTextCount + 1);
		textLabel.text = Singleton<LocalizeManager>.instance.Get(string.Format("LoadingText{0:00}", textNum));
		loadingLabel.text = Singleton<LocalizeManager>.instance.Get("Loading");
	}

	void Update()
	{
		// The first tick comes after one second (Start sets m_passTime), and each tick restarts the
		// window at about one second.
		if (m_time > m_passTime)
		{
			m_count++;
			if (m_count >= m_checkCount)
			{
				SoundManager.instance.StopBGM(m_prevScene);
				SceneManager.LoadScene((int)m_nextScene);
			}

			// Both values start from this frame's delta, so the next tick needs about one more
			// second of accumulated time.
			m_time = Time.deltaTime;
			m_passTime = Time.deltaTime + 1;
		}
		else
		{
			m_time += Time.deltaTime;
		}

		if (m_characterTime > m_characterPassTime)
		{
			character.spriteName = m_charArr[m_characterImgNum] + "_" + m_characterImgIndex;
			character.MakePixelPerfect_x5();
			character.transform.localScale = new Vector3(2, 2, 2);
			// The index alternates 1, 2, 1, and so on; the first swap sets frame 1 again, as Awake
			// did.
			m_characterImgIndex++;
			if (m_characterImgIndex > 2)
				m_characterImgIndex = 1;
			
			m_characterTime = Time.deltaTime;
			m_characterPassTime = Time.deltaTime + 0.4f;
		}
		else
		{
			m_characterTime += Time.deltaTime;
		}
	}
}
