using UnityEngine;

/// <summary>
/// Manager of a mini-game scene, the parent of its panels (InfoGetScore_pre keeps a reference to it).
/// When the result panel (OnlyEndResult_pre) is closed it sends ResultInfoShowEnd here, and the player
/// goes back to the machine, which then pays RedoubleDB.V_GetAllReward.
/// </summary>
public class MiniPlayMgr : ViewBase
{
    void ResultInfoShowEnd()
    {
        m_ControlMgr.m_DBMgr.F_ChangeScence("Game", false, false, true, false);
    }
}
