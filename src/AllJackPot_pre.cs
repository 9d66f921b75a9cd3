using UnityEngine;

/// <summary>
/// The jackpot panel above the reels (built when the machine has "ALLjackPot" or a jackpot panel
/// type): one label per pool of the mission's AllJackPot, refreshed after every spin.
/// </summary>
public class AllJackPot_pre : ViewBase, EventHandler
{
    public UILabel[] JackPotLab;

    private MissionDB.MissionInfo m_myMission;

    public void LabelInit()
    {
        safeUseDB();
        m_myMission = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission;
        RegisterEventHandle(EM_GAMEEVENT.slotsResultOk, this);
        ShowValue();
    }

    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        if (EventId == EM_GAMEEVENT.slotsResultOk)
        {
            ShowValue();
        }
    }

    private void ShowValue()
    {
        for (int i = 0; i < JackPotLab.Length && i < m_myMission.AllJackPot.Count; i++)
        {
            JackPotLab[i].text = m_myMission.AllJackPot[i].ToString("n0");
        }
    }

    void OnDestroy()
    {
        UnregisterObjEvent(this);
    }
}
