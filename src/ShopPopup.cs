using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Shop list with one ShopPopupItem per ShopItems row. A buy goes to the store through
/// PluginManager; only a paid purchase applies the row's eShopType, saves, and marks the row bought.
/// </summary>
public class ShopPopup : UIBase
{
    //-----------------------------------------------------------------------------
    // 변수
    //-----------------------------------------------------------------------------
    public UILabel titleLabel;
    public UIGrid grid;
    public UIPanel scrollViewPanel;
    public UIScrollView scrollView;
    public GameObject scrollViewItem;

    System.Action m_refreshAction;
    Dictionary<int, ShopPopupItem> m_itemDic = new Dictionary<int, ShopPopupItem>();

    //-----------------------------------------------------------------------------
    // 콜백
    //-----------------------------------------------------------------------------
    /// <summary>
    /// refreshAction (UITop.Refresh) runs after a paid purchase so the HUD shows the new money.
    /// </summary>
    public void Init(System.Action refreshAction)
    {
        m_refreshAction = refreshAction;
    }

    public void Start()
    {
        SoundManager.instance.PlayEffect(eEffectSoundType.PopupOpen);
        titleLabel.text = Singleton<LocalizeManager>.instance.Get("Shop");
        AddItems();
        scrollViewPanel.baseClipRegion = new Vector4(0f, 0f, scrollViewPanel.baseClipRegion.z, scrollViewPanel.baseClipRegion.w);
        scrollView.ResetPosition();
    }

    //-----------------------------------------------------------------------------
    // 기타 함수
    //-----------------------------------------------------------------------------
    void AddItems()
    {
        int backImgRandomNum = Random.Range(0, 4);

        int count = Singleton<GameManager>.instance.GetShopItemDataListCount();
        for (int i = 0; i < count; i++)
        {
            ShopItemData data = Singleton<GameManager>.instance.GetShopItemData(i + 1);

            GameObject itemObj = GameObject.Instantiate(scrollViewItem) as GameObject;
            ShopPopupItem item = (itemObj == null) ? null : itemObj.GetComponent<ShopPopupItem>();
            if (item == null)
            {
                continue;
            }

            item.transform.parent = grid.transform;
            item.transform.localScale = new Vector3(1f, 1f, 1f);

            // Money rows are titled with the money they give; the other rows with their name.
            string title = (data.ShopType == eShopType.Money) ? data.changeMoney.ToString()
                : Singleton<LocalizeManager>.instance.Get("ShopItem" + data.ShopType.ToString());
            item.Init(data.index, backImgRandomNum, title, data.priceStr, IsAlreadyBuy(data.ShopType)
                , new ShopPopupItem.OnClickBuyCallback(OnClickBuy));

            m_itemDic[data.index] = item;
        }
    }

    /// <summary>
    /// Only NoAds and DoubleSeverancePay are bought once; Money and AdventureCharge can be bought
    /// again the next time the shop opens.
    /// </summary>
    bool IsAlreadyBuy(eShopType type)
    {
        switch (type)
        {
            case eShopType.NoAds:
                return Singleton<GameManager>.instance.isNoAds;
            case eShopType.DoubleSeverancePay:
                return Singleton<GameManager>.instance.buyDoubleSeverancePay;
        }
        return false;
    }

    void OnClickBuy(int index)
    {
        ShopItemData data = Singleton<GameManager>.instance.GetShopItemData(index);
        if (data == null || IsAlreadyBuy(data.ShopType))
        {
            return;
        }

        if (!Singleton<GameManager>.instance.CheckNetwork())
        {
            ShowMessage("Networks", "NetworkConnectionIsUnstable");
            return;
        }

#if UNITY_IOS
        string sku = data.SKU_IOS;
#else
        string sku = data.SKU_AOS;
#endif
        Singleton<PluginManager>.instance.Purchase(sku, (isPaid) => OnPurchaseResult(data, isPaid));
    }

    void OnPurchaseResult(ShopItemData data, bool isPaid)
    {
        // Not paid: nothing changes.
        if (!isPaid)
        {
            ShowMessage("PurchaseFail", "PurchaseFailDesc");
            return;
        }

        PlayerInfo myPlayerInfo = Singleton<GameManager>.instance.myPlayerInfo;
        switch (data.ShopType)
        {
            case eShopType.NoAds:
                Singleton<GameManager>.instance.SetNoAds(true);
                break;
            case eShopType.DoubleSeverancePay:
                Singleton<GameManager>.instance.SetBuyDoubleSeverancePay(true);
                break;
            case eShopType.Money:
                myPlayerInfo.AddMoney(data.changeMoney);
                break;
            case eShopType.AdventureCharge:
                myPlayerInfo.ResetNumOfPossibleAdventure();
                Singleton<GameManager>.instance.isCheckAdventureTime = false;   // none is missing: no recharge countdown
                break;
        }

        Singleton<GameManager>.instance.SaveGameData();

        if (m_refreshAction != null)
        {
            m_refreshAction();
        }

        ShopPopupItem item;
        if (m_itemDic.TryGetValue(data.index, out item))
        {
            item.SetEnable(false);
        }
    }

    void ShowMessage(string titleKey, string descKey)
    {
        Singleton<PopupManager>.instance.AddHistoryPopup(this.gameObject);
        CommonPopup popup = Singleton<PopupManager>.instance.Show<CommonPopup>(true);
        popup.Init(Singleton<LocalizeManager>.instance.Get(titleKey), Singleton<LocalizeManager>.instance.Get(descKey));
    }
}
