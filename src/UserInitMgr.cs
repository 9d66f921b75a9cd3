/*
 * Runs the first loading stage of the login screen: it fills a progress bar up to 0.6 while three
 * independent steps finish, then sets up the account records and hands over to the loading panel.
 * The free-space step, the Facebook init completion (after CallFBInit) and the CheckVerOk event
 * each add one to m_FinshNum. Callbacks only raise flags, and Update turns each flag into one
 * count. When the count reaches m_NeedFinshNum, CheckShowPanel sets m_StartNext, and the
 * playerInfoOk pack step sets m_StartNext2. With both flags set and the bar at 0.6, ViewObj
 * receives ShowGetServerInfo.
 */
using UnityEngine;

public class UserInitMgr : ViewBase, EventHandler
{
    public UserLoadingMgr MyLoading;
    public GameObject ViewObj;
    public float DeleteTimeAct = 15;
    public float DeleteTimeRes = 15;

    public UILabel LoadingNum;
    public UILabel LoadingNumP;
    public UISlider prog_Load;

    /// <summary>
    /// Matches the three sources of m_FinshNum. Update acts when the count equals this value, then
    /// adds one more so that action runs only once.
    /// </summary>
    private int m_NeedFinshNum = 3;
    /// <summary>
    /// Raised after the space check and user-info step; Update clears it and adds one to
    /// m_FinshNum.
    /// </summary>
    private bool m_CheckFreePlace = false;
    /// <summary>
    /// Set by OnInitComplete; Update clears it, may send a tracking event and counts it once.
    /// </summary>
    private bool m_CheckFBFinsh = false;
    private int m_FinshNum = 0;
    /// <summary>
    /// Set by CheckShowPanel once the account records are filled in; it speeds up the bar and is
    /// half of the hand-over condition.
    /// </summary>
    private bool m_StartNext = false;
    /// <summary>
    /// Set when the resource pack step of playerInfoOk is done; this is the other half of the
    /// hand-over condition.
    /// </summary>
    private bool m_StartNext2 = false;
    /// <summary>
    /// Filled on playerInfoOk for a new player; a pack name N gives the path ms/N.assetbundle.
    /// </summary>
    public string PackName = string.Empty;
    public string PackPath = string.Empty;

    void Start()
    {
        // CheckVerOk counts toward m_FinshNum, playerInfoOk drives the pack load, and the other
        // two events only trigger file clean-up.
        RegisterEventHandle(EM_GAMEEVENT.CheckVerOk, this);
        RegisterEventHandle(EM_GAMEEVENT.playerInfoOk, this);
        RegisterEventHandle(EM_GAMEEVENT.missionInfoOk, this);
        RegisterEventHandle(EM_GAMEEVENT.ActiveOk, this);
        // Starts the free-space step, which leads to the user-info fetch or straight to the
        // version check.
        CheckFreePlace();
        
        LoadingNum.text = m_ControlMgr.m_DBMgr.m_SettingDB.F_GetWel();
        LoadingNum.enabled = true;

        // The bar starts empty; the label shows the value times 100 with no decimals, so 0.6 shows
        // 60.
        prog_Load.sliderValue = 0f;
        LoadingNumP.text = (prog_Load.sliderValue * 100).ToString("n0");
        // Any exception from the Facebook event call is caught and dropped, so it cannot stop the
        // rest of Start.
        try
        {
            FB.AppEvents.LogEvent("complete_registration", null, null);
        }
        catch { }
	}

