using UnityEngine;

/// <summary>
/// Global tuning values loaded from a single row.
/// </summary>
public class EtcData
{
	// 반복 오프닝 스킵 번호
	private int m_repeatOpeningNum;
	public int repeatOpeningNum { get { return m_repeatOpeningNum; } }

	// 스킵팝업 표시 횟수
	private int m_skipOpeningNum;
	public int skipOpeningNum { get { return m_skipOpeningNum; } }

	// 피버 타임 체크 번호
	private int m_feverTimeCheckNum;
	public int feverTimeCheckNum { get { return m_feverTimeCheckNum; } }

	// 피버 타임 확률(%)
	private float m_feverTimePercent;
	public float feverTimePercent { get { return m_feverTimePercent; } }

	// 이벤트 스토리 체크 번호
	private int m_eventStoryCheckNum;
	public int eventStoryCheckNum { get { return m_eventStoryCheckNum; } }

	// 이벤트 스토리 확률(%)
	private float m_eventStoryPercent;
	public float eventStoryPercent { get { return m_eventStoryPercent; } }

	// 아르바이트 보상 최소
	private int m_partTimeJobRewardMin;
	public int partTimeJobRewardMin { get { return m_partTimeJobRewardMin; } }

	// 아르바이트 보상 최대
	private int m_partTimeJobRewardMax;
	public int partTimeJobRewardMax { get { return m_partTimeJobRewardMax; } }

	// 비정규직급 특정 횟수 실패 떄마다 승진기회 받음
	private int m_contractEmployeeFailCount;
	public int contractEmployeeFailCount { get { return m_contractEmployeeFailCount; } }

	// 승진 실패 횟수(Count)마다 승진 기회 +1
	private int m_promotionFailCount;
	public int promotionFailCount { get { return m_promotionFailCount; } }
	
	// 부정 답변 체크 횟수
	private int m_negativeAnswerCheckNum;
	public int negativeAnswerCheckNum { get { return m_negativeAnswerCheckNum; } }

	// 호감 아이콘 최대 갯수
	private int m_goodIconMaxCount;
	public int goodIconMaxCount { get { return m_goodIconMaxCount; } }

	// 화난 부하직원 체크 횟수
	private int m_lowRankEmployeeAngerCheckNum;
	public int lowRankEmployeeAngerCheckNum { get { return m_lowRankEmployeeAngerCheckNum; } }

	// 등급별 승진 확률 증가
	private int m_addPromotionPercentAtClassType;
	public int addPromotionPercentAtClassType { get { return m_addPromotionPercentAtClassType; } }

	// 로딩 페이지 출력 텍스트 갯수
	private int m_loadingTextCount;
	public int loadingTextCount { get { return m_loadingTextCount; } }

	// 로딩 페이지 고용주 아이콘 출력 텍스트 갯수
	private int m_employerTextCount;
	public int employerTextCount { get { return m_employerTextCount; } }

	public EtcData(int repeatOpeningNum, int skipOpeningNum, int feverTimeCheckNum, float feverTimePercent, int eventStoryCheckNum, float eventStoryPercent, int partTimeJobRewardMin, int partTimeJobRewardMax, int contractEmployeeFailCount, int promotionFailCount, int negativeAnswerCheckNum, int goodIconMaxCount, int lowRankEmployeeAngerCheckNum, int addPromotionPercentAtClassType, int loadingTextCount, int employerTextCount)
	{
		m_repeatOpeningNum = repeatOpeningNum;
		m_skipOpeningNum = skipOpeningNum;
		m_feverTimeCheckNum = feverTimeCheckNum;
		m_feverTimePercent = feverTimePercent;
		m_eventStoryCheckNum = eventStoryCheckNum;
		m_eventStoryPercent = eventStoryPercent;
		m_partTimeJobRewardMin = partTimeJobRewardMin;
		m_partTimeJobRewardMax = partTimeJobRewardMax;
		m_contractEmployeeFailCount = contractEmployeeFailCount;
		m_promotionFailCount = promotionFailCount;
		m_negativeAnswerCheckNum = negativeAnswerCheckNum;
		m_goodIconMaxCount = goodIconMaxCount;
		m_lowRankEmployeeAngerCheckNum = lowRankEmployeeAngerCheckNum;
		m_addPromotionPercentAtClassType = addPromotionPercentAtClassType;
		m_loadingTextCount = loadingTextCount;
		m_employerTextCount = employerTextCount;
	}
}
