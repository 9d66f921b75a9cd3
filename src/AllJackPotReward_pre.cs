/*
 * Runs the all-jackpot reward popup in one of two modes, chosen in Start: a 16-diamond pick game
 * when a bonus type is set and F_ShowAlert has stored a non-empty parameter, or otherwise a direct
 * reward panel set up by EndJackPot. In both modes Update drives a chain of frame timers. After
 * one second the win label counts up from zero to m_WinBouns and the close collider is enabled.
 * Closing through F_ClosedAlert starts a timer that credits the coins, then another that returns
 * forgo and raises OneJackPot, while a finished pick game closes through a separate four-second
 * timer.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class AllJackPotReward_pre : ViewBase, AlertHandler, EventHandler
{
    public UISprite JackpotBonus;
    public GameObject AllJackPotReward1;
    public GameObject AllJackPotReward2;
    public GameObject AllJackpotValue;
    public GameObject AllJackpotValueFather;
    public GameObject AllJackpotDia;
    public GameObject AllJackpotDiaFather;
    /// <summary>
    /// Number of diamond clicks so far; it indexes AllJackPotDia, so the n-th click reveals the
    /// n-th value in that list whichever diamond was clicked.
    /// </summary>
    private int m_AlljackpotAdd;
    public GameObject AllObj;
    public BoxCollider bigBox;

    private List<AllJackPotDiamond_pre> m_DiaScpList = new List<AllJackPotDiamond_pre>();
    private List<AllJackPotValue_pre> m_ValueScpList = new List<AllJackPotValue_pre>();
    private bool m_StartGame = true;
    /// <summary>
    /// One hit counter per jackpot value, filled with zeros in InitAllJackpotValus; a diamond value
    /// v is counted at position v - 1.
    /// </summary>
    private List<int> m_JackpotValus = new List<int>();
    /// <summary>
    /// Thresholds in seconds for the Update timers: 1 before the count-up starts, 1 after closing
    /// before coins are credited, 3 before the alert returns with OneJackPot, 4 after a finished
    /// pick game, and 3 for the fifth timer.
    /// </summary>
    private float m_DelayTime = 1.0f;
    private float m_DelayTime2 = 1.0f;
    private float m_DelayTime3 = 3.0f;
    private float m_DelayTime4 = 4.0f;
    private float m_DelayTime5 = 3.0f;
    private int m_ThisRewardType;
    private MissionDB.MissionInfo m_myMission;
    /// <summary>
    /// Length in seconds of the count-up; the per-second increment is m_WinBouns divided by this
    /// value.
    /// </summary>
    private double NumSpeed = 15.0;
    /// <summary>
    /// Parameter stored by F_ShowAlert; Start takes the pick-game branch only when it is non-empty.
    /// </summary>
    private string m_EndDia = string.Empty;

    public GameObject WinCollectGo;
    public UILabel WinBouns_Lab;
    public GameObject[] WinAni_RewardObj;
    public UISprite WinAni_RewardMain;
    public GameObject WinAni_RewardObj2;
    private double m_WinBouns;
    private double m_HalfWinBouns;
    /// <summary>
    /// True while Update is counting the win label up; OnClickClose clears it and jumps the label
    /// to the whole amount.
    /// </summary>
    private bool m_WaitTime_f;
    private double m_WaitGo;

    private bool m_IfDelay;
    private float m_DelayGo;

    private bool m_IfDelay2;
    private float m_DelayGo2;

    private bool m_IfDelay3;
    private float m_DelayGo3;

    private bool m_IfDelay4;
    private float m_DelayGo4;

    private bool m_IfDelay5;
    private float m_DelayGo5;

    public AudioClip[] WinSoundEff;
    private AudioSource m_EffSource;

    private AudioClip BGAudio;
    private AudioSource BGAudioSource;

    void Start()
    {
        safeUseDB();
        RegisterEventHandle(EM_GAMEEVENT.EscCloseAlert, this);
        RegisterEventHandle(EM_GAMEEVENT.slotsResultOk, this);
        m_myMission = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission;
        string SlotID = m_myMission.name;

        BGAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(SlotID, "JackPotBG");
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_AllJackPotBonusType != string.Empty && m_EndDia != string.Empty)
        {
            AllJackPotReward2.SetActive(true);
            AllJackPotBonusInit();
            if (BGAudio && BGAudioSource == null)
            {
                BGAudioSource = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(BGAudio, true);
            }
        }
        else
        {
            AllJackPotReward1.SetActive(true);
            EndJackPot();
            if (BGAudio && BGAudioSource == null)
            {
                BGAudioSource = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(BGAudio, true);
            }
            // On the direct panel the background clip is created and then stopped at once, so
            // BGAudioSource is kept but no loop is heard.
            if (BGAudioSource != null)
            {
                BGAudioSource.Stop();
            }
        }
    }

    public void F_ShowAlert(string Parameter)
    {
        m_EndDia = Parameter;
        // Asks the game to stop auto-spin while the jackpot alert is open.
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.StopAutoSpinOutSide, null, null);
    }

    public void F_ClosedAlert()
    {
        safeUseDB();
        OnClickClose();
    }

    /// <summary>
    /// Disables bigBox, stops the win sound and starts the second Update timer; if the count-up is
    /// still running it is cut short so the label shows the full amount at once.
    /// </summary>
    void OnClickClose()
    {
        bigBox.enabled = false;
        m_IfDelay2 = true;
        if (m_EffSource != null)
        {
            m_EffSource.Stop();
        }

        if (m_WaitTime_f)
        {
            m_WaitTime_f = false;
            WinBouns_Lab.text = ((int)m_WinBouns).ToString("n0");
        }
        m_ControlMgr.m_DBMgr.m_slotsDB.allJackPotPlaying = false;
    }

    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        if (EventId == EM_GAMEEVENT.EscCloseAlert)
        {
        }
    }
    /// <summary>
    /// For bonus type "0" or empty the reward type and amount come from the mission, for "1" from
    /// the one-jackpot values; any other type leaves both unchanged. AllJackPotPanelType 2 shows
    /// the third reward object for every type, 1 sets sprite AllJackpot1 to AllJackpot5 by reward
    /// type, and any other panel type shows the reward object at type minus one for types 1 to 3.
    /// </summary>
    public void EndJackPot()
    {
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_AllJackPotBonusType == "0" || m_ControlMgr.m_DBMgr.m_slotsDB.V_AllJackPotBonusType == string.Empty)
        {
            m_ThisRewardType = m_myMission.AllJackPotType;
            m_WinBouns = m_myMission.AllJackPotBonus;
        }
        else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_AllJackPotBonusType == "1")
        {
            m_ThisRewardType = m_ControlMgr.m_DBMgr.m_slotsDB.V_OneJackPotBonusType;
            m_WinBouns = m_ControlMgr.m_DBMgr.m_slotsDB.V_OneJackPotBonusValue;
        }

        if (m_myMission.AllJackPotPanelType == 2)
        {
            WinBouns_Lab.transform.localPosition = new Vector3(0, -344, - 1);
            WinAni_RewardObj[2].SetActive(true);
        }
        else if (m_myMission.AllJackPotPanelType == 1)
        {
            switch (m_ThisRewardType)
            {
                case 1:
                    WinAni_RewardMain.spriteName = "AllJackpot1";
                    WinAni_RewardObj2.SetActive(true);
                    break;
                case 2:
                    WinAni_RewardMain.spriteName = "AllJackpot2";
                    WinAni_RewardObj2.SetActive(true);
                    break;
                case 3:
                    WinAni_RewardMain.spriteName = "AllJackpot3";
                    WinAni_RewardObj2.SetActive(true);
                    break;
                case 4:
                    WinAni_RewardMain.spriteName = "AllJackpot4";
                    WinAni_RewardObj2.SetActive(true);
                    break;
                case 5:
                    WinAni_RewardMain.spriteName = "AllJackpot5";
                    WinAni_RewardObj2.SetActive(true);
                    break;
            }
        }
        else
        {
            WinBouns_Lab.transform.localPosition = new Vector3(0, -344, -1);
            switch (m_ThisRewardType)
            {
                case 1:
                    WinAni_RewardObj[0].SetActive(true);
                    break;
                case 2:
                    WinAni_RewardObj[1].SetActive(true);
                    break;
                case 3:
                    WinAni_RewardObj[2].SetActive(true);
                    break;
            }
        }
        // The source is kept in m_EffSource so closing or finishing the pick game can stop it;
        // nothing plays when the effect setting is 0.
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            m_EffSource = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(WinSoundEff[0], false);
        }
    }

    void Update()
    {
        if (m_WaitTime_f)
        {
            // Example: a 30,000 bonus with NumSpeed 15 adds 2,000 per second, so the label shows
            // about 15,000 after 7.5 seconds; once m_WaitGo passes 15 the value is set to the
            // exact bonus, removing drift from frame times.
            double MoneyAdd = m_WinBouns / NumSpeed;
            m_WaitGo += Time.deltaTime;
            m_HalfWinBouns += Time.deltaTime * MoneyAdd;
            if (m_WaitGo > NumSpeed)
            {
                m_WaitTime_f = false;
                m_HalfWinBouns = m_WinBouns;
            }
            WinBouns_Lab.text = ((int)m_HalfWinBouns).ToString("n0");
        }

        // Runs once, since m_IfDelay is never reset: after one second the collider is enabled and
        // the count-up starts from zero.
        if (!m_IfDelay)
        {
            m_DelayGo += Time.deltaTime;
            if (m_DelayGo > m_DelayTime)
            {
                m_IfDelay = true;
                bigBox.enabled = true;
                m_WaitTime_f = true;
                m_HalfWinBouns = 0;
                WinBouns_Lab.text = ((int)m_HalfWinBouns).ToString("n0");
                WinBouns_Lab.enabled = true;
            }
        }

        if (m_IfDelay2)
        {
            m_DelayGo2 += Time.deltaTime;
            if (m_DelayGo2 > m_DelayTime2)
            {
                m_IfDelay2 = false;
                m_IfDelay3 = true;
                AllObj.SetActive(false);
                
                // Coins are credited only for a positive bonus, and the amount is truncated to a
                // whole number before it is sent.
                if (m_WinBouns > 0)
                {
                    m_ControlMgr.m_AlertMgr.F_SetAlertBackAlpha(0);
                    m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.OnlyAddCoinAdmin2, ((long)m_WinBouns).ToString(), "false");                   
                }
                
            }
        }

        // Three seconds later the handler unregisters, resets the mission's AllJackPotType to 0,
        // returns forgo and raises OneJackPot with "1".
        if (m_IfDelay3)
        {
            m_DelayGo3 += Time.deltaTime;
            if (m_DelayGo3 > m_DelayTime3)
            {
                m_IfDelay3 = false;
                UnregisterObjEvent(this);
                m_myMission.AllJackPotType = 0;
                m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.forgo, string.Empty, string.Empty);
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.OneJackPot, "1", null);
            }
        }

        // Started only by OnClickDiamond after a third hit; this path neither credits coins nor
        // resets AllJackPotType.
        if (m_IfDelay4)
        {
            m_DelayGo4 += Time.deltaTime;
            if (m_DelayGo4 > m_DelayTime4)
            {
                m_IfDelay4 = false;
                UnregisterObjEvent(this);
                m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.forgo, string.Empty, string.Empty);
            }
        }

        if (m_IfDelay5)
        {
            m_DelayGo5 += Time.deltaTime;
            if (m_DelayGo5 > m_DelayTime5)
            {
                m_IfDelay5 = false;
                UnregisterObjEvent(this);
                m_myMission.AllJackPotType = 0;
                m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.forgo, string.Empty, string.Empty);
            }
        }
    }

    /// <summary>
    /// Sets the bonus amount as EndJackPot does for "0" and "1", builds the 16 diamonds before the
    /// value displays, and swaps in the slot's own JackpotBonus texture when its resource pack has
    /// one.
    /// </summary>
    private void AllJackPotBonusInit()
    {
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_AllJackPotBonusType == "0")
        {
            m_WinBouns = m_myMission.AllJackPotBonus;
        }
        else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_AllJackPotBonusType == "1")
        {
            m_WinBouns = m_ControlMgr.m_DBMgr.m_slotsDB.V_OneJackPotBonusValue;
        }
        InitAllJackpotDia();
        InitAllJackpotValus();

        string Resfilename = "JackpotBonus";
        string SlotID = m_myMission.name;
        Texture2D tex = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(SlotID, Resfilename);
        if (tex != null)
        {
            m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(JackpotBonus, Resfilename, tex, "AllPngWH", "AllJackpot");
            JackpotBonus.MakePixelPerfect();
        }
    }

    /// <summary>
    /// Count is the mission's AllJackPot size for type "0", or 3 for "1". With three, PosY
    /// accumulates from 350, giving y = 150, -30, -190 at x 385, with scales 1.2, 1.0, 0.8. With
    /// four or five, x alternates 300 and 475 while y steps 150, 75, 0, -75, -150. Any other count
    /// keeps the starting position and a zero scale.
    /// </summary>
    private void InitAllJackpotValus()
    {
        float PosX = 0;
        float PosY = 350;
        float ScalX = 0;
        float ScalY = 0;
        int CreatCount = 0;
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_AllJackPotBonusType == "0")
        {
            CreatCount = m_myMission.AllJackPot.Count;
        }
        else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_AllJackPotBonusType == "1")
        {
            CreatCount = 3;
        }
        for (int i = 1; i <= CreatCount; i++)
        {
            m_JackpotValus.Add(0);
            if (CreatCount == 3)
            {
                PosX = 385;
                PosY = PosY - 200 + (i - 1) * 20;
                ScalX = (float)(1.4 - 0.2 * i);
                ScalY = (float)(1.4 - 0.2 * i);

            }
            else if (CreatCount == 4)
            {
                PosX = 300 + ((i - 1) % 2) * 175;
                PosY = 225 - i * 75;
                ScalX = 0.8f;
                ScalY = 0.8f;

            }
            else if (CreatCount == 5)
            {
                PosX = 300 + ((i - 1) % 2) * 175;
                PosY = 225 - i * 75;
                ScalX = 0.8f;
                ScalY = 0.8f;
            }
            CreateAllJackpotValue(i, PosX, PosY, ScalX, ScalY);
        }
    }

    private void InitAllJackpotDia()
    {
        for (int i = 0; i < 16; i++)
        {
            CreateAllJackpotDia(i);
        }
    }

    /// <summary>
    /// Index 1 reads the last entry of V_JackPotOld, Index 2 the one before it, and so on, shown
    /// with two decimals. A display joins m_ValueScpList only if the prefab carries
    /// AllJackPotValue_pre, so list position follows creation order.
    /// </summary>
    private void CreateAllJackpotValue(int Index, float PosX, float PosY, float ScalX, float ScalY)
    {
        string Jackpotvalue = m_ControlMgr.m_DBMgr.m_slotsDB.V_JackPotOld[m_ControlMgr.m_DBMgr.m_slotsDB.V_JackPotOld.Count-Index].ToString("n2");
        GameObject objAdd = (GameObject)Instantiate(AllJackpotValue);
        objAdd.name = "DiaSon";
        objAdd.transform.parent = AllJackpotValueFather.transform;
        objAdd.transform.localPosition = new Vector3(PosX, PosY, -1);
        objAdd.transform.localScale = new Vector3(ScalX, ScalY, 1);

        AllJackPotValue_pre objScp = objAdd.GetComponent<AllJackPotValue_pre>();
        if (objScp != null)
        {
            objScp.InitAllJackpotValue(gameObject, Index, Jackpotvalue);
            m_ValueScpList.Add(objScp);
        }
        else
        {
            Debug.LogError("没有找到CreateAllJackpotDia");
        }
    }
    /// <summary>
    /// Diamonds sit on a 4 by 4 grid with 133-unit spacing, column Index % 4 and row Index / 4;
    /// Index 6 lands at x = -400 + 2 * 133 = -134, y = 160 - 133 = 27.
    /// </summary>
    private void CreateAllJackpotDia(int Index)
    {
        int PosIndx = Index % 4;
        int PosIndy = Index / 4;
        string Jackpotvalue = m_myMission.AllJackPotDia[Index].ToString();
        GameObject objAdd = (GameObject)Instantiate(AllJackpotDia);
        objAdd.name = "DiaSon";
        objAdd.transform.parent = AllJackpotDiaFather.transform;
        objAdd.transform.localPosition = new Vector3(-400 + PosIndx * 133, 160 - PosIndy * 133, -1);
        objAdd.transform.localScale = new Vector3(1, 1, 1);

        AllJackPotDiamond_pre objScp = objAdd.GetComponent<AllJackPotDiamond_pre>();
        if (objScp != null)
        {
            objScp.InitAllJackpotDia(gameObject, Index, Jackpotvalue);
            m_DiaScpList.Add(objScp);

        }
        else
        {
            Debug.LogError("没有找到CreateAllJackpotDia");
        }
    }

    /// <summary>
    /// index is the clicked diamond's place in m_DiaScpList. Example with three jackpots: if the
    /// next value in AllJackPotDia is 1, Diaindex is 0, its counter rises, and m_ValueScpList[3 - 0
    /// - 1], the third display created, marks the slot for that hit count.
    /// </summary>
    void OnClickDiamond(int index)
    {
        if (m_StartGame)
        {
            int Diaindex = m_myMission.AllJackPotDia[m_AlljackpotAdd] - 1;
            m_JackpotValus[Diaindex] = m_JackpotValus[Diaindex] + 1;
            m_DiaScpList[index].DiamondResult(true, m_myMission.AllJackPotDia[m_AlljackpotAdd]);
            m_AlljackpotAdd++;
            m_ValueScpList[m_ValueScpList.Count - Diaindex - 1].SetValueTrue(m_JackpotValus[Diaindex] - 1);
            // A third hit on any value ends the round: every diamond shows the value at its own
            // position in AllJackPotDia, the four-second timer starts, and the running win sound
            // gives way to JackPotWin.
            if (m_JackpotValus[Diaindex] >= 3)
            {
                m_StartGame = false;
                for (int i = 0; i < 16; i++)
                {
                    m_DiaScpList[i].DiamondResult(false, m_myMission.AllJackPotDia[i]);
                }
                m_IfDelay4 = true;
                if (m_EffSource != null)
                {
                    m_EffSource.Stop();
                }
                PlaySoundEff();
            }
        }
    }

    /// <summary>
    /// The clip is played only when the slot's pack has it and effects are on; its source is not
    /// kept, so nothing stops it later.
    /// </summary>
    void PlaySoundEff()
    {
        string SlotID = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(SlotID, "JackPotWin") != null)
        {
            if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
            {
                m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(SlotID, "JackPotWin"), false);
            }
        }
    }
}
