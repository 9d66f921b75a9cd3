using UnityEngine;

/// <summary>
/// End of a free-spin round: shows how many free spins were played and what they won in all; the
/// collect click closes it and the chain resumes through its callback (CloseGetFreeReward).
/// </summary>
public class FreeSpinEnd_pre : ViewBase, AlertHandler
{
    public UILabel FreeSpinNum;

    public UILabel FreeSpinWin;

    public void F_ShowAlert(string Parameter)
    {
        safeUseDB();
        FreeSpinNum.text = m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinAll.ToString();
        FreeSpinWin.text = m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinBonusAll.ToString("n0");
    }

    public void F_ClosedAlert()
    {
    }

    void OnClickCollect()
    {
        m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.forgo, string.Empty, string.Empty);
    }
}
