/*
 * Runs the second loading stage, taking the bar from 0.6 to 1 and choosing the scene to open. A
 * middle stage moves the bar to 0.75 and waits for the pack result in m_IfLoadEnd. A final stage
 * then makes one decision, guarded by m_CheckFacebookLogin. It opens Game for a new player or
 * Scence after a Facebook or guest login, or it shows a FacebookLogin alert whose callback resumes
 * the stage. When the bar reaches 1 with m_IfLoadEnd2 set, Update finishes the scene change once.
 */
using UnityEngine;
using System.Collections.Generic;

public class UserLoadingMgr : ViewBase,EventHandler
{
    public GameObject ViewObj;
    public GameObject LoadingAnim;
    public UISlider prog_Load;
    public UILabel LoadingNum;
    public string PackNameRes = string.Empty;

    private List<string> m_DescList = new List<string>();
    private int m_complateNum = 0;
    private bool m_NewInfoOk = false;
    private bool m_IsFBLogin = false;
    private bool m_IfStartPrecent = false;
    private bool m_IfStartMiddle = false;
    /// <summary>
    /// Set on the first Update where the final stage is off and no decision has been made. Before
    /// that the middle stage moves at deltaTime/10, and after it at deltaTime/3.
    /// </summary>
    private bool m_StartNext = false;
    private bool m_IfChangeScence = false;
    /// <summary>
    /// True once the final-stage decision is made, so the decision runs on one frame only. It also
    /// stops the else branch from touching m_StartNext and LoadingAnim again.
    /// </summary>
    private bool m_CheckFacebookLogin = false;

    /// <summary>
    /// m_IfLoadEnd gates the move from the middle to the final stage; m_IfLoadEnd2 gates the end of
    /// the scene change.
    /// </summary>
    private bool m_IfLoadEnd = false;
    private bool m_IfLoadEnd2 = false;

    /// <summary>
    /// Stored in PlayerPrefs so it lasts beyond this scene. GetString returns an empty string when
    /// the key is missing, and each set is saved at once.
    /// </summary>
    public string hasGetFBInfo
    {
        get { return PlayerPrefs.GetString("hasGetFBInfo"); }
        set { PlayerPrefs.SetString("hasGetFBInfo", value); PlayerPrefs.Save(); }

    }

