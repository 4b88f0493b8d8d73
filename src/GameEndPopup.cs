/*
 * Plays a timed end-of-game sequence: a background effect, a radial fill of the first icon,
 * follow-up icons, then one or four end-text sprites, after which it returns the values given to
 * Init through the callback and closes. Awake hides everything and starts the Invoke chain. Init
 * picks the text sprites by the current language and sets m_endTextIndex, the start index that
 * ShowEndText reads. Update drives the fill and hands on to ShowEndIcon, which starts the text
 * coroutine. OnClickSkip is allowed only after the fill ends; it stops the coroutine, shows all
 * texts at once and finishes early.
 */
using UnityEngine;
using System.Collections;

public class GameEndPopup : UIBase
{
    /// <summary>
    /// Receives back the exact values stored by Init, either when the text sequence ends or when
    /// the player skips.
    /// </summary>
    public delegate void EndCallback(eGameEndType _type, int _index
        , float _prevPercent, float _nextPercent, string _gradeStr, eSubGrade _subGrade, int _severancePay);

    public UISprite screenEffect01;
    public UISprite screenEffect02;
    public UIButton button;

    public GameObject volunteerObj;
    public System.Collections.Generic.List<UISprite> endIconList;
    public System.Collections.Generic.List<UISprite> endTextList;

    private eGameEndType m_type;
    private eSubGrade m_subGrade;

    /// <summary>
    /// Set while the first icon's fill is animating; Update does nothing while this is false.
    /// </summary>
    private bool m_isStartEndIconAni;
    /// <summary>
    /// Set once the fill reaches 1; OnClickSkip is ignored until then.
    /// </summary>
    private bool m_finishEndIconAni;
    /// <summary>
    /// Guards OnClickSkip so that skipping runs the callback and Close at most once.
    /// </summary>
    private bool m_isClickSkip;

    private int m_index;
    /// <summary>
    /// Index of the next end-text sprite to show: 0 for the four-part layout and 4 for the single
    /// sprite, so endTextList needs at least five entries.
    /// </summary>
    private int m_endTextIndex;

    private string m_gradeStr = string.Empty;
    private int m_severancePay;
    private float m_prevPercent;
    private float m_nextPercent;
    private EndCallback m_endCallback = null;

    /// <summary>
    /// Resets every visual to its hidden start state and schedules the sequence: ShowScreenEffect02
    /// runs at 1 s and calls OnFinishedBackgroundEffect 2.2 s later, so the fill starts about 3.2 s
    /// after creation.
    /// </summary>
    void Awake()
    {
        screenEffect01.color = new Color(1f, 1f, 1f, 0f);

        // The skip button stays disabled until Update finishes the fill.
        button.enabled = false;

        Invoke("ShowScreenEffect02", 1f);

        foreach( var d in endIconList )
        {
            d.gameObject.SetActive(false);
        }

        if( endIconList.Count > 0 )
        {
            endIconList[0].fillAmount = 0f;
        }

        if (endIconList.Count > 1 )
        {
            endIconList[1].color = new Color(1f, 1f, 1f, 0f);
        }

        foreach( var d in endTextList )
        {
            d.transform.localScale = Vector3.one;
            // Texts start fully transparent; OnClickSkip forces their alpha back to 1.
            d.color = new Color(1f, 1f, 1f, 0f);
            d.gameObject.SetActive(false);
        }

        volunteerObj.SetActive(false);
    }

    void Update()
    {
        if (m_isStartEndIconAni == false)
            return;

        // The fill grows by a fixed 0.04 per frame, so it reaches 1 after 25 frames whatever the
        // frame time.
        endIconList[0].fillAmount = endIconList[0].fillAmount + 0.04f;

        if (endIconList[0].fillAmount >= 1.0f)
        {
            m_isStartEndIconAni = false;
            m_finishEndIconAni = true;

            button.enabled = true;

            // ShowEndIcon follows 0.2 s after the fill completes.
            Invoke("ShowEndIcon", 0.2f);
        }
    }

    public void Init(eGameEndType type, int index, string gradeStr, eSubGrade subGrade, int severancePay, float prevPercenet, float nextPercent, EndCallback callback)
    {
        m_type = type;
        m_index = index;
        m_gradeStr = gradeStr;
        m_subGrade = subGrade;
        m_severancePay = severancePay;
        m_prevPercent = prevPercenet;
        m_nextPercent = nextPercent;
        m_endCallback = callback;

        // The end type's numeric value selects the retirement data, whose localized path names the
        // text sprite or sprites.
        RetirementData data = GameManager.instance.GetRetirementData((int)type);
        string path = LocalizeManager.instance.Get(data.gameEndTextImgPath);

        switch( LocalizeManager.instance.currLanguage )
        {
            case LocalizeManager.eLanguageType.Japanese:
            case LocalizeManager.eLanguageType.ChineseSimplified:
            case LocalizeManager.eLanguageType.ChineseTraditional:
                m_endTextIndex = 0;

                // For these languages the path is a format string: {0} is filled with 1 to 4,
                // giving four sprites in endTextList[0..3].
                for( int i = 0; i < 4; ++i )
                {
                    var endTextObj = endTextList[i];
                    endTextObj.spriteName = string.Format(path, i + 1);
                    // Aspect is freed so MakePixelPerfect can take the sprite's native size, then
                    // locked to width so that setting width to 192 scales the height with it.
                    endTextObj.keepAspectRatio = UIWidget.AspectRatioSource.Free;
                    endTextObj.MakePixelPerfect();
                    endTextObj.keepAspectRatio = UIWidget.AspectRatioSource.BasedOnWidth;
                    endTextObj.width = 192;
                }
                break;

            default:
                // Other languages use one sprite at index 4, sized by MakePixelPerfect_x5 and
                // capped at 600 wide.
                m_endTextIndex = 4;
                var endText = endTextList[4];
                endText.spriteName = path;
                endText.MakePixelPerfect_x5();
                if( endText.width > 600 )
                {
                    endText.width = 600;
                }

                break;
        }
    }

