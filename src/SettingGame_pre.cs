/*
 * Settings panel that shows the sound, push-notification, quick-spin and Facebook-account states
 * on toggle sprites and labels, and writes each change back to where that setting is kept. Start
 * copies the live values into three bool flags through CheckSet, then ShowSetInfo paints every
 * control from those flags. Each click handler flips one flag, stores it and repaints. The ESC
 * event and a closed alert both end in OnClickClose, which unregisters the handler and hands the
 * forgo result to the alert manager.
 */
using System.Security.Cryptography;
using UnityEngine;
using System;
using DG.Tweening;

/// <summary>
/// 设置页面
/// </summary>
public class SettingGame_pre : ViewBase, AlertHandler, EventHandler
{
    /// <summary>账号状态图片</summary>
    public UISprite FBAccountBG;
    /// <summary>音效图片</summary>
    public UISprite SoundBG;
    /// <summary>音效文字</summary>
    public UILabel SoundStr;
    /// <summary>消息通知图片</summary>
    public UISprite NotifBG;
    /// <summary>消息通知文字</summary>
    public UILabel NotifStr;
    /// <summary>快速摇杆图片</summary>
    public UISprite TouchSpinBG;
    /// <summary>快速摇杆文字</summary>
    public UILabel TouchSpinStr;
    /// <summary>账户文字</summary>
    public UILabel AccountStr;
    /// <summary>MID文字</summary>
    public UILabel MIDStr;
    /// <summary>版本号文字</summary>
    public UILabel VersionStr;

    /// <summary> 通知开关</summary>
    bool m_IsNotifOpen = false;
    /// <summary> 音乐开关</summary>
    bool m_IsSoundOpen = false;
    /// <summary> 快速摇杆开关</summary>
    bool m_IfTouchSpin = false;
   

