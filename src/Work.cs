using UnityEngine;

public class Work : MonoBehaviour
{
    #region Private Variable

    /// <summary>
    /// Init sets every field, and Attack only changes HP.
    /// </summary>
    private int m_index; // Index 번호
    private int m_HP;    // 일에 대한 Work HP
    private int m_rewardMoney; // 일을 완수했을 때 주어지는 Money(Pop up창 Money)
    private int m_rewardExp;   // 일을 완수했을 때 주어지는 Exp(Pop up창 Exp)

    private eGrade m_ownerGrade; // 자신의 직위
    private eGrade m_seniorGrade; // 어떤 일을 맡는가에 대한 난이도

    #endregion

    #region Public Property

    public int index
    {
        get { return m_index; }
    }

    public int HP
    {
        get { return m_HP; }
    }

    public int rewardMoney
    {
        get { return m_rewardMoney; }
    }

    public int rewardExp
    {
        get { return m_rewardExp; }
    }

    public eGrade ownerGrade
    {
        get { return m_ownerGrade; }
    }

    public eGrade seniorGrade
    {
        get { return m_seniorGrade; }
    }

    #endregion

    #region Public Method
    public void Init(int index, eGrade ownerGrade, eGrade seniorGrade, int remainHP)
    {
        m_index = index;

        m_ownerGrade = ownerGrade; // 받아온 직위
        m_seniorGrade = seniorGrade; // 어떤 난이도의 직위의 일을 맡았는가에 대한 난이도
        GradeData data = Singleton<GameManager>.instance.GetGradeData(seniorGrade); // 어떤 난이도의 직위의 일을 맡았는가에 대한 Grade data 받아옴

        m_rewardMoney = data.rewardMoney; // 일을 완수했을 때 주어지는 돈
        m_rewardExp = data.rewardExp;     // 일을 완수했을 때 주어지는 경험치

        // -1 means no saved HP. Any other value, including 0, is restored as it is.
        if (remainHP == -1) // 남은 HP 정보가 없으면 새로 설정
        {
            // Compares the player's grade as an int with the task grade. Tasks at the player's own
            // grade use lowRankWorkHP, and all others use workHP.
            if (Singleton<GameManager>.instance.myPlayerInfo.grade == (int)m_seniorGrade) // 내 플레이어의 직위와 일의 난이도가 같으면 낮은 레벨의 일 HP
            {
                m_HP = data.lowRankWorkHP; 
            }
            else // 아니면 기존 일
            {
                m_HP = data.workHP;
            }
        }
        else
        {
            m_HP = remainHP;
        }
    }

    // target Attack
    public bool Attack(int attack)
    {
        bool isDead = false; // shot down check
        // Damage is applied first and then clamped, so overkill leaves HP at 0 instead of going
        // negative.
        m_HP -= attack; // 공격력만큼 HP 감소

        if (m_HP <= 0) // HP가 0 이하이면 0으로 고정하고 완료 처리
        {
            m_HP = 0;
            // Any later attack on a finished task also returns true.
            isDead = true;
        }

        return isDead;
    }

    #endregion
}
