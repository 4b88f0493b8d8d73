/*
 * Shows the player's collection summary: level, grade, rank, promotion bonus, owned property
 * icons, a two-frame animation of the current character, and buttons that open the grade or
 * retirement list. Start fills everything once from GameManager. Each button hides this popup,
 * opens a CollectionViewPopup of the chosen type and gives it RefreshNewIcons as its close
 * callback, so the "new" markers are redone when the list closes; the bottom refresh callback set
 * from outside is passed on to that list.
 */
using UnityEngine;
using System.Collections.Generic;

public class CollectionPopup : UIBase {

	public delegate void UIBottomRefreshCallback();

	public UISprite	character;

    public UISprite carIcon;
	public UISprite marryIcon;
    public UISprite houseIcon;

    public UISprite newIcon01;
    public UISprite newIcon02;

    public List<UISprite> goodIconList;    

	public UILabel	infoLabel;

	public UILabel	titleLable;

	public UILabel	btnGradeLabel;
	public UILabel	btnRetirementLable;

	private UIBottomRefreshCallback m_UIBottomRefreshCallback;

	private int		m_characterImgIndex;
	private float	m_characterTime;
	private float	m_characterPassTime;
	private string	m_characterImgPath = string.Empty;

	// Use this for initialization
	void Awake() {
		m_characterImgIndex = 1;
	}
	
	// Update is called once per frame
	void Update() {
		// Alternates path_1 and path_2 every 0.4 seconds at double scale; until Start sets the
		// path, the sprite name is built from an empty path, e.g. "_1".
		if (m_characterTime > m_characterPassTime) {
			character.spriteName = m_characterImgPath + "_" + m_characterImgIndex;
			character.MakePixelPerfect_x5();
			character.transform.localScale = new Vector3(2f, 2f, 2f);

			m_characterImgIndex += 1;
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

    public void Start() {
        SoundManager.instance.PlayEffect( eEffectSoundType.PopupOpen );
        PlayerInfo myPlayerInfo = Singleton<GameManager>.instance.myPlayerInfo;
        // With no player info the popup returns before any label, icon or button text is set.
        if ( myPlayerInfo == null ) {
            return;
        }
        
        // The path depends on both grade and sub-grade, so each sub-grade gets its own frames.
        m_characterImgPath = Singleton<GameManager>.instance.GetCharacterImgPath( myPlayerInfo.grade, myPlayerInfo.subGrade );

        titleLable.text = Singleton<LocalizeManager>.instance.Get( "Collection" );    
        
        infoLabel.text = myPlayerInfo.level + Singleton<LocalizeManager>.instance.Get( "UITop_LevelText" );
        infoLabel.text += "\n";
        infoLabel.text += Singleton<LocalizeManager>.instance.Get( "CurrentGrade" );
        infoLabel.text += myPlayerInfo.GetMyGradeName();
        
        // Owned items are set to opaque white; an item not owned keeps whatever color the prefab
        // gives it.
        if ( Singleton<GameManager>.instance.haveCar == true ) {
            carIcon.color = new Color( 1f, 1f, 1f, 1f );
        }

        if ( Singleton<GameManager>.instance.getMarried == true ) {
            marryIcon.color = new Color( 1f, 1f, 1f, 1f );
        }         

        if ( Singleton<GameManager>.instance.haveHouse == true ) {
            houseIcon.color = new Color( 1f, 1f, 1f, 1f );
        }

        // The count may be larger than the list; icons past the list's end are skipped, e.g. a
        // count of 5 with 3 icons lights all 3.
        for ( int i = 0; i < Singleton<GameManager>.instance.goodIconCount; i++ ) {
            if ( goodIconList.Count > i ) {
                goodIconList[i].color = new Color( 1f, 1f, 1f, 1f );
            }
        }

        infoLabel.text += "\n";
        infoLabel.text += Singleton<LocalizeManager>.instance.Get( "Rank" );
        infoLabel.text += Singleton<GameManager>.instance.GetCharacterClassTypeStr();

        infoLabel.text += "\n";
        infoLabel.text += string.Format( Singleton<LocalizeManager>.instance.Get( "PromotionPercentBonus" ), Singleton<GameManager>.instance.GetTotalAddPromotionPercentAtClassType() );

        infoLabel.text += "\n";
        infoLabel.text += Singleton<LocalizeManager>.instance.Get( "PropertyList" );

		btnGradeLabel.text = Singleton<LocalizeManager>.instance.Get( "Grade" );
		btnRetirementLable.text = Singleton<LocalizeManager>.instance.Get( "ReasonForRetirement" );

        RefreshNewIcons();
    }   

	/// <summary>
	/// Must be set before a button is clicked, since the callback is read when the list popup is
	/// opened; a null callback is passed on as is.
	/// </summary>
	public void SetUIBottomRefreshCallback(UIBottomRefreshCallback callback) {
		m_UIBottomRefreshCallback = callback;
	}

	public void OnClickGrade() {
        SoundManager.instance.PlayEffect( eEffectSoundType.MenuClick );

		// The popup is put on the history and hidden before the list opens, so the list takes its
		// place.
		Singleton<PopupManager>.instance.AddHistoryPopup(gameObject);
		Hide();

		var menu = Singleton<PopupManager>.instance.Show<CollectionViewPopup>(true);
		menu.Init(eCollectionButtonType.Grade, m_UIBottomRefreshCallback);
        menu.SetCloseCallback(RefreshNewIcons);
	}

	public void OnClickRetirement() {
        SoundManager.instance.PlayEffect( eEffectSoundType.MenuClick );

		Singleton<PopupManager>.instance.AddHistoryPopup(gameObject);
		Hide();

		var menu = Singleton<PopupManager>.instance.Show<CollectionViewPopup>(true);
		menu.Init(eCollectionButtonType.Retirement, m_UIBottomRefreshCallback);
        menu.SetCloseCallback(RefreshNewIcons);
	}  

    /// <summary>
    /// The first marker is always hidden here; only the retirement marker follows GameManager's
    /// "new" state.
    /// </summary>
    private void RefreshNewIcons() {
        newIcon01.gameObject.SetActive(false);

        bool isNew = Singleton<GameManager>.instance.IsExistMyRetirementNew();
        newIcon02.gameObject.SetActive(isNew);
    }
}
