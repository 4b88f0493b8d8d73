using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Scrolls the backdrop pieces and plays ambient sounds. Each sound has its own per-second counter
/// and a random threshold.
/// </summary>
public class SkyBackground : MonoBehaviour
{
    public List<GameObject> backList;                // 배경 Object List

    private int m_birdCount = 0;                     // 새소리 시간 규칙성
    private int m_penWritingCount = 0;               // 펜필기 소리 시간 규칙성

    private int m_chairCount = 0;                    // 의자소리(0, 1, 2) 시간 규칙성
    private int m_paperTurnCount = 0;                // 종이소리(0, 1, 2) 시간 규칙성
    private int m_carHornCount = 0;                  // 자동차 경적소리(0, 1, 2) 시간 규칙성
    private int m_carPassingCount = 0;               // 지나가는 자동차소리(0, 1) 시간 규칙성
       
    private float m_time; // 내부 시간 update를 받아옴
    private float m_passTime; // 기준이되는 내부 시간 
    private float m_birdRandomTime = 0;              // 새소리 random 시간 checker
    private float m_penWritingRandomTime = 0;        // 펜필기 소리 random 시간 checker
    private float m_chairTime = 0;                   // 의자소리(0, 1, 2) random 시간 checker
    private float m_paperTurnTime = 0;
    private float m_carHornTime = 0;                 // 자동차 경적소리(0, 1, 2) random 시간 checker
    private float m_carPassingTime = 0;              // 지나가는 자동차소리(0, 1) random 시간 checker
    void Start()
    {
        // m_time gathers frame time until it passes m_passTime, giving one tick about once a
        // second.
        m_time = Time.deltaTime; 
        m_passTime = Time.deltaTime + 1; // 기준이 되는 시간은 현재시간 + 1로

        m_birdCount = 0;                                                
        // The first thresholds are shorter than the later ones, so each sound first plays sooner
        // than its usual interval. For example, birds first play after 10–20 s and then every
        // 20–25 s.
        m_birdRandomTime = Random.Range(10f, 20f);                      // 10~20초 사이 랜덤으로 재생하기위해서 설정

        m_penWritingCount = 0;
        m_penWritingRandomTime = Random.Range(15f, 25f);                // 15~25초 사이 랜덤으로 재생

        m_chairCount = 0;
        m_chairTime = Random.Range(25f, 35f);                           // 25~35초 사이 랜덤 재생

        m_paperTurnCount = 0;
        m_paperTurnTime = Random.Range(35f, 40f);                       // 35~40초 사이 랜덤 재생

        m_carHornCount = 0;
        m_carHornTime = Random.Range(40f, 50f);                         // 40~50초 사이 랜덤 재생

        m_carPassingCount = 0;
        m_carPassingTime = Random.Range(50f, 60f);                      // 50~60초 사이 랜덤 재생
    }