    void Update()
    {
        // Before m_StartNext the bar gains deltaTime/10 per frame, so 0 to 0.6 takes about 6
        // seconds; afterwards it gains deltaTime/3, so the same span takes 1.8 seconds.
        if (prog_Load.sliderValue < 0.6f)
        {
            if (m_StartNext)
            {
                prog_Load.sliderValue += (Time.deltaTime / 3f);
            }
            else
            {
                prog_Load.sliderValue += (Time.deltaTime / 10f);
            }
            LoadingNumP.text = (prog_Load.sliderValue * 100).ToString("n0");
        }
        else 
        {
            // The bar is held at 0.6, where the loading panel takes over. It waits here even if
            // both flags were set before it arrived.
            prog_Load.sliderValue = 0.6f;
            LoadingNumP.text = (prog_Load.sliderValue * 100).ToString("n0");

            if (m_StartNext && m_StartNext2)
            {
                // Both flags are cleared before the message so the hand-over is sent only once.
                m_StartNext2 = false;
                m_StartNext = false;
                // SendMessage calls ShowGetServerInfo by name on ViewObj; in UserLoginView that
                // hides this panel and shows the loading panel.
                ViewObj.SendMessage("ShowGetServerInfo");
            }
        }
        if (m_CheckFreePlace)
        {
            m_CheckFreePlace = false;
            m_FinshNum++;
        }
        if (m_CheckFBFinsh)
        {
            // With V_TestInfo "0", each tracking step fires once, because its flag is cleared
            // before the event is sent.
            if (m_ControlMgr.m_DBMgr.m_SettingDB.V_TestInfo == "0" && m_ControlMgr.m_DBMgr.m_SettingDB.V_TestSttep1A)
            {
                m_ControlMgr.m_DBMgr.m_SettingDB.V_TestSttep1A = false;
                m_ControlMgr.m_PhoneHelper.GetEventTrack("0_BeforeLogin_N_A", "TutorialStep", "Tutorial", 1);
            }
            m_CheckFBFinsh = false;
            m_FinshNum++;
        }
        // Example: after the space step, Facebook init and CheckVerOk, m_FinshNum is 3 and this
        // block runs. The increment below moves the count to 4, so later frames skip it.
        if (m_FinshNum == m_NeedFinshNum)
        {
            if (m_ControlMgr.m_DBMgr.m_SettingDB.V_TestInfo == "0" && m_ControlMgr.m_DBMgr.m_SettingDB.V_TestSttep1C)
            {
                m_ControlMgr.m_DBMgr.m_SettingDB.V_TestSttep1C = false;
                m_ControlMgr.m_PhoneHelper.GetEventTrack("0_BeforeLogin_N_C", "TutorialStep", "Tutorial", 1);
            }
            CheckShowPanel();
            m_FinshNum++;
        }
	}