    /// <summary>连接Facebook图片名称</summary>
    string m_ConFB = "FCbutton1";
    /// <summary>切换账号图片名称</summary>
    string m_SwitchFB = "FCbutton2";
    /// <summary>开启图片名称</summary>
    string m_OnSet = "SetNo";
    /// <summary>关闭图片名称</summary>
    string m_OffSet = "SetOf";
    /// <summary>
    /// Local path of the cached Facebook profile icon; OnClickFB deletes this file before logging a
    /// linked account out.
    /// </summary>
    string PathFile = "PlayerIcon/" + "FBIcon" + ".png";
    void Start()
    {
        safeUseDB();
        RegisterEventHandle(EM_GAMEEVENT.EscCloseAlert, this);
        // CheckSet has to run before ShowSetInfo: the display reads only the three flags, and they
        // stay false until CheckSet sets them.
        CheckSet();
        ShowSetInfo();
    }
    /// <summary>
    /// 重写接受事件
    /// </summary>
    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        if (EventId == EM_GAMEEVENT.EscCloseAlert)
        {
            OnClickClose();
        }
    }
    /// <summary>
    /// 重写Alert接口
    /// </summary>
    public void F_ShowAlert(string Parameter)
    {
        //！与自己无关
    }
    /// <summary>
    /// A close coming from the alert manager takes the same exit as the ESC event, after the same
    /// safeUseDB call Start makes.
    /// </summary>
    public void F_ClosedAlert()
    {
        safeUseDB();
        OnClickClose();
    }
    /// <summary>
    /// Only ever turns flags on; each starts false, so a setting that is off keeps the default.
    /// Sound counts as on when the background volume is above zero, whatever the effect volume is.
    /// </summary>
    void CheckSet()
    {
        //音乐检查
        if (m_ControlMgr.m_SoundMgr.V_BGSoundVolume > 0)
            m_IsSoundOpen = true;
      
        //消息通知检查
        if (m_ControlMgr.m_PhoneHelper.F_GetGcmState())
            m_IsNotifOpen = true;
        //快速摇杆检查
        if (m_ControlMgr.m_PhoneHelper.IfTouchSpin)
            m_IfTouchSpin = true;
    }
    /// <summary>
    /// Repaints all four controls from the flags and the DB. The account line falls back in steps:
    /// with a Facebook login it shows the user nickname. Otherwise it shows the stored Facebook
    /// nickname, unless that holds the "0" marker OnClickFB writes on logout; then it shows text
    /// 10195 followed by the user id, so user 812 gives that text plus "812".
    /// </summary>
    void ShowSetInfo()
    {
        //狀態
        //检查并显示FB账号状态
        if (m_ControlMgr.m_DBMgr.m_LvDB.V_IsFbLogin == true)//绑定
        {
            FBAccountBG.spriteName = m_SwitchFB;
            AccountStr.text = m_ControlMgr.m_DBMgr.m_LvDB.V_UserNickName;
        }
        else
        {
            FBAccountBG.spriteName = m_ConFB;
            if (m_ControlMgr.m_DBMgr.m_SettingDB.V_FBNickName != "0")
            {
                AccountStr.text = m_ControlMgr.m_DBMgr.m_SettingDB.V_FBNickName;
            }
            else {
                AccountStr.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10195)) + "" + m_ControlMgr.m_DBMgr.m_LvDB.V_UserId;
            }
        }
        MIDStr.text = ""+ m_ControlMgr.m_DBMgr.m_LvDB.V_UserId;
        //检查并显示通知状态
        if (m_IsNotifOpen == true)
        {
            NotifBG.spriteName = m_OnSet;
            NotifStr.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(60040));
        }
        else
        {
            NotifBG.spriteName = m_OffSet;
            NotifStr.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(60041));
        }

        //检查并显示速拉状态
        if (m_IfTouchSpin == true)
        {
            TouchSpinBG.spriteName = m_OnSet;
            TouchSpinStr.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(60040));
        }
        else
        {
            TouchSpinBG.spriteName = m_OffSet;
            TouchSpinStr.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(60041));
        }
        //音效
        if (m_IsSoundOpen == true)
        {
            SoundBG.spriteName = m_OnSet;
            SoundStr.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(60040));
        }
        else
        {
            SoundBG.spriteName = m_OffSet;
            SoundStr.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(60041));
        }
        // Every repaint also broadcasts ChangeSound with "1" or "0", so toggling notifications or
        // quick spin resends the current sound state too.
        if (m_IsSoundOpen == true)
        {
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.ChangeSound, "1");
        }
        else {
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.ChangeSound, "0");
        }
    }
    /// <summary>
    /// 点击FB按钮
    /// </summary>
    void OnClickFB()
    {
        // A linked account is fully reset before the new login call: icon file deleted, stored ids
        // and nickname set to "0", state set to Guest, bet info cleared and the SDK logged out. A
        // guest goes straight to the login call.
        if (m_ControlMgr.m_DBMgr.m_LvDB.V_IsFbLogin == true)
        {
            m_ControlMgr.m_ResHelper.F_DeleteFile(PathFile);


             m_ControlMgr.m_DBMgr.m_SettingDB.V_UsedUserId = "0";
             m_ControlMgr.m_DBMgr.m_SettingDB.V_FBNickName = "0";
             m_ControlMgr.m_DBMgr.m_SettingDB.V_UsedFBId = "0";
             m_ControlMgr.m_DBMgr.m_SettingDB.F_FBUserLogin(false, "0");
            m_ControlMgr.m_DBMgr.m_SettingDB.V_FBState = EM_AccoutStyle.Guest;
            m_ControlMgr.m_DBMgr.m_SettingDB.F_CleanUseBetInfo();
            FB.Logout();
            m_ControlMgr.m_FbHelper.FB_CallFBLogin(null);
        }
        else
        {

            m_ControlMgr.m_FbHelper.FB_CallFBLogin(null);
        }
    }
    /// <summary>
    /// 点击通知按钮
    /// </summary>
    void OnClickNotif()
    {
        m_IsNotifOpen = !m_IsNotifOpen;
        // The flag is already flipped, so the repaint shows the new state before the phone helper
        // is told.
        ShowSetInfo();
        if (m_IsNotifOpen == true)
        {
            m_ControlMgr.m_PhoneHelper.F_SetGcmState(true);
        }
        else
        {
            m_ControlMgr.m_PhoneHelper.F_SetGcmState(false);
        }
    }

    /// <summary>
    /// 点击音乐按钮
    /// </summary>
    void OnClickSound()
    {

        // Sound and effects switch together: both DB fields and both volumes become 1 or 0.
        // CheckSet later reads the flag back from the background volume alone.
        m_IsSoundOpen = !m_IsSoundOpen;
        if (m_IsSoundOpen == true)
        {
            m_ControlMgr.m_DBMgr.m_SettingDB.V_Sound = 1;
            m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect = 1;
            m_ControlMgr.m_SoundMgr.V_BGSoundVolume = 1;
            m_ControlMgr.m_SoundMgr.V_EffSoundVolume = 1;
        }
        else
        {
            m_ControlMgr.m_DBMgr.m_SettingDB.V_Sound = 0;
            m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect = 0;
            m_ControlMgr.m_SoundMgr.V_BGSoundVolume = 0;
            m_ControlMgr.m_SoundMgr.V_EffSoundVolume = 0;
        }

        ShowSetInfo();
    }

    void OnClickTouchSpin()
    {
        // The choice is stored under the PlayerPrefs key "TouchSpin" as "open" or "close" and
        // flushed with Save, then copied to the phone helper after the repaint.
        m_IfTouchSpin = !m_IfTouchSpin;
        if (m_IfTouchSpin == true)
        {
            PlayerPrefs.SetString("TouchSpin", "open");
        }
        else
        {
            PlayerPrefs.SetString("TouchSpin", "close");
        }
        PlayerPrefs.Save();
        ShowSetInfo();
        m_ControlMgr.m_PhoneHelper.IfTouchSpin = m_IfTouchSpin;
    }




    /// <summary>
    /// 点击按钮关闭
    /// </summary>
    void OnClickClose()
    {
        // Unregistering first keeps a later ESC event from reaching this closed view; the exit is
        // then tracked as "back_settings".
        UnregisterObjEvent(this);

        m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.forgo);
        m_ControlMgr.m_PhoneHelper.GetEventTrack("back_settings", "QUIT", "QUIT", 1);
    }

}