    void Update()
    {
        // 게임이 중지되었으면
        if (Singleton<GameManager>.instance.isGamePause == true)
        {
            // Returning before the scroll and the timer freezes the backdrop, and pause time never
            // counts toward sounds.
            return;
        }
        if (Singleton<GameManager>.instance.isGameEnd == true)
        {
            return;
        }

        // 배경의 x좌표를 일정 조정 후 이동
        float finiPositionX = -4470f;

        foreach (var back in backList)
        {
            if (back.transform.localPosition.x < finiPositionX)
            {
                // A piece that goes past -4470 jumps to +4470, so pieces spaced across that span
                // loop without a gap.
                back.transform.localPosition = new Vector3(4470, back.transform.localPosition.y);
            }

            Vector3 position = back.transform.localPosition;

            // 배경 이동 속도 조정
            position.x += -0.4f;
            back.transform.localPosition = position;
        }

        // Runs about once a second. Counters are in whole ticks, so a threshold of 20.3 fires on
        // tick 21.
        if (m_time > m_passTime) // 현재 시간이 m_passTime(기준 시간 현재 + 1)이면 
        {
            // The tick restarts from this frame's deltaTime rather than carrying over the excess,
            // so ticks drift slightly past one second.
            m_time = Time.deltaTime;
            m_passTime = Time.deltaTime + 1;

            // 새소리 한 번 재생 후 with 재생한 후의 새소리 시간을 랜덤으로 설정  
            if (m_birdCount > m_birdRandomTime)
            {
                PlayBirdEffect();
                m_birdCount = 0;
                m_birdRandomTime = Random.Range(20f, 25f);
            }

            if (m_penWritingCount > m_penWritingRandomTime)
            {
                PlayPenWritingEffect();
                m_penWritingCount = 0;
                m_penWritingRandomTime = Random.Range(25f, 30f);
            }

            if (m_chairCount > m_chairTime)
            {
                PlayChairEffect();
                m_chairCount = 0;
                m_chairTime = Random.Range(30f, 35f);
            }

            if(m_paperTurnCount > m_paperTurnTime)
            {
                PlayPaperTurnEffect();
                m_paperTurnCount = 0;
                m_paperTurnTime = Random.Range(35f, 40f);
            }

            if (m_carHornCount > m_carHornTime)
            {
                PlayCarHornEffect();
                m_carHornCount = 0;
                m_carHornTime = Random.Range(50f, 55f);
            }

            if (m_carPassingCount > m_carPassingTime)
            {
                PlayCarPassingEffect();
                m_carPassingCount = 0;
                m_carPassingTime = Random.Range(60f, 65f);
            }


            // Counters grow after the checks, so a sound reset to 0 this tick counts 1 on the
            // next.
            m_birdCount++; // 새 소리 1씩 증가시킴
            m_penWritingCount++;
            m_carPassingCount++;
            m_chairCount++;
            m_carHornCount++;
            m_paperTurnCount++;
        }
        else
        {
            m_time += Time.deltaTime;
        }
    }

    void PlayBirdEffect()
    {
        SoundManager.instance.PlayEffect(eEffectSoundType.MorningBird);
    }

    void PlayPenWritingEffect()
    {
        SoundManager.instance.PlayEffect(eEffectSoundType.PenWriting); // Writing Sound
    }

    void PlayChairEffect()
    {
        // The count when the threshold is crossed picks the variant, so the random threshold also
        // randomizes which chair sound plays.
        int modVal = m_chairCount % 3;
        if (modVal == 0)
        {
            SoundManager.instance.PlayEffect(eEffectSoundType.Chair1);
        }
        else if (modVal == 1)
        {
            SoundManager.instance.PlayEffect(eEffectSoundType.Chair2);
        }
        else
        {
            SoundManager.instance.PlayEffect(eEffectSoundType.Chair3);
        }
    }

    void PlayPaperTurnEffect()
    {
        int modVal = m_paperTurnCount % 3;
        if (modVal == 0)
        {
            SoundManager.instance.PlayEffect(eEffectSoundType.PaperTurn1);
        }
        else if (modVal == 1)
        {
            SoundManager.instance.PlayEffect(eEffectSoundType.PaperTurn2);
        }
        else
        {
            SoundManager.instance.PlayEffect(eEffectSoundType.PaperTurn3);
        }
    }

    void PlayCarHornEffect()
    {
        int modVal = m_carHornCount % 3;
        if (modVal == 0)
        {
            SoundManager.instance.PlayEffect(eEffectSoundType.CarHorn1);
        }
        else if (modVal == 1)
        {
            SoundManager.instance.PlayEffect(eEffectSoundType.CarHorn2);
        }
        else
        {
            SoundManager.instance.PlayEffect(eEffectSoundType.CarHorn3);
        }
    }

    void PlayCarPassingEffect()
    {
        int modVal = m_carPassingCount % 2;
        if (modVal == 0)
        {
            SoundManager.instance.PlayEffect(eEffectSoundType.CarPassing1);
        }
        else if (modVal == 1)
        {
            SoundManager.instance.PlayEffect(eEffectSoundType.CarPassing2);
        }
    }
}
