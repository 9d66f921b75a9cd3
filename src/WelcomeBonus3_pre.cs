/*
 * Shows a welcome-bonus alert that closes itself after six seconds or when Esc is pressed. Closing
 * only unregisters the Esc handler and reports the alert as dismissed.
 */
using UnityEngine;

public class WelcomeBonus3_pre : ViewBase, AlertHandler, EventHandler
{
    void Start()
    {
        safeUseDB();

        RegisterEventHandle(EM_GAMEEVENT.EscCloseAlert, this);
        // Timed close; Esc can also close the alert before this fires.
        Invoke("OnClickClose", 6);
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
        UnregisterObjEvent(this);
        m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.forgo, string.Empty, string.Empty);
    }
}
