/*
 * A tip popup for one of two prop types, chosen by the parameter "0" or "1"; any other value shows
 * neither panel and leaves the type at 0. OnClickShow toggles the check sprite of the shown type.
 * On close, a checked sprite sets the matching V_WildTips or V_DoubleTips setting from 0 to 1, and
 * the alert then returns Cancel.
 */
using UnityEngine;

public class PropTips_pre : ViewBase, AlertHandler
{
    public GameObject WildObj;

    public GameObject DoubleObj;

    public UISprite WildYes;

    public UISprite DoubleYes;

    private int m_PropTypeIndex;

    private void Start()
    {
    }

    private void Update()
    {
    }

    public void F_ShowAlert(string Parameter)
    {
        if (Parameter == "0")
        {
            m_PropTypeIndex = 0;
            WildObj.SetActive(value: true);
        }
        else if (Parameter == "1")
        {
            m_PropTypeIndex = 1;
            DoubleObj.SetActive(value: true);
        }
    }

    /// <summary>
    /// Closing from the alert manager takes the same path as the close button, so the checkbox
    /// state is saved either way.
    /// </summary>
    public void F_ClosedAlert()
    {
        OnClickClose();
    }

    private void OnClickShow()
    {
        if (m_PropTypeIndex == 0)
        {
            if (WildYes.enabled)
            {
                WildYes.enabled = false;
            }
            else
            {
                WildYes.enabled = true;
            }
        }
        else if (m_PropTypeIndex == 1)
        {
            if (DoubleYes.enabled)
            {
                DoubleYes.enabled = false;
            }
            else
            {
                DoubleYes.enabled = true;
            }
        }
    }

    private void OnClickClose()
    {
        if (m_PropTypeIndex == 0)
        {
            // The setting changes only from 0 to 1; unchecking never resets it to 0.
            if (WildYes.enabled && m_ControlMgr.m_DBMgr.m_SettingDB.V_WildTips == 0)
            {
                m_ControlMgr.m_DBMgr.m_SettingDB.V_WildTips = 1;
            }
        }
        else if (m_PropTypeIndex == 1 && DoubleYes.enabled && m_ControlMgr.m_DBMgr.m_SettingDB.V_DoubleTips == 0)
        {
            m_ControlMgr.m_DBMgr.m_SettingDB.V_DoubleTips = 1;
        }

        m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.Cancel);
    }
}
