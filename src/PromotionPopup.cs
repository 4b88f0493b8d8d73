/*
 * Promotion stand-by popup. From the moment it exists, Update flips the character between two
 * frames every 0.4 s. Init schedules everything else on fixed Invoke timers measured from the Init
 * call: the stand-by group at 1.8 s, the callback at 4 s and Close at 6.5 s.
 */
using UnityEngine;

public class PromotionPopup : UIBase
{
    public delegate void EndEffectPromotionPopupCallback();

    public UILabel standByLabel;

    public UISprite screenEffect01;
    public UISprite character;

    public GameObject standByObj;

    private EndEffectPromotionPopupCallback m_endEffectCallback;

    private int m_characterImgIndex;
    private float m_characterTime;
    private float m_characterPassTime;

    void Awake()
    {
        m_characterImgIndex = 1;
    }

    void Update()
    {
        if ( m_characterTime > m_characterPassTime )
        {
            character.spriteName = "Character_01_09_" + m_characterImgIndex;
            character.keepAspectRatio = UIWidget.AspectRatioSource.Free;
            character.MakePixelPerfect();
            character.keepAspectRatio = UIWidget.AspectRatioSource.BasedOnWidth;
            // MakePixelPerfect gives the native size, then the width is multiplied by 8 and the
            // height follows through the width-based aspect.
            character.width = character.width * 8;

            m_characterImgIndex += 1;
            if( m_characterImgIndex > 2 )
            {
                m_characterImgIndex = 1;
            }
            m_characterTime = Time.deltaTime;
            // Resetting the limit to this frame's time plus 0.4 makes each frame last about 0.4 s,
            // so the suffix alternates 1, 2, 1, and so on.
            m_characterPassTime = Time.deltaTime + 0.4f;
        }
        else
        {
            m_characterTime += Time.deltaTime;
        }
    }

    public void Init(string title, EndEffectPromotionPopupCallback callback)
    {
        standByLabel.text = title;
        m_endEffectCallback = callback;

        standByObj.SetActive(false);
        // Inactive children are included, so every sprite in the group is made transparent while
        // the group is still hidden.
        var sprites = standByObj.GetComponentsInChildren<UISprite>(true);
        foreach( var sprite in sprites )
        {
            sprite.color = new Color(1f, 1f, 1f, 0f );
        }

        screenEffect01.gameObject.SetActive(true);
        Invoke("OnFinishedScreenEffect01", 1.8f);

        Invoke("EndEffectCallback", 4f);
        Invoke("Close", 6.5f);
    }

    void OnFinishedScreenEffect01()
    {
        standByObj.SetActive(true);
        screenEffect01.color = new Color(1f, 1f, 1f, 0.9f);

        SoundManager.instance.PlayEffect(eEffectSoundType.PenWriting);
    }

    void EndEffectCallback()
    {
        if( m_endEffectCallback != null )
        {
            m_endEffectCallback();
        }
    }
}
