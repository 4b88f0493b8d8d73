/*
 * Drives one row of three collection slots for either grades or retirements. Init hides every slot
 * and stores the type and click callback; each SetItemInfo call then fills one slot as unlocked or
 * locked according to IsExist and records the entry index. The three click handlers clear a slot's
 * "new" marker and pass the recorded index to the callback.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class CollectionViewItem : MonoBehaviour {

	public List<UIButton> 			buttonList;
    public List<GameObject> 		numberList;
	public List<UISprite>			characterList;
	public List<UISprite>			questionImgList;
    public List<UISprite>           newList;
    public List<UILabel>            nameLabelList;
    
    

	private eCollectionButtonType	m_type;
	private Action<int>				m_onClickAction;
    
	/// <summary>
	/// Distinct indexes in the order SetItemInfo received them; click handler N reads position N-1,
	/// so slots and indexes only line up when the slots are filled in order 0, 1, 2.
	/// </summary>
	private List<int>				m_indexArr = new List<int>();

	// Use this for initialization
	void Awake() {
		// Each sprite is sized to its native pixels with free aspect, then locked to width-based
		// aspect, so tripling the width triples the height too; e.g. 20x30 becomes 60x90.
		for (int i = 0; i < characterList.Count; i++) {
			UISprite sprite = characterList[i];
			sprite.keepAspectRatio = UIWidget.AspectRatioSource.Free;
			sprite.MakePixelPerfect();
			sprite.keepAspectRatio = UIWidget.AspectRatioSource.BasedOnWidth;
			sprite.width = sprite.width * 3;
		}
    }
    /// <summary>
    /// Hides every slot and forgets their entries. The row must then be refilled with SetItemInfo.
    /// </summary>
    public void Init(eCollectionButtonType type, Action<int> onClickAction) {
		// 초기화
		m_type = type;
		m_onClickAction = onClickAction;
		m_indexArr.Clear();

		foreach (var button in buttonList) {
			button.gameObject.SetActive(false);
		}
		foreach (var numberImg in numberList) {
			numberImg.SetActive(false);
		}
		foreach (var character in characterList) {
			character.gameObject.SetActive(false);
		}
		foreach (var questionImg in questionImgList) {
			questionImg.gameObject.SetActive(false);
		}
        foreach (var newImg in newList)
        {
            newImg.gameObject.SetActive(false);
        }
        foreach (var label in nameLabelList)
        {
            label.gameObject.SetActive(false);
        }

    }

    public void SetItemInfo(int index, string name, int seq, bool isNew = false) {
		// A repeated index isn't added again, so filling the same entry twice keeps one position.
		if (m_indexArr.Contains(index) == false) {
			m_indexArr.Add(index);
		}

		// The slot is seq modulo 3, so a running number across rows still lands in 0 to 2; e.g.
		// seq 7 goes to slot 1.
		int slot = (seq % 3);
		UIButton button = buttonList[slot];
		GameObject number = numberList[slot];
		UISprite characterSprite = characterList[slot];
		UISprite questionImg = questionImgList[slot];
        UISprite newImg = newList[slot];
        UILabel nameLabel = nameLabelList[slot];

		button.gameObject.SetActive(true);
        nameLabel.gameObject.SetActive(true);
        newImg.gameObject.SetActive(isNew);
        

		if (IsExist(index) == true) {
			switch (m_type) {
			case eCollectionButtonType.Grade: {
				// Shows the first frame of that grade's character, sized the same way as in Awake.
				characterSprite.spriteName = Singleton<GameManager>.instance.GetCharacterImgPath(index) + "_1";
				characterSprite.keepAspectRatio = UIWidget.AspectRatioSource.Free;
				characterSprite.MakePixelPerfect();
				characterSprite.keepAspectRatio = UIWidget.AspectRatioSource.BasedOnWidth;
				characterSprite.width = characterSprite.width * 3;
				characterSprite.gameObject.SetActive(true);
			}break;
			case eCollectionButtonType.Retirement: {
				number.SetActive(true);

				UILabel numberLabel = number.GetComponentInChildren<UILabel>();
				if (numberLabel != null) {
					// The number is one-based, e.g. seq 4 shows "5".
					numberLabel.text = string.Empty + (seq + 1);
				}
			}break;
			}

            // A slot that showed a locked entry before is made clickable again.
            button.enabled = true;
            var buttonScale = button.gameObject.GetComponent<UIButtonScale>();
            if (buttonScale != null) {
                buttonScale.enabled = true;
            }

            BoxCollider boxCollider = button.GetComponent<BoxCollider>();
            if (boxCollider != null) {
                boxCollider.enabled = true;
            }
            UISprite sprite = button.GetComponent<UISprite>();
            // The collider is resized to the button sprite's width and height so that the click
            // area matches what is drawn.
            if (boxCollider != null && sprite != null) {
                Vector3 colliderSize = boxCollider.size;

                colliderSize.x = sprite.width;
                colliderSize.y = sprite.height;

                boxCollider.size = colliderSize;
            }

            
            nameLabel.color = Color.white;
            nameLabel.text = name;
            
        }
        else {
            // A locked entry can't be clicked: the button, its press scaling and its collider are
            // all turned off, and the question-mark image is shown.
            button.enabled = false;
            var buttonScale = button.gameObject.GetComponent<UIButtonScale>();
            if (buttonScale != null) {
                buttonScale.enabled = false;
            }

            BoxCollider boxCollider = button.GetComponent<BoxCollider>();
            if(boxCollider  != null) {
                boxCollider.enabled = false;
            }
			switch (m_type) {
			case eCollectionButtonType.Grade: {
                    // Locked grades still show their name, grayed; locked retirements hide it
                    // behind "???".
                    nameLabel.color = Color.gray;
                    nameLabel.text = name;
                } break;
			case eCollectionButtonType.Retirement: {
                    nameLabel.text = "???";
                } break;
			}

			questionImg.gameObject.SetActive(true);
		}
	}

	private bool IsExist(int index) {
		bool ret = false;
		switch (m_type) {
		case eCollectionButtonType.Grade: {
			int highScoreGrade = Singleton<GameManager>.instance.myPlayerInfo.highScoreGrade;

			// Any grade at or below the player's best grade counts as found; a higher one depends
			// on GetMySubGrade for that index.
			if (index <= highScoreGrade) {
				ret = true;
			} else {
                ret = Singleton<GameManager>.instance.GetMySubGrade(index);                                                
            }
		}break;
		case eCollectionButtonType.Retirement: {
			ret = Singleton<GameManager>.instance.IsExistMyRetirement(index);
		}break;
		}
		return ret;	
	}

	public void OnClickItem01() {
        SoundManager.instance.PlayEffect( eEffectSoundType.MenuClick );
        int index = m_indexArr[0];
        // Whether the marker is visible decides if the retirement "new" flag for this index is
        // cleared in GameManager, whatever the row's type.
        if (newList[0].gameObject.activeInHierarchy)
        {
            Singleton<GameManager>.instance.SetMyRetirementIsNew(index, false);
            newList[0].gameObject.SetActive(false);
        }
        
        if ( m_onClickAction != null && m_indexArr.Count > 0) {
			m_onClickAction(index);
		}
	}

	public void OnClickItem02() {
        SoundManager.instance.PlayEffect( eEffectSoundType.MenuClick );
		int index = m_indexArr[1];

        if (newList[1].gameObject.activeInHierarchy)
        {
            Singleton<GameManager>.instance.SetMyRetirementIsNew(index, false);
            newList[1].gameObject.SetActive(false);
        }
        if ( m_onClickAction != null && m_indexArr.Count > 1) {
			m_onClickAction(index);
		}
	}

	public void OnClickItem03() {
        SoundManager.instance.PlayEffect( eEffectSoundType.MenuClick );
		int index = m_indexArr[2];

        if (newList[2].gameObject.activeInHierarchy)
        {
            Singleton<GameManager>.instance.SetMyRetirementIsNew(index, false);
            newList[2].gameObject.SetActive(false);
        }
        if (m_onClickAction != null && m_indexArr.Count > 2) {
			m_onClickAction(index);
		}
	}
}
