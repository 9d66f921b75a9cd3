/*
 * Shows a reward alert for a bonus passed in as a string and credits it when collected; Escape
 * also collects, and collecting logs the award and closes.
 */
using UnityEngine;

public class GoogleAd_pre : ViewBase, AlertHandler, EventHandler
{
    private string m_Bonus = string.Empty;
    public UILabel BonusLab;
	
	void Start () {
        RegisterEventHandle(EM_GAMEEVENT.EscCloseAlert, this);
	}

    void Update()
    { 
    
    }

    public void F_ShowAlert(string Parameter)
    {
        safeUseDB();
        // Parameter must parse as an int, both here and again in OnClickCollect.
        m_Bonus = Parameter;
        BonusLab.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10131), int.Parse(m_Bonus).ToString("n0"));
    }
    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        if (EventId == EM_GAMEEVENT.EscCloseAlert)
        {

            OnClickCollect();
        }
    }

    /// <summary>
    /// 关闭
    /// </summary>
    void OnClickClose()
    {
        UnregisterObjEvent(this);
        m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.forgo, string.Empty, string.Empty);
    }

    /// <summary>
    /// 收钱
    /// </summary>
    void OnClickCollect()
    {
        // The same bonus string goes out in the coin event and is parsed for the point change; the
        // log uses mission id 0 when no mission is set.
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.OnlyAddCoinAdmin, m_Bonus, "true");

        m_ControlMgr.m_DBMgr.m_LvDB.F_ChangePlayerPointOnly(int.Parse(m_Bonus));

        int nowMissionId = 0;
        if (m_ControlMgr.m_DBMgr.m_slotsDB.m_NowMission != null)
        {
            nowMissionId = m_ControlMgr.m_DBMgr.m_slotsDB.m_NowMission.Id;

        }

        m_ControlMgr.m_PhoneHelper.CallNormetiaAnalysislog("T0G",
            "U:" + m_ControlMgr.m_DBMgr.m_LvDB.V_UserId + "|M:" + 0
            + "|G:" + (nowMissionId) + "|E:" + (int)E_Admin_Coin_Source.GoogleAd + "|I:" + 0 + "|C:" + m_Bonus + "|A:" + m_ControlMgr.m_DBMgr.m_LvDB.V_GetNowPoint + "|O:" + 0);

        OnClickClose();
    }
   
}
