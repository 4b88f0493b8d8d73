/*
 * Promotion-success popup. Init fills the texts and the character image path, then the same timed
 * reveal as the failure popup runs: the second effect after 1 s, then the popup group and the
 * success sound 2.2 s later. Update animates the character by alternating the sprite suffixes _1
 * and _2 every 0.4 s.
 */
using UnityEngine;

public class PromotionSuccessPopup : UIBase
{
    public UILabel titleLabel;
    public UILabel descLabel;
    public UILabel charInfoLabel;
    public UISprite character;

    public UISprite screenEffect01;
    public UISprite screenEffect02;
    public GameObject popupGroup;

    private int m_characterImgIndex;
    private float m_characterTime;
    private float m_characterPassTime;

    private string m_characterImgPath = string.Empty;

    void Awake()
    {
        m_characterImgIndex = 1;

        popupGroup.SetActive(false);
    }

    void Update()
    {
        if (m_characterTime > m_characterPassTime)
        {
            // Before Init the path is empty, so the sprite name would be just "_1" or "_2".
            character.spriteName = m_characterImgPath + "_" + m_characterImgIndex;
            character.MakePixelPerfect_x5();
            // The scale is set to 2 after each MakePixelPerfect_x5 call, so every frame change
            // ends at the same doubled scale.
            character.transform.localScale = new Vector3(2f, 2f, 2f);

            m_characterImgIndex += 1;
            if (m_characterImgIndex > 2)
            {
                m_characterImgIndex = 1;
            }
            m_characterTime = Time.deltaTime;
            m_characterPassTime = Time.deltaTime + 0.4f;
        }
        else
        {
            m_characterTime += Time.deltaTime;
        }
    }

    public void Init(string title, string desc, string charInfo, string imgPath)
    {
        titleLabel.text = title;
        descLabel.text = desc;
        charInfoLabel.text = charInfo;

        // imgPath must contain a {0} placeholder, which is filled with "01". Example: "Char_{0}"
        // becomes "Char_01", and the frames then add _1 or _2.
        m_characterImgPath = string.Format(imgPath, "01");

        screenEffect01.gameObject.SetActive(true);

        Invoke("ShowScreenEffect02", 1f);
    }

    void ShowScreenEffect02()
    {
        screenEffect02.gameObject.SetActive(true);
        Invoke("OnFinishedScreenEffect02", 2.2f);
    }

    void OnFinishedScreenEffect02()
    {
        screenEffect02.gameObject.SetActive(false);
        popupGroup.SetActive(true);

        SoundManager.instance.PlayEffect(eEffectSoundType.PromotionSuccess);
    }
}
