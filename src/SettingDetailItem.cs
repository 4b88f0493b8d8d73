/*
 * Sets up one row of a list. A title row shows a background and two icons chosen by its group and
 * looks its text up as a localization key. A plain row hides the background and icons and shows
 * its text as given.
 */
using UnityEngine;


public class SettingDetailItem : MonoBehaviour {
	public UILabel titleLabel;
	public UISprite backSprite;
	public UISprite goldIcon1;
	public UISprite goldIcon2;
	public GameObject goldIcon;

	public void Init(string text, bool isTitle, int groupNum)
	{
		if(isTitle)
		{
			backSprite.gameObject.SetActive(true);
			goldIcon.SetActive(true);

			// The group number wraps every four, so group 5 styles like 1 and groups 4 and 8 like
			// 0. A negative group leaves a negative remainder that matches no case, so the sprites
			// keep their current names.
			switch(groupNum%4)
			{
			case 1:		//대학보내기
				backSprite.spriteName = "UpgradeBack01";
				goldIcon1.spriteName = "MarryIcon";
				goldIcon2.spriteName = "MarryIcon";

				break;
			case 2:		//알바
				backSprite.spriteName = "UpgradeBack02";
				goldIcon1.spriteName = "PartTimeJobIcon_01";
				goldIcon2.spriteName = "PartTimeJobIcon_01";

				break;
			case 3:		//집
				backSprite.spriteName = "UpgradeBack03";
				goldIcon1.spriteName = "HouseIcon";
				goldIcon2.spriteName = "HouseIcon";

				break;
			case 0:		//특훈
				backSprite.spriteName = "UpgradeBack04";
				goldIcon1.spriteName = "PartTimeJobIcon_01";
				goldIcon2.spriteName = "PartTimeJobIcon_01";
				break;
			}

			goldIcon1.MakePixelPerfect_x5();
			goldIcon2.MakePixelPerfect_x5();

			// The width of 300 is applied while the ratio is free. The ratio is then tied to
			// height.
			titleLabel.keepAspectRatio = UIWidget.AspectRatioSource.Free;
			titleLabel.width = 300;
			titleLabel.keepAspectRatio = UIWidget.AspectRatioSource.BasedOnHeight;
			titleLabel.text = Singleton<LocalizeManager>.instance.Get(text);
		}
		else
		{
			backSprite.gameObject.SetActive(false);
			goldIcon.SetActive(false);
			// Plain rows skip the localization lookup.
			titleLabel.text = text;
		}
	}
}
