using UnityEngine;

/// <summary>
/// One win's display for SlotsWinLineMgr: the won line (or, for a special win, the symbol that
/// won) on a sprite and its payout on a label. It keeps the line id and payout for the line
/// label that SlotsWinLineMgr writes while it shows the lines one by one.
/// </summary>
public class ShowRewardRuleNew_pre : ViewBase
{
    // The won line; its sprite name is the line id (the symbol id for a special win).
    public UISprite LineSprite;

    // The payout.
    public UILabel LineBonusLab;

    private int m_LineId;

    private string m_LineBonus = "0";

    /// <summary>
    /// A line win: line id, number of winning symbols on it, their positions and the payout. The
    /// symbols and positions are framed by SlotsWinLineMgr itself; this shows the line and payout.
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
    }

    public void F_ShowAllAnim()
    {
        SetShow(true);
    }

    public void F_Close()
    {
        SetShow(false);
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
    }
}