    void Start()
    {
        safeUseDB();

        // Starts where UserInitMgr holds its bar, at 0.6, shown as 60.
        prog_Load.sliderValue = 0.6f;
        LoadingNum.text = (prog_Load.sliderValue * 100).ToString("n0");

        CheckLoginStateLoading();

        // Splits the text in m_Desc at each '|' and adds the pieces to m_DescList.
        string[] strList = m_ControlMgr.m_PhoneHelper.m_Desc.Split(new char[] { '|' });

        foreach (string str in strList)
        {
            m_DescList.Add(str);
        }

        // A new player with both novice flags at 0 waits for the pack. Its name, string id 50014
        // as in UserInitMgr, is kept for F_GetChapterInfoByName. Anyone else has no pack to wait
        // for.
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_NewNoviceTips == 0 && m_ControlMgr.m_DBMgr.m_SettingDB.V_NewIfNoviceTips_000 == 0)
        {
            PackNameRes = m_ControlMgr.m_DBMgr.F_GetStrById(50014);
        }
        else 
        {
            m_IfLoadEnd = true;
        }
    }

    void Update()
    {
        if (m_IfStartMiddle == true)
        {
            // From 0.6 to 0.75 at deltaTime/3 takes 0.45 seconds.
            if (prog_Load.sliderValue < 0.75f)
            {
                if (m_StartNext)
                {
                    prog_Load.sliderValue += (Time.deltaTime / 3f);
                }
                else
                {
                    prog_Load.sliderValue += (Time.deltaTime / 10f);
                }
            }
            else
            {
                prog_Load.sliderValue = 0.75f;
                // The bar waits at 0.75 until the pack result has set m_IfLoadEnd.
                if (m_StartNext && m_IfLoadEnd)
                {
                    m_IfStartMiddle = false;
                    m_StartNext = false;
                    m_IfStartPrecent = true;
                }
            }

            LoadingNum.text = (prog_Load.sliderValue * 100).ToString("n0");
        }

        if (m_IfStartPrecent == true)
        {
            if (!m_CheckFacebookLogin)
            {
                // If any of these four conditions holds, a login and scene change happen here; if
                // none holds, the branch below shows the FacebookLogin alert instead.
                if (m_ControlMgr.m_DBMgr.m_SettingDB.V_FBState == EM_AccoutStyle.FaceBook || m_ControlMgr.m_DBMgr.m_SettingDB.V_NoviceTips == 0 || m_ControlMgr.m_DBMgr.m_SettingDB.V_TestInfo == "0" || m_ControlMgr.m_DBMgr.m_SettingDB.V_NewNoviceTips == 0)
                {
                    m_CheckFacebookLogin = true;

                    // On a new player's first pass, the _000 flag is set so this branch is not
                    // taken again.
                    if (m_ControlMgr.m_DBMgr.m_SettingDB.V_NewNoviceTips == 0 && m_ControlMgr.m_DBMgr.m_SettingDB.V_NewIfNoviceTips_000 == 0)
                    {
                        m_ControlMgr.m_DBMgr.m_SettingDB.V_NewIfNoviceTips_000 = 1;
                        // A level above 1 ends the novice state, saves it, drops the loaded packs
                        // and pauses the bar until the alert's CloseFacebookLogin resumes it.
                        if (m_ControlMgr.m_DBMgr.m_LvDB.V_Level > 1)
                        {
                            m_ControlMgr.m_DBMgr.m_SettingDB.V_NewNoviceTips = 1;
                            m_ControlMgr.m_DBMgr.m_SettingDB.SaveNewNoviceTipsInfo();

                            Debuger.Log("V_LevelCloseFacebookLogin");

                            m_IfStartPrecent = false;
                            m_ControlMgr.m_ResHelper.F_CleanAllLoadResPack();
                            m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.FacebookLogin, string.Empty, gameObject, "CloseFacebookLogin");
                        }
                        else
                        {
                            Debuger.Log("V_LevelGame");

                            // Level 1 or below sets up the slots from the chapter named by the
                            // pack and opens the Game scene, with no login call.
                            m_ControlMgr.m_DBMgr.m_slotsDB.F_InitSlots(m_ControlMgr.m_DBMgr.m_MissionDB.F_GetChapterInfoByName(PackNameRes));
                            m_ControlMgr.m_DBMgr.F_ChangeScence("Game", true, true);

                            m_IfLoadEnd2 = true;
                        }
                    }
                    else
                    {
                        // An empty access token gives a guest login with the saved user id.
                        if (FB.AccessToken != string.Empty)
                        {
                            m_ControlMgr.m_PhoneHelper.CallFacebookLogin(m_ControlMgr.m_DBMgr.m_SettingDB.V_UsedUserId, m_ControlMgr.m_DBMgr.m_SettingDB.V_UsedFBId, FB.AccessToken);
                        }
                        else
                        {
                            m_ControlMgr.m_PhoneHelper.CallGuestLogin(m_ControlMgr.m_DBMgr.m_SettingDB.V_UsedUserId);
                        }

                        Debuger.Log("Scence");

                        m_ControlMgr.m_ResHelper.F_CleanAllLoadResPack();
                        m_ControlMgr.m_DBMgr.F_ChangeScence("Scence", true, true);

                        m_IfLoadEnd2 = true;
                    }
                }
                else
                {
                    // The final stage starts at 0.75, so this holds on first entry. The guest
                    // login runs, the bar is hidden and the alert's callback takes over.
                    if (prog_Load.sliderValue >= 0.75f)
                    {
                        //closeFacebook
                        m_ControlMgr.m_PhoneHelper.CallGuestLogin(m_ControlMgr.m_DBMgr.m_SettingDB.V_UsedUserId);
                        m_CheckFacebookLogin = true;
                        m_IfStartPrecent = false;
                        m_ControlMgr.m_ResHelper.F_CleanAllLoadResPack();
                        m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.FacebookLogin, string.Empty, gameObject, "CloseFacebookLogin");
                        prog_Load.gameObject.SetActive(false);
                    }
                }
            }
            // From 0.75 to 1 at deltaTime/3 takes 0.75 seconds; the value is capped at 1.
            prog_Load.sliderValue += (Time.deltaTime / 3f);
            if (prog_Load.sliderValue >= 1f)
            {
                prog_Load.sliderValue = 1f;
            }
            LoadingNum.text = (prog_Load.sliderValue * 100).ToString("n0");
        }
        else
        {
            // Runs while the final stage is off and no decision has been made; it speeds up the
            // middle stage and hides the animation.
            if (!m_CheckFacebookLogin)
            {
                m_StartNext = true;
                LoadingAnim.SetActive(false);
            }
        }

        // m_IfChangeScence makes this run once. F_ChangeScenceEnd completes the change begun by
        // F_ChangeScence in the final stage or in CloseFacebookLogin.
        if (!m_IfChangeScence && prog_Load.sliderValue >= 1f && m_IfLoadEnd2)
        {
            m_IfLoadEnd2 = false;
            m_IfChangeScence = true;
           
           
            m_ControlMgr.m_ResHelper.F_CheckResFileNoWrite();
            m_ControlMgr.m_DBMgr.F_ChangeScenceEnd();

            // The stored "true" limits GetFBInfo to one call across runs for a Facebook account.
            if (m_ControlMgr.m_DBMgr.m_SettingDB.V_FBState == EM_AccoutStyle.FaceBook && hasGetFBInfo != "true")
            {
                m_ControlMgr.m_PhoneHelper.GetFBInfo();
                hasGetFBInfo = "true";
            }
        }

        if (m_NewInfoOk == true)
        {
            m_NewInfoOk = false;
            // A user-info reply restarts the middle stage only when m_IsFBLogin is set and at
            // least one reply has come.
            if (m_IsFBLogin == true && m_complateNum >= 1)
            {
                m_IsFBLogin = false;
                m_IfStartMiddle = true;
            }
        }
    }

    public void LoadResFinsh_CallBack(string xml)
    {
        // The new-player tracking event is sent once, guarded by V_NewIfNoviceTips_4.
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_NewNoviceTips == 0 && m_ControlMgr.m_DBMgr.m_SettingDB.V_NewIfNoviceTips_4 == 0)
        {
            m_ControlMgr.m_DBMgr.m_SettingDB.V_NewIfNoviceTips_4 = 1;
            m_ControlMgr.m_PhoneHelper.GetEventTrack("4_LoadMission", "TutorialStepNew", "TutorialNew", 1);
        }
        m_IfLoadEnd = true;
    }

    /// <summary>
    /// Alert callback, looked up by name. It resumes the final stage with the bar visible, starts
    /// the change to the lobby and lets it finish.
    /// </summary>
    private void CloseFacebookLogin()
    {
        m_ControlMgr.m_DBMgr.F_ChangeScence("Scence", true, true);
        prog_Load.gameObject.SetActive(true);
        // m_CheckFacebookLogin is already true, so the final stage skips its decision and only
        // advances the bar.
        m_IfStartPrecent = true;
        m_IfLoadEnd2 = true;
    }

    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
    }

    private void CheckLoginStateLoading()
    {
        // The middle stage starts with Start.
        m_IfStartMiddle = true;

        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_TestInfo == "0" && m_ControlMgr.m_DBMgr.m_SettingDB.V_TestSttep1D)
        {
            m_ControlMgr.m_DBMgr.m_SettingDB.V_TestSttep1D = false;
            m_ControlMgr.m_PhoneHelper.GetEventTrack("0_BeforeLogin_N_D", "TutorialStep", "Tutorial", 1);
        }

        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_NewNoviceTips == 0 && m_ControlMgr.m_DBMgr.m_SettingDB.V_NewIfNoviceTips_1 == 0)
        {
            m_ControlMgr.m_DBMgr.m_SettingDB.V_NewIfNoviceTips_1 = 1;
            m_ControlMgr.m_PhoneHelper.GetEventTrack("1_BeforeLogin", "TutorialStepNew", "TutorialNew", 1);
        }
    }

    private void GetFBUserInfo()
    {
        Debug.Log("玩家fbID为：" + FB.UserId + "开始请求玩家昵称好友");
        m_ControlMgr.m_FbHelper.FB_GetUserNickNameAndFriend(NickNameAndFriend_CallBack);
    }
    /// <summary>
    /// Raises a flag and counts replies; Update reads both.
    /// </summary>
    private void NickNameAndFriend_CallBack(string json)
    {
        m_NewInfoOk = true;
        m_complateNum++;
    }
}
