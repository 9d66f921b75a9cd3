/*
 * Drives the in-game race panel during slot play. Start registers this object for spin, race info
 * and race open events and zeroes the session totals kept on the phone helper; Update adds frame
 * time to the play time. Race info events show the race UI, and a race-closed signal hides it.
 * Escape, the home buttons and their alert callback all lead to one exit path. That path sends a
 * session analytics line, resets the totals, may show an interstitial ad, and loads the lobby
 * scene. The hide/show buttons coordinate tweens, the mini panels and the player display through
 * shared flags, and OnShowHideEnd rebuilds the player display according to m_isHide.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public class RaceingPanel_pre : ViewBase, EventHandler
{

    public TweenPosition RaceingInfoUP1;

    public TweenPosition RaceingInfoUP2;

    public TweenPosition RaceingInfoUP3;

    public GameObject HideminiDownBg;

    public GameObject HideminiDownObj;

    public GameObject HideminiUpObj;

    public GameObject HideEff;

    public TweenPosition ShowHideAnim;

    public RaceNoFBLoginPanel_pre NoFBLogin;

    public RaceStartRacePanel_pre StartRacePanel;

    public RaceMorePanel_pre MorePanelControl;

    public UISprite HideBtnBackImg;

    public UISprite MoreBtnImg;

    public UISprite HomeBackImg;

    public UISprite HomeBackImg2;

    public UISprite RaceingImg;

    /// <summary>
    /// Seconds since the last race check; it resets once it passes m_delayTime.
    /// </summary>
    private float m_delayTimeGo;

    private string m_upSprName = "hideOther";

    private string m_DownSprName = "ShowAllBtn";

    private string m_OpenMore = "ShowAllBtn";

    private string m_CloseMore = "hideOther";

    /// <summary>
    /// Enables the timed check in Update.
    /// </summary>
    private bool m_IfRaceCheck = true;

    private float m_delayTime = 25;

    /// <summary>
    /// True while the panel is collapsed; OnShowHideEnd reads it to choose between the self-only
    /// and the full player display.
    /// </summary>
    private bool m_isHide = false;

    /// <summary>
    /// Tracks whether the More panel is open, so the hide buttons can close it by calling
    /// OnClickMore, which toggles it back.
    /// </summary>
    private bool m_isOpen = false;

    /// <summary>
    /// Set only by the SpinEnd event; both home paths do nothing until at least one spin has
    /// finished.
    /// </summary>
    private bool m_IsCanGoBackHome = false;

    public GameObject RaceHomeBtn;

    public GameObject NoRaceHomeBtn;

    public GameObject RankBtn;

    public GameObject raceObj;

    public GameObject RaceLeftRight;

    public GameObject Race2X;

    public BoxCollider Race2XBox;

    public GameObject Race2XEff;

    private bool m_IsNeedCheckRaceOpen = false;

    public AudioClip EnterSound;

    public GameObject RaceNotice;

    /// <summary>
    /// Set by OnClickShowHideUp; the next OnClickShowHide reverses the up tweens and clears it.
    /// </summary>
    private bool hasClickHideUp = false;

    void Start()
    {
        RegisterEventHandle(EM_GAMEEVENT.StartSpin, this);
        RegisterEventHandle(EM_GAMEEVENT.RaceInfoChange, this);
        RegisterEventHandle(EM_GAMEEVENT.RaceOpenValue, this);
        RegisterEventHandle(EM_GAMEEVENT.SpinEnd, this);
        // Session totals start from zero when this panel starts; the exit paths log them and then
        // zero them again.
        m_ControlMgr.m_PhoneHelper.AllSpinBet = 0;
        m_ControlMgr.m_PhoneHelper.AllSpinWin = 0;
        m_ControlMgr.m_PhoneHelper.AllSpinNum = 0;
        m_ControlMgr.m_PhoneHelper.AllPlayTime = 0;
        
    }

    void Update()
    {
        // Counts real frame time as play time for the session's analytics line.
        m_ControlMgr.m_PhoneHelper.AllPlayTime += Time.deltaTime;
        if (m_IfRaceCheck)
        {
            m_delayTimeGo += Time.deltaTime;
            // With m_delayTime at 25, the timer fires about once every 25 seconds and restarts
            // from zero.
            if (m_delayTimeGo > m_delayTime)
            {
                m_delayTimeGo = 0f;
                if (!m_ControlMgr.m_DBMgr.m_RaceDB.V_IsOpenRace)
                {
                    m_IsNeedCheckRaceOpen = true;
                }
            }
        }
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // An open alert takes priority: Escape sends a close event instead of opening the exit
            // dialog.
            if (m_ControlMgr.m_AlertMgr.F_IsHasAlert())
            {
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.EscCloseAlert);
            }
            else
            {
                if (m_ControlMgr.m_DBMgr.m_RaceDB.F_GetNearRankInfoByIndex(m_ControlMgr.m_DBMgr.m_RaceDB.F_GetSelfRankIndex()) != null)
                {
                    // When the race is open and the player's own rank is within the reward count,
                    // for example rank 3 with 10 rewards, leaving shows a warning with no
                    // callback; otherwise the back-to-lobby alert calls BockToLabby on this
                    // object.
                    if (m_ControlMgr.m_DBMgr.m_RaceDB.V_IsOpenRace && int.Parse(m_ControlMgr.m_DBMgr.m_RaceDB.F_GetNearRankInfoByIndex(m_ControlMgr.m_DBMgr.m_RaceDB.F_GetSelfRankIndex()).rank) <= m_ControlMgr.m_DBMgr.m_RaceDB.V_GetReawardNum)
                    {
                        m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.GoOutRank, string.Empty, null, string.Empty, true);
                    }
                    else
                    {
                        m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.BackToLobby, string.Empty, this.gameObject, "BockToLabby", true);
                    }
                }
                else
                {
                    m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.BackToLobby, string.Empty, this.gameObject, "BockToLabby", true);
                }
            }
        }
        if (m_IsNeedCheckRaceOpen)
        {
            m_IsNeedCheckRaceOpen = false;
        }
    }

    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        if (EventId == EM_GAMEEVENT.StartSpin)
        {
        }
        else if (EventId == EM_GAMEEVENT.RaceInfoChange)
        {
            CheckPanelShow();

        }
        else if (EventId == EM_GAMEEVENT.RaceOpenValue)
        {
            CheckRaceNeedInfo();
        }
        else if (EventId == EM_GAMEEVENT.SpinEnd)
        {
            m_IsCanGoBackHome = true;
        }

    }

    private void BockToLabby()
    {
        // Goes home only when the last alert returned 0; any other return value leaves the player
        // in the game.
        if ((int)m_ControlMgr.m_AlertMgr.V_getLastAlertRetVal == 0)
        {
            OnClickBackHome();
        }
    }

    void OnClickBackHome()
    {
        // Resets the mission check flag on every press, even when the steps below return early.
        m_ControlMgr.m_PhoneHelper.HasCheckMission = false;
        #region 新手引导判断，还没有一关都没转完的，回不回大厅
        // New players (V_NoviceTipsSecond is 0) below level 2 cannot leave yet.
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_NoviceTipsSecond == 0 && m_ControlMgr.m_DBMgr.m_LvDB.V_Level < 2)
        {
            return;
        }
        #endregion

        if (m_ControlMgr.m_DBMgr.m_RaceDB.F_GetNearRankInfoByIndex(m_ControlMgr.m_DBMgr.m_RaceDB.F_GetSelfRankIndex()) != null)
        {
            // Same rank guard as the Escape path: a player in a reward rank of an open race gets a
            // warning instead of leaving.
            if (m_ControlMgr.m_DBMgr.m_RaceDB.V_IsOpenRace && int.Parse(m_ControlMgr.m_DBMgr.m_RaceDB.F_GetNearRankInfoByIndex(m_ControlMgr.m_DBMgr.m_RaceDB.F_GetSelfRankIndex()).rank) <= m_ControlMgr.m_DBMgr.m_RaceDB.V_GetReawardNum)
            {
                m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.GoOutRank, string.Empty, null, string.Empty, true);
                return;
            }
        }
        if (m_IsCanGoBackHome)
        {
            // The analytics line joins tagged fields with "|"; D is play time cast to long, so
            // 12.7 seconds is logged as 12, and M and P are always sent as 0.
            m_ControlMgr.m_PhoneHelper.CallHolaAnalysislog("T09", "U:" + m_ControlMgr.m_DBMgr.m_LvDB.V_UserId + "|M:" + 0 + "|G:" + m_ControlMgr.m_DBMgr.m_slotsDB.m_NowMission.Id + "|D:" + (long)m_ControlMgr.m_PhoneHelper.AllPlayTime + "|L:" + m_ControlMgr.m_DBMgr.m_LvDB.V_Level + "|R:" + m_ControlMgr.m_PhoneHelper.AllSpinWin + "|C:" + m_ControlMgr.m_PhoneHelper.AllSpinBet + "|P:" + 0 + "|S:" + m_ControlMgr.m_PhoneHelper.AllSpinNum);
            m_ControlMgr.m_PhoneHelper.AllSpinBet = 0;
            m_ControlMgr.m_PhoneHelper.AllSpinWin = 0;
            m_ControlMgr.m_PhoneHelper.AllSpinNum = 0;
            m_ControlMgr.m_PhoneHelper.AllPlayTime = 0;
            // Loaded resource packs are released before the scene change.
            m_ControlMgr.m_ResHelper.F_CleanAllLoadResPack();
            if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
            {
                m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(EnterSound, false);
            }

            // The interstitial shows only when "backHome" is still in the ad list and HasEnterGame
            // is a multiple of 5 (for example 10 shows, 7 does not); removing the entry stops it
            // from showing again here.
            if (m_ControlMgr.m_DBMgr.m_SettingDB.InterstitialAD.Contains("backHome") && m_ControlMgr.m_PhoneHelper.HasEnterGame % 5 == 0)
            {
                m_ControlMgr.m_DBMgr.m_SettingDB.InterstitialAD.Remove("backHome");
                m_ControlMgr.m_PhoneHelper.CallbackToHomePageShow();
            }
            m_ControlMgr.m_DBMgr.F_ChangeScence("Scence", false, true, false, false);
        }

    }
    /// <summary>
    /// Same exit as OnClickBackHome, but without the novice and reward-rank checks; it still waits
    /// for a finished spin.
    /// </summary>
    public void OnClickBackHome2()
    {
        if (m_IsCanGoBackHome)
        {
            m_ControlMgr.m_PhoneHelper.CallHolaAnalysislog("T09", "U:" + m_ControlMgr.m_DBMgr.m_LvDB.V_UserId + "|M:" + 0 + "|G:" + m_ControlMgr.m_DBMgr.m_slotsDB.m_NowMission.Id + "|D:" + (long)m_ControlMgr.m_PhoneHelper.AllPlayTime + "|L:" + m_ControlMgr.m_DBMgr.m_LvDB.V_Level + "|R:" + m_ControlMgr.m_PhoneHelper.AllSpinWin + "|C:" + m_ControlMgr.m_PhoneHelper.AllSpinBet + "|P:" + 0 + "|S:" + m_ControlMgr.m_PhoneHelper.AllSpinNum);
            m_ControlMgr.m_PhoneHelper.AllSpinBet = 0;
            m_ControlMgr.m_PhoneHelper.AllSpinWin = 0;
            m_ControlMgr.m_PhoneHelper.AllSpinNum = 0;
            m_ControlMgr.m_PhoneHelper.AllPlayTime = 0;
            m_ControlMgr.m_ResHelper.F_CleanAllLoadResPack();
            if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
            {
                m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(EnterSound, false);
            }

            if (m_ControlMgr.m_DBMgr.m_SettingDB.InterstitialAD.Contains("backHome") && m_ControlMgr.m_PhoneHelper.HasEnterGame % 5 == 0)
            {
                m_ControlMgr.m_DBMgr.m_SettingDB.InterstitialAD.Remove("backHome");
                m_ControlMgr.m_PhoneHelper.CallbackToHomePageShow();
            }
            m_ControlMgr.m_DBMgr.F_ChangeScence("Scence", false, true, false, false);
        }

    }

    void EndVideo()
    {
        // Unlike the home buttons, this path neither logs the session nor checks m_IsCanGoBackHome
        // before changing scene.
        SyncMissionAndPay();
        m_ControlMgr.m_ResHelper.F_CleanAllLoadResPack();
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(EnterSound, false);
        }
        m_ControlMgr.m_DBMgr.F_ChangeScence("Scence", false, true, false, false);
        
    }

    void SyncMissionAndPay()
    {
        m_ControlMgr.m_DBMgr.m_LvDB.F_GetVideo777Info();
    }

    void OnClickFBLogin()
    {
    }

    void OnClickMore()
    {
        // The 2X effect is turned off on any More toggle; OnShowHideEnd is where it is turned back
        // on.
        Race2XEff.SetActive(false);
        m_isOpen = !m_isOpen;
        MorePanelControl.F_SetMorePanel(m_isOpen);
        if (m_isOpen)
        {
            MoreBtnImg.spriteName = m_CloseMore;
            MoreBtnImg.transform.localScale = new Vector3(96f,46f,1);
        }
        else
        {
            MoreBtnImg.spriteName = m_OpenMore;
            MoreBtnImg.transform.localScale = new Vector3(96f, 46f, 1);
        }
    }

    void OnClickShowHide()
    {

        // The toggle comes first because SetShowHideAnim and OnShowHideEnd both read the new
        // m_isHide value.
        m_isHide = !m_isHide;

        // The 2X button stays hidden and unclickable while the tween runs; OnShowHideEnd brings it
        // back.
        Race2X.SetActive(false);
        Race2XBox.enabled = false;
        Race2XEff.SetActive(false);
        if (m_isHide)
        {
            RaceLeftRight.SetActive(false);
        }

        SetShowHideAnim();
        if (m_isOpen)
        {
            OnClickMore();
        }
        StartRacePanel.F_SelfRacePlayerInfoHide();

        // If the mini panels are showing or the up tweens are active, all three are hidden;
        // otherwise all three are shown.
        if (HideminiDownObj.activeSelf || hasClickHideUp == true)
        {
            HideminiDownObj.SetActive(false);
            HideminiUpObj.SetActive(false);
            HideminiDownBg.SetActive(false);
        }
        else
        {
            HideminiDownObj.SetActive(true);
            HideminiUpObj.SetActive(true);
            HideminiDownBg.SetActive(true);
        }

        // When the up tweens were played, they are reversed and the hide effect comes back, which
        // overrides the show branch above.
        if (hasClickHideUp == true)
        {
            SetShowHideAnim2(false);
            hasClickHideUp = false;
            HideminiDownObj.SetActive(false);
            HideminiUpObj.SetActive(false);
            HideminiDownBg.SetActive(false);
            HideEff.SetActive(true);
        }

    }

    void OnClickShowHideUp()
    {
        // Marks the up tweens as played, so the next OnClickShowHide knows to reverse them.
        hasClickHideUp = true;
        HideEff.SetActive(false);
        Race2X.SetActive(false);
        Race2XBox.enabled = false;
        Race2XEff.SetActive(false);
        if (m_isHide)
        {
            RaceLeftRight.SetActive(false);
        }

        SetShowHideAnim2(true);
        if (m_isOpen)
        {
            OnClickMore();
        }
        StartRacePanel.F_SelfRacePlayerInfoHide();

        HideminiDownObj.SetActive(false);
        HideminiUpObj.SetActive(false);
        HideminiDownBg.SetActive(false);
    }

    void OnShowHideEnd()
    {
        // Collapsed: only the player's own race info is shown, and 2X moves to y = -102; expanded:
        // the full player info and the side arrows return, and 2X sits at the origin.
        if (m_isHide)
        {
            StartRacePanel.V_IsOnlyShowSelf = true;
            StartRacePanel.F_SelfRacePlayerInfo();
            Race2X.transform.localPosition = new Vector3(0f,-102f,0f);
            Race2X.SetActive(true);
            Race2XBox.enabled = true;
        }
        else
        {
            StartRacePanel.V_IsOnlyShowSelf = false;
            StartRacePanel.F_InitRacePlayerInfo2();
            RaceLeftRight.SetActive(true);
            Race2X.transform.localPosition = new Vector3(0f, 0f, 0f);
            Race2X.SetActive(true);
            Race2XBox.enabled = true;
        }
        Race2XEff.SetActive(true);
    }

    void SetShowHideAnim()
    {
        // Plays forward when hiding and in reverse when showing; both sprites use the same 155 x
        // 50 scale.
        ShowHideAnim.Play(m_isHide);
        if (m_isHide)
        {
            HideBtnBackImg.spriteName = m_DownSprName;
            HideBtnBackImg.transform.localScale = new Vector3(155f, 50f, 1);
        }
        else
        {
            HideBtnBackImg.spriteName = m_upSprName;
            HideBtnBackImg.transform.localScale = new Vector3(155f, 50f, 1); 
        }
    }

    void SetShowHideAnim2(bool canPlay)
    {
        RaceingInfoUP1.Play(canPlay);
        RaceingInfoUP2.Play(canPlay);
        RaceingInfoUP3.Play(canPlay);
    }

    public void NewPlayerNotice()
    {
        // The notice shows only once, when the race object is active; setting V_RaceNotice to 1
        // stops it from showing again.
        if (raceObj.activeSelf && m_ControlMgr.m_DBMgr.m_SettingDB.V_RaceNotice == 0)
        {
            RaceNotice.SetActive(true);
            m_ControlMgr.m_DBMgr.m_SettingDB.V_RaceNotice = 1;
        }
    }

    void CheckPanelShow()
    {
       // First-time notice for players with V_NoviceTips of 1; it runs before the race UI is
       // shown.
       if (m_ControlMgr.m_DBMgr.m_SettingDB.V_NoviceTips == 1 && m_ControlMgr.m_DBMgr.m_SettingDB.V_RaceNotice == 0)
       {
           RaceNotice.SetActive(true);
           m_ControlMgr.m_DBMgr.m_SettingDB.V_RaceNotice = 1;
       }
        raceObj.SetActive(true);
        RaceHomeBtn.SetActive(true);
        NoRaceHomeBtn.SetActive(false);
        // The rank button moves to x = 180 with the race UI showing, and to x = 115 in
        // CheckRaceNeedInfo when the race is closed.
        RankBtn.transform.localPosition = new Vector3(180,-42,20);
        HomeBackImg.enabled = true;
        HomeBackImg2.enabled = true;
        RaceingImg.gameObject.SetActive(true);
        NoFBLogin.gameObject.SetActive(true);
        NoFBLogin.InitRaceBegin();
        StartRacePanel.gameObject.SetActive(true);
        StartRacePanel.F_InitRacePlayerInfo();
    }

    void CheckRaceNeedInfo()
    {
        // An open race changes nothing here; the race UI is shown by CheckPanelShow on the race
        // info event.
        if (m_ControlMgr.m_DBMgr.m_RaceDB.V_IsOpenRace)
        {

        }
        else
        {
            raceObj.SetActive(false);
            RaceHomeBtn.SetActive(false);
            NoRaceHomeBtn.SetActive(true);
            RankBtn.transform.localPosition = new Vector3(115, -42, 20);
                NoFBLogin.gameObject.SetActive(false);
                HomeBackImg.enabled = false;
                HomeBackImg2.enabled = false;
                RaceingImg.gameObject.SetActive(false);
        }
    }
}