    private void GetFBUserInfo()
    {
        Debug.Log("玩家fbID为：" + FB.UserId + "开始请求玩家昵称好友");
        // The reply arrives in NickNameAndFriend_CallBack, which continues the space-step flow
        // without reading the JSON.
        m_ControlMgr.m_FbHelper.FB_GetUserNickNameAndFriend(NickNameAndFriend_CallBack);
    }
    private void NickNameAndFriend_CallBack(string json)
    {
        m_CheckFreePlace = true;
        CheckOtherNeed();
    }

    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        switch (EventId)
        {
            case EM_GAMEEVENT.playerInfoOk:
                {
                    // Keeps the server's user id in settings so that a later guest start in
                    // CheckShowPanel can restore it.
                    m_ControlMgr.m_DBMgr.m_SettingDB.V_UsedUserId = m_ControlMgr.m_DBMgr.m_LvDB.V_UserId;

                    if (m_ControlMgr.m_DBMgr.m_LvDB.V_IsFbLogin)
                    {
                        m_ControlMgr.m_DBMgr.m_SettingDB.V_FBNickName = m_ControlMgr.m_DBMgr.m_LvDB.V_UserNickName;
                    }
                    
                    // Only a player at level 1 or below may need the resource pack. Higher levels
                    // go straight to the callback with an empty string.
                    if (m_ControlMgr.m_DBMgr.m_LvDB.V_Level <= 1)
                    {
                        // With both novice flags at 0, the pack named by string id 50014 is
                        // loaded. Otherwise no pack is loaded and only m_StartNext2 is set, so
                        // MyLoading is not called.
                        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_NewNoviceTips == 0 && m_ControlMgr.m_DBMgr.m_SettingDB.V_NewIfNoviceTips_000 == 0)
                        {
                            Debuger.Log("F_LoadResPack");
                            PackName = m_ControlMgr.m_DBMgr.F_GetStrById(50014);
                            PackPath = "ms/" + m_ControlMgr.m_DBMgr.F_GetStrById(50014) + ".assetbundle";

                            // The callback is given as a string, so F_LoadResPack reaches
                            // LoadResFinsh_CallBack on this gameObject by name, and renaming that
                            // method breaks the link.
                            m_ControlMgr.m_ResHelper.F_LoadResPack(PackName, PackPath, gameObject, "LoadResFinsh_CallBack");
                        }
                        else
                        {
                            m_StartNext2 = true;
                        }
                    }
                    else
                    {
                        LoadResFinsh_CallBack(string.Empty);
                    }
                }
                break;
            case EM_GAMEEVENT.missionInfoOk:
                {
                    if (Parameter1 == "0")
                    {
                        // Only a Parameter1 of "0" triggers clean-up of the ms folder, using the
                        // inspector value DeleteTimeRes.
                        m_ControlMgr.m_ResHelper.F_DeleteFileNearRes("ms",DeleteTimeRes);
                    }
                }
                break;
            case EM_GAMEEVENT.ActiveOk:
                {
                    // Passes DeleteTimeAct for the active folder; both delete values default to
                    // 15.
                    m_ControlMgr.m_ResHelper.F_DeleteFileNearActive("active",DeleteTimeAct);
                }
                break;
            case EM_GAMEEVENT.CheckVerOk:
                {
                    if (m_ControlMgr.m_DBMgr.m_SettingDB.V_TestInfo == "0" && m_ControlMgr.m_DBMgr.m_SettingDB.V_TestSttep1B)
                    {
                        m_ControlMgr.m_DBMgr.m_SettingDB.V_TestSttep1B = false;
                        m_ControlMgr.m_PhoneHelper.GetEventTrack("0_BeforeLogin_N_B", "TutorialStep", "Tutorial", 1);
                    }

                    // V_NewIfNoviceTips_2 is set to 1 so this new-player event is reported once.
                    if (m_ControlMgr.m_DBMgr.m_SettingDB.V_NewNoviceTips == 0 && m_ControlMgr.m_DBMgr.m_SettingDB.V_NewIfNoviceTips_2 == 0)
                    {
                        m_ControlMgr.m_DBMgr.m_SettingDB.V_NewIfNoviceTips_2 = 1;
                        m_ControlMgr.m_PhoneHelper.GetEventTrack("2_FirstServer", "TutorialStepNew", "TutorialNew", 1);
                    }
                    m_FinshNum ++;
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Reached by name from F_LoadResPack or directly from playerInfoOk. Forwarding sets
    /// MyLoading's m_IfLoadEnd. Its Start only ever sets that field to true, so a value set before
    /// the loading panel starts is kept.
    /// </summary>
    public void LoadResFinsh_CallBack(string xml)
    {
        m_StartNext2 = true;
        MyLoading.LoadResFinsh_CallBack(xml);
    }

    /// <summary>
    /// Runs the platform set-up only while AmazonInit is false. Each call then asks the Facebook
    /// helper to initialise, with OnInitComplete as the callback.
    /// </summary>
    public void CallFBInit()
    {
        //一次性初始化平台，适用于整个app生命周期
        if (!m_ControlMgr.m_PhoneHelper.AmazonInit)
        {
            // The flag is raised before F_InitAGS so later calls skip the platform step; only the
            // Amazon platform type has work here.
            m_ControlMgr.m_PhoneHelper.AmazonInit = true;
            switch (m_ControlMgr.PlatformType)
            {
                case EM_PlatformType.Amazon:
                    Debug.LogError("初始化亚马逊平台");
                    m_ControlMgr.m_AmazonHelper.F_InitAGS();
                    break;
            }
        }

        Debuger.LogError("FB初始化执行");
        m_ControlMgr.m_FbHelper.FB_CallFBInit(OnInitComplete);
    }

    void OnInitComplete(string xml)
    {
        Debuger.LogError("FB初始化完成");
        // Only raises the flag; Update does the counting.
        m_CheckFBFinsh = true;
    }

    /// <summary>
    /// Fills the user records from the saved account style in one of four cases. Every case ends
    /// with m_StartNext set, so the hand-over goes ahead whatever the outcome.
    /// </summary>
    private void CheckShowPanel()
    {
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_FBState == EM_AccoutStyle.FaceBook )
        {
            //fb登录
            if (FB.IsLoggedIn && FB.UserId != string.Empty)
            {
                Debuger.Log("玩家登录过,fbid=" + FB.UserId + "是否登陆过：" + FB.IsLoggedIn + "玩家旧id为：" + m_ControlMgr.m_DBMgr.m_SettingDB.V_UsedFBId);
                // With a live session, the current Facebook id is saved and V_IsFbLogin is true.
                m_ControlMgr.m_DBMgr.m_SettingDB.F_FBUserLogin(true ,FB.UserId);
                m_ControlMgr.m_DBMgr.m_LvDB.V_FBAccount = FB.UserId;
                m_ControlMgr.m_DBMgr.m_LvDB.V_IsFbLogin = true;
                m_ControlMgr.m_DBMgr.m_SettingDB.V_FBState = EM_AccoutStyle.FaceBook;
                m_ControlMgr.m_DBMgr.m_LvDB.V_UserNickName = m_ControlMgr.m_DBMgr.m_SettingDB.V_FBNickName;

                m_StartNext = true;
            }
            else
            {
                Debuger.LogWarning("上次是fb登录，本次初始化fb有问题，没有正常登陆");
                
                // Without a session, the saved V_UsedFBId is used instead and V_IsFbLogin is
                // false. The style stays FaceBook, so the next CheckShowPanel takes this branch
                // again.
                m_ControlMgr.m_DBMgr.m_SettingDB.F_FBUserLogin(true ,m_ControlMgr.m_DBMgr.m_SettingDB.V_UsedFBId);
                m_ControlMgr.m_DBMgr.m_LvDB.V_FBAccount = m_ControlMgr.m_DBMgr.m_SettingDB.V_UsedFBId;
                m_ControlMgr.m_DBMgr.m_LvDB.V_UserNickName = m_ControlMgr.m_DBMgr.m_SettingDB.V_FBNickName;
                m_ControlMgr.m_DBMgr.m_LvDB.V_IsFbLogin = false;
                m_ControlMgr.m_DBMgr.m_SettingDB.V_FBState = EM_AccoutStyle.FaceBook;

                m_StartNext = true;
            }
        }
        else
        {
            if (m_ControlMgr.m_DBMgr.m_SettingDB.V_FBState == EM_AccoutStyle.Guest)
            {
                Debuger.Log("以前匿名登录过，直接获得信息");
                // A former guest gets back the user id kept on playerInfoOk; "0" fills the
                // nickname and Facebook account fields.
                m_ControlMgr.m_DBMgr.m_LvDB.V_UserId = m_ControlMgr.m_DBMgr.m_SettingDB.V_UsedUserId;
                
                m_ControlMgr.m_DBMgr.m_LvDB.V_UserNickName = "0";
                m_ControlMgr.m_DBMgr.m_LvDB.V_FBAccount = "0";
                m_ControlMgr.m_DBMgr.m_LvDB.V_IsFbLogin = false;
                m_ControlMgr.m_DBMgr.m_SettingDB.F_FBUserLogin(false,"0");
                m_ControlMgr.m_DBMgr.m_SettingDB.V_FBState = EM_AccoutStyle.Guest;
                m_StartNext = true;
            }
            else 
            {
                // Any other style becomes Guest with user id "0", so the next start takes the
                // guest branch above.
                m_ControlMgr.m_DBMgr.m_LvDB.V_UserId = "0";
                
                m_ControlMgr.m_DBMgr.m_SettingDB.F_FBUserLogin(false,"0");
                m_ControlMgr.m_DBMgr.m_LvDB.V_FBAccount = "0";
                m_ControlMgr.m_DBMgr.m_LvDB.V_IsFbLogin = false;
                m_ControlMgr.m_DBMgr.m_SettingDB.V_FBState = EM_AccoutStyle.Guest;
                m_StartNext = true;
            }
        }
    }

