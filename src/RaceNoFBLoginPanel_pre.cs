/// <summary>
/// The race panel part shown to players not signed in to Facebook: the race's prize pool and the
/// number of players, from RaceDB.V_GetRaceInfo.
/// </summary>
public class RaceNoFBLoginPanel_pre : ViewBase
{
    public UILabel PoolLab;
    public UILabel PopNumLab;

    public void InitRaceBegin()
    {
        safeUseDB();
        RaceDB.RaceInfo info = m_ControlMgr.m_DBMgr.m_RaceDB.V_GetRaceInfo;
        PoolLab.text = info.m_poolNum;
        PopNumLab.text = info.m_PopNum.ToString();
    }
}
