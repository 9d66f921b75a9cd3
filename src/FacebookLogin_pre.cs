using UnityEngine;

/// <summary>
/// Modal prompt at the end of loading that asks a guest to log in with Facebook. A successful
/// login binds the account and reloads the login scene (FBHelper); closing it goes on as a guest
/// through the alert's callback.
/// </summary>
public class FacebookLogin_pre : ViewBase, AlertHandler
{
    public void F_ShowAlert(string Parameter)
    {
    }

    void OnClickFBLogin()
    {
        m_ControlMgr.m_FbHelper.FB_CallFBLogin();
    }

    void OnClickClose()
    {
        m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.forgo, string.Empty, string.Empty);
    }
}
