/*
 * Runs a three-stage bonus pick game driven entirely by the string array GloriousPlayMiniGameAll
 * on the current mission. Awake parses that array into prize tables, a fixed pick-result sequence
 * and the final amounts. In the choose stage the player taps one of three buttons, which reveals
 * the pick count and then, on timers, the other two options before the main board opens. On the
 * board each tile click is locked out until the delayed ChangeActive reveals the next result in
 * sequence and lights the matching tier. After the last pick the end panel counts the win up in
 * Update, and OnClickClose credits it and re-enables spinning.
 */
using System.Collections.Generic;
using UnityEngine;

public class GloriousPlayMiniGame_pre : ViewBase, AlertHandler, EventHandler
{
    /// <summary>
    /// Current mission; its GloriousPlayMiniGameAll array is read throughout and set to null in
    /// OnClickClose, so no method that reads it may run after closing.
    /// </summary>
    MissionDB.MissionInfo m_myMission;
    private SlotsWinLineMgr slotsWinLineMgr;
    private SlotsRewardMgr slotsRewardMgr;
    /// <summary>
    /// Labels, cover objects and backing objects of the three choose buttons, in matching order;
    /// OnClickChoose removes the picked index from all three lists, so afterwards indexes 0 and 1
    /// refer to the two unpicked buttons.
    /// </summary>
    public List<UILabel> ChooseLable = new List<UILabel>();
    public List<GameObject> ChooseLableHei = new List<GameObject>();
    public List<GameObject> ChooseLableHeiDi = new List<GameObject>();
    public GameObject ChooseObj;
    public GameObject MainObj;
    public GameObject EndObj;
    public GameObject[] ChooseButtonObj;
    public Animator[] ChooseAnim;
    public UILabel MainPick;
    public GameObject[] MainButtonEffArr;
    /// <summary>
    /// Tile reveal effect prefab, chosen in Awake from MainButtonEffArr by mission name and cloned
    /// on every tile click.
    /// </summary>
    GameObject MainButtonEff;
    public GameObject[] MainButtonObj;
    public GameObject MainMiniObj;
    public GameObject MainMinorObj;
    public GameObject MainMajorObj;
    public GameObject MainGRANDObj;
    public UILabel EndJackpot;
    public UILabel EndCoins;
    public UILabel EndWin;

    string[] AllJackpot;
    /// <summary>
    /// Prize tables per tier, split from entry 3; each element is a '-'-separated record whose
    /// third part is the amount shown on the board.
    /// </summary>
    string[] AllMainMini;
    string[] AllMainMinor;
    string[] AllMainMajor;
    string[] AllMainGRAND;
    /// <summary>
    /// Result of each pick in pick order, "0" for mini up to "3" for grand, from entry 4.
    /// ChangeActive indexes it by ClickNum, so the outcome depends on how many tiles were opened,
    /// not on which tile.
    /// </summary>
    string[] AllMainBunton;
    /// <summary>
    /// Choose options other than the pick count, shown on the two unpicked buttons.
    /// </summary>
    List<string> AllChooseBunton = new List<string>();

    float MultNow = 1;
    long WinNow;

    int PickNow = 1;
    float EndWinGo = 0;  //最终奖励slot滚动计数器
    long EndWinTmp = 0;  //NetWin最终目标值

    bool MiniGameEnd = false;
    /// <summary>
    /// Number of tiles already resolved; also the index into AllMainBunton.
    /// </summary>
    int ClickNum = 0;

    /// <summary>
    /// Hits per tier: 1 unlocks the tier, and higher values select the matching jihuo child.
    /// </summary>
    int Nowmini = 0;
    int Nowminor = 0;
    int Nowmajor = 0;
    int Nowgrand = 0;

    /// <summary>
    /// Currently shown jihuo child per tier, hidden when the next one is shown.
    /// </summary>
    GameObject NowminiObj;
    GameObject NowminorObj;
    GameObject NowmajorObj;
    GameObject NowgrandObj;

    /// <summary>
    /// Tile index saved by OnClickMain for the delayed ChangeActive.
    /// </summary>
    int ClickPos;

    /// <summary>
    /// Single-click gate for the board: false from a tile click until ChangeActive finishes, and it
    /// stays false after the last pick.
    /// </summary>
    bool unLock = true;

    AudioClip m_AudioBonusBg;
    AudioClip m_AudioBonusStartClick;
    AudioClip m_AudioBonusStartBg;
    AudioClip m_AudioBonusMainClick;
    AudioClip m_AudioBonusMainLevelUp;
    AudioClip m_AudioBonusEnd;

