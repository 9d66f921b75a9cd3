/// <summary>
/// Plays the machine's short movie (Parameter: its name in the machine's pack, SlotsSet Comb3x3 Anim)
/// when a spin forms a 3x3 block. It closes with OK after PlayTime seconds, or when tapped; the
/// reward panel then goes on through the callback.
/// </summary>
public class PlayGameMovie_pre : ViewBase, AlertHandler
{
    public UITexture MovieTex;

    public float PlayTime = 3f;

    public void F_ShowAlert(string Parameter)
    {
        safeUseDB();
        MovieTex.material.mainTexture = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name, Parameter);
        Invoke("OnClickClose", PlayTime);
    }

    public void F_ClosedAlert()
    {
        OnClickClose();
    }

    void OnClickClose()
    {
        CancelInvoke("OnClickClose");
        m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.OK, string.Empty, string.Empty);
    }
}
