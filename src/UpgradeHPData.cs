using UnityEngine;

/// <summary>
/// One step-up tier for HP. type separates step-by-step upgrades from skill upgrades.
/// </summary>
public class UpgradeHPData
{
	// 인덱스 번호
	private int m_index;
	public int index { get { return m_index; } }
	// 스텝업 비용
	private int m_price;
	public int price { get { return m_price; } }
	// 강화타입 (단계별강화 or 스킬강화)
	private int m_type;
	public int type { get { return m_type; } }
	// 스텝업 시 증가하는 HP
	private int m_upgradeHP;
	public int upgradeHP { get { return m_upgradeHP; } }
	// 스텝업 시 증가하는 HP 충전량
	private int m_upgradeHPChargeQuantity;
	public int upgradeHPChargeQuantity { get { return m_upgradeHPChargeQuantity; } }

	public UpgradeHPData(int index, int price, int type, int upgradeHP, int upgradeHPChargeQuantity)
	{
		m_index = index;
		m_price = price;
		m_type = type;
		m_upgradeHP = upgradeHP;
		m_upgradeHPChargeQuantity = upgradeHPChargeQuantity;
	}
}
