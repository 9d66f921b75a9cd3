using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One win's display for SlotsWinLineMgr: the won line (or, for a special win, the symbol that
/// won) on a sprite and its payout on a label, and one RewardBoxNew_pre on each cell of the win,
/// which plays that cell's symbol. It keeps the line id and payout for the line label that
/// SlotsWinLineMgr writes while it shows the lines one by one.
/// </summary>
public class ShowRewardRuleNew_pre : ViewBase
{
    // The won line; its sprite name is the line id (the symbol id for a special win).
    public UISprite LineSprite;

    // The payout.
    public UILabel LineBonusLab;

    // The prefab of one cell's box, copied for each cell of the win.
    public GameObject RewardBoxPre;

    private List<RewardBoxNew_pre> m_BoxList = new List<RewardBoxNew_pre>();

    private int m_LineId;

    private string m_LineBonus = "0";

    /// <summary>
    /// A line win: line id, number of winning symbols on it, their positions and the payout. The
    /// cells are the first iconNum of the positions given (line id 0, a scatter win) or of the
    /// line's rule.
    /// </summary>
    public void F_InitNewReward(int lineId, int iconNum, string lineIdList, string lineBonus)
    {
        m_LineId = lineId;
        m_LineBonus = lineBonus;
        if (LineSprite != null)
        {
            LineSprite.spriteName = m_LineId.ToString();
        }
        if (LineBonusLab != null)
        {
            LineBonusLab.text = m_LineBonus;
        }
        if (lineId == 0)
        {
            InitBoxes(lineIdList.Split(','), iconNum, false);
        }
        else
        {
            InitBoxes(m_ControlMgr.m_DBMgr.m_RuleConfig.F_GetRuleInfoById(lineId).Split(','), iconNum, false);
        }
    }

    /// <summary>
    /// A special win: its id, its positions ("a_b_c") and the symbol that won, shown on the
    /// sprite. It has no line payout of its own, so the payout reads "0".
    /// </summary>
    public void F_InitSpecReward(int speLineId, string speIconPos, int speIconId)
    {
        m_LineId = speLineId;
        m_LineBonus = "0";
        if (LineSprite != null)
        {
            LineSprite.spriteName = speIconId.ToString();
        }
        if (LineBonusLab != null)
        {
            LineBonusLab.text = string.Empty;
        }
        string[] cells = speIconPos.Split('_');
        InitBoxes(cells, cells.Length, true);
    }

    /// <summary>
    /// Shows the win and plays each cell's symbol (a cell already played since SlotsWinLineMgr
    /// last cleared V_RewardIconAnim is not played again).
    /// </summary>
    public void F_ShowAllAnim()
    {
        SetShow(true);
        for (int i = 0; i < m_BoxList.Count; i++)
        {
            m_BoxList[i].F_SetBoxShow(true);
        }
    }

    public void F_Close()
    {
        SetShow(false);
        for (int i = 0; i < m_BoxList.Count; i++)
        {
            m_BoxList[i].F_CloseThisBox();
        }
    }

    public string F_GetLineBonus()
    {
        return m_LineBonus;
    }

    public int F_GetLineId()
    {
        return m_LineId;
    }

    private void SetShow(bool isShow)
    {
        if (LineSprite != null)
        {
            LineSprite.gameObject.SetActive(isShow);
        }
        if (LineBonusLab != null)
        {
            LineBonusLab.gameObject.SetActive(isShow);
        }
        for (int i = 0; i < m_BoxList.Count; i++)
        {
            m_BoxList[i].gameObject.SetActive(isShow);
        }
    }

    /// <summary>
    /// Replaces the boxes of an earlier win with one box for each of the first count cells; each
    /// places its own parts at its cell.
    /// </summary>
    private void InitBoxes(string[] cells, int count, bool isSpec)
    {
        for (int i = 0; i < m_BoxList.Count; i++)
        {
            Destroy(m_BoxList[i].gameObject);
        }
        m_BoxList.Clear();
        for (int i = 0; i < count; i++)
        {
            GameObject boxObj = (GameObject)Instantiate(RewardBoxPre);
            boxObj.transform.parent = transform;
            boxObj.transform.localPosition = Vector3.zero;
            boxObj.transform.localScale = Vector3.one;
            RewardBoxNew_pre box = boxObj.GetComponent<RewardBoxNew_pre>();
            if (isSpec)
            {
                box.F_InitBoxSpec(m_LineId, int.Parse(cells[i]));
            }
            else
            {
                box.F_InitBox(m_LineId, int.Parse(cells[i]));
            }
            m_BoxList.Add(box);
        }
    }
}
