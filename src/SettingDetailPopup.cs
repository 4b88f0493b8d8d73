/*
 * Builds a scrolling list when the popup starts. It creates one SettingDetailItem under the grid
 * for each licence text entry. It then resets the scroll position and re-centres the clip region.
 */
using UnityEngine;


public class SettingDetailPopup : UIBase {
	public UIGrid grid;
	public UIPanel scrollViewPanel;
	public UIScrollView scrollView;
	public UILabel titleLabel;
	public GameObject scrollViewItem;

	public void Start()
	{
		SoundManager.instance.PlayEffect(eEffectSoundType.PopupOpen);
		titleLabel.text = Singleton<LocalizeManager>.instance.Get("Credits");
		AddItems();
		scrollView.ResetPosition();
		SetScrollViewSize();
	}

	void AddItems()
	{
		int itemCount = Singleton<GameManager>.instance.GetLicenceTextDataCount();
		for(int i = 0; i<itemCount; i++)
		{
			// Licence entries are fetched by a 1-based index, so i+1 runs from 1 to the count.
			LicenceTextData data = Singleton<GameManager>.instance.GetLicenceTextData(i+1);
			GameObject item = (GameObject)Instantiate(scrollViewItem);
			// Clones that cannot be made, or that lack a SettingDetailItem, are skipped, so the
			// grid can hold fewer rows than the count.
			if(item == null)
			{
				continue;
			}
			SettingDetailItem detailItem = item.GetComponent<SettingDetailItem>();
			if(detailItem == null)	
			{
				continue;
			}
			detailItem.Init(data.text, data.isTitle, data.group);
			detailItem.transform.parent = grid.transform;
			// After reparenting, the scale is reset to 1 so every row matches the grid's scale.
			detailItem.transform.localScale = new Vector3(1f, 1f, 1f);
		}
	}

	void SetScrollViewSize()
	{
		// The clip size (z, w) is kept while its centre is moved to the origin.
		scrollViewPanel.baseClipRegion = new Vector4(0f, 0f, scrollViewPanel.baseClipRegion.z, scrollViewPanel.baseClipRegion.w);
	}
}
