/*
 * Plays a timed fever-time banner sequence through chained Invoke calls. The tween's start is
 * moved 1000 units to the right, effects and sounds play, the backdrop dims, and the banner slides
 * away before the popup closes. Counting from Awake, the steps fire at about 1, 1.9, 3.2, 4.7 and
 * 5.7 seconds.
 */
using UnityEngine;

public class FeverTimePopup : UIBase
{
    public UISprite screenEffect01;
    public UISprite screenEffect02;

    public UISprite m_blackBack;
    public UISprite m_img;
    public TweenPosition m_tp;

    void Awake()
    {
        Vector3 fromPosition = m_tp.from;
        fromPosition.x       = 1000;
        m_tp.from            = fromPosition;

        screenEffect01.gameObject.SetActive(true);
    
        m_tp.transform.localPosition = m_tp.from;

        Invoke("ShowScreenEffect02", 1f);       
    }

    public void Start()
    {
        // The sprite name comes from localization, so each language selects its own text image;
        // its width is capped at 700 after pixel-perfect sizing.
        m_img.spriteName = Singleton<LocalizeManager>.instance.Get("Img_FeverTimeText");
        m_img.MakePixelPerfect_x5();

        if (m_img.width > 700)
        {
            m_img.width = 700;
        }
    }

    private void ShowScreenEffect02()
    {
        SoundManager.instance.PlayEffect(eEffectSoundType.EmployerAppear);

        screenEffect02.gameObject.SetActive(true);

        Invoke("OnFinishedScreenEffect", 2.2f);

        Invoke("PlayEmployeeApperEffect", 0.9f);        
    }

    private void PlayEmployeeApperEffect()
    {
        SoundManager.instance.PlayEffect(eEffectSoundType.EmployerAppear);        
    }

    private void OnFinishedScreenEffect()
    {
        SoundManager.instance.PlayBGM(eSceneType.StartMenu);    // Play Start Menu

        screenEffect01.gameObject.SetActive(false);
        screenEffect02.gameObject.SetActive(false);

        m_blackBack.color = new Color(1, 1, 1, 0.8f);
        
        Invoke("ReverseTweenPosition", 1.5f);
    }

    private void ReverseTweenPosition()
    {
        // The start is rebuilt as (-1000, 0, 0) and the tween is reversed with no delay, so the
        // banner moves from its end position toward the left.
        m_tp.from = Vector3.zero;

        Vector3 fromPosition = m_tp.from;
        fromPosition.x       = -1000;
        m_tp.from            = fromPosition;

        m_tp.delay = 0;
        m_tp.PlayReverse();

        Invoke("Close", 1); ;     
    }
}
