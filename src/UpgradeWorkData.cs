using UnityEngine;

/// <summary>
/// One step-up tier for the work stat. index orders the tiers and price is the cost of taking this
/// step.
/// </summary>
public class UpgradeWorkData
{
	// 인덱스 번호
	private int m_index;
	public int index { get { return m_index; } }
	// 스텝업 비용
	private int m_price;
	public int price { get { return m_price; } }
	// 강화타입 (일 or 모험)
	private int m_type;
	public int type { get { return m_type; } }
	// 스텝업 시 증가하는 작업 능력
	private int m_upgradeWorkAbility;
	public int upgradeWorkAbility { get { return m_upgradeWorkAbility; } }
	// 스텝업 시 증가하는 터치 작업 능력
	private int m_upgradeTouchWorkAbility;
	public int upgradeTouchWorkAbility { get { return m_upgradeTouchWorkAbility; } }
	// 도움 요청 시 감소하는 시간 ( 0~100 : 0% ~ 100% )
	private int m_reducedHelpMaxTime;
	public int reducedHelpMaxTime { get { return m_reducedHelpMaxTime; } }

	public UpgradeWorkData(int index, int price, int type, int upgradeWorkAbility, int upgradeTouchWorkAbility, int reducedHelpMaxTime)
	{
		m_index = index;
		m_price = price;
		m_type = type;
		m_upgradeWorkAbility = upgradeWorkAbility;
		m_upgradeTouchWorkAbility = upgradeTouchWorkAbility;
		m_reducedHelpMaxTime = reducedHelpMaxTime;
	}
}
