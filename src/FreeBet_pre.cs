using UnityEngine;

/// <summary>
/// The free bet of the last spin: its lines were played at V_FreeBet times the bet for free. Shows the times and
/// the win; the close clears the free bet (the chain shows this while it stands) and the chain resumes through its
/// callback (CloseFreeBet).
/// </summary>
public class FreeBet_pre : ViewBase, AlertHandler
{
    public UILabel FreeBetNum;

    public UILabel WinNum;

    public void F_ShowAlert(string Parameter)
    {
        safeUseDB();
        FreeBetNum.text = "X" + m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeBet;
        WinNum.text = m_ControlMgr.m_DBMgr.m_slotsDB.V_LastWin.ToString("n0");
    }

    void OnClickClose()
    {
        m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeBet = 0;
        m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.forgo, string.Empty, string.Empty);
    }
}
