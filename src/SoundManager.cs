/*
 * Unity component that survives scene loads and publishes itself through a static instance set in
 * Awake. Awake adds one looping AudioSource per scene type for background music. Effect sounds
 * share the AudioSources that were already on the object, using clips that Start loads from
 * Resources/Sound. Each effect type is bound to one of those sources on its first play and reuses
 * it until every source is taken; then all bindings are cleared and assignment restarts at the
 * first source. Playback is gated by the GameManager sound setting, and a fade coroutine lowers a
 * BGM step by step until it reaches zero or PlayBGM raises it again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SoundManager : MonoBehaviour {

	static SoundManager _instance;
	public static SoundManager instance
	{
		get
		{
			return _instance;
		}	
	}

	int m_soundIndex;
    AudioSource[] m_bgm;
    AudioSource[] m_soundArr;
    /// <summary>
    /// Effect type index mapped to the index in m_soundArr of the source bound to it.
    /// </summary>
    Dictionary<int, int> m_soundPool = new Dictionary<int, int>();
	List<AudioClip> m_clipList = new List<AudioClip>();
	
	void Awake()
	{
		_instance = this;
		m_soundIndex = 0;
		
		// Read before SettingBGM adds the BGM sources, so the effect sources exclude them.
		m_soundArr = GetComponents<AudioSource>();

		SettingBGM();

		DontDestroyOnLoad(gameObject);
	}

	void Start()
	{
		for (int i = 0; i < (int)eEffectSoundType.Count; i++)
		{
			// The Count check never fires inside this loop; None is skipped, so clip for enum value
			// n sits at index n - 1.
			if (i == (int)eEffectSoundType.None || i == (int)eEffectSoundType.Count)
				continue;

			eEffectSoundType type = (eEffectSoundType)i;
			AudioClip clip = Resources.Load("Sound/" + type.ToString()) as AudioClip;
			m_clipList.Add(clip);
		}
	}

    void SettingBGM()
    {
        m_bgm = new AudioSource[(int)eSceneType.Count];

        for (int i = 0; i < m_bgm.Length; i++)
        {
            // BGM 객체 생성
            m_bgm[i] = gameObject.AddComponent<AudioSource>();

            // BGM 소리 설정
            string path = string.Empty;
            switch ((eSceneType)i)
            {
                case eSceneType.StartMenu:
                    path = "Sound/StartMenuBGM";
                    m_bgm[i].volume = 0.5f;
                    break;
                case eSceneType.Opening:
                    path = "Sound/OpeningBGM";
                    m_bgm[i].volume = 0.6f;
                    break;
                case eSceneType.GameMain:
                    path = "Sound/GameMainBGM";
                    m_bgm[i].volume = 0.8f;
                    break;
            }
            m_bgm[i].loop = true;
            m_bgm[i].clip = Resources.Load(path) as AudioClip;
        }
    }

    public void PlayBGM(eSceneType sceneType)
    {
		if (Singleton<GameManager>.instance.settingSound == false)
			return;

        AudioSource bgm = m_bgm[(int)sceneType];
        bgm.Play();

        // Restoring the per-scene volume here undoes any fade, and VolumeDownBGM watches for
        // exactly this rise to stop.
        switch (sceneType)
        {
            case eSceneType.StartMenu:
                bgm.volume = 0.5f;
                break;
            case eSceneType.Opening:
                bgm.volume = 0.6f;
                break;
            case eSceneType.GameMain:
                bgm.volume = 0.8f;
                break;
        }
    }

    public void StopBGM(eSceneType sceneType)
    {
        AudioSource bgm = m_bgm[(int)sceneType];
        bgm.Stop();
    }

    bool SetBGMVolumeDown(eSceneType sceneType)
    {
        AudioSource bgm = m_bgm[(int)sceneType];
        // Each call lowers the volume by 0.05, so a fade from 0.8 takes roughly 16 steps before a
        // call finds it silent and returns true.
        if (bgm.volume <= 0.0f)
            return true;

        bgm.volume -= 0.05f;
        return false;
    }

	public void PlayEffect(eEffectSoundType type)
	{
        if (Singleton<GameManager>.instance.settingSound == false)
            return;

        int index = (int)type;

        // An already bound type replays its own source, restarting its clip if it is still
        // playing.
        if (m_soundPool.ContainsKey(index))
        {
            int i = m_soundPool[index];
            if (i >= m_soundArr.Length)
                return;

            AudioSource sound = m_soundArr[i];
            sound.volume = 0.4f;
            sound.Play();
        }

        else
        {
            // With 3 sources, the 4th distinct type clears all bindings and takes source 0;
            // earlier types rebind on their next play.
            if (m_soundIndex >= m_soundArr.Length)
            {
                m_soundIndex = 0;
                m_soundPool.Clear();
            }

            // Catches an object with no effect AudioSources, where even index 0 is out of range.
            if (m_soundIndex >= m_soundArr.Length)
                return;

            // Type n uses the clip at n - 1 because Start skips None.
            if (index - 1 >= m_clipList.Count)
                return;

            AudioSource sound = m_soundArr[m_soundIndex];
            sound.volume = 0.4f;
            sound.clip = m_clipList[index - 1];
            sound.Play();

            m_soundPool.Add(index, m_soundIndex);
            ++m_soundIndex;
        }
	}

    public void StartVolumeDownBGM(eSceneType sceneType, float pauseTime, float repeatTime)
    {
        StartCoroutine(VolumeDownBGM(sceneType, pauseTime, repeatTime));
    }

    IEnumerator VolumeDownBGM(eSceneType sceneType, float pauseTime, float repeatTime)
    {
        // Only the first step waits pauseTime; later steps restart with 0 and wait repeatTime.
        yield return new WaitForSeconds(pauseTime);

        bool isSuccess = SetBGMVolumeDown(sceneType);
        if (isSuccess)
            yield break;

        // Volume after this step, compared again once the wait is over.
        float volume = m_bgm[(int)sceneType].volume;
        yield return new WaitForSeconds(repeatTime);
        // A PlayBGM meanwhile (its scene loaded again) set the volume back up: the fade is over.
        if (m_bgm[(int)sceneType].volume > volume)
            yield break;
        StartCoroutine(VolumeDownBGM(sceneType, 0.0f, repeatTime));
    }
}
