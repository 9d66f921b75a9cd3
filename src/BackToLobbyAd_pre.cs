/*
 * Shows the back-to-lobby ad prompt; Escape, the alert manager's close call and OnClickAd all go
 * through OnClickClose, which unregisters events and returns forgo.
 */
using UnityEngine;

public class BackToLobbyAd_pre : ViewBase, AlertHandler, EventHandler
{
    // Use this for initialization
    void Start()
    {
        safeUseDB();
        RegisterEventHandle(EM_GAMEEVENT.EscCloseAlert, this);
    }

    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        if (EventId == EM_GAMEEVENT.EscCloseAlert)
        {
            OnClickClose();
        }
    }

    void OnDestroy()
    {
        UnregisterObjEvent(this);
    }

    public void F_ShowAlert(string Parameter)
    {

    }

    public void F_ClosedAlert()
    {
        OnClickClose();
    }

    void OnClickClose()
    {
        UnregisterObjEvent(this);
        m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.forgo, string.Empty, string.Empty);
    }

    /// <summary>
    /// The prompt closes first, then ClickAdType and PlacementId are set on the phone helper before
    /// the MoneyNotEnoughAd alert opens.
    /// </summary>
    public void OnClickAd()
    {
        OnClickClose();
        m_ControlMgr.m_PhoneHelper.ClickAdType = "1";
        m_ControlMgr.m_PhoneHelper.PlacementId = "backToLobby";
        m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.MoneyNotEnoughAd, "1", null, string.Empty, true);

    }
}