    /// <summary>
    /// Skip acts only once, and only after the fill has finished.
    /// </summary>
    public void OnClickSkip()
    {
        if (m_isClickSkip)
            return;

        if (m_finishEndIconAni == false)
            return;

        m_isClickSkip = true;
        m_isStartEndIconAni = false;

        // Stopping the coroutine by name keeps it from later firing the callback and Close a
        // second time.
        StopCoroutine("ShowEndText");

        // Mirrors Init's language split: every text sprite for that language is shown at once,
        // with its TweenScale disabled and its alpha set to 1.
        switch ( LocalizeManager.instance.currLanguage )
        {
            default:
                {
                    var endTextObj = endTextList[4];

                    if (endTextObj != null)
                    {
                        var tweenScale = endTextObj.GetComponent<TweenScale>();
                        if( tweenScale != null )
                        {
                            tweenScale.enabled = false;
                        }
                        endTextObj.color = new Color(1f, 1f, 1f, 1f);
                        endTextObj.gameObject.SetActive(true);
                    }
                }
                break;
            case LocalizeManager.eLanguageType.Japanese:
            case LocalizeManager.eLanguageType.ChineseSimplified:
            case LocalizeManager.eLanguageType.ChineseTraditional:
                for (int i = 0; i < 4; ++i)
                {
                    var endTextObj = endTextList[i];

                    if (endTextObj == null)
                        continue;

                    var tweenScale = endTextObj.GetComponent<TweenScale>();
                    if (tweenScale != null)
                    {
                        tweenScale.enabled = false;
                    }
                    endTextObj.color = new Color(1f, 1f, 1f, 1f);
                    endTextObj.gameObject.SetActive(true);
                }
                break;
        }
        

        // Uses the same callback and arguments as the end of ShowEndText, then closes.
        if (m_endCallback != null)
            m_endCallback(m_type, m_index, m_prevPercent, m_nextPercent, m_gradeStr, m_subGrade, m_severancePay);

        Close();
    }

    void ShowScreenEffect02()
    {
        screenEffect02.gameObject.SetActive(true);

        Invoke("OnFinishedBackgroundEffect", 2.2f);
    }

    /// <summary>
    /// Shows the volunteer object for voluntary retirement and the second icon otherwise, then
    /// schedules ShowEndIcon03 in 1 s and starts the text coroutine.
    /// </summary>
    void ShowEndIcon()
    {
        if (m_type == eGameEndType.VolunteeredRetirement)
        {
            volunteerObj.SetActive(true);
        }
        else
        {
            endIconList[1].gameObject.SetActive(true);
        }

        Invoke("ShowEndIcon03", 1.0f);

        StartCoroutine("ShowEndText");
    }

    /// <summary>
    /// Each run waits 0.5 s, plays the text sound, shows the sprite at m_endTextIndex and advances
    /// the index. It then either starts a fresh run for the next sprite or, after the last one,
    /// waits 5 s, fires the callback and closes. Example: the four-part layout shows indexes 0 to 3
    /// about 0.5 s apart. The single layout starts at 4 and becomes 5, and 5 &lt; 1 fails, so it
    /// goes straight to the 5 s wait.
    /// </summary>
    IEnumerator ShowEndText()
    {
        yield return new WaitForSeconds(0.5f);

        SoundManager.instance.PlayEffect(eEffectSoundType.GameEndText);

        var endTextObj = endTextList[m_endTextIndex];
        endTextObj.gameObject.SetActive(true);

        ++m_endTextIndex;

        int count = 0;
        switch( LocalizeManager.instance.currLanguage )
        {
            case LocalizeManager.eLanguageType.Japanese:
            case LocalizeManager.eLanguageType.ChineseSimplified:
            case LocalizeManager.eLanguageType.ChineseTraditional:
                count = 4;
                break;

            default:
                count = 1;
                break;
        }

        if ( m_endTextIndex < count )
        {
            StartCoroutine("ShowEndText");
        }
        else
        {
            yield return new WaitForSeconds(5f);

            if (m_endCallback != null)
                m_endCallback(m_type, m_index, m_prevPercent, m_nextPercent, m_gradeStr, m_subGrade, m_severancePay);

            Close();
        }
    }

    /// <summary>
    /// Shows the third icon; for voluntary retirement it activates the volunteer object again
    /// instead.
    /// </summary>
    void ShowEndIcon03()
    {
        if (m_type == eGameEndType.VolunteeredRetirement)
        {
            volunteerObj.SetActive(true);
        }
        else
        {
            endIconList[2].gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Ends the background effect and starts the fill that Update animates.
    /// </summary>
    void OnFinishedBackgroundEffect()
    {
        SoundManager.instance.PlayEffect(eEffectSoundType.PromotionFail);

        screenEffect02.gameObject.SetActive(false);
        endIconList[0].gameObject.SetActive(true);
        m_isStartEndIconAni = true;
    }
}
