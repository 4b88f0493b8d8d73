/*
 * Holds one shop item: an index, a shop type, the store SKU for Android and for iOS, a display
 * price string and an int money amount, all fixed at construction.
 */
using UnityEngine;

public class ShopItemData
{
	// Index
	private int m_index;
	public int index { get { return m_index; } }

	// Shop Type
	private eShopType m_ShopType;
	public eShopType ShopType { get { return m_ShopType; } }

	// SKU android
	private string m_SKU_AOS = string.Empty;
	public string SKU_AOS { get { return m_SKU_AOS; } }

	// SKU ios
	private string m_SKU_IOS = string.Empty;
	public string SKU_IOS { get { return m_SKU_IOS; } }

	// Price Str
	private string m_priceStr = string.Empty;
	public string priceStr { get { return m_priceStr; } }

	// Change Money
	private int m_changeMoney;
	public int changeMoney { get { return m_changeMoney; } }

	public ShopItemData(int index, eShopType _ShopType, string SKU_AOS, string SKU_IOS, string priceStr, int changeMoney)
	{
		m_index = index;
		m_ShopType = _ShopType;
		m_SKU_AOS = SKU_AOS;
		m_SKU_IOS = SKU_IOS;
		m_priceStr = priceStr;
		m_changeMoney = changeMoney;
	}
}
