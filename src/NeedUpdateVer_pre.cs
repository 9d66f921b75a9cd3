/*
 * Shows a version-update prompt with Yes and No buttons, in one of two layouts. F_ShowAlert turns
 * the parameter into a flag, where 1 means the update is needed to play a new mission, and Start
 * reads that flag to pick the message. No, or the alert manager closing the panel, reports the
 * version check as done and releases the alert.
 */
using UnityEngine;
public class NeedUpdateVer_pre : ViewBase, AlertHandler, EventHandler
{
    public GameObject First;
    public GameObject Second;
    public UILabel InfoLab;
    public UILabel YesBtnLab;
    public UILabel NoBtnLab;
    bool m_IsPlayNewMission = false;

    private void OnClickYes()
    {
        // When an update link is set, the player is sent there; otherwise the other PhoneHelper
        // store call is used.
        if (m_ControlMgr.m_PhoneHelper.m_UpdateUrl != string.Empty)
        {
            m_ControlMgr.m_PhoneHelper.F_GotoNewPlayLike();
        }
        else
        {
            m_ControlMgr.m_PhoneHelper.F_GooglePlayPay();
        }
    }

    private void OnClickClose()
    {
        this.UnregisterObjEvent(this);
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.CheckVerOk);
        m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.forgo);
    }


    private void OnClickNo()
    {
        OnClickClose();
    }

    public void F_ShowAlert(string Parameter)
    {
        // int.Parse throws on non-numeric input; any number other than 1 selects the plain
        // version-change message.
        m_IsPlayNewMission = int.Parse(Parameter) == 1 ? true : false;
    }

    public void F_ClosedAlert()
    {
        this.safeUseDB();
        OnClickClose();
    }

    void Start()
    {
        this.safeUseDB();
        this.RegisterEventHandle(EM_GAMEEVENT.EscCloseAlert, this);

        if (m_IsPlayNewMission)
        {
            ShowWantPlayNeedUpdate();
        }
        else
        {
            ShowVerChange();
        }

    }

    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        if (EventId == EM_GAMEEVENT.EscCloseAlert)
        {
        }
    } 

    private void ShowVerChange()
    {
        if (m_ControlMgr.m_PhoneHelper.m_UpdateMsg != string.Empty)
        {
            // A message containing an underscore uses the Second layout and shows only its second
            // part, so "x_Update now" displays "Update now". A message without one goes whole into
            // the First layout, and an empty message falls back to string 10011.
            string[] m_Len = m_ControlMgr.m_PhoneHelper.m_UpdateMsg.Split('_');
            if (m_Len.Length > 1)
            {
                Second.SetActive(true);
                InfoLab.text = m_Len[1];
            }
            else
            {
                First.SetActive(true);
                InfoLab.text = m_ControlMgr.m_PhoneHelper.m_UpdateMsg;
            }
        }
        else
        {
            First.SetActive(true);
            InfoLab.text = m_ControlMgr.m_DBMgr.F_GetStrById(10011);
        }
        YesBtnLab.text = m_ControlMgr.m_DBMgr.F_GetStrById(30013);
        NoBtnLab.text = m_ControlMgr.m_DBMgr.F_GetStrById(30018);
    }

    private void ShowWantPlayNeedUpdate()
    {
        First.SetActive(true);
        InfoLab.text = m_ControlMgr.m_DBMgr.F_GetStrById(10058);
        YesBtnLab.text = m_ControlMgr.m_DBMgr.F_GetStrById(30013);
        NoBtnLab.text = m_ControlMgr.m_DBMgr.F_GetStrById(10059); ;
    }

}
