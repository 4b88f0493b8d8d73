/*
 * Fills a scrolling collection grid with grade entries or retirement-reason entries, chosen by the
 * button type passed to Init. It also shows how much of that collection the player has completed
 * as a bar and a percentage, plus a bonus figure for retirements. Entries are packed three to a
 * row item: the Add methods instantiate a row on its first slot and write the next two entries
 * into that same row. Clicking an entry records this popup in the popup history and hides it. It
 * then opens a detail popup whose text is built from grade, sub grade or retirement data.
 */
using UnityEngine;
using System.Collections.Generic;

public class CollectionViewPopup : UIBase
{
    public UIGrid grid;
    public UIPanel scrollViewPanel;
    public UIScrollView scrollView;
    public UIProgressBar progressBar;
    public UILabel percentLabel;
    public UILabel titleLabel;
    public UILabel subTitleLabel;
    public UILabel bonusLabel;
    public GameObject scrollViewItem;

    private eCollectionButtonType m_buttonType;
    /// <summary>
    /// Stored by Init and invoked only after a retirement entry has opened its detail popup; it may
    /// be null, which is checked before the call.
    /// </summary>
    private CollectionPopup.UIBottomRefreshCallback m_UIBottomRefreshCallback;

    public void Start()
    {
        SoundManager.instance.PlayEffect(eEffectSoundType.PopupOpen);

        // Resetting the scroll position when the popup starts makes the view open at its first row
        // instead of wherever the content happens to lie.
        scrollView.ResetPosition();
    }

    public void Init(eCollectionButtonType type, CollectionPopup.UIBottomRefreshCallback UIBottomRefreshCallback)
    {
        m_buttonType = type;
        m_UIBottomRefreshCallback = UIBottomRefreshCallback;

        subTitleLabel.text = Singleton<LocalizeManager>.instance.Get("AchievementPercent");

        // Hidden by default; only the retirement case turns it back on, so the grade view never
        // shows a bonus.
        bonusLabel.gameObject.SetActive(false);

        switch (m_buttonType)
        {
            case eCollectionButtonType.Grade:
                titleLabel.text = Singleton<LocalizeManager>.instance.Get("Grade");
                int myHighscoreGrade = Singleton<GameManager>.instance.myPlayerInfo.highScoreGrade;
                int maxGradeNum = Singleton<GameManager>.instance.gradeDataList.Count;
                // Completion is the best grade reached divided by the number of grades: grade 6 of
                // 12 gives 0.5 and the label reads 50 %. The int cast truncates rather than
                // rounds, so 0.756 shows 75 %.
                progressBar.value = (float)myHighscoreGrade / maxGradeNum;
                percentLabel.text = (int)(progressBar.value * 100) + " %";
                AddGradeItems();
                break;
            case eCollectionButtonType.Retirement:
                titleLabel.text = Singleton<LocalizeManager>.instance.Get("ReasonForRetirement");
                int myRetirementListCount = Singleton<GameManager>.instance.GetMyRetirementListCount();
                // The denominator is one fewer than the retirement table holds. That matches the
                // number of entries shown when the entry with index 107, which AddRetirementItems
                // skips, is in the table.
                int maxRetirementListCount = Singleton<GameManager>.instance.retirementDataList.Count - 1;
                // With nothing collected the bar is set straight to 0 without doing the division.
                if(myRetirementListCount == 0)
                {
                    progressBar.value = 0f;
                }
                else
                {
                    progressBar.value = (float)myRetirementListCount / maxRetirementListCount;
                }
                percentLabel.text = (int)(progressBar.value * 100) + " %";
                AddRetirementItems();
                bonusLabel.gameObject.SetActive(true);
                // The bonus is a tenth of the percentage, truncated: a bar at 0.75 shows 75 % and
                // passes 7 to the localized format string.
                bonusLabel.text = string.Format(Singleton<LocalizeManager>.instance.Get("RetirementAchievementBonus"), 
                    (int)(progressBar.value * 10));
                break;
        }

        SetScrollViewSize();
    }

