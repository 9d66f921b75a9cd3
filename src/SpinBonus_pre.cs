/// <summary>
/// The spin bonus won on the last spin (v_SpinBonus under id 1: the prize first). The server paid it already and the
/// coins shown leave it out until the collect, which counts it in; the chain resumes through its callback
/// (CloseSpinBonus).
/// </summary>
public class SpinBonus_pre : ViewBase, AlertHandler
{
    public UILabel BonusNum;

    public virtual void F_ShowAlert(string Parameter)
    {
        safeUseDB();
        BonusNum.text = m_ControlMgr.m_DBMgr.m_slotsDB.v_SpinBonus[1][0].ToString("n0");
    }

    void OnClickCollect()
    {
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.OnlyAddCoinAdmin, m_ControlMgr.m_DBMgr.m_slotsDB.v_SpinBonus[1][0].ToString(), "true");
        m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.forgo, string.Empty, string.Empty);
    }
}