    AudioSource m_Source;

    public void Awake()
    {
        safeUseDB();
        RegisterEventHandle(EM_GAMEEVENT.EscCloseAlert, this);
        m_myMission = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission;

        slotsWinLineMgr = GameObject.Find("LinePanel").GetComponent<SlotsWinLineMgr>();
        slotsRewardMgr = GameObject.Find("RewardPanel").GetComponent<SlotsRewardMgr>();

        // Entry 3 holds four '|'-separated groups, one per tier in mini, minor, major, grand
        // order; fewer than four groups throws here.
        string[] AllType = m_myMission.GloriousPlayMiniGameAll[3].Split('|');

        AllMainMini = AllType[0].Split(',');
        AllMainMinor = AllType[1].Split(',');
        AllMainMajor = AllType[2].Split(',');
        AllMainGRAND = AllType[3].Split(',');
        AllMainBunton = m_myMission.GloriousPlayMiniGameAll[4].Split(',');

        // Keeps every option in entry 6 that differs from the pick count in entry 5;
        // OpenOtherChoose reads two results, so at least two must remain.
        for (int i = 0; i < m_myMission.GloriousPlayMiniGameAll[6].Split(',').Length; i++)
        {
            if (m_myMission.GloriousPlayMiniGameAll[6].Split(',')[i] != m_myMission.GloriousPlayMiniGameAll[5])
            {
                AllChooseBunton.Add(m_myMission.GloriousPlayMiniGameAll[6].Split(',')[i]);
            }
        }

        MainButtonEff = MainButtonEffArr[0];
        // One particular mission uses the second effect prefab, and all others use the first.
        if (m_myMission.name == "MysticEgypt")
        {
            MainButtonEff = MainButtonEffArr[1];
        }

        // Entries 7 and 8 are shown on the end panel as grouped integers; entry 9 is the target
        // the end counter climbs to.
        EndCoins.text = long.Parse(m_myMission.GloriousPlayMiniGameAll[7]).ToString("n0");
        EndJackpot.text = long.Parse(m_myMission.GloriousPlayMiniGameAll[8]).ToString("n0");
        EndWinTmp = long.Parse(m_myMission.GloriousPlayMiniGameAll[9]);

        initSoundEff();

        // The start music is kept in m_Source so the first StopDiamondStartEff can stop it.
        m_Source = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_AudioBonusStartBg, false);
    }

    #region 逐渐变大数字
    void Update()
    {
        // Once the end panel is open, the shown win climbs by a third of the target per second, so
        // it arrives in about three seconds. The target is divided as a long before the cast:
        // 10,000 gives 3,333 per second, about 55 per frame at 60 fps.
        if (MiniGameEnd)
        {
            // Within 10 of the target the value snaps to it exactly; a step that overshoots also
            // lands here on the next frame, because the difference turns negative.
            if ((EndWinTmp - EndWinGo) < 10)
            {
                EndWinGo = EndWinTmp;
            }
            else
            {
                EndWinGo += ((float)(EndWinTmp / 3) * Time.deltaTime);
            }

            EndWin.text = EndWinGo.ToString("n0");
        }
    }
    #endregion

    #region Choose事件

    void OnClickChoose0()
    {
        OnClickChoose(0);
    }

    void OnClickChoose1()
    {
        OnClickChoose(1);
    }

    void OnClickChoose2()
    {
        OnClickChoose(2);
    }

    /// <summary>
    /// Shows the pick count on the tapped button, then drops that index from the three parallel
    /// lists; tapping index 1, for example, leaves the original buttons 0 and 2 at indexes 0 and 1.
    /// </summary>
    void OnClickChoose(int index)
    {
        ChooseAnim[index].enabled = true;
        ChooseLable[index].text = m_myMission.GloriousPlayMiniGameAll[5];
        ChooseLable.RemoveAt(index);
        ChooseLableHei.RemoveAt(index);
        ChooseLableHeiDi.RemoveAt(index);

        // Every choose button loses its collider, so only one choice is taken.
        for (int i = 0; i < ChooseButtonObj.Length; i++)
        {
            ChooseButtonObj[i].GetComponent<BoxCollider>().enabled = false;
        }
        // The other options appear after 1.5 s and the board opens after 3 s; both rely on Invoke
        // finding these methods by name.
        this.Invoke("OpenOtherChoose", 1.5f);
        this.Invoke("OpenMiniGameMain", 3f);
        // Stops the start music held in m_Source since Awake, when effects are enabled.
        StopDiamondStartEff();
        m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_AudioBonusStartClick, false);
    }

    void OpenOtherChoose()
    {
        // Fills the two remaining buttons from AllChooseBunton in order and swaps each cover for
        // its backing object.
        for (int i = 0; i < 2; i++)
        {
            ChooseLable[i].text = AllChooseBunton[i];
            ChooseLableHei[i].SetActive(false);
            ChooseLableHeiDi[i].SetActive(true);
        }
    }
    #endregion

    #region Main事件
    /// <summary>
    /// Called by Invoke from OnClickChoose; the board is filled and the looping music starts at the
    /// moment the choose panel hides.
    /// </summary>
    void OpenMiniGameMain()
    {
        ChooseObj.SetActive(false);
        MainObj.SetActive(true);
        InitMain();
        PlayDiamondStartEff();
    }

    void InitMain()
    {
        // Loops over the grand table's length. Each tier fills its Lable0, Lable1 and following
        // children, skipping its last record: a tier with four records fills Lable0 to Lable2, and
        // a tier's records beyond the grand length are not shown.
        for (int i = 0; i < AllMainGRAND.Length; i++)
        {
            if (i < AllMainMini.Length - 1)
            {
                MainMiniObj.transform.FindChild("Lable" + i).GetComponent<UILabel>().text = long.Parse(AllMainMini[i].Split('-')[2]).ToString("n0");
            }
            if (i < AllMainMinor.Length - 1)
            {
                MainMinorObj.transform.FindChild("Lable" + i).GetComponent<UILabel>().text = long.Parse(AllMainMinor[i].Split('-')[2]).ToString("n0");
            }
            if (i < AllMainMajor.Length - 1)
            {
                MainMajorObj.transform.FindChild("Lable" + i).GetComponent<UILabel>().text = long.Parse(AllMainMajor[i].Split('-')[2]).ToString("n0");
            }
            if (i < AllMainGRAND.Length - 1)
            {
                MainGRANDObj.transform.FindChild("Lable" + i).GetComponent<UILabel>().text = long.Parse(AllMainGRAND[i].Split('-')[2]).ToString("n0");
            }
        }

        // The starting count comes from entry 5, and ChangeActive counts it down.
        MainPick.text = "PICK " + m_myMission.GloriousPlayMiniGameAll[5];
    }
    #region Button0-18事件
    /// <summary>
    /// Each tile handler closes the gate before forwarding its index, so another tap during the
    /// one-second reveal delay is ignored.
    /// </summary>
    void OnClickMain0()
    {
        if (unLock)
        {
            unLock = false;
            OnClickMain(0);
        }
    }
    void OnClickMain1()
    {
        if (unLock)
        {
            unLock = false;
            OnClickMain(1);
        }
    }
    void OnClickMain2()
    {
        if (unLock)
        {
            unLock = false;
            OnClickMain(2);
        }
    }
    void OnClickMain3()
    {
        if (unLock)
        {
            unLock = false;
            OnClickMain(3);
        }
    }
    void OnClickMain4()
    {
        if (unLock)
        {
            unLock = false;
            OnClickMain(4);
        }
    }
    void OnClickMain5()
    {
        if (unLock)
        {
            unLock = false;
            OnClickMain(5);
        }
    }
    void OnClickMain6()
    {
        if (unLock)
        {
            unLock = false;
            OnClickMain(6);
        }
    }
    void OnClickMain7()
    {
        if (unLock)
        {
            unLock = false;
            OnClickMain(7);
        }
    }
    void OnClickMain8()
    {
        if (unLock)
        {
            unLock = false;
            OnClickMain(8);
        }
    }
    void OnClickMain9()
    {
        if (unLock)
        {
            unLock = false;
            OnClickMain(9);
        }
    }
    void OnClickMain10()
    {
        if (unLock)
        {
            unLock = false;
            OnClickMain(10);
        }
    }
    void OnClickMain11()
    {
        if (unLock)
        {
            unLock = false;
            OnClickMain(11);
        }
    }
    void OnClickMain12()
    {
        if (unLock)
        {
            unLock = false;
            OnClickMain(12);
        }
    }
    void OnClickMain13()
    {
        if (unLock)
        {
            unLock = false;
            OnClickMain(13);
        }
    }
    void OnClickMain14()
    {
        if (unLock)
        {
            unLock = false;
            OnClickMain(14);
        }
    }
    void OnClickMain15()
    {
        if (unLock)
        {
            unLock = false;
            OnClickMain(15);
        }
    }
    void OnClickMain16()
    {
        if (unLock)
        {
            unLock = false;
            OnClickMain(16);
        }
    }
    void OnClickMain17()
    {
        if (unLock)
        {
            unLock = false;
            OnClickMain(17);
        }
    }
    #endregion

    /// <summary>
    /// Disables this tile's collider so it cannot be picked again, clones the reveal effect under
    /// it at its local origin and hides its closed cover.
    /// </summary>
    void OnClickMain(int i)
    {
        MainButtonObj[i].GetComponent<BoxCollider>().enabled = false;

        GameObject nowButtonEff = Instantiate(MainButtonEff) as GameObject;
        nowButtonEff.transform.SetParent(MainButtonObj[i].transform);
        nowButtonEff.transform.localPosition = Vector3.zero;
        nowButtonEff.transform.localScale = Vector3.one;

        MainButtonObj[i].transform.FindChild("Close").gameObject.SetActive(false);
        // The reveal runs one second later on the tile saved here, since Invoke passes no
        // arguments.
        ClickPos = i;
        this.Invoke("ChangeActive", 1f);
        m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_AudioBonusMainClick, false);
    }

    /// <summary>
    /// Shows the next result from AllMainBunton on the tile saved in ClickPos and advances that
    /// tier.
    /// </summary>
    void ChangeActive()
    {
        m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_AudioBonusMainLevelUp, false);
        // A value outside "0" to "3" matches no case, so the tile keeps its sprite and no tier
        // changes, but the pick still counts.
        switch (AllMainBunton[ClickNum])
        {
            case "0":
                MainButtonObj[ClickPos].transform.FindChild("Open").GetComponent<UISprite>().spriteName = "mini";
                Nowmini++;
                // The first hit of a tier swaps Lock for UnLock; each later hit hides the previous
                // jihuo child and shows jihuo plus the new count, so the third mini hit shows
                // jihuo3. The other three cases follow the same pattern.
                if (Nowmini == 1)
                {
                    MainMiniObj.transform.FindChild("UnLock").gameObject.SetActive(true);
                    MainMiniObj.transform.FindChild("Lock").gameObject.SetActive(false);
                }
                else
                {
                    // Null on a tier's second hit, because the first hit shows no jihuo child.
                    if (NowminiObj != null)
                    {
                        NowminiObj.SetActive(false);
                    }
                    NowminiObj = MainMiniObj.transform.FindChild("jihuo" + Nowmini).gameObject;
                    NowminiObj.SetActive(true);
                }
                break;
            case "1":
                MainButtonObj[ClickPos].transform.FindChild("Open").GetComponent<UISprite>().spriteName = "minor";
                Nowminor++;
                if (Nowminor == 1)
                {
                    MainMinorObj.transform.FindChild("UnLock").gameObject.SetActive(true);
                    MainMinorObj.transform.FindChild("Lock").gameObject.SetActive(false);
                }
                else
                {
                    if (NowminorObj != null)
                    {
                        NowminorObj.SetActive(false);
                    }
                    NowminorObj = MainMinorObj.transform.FindChild("jihuo" + Nowminor).gameObject;
                    NowminorObj.SetActive(true);
                }
                break;
            case "2":
                MainButtonObj[ClickPos].transform.FindChild("Open").GetComponent<UISprite>().spriteName = "major";
                Nowmajor++;
                if (Nowmajor == 1)
                {
                    MainMajorObj.transform.FindChild("UnLock").gameObject.SetActive(true);
                    MainMajorObj.transform.FindChild("Lock").gameObject.SetActive(false);
                }
                else
                {
                    if (NowmajorObj != null)
                    {
                        NowmajorObj.SetActive(false);
                    }
                    NowmajorObj = MainMajorObj.transform.FindChild("jihuo" + Nowmajor).gameObject;
                    NowmajorObj.SetActive(true);
                }
                break;
            case "3":
                MainButtonObj[ClickPos].transform.FindChild("Open").GetComponent<UISprite>().spriteName = "grand";
                Nowgrand++;
                if (Nowgrand == 1)
                {
                    MainGRANDObj.transform.FindChild("UnLock").gameObject.SetActive(true);
                    MainGRANDObj.transform.FindChild("Lock").gameObject.SetActive(false);
                }
                else
                {
                    if (NowgrandObj != null)
                    {
                        NowgrandObj.SetActive(false);
                    }
                    NowgrandObj = MainGRANDObj.transform.FindChild("jihuo" + Nowgrand).gameObject;
                    NowgrandObj.SetActive(true);
                }
                break;
        }
        ClickNum++;
        // Remaining picks are entry 5 minus picks made; with 3 picks the label reads "PICK 2"
        // after the first.
        MainPick.text = "PICK " + (int.Parse(m_myMission.GloriousPlayMiniGameAll[5]) - ClickNum);

        // On the last pick every tile cover is tinted grey and the end panel opens after 2 s, with
        // unLock left false so no more tiles respond; otherwise the gate reopens for the next
        // pick.
        if (ClickNum == int.Parse(m_myMission.GloriousPlayMiniGameAll[5]))
        {
            for (int i = 0; i < MainButtonObj.Length; i++)
            {
                MainButtonObj[i].transform.FindChild("Close").GetComponent<UISprite>().color = new Color(0.7f, 0.7f, 0.7f, 1);
            }
            this.Invoke("OnClickEnd", 2f);
        }
        else
        {
            unLock = true;
        }
    }

    /// <summary>
    /// Stops the looping board music before m_Source is pointed at the end clip, then starts the
    /// count-up in Update by setting MiniGameEnd.
    /// </summary>
    void OnClickEnd()
    {
        MainObj.SetActive(false);
        EndObj.SetActive(true);
        MiniGameEnd = true;
        StopDiamondStartEff();
        m_Source = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_AudioBonusEnd, false);
    }
    #endregion
    #region 接口方法
    /// <summary>
    /// Escape is registered in Awake but does nothing here, so the game is only left through
    /// OnClickClose.
    /// </summary>
    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        if (EventId == EM_GAMEEVENT.EscCloseAlert)
        {
        }
    }

    public void F_ShowAlert(string Parameter)
    {


    }
    #endregion

    #region 按钮点击事件
    /// <summary>
    /// 关闭最终显示页面
    /// </summary>
    public void OnClickClose()  //退出
    {
        // Credits entry 9, which must be read before the array is cleared further down.
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.OnlyAddCoinAdmin, m_myMission.GloriousPlayMiniGameAll[9], "true");

        // Clears the collect counter and re-enables spinning when the counter reads back as zero.
        m_ControlMgr.m_DBMgr.m_slotsDB.StartRewardTopCollectNum = 0;
        if (m_ControlMgr.m_DBMgr.m_slotsDB.StartRewardTopCollectNum == 0)
        {
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.CanSpin, null, null);
        }
        else
        {
            Debuger.LogError("无法Spin：" + m_ControlMgr.m_DBMgr.m_slotsDB.StartRewardTopCollectNum);            
        }
        // Clears the mini game data and takes 100 from the collect meter, then announces RevealEnd
        // and closes the alert as forgo.
        m_myMission.GloriousPlayMiniGameAll = null;
        m_myMission.GloriousPlayCollectNum -= 100;

        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.RevealEnd, null, null);
        StopDiamondStartEff();
        UnregisterObjEvent(this);
        m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.forgo, string.Empty, string.Empty);
    }
    #endregion

    #region 背景音乐的播放

    /// <summary>
    /// Loads each clip from the mission's resource pack, looking it up once for the check and once
    /// for the value; a missing clip leaves its field null.
    /// </summary>
    private void initSoundEff()
    {
        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(m_myMission.name, "AudioBonusBg") != null)
        {
            m_AudioBonusBg = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(m_myMission.name, "AudioBonusBg");
        }

        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(m_myMission.name, "AudioBonusStartClick") != null)
        {
            m_AudioBonusStartClick = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(m_myMission.name, "AudioBonusStartClick");
        }

        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(m_myMission.name, "AudioBonusMainClick") != null)
        {
            m_AudioBonusMainClick = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(m_myMission.name, "AudioBonusMainClick");
        }

        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(m_myMission.name, "AudioBonusEnd") != null)
        {
            m_AudioBonusEnd = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(m_myMission.name, "AudioBonusEnd");
        }

        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(m_myMission.name, "AudioBonusStartBg") != null)
        {
            m_AudioBonusStartBg = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(m_myMission.name, "AudioBonusStartBg");
        }
        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(m_myMission.name, "AudioBonusMainLevelUp") != null)
        {
            m_AudioBonusMainLevelUp = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(m_myMission.name, "AudioBonusMainLevelUp");
        }
    }

    void PlayDiamondStartEff()
    {
        // With the effect setting at zero no board music starts, and m_Source keeps the start
        // music from Awake.
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect == 0)
        {
            return;
        }
        m_Source = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_AudioBonusBg, true);
    }

    #endregion

    void StopDiamondStartEff()
    {
        // Stops whatever clip m_Source currently holds; with the effect setting at zero nothing is
        // stopped.
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            if (m_Source.isPlaying)
                m_Source.Stop();
        }
    }
}