    /// <summary>
    /// Lays out grades first, then sub grades, three to a row item; seq is the slot position handed
    /// to SetItemInfo. For grades the slot comes from each entry's own index mod 3: indices 1, 2
    /// and 3 fill the first, second and third slots of one row, and index 4 opens the next row.
    /// </summary>
    private void AddGradeItems()
    {
        int seq          = 0;
        int gridItemNum = 0;
        CollectionViewItem item = null;

        Dictionary<int, GradeData> gradeDataList = Singleton<GameManager>.instance.gradeDataList;
        foreach (GradeData data in gradeDataList.Values)
        {
            // Precondition: the first value's index must leave remainder 1. Remainders 2 and 0
            // write into the row item opened earlier, and item starts out null.
            gridItemNum = data.index % 3;

            switch (gridItemNum)
            {
                case 1:
                    // 3的倍數的第一個
                    GameObject go = (GameObject)GameObject.Instantiate(scrollViewItem);
                    // If instantiation or the component lookup fails, the break skips this entry
                    // without advancing seq, and later slots keep writing into the previous row
                    // item.
                    if (go == null)
                        break;

                    CollectionViewItem rowItem = go.GetComponent<CollectionViewItem>();
                    if (rowItem == null)
                        break;

                    rowItem.Init(eCollectionButtonType.Grade, this.OnClickGradeItem);

                    rowItem.SetItemInfo(data.index,
                                   Singleton<LocalizeManager>.instance.Get(string.Format("GradeName{0:00}", data.index)),
                                   seq,
                                   false);

                    // Parenting under the grid's transform puts the row into the grid, and the
                    // scale reset keeps it at unit size under its new parent.
                    rowItem.transform.parent      = grid.transform;
                    rowItem.transform.localScale = Vector3.one;

                    item = rowItem;

                    seq++;

                    break;
                case 2:
                    // 3的倍數的第二個
                    item.SetItemInfo(data.index,
                                     Singleton<LocalizeManager>.instance.Get(string.Format("GradeName{0:00}", data.index)),
                                     seq,
                                     false);

                    seq++;
                    break;
                case 0:
                    // 最後一個
                    item.SetItemInfo(data.index,
                                     Singleton<LocalizeManager>.instance.Get(string.Format("GradeName{0:00}", data.index)),
                                     seq,
                                     false);

                    seq = 0;
                    break;
            }         
        }

        // sub grade
        Dictionary<int, SubGradeData> subGradeDataList = Singleton<GameManager>.instance.subGradeDataList;
        // gridItemNum and seq carry over from the last grade, so sub grades continue a partly
        // filled row. If the last grade index was 10 (remainder 1), the first sub grade fills the
        // second slot of that row and the next fills the third. The one after that opens a new
        // row. When the grade count divides by 3, the first sub grade opens a fresh row.
        foreach (SubGradeData data in subGradeDataList.Values)
        {
            gridItemNum++;
            // Wrapping at 3 keeps the counter in the same 1, 2, 0 cycle that index % 3 produced in
            // the grade loop.
            if (gridItemNum == 3)
            {
                gridItemNum = 0;
            }

            switch (gridItemNum)
            {
                case 1:
                    // 3的倍數的第一個
                    GameObject go = (GameObject)GameObject.Instantiate(scrollViewItem);
                    if (go == null)
                        break;

                    CollectionViewItem rowItem = go.GetComponent<CollectionViewItem>();
                    if (rowItem == null)
                        break;

                    // Sub grade entries use the grade click handler too; OnClickGradeItem tells
                    // the two kinds apart by which table lookup succeeds.
                    rowItem.Init(eCollectionButtonType.Grade, this.OnClickGradeItem);

                    // data.index serves both as the click id and as the GradeName localization
                    // key, so sub grade indices share the key space of grades.
                    rowItem.SetItemInfo(data.index,
                                   Singleton<LocalizeManager>.instance.Get(string.Format("GradeName{0:00}", data.index)),
                                   seq,
                                   false);

                    rowItem.transform.parent      = grid.transform;
                    rowItem.transform.localScale = Vector3.one;

                    item = rowItem;

                    seq++;

                    break;
                case 2:
                    // 3的倍數的第二個
                    item.SetItemInfo(data.index,
                                     Singleton<LocalizeManager>.instance.Get(string.Format("GradeName{0:00}", data.index)),
                                     seq,
                                     false);

                    seq++;
                    break;
                case 0:
                    // 最後一個
                    item.SetItemInfo(data.index,
                                     Singleton<LocalizeManager>.instance.Get(string.Format("GradeName{0:00}", data.index)),
                                     seq,
                                     false);

                    // seq is not reset on the grade loop's slot 0 path only; here it is reset too,
                    // so both loops keep seq in 0..2.
                    seq = 0;
                    break;
            }
        }
    }

