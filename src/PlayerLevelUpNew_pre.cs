/*
 * A level-up popup that fills its labels from the level data, plays an optional sound and closes
 * through the alert manager. Start fills the first label set and F_ShowAlert fills the second (the
 * labels ending in 2) with the same level, bonus and bet values. Closing first sends a
 * coin-animation event and stops the sound. It then either returns to the alert manager at once
 * or, on the top-level path, hides Main and lets Update finish the close a second later. Update
 * also runs a second timer, started by OnClickclose and MoveEnd, that calls OnClickclose again
 * after 30 seconds.
 */
using UnityEngine;

public class PlayerLevelUpNew_pre : ViewBase, AlertHandler, EventHandler
{
    public GameObject LevelUpNew;

    public GameObject Collect;

    public UILabel LvNum2;

    public UILabel BonusNum2;

    public UILabel BetNUm2;

    public GameObject Main;

    public UILabel LvNum;

    public UILabel BonusNum;

    public UILabel BetNUm;

    public UILabel ShareLab;

    public AudioClip LevelSoundEff;

    private AudioSource m_EffSource;

    private bool m_IfDelayClose0;

    private float m_DelayCloseGo0;

    /// <summary>
    /// Seconds Update counts after m_IfDelayClose0 is set before it calls OnClickclose.
    /// </summary>
    private float m_DelayCloseTime0 = 30f;

    private bool m_IfDelayTop;

    private float m_DelayGoTop;

    /// <summary>
    /// Seconds between hiding Main on the top-level path and the call to OnClickClose2.
    /// </summary>
    private float m_DelayTimeTop = 1f;

    public void F_ShowAlert(string Parameter)
    {
        // While auto-spin is running the popup closes itself; Invoke finds OnClickclose by its
        // name string, so renaming that method would silently stop this.
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_AutoSpinNum > 0)
        {
            Invoke("OnClickclose", 5f);
        }

        LvNum2.text = m_ControlMgr.m_DBMgr.m_LvDB.V_Level.ToString();
        BonusNum2.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10285), m_ControlMgr.m_DBMgr.m_LvDB.V_LvUpGetBonus.ToString("n0"));
        float num = m_ControlMgr.m_DBMgr.m_LvDB.V_NewBet;

        // A new bet of zero or less falls back to the maximum bet. "n0" adds group separators and
        // drops decimals, so 25000 shows as "25,000" under an English culture.
        if (num > 0f)
        {
            string text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10050), num.ToString("n0"));
            BetNUm2.text = text;
        }
        else
        {
            string text2 = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10050), m_ControlMgr.m_DBMgr.m_LvDB.V_MaxBet.ToString("n0"));
            BetNUm2.text = text2;
        }
    }

    public void F_ClosedAlert()
    {
        safeUseDB();
    }

    /// <summary>
    /// Starts the 30-second timer and always requests the plain coin animation "1".
    /// </summary>
    private void MoveEnd()
    {
        m_IfDelayClose0 = true;
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.LevelUpAddCoinAinm, "1");
        Debug.LogError("动画播放完毕");
    }

    public void OnClickclose()
    {
        m_IfDelayClose0 = true;
        // Picks animation "2" only for a big last win: with PlayCost 500, a LastWin of 5000 sends
        // "2" and a LastWin of 4999 sends "1". A LastWin of zero always sends "1".
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_LastWin != 0 && m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost * 10f <= (float)m_ControlMgr.m_DBMgr.m_slotsDB.V_LastWin)
        {
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.LevelUpAddCoinAinm, "2");
        }
        else
        {
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.LevelUpAddCoinAinm, "1");
        }

        if (null != m_EffSource)
        {
            m_EffSource.Stop();
        }

        // Clearing V_IfTopLevel means a later call takes the direct-close branch. Here the real
        // close is deferred: m_IfDelayTop makes Update call OnClickClose2 after m_DelayTimeTop.
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_IfTopLevel)
        {
            m_ControlMgr.m_DBMgr.m_slotsDB.V_IfTopLevel = false;
            Main.SetActive(false);
            m_IfDelayTop = true;
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.AddRank, "2");
        }
        else
        {
            OnClickClose2();
        }
    }

    /// <summary>
    /// Unregisters this handler before it hands the forgo result back to the alert manager.
    /// </summary>
    private void OnClickClose2()
    {
        UnregisterObjEvent(this);
        m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.forgo);
    }

    private void OnClickShare()
    {
        // Without a Facebook login the click only asks for login. With one, a V_FbShare of "0"
        // sends the feed without a bonus.
        if (m_ControlMgr.m_DBMgr.m_LvDB.V_IsFbLogin)
        {
            if (m_ControlMgr.m_DBMgr.m_LvDB.V_FbShare != "0")
            {
                m_ControlMgr.m_FbHelper.F_SendFeed(EM_ShareStyle.LevelUp, false, ifFeedBonus: true);
            }
            else
            {
                m_ControlMgr.m_FbHelper.F_SendFeed(EM_ShareStyle.LevelUp, false, ifFeedBonus: false);
            }

            m_ControlMgr.m_PhoneHelper.GetSocialTrack("fb", "share", "socil_share_lvlup");
        }
        else
        {
            m_ControlMgr.m_FbHelper.FB_CallFBLogin();
        }
    }

    private void Start()
    {
        safeUseDB();
        // When effects are off, m_EffSource stays null, which is why OnClickclose checks it before
        // stopping.
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            m_EffSource = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(LevelSoundEff);
        }

        RegisterEventHandle(EM_GAMEEVENT.EscCloseAlert, this);
        ShowBonusNum();
        showNewBetInfo();
        if (m_ControlMgr.m_DBMgr.m_LvDB.V_FbShare != "0")
        {
            // int.Parse throws if V_FbShare is not integer text.
            string text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10321), int.Parse(m_ControlMgr.m_DBMgr.m_LvDB.V_FbShare).ToString("n0"));
            ShareLab.text = text;
        }
        else
        {
            string text2 = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10322));
            ShareLab.text = text2;
        }
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.PlayerInfoChange);
    }

    private void Update()
    {
        if (m_IfDelayClose0)
        {
            // Both timers add up frame deltas, so they count in scaled game time.
            m_DelayCloseGo0 += Time.deltaTime;
            if (m_DelayCloseGo0 > m_DelayCloseTime0)
            {
                m_IfDelayClose0 = false;
                m_DelayCloseGo0 = 0f;
                OnClickclose();
            }
        }

        if (m_IfDelayTop)
        {
            m_DelayGoTop += Time.deltaTime;
            if (m_DelayGoTop > m_DelayTimeTop)
            {
                m_IfDelayTop = false;
                OnClickClose2();
            }
        }
    }

    private void ShowBonusNum()
    {
        LvNum.text = m_ControlMgr.m_DBMgr.m_LvDB.V_Level.ToString();
        BonusNum.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10285), m_ControlMgr.m_DBMgr.m_LvDB.V_LvUpGetBonus.ToString("n0"));
    }

    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        if (EventId == EM_GAMEEVENT.EscCloseAlert)
        {
        }
    }

    private void showNewBetInfo()
    {
        float num = m_ControlMgr.m_DBMgr.m_LvDB.V_NewBet;
        if (num > 0f)
        {
            string text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10050), num.ToString("n0"));
            BetNUm.text = text;
        }
        else
        {
            string text2 = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10050), m_ControlMgr.m_DBMgr.m_LvDB.V_MaxBet.ToString("n0"));
            BetNUm.text = text2;
        }
    }
}