    /// <summary>
    /// Sends the same tracking event and version check as CheckOtherNeed.
    /// </summary>
    private void CheckVerAgain()
    {
        m_ControlMgr.m_PhoneHelper.GetEventTrack("LoadConnectFirst", "LoadConnect", "LoadConnect", 1);
        m_ControlMgr.m_PhoneHelper.F_CheckNewVersion();
    }

    //检验空间
    private void CheckFreePlace()
    {
        // Free space below 1024 * 1024, that is 1,048,576 in the units F_GetCanUseSpace returns,
        // shows alert text 30002 instead of going on.
        if (m_ControlMgr.m_PhoneHelper.F_GetCanUseSpace() < 1024 * 1024 * 1)
        {
            // The alert calls CallBack_FreeSpace by name, which runs this check again, so the flow
            // waits until enough space is free.
            m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.GameSysErr, 30002.ToString(), gameObject, "CallBack_FreeSpace");
        }
        else
        {
            // A Facebook player first fetches nickname and friends; that callback then sets
            // m_CheckFreePlace and runs the version check, just as the guest path does here.
            if (m_ControlMgr.m_DBMgr.m_LvDB.V_IsFbLogin)
            {
                GetFBUserInfo();
            }
            else
            {
                m_CheckFreePlace = true;
                CheckOtherNeed();
            }
        }
    }

    void CheckOtherNeed()
    {
        m_ControlMgr.m_PhoneHelper.GetEventTrack("LoadConnectFirst", "LoadConnect", "LoadConnect", 1);
        m_ControlMgr.m_PhoneHelper.F_CheckNewVersion();
    }

    void CallBack_FreeSpace()
    {
        CheckFreePlace();
    }
}
