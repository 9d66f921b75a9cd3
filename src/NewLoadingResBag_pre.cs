/*
 * Runs the bet-selection panel shown before entering a slot mission. Start rebuilds the level
 * database's multiplier lists, either from the mission's NewBet string or from the backup lists.
 * It then labels the bet buttons from the btc string and locks those above the player's level. A
 * bet button stores its multiplier, and 0.2 s later CanLoadEnd recalculates bets, records which
 * mission to load and arms a short timer. Update waits out that timer and switches to the Game
 * scene, while OnClickClose plays the closing tween and releases the alert 0.5 s later.
 */
using System.Collections.Generic;
using UnityEngine;

public class NewLoadingResBag_pre : ViewBase, AlertHandler, EventHandler
{
    public GameObject[] ClickBetDisable;
    public UILabel[] ClickBetLable;
    public UILabel[] LockLable;
    public GameObject[] Lock;
    public GameObject[] JackPotBet;
    public UILabel[] UnlockLable;
    public GameObject LockAll;
    public AudioClip EnterSound;
    string[] canUseBit;
    /// <summary>
    /// Seconds that Update waits after CanLoadEnd arms m_delayEnter before changing scene;
    /// m_delayEnterTimeGo accumulates frame time toward it.
    /// </summary>
    float m_delayEnterTime = 0.1f;
    bool m_delayEnter = false;
    float m_delayEnterTimeGo = 0f;
    /// <summary>
    /// Holds the multiplier for each bet button, in btc order. SetBetClickN reads entry N, so btc
    /// needs an entry for every button that can be clicked.
    /// </summary>
    List<int> m_selMultList = new List<int>();
    #region AlertHandler Members

