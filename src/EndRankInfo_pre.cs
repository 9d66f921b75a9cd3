using UnityEngine;

/// <summary>
/// One row of the race result list (EndHasBonus_pre): rank, name, points and reward of the entry
/// at the given index of the last race's ranking (RaceDB.F_GetRankRewardInfo).
/// </summary>
public class EndRankInfo_pre : ViewBase
{
    public UILabel RankLab;
    public UILabel NameLab;
    public UILabel PtsLab;
    public UILabel RewardLab;

    public void F_InitRankBox(int index)
    {
        safeUseDB();
        RaceDB.RankInfo info = m_ControlMgr.m_DBMgr.m_RaceDB.F_GetRankRewardInfo(index);
        if (info != null)
        {
            RankLab.text = info.rank;
            NameLab.text = info.Nick;
            PtsLab.text = info.pts;
            RewardLab.text = info.reward;
        }
    }
}
