using UnityEngine;

/// <summary>
/// Five-of-a-kind effect shown over the reels before the win is counted; it closes itself after a
/// moment (or on a click) and the chain resumes through its callback.
/// </summary>
public class FiveInARow_pre : ViewBase, AlertHandler
{
    private float m_ShowTime = 2f;

    public void F_ShowAlert(string Parameter)
    {
        safeUseDB();
        Invoke("OnClickClose", m_ShowTime);
    }

    public void F_ClosedAlert()
    {
    }

    void OnClickClose()
    {
        CancelInvoke();
        m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.forgo, string.Empty, string.Empty);
    }
}
