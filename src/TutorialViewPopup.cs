/*
 * Lists every tutorial as a scroll row that can be opened again. Start localizes the title, builds
 * the rows, resets the panel clip offset, and only then resets the scroll position, so it is
 * measured against the finished grid. Choosing a row records this popup in the history, hides it
 * and opens TutorialPopup on that tutorial.
 */
using UnityEngine;

public class TutorialViewPopup : UIBase 
{
	//-----------------------------------------------------------------------------
	// 변수
	//-----------------------------------------------------------------------------
	public UILabel titleLabel;
	public UIGrid grid;
	public UIPanel scrollViewPanel;
	public UIScrollView scrollView;
	public GameObject scrollViewItem;
	
	//-----------------------------------------------------------------------------
	// 콜백
	//-----------------------------------------------------------------------------
	public void Start() 
	{
		SoundManager.instance.PlayEffect(eEffectSoundType.PopupOpen);
		titleLabel.text = Singleton<LocalizeManager>.instance.Get("TutorialSeeAgain");
		AddItems();
		SetScrollViewSize();
		scrollView.ResetPosition();
    }
	
	//-----------------------------------------------------------------------------
	// 기타 함수
	//-----------------------------------------------------------------------------
	void AddItems()
	{
		// One offset is used for all rows so their colors rotate in order. The int overload
		// excludes the maximum, so the value is 0 to 3.
		int backImgRandomNum = Random.Range (0, 4);
		
		// Tutorials are fetched by number 1 to count.
		int count = Singleton<GameManager>.instance.GetTutorialTextDataListCount();
		for(int i=0; i<count; i++)
		{
			TutorialTextData tutorialTextData = Singleton<GameManager>.instance.GetTutorialTextData(i+1);
			
			GameObject itemObj = GameObject.Instantiate(scrollViewItem) as GameObject;
            // A failed instantiate or a missing item component skips that row.
            if(null == itemObj)
            {
                continue;
            }
			
			TutorialViewItem item = itemObj.GetComponent<TutorialViewItem>();
			if(null == item)
            {
                continue;
            }

			item.Init(tutorialTextData.index, backImgRandomNum, Singleton<LocalizeManager>.instance.Get(string.Format("TutorialText{0:00}", tutorialTextData.index))
				, new TutorialViewItem.OnClickOpenCallback(OnClickPopupItem));

            // Setting parent keeps the world transform, so the scale is reset to 1 after the item
            // is placed under the grid.
            item.transform.parent = grid.transform;
            item.transform.localScale = new Vector3(1f, 1f, 1f);
		}
	}
	
	private void SetScrollViewSize()
	{
	    // Keeps the clip width and height and moves the clip center to the panel origin.
	    scrollViewPanel.baseClipRegion = new Vector4(0f, 0f,scrollViewPanel.baseClipRegion.z, scrollViewPanel.baseClipRegion.w);
	}

    void OnClickPopupItem(int index)
    {
        // The history entry is recorded before Hide so that going back returns to this list.
        Singleton<PopupManager>.instance.AddHistoryPopup(this.gameObject);
        Hide();

        TutorialPopup tutorialPopup = Singleton<PopupManager>.instance.Show<TutorialPopup>(false);
        tutorialPopup.Init(index);
    }
}
