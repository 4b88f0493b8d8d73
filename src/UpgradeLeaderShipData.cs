using UnityEngine;

/// <summary>
/// One step-up tier for leadership. type chooses between the HP field and the money and experience
/// fields.
/// </summary>
public class UpgradeLeaderShipData
{
	// 인덱스 번호
	private int m_index;
	public int index { get { return m_index; } }
	// 스텝업 비용
	private int m_price;
	public int price { get { return m_price; } }
	// 강화타입 (HP or  LeaderShip)
	private int m_type;
	public int type { get { return m_type; } }
	// HP시 증가하는 HP
	private int m_upgradeLeaderShipHP;
	public int upgradeLeaderShipHP { get { return m_upgradeLeaderShipHP; } }
	// LeaderShip시 증가하는 보상 균등 배분율(돈)
	private int m_upgradeLeaderShipMoney;
	public int upgradeLeaderShipMoney { get { return m_upgradeLeaderShipMoney; } }
	// LeaderShip시 증가하는 보상 균등 배분율(경험치)
    private int m_upgradeLeaderShipExp;
	public int upgradeLeaderShipExp { get { return m_upgradeLeaderShipExp; } }

	public UpgradeLeaderShipData(int index, int price, int type, int upgradeLeaderShipHP, int upgradeLeaderShipMoney, int upgradeLeaderShipExp)
	{
		m_index = index;
		m_price = price;
		m_type = type;
		m_upgradeLeaderShipHP = upgradeLeaderShipHP;
		m_upgradeLeaderShipMoney = upgradeLeaderShipMoney;
		m_upgradeLeaderShipExp   = upgradeLeaderShipExp;
	}
}
