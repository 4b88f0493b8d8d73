/*
 * Builds one row of the tutorial list. Init stores the index and callback, sets the title and the
 * localized "View" button text, and picks one of four button and background sprite pairs from the
 * index plus a shared offset. A click plays a sound and passes the stored index to the callback.
 */
using UnityEngine;

public class TutorialViewItem : MonoBehaviour 
{
	//-----------------------------------------------------------------------------
	// 정의
	//-----------------------------------------------------------------------------
	public delegate void OnClickOpenCallback(int _index);
	
	//-----------------------------------------------------------------------------
	// 변수
	//-----------------------------------------------------------------------------
	public UILabel titleLabel;
	public UILabel btnOpenLabel;
	public UIButton btnOpen;
	public UISprite backSprite;
	
	/// <summary>
	/// Tutorial number that is passed back on click; TutorialViewPopup hands this on to
	/// TutorialPopup.Init(int).
	/// </summary>
	private int m_index;
	
	private OnClickOpenCallback m_onClickOpenCallback;
	
	//-----------------------------------------------------------------------------
	// 콜백
	//-----------------------------------------------------------------------------
	public void Init(int index, int backImgRandomNum, string title, OnClickOpenCallback callback)
	{
		m_index = index;
		
		titleLabel.text = title;
		btnOpenLabel.text = Singleton<LocalizeManager>.instance.Get("View");
		
		m_onClickOpenCallback = callback;

        UISprite btnOpenSprite = btnOpen.GetComponent<UISprite>();
        // Same rotation as the shop rows: index 1 with offset 3 gives 0, which selects Btn_Pink
        // and UpgradeBack01.
        switch((index+backImgRandomNum)%4)
        {
            case 0:
                btnOpenSprite.spriteName = "Btn_Pink";
                backSprite.spriteName = "UpgradeBack01";
                break;
            
            case 1:
                btnOpenSprite.spriteName = "Btn_Cancel";
                backSprite.spriteName = "UpgradeBack02";
                break;
            
            case 2:
                btnOpenSprite.spriteName = "Btn_Ok";
                backSprite.spriteName = "UpgradeBack03";
                break;
			
			case 3:
                btnOpenSprite.spriteName = "Btn_Confirm";
                backSprite.spriteName = "UpgradeBack04";
                break;

        }
	}
	
	//-----------------------------------------------------------------------------
	// 콜백
	//-----------------------------------------------------------------------------
	public void OnClickScrollViewItem()
	{
		SoundManager.instance.PlayEffect(eEffectSoundType.MenuClick);
		
		// A row built without a callback only plays the sound.
		if(m_onClickOpenCallback != null)
		{
			m_onClickOpenCallback(m_index);
		}
	}
}
