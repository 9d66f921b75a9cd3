/*
 * Shows the about panel as an alert. Start fills CopyInfo from a format string looked up by id,
 * using the game version and a second string looked up by id. The panel closes through
 * OnClickClose, which runs when the alert manager closes the alert or when the Esc-close event
 * arrives. The other click handlers each forward to one phone helper call.
 */
using UnityEngine;
using System;

public class AboutUs_pre : ViewBase, AlertHandler, EventHandler
{
    public UILabel CopyInfo;

    public void F_ShowAlert(string Parameter)
    {
    }

    public void F_ClosedAlert()
    {
        safeUseDB();

        OnClickClose();
    }

    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        switch (EventId)
        {
            case EM_GAMEEVENT.EscCloseAlert:
                {
                    OnClickClose();
                }
                break;
        }
    }

    // 初始化
    void Start()
    {
        // 数据读取时，用safeUseDB
        safeUseDB();

        // 注册事件处理，事件可以在 EventDesc.cs 里找
        RegisterEventHandle(EM_GAMEEVENT.EscCloseAlert, this);

        // 初始化你的界面显示相关
        string CopyStr = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10037),
                m_ControlMgr.m_PhoneHelper.V_gameVerSetting, m_ControlMgr.m_DBMgr.F_GetStrById(50017));
        CopyInfo.text = CopyStr;
    }

    // 以下是一些控件响应消息函数
    void OnClickClose()
    {
        UnregisterObjEvent(this);

        // Handlers are removed before the Cancel result is set, so this view stops taking events
        // as it closes.
        m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.Cancel, string.Empty, string.Empty);
    }

    void OnClickFBLike()
    {
        m_ControlMgr.m_PhoneHelper.F_LikeUs();
    }

    void OnClickSupport()
    {
        m_ControlMgr.m_PhoneHelper.F_SupportUser();
    }

    void OnClickEmail()
    {
        m_ControlMgr.m_PhoneHelper.F_SendEmail();
    }
}
