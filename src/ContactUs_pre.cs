/*
 * Contact panel offering email and social-page buttons, closed by its own close button, by the
 * alert manager or by the escape-close game event. Start subscribes to that event, and each close
 * route goes through OnClickClose, which unregisters this object and reports a forgo result to the
 * alert manager.
 */
using UnityEngine;

/// <summary>
/// 联系我们界面控制
/// </summary>
public class ContactUs_pre : ViewBase, AlertHandler, EventHandler
{

    void Start()
    {
        RegisterEventHandle(EM_GAMEEVENT.EscCloseAlert, this);
    }

    public void F_ShowAlert(string Parameter)
    {

    }

    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        if (EventId == EM_GAMEEVENT.EscCloseAlert)
        {
            OnClickClose();
        }
    }

    public void F_ClosedAlert()
    {
        safeUseDB();
        OnClickClose();
    }

    /// <summary>
    /// 点击邮件发送
    /// </summary>
    void OnClickEmail()
    {
        m_ControlMgr.m_PhoneHelper.F_SendEmail();
        // The help click is recorded as a tracked event after the email request is made.
        m_ControlMgr.m_PhoneHelper.GetEventTrack("click_help", "CLICK", "UI", 1);
    }

    /// <summary>
    /// 点击关闭按钮
    /// </summary>
    void OnClickClose()
    {
        UnregisterObjEvent(this);
        m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.forgo, string.Empty, string.Empty);
      
    }

    /// <summary>
    /// 跳转facebook
    /// </summary>
    void OnClickFB()
    {
        m_ControlMgr.m_PhoneHelper.F_LikeUs();
    }

    void OnEnable()
    {
        Debug.Log("查询fb状态");
    }
}
