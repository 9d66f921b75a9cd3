/*
 * Shows a count of saved respin bets and a short multiplier popup for the current slot mission,
 * all driven by the game's event system. InitScr must run first: it caches the mission, registers
 * for the multiplier, spin-start and free-spin-end events, and loads the popup sound.
 * HandleEventMsg refreshes the counter on every spin start. It also applies the saved bet when
 * free spins end with "1", and on the multiplier event spawns a prefab that MutilEnd removes four
 * seconds later. OnDestroy unregisters the handler.
 */
using UnityEngine;
using System;

public class SoaringEaglePlayer_pre : ViewBase, EventHandler
{
    public UILabel RespinNum;
    /// <summary>
    /// Popup prefabs indexed by MutilNum; CreatMutil maps multipliers to indexes 0 to 4, so the
    /// array needs five entries to cover a multiplier of 88.
    /// </summary>
    public GameObject[] MutilPre;

    private SlotsAndRewardMgr slotsAndRewardMgr;
    private MissionDB.MissionInfo m_myMission = null;
    /// <summary>
    /// Keeps its previous value (0 at first) when V_MutilNum matches none of the cases in
    /// CreatMutil.
    /// </summary>
    private int MutilNum;
    /// <summary>
    /// Holds the most recently spawned popup until MutilEnd destroys it.
    /// </summary>
    private GameObject MutilObj;
    private AudioClip m_Audio;
    private AudioSource m_Source;

    public void InitScr(GameObject father)
    {
        safeUseDB();
        m_myMission = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission;
        slotsAndRewardMgr = father.GetComponent<SlotsAndRewardMgr>();
        // 参与事件
        RegisterEventHandle(EM_GAMEEVENT.SoaringEagleMutil, this);
        RegisterEventHandle(EM_GAMEEVENT.StartSpin, this);
        RegisterEventHandle(EM_GAMEEVENT.EndFreeSpin, this);

        InitBG();
        initSoundEff();
        // The label is filled from the saved bet list before the saved-bet check below runs.
        SetRespinNum(m_myMission.SaveRespinBet.Count);
        // The saved bet is applied at load only when no free spins remain, no free selection is
        // pending and at least one respin bet is saved.
        if ( m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum <= 0 && !m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.IfFreeSel && m_myMission.SaveRespinBet.Count > 0)
        {
            this.SetBet();
            m_ControlMgr.m_DBMgr.m_slotsDB.CheckRespinSave();
        }

    }

    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        if (EventId == EM_GAMEEVENT.SoaringEagleMutil)
        {
            CreatMutil();
        }
        if (EventId == EM_GAMEEVENT.StartSpin)
        {
            SetRespinNum(m_myMission.SaveRespinBet.Count);
            // Cleared on every spin start, after the counter has been refreshed.
            m_ControlMgr.m_DBMgr.m_slotsDB.UockSpin = false;
        }
        // Only the end of free spins with Parameter1 "1" replays the saved bet, and only if bets
        // are still saved.
        if (EventId == EM_GAMEEVENT.EndFreeSpin && Parameter1 == "1" && m_myMission.SaveRespinBet.Count > 0)
        {
            this.SetBet();
            m_ControlMgr.m_DBMgr.m_slotsDB.CheckRespinSave();
        }

    }

    public void SetRespinNum(int index)
    {
        // Zero and negative counts both show "0".
        if (index > 0)
        {
            RespinNum.text = index.ToString();
        }
        else
        {
            RespinNum.text = "0";
        }
    }

    void SetBet()
    {
        m_ControlMgr.m_DBMgr.m_slotsDB.CountUseBet();
        m_ControlMgr.m_DBMgr.m_slotsDB.costNeedUseInfo();
    }

    void CreatMutil()
    {
        // Example: a V_MutilNum of 18 gives MutilNum 2, so MutilPre[2] is spawned.
        switch (m_ControlMgr.m_DBMgr.m_slotsDB.V_MutilNum)
        {
            case 5:
                MutilNum = 0;
                break;
            case 8:
                MutilNum = 1;
                break;
            case 18:
                MutilNum = 2;
                break;
            case 38:
                MutilNum = 3;
                break;
            case 88:
                MutilNum = 4;
                break;
            default:
                break;
        }
        // Reset to 1 right after reading. A later event that finds 1 hits the default case and
        // reuses the last MutilNum.
        m_ControlMgr.m_DBMgr.m_slotsDB.V_MutilNum = 1;

        MutilObj = GameObject.Instantiate(MutilPre[MutilNum]) as GameObject;
        MutilObj.transform.SetParent(transform);
        // The popup sits at the parent's origin with z -50.
        MutilObj.transform.localPosition = new Vector3(0f, 0f, -50f);
        MutilObj.transform.localScale = new Vector3(1f, 1f, 1f);
        // Invoke finds MutilEnd by name, so renaming that method silently stops the cleanup.
        Invoke("MutilEnd", 4f);
        PlayDiamondStartEff();
    }
    void MutilEnd()
    {
        if (MutilObj != null)
        {
            GameObject.Destroy(MutilObj);
        }
        // Control goes back to the win-line manager on the object named "LinePanel" once the popup
        // is gone.
        SlotsWinLineMgr winline = GameObject.Find("LinePanel").GetComponent<SlotsWinLineMgr>();
        winline.CheckSoaringEaglePlayOK();

    }
    #region audio
    private void initSoundEff()
    {
        string type = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
        // When the mission's pack has no "SMMultBG" clip, m_Audio is left null.
        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(type, "SMMultBG") != null)
        {
            m_Audio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(type, "SMMultBG");
        }
        else
        {
            m_Audio = null;
        }
    }
    private void PlayDiamondStartEff()
    {
        // A V_Effect of 0 silences the popup sound.
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            m_Source = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_Audio, false);
        }

    }
    #endregion audio
    void InitBG()
    {
    }

    /// <summary>
    /// Unregisters so destroyed instances get no further events.
    /// </summary>
    void OnDestroy()
    {
        this.UnregisterObjEvent(this);
    }
}
