/*
 * Controls the login screen. Start sends startup tracking and plays the background loop, and
 * Update maps Escape to closing an alert or asking to quit. The two Show methods are reached
 * through SendMessage and switch between the init and loading panels.
 */
using UnityEngine;

public class UserLoginView : ViewBase
{
    public UserInitMgr InitPanel;
    public UserLoadingMgr LoadingPanel;
    public AudioClip BGSound;

    private AudioSource m_BGSound;

    private void PlayBGSound()
    {
        // Plays only when V_Effect is non-zero. A sound already playing is stopped first so two
        // loops do not overlap.
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            if (m_BGSound != null && m_BGSound.isPlaying)
            {
                m_BGSound.Stop();
            }
            m_BGSound = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(BGSound, true);
            m_BGSound.volume = 0.8f;
        }
    }

    void Start()
    {
        safeUseDB();

        m_ControlMgr.m_PhoneHelper.GetTimingTrackLoadingStart();
        m_ControlMgr.m_DBMgr.m_LvDB.V_IfFirstPayScence = true;

        // m_IsCheckFrist is cleared so the T01 log is sent once.
        if (m_ControlMgr.m_PhoneHelper.m_IsCheckFrist)
        {
            m_ControlMgr.m_PhoneHelper.m_IsCheckFrist = false;
            m_ControlMgr.m_PhoneHelper.CallNormetiaAnalysislog("T01");
        }

        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_TestInfo == "0" && m_ControlMgr.m_DBMgr.m_SettingDB.V_TestSttep0)
        {
            m_ControlMgr.m_DBMgr.m_SettingDB.V_TestSttep0 = false;
            m_ControlMgr.m_PhoneHelper.GetEventTrack("0_BeforeLogin", "TutorialStep", "Tutorial", 1);
        }
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_TestInfo == "0" && m_ControlMgr.m_DBMgr.m_SettingDB.V_TestSttep1)
        {
            m_ControlMgr.m_DBMgr.m_SettingDB.V_TestSttep1 = false;
            m_ControlMgr.m_PhoneHelper.GetEventTrack("0_BeforeLogin_N", "TutorialStep", "Tutorial", 1);
        }

        m_ControlMgr.m_PhoneHelper.F_GcmCleam();

        PlayBGSound();

        m_ControlMgr.m_PhoneHelper.HasMissionInfo = false;
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // With an alert open, Escape closes it through the EscCloseAlert event; otherwise it
            // opens the quit prompt and logs the quit timing.
            if (m_ControlMgr.m_AlertMgr.F_IsHasAlert())
            {
                    m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.EscCloseAlert);
            }
            else
            {
                    m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.QuitConfirm);
                    m_ControlMgr.m_PhoneHelper.GetTimingTrackQuit();
                
            }
        }
    }

    void ShowLoginPanel()
    {
        InitPanel.gameObject.SetActive(false);
        LoadingPanel.gameObject.SetActive(false);
    }

    void ShowGetServerInfo()
    {
        InitPanel.gameObject.SetActive(false);
        // The first activation of LoadingPanel runs its Start, which begins the second loading
        // stage.
        LoadingPanel.gameObject.SetActive(true);
    }

    void OnClickHelp()
    {
        m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.ContactUs, string.Empty);
    }
}
