/*
 * Holds the player's starting values: level, grade, money, experience, HP with its recharge time
 * and amount, work speed and ability, adventure count, touch work values, a promotion percent
 * bonus, a promotion fail count and answer counters. Every value is set once in the constructor
 * and exposed only through read-only properties, so nothing in this class changes them afterwards.
 */
using UnityEngine;

public class InitPlayerData
{
	// 레벨
	private int m_level;
	public int level { get { return m_level; } }
	// 등급
	private int m_grade;
	public int grade { get { return m_grade; } }
	// 재산
	private int m_money;
	public int money { get { return m_money; } }
	// 경험
	private int m_experience;
	public int experience { get { return m_experience; } }
	// HP
	private int m_hp;
	public int hp { get { return m_hp; } }
	// HP 충전시간
	private float m_hpChargingTime;
	public float hpChargingTime { get { return m_hpChargingTime; } }
	// HP 충전량
	private int m_hpChargeQuantity;
	public int hpChargeQuantity { get { return m_hpChargeQuantity; } }
	// 작업 속도
	private int m_workSpeed;
	public int workSpeed { get { return m_workSpeed; } }
	// 작업 능력
	private int m_workAbility;
	public int workAbility { get { return m_workAbility; } }
	// 가능한 모험 횟수
	private int m_numOfPossibleAdventure;
	public int numOfPossibleAdventure { get { return m_numOfPossibleAdventure; } }
	// 터치 작업 능력
	private int m_touchWorkAbility;
	public int touchWorkAbility { get { return m_touchWorkAbility; } }
	// 터치 소모 HP
	private int m_touchHPConsume;
	public int touchHPConsume { get { return m_touchHPConsume; } }
	// 승진 확률 증가 퍼센트
	private float m_increasedPromotionPercent;
	/// <summary>
	/// This is a float, unlike the int counters around it, so a fractional percentage is kept as
	/// given.
	/// </summary>
	public float increasedPromotionPercent { get { return m_increasedPromotionPercent; } }
	// 승진 실패 횟수
	private int m_promotionFailCount;
	public int promotionFailCount { get { return m_promotionFailCount; } }
	// 긍정 답변 카운트
	private int m_positiveAnswerCount;
	/// <summary>
	/// The current and total counters for each answer kind are separate inputs; nothing here
	/// derives one from the other.
	/// </summary>
	public int positiveAnswerCount { get { return m_positiveAnswerCount; } }
	// 누적 긍정 답변 카운트
	private int m_totalPositiveAnswerCount;
	public int totalPositiveAnswerCount { get { return m_totalPositiveAnswerCount; } }
	// 부정 답변 카운트
	private int m_negativeAnswerCount;
	public int negativeAnswerCount { get { return m_negativeAnswerCount; } }
	// 누적 부정 답변 카운트
	private int m_totalNegativeAnswerCount;
	public int totalNegativeAnswerCount { get { return m_totalNegativeAnswerCount; } }

	/// <summary>
	/// Arguments map to fields by position. Many neighbours share the int type, for example the
	/// four answer counters, so a swapped pair still compiles and shows up only as wrong values.
	/// </summary>
	public InitPlayerData(int level, int grade, int money, int experience, int hp, float hpChargingTime, int hpChargeQuantity, int workSpeed, int workAbility, int numOfPossibleAdventure, int touchWorkAbility, int touchHPConsume, float increasedPromotionPercent, int promotionFailCount, int positiveAnswerCount, int totalPositiveAnswerCount, int negativeAnswerCount, int totalNegativeAnswerCount)
	{
		m_level = level;
		m_grade = grade;
		m_money = money;
		m_experience = experience;
		m_hp = hp;
		m_hpChargingTime = hpChargingTime;
		m_hpChargeQuantity = hpChargeQuantity;
		m_workSpeed = workSpeed;
		m_workAbility = workAbility;
		m_numOfPossibleAdventure = numOfPossibleAdventure;
		m_touchWorkAbility = touchWorkAbility;
		m_touchHPConsume = touchHPConsume;
		m_increasedPromotionPercent = increasedPromotionPercent;
		m_promotionFailCount = promotionFailCount;
		m_positiveAnswerCount = positiveAnswerCount;
		m_totalPositiveAnswerCount = totalPositiveAnswerCount;
		m_negativeAnswerCount = negativeAnswerCount;
		m_totalNegativeAnswerCount = totalNegativeAnswerCount;
	}
}
