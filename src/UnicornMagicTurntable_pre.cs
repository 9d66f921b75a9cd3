using UnityEngine;

/// <summary>
/// The unicorn turntable bar above the reels. When a spin wins the unicorn mini game, the win
/// display stops with StopCanSpin; one second later this bar opens the turntable result
/// (UnicornMagicTurntableBonus, with the mission's UnicornMagicType), which leads on to the mini
/// game and lets the player spin again.
/// </summary>
public class UnicornMagicTurntable_pre : ViewBase, EventHandler
{
    private MissionDB.MissionInfo m_myMission;

    public void InitScr(GameObject father)
    {
        safeUseDB();
        m_myMission = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission;
        RegisterEventHandle(EM_GAMEEVENT.StopCanSpin, this);
    }

    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        if (EventId == EM_GAMEEVENT.StopCanSpin && m_myMission.UnicornMagicMiniGame != null)
        {
            Invoke("ShowTurntableBonus", 1f);
        }
    }

    private void ShowTurntableBonus()
    {
        m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.UnicornMagicTurntableBonus, m_myMission.UnicornMagicType.ToString(), null, string.Empty, true);
    }

    void OnDestroy()
    {
        UnregisterObjEvent(this);
    }
}
