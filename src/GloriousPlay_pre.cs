using UnityEngine;

/// <summary>
/// The Glorious bar above the reels: the four jackpots (mini, minor, major, grand: JackPotFourAdd
/// plus JackPotFourBase times the bet) and the collect bar toward the mini game, refreshed after
/// every spin and bet change. A full bar is 100, the amount GloriousPlayMiniGame_pre takes off
/// when its round ends; SlotsWinLineMgr opens that mini game itself.
/// </summary>
public class GloriousPlay_pre : ViewBase, EventHandler
{
    public UILabel[] JackPotLab;
    public UISlider CollectSlide;

    private MissionDB.MissionInfo m_myMission;

    public void InitScr(GameObject father)
    {
        safeUseDB();
        m_myMission = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission;
        RegisterEventHandle(EM_GAMEEVENT.slotsResultOk, this);
        RegisterEventHandle(EM_GAMEEVENT.slotsInfoChange, this);
        ShowInfo();
    }

    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        if (EventId == EM_GAMEEVENT.slotsResultOk || EventId == EM_GAMEEVENT.slotsInfoChange)
        {
            ShowInfo();
        }
    }

    private void ShowInfo()
    {
        for (int i = 0; i < JackPotLab.Length && i < m_myMission.JackPotFourAdd.Count; i++)
        {
            long value = m_myMission.JackPotFourAdd[i];
            if (i < m_myMission.JackPotFourBase.Count)
            {
                value += m_myMission.JackPotFourBase[i] * m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost;
            }
            JackPotLab[i].text = value.ToString("n0");
        }
        CollectSlide.sliderValue = m_myMission.GloriousPlayCollectNum / 100f;
    }

    void OnDestroy()
    {
        UnregisterObjEvent(this);
    }
}