    public void F_ShowAlert(string Parameter)
    {
        // Dims the backdrop behind this alert to 0.9 alpha; the entry sound plays only when the
        // effect setting is non-zero.
        m_ControlMgr.m_AlertMgr.F_SetAlertBackAlpha(0.9f);

        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(EnterSound, false);                        
        }
    }

    #endregion

    #region EventHandler Members

    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        if (EventId == EM_GAMEEVENT.EscCloseAlert)
        {
            OnClickClose();
        }
    }
    #endregion


    #region 界面函数
    public void CloseEnd()
    {
        UnregisterObjEvent(this);
        m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.forgo);
    }

    public void OnClickClose()
    {
        // Plays the scale tween backwards, and CloseEnd releases the alert after the tween has had
        // 0.5 s to run.
        this.GetComponent<TweenScale>().Play(false);
        Invoke("CloseEnd", 0.5f);
    }

    #endregion


    void Start()
    {
        this.safeUseDB();
        this.RegisterEventHandle(EM_GAMEEVENT.EscCloseAlert, this);

        // Panel type 0 shows the three jackpot bet markers.
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.AllJackPotPanelType == 0)
        {
            JackPotBet[0].SetActive(true);
            JackPotBet[1].SetActive(true);
            JackPotBet[2].SetActive(true);
        }      

        // Both lists are cleared first, so the new values replace the previous bets rather than
        // extending them; "100,500,1000" yields 100, 500 and 1000 in each list.
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.NewBet != string.Empty)
        {
            m_ControlMgr.m_DBMgr.m_LvDB.m_Multiple.Clear();
            m_ControlMgr.m_DBMgr.m_LvDB.m_MultipleOld.Clear();
            //按钮解锁
            canUseBit = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.NewBet.Split(',');
            for (int i = 0; i < canUseBit.Length; i++)
            {
                m_ControlMgr.m_DBMgr.m_LvDB.m_Multiple.Add(long.Parse(canUseBit[i]));
                m_ControlMgr.m_DBMgr.m_LvDB.m_MultipleOld.Add(long.Parse(canUseBit[i]));
            }
        }
        else
        {
            m_ControlMgr.m_DBMgr.m_LvDB.m_Multiple.Clear();
            m_ControlMgr.m_DBMgr.m_LvDB.m_MultipleOld.Clear();
            // With no NewBet, the lists are restored from the m_Multiple2 and m_MultipleOld2
            // copies, and CountUseBet recalculates from them.
            for (int i = 0; i < m_ControlMgr.m_DBMgr.m_LvDB.m_Multiple2.Count; i++)
            {
                m_ControlMgr.m_DBMgr.m_LvDB.m_Multiple.Add(m_ControlMgr.m_DBMgr.m_LvDB.m_Multiple2[i]);
                m_ControlMgr.m_DBMgr.m_LvDB.m_MultipleOld.Add(m_ControlMgr.m_DBMgr.m_LvDB.m_MultipleOld2[i]);
            }
            m_ControlMgr.m_DBMgr.m_slotsDB.CountUseBet();
        }
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.btc != string.Empty)
        {
            // Each btc entry has the form level-multiplier. With OpenRule 1000, "5-20" gives the
            // button text PLAY 20,000, the lock text 5 and UNLOCKS AT LEVEL 5, and the button
            // stays locked while V_Level is below 5.
            string[] data = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.btc.Split(',');
            for (int i = 0; i < data.Length; i++)
            {
                m_selMultList.Add(int.Parse(data[i].Split('-')[1]));
                // The product is worked out in long.
                long betUseUpdate = (long)m_selMultList[i] * m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.OpenRule;
                ClickBetLable[i].text = "PLAY " + betUseUpdate.ToString("n0");
                LockLable[i].text = string.Format(data[i].Split('-')[0]);
                UnlockLable[i].text = "UNLOCKS AT LEVEL " + data[i].Split('-')[0];
                if (m_ControlMgr.m_DBMgr.m_LvDB.V_Level < int.Parse(data[i].Split('-')[0]))
                {
                    Lock[i].SetActive(true);
                    ClickBetDisable[i].SetActive(true);
                }
            }
        }
        else
        {
            // Without btc, no buttons are labelled, and costNeedUseInfo runs here as well as later
            // in CanLoadEnd.
            m_ControlMgr.m_DBMgr.m_slotsDB.costNeedUseInfo();
        }
    }

    void Update()
    {
        // Counts frame time until it passes 0.1 s, then clears the flag and the timer so the scene
        // change below runs once per arming.
        if (m_delayEnter)
        {
            m_delayEnterTimeGo += Time.deltaTime;
            if (m_delayEnterTimeGo > m_delayEnterTime)
            {
                m_delayEnter = false;
                m_delayEnterTimeGo = 0;

                System.Collections.Generic.List<int> l_datelist = new System.Collections.Generic.List<int>();
                l_datelist = m_ControlMgr.m_ResHelper.F_GetDateTime();
                m_ControlMgr.m_DBMgr.m_SettingDB.F_SaveMissionRes(m_ControlMgr.m_DBMgr.m_slotsDB.m_NowMission.Id, l_datelist);
                m_ControlMgr.m_PhoneHelper.GetTimingTrackLelLoadingStart();
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.ChangeSound, "0", null);
                m_ControlMgr.m_DBMgr.F_ChangeScence("Game", false, false, false, false);
            }
        }
    }
    public void SetBetClick3()
    {
        // All SetBetClick handlers follow one pattern: LockAll and the three other disable covers
        // block further clicks, the chosen multiplier becomes the play bet, and CanLoadEnd follows
        // 0.2 s later.
        LockAll.SetActive(true);
        ClickBetDisable[0].SetActive(true);
        ClickBetDisable[1].SetActive(true);
        ClickBetDisable[2].SetActive(true);

        m_ControlMgr.m_DBMgr.m_LvDB.F_SetPlayUseBet(m_selMultList[3]);
        this.Invoke("CanLoadEnd", 0.2f);
    }

    public void SetBetClick2()
    {
        LockAll.SetActive(true);
        ClickBetDisable[0].SetActive(true);
        ClickBetDisable[1].SetActive(true);
        ClickBetDisable[3].SetActive(true);

        m_ControlMgr.m_DBMgr.m_LvDB.F_SetPlayUseBet(m_selMultList[2]);
        this.Invoke("CanLoadEnd", 0.2f);
    }
    public void SetBetClick1()
    {
        LockAll.SetActive(true);
        ClickBetDisable[0].SetActive(true);
        ClickBetDisable[2].SetActive(true);
        ClickBetDisable[3].SetActive(true);

        m_ControlMgr.m_DBMgr.m_LvDB.F_SetPlayUseBet(m_selMultList[1]);
        this.Invoke("CanLoadEnd", 0.2f);
    }
    public void SetBetClick0()
    {
        LockAll.SetActive(true);
        ClickBetDisable[1].SetActive(true);
        ClickBetDisable[2].SetActive(true);
        ClickBetDisable[3].SetActive(true);

        m_ControlMgr.m_DBMgr.m_LvDB.F_SetPlayUseBet(m_selMultList[0]);
        this.Invoke("CanLoadEnd", 0.2f);
    }

    private void CanLoadEnd()
    {
        m_ControlMgr.m_DBMgr.m_slotsDB.CountUseBet();
        m_ControlMgr.m_DBMgr.m_slotsDB.costNeedUseInfo();
        // The mission is recorded and the delayed scene change armed only when no mission entry is
        // already pending; otherwise the panel just closes.
        if (m_ControlMgr.m_DBMgr.m_MissionDB.V_WantEnterMission == -1)
        {
            m_ControlMgr.m_DBMgr.m_MissionDB.V_WantEnterMission = m_ControlMgr.m_DBMgr.m_slotsDB.m_NowMission.Index;
            // Entering the mission saved as the next level resets that setting to "1".
            if (m_ControlMgr.m_DBMgr.m_slotsDB.m_NowMission.name == m_ControlMgr.m_DBMgr.m_SettingDB.F_GetNextLevel())
            {
                m_ControlMgr.m_DBMgr.m_SettingDB.F_SaveNextLevel("1");
            }
            m_delayEnter = true;
            m_ControlMgr.m_DBMgr.Packindex = m_ControlMgr.m_DBMgr.m_slotsDB.m_NowMission.Index;
            m_ControlMgr.m_DBMgr.PackName = m_ControlMgr.m_DBMgr.m_slotsDB.m_NowMission.name;
            // For a mission named Foo with IconType 2, this gives PackNameRes Foo_2 and PackPath
            // ms/Foo.assetbundle.
            m_ControlMgr.m_DBMgr.PackNameRes = m_ControlMgr.m_DBMgr.m_slotsDB.m_NowMission.name + "_" + m_ControlMgr.m_DBMgr.m_slotsDB.m_NowMission.IconType;
            m_ControlMgr.m_DBMgr.PackPath = "ms/" + m_ControlMgr.m_DBMgr.m_slotsDB.m_NowMission.name + ".assetbundle";
        }
        // The 0.1 s enter delay ends before the 0.5 s wait for CloseEnd, so the scene change is
        // requested while the closing tween runs.
        OnClickClose();
    }

    private void ClickLock3()
    {
        // Each ClickLock handler shows the matching unlock hint and hides it again after 3 seconds
        // through CloseLockN.
        UnlockLable[3].enabled = true;
        Invoke("CloseLock3", 3);
    }
    private void ClickLock2()
    {
        UnlockLable[2].enabled = true;
        Invoke("CloseLock2", 3);
    }
    private void ClickLock1()
    {
        UnlockLable[1].enabled = true;
        Invoke("CloseLock1", 3);
    }
    private void ClickLock0()
    {
        UnlockLable[0].enabled = true;
        Invoke("CloseLock0", 3);
    }

    private void CloseLock3()
    {
        UnlockLable[3].enabled = false;
    }
    private void CloseLock2()
    {
        UnlockLable[2].enabled = false;
    }
    private void CloseLock1()
    {
        UnlockLable[1].enabled = false;
    }
    private void CloseLock0()
    {
        UnlockLable[0].enabled = false;
    }
}
