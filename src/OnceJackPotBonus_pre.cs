/*
 * Shows a one-time jackpot win popup and pays it out on close. Start plays the mission's
 * JackPotSelect clip when sound effects are on. F_ShowAlert caches the current mission, shows its
 * OnceRewardNum and opens the Minor, Major or Grand panel. OnClickClose stops the clip, clears the
 * mission's once-jackpot counters and sends the coins to be added.
 */
using UnityEngine;

public class OnceJackPotBonus_pre : ViewBase, AlertHandler, EventHandler
{
    public GameObject[] winJackPotAlert;
    public GameObject winEff;
    public UILabel WinBonus;
    public AudioClip[] WinSoundEff;
    public GameObject CollectObj;

    private MissionDB.MissionInfo m_myMission;
    private AudioClip m_Audio;
    private AudioSource m_Source;

    void Start()
    {
        this.safeUseDB();
        this.RegisterEventHandle(EM_GAMEEVENT.EscCloseAlert, this);
        initSoundEff();
        PlayDiamondStartEff();
    }

    #region EventHandler Members

    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        if (EventId == EM_GAMEEVENT.EscCloseAlert)
        {
            OnClickClose();
        }
    }

    #endregion

    //显示弹窗信息
    public void F_ShowAlert(string Parameter)
    {
        m_myMission = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission;
        // m_myMission is set only here and OnClickClose reads it, so F_ShowAlert must run before
        // closing. A parameter other than the three names shows no tier panel.
        WinBonus.text = m_myMission.OnceRewardNum.ToString("n0");       
        if (Parameter == "Minor")
        {
            winJackPotAlert[0].SetActive(true);
        }
        else if (Parameter == "Major")
        {
            winJackPotAlert[1].SetActive(true);
        }
        else if (Parameter == "Grand")
        {
            winJackPotAlert[2].SetActive(true);
        }
        this.winEff.SetActive(true);
        m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(this.WinSoundEff[0], false);
    }

    //保证ui元素在同一位置
    public void Update()
    {
        // Resets the position every frame to (0, 180, -100), which overrides any other movement.
        this.transform.localPosition = new Vector3(0, 180, -100);
    }

    //关闭弹窗
    public void OnClickClose()
    {
        StopDiamondStartEff();
        m_myMission.OnceMinor = 0;
        m_myMission.OnceMajor = 0;
        m_myMission.OnceGrand = 0;

        m_ControlMgr.m_DBMgr.m_slotsDB.StartRewardTopCollectNum = 0;
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.OnlyAddCoinAdmin, m_myMission.OnceRewardNum.ToString(), "true");

        // Spinning is re-enabled only when no free spins are left.
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum <= 0)
        {
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.CanSpin);
        }

        this.UnregisterObjEvent(this);
        m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.forgo);
    }

    void OnClickGoto()
    {
        OnClickClose();
    }

    private void initSoundEff()
    {
        
        string strLock = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;

        // A clip missing from the mission pack leaves m_Audio null.
        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(strLock, "JackPotSelect") != null){
            m_Audio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(strLock, "JackPotSelect");
        }else{
            m_Audio = null;
        }       
    }

    private void PlayDiamondStartEff()
    {
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            m_Source = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_Audio, false);
        }
    }

    private void StopDiamondStartEff()
    {
        // Uses the same effect check as PlayDiamondStartEff, because m_Source is assigned only
        // when that check passed.
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            if (m_Source.isPlaying)
            {
                m_Source.Stop();
            }
        }
    }



}
