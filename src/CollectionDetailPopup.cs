/*
 * Shows one collection entry in detail: a title, a description, an optional sub-description and
 * either an animated character for Grade or a still ending image for Retirement. Init stores the
 * type and fills the view; Update then animates the character, but only for the Grade type.
 */
using UnityEngine;

public class CollectionDetailPopup : UIBase {

    public GameObject oneGroup;
    public GameObject twoGroup;

    public UILabel titleLabel;

    public UILabel descriptionLabel;
    public UILabel descriptionLabel2;
    public UILabel subDescLabel;

    public UISprite character;

    public UISprite endingImg;

    private eCollectionButtonType m_type;

	private int m_characterImgIndex;
	private float m_characterTime;
	private float m_characterPassTime;
	private string m_characterImgPath = string.Empty;

	// Use this for initialization
	void Awake() {
		m_characterImgIndex = 1;
	}
	
	// Update is called once per frame
	void Update() {
		// Retirement entries use a still image, so only Grade runs the frame loop.
		if (m_type != eCollectionButtonType.Grade) {
			return;
		}

		// Both timers start at zero, so the first frame only adds time; the frames then alternate
		// between path_1 and path_2 every 0.4 seconds, drawn at double scale after
		// MakePixelPerfect_x5.
		if (m_characterTime > m_characterPassTime) {
			character.spriteName = m_characterImgPath + "_" + m_characterImgIndex;
			character.MakePixelPerfect_x5();
			character.transform.localScale = new Vector3(2f, 2f, 2f);

			m_characterImgIndex += 1;
			// Example: index 1 shows _1 and becomes 2, shows _2 and becomes 3, which wraps back to
			// 1.
			if (m_characterImgIndex > 2) {
				m_characterImgIndex = 1;
			}

			m_characterTime = Time.deltaTime;
			m_characterPassTime = Time.deltaTime + 0.4f;
		}
		else {
			m_characterTime += Time.deltaTime;
		}
	}

	public void Init( eCollectionButtonType type, int index, string title, string desc, string subDusc ) {
        SoundManager.instance.PlayEffect( eEffectSoundType.PopupOpen );

		m_type = type;

		// Both images are hidden first so that only the one for the type is shown; a type other
		// than Grade or Retirement leaves both hidden and no text group chosen.
		character.gameObject.SetActive(false);
        endingImg.gameObject.SetActive(false);

		titleLabel.text = title;
		switch (m_type) {
			case eCollectionButtonType.Grade: {
				m_characterImgPath = Singleton<GameManager>.instance.GetCharacterImgPath(index);
				character.gameObject.SetActive(true);

                // With no sub-description the single-text group holds desc and the sub label is
                // hidden; otherwise the two-text group shows desc in descriptionLabel2 with the
                // sub label below it.
                if ( string.IsNullOrEmpty( subDusc ) == true ) {
                    oneGroup.SetActive( true );
                    twoGroup.SetActive( false );

                    descriptionLabel.text = desc;
                    subDescLabel.gameObject.SetActive( false );                
                } else {
                    oneGroup.SetActive( false );
                    twoGroup.SetActive( true );

                    descriptionLabel2.text = desc;
                    subDescLabel.text = subDusc;                   
                    subDescLabel.gameObject.SetActive( true );
                }
			}break;
			case eCollectionButtonType.Retirement: {
                endingImg.gameObject.SetActive( true );

                // The ending sprite is looked up by the entry index as its name, e.g. index 3 uses
                // sprite "3".
                endingImg.spriteName = index.ToString();
                endingImg.MakePixelPerfect_x5();                

                if ( string.IsNullOrEmpty( subDusc ) == true ) {
                    oneGroup.SetActive( true );
                    twoGroup.SetActive( false );

                    descriptionLabel.text = desc;
                    subDescLabel.gameObject.SetActive( false );                
                } else {
                    oneGroup.SetActive( false );
                    twoGroup.SetActive( true );

                    descriptionLabel2.text = desc;
                    subDescLabel.text = subDusc;                   
                    subDescLabel.gameObject.SetActive( true );
                }
			}break;
		}
	}
}
