/*
 * Builds one row of the shop list. Init caches the buy button's components, fills the title and
 * price labels, picks one of four button and background color pairs, shows a gold icon on higher
 * rows, and enables or locks the button. A click plays a sound and passes the row's stored index
 * to the callback given to Init. SetEnable uses the components cached by Init, so Init must run
 * before any other call.
 */
using UnityEngine;

public class ShopPopupItem : MonoBehaviour 
{
	//-----------------------------------------------------------------------------
	// 정의
	//-----------------------------------------------------------------------------
	public delegate void OnClickBuyCallback(int _index);

	//-----------------------------------------------------------------------------
	// 변수
	//-----------------------------------------------------------------------------
	public UILabel titleLabel;
	public UILabel priceLabel;
	public UIButton btnBuy;
	public UISprite backSprite;
	public GameObject goldIcon;
	
	/// <summary>
	/// Index handed back to the buy callback on click; set only in Init.
	/// </summary>
	private int m_index;

	private UISprite btnBuySprite;
	private UIButtonScale btnBuyBS;
	private UILabel btnBuyLabel;
	private BoxCollider btnBuyBC;
	
	private OnClickBuyCallback m_onClickBuyCallback;
	
	//-----------------------------------------------------------------------------
	// 콜백
	//-----------------------------------------------------------------------------
	public void Init(int index, int backImgRandomNum
		, string title, string priceStr, bool isAlreadyBuy
		, OnClickBuyCallback callback)
	{
        m_index = index;
        titleLabel.text = title;
        priceLabel.text = priceStr;

        m_onClickBuyCallback = callback;

        // These are looked up here, not in Awake, so SetEnable before the first Init would hit
        // null fields.
        btnBuySprite = btnBuy.GetComponent<UISprite>();
        btnBuyBS = btnBuy.GetComponent<UIButtonScale>();
        btnBuyLabel = btnBuy.GetComponentInChildren<UILabel>();
        btnBuyBC = btnBuy.GetComponent<BoxCollider>();
		
		// Index 3 and above gets the gold icon, and the title moves 10 units right to make room
		// for it. The move adds to the current position, so a second Init on the same row with
		// index 3 or more moves it another 10.
		if(3 <= index)
		{
			goldIcon.SetActive(true);
			
			Vector3 pos = titleLabel.transform.localPosition;
			pos.x += 10;
			titleLabel.transform.localPosition = pos;
		}
		else
		{
			goldIcon.SetActive(false);
		}
		
        // The caller's shared offset rotates the four color pairs across rows. With offset 2,
        // index 0 takes case 2 (Btn_Ok), index 1 takes case 3 and index 2 wraps to case 0. A
        // negative sum leaves a negative remainder that matches no case, so both sprites keep
        // their current names.
        switch((index+backImgRandomNum)%4)
        {
            case 0:
                btnBuySprite.spriteName = "Btn_Pink";
                backSprite.spriteName = "UpgradeBack01";
                break;
            
            case 1:
                btnBuySprite.spriteName = "Btn_Cancel";
                backSprite.spriteName = "UpgradeBack02";
                break;
            
            case 2:
                btnBuySprite.spriteName = "Btn_Ok";
                backSprite.spriteName = "UpgradeBack03";
                break;
			
			case 3:
                btnBuySprite.spriteName = "Btn_Confirm";
                backSprite.spriteName = "UpgradeBack04";
                break;

        }

        SetEnable(!isAlreadyBuy);
    }
	
	//-----------------------------------------------------------------------------
	// 콜백
	//-----------------------------------------------------------------------------
	public void OnClickScrollViewItem()
	{
		SoundManager.instance.PlayEffect(eEffectSoundType.MenuClick);
		
		if(m_onClickBuyCallback != null)
		{
			m_onClickBuyCallback(m_index);
		}
	}
	
	//-----------------------------------------------------------------------------
	// 기타 함수
	//-----------------------------------------------------------------------------
	public void SetEnable(bool isEnable)
	{
		// The enabled branch restores input and colors only and leaves the label text as it is.
		if(isEnable)
		{
			btnBuy.enabled = true;
            btnBuyBS.enabled = true;
            btnBuyLabel.color = Color.white;
			btnBuyLabel.effectColor = Color.black;
			btnBuyBC.enabled = true;
		}
		else
		{
            btnBuy.enabled = false;
            btnBuyBS.enabled = false;
            // A locked row shows the localized "PurchaseSuccess" text in red, and the collider
            // below is turned off so it gets no clicks.
            btnBuyLabel.text = Singleton<LocalizeManager>.instance.Get("PurchaseSuccess");
            btnBuyLabel.color = Color.red;
			btnBuyLabel.effectColor = Color.white;
			btnBuyBC.enabled = false;
		}
	}
}
