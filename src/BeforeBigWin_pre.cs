/*
 * Plays a pre-big-win effect for up to four seconds and then closes itself with Cancel. Start
 * shows the effect picked by V_BeforeBigWinEff and starts its sound, Update counts the time, and
 * Escape or OnClickEnd cut it short.
 */
using System;
using UnityEngine;

public class BeforeBigWin_pre : ViewBase, AlertHandler, EventHandler
{
    public GameObject[] EffList;
    private bool m_IfEffSound0;
    private float m_EffTimeSoundGo0;
    private float m_EffTimeSound0 = 4.0f;
    private AudioClip m_IconAudio;
    private AudioSource m_IconSource;

    // Use this for initialization
    void Start ()
    {
        safeUseDB();
        RegisterEventHandle(EM_GAMEEVENT.EscCloseAlert, this);
        initSoundEff();
        m_IfEffSound0 = true;
        PlayIconSound();
        // V_BeforeBigWinEff indexes EffList directly, so it must lie within the array.
        EffList[m_ControlMgr.m_DBMgr.m_slotsDB.V_BeforeBigWinEff].gameObject.SetActive(true);
    }

    public void F_ShowAlert(string Parameter)
    {

    }

    public void F_ClosedAlert()
    {

    }

    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        if (EventId == EM_GAMEEVENT.EscCloseAlert)
        {
            // The sound is stopped here only while the timer still runs, because Update has
            // already stopped it once the timer finished.
            if (m_IfEffSound0)
            {
                m_IfEffSound0 = false;
                StopIconSound();
            }
            OnClickClose();
        }
    }

    void OnClickClose()
    {
        UnregisterObjEvent(this);
        m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.Cancel, string.Empty, string.Empty);
    }

    // Update is called once per frame
    void Update ()
    {
        if (m_IfEffSound0)
        {
            m_EffTimeSoundGo0 += Time.deltaTime;
            if (m_EffTimeSoundGo0 > m_EffTimeSound0)
            {
                m_EffTimeSoundGo0 = 0;
                m_IfEffSound0 = false;
                Destroy(EffList[m_ControlMgr.m_DBMgr.m_slotsDB.V_BeforeBigWinEff]);
                StopIconSound();
                OnClickClose();
            }
        }
    }

    void OnClickEnd()
    {
        // Sets the elapsed time to the limit so the next Update, after adding the frame time, goes
        // past it and closes as on a normal timeout.
        m_EffTimeSoundGo0 = m_EffTimeSound0;
    }

    /// <summary>
    /// m_IconAudio ends up null when the slot's pack has no BeforeBigWinSound clip.
    /// </summary>
    private void initSoundEff()
    {
        string SlotID = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
            if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(SlotID, "BeforeBigWinSound") != null)
            {
                        m_IconAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(SlotID, "BeforeBigWinSound");
            }
            else
            {
                        m_IconAudio = null;
            }
    }

    void PlayIconSound()
    {
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            m_IconSource = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_IconAudio, false);
        }
        // SpinSound is sent even when effects are off, so the listener is signaled whether or not
        // the clip plays.
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.SpinSound, "3", null);
    }

    void StopIconSound()
    {
        if (m_IconSource != null && m_IconSource.isPlaying)
        {
            m_IconSource.Stop();
        }
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.SpinSound, "10", null);
    }
}
