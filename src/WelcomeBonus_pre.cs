/*
 * Shows the player's current point total as a welcome bonus and closes after six seconds or on
 * Esc. On close it sends that amount through the add-coin event, writes an analytics record and
 * clears the new-player flag.
 */
using UnityEngine;

public class WelcomeBonus_pre : ViewBase, AlertHandler, EventHandler
{
    public UILabel CoinLab;

    private long NewCoins;
    void Start()
    {
        safeUseDB();

        RegisterEventHandle(EM_GAMEEVENT.EscCloseAlert, this);
        InitLab();
        Invoke("OnClickClose",6);
    }

    private void InitLab()
    {
        // Captured once here, so the amount shown is also the amount granted and logged when the
        // alert closes.
        NewCoins = (int)m_ControlMgr.m_DBMgr.m_LvDB.V_GetNowPoint;
        CoinLab.text = "$ " + NewCoins.ToString("n0");        
    }

    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        if (EventId == EM_GAMEEVENT.EscCloseAlert)
        {
            OnClickClose();
        }
    }
    
    public void F_ShowAlert(string Parameter)
    {
        
    }

    public void F_ClosedAlert()
    {

    }

    private void OnClickClose()
    {
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.OnlyAddCoinAdmin, NewCoins.ToString(), "true");

        //记录新手奖励金币日志
        int tMissionId = 0;
        // With no current mission, the log records mission id 0.
        if (m_ControlMgr.m_DBMgr.m_slotsDB.m_NowMission != null)
            tMissionId = m_ControlMgr.m_DBMgr.m_slotsDB.m_NowMission.Id;

        m_ControlMgr.m_PhoneHelper.CallNormetiaAnalysislog("T0G",
            "U:" + m_ControlMgr.m_DBMgr.m_LvDB.V_UserId +
            "|M:" + 0 +
            "|G:" + tMissionId + 
            "|E:" + 5 +
            "|I:" + 0 +
            "|C:" + NewCoins +
            "|A:" + NewCoins +
            "|O:" + 0
            );

        // Cleared only after the coins are sent, so the bonus is tied to this close.
        m_ControlMgr.m_DBMgr.m_LvDB.V_isNew = false;
        UnregisterObjEvent(this);
        m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.forgo, string.Empty, string.Empty);
    }
}
