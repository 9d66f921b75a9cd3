using UnityEngine;

/// <summary>
/// The running race's ranking on the race panel: the players around this player
/// (RaceDB.F_GetNearRankInfoByIndex), one row each, or, in self-only mode, this player's row alone.
/// </summary>
public class RaceStartRacePanel_pre : ViewBase
{
    public GameObject[] PlayerObj;
    public UILabel[] RankLab;
    public UILabel[] NameLab;
    public UILabel[] PtsLab;

    public GameObject SelfObj;
    public UILabel SelfRankLab;
    public UILabel SelfNameLab;
    public UILabel SelfPtsLab;

    /// <summary>
    /// Set by RaceingPanel_pre when its panel is collapsed to this player's row.
    /// </summary>
    public bool V_IsOnlyShowSelf { get; set; }

    /// <summary>
    /// Fills the panel when race information arrives, in the mode it is in.
    /// </summary>
    public void F_InitRacePlayerInfo()
    {
        safeUseDB();
        if (V_IsOnlyShowSelf)
        {
            F_SelfRacePlayerInfo();
        }
        else
        {
            F_InitRacePlayerInfo2();
        }
    }

    /// <summary>
    /// Shows all rows: one per player near this one, and hides the rows left over.
    /// </summary>
    public void F_InitRacePlayerInfo2()
    {
        safeUseDB();
        SelfObj.SetActive(false);
        for (int i = 0; i < PlayerObj.Length; i++)
        {
            RaceDB.RankInfo info = m_ControlMgr.m_DBMgr.m_RaceDB.F_GetNearRankInfoByIndex(i);
            if (info != null)
            {
                RankLab[i].text = info.rank;
                NameLab[i].text = info.Nick;
                PtsLab[i].text = info.pts;
                PlayerObj[i].SetActive(true);
            }
            else
            {
                PlayerObj[i].SetActive(false);
            }
        }
    }

    /// <summary>
    /// Hides the rows and shows this player's row alone, if this player is in the ranking.
    /// </summary>
    public void F_SelfRacePlayerInfo()
    {
        safeUseDB();
        for (int i = 0; i < PlayerObj.Length; i++)
        {
            PlayerObj[i].SetActive(false);
        }
        RaceDB.RankInfo info = m_ControlMgr.m_DBMgr.m_RaceDB.F_GetNearRankInfoByIndex(m_ControlMgr.m_DBMgr.m_RaceDB.F_GetSelfRankIndex());
        if (info != null)
        {
            SelfRankLab.text = info.rank;
            SelfNameLab.text = info.Nick;
            SelfPtsLab.text = info.pts;
            SelfObj.SetActive(true);
        }
    }

    /// <summary>
    /// Hides this player's row while the panel slides.
    /// </summary>
    public void F_SelfRacePlayerInfoHide()
    {
        SelfObj.SetActive(false);
    }
}
