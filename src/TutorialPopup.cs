/*
 * Shows tutorial pages, each one a child object in tutorialObjList, with a localized title and
 * subtitle and up to four body labels whose keys come from the tutorial data index. The
 * parameterless Init opens the first page with paging buttons, and their handlers call
 * ShowTutorial to swap the visible page and subtitle. Init(int) opens one page with paging hidden
 * and adjusts end-text sprites by language for two tutorial types. Throughout, list position i
 * stands for tutorial number i+1.
 */
using UnityEngine;
using System.Collections.Generic;

public class TutorialPopup : UIBase 
{
    //-----------------------------------------------------------------------------
    // 변수
    //-----------------------------------------------------------------------------
    public UILabel titleLabel;
    public UILabel subTitleLabel;
    public GameObject btnClose;
    public GameObject btnOk;
    public GameObject pagingObj;
    public List<GameObject> tutorialObjList;
	
    /// <summary>
    /// Page opened by Init(int); only that method sets it.
    /// </summary>
    GameObject m_currTutorialObj;

    //-----------------------------------------------------------------------------
    // 콜백
    //-----------------------------------------------------------------------------
    public void Init() 
    {
        SoundManager.instance.PlayEffect(eEffectSoundType.PopupOpen);

        btnClose.SetActive(true);
        btnOk.SetActive(false);
		pagingObj.SetActive(true);
		
		// This runs on every call of this Init, and each run doubles the paging colliders again.
		SettingPagingBoxCollider();
		
		for(int i=0; i<tutorialObjList.Count; i++)
        {
            GameObject go = tutorialObjList[i];

			// Data is fetched by tutorial number i+1. Keys are zero-padded, so data index 3 gives
			// "TutorialText03" for the subtitle and "TutorialText03_01" for the first body label.
			TutorialTextData data = Singleton<GameManager>.instance.GetTutorialTextData(i+1);
			
            if(0 == i)
            {
                go.SetActive(true);
                titleLabel.text = Singleton<LocalizeManager>.instance.Get("Tutorial");
                subTitleLabel.text = Singleton<LocalizeManager>.instance.Get(string.Format("TutorialText{0:00}", data.index));
            }
            else
            {
                go.SetActive(false);
            }
			
			// Every page gets its body text here, not just the visible one, so ShowTutorial can
			// later switch pages without filling labels. Labels come in hierarchy order: the first
			// four get keys _01 to _04, any extra ones stay unchanged, and pages with fewer labels
			// skip the later keys.
			UILabel[] labels = go.GetComponentsInChildren<UILabel>();
			if(labels.Length > 0)
			{
				labels[0].text = Singleton<LocalizeManager>.instance.Get(string.Format("TutorialText{0:00}_01", data.index));
			}
			
			if(labels.Length > 1)
			{
				labels[1].text = Singleton<LocalizeManager>.instance.Get(string.Format("TutorialText{0:00}_02", data.index));
			}
			
			if(labels.Length > 2)
			{
				labels[2].text = Singleton<LocalizeManager>.instance.Get(string.Format("TutorialText{0:00}_03", data.index));
			}
			
			if(labels.Length > 3)
			{
				labels[3].text = Singleton<LocalizeManager>.instance.Get(string.Format("TutorialText{0:00}_04", data.index));
			}
		}
    }

