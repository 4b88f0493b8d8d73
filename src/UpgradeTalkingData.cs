using UnityEngine;

/// <summary>
/// One step-up tier for talking. type chooses which of the four branches in the comment below the
/// tier belongs to. Fields that do not apply to that branch are expected to be zero.
/// </summary>
public class UpgradeTalkingData
{
	// 인덱스 번호
	private int m_index;
	public int index { get { return m_index; } }
	// 스텝업 비용
	private int m_price;
	public int price { get { return m_price; } }
	// 강화타입 (전체 or 승진부장님 or 월급부장님 or 리더십왕)
	private int m_type;
	public int type { get { return m_type; } }
	// 스텝업 시 증가하는 승진 확률
	private float m_upgradePromotionPercent;
	public float upgradePromotionPercent { get { return m_upgradePromotionPercent; } }
	// 스텝업 시 증가하는 보상(돈)
	private int m_upgradeAddMoney;
	public int upgradeAddMoney { get { return m_upgradeAddMoney; } }
	// 스텝업 시 증가하는 보상(경험치)
	private int m_upgradeAddExp;
	public int upgradeAddExp { get { return m_upgradeAddExp; } }
	// 스텝업 시 증가하는 연봉낮은 사원에게 대화 시 작업 능력 증가
	private int m_upgradeLowRankWorkAbility;
	public int upgradeLowRankWorkAbility { get { return m_upgradeLowRankWorkAbility; } }

	public UpgradeTalkingData(int index, int price, int type, float upgradePromotionPercent, int upgradeAddMoney, int upgradeAddExp, int upgradeLowRankWorkAbility)
	{
		m_index = index;
		m_price = price;
		m_type = type;
		m_upgradePromotionPercent = upgradePromotionPercent;
		m_upgradeAddMoney = upgradeAddMoney;
		m_upgradeAddExp = upgradeAddExp;
		m_upgradeLowRankWorkAbility   = upgradeLowRankWorkAbility;
	}
}
