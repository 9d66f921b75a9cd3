/*
 * Runs a pick-based bonus round. On start it asks the server for the round, and the reply sets in
 * advance the ordered pick outcomes, the number of picks and the final win. While the round is
 * open, icons spawn in waves. Each call to F_GetGameSelNum draws the next outcome, which adds
 * coins, changes the multiplier label or grants extra picks. Once picks run out, a
 * CheckAlightIconBoom event leads to BonusEnd, which shows the end panel and runs the multiplier
 * tween; after MoveEnd it counts the total up to the server's win, pays it out and destroys
 * itself.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Xml;

public class AlightBonus_pre : ViewBase, EventHandler
{
    public GameObject           PlayMain;
    public GameObject           EndMain;

    public UILabel              NumberLabel;
    public UILabel              DoubleLabel;
    public GameObject           DoubleObj;
    public TweenPosition        DoubleMoveTween;
    public TweenRotation        DoubleRotationTween;
    public TweenScale           DoubleScaleTween;
    public GameObject           DoubleTweenEff;
    public UILabel              WinLabel;
    public GameObject           WinObj;

    public GameObject           FlyIcon;
    public Transform            IconFatherTf;
    public UILabel              EndLable;
    public GameObject           LockUI;

    public GameObject           StartObject;
    public GameObject           StartButton;
    public GameObject           StartLable;
    public GameObject           StartEgg;
    public GameObject           StartEggEff;
    public GameObject           StartEnterEff;

    public bool                 HasClick;

    XmlDocument                 m_xmlDoc = new XmlDocument();
    /// <summary>
    /// Pick outcomes in server order, taken from the comma-separated "num" attribute. Each entry is
    /// a plain coin amount, "M_n" for a multiplier or "P_n" for extra picks.
    /// </summary>
    List<string>                m_PointSort = new List<string>();
    /// <summary>
    /// Picks already made; compared against m_SelectMax to decide when the round is over.
    /// </summary>
    int                         m_SelectTime;
    int                         m_SelectMax;
    /// <summary>
    /// Final win sent by the server. The end count-up always lands on this value, not on the sum of
    /// the picked amounts.
    /// </summary>
    int                         m_GetScoreNum;
    bool                        m_isPlayEnd = false;

    /// <summary>
    /// Index of the next unused entry in m_PointSort; advances by one on every draw that finds an
    /// entry.
    /// </summary>
    int                         m_selectScore = 0;

    string                      m_LeftPicks = "0";
    string                      m_LeftMutil = "x1";

    public string               AddPicks = "0";
    public string               AddMutil = "1";

    public float                CreatTime = 1.5f;
    public List<GameObject>     FlyIconList = new List<GameObject>();
    float                       CreatTimeGo = 0;
    List<float>                 IconPosXList = new List<float>();
    bool                        canCreat = false;
    /// <summary>
    /// Running total shown to the player. It is a float so Update can add fractional per-frame
    /// amounts during the count-up.
    /// </summary>
    float                       m_PlayerScore = 0;
    float                       nowScore;

    /// <summary>
    /// Set by MoveEnd; while it is true, Update counts m_PlayerScore up toward m_GetScoreNum.
    /// </summary>
    bool                        CanAddMoneyEnd;
    /// <summary>
    /// Makes BonusEnd run only once, even if it is invoked again.
    /// </summary>
    bool                        HasEnter;
    int     number = 15;
    int     doubleint = 1;

    /// <summary>
    /// Coins per second for the end count-up. BonusEnd sets it to the gap still left, so the
    /// count-up lasts about one second.
    /// </summary>
    float                       AddMoneySpeed;

    AudioClip                   m_AlightBonusAudio;
    AudioClip                   m_AlightBonusEndAudio;
    AudioClip                   m_AlightStartBonusAudio;
    AudioSource                 m_Source;

    void Start ()
    {
        safeUseDB();
        RegisterEventHandle(EM_GAMEEVENT.CheckAlightIconBoom, this);

        F_GetMiniGameInfo();
        PlayAlightStartBonusSound();
    }

    //请求小游戏信息
    public void F_GetMiniGameInfo()
    {
        ResetGameInfo();        
        NetManager.RequestCallbackStringTable RequestCallback = new NetManager.RequestCallbackStringTable(MiniInfo_CallBack);
        Hashtable info = new Hashtable();
        // The request carries the current mission id as "sid" and the player account as "aid".
        info.Add("sid", m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.Id);
        info.Add("aid", m_ControlMgr.m_DBMgr.m_LvDB.V_FBAccount);
        m_ControlMgr.m_WebHelper.F_PostInfoGetResult("speacial", info, RequestCallback,false);
    }

    void MiniInfo_CallBack(string xml)
    {
        // Turns off external entity resolution before the server XML is parsed.
        m_xmlDoc.XmlResolver = null;
        m_xmlDoc.LoadXml(xml);
        Debug.Log("小游戏："+xml);

        // Without a "result" root nothing is set, and PlayMain never appears.
        XmlNode rootInfo = m_xmlDoc.SelectSingleNode("result");
        if (rootInfo != null)
        {
            string[] cut = rootInfo.Attributes["num"].Value.Split(new char[] { ',' });
            m_PointSort = new List<string>(cut);
            // numFlag is the starting pick count; "P_n" entries raise it later in F_GetGameSelNum.
            m_SelectMax = int.Parse(rootInfo.Attributes["numFlag"].Value);
            NumberLabel.text = rootInfo.Attributes["numFlag"].Value;

            m_LeftPicks = m_SelectMax.ToString();
            m_LeftMutil = "x1";

            m_GetScoreNum = int.Parse(rootInfo.Attributes["win"].Value);

            if (rootInfo.Attributes["gold"] != null)
            {
                long Coin = long.Parse(rootInfo.Attributes["gold"].Value);
                m_ControlMgr.m_DBMgr.m_LvDB.F_SetPlayerPoint(Coin);
            }

            // The play panel appears three seconds after a valid reply.
            Invoke("PlayMainActive", 3.0f);
        }
    }

    void PlayMainActive()
    {
        PlayMain.SetActive(true);
    }

    void ResetGameInfo()
    {        
    }

    public int F_GetGameSelNum()
    {
        //选择砸蛋
        NumberLabel.text = (m_SelectMax - m_SelectTime).ToString();

        int ret = 0;
        // Once the list is used up, the draw logs an error and yields 0.
        if (m_selectScore < m_PointSort.Count)
        {
            string re = m_PointSort[m_selectScore];
            string[] score = re.Split(new char[] { '_' });
            // Return codes: -1 for a multiplier, -2 for extra picks, otherwise the coin amount. A
            // two-part entry with any other prefix returns 0.
            if (score.Length == 2)
            {
                if (score[0] == "M")
                {
                    m_LeftMutil = "x"+score[1];
                    AddMutil = score[1];
                    ret = -1;
                }
                else if (score[0] == "P")
                {
                    // Extra picks lengthen the round. For example, with numFlag 3 and "P_2" drawn
                    // on the first pick, five picks are allowed in total.
                    m_SelectMax = m_SelectMax + int.Parse(score[1]);
                    AddPicks = score[1];
                    ret = -2;
                }
            }
            else
            {
                ret = int.Parse(re);
            }
            m_selectScore++;

        }
        else
        {
            Debug.LogError("当前选择次数大于可选次数");
        }

        // Only positive returns add coins, and none are added after m_isPlayEnd is set.
        if (!m_isPlayEnd)
        {
            if (ret > 0)
            {
                m_PlayerScore += ret;
            }
        }
        
        // This check runs before the increment, so m_isPlayEnd is set only by a call made after
        // the last allowed pick.
        if (m_SelectTime >= m_SelectMax)
        {
            m_isPlayEnd = true;
        }

        //选择次数
        m_SelectTime++;
        m_LeftPicks = (m_SelectMax - m_SelectTime).ToString();

        Invoke("SetLable", 1.0f);
        // Trace: with m_SelectMax 3, the third call raises m_SelectTime from 2 to 3, which locks
        // input and stops spawning.
        if (m_SelectMax == m_SelectTime)
        {
            LockUI.SetActive(true);
            canCreat = false;
        }
        return ret;
    }

    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        // Events that arrive while picks remain are ignored. Once picks are used up, input is
        // locked and BonusEnd follows after half a second.
        if (EventId == EM_GAMEEVENT.CheckAlightIconBoom)
        {
            if (m_SelectTime >= m_SelectMax)
            {
                LockUI.SetActive(true);
                canCreat = false;
                Invoke("BonusEnd", 0.5f);
            }
        }
    }

    //开始显示破壳点击界面
    void StartMiniGame()
    {
        // Leaves the intro: starts the bonus music, swaps the egg for the enter effect, turns on
        // icon spawning and removes the start object after half a second.
        PlayAlightBonusSound();

        StartEgg.SetActive(false);
        StartEggEff.SetActive(false);
        StartEnterEff.SetActive(true);
        canCreat = true;

        StartButton.SetActive(false);
        StartLable.SetActive(false);
        Destroy(StartObject, 0.5f);
        IconFatherTf.gameObject.SetActive(true);
    }

    void Update()
    {
        //创建奖励图标
        if (canCreat)
        {
            CreatTimeGo += Time.deltaTime;
            // One wave spawns every CreatTime seconds (1.5 by default) while canCreat is true.
            if (CreatTimeGo >=CreatTime)
            {
                CreatTimeGo = 0;
                CreatIcon();
            }
        }

        //增加奖励
        if (CanAddMoneyEnd)
        {
            // Within 10 coins of the target, the label snaps to the exact win, and the bonus
            // closes three seconds later.
            if (m_GetScoreNum > m_PlayerScore + 10)
            {
                m_PlayerScore += AddMoneySpeed * UnityEngine.Time.deltaTime;
                EndLable.text = m_PlayerScore.ToString("n0");
            }
            else
            {
                EndLable.text = m_GetScoreNum.ToString("n0");
                CanAddMoneyEnd = false;
                Invoke("CloseBonus", 3.0f);
            }
        }
    }

    void SetLable()
    {
        NumberLabel.text = m_LeftPicks;
        DoubleLabel.text = m_LeftMutil;
        WinLabel.text = m_PlayerScore.ToString("n0");
    }

    void CreatIcon()
    {
        // Integer Random.Range excludes its upper bound, so each wave has 2 to 4 icons.
        int CreatNum = Random.Range(2, 5);
        while (FlyIconList.Count < CreatNum)
        {
            // X falls in one of seven columns from -330 to 330. Y runs from 0 to 100 in steps of
            // 20 and is then raised by 400.
            float CreatPosX = Random.Range(-3, 4) * 110;
            float CreatPosY = Random.Range(0, 6) * 20;
            // A column already used in this wave is retried. Seven columns and at most four icons
            // mean the loop always finds space.
            if (!IconPosXList.Contains(CreatPosX))
            {
                GameObject icon = Instantiate(FlyIcon) as GameObject;
                icon.GetComponent<FlyIcon_pre>().InfoFlyIcon(this);
                icon.transform.parent = IconFatherTf;
                icon.transform.localPosition = new Vector3(CreatPosX, CreatPosY + 400, 1);
                float randomSize = Random.Range(1.0f, 1.3f);
                icon.transform.localScale = new Vector3(randomSize, randomSize, 1);
                FlyIconList.Add(icon);
                IconPosXList.Add(CreatPosX);
            }
        }

        // Clearing both lists keeps waves independent, and the loop above depends on FlyIconList
        // starting empty.
        FlyIconList.Clear();
        IconPosXList.Clear();
    }

    public void BonusEnd()
    {   
        if (HasEnter)
            return;
        HasEnter = true;

        // Example: a win of 5000 with 1200 already picked gives 3800 coins per second.
        AddMoneySpeed = m_GetScoreNum - m_PlayerScore;
        EndLable.text = WinLabel.text;

        // Tells the other icons that the round is over.
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.AllAlightIconBoom, null, null);

        WinLabel.gameObject.SetActive(false);
        WinObj.SetActive(false);
        EndMain.SetActive(true);

        // The multiplier tween starts two seconds after the end panel appears.
        Invoke("DoubleAnim", 2.0f);

        PlayAlightBonusEndSound();
    }

    //加倍
    public void DoubleAnim()
    {
        DoubleMoveTween.enabled = true;
        DoubleRotationTween.enabled = true;
        DoubleScaleTween.enabled = true;

        DoubleTweenEff.SetActive(true);
    }

    //加倍做完
    public void MoveEnd()
    {
        // Hides the multiplier object and lets Update start counting the win up.
        DoubleObj.SetActive(false);
        //开始加钱动画
        CanAddMoneyEnd = true;
    }

    //关闭界面
    public void CloseBonus()
    {
        // Pays out the server's win and allows spins again before the bonus destroys itself.
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.OnlyAddCoinAdmin,m_GetScoreNum.ToString(),"true");
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.CanSpin, null, null);
        Destroy(gameObject);
    }

    public void PlayAlightStartBonusSound()
    {
        string ResPackName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
        if (m_Source != null)
        {
            // Each sound method first stops whatever this bonus last played, so only one of its
            // three clips runs at a time.
            if (m_Source.isPlaying)
            {
                m_Source.Stop();
            }
        }
        // If the pack lacks the clip, the field keeps its earlier value.
        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(ResPackName, "AlightBonusStartBG") != null)
        {
            m_AlightStartBonusAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(ResPackName, "AlightBonusStartBG");
        }


        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            // Plays only when the effect setting is nonzero; otherwise m_Source keeps its previous
            // source.
            m_Source = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_AlightStartBonusAudio, false);
        }
    }

    public void PlayAlightBonusSound()
    {
        string ResPackName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
        if (m_Source != null)
        {
            if (m_Source.isPlaying)
            {
                m_Source.Stop();
            }
        }
        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(ResPackName, "AlightBonusBG") != null)
        {
            m_AlightBonusAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(ResPackName, "AlightBonusBG");
        }


        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            // Unlike the start and end clips, this clip is passed true as the second argument.
            m_Source = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_AlightBonusAudio, true);
        }
    }

    public void PlayAlightBonusEndSound()
    {
        string ResPackName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
        if (m_Source != null)
        {
            if (m_Source.isPlaying)
            {
                m_Source.Stop();
            }
        }
        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(ResPackName, "AlightBonusEndBG") != null)
        {
            m_AlightBonusEndAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(ResPackName, "AlightBonusEndBG");
        }


        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            m_Source = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_AlightBonusEndAudio, false);
        }
    }

    void OnDestroy()
    {
        // Undoes the RegisterEventHandle call made in Start.
        UnregisterObjEvent(this);
    }
}