    /// <summary>
    /// Here the slot comes from the running count rather than the entry index: (seq + 1) % 3 gives
    /// 1, 2, 0 for seq 0, 1, 2. So seq 0 opens a row, seq 3 opens the next, and so on. Entries with
    /// index 107 are skipped before any counting, so they take no slot.
    /// </summary>
    private void AddRetirementItems()
    {
        int seq = 0;
        CollectionViewItem item = null;

        Dictionary<int, RetirementData> retirementDataList = Singleton<GameManager>.instance.retirementDataList;
        foreach (RetirementData data in retirementDataList.Values)
        {
            if (data.index == 107)
                continue;

            // The new flag is looked up for each entry and passed to whichever slot that entry
            // fills.
            bool isNew = Singleton<GameManager>.instance.GetMyRetirementIsNew(data.index);

            switch ((seq + 1) % 3)
            {
                case 1:
                    // 3的倍數的第一個
                    GameObject go = (GameObject)GameObject.Instantiate(scrollViewItem);
                    if (go == null)
                        break;

                    CollectionViewItem rowItem = go.GetComponent<CollectionViewItem>();
                    if (rowItem == null)
                        break;

                    rowItem.Init(eCollectionButtonType.Retirement, this.OnClickRetirementItem);

                    rowItem.SetItemInfo(data.index,
                                   Singleton<LocalizeManager>.instance.Get(string.Format("RetirementTitle{0:00}", data.index)),
                                   seq,
                                   isNew);

                    rowItem.transform.parent      = grid.transform;
                    rowItem.transform.localScale = Vector3.one;

                    item = rowItem;

                    seq++;

                    break;
                case 2:
                    // 3的倍數的第二個
                    item.SetItemInfo(data.index,
                                     Singleton<LocalizeManager>.instance.Get(string.Format("RetirementTitle{0:00}", data.index)),
                                     seq,
                                     isNew);

                    seq++;
                    break;
                case 0:
                    // 最後一個
                    item.SetItemInfo(data.index,
                                     Singleton<LocalizeManager>.instance.Get(string.Format("RetirementTitle{0:00}", data.index)),
                                     seq,
                                     isNew);
                                    
                    // Unlike the grade loops, seq keeps counting across rows here because it also
                    // drives the slot, so each row's items receive positions 0,1,2, 3,4,5 and so
                    // on.
                    seq++;
                    break;
            }                 
        }
    }

    /// <summary>
    /// Builds the reward text for a clicked grade or sub grade id, then opens the detail popup. The
    /// same number is looked up in both the grade and the sub grade tables. When both match, the
    /// grade branch wins and the sub grade data goes unused.
    /// </summary>
    private void OnClickGradeItem(int grade)
    {
        Singleton<PopupManager>.instance.AddHistoryPopup(gameObject);

        Hide();

        int _index               = 0;
        string _rewardText = string.Empty;

        // 一般職位
        GradeData gradeData = Singleton<GameManager>.instance.GetGradeData(grade);

        // 特殊職位
        SubGradeData subGradeData = Singleton<GameManager>.instance.GetSubGradeData((eSubGrade)grade);

        if (gradeData != null)
        {
            _index      = gradeData.index;
            _rewardText = Singleton<LocalizeManager>.instance.Get("SeverancePay") + gradeData.severancePay;

            bool isSubGradeSeveranceDouble = CheckSubGradeSeveranceDouble();

            // Multipliers stack: the current sub grade's SeverancePayDouble plus the purchased
            // double gives triple, and either one alone gives double. Neither leaves only the base
            // line. With a severance pay of 100 and both active, the second line shows the
            // SeverancePayTriple text followed by 300.
            if (isSubGradeSeveranceDouble)
            {
                if (Singleton<GameManager>.instance.buyDoubleSeverancePay)
                {
                    _rewardText += "\n";
                    _rewardText += "(" + Singleton<LocalizeManager>.instance.Get("SeverancePayTriple") + gradeData.severancePay * 3 + ")";
                }
                else
                {
                    _rewardText += "\n";
                    _rewardText += "(" + Singleton<LocalizeManager>.instance.Get("SeverancePayDouble") + gradeData.severancePay * 2 + ")";
                }
            }
            else
            {
                if (Singleton<GameManager>.instance.buyDoubleSeverancePay)
                {
                    _rewardText += "\n";
                    _rewardText += "(" + Singleton<LocalizeManager>.instance.Get("SeverancePayDouble") + gradeData.severancePay * 2 + ")";
                }
            }
           
        }
        else if (subGradeData != null)
        {
            _index = subGradeData.index;

            int _rewardIndex = 0;
            // Every reward after the first is preceded by a newline, so three rewards give three
            // lines with no trailing break.
            foreach (int key in subGradeData.rewardList.Keys)
            {
                if (_rewardIndex > 0)
                    _rewardText += "\n";
       
                _rewardIndex++;

                // The value feeds the format strings; SeverancePayDouble ignores it and shows a
                // fixed X2 or X3 depending on the purchase.
                float value = subGradeData.rewardList[key];

                switch ((eSubGradeRewardType)key)
                {
                    case eSubGradeRewardType.None:
                        // None assigns instead of appending, replacing any text that earlier
                        // rewards built with the NoChange text.
                        _rewardText  = Singleton<LocalizeManager>.instance.Get("NoChange");
                        break;
                    case eSubGradeRewardType.PromotionPercentUp:
                        _rewardText += string.Format(Singleton<LocalizeManager>.instance.Get("PromotionPercentUp"), value);
                        break;
                    case eSubGradeRewardType.PromotionPercentDown:
                        _rewardText += string.Format(Singleton<LocalizeManager>.instance.Get("PromotionPercentDown"), value);
                        break;
                    case eSubGradeRewardType.SeverancePayDouble:
                        if (Singleton<GameManager>.instance.buyDoubleSeverancePay)
                        {
                            _rewardText += Singleton<LocalizeManager>.instance.Get("SeverancePayAdd") + "X3";
                        }
                        else
                        {
                            _rewardText += Singleton<LocalizeManager>.instance.Get("SeverancePayAdd") + "X2";
                        }
                        break;
                    case eSubGradeRewardType.PartTimeJobRewardUp:
                        _rewardText += Singleton<LocalizeManager>.instance.Get("PartTimeJobWorkReward") + " +" + value;
                        break;
                    case eSubGradeRewardType.RewardMoneyUp:
                        _rewardText += Singleton<LocalizeManager>.instance.Get("RewardMoneyUp") + " +" + value;
                        break;
                }
            }
        }

        // If neither table matched, _index stays 0, so the keys become GradeName00 and GradeDesc00
        // and the reward text stays empty. The clicked id, not _index, is passed as the detail
        // popup's id.
        CollectionDetailPopup detailPopup = Singleton<PopupManager>.instance.Show<CollectionDetailPopup>(true);
        detailPopup.Init(eCollectionButtonType.Grade,
                 grade,
                 Singleton<LocalizeManager>.instance.Get(string.Format("GradeName{0:00}", _index)),
                 Singleton<LocalizeManager>.instance.Get(string.Format("GradeDesc{0:00}", _index)),
                 _rewardText);
    }