    public void Init(int index)
    {
        // Numbers up to the page count pass. With 8 pages, 9 logs a warning and returns before
        // anything changes.
        if(tutorialObjList.Count < index)
        {
            Debug.LogWarning("TutorialPopup:: Init - index is Over TutorialList. index: " + index);
            return;
        }

        btnClose.SetActive(true);
        btnOk.SetActive(false);
        // Paging is hidden because this path shows a single page.
        pagingObj.SetActive(false);

        for(int i=0; i<tutorialObjList.Count; i++)
        {
            GameObject go = tutorialObjList[i];

            if(index == i+1)
            {
                go.SetActive(true);
                m_currTutorialObj = go;
            }
            else
            {
                go.SetActive(false);
            }
        }

        TutorialTextData data = Singleton<GameManager>.instance.GetTutorialTextData(index);
        titleLabel.text = Singleton<LocalizeManager>.instance.Get("Tutorial");
        subTitleLabel.text = Singleton<LocalizeManager>.instance.Get(string.Format("TutorialText{0:00}", data.index));

        // The body keys use the data's own index, while the page is chosen by list position.
        UILabel[] labels = m_currTutorialObj.GetComponentsInChildren<UILabel>();

        if(0 < labels.Length)
        {
            labels[0].text = Singleton<LocalizeManager>.instance.Get(string.Format("TutorialText{0:00}_01", data.index));
        }
        
        if(1 < labels.Length)
        {
            labels[1].text = Singleton<LocalizeManager>.instance.Get(string.Format("TutorialText{0:00}_02", data.index));
        }
        
        if(2 < labels.Length)
        {
            labels[2].text = Singleton<LocalizeManager>.instance.Get(string.Format("TutorialText{0:00}_03", data.index));
        }
        
        if(3 < labels.Length)
        {
            labels[3].text = Singleton<LocalizeManager>.instance.Get(string.Format("TutorialText{0:00}_04", data.index));
        }
		
		// 튜토 08, 11 예외처리
		if((int)eTutorialType.FirstGameEnd == index || (int)eTutorialType.FirstRetirement == index)
		{
			// For the Japanese and Chinese languages the localized string is used as a format
			// pattern that takes a number. For all others it is used directly as a sprite name.
			UISprite[] sprites = m_currTutorialObj.GetComponentsInChildren<UISprite>();
			
			string spriteStr = Singleton<LocalizeManager>.instance.Get("Img_EndText01");
			
			switch(Singleton<LocalizeManager>.instance.currLanguage)
			{
				case LocalizeManager.eLanguageType.Japanese:
				case LocalizeManager.eLanguageType.ChineseSimplified:
                case LocalizeManager.eLanguageType.ChineseTraditional:
				{
					// Counts the EndText sprites that have been shown. The first four get numbers
					// 1 to 4, are sized pixel-perfect and are capped at 180 wide. Once the count
					// reaches 4 it stops rising, so the fifth EndText sprite and any after it are
					// hidden.
					int addIndex = 0;
					for(int i=0; i<sprites.Length; i++)
					{
						UISprite sprite = sprites[i];
						if(sprite.name.StartsWith("EndText"))
						{
							if(4 == addIndex)
							{
								sprite.gameObject.SetActive(false);
							}
							else
							{
								sprite.spriteName = string.Format(spriteStr, addIndex+1);
								sprite.MakePixelPerfect_x5();
								sprite.gameObject.SetActive(true);
								if(180 < sprite.width) sprite.width = 180;
								addIndex++;
							}
						}
					}
				}
				break;
				
				default:
				{
					// Only EndText05 is shown, capped at 500 wide, and the other EndText sprites
					// are hidden. Every sprite not named EndText moves down 110 units, and the
					// move adds up if Init(int) runs again on the same page.
					for(int i=0; i<sprites.Length; i++)
					{
						UISprite sprite = sprites[i];
						if(sprite.name.StartsWith("EndText"))
						{
							if(sprite.name.Equals("EndText05"))
							{
								sprite.spriteName = spriteStr;
								sprite.MakePixelPerfect_x5();
								sprite.gameObject.SetActive(true);
								if(500 < sprite.width) sprite.width = 500;
							}
							else
							{
								sprite.gameObject.SetActive(false);
							}
						}
						else
						{
							Vector3 pos = sprite.transform.localPosition;
							pos.y -= 110;
							sprite.transform.localPosition = pos;
						}
					}
				}
				break;
			}
		}
    }

    //-----------------------------------------------------------------------------
	// 콜백
	//-----------------------------------------------------------------------------
    public void OnClickNum01()
    {
        // The paging buttons map to tutorial numbers 1 to 8, so a button only shows a page when
        // the list holds at least that many.
        ShowTutorial(1);
    }

    public void OnClickNum02()
    {
        ShowTutorial(2);
    }

    public void OnClickNum03()
    {
        ShowTutorial(3);
    }

    public void OnClickNum04()
    {
        ShowTutorial(4);
    }

    public void OnClickNum05()
    {
        ShowTutorial(5);
    }

    public void OnClickNum06()
    {
        ShowTutorial(6);
    }

    public void OnClickNum07()
    {
        ShowTutorial(7);
    }

    public void OnClickNum08()
    {
        ShowTutorial(8);
    }
	
	//-----------------------------------------------------------------------------
	// 기타 함수
	//-----------------------------------------------------------------------------
    void ShowTutorial(int index)
    {
        // The subtitle key is built straight from the number passed in, so 5 gives
        // "TutorialText05". Body labels are not refreshed here.
        for(int i=0; i<tutorialObjList.Count; i++)
        {
            if(index == i+1)
            {
                tutorialObjList[i].SetActive(true);
            }
            else
            {
                tutorialObjList[i].SetActive(false);
            }
        }

        subTitleLabel.text = Singleton<LocalizeManager>.instance.Get(string.Format("TutorialText{0:00}", index));
    }
    
	void SettingPagingBoxCollider()
	{
		// Turning autoResizeBoxCollider off keeps the doubled size from being reset. Each
		// collider's x and y are doubled on every call. The first sprite with no collider ends the
		// whole loop, so sprites after it are left as they are.
		UISprite[] sprites = pagingObj.GetComponentsInChildren<UISprite>();
		foreach(UISprite sprite in sprites)
		{
			sprite.autoResizeBoxCollider = false;
			BoxCollider boxCollider = sprite.GetComponent<BoxCollider>();
			if(null == boxCollider)
            {
            	return;
            }
			
			Vector3 size = boxCollider.size;
			size.x *= 2;
			size.y *= 2;
			boxCollider.size = size;
		}
	}
}
