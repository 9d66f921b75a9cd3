/// <summary>
/// One row of the race reward table (RaceReward_pre): rank and reward of the entry at the given
/// index of the paid places (RaceDB.F_GetAllRankInfoByIndex).
/// </summary>
public class RaceRewardBox_pre : ViewBase
{
    public UILabel RankLab;
    public UILabel RewardLab;

    public void F_InitRankBox(int index)
    {
        safeUseDB();
        RaceDB.RankInfo info = m_ControlMgr.m_DBMgr.m_RaceDB.F_GetAllRankInfoByIndex(index);
        if (info != null)
        {
            RankLab.text = info.rank;
            RewardLab.text = info.reward;
        }
    }
}