    /// <summary>
    /// Opens the detail popup for one retirement reason and only then runs the bottom refresh
    /// callback. The parameter is the click id, while the localization keys use data.index from the
    /// looked-up record.
    /// </summary>
    private void OnClickRetirementItem(int index)
    {
        Singleton<PopupManager>.instance.AddHistoryPopup(gameObject);

        Hide();

        // Precondition: index must exist in the retirement table, since data.index is read below.
        RetirementData data = Singleton<GameManager>.instance.GetRetirementData(index);

        float percent = Singleton<GameManager>.instance.GetRetirementPercent(index);

        string title = Singleton<LocalizeManager>.instance.Get(string.Format("RetirementTitle{0:00}", data.index));
        string desc  = Singleton<LocalizeManager>.instance.Get(string.Format("RetirementDesc{0:00}", data.index));
        // A zero percent leaves the extra line empty; any other value is formatted into the
        // PercentToSurvival text.
        string special   = (percent == 0 ? string.Empty :
             string.Format(Singleton<LocalizeManager>.instance.Get("PercentToSurvival"), percent));

        CollectionDetailPopup detailPopup = Singleton<PopupManager>.instance.Show<CollectionDetailPopup>(true);
        detailPopup.Init(eCollectionButtonType.Retirement,
                 index,
                 title,
                 desc,
                 special);

        if(m_UIBottomRefreshCallback != null)
        {
            m_UIBottomRefreshCallback();
        }
    }

    /// <summary>
    /// Keeps the panel's clip width and height (z and w of baseClipRegion) and sets the centre
    /// offset (x and y) to zero. A clip of (0, 40, 600, 800) becomes (0, 0, 600, 800).
    /// </summary>
    private void SetScrollViewSize()
    {
        Vector2 size = Vector2.zero;
        size.x = scrollViewPanel.baseClipRegion.z;
        size.y = scrollViewPanel.baseClipRegion.w;

        scrollViewPanel.baseClipRegion = new Vector4(0, 0, size.x, size.y);
    }

    /// <summary>
    /// Reports whether the player's current sub grade lists a SeverancePayDouble reward. Having no
    /// sub grade returns false before GetCurrSubGradeData is called. Otherwise every reward key is
    /// checked, and one match is enough.
    /// </summary>
    private bool CheckSubGradeSeveranceDouble()
    {
        if (Singleton<GameManager>.instance.myPlayerInfo.subGrade == eSubGrade.None)
            return false;

        bool isDouble = false;

        SubGradeData subGradeData = Singleton<GameManager>.instance.GetCurrSubGradeData();
        foreach (int key in subGradeData.rewardList.Keys)
        {
            eSubGradeRewardType type = (eSubGradeRewardType)key;

            switch (type)
            {
                case eSubGradeRewardType.SeverancePayDouble:
                    isDouble = true;
                    break;
            }
        }

        return isDouble;
    }
}
