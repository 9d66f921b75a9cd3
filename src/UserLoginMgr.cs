/*
 * Handles the Facebook and guest buttons, records the chosen account and sends ShowGetServerInfo
 * to ViewObj.
 */
using UnityEngine;

public class UserLoginMgr : ViewBase
{
    public GameObject ViewObj;

    void OnClickFBLogin()
    {
        // An existing session skips the login request.
        if (FB.IsLoggedIn && FB.UserId != string.Empty)
        {
            IfIsLoginSucce(string.Empty);
        }
        else 
        {
            CallFBLogin();
        }
    }

    void OnClickGuestLogin()
    {
        m_ControlMgr.m_DBMgr.m_LvDB.V_UserId = "0";
        m_ControlMgr.m_DBMgr.m_SettingDB.F_FBUserLogin(false, "0");
        m_ControlMgr.m_DBMgr.m_LvDB.V_FBAccount = "0";
        m_ControlMgr.m_DBMgr.m_LvDB.V_IsFbLogin = false;
        m_ControlMgr.m_DBMgr.m_SettingDB.V_FBState = EM_AccoutStyle.Guest;
        ViewObj.SendMessage("ShowGetServerInfo");
    }

    void CallFBLogin()
    {
        // No callback is passed, so nothing here continues after this login.
        m_ControlMgr.m_FbHelper.FB_CallFBLogin(null);
    }

    private void IfIsLoginSucce(string xml)
    {
        // Unlike the guest path, V_FBState is left unchanged.
        m_ControlMgr.m_DBMgr.m_LvDB.V_UserId = "0";
        m_ControlMgr.m_DBMgr.m_SettingDB.F_FBUserLogin(true, FB.UserId);
        m_ControlMgr.m_DBMgr.m_LvDB.V_FBAccount = FB.UserId;
        m_ControlMgr.m_DBMgr.m_LvDB.V_IsFbLogin = true;

        ViewObj.SendMessage("ShowGetServerInfo");
    }
}
