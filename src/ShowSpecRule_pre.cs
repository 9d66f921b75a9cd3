/// <summary>
/// The machine's rule picture (SlotsSet ShowSpec img, from the machine's pack), shown on entering the
/// machine. Closing it returns Cancel, and the start-up checks go on through the callback.
/// </summary>
public class ShowSpecRule_pre : ViewBase, AlertHandler
{
    public UITexture RuleTex;

    public void F_ShowAlert(string Parameter)
    {
        safeUseDB();
        RuleTex.material.mainTexture = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name, m_ControlMgr.m_DBMgr.m_slotsDB.V_SpecShowImg);
    }

    public void F_ClosedAlert()
    {
        OnClickClose();
    }

    void OnClickClose()
    {
        m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.Cancel, string.Empty, string.Empty);
    }
}
