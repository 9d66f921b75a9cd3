/*
 * Plays and clears the reward and special-feature animations drawn over the slot reel grid, and
 * swaps the background between normal and free-spin looks. It listens for spin events (start,
 * per-column stop, icon animation, spin end, free-spin end). Callers can also start an effect
 * directly through the public F_ methods, passing a GameObject and a method name that is later
 * called back with SendMessage. Multi-step effects run as flags and timers that Update advances
 * every frame: the wild-circle stop sequence, the column-by-column change-wild sequences, the
 * delayed end callback, the sleigh sound and the movie wait. All game state is read from, and
 * partly written back to, m_ControlMgr.m_DBMgr.m_slotsDB, so safeUseDB must run before anything
 * touches it. Objects made during one spin are kept in lists and dictionaries and destroyed by
 * StartSpin at the start of the next spin, or when the feature ends.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// Implements EventHandler so that HandleEventMsg receives the events registered in Start. Most of
/// its other entry points are public F_ methods, or private End... methods that a spawned animation
/// script calls back by name.
/// </summary>
public class SlotsRewardMgr : ViewBase, EventHandler
{
    /// <summary>
    /// slots主界面的引用
    /// </summary>
    public SlotsAndRewardMgr SlotsAndReward;//用来刷新jackpot的显示状态

    /// <summary>
    /// Set in Start from the scene object named "LinePanel". In BeginStop it is given the first
    /// cell index of each column as that column stops.
    /// </summary>
    public SlotsWinLineMgr slotsWinLineMgr;

    /// <summary>
    /// 飞行Wild
    /// </summary>
    public GameObject ChWildDouble_pre;
    /// <summary>
    /// The single ChWildDouble instance is created when the collect-then-change sequence finishes
    /// with ChWildNum67 other than 1. CleanWildObj destroys it and sets it back to null when the
    /// next spin starts.
    /// </summary>
    GameObject ChWildDoubleObj;

    /// <summary>
    /// 朝上锁住的IconWild
    /// </summary>
    public GameObject LockIcon_pre;

    // 变wild动画用
    public GameObject RewardAnim_pre;
    public GameObject ChangeingAnim_pre;
    /// <summary>
    /// 飞过去变WILD用的道具预设
    /// </summary>
    public GameObject ShootingAnim_pre;
    /// <summary>
    /// 变wild过程中的黄色魔法效果
    /// </summary>
    public GameObject ChangeIconAnim_pre;

    /// <summary>
    /// 变Wild时候的收集特效
    /// </summary>
    public GameObject[] CollectEffs;
    /// <summary>
    /// 收集特效的播放时间
    /// </summary>
    private float CollectEffsKillTime = 5f;

    // 冰冻动画用
    /// <summary>
    /// 冰冻动画预制件
    /// </summary>
    public GameObject CombBoxAnim_pre;
    /// <summary>
    /// 大图标动画预制件
    /// </summary>
    public GameObject BigIconAnim_pre;

    /// <summary>
    /// 里面放的是变Wild用的图标
    /// </summary>
    private List<GameObject> m_ChangeWildList = new List<GameObject>();
    /// <summary>
    /// 里面放的是哪几个图标在飞
    /// </summary>
    private List<ShootWild_pre> m_ShootWildList = new List<ShootWild_pre>();

    // 背景动画用//替换背景图
    public GameObject[] BackGroundEff;
    /// <summary>
    /// Its texture is replaced by CheckNeedChangeBG or ResetSlotRes, and its scale is then forced
    /// to 1560 x 1000.
    /// </summary>
    public UISprite BackGroundImg;
    public UISprite FontGroundImg;
    public UISprite UpFontImg;
    public UISprite DownFontImg;
    /// <summary>
    /// Refreshed by RefrushOtherImg after every background swap so that the reel icons redraw
    /// against the new texture.
    /// </summary>
    public Slots_5_3Pre Slot5_3Obj;

    // 音乐用
    /// <summary>
    /// 变wild动画的音效AudioClip
    /// </summary>
    private AudioClip m_ChangeIconAudio;
    /// <summary>
    /// 变wild动画的音效管理器
    /// </summary>
    private AudioSource m_ChangeIconSource;

    /// <summary>
    /// Loaded only when V_ZeroResName is non-empty. It stays null otherwise, which is why
    /// PlayStandWildEff and StopStandWildEff test it before use.
    /// </summary>
    private AudioClip m_StandWildAudio;
    private AudioSource m_StandWildSource;  

    /// <summary>
    /// Loaded in InitScenceSpinEff only when a CollectEffNum is configured. It is played without
    /// keeping its AudioSource, so nothing stops it early.
    /// </summary>
    private AudioClip m_ChangeWildAudio;// 变成wild的音效AudioClip

    /// <summary>
    /// Loaded lazily the first time CreateRespinMain runs with a non-zero V_Respin. It is played
    /// from Update two seconds later through the m_IfEndDelay2 timer.
    /// </summary>
    private AudioClip m_SantaSleighAudio;
    private AudioSource m_SantaSleighSource;

    // 动画结束前的延迟回调控制
    public bool m_IfEndDelay = false;
    /// <summary>
    /// Seconds accumulated since m_IfEndDelay was raised. It is reset to zero when the delay fires,
    /// so the next delay starts fresh.
    /// </summary>
    private float m_EndDelayTimeGo = 0f;
    /// <summary>
    /// Wait in seconds between the end of a change-wild, shoot-wild or stand-wild sequence and the
    /// SendMessage callback to the caller.
    /// </summary>
    private float m_EndDelayTime = 2f;

    /// <summary>
    /// Raised by CreateRespinMain. After m_EndDelayTime2 seconds Update clears it and plays the
    /// sleigh sound once.
    /// </summary>
    private bool m_IfEndDelay2 = false;
    private float m_EndDelayTimeGo2 = 0f;
    private float m_EndDelayTime2 = 2f;
    
    /// <summary>
    /// Both screen sizes are copied from the DB once in Start.
    /// </summary>
    private float m_ScenceWidth = 0f;//屏幕宽度
    private float m_ScenceHigh = 0f;//屏幕长度
    /// <summary>
    /// Unity entry point. It must run before any event arrives, because it registers the handlers
    /// and loads the sounds that later steps play.
    /// </summary>
    void Start()
    {
        // Must come first: every later line reads m_ControlMgr.m_DBMgr.
        safeUseDB();

        m_ScenceWidth = m_ControlMgr.m_DBMgr.V_ScreenW;
        m_ScenceHigh = m_ControlMgr.m_DBMgr.V_ScreenH;

        // Each registration routes that event to HandleEventMsg on this object.
        RegisterEventHandle(EM_GAMEEVENT.SpinEnd, this);
        RegisterEventHandle(EM_GAMEEVENT.EndFreeSpin, this);
        RegisterEventHandle(EM_GAMEEVENT.BeginStop, this);
        RegisterEventHandle(EM_GAMEEVENT.StartSpin, this);
        RegisterEventHandle(EM_GAMEEVENT.StartPlayIconAnim, this);

        // Loads the per-mission change-wild, stand-wild and change sounds, so that later Play...
        // calls have clips.
        InitScenceSpinEff();

        // 检测当前Slot是显示freespin还是普通Spin
        CheckNeedChangeBG();
        // The lookup is by scene name. If no object named "LinePanel" exists, GetComponent is
        // called on null and Start throws at this point, after the registrations above have
        // already been made.
        slotsWinLineMgr = GameObject.Find("LinePanel").GetComponent<SlotsWinLineMgr>();
    }

    /// <summary>
    /// Counts BeginStop events, but only while the wild-jackpot condition (ChWildPos75 set and
    /// V_LastWin &gt; 0) holds. It is reset on StartSpin.
    /// </summary>
    private int StopRankNum = 0;
    /// <summary>
    /// Counts columns stopped while V_OnceSingleWILD is set. Multiplied by 3, it gives the first
    /// cell index of the stopping column.
    /// </summary>
    private int StopRankNum2 = 0;
    /// <summary>
    /// 消息的处理函数
    /// </summary>
    /// <param name="EventId"></param>
    /// <param name="Parameter1"></param>
    /// <param name="Parameter2"></param>
    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {        
        // StartSpin resets all per-spin counters, so each spin counts its column stops from zero.
        if (EventId == EM_GAMEEVENT.StartSpin)        
        {
            //每次Spin的时候，重置声音撞击标识
            WildCircleAudioisPlay = false;
            WildCircleBeginStopColumn = 0;

            StopRankNum = 0;
            StopRankNum2 = 0;
        }

        // 飞行道者
        if (EventId == EM_GAMEEVENT.StartPlayIconAnim)
        {

                // The big wild created during the stop sequence is removed when icon animations
                // begin, under the same jackpot condition that created it.
                if ((m_ControlMgr.m_DBMgr.m_slotsDB.ChWildPos75 != null) && (m_ControlMgr.m_DBMgr.m_slotsDB.V_LastWin > 0))
                {
                    DestoryFreeSpinBigWild();
                }
            
        }
        // 每一个列停止的时候，检测是否有变wild动画要处理,和声效有关
        if (EventId == EM_GAMEEVENT.BeginStop)
        {
            // wild jackpot中的，是否要加载飞行图标
            if ((m_ControlMgr.m_DBMgr.m_slotsDB.ChWildPos75 != null) && (m_ControlMgr.m_DBMgr.m_slotsDB.V_LastWin > 0))
            {
                // Two BeginStop events have already passed here, so this is the third column
                // stopping. CreateFreeSpinBigWild(3) then places the big wild over that column,
                // whose position comes from entry 2 of V_AddIconEachRow.
                if (StopRankNum == 2)
                {
                    CreateFreeSpinBigWild(3);
                }
                StopRankNum++;
            }

            // When V_OnceSingleWILD is set, each column is checked for single wilds as it stops.
            // The argument goes 0, 3, 6, 9, 12 for the five columns.
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_OnceSingleWILD)
            {
                slotsWinLineMgr.CheckSlotsWILDSingleOneByOne(StopRankNum2 * 3);
                StopRankNum2++;
            }
            
            // 中心图标是否有circle动画要播放
            if ((m_ControlMgr.m_DBMgr.m_slotsDB.WildCircle != null) && (WildCircleAudioisPlay == false))
            {
                // Each WildCircle entry has the form "cellIndex_name". Only the part before '_' is
                // used here.
                foreach (string section in m_ControlMgr.m_DBMgr.m_slotsDB.WildCircle)
                {
                    // int.Parse throws a FormatException if an entry does not start with a number.
                    int idx_0 = int.Parse(section.Split('_')[0]);
                    // Maps the cell index to its column (index / 3): cells 0-2 are column 0, cells
                    // 3-5 are column 1, and so on up to cells 12-14 in column 4. The spin sound
                    // starts when the column now stopping holds a circle. For example, "7_x"
                    // triggers on the third BeginStop, when WildCircleBeginStopColumn is 2.
                    switch (idx_0)
                    {
                        case 0:
                            if (WildCircleBeginStopColumn == 0)
                            {
                                PlayCircleAminAudio();
                            }
                            break;
                        case 1:
                            if (WildCircleBeginStopColumn == 0)
                            {
                                PlayCircleAminAudio();
                            }
                            break;
                        case 2:
                            if (WildCircleBeginStopColumn == 0)
                            {
                                PlayCircleAminAudio();
                            }
                            break;
                        case 3:
                            if (WildCircleBeginStopColumn == 1)
                            {
                                PlayCircleAminAudio();
                            }
                            break;
                        case 4:
                            if (WildCircleBeginStopColumn == 1)
                            {
                                PlayCircleAminAudio();
                            }
                            break;
                        case 5:
                            if (WildCircleBeginStopColumn == 1)
                            {
                                PlayCircleAminAudio();
                            }
                            break;
                        case 6:
                            if (WildCircleBeginStopColumn == 2)
                            {
                                PlayCircleAminAudio();
                            }
                            break;
                        case 7:
                            if (WildCircleBeginStopColumn == 2)
                            {
                                PlayCircleAminAudio();
                            }
                            break;
                        case 8:
                            if (WildCircleBeginStopColumn == 2)
                            {
                                PlayCircleAminAudio();
                            }
                            break;
                        case 9:
                            if (WildCircleBeginStopColumn == 3)
                            {
                                PlayCircleAminAudio();
                            }
                            break;
                        case 10:
                            if (WildCircleBeginStopColumn == 3)
                            {
                                PlayCircleAminAudio();
                            }
                            break;
                        case 11:
                            if (WildCircleBeginStopColumn == 3)
                            {
                                PlayCircleAminAudio();
                            }
                            break;
                        case 12:
                            if (WildCircleBeginStopColumn == 4)
                            {
                                PlayCircleAminAudio();
                            }
                            break;
                        case 13:
                            if (WildCircleBeginStopColumn == 4)
                            {
                                PlayCircleAminAudio();
                            }
                            break;
                        case 14:
                            if (WildCircleBeginStopColumn == 4)
                            {
                                PlayCircleAminAudio();
                            }
                            break;

                    }
                }
                // Advanced only while no spin sound has been scheduled. Once PlayCircleAminAudio
                // sets WildCircleAudioisPlay, the whole block is skipped for the rest of the spin.
                WildCircleBeginStopColumn++;
            }
           
            
        }
        else if (EventId == EM_GAMEEVENT.SpinEnd)
        {
            // CheckLockWild and CheckLockIcon run after the reels settle, so the locked overlays
            // match the final symbols of this spin.
            CheckLockWild();
            CheckLockIcon();
        }
        else if (EventId == EM_GAMEEVENT.EndFreeSpin)
        {
            // Parameter1 "0" applies the free-spin look. Any other value restores the normal look
            // through ResetSlotRes.
            if (Parameter1 == "0")
            {
                CheckNeedChangeBG();
            }
            else
            {
                ResetSlotRes();
            }
        }
    }

    #region Stop Circle相关
    /// <summary>
    /// Both clips are looked up per mission on every play, and the previous value is kept if the
    /// lookup returns null.
    /// </summary>
    private AudioClip m_CircleAminStop;//撞击声音
    private AudioClip m_CircleAminAudio;//圈圈的自转音效
    /// <summary>
    /// m_Source plays the one-shot stop clip. m_SourceStop plays the looping spin clip started by
    /// PlayCircleAminAudioSound.
    /// </summary>
    private AudioSource m_Source;
    private AudioSource m_SourceStop;

    /// <summary>
    /// Keyed by cell index (column * 3 + row offset) so that Update can find the circle named by
    /// each WildCircle entry's numeric prefix.
    /// </summary>
    private Dictionary<int, GameObject> CircleAminAllDic = new Dictionary<int, GameObject>();
    private int CircleAminPlayNum = 0;
    /// <summary>
    /// Update stops one circle every 1.5 seconds.
    /// </summary>
    private float CircleAminDelayTime = 1.5f;

    private bool CircleAminGo = false;
    private float CircleAminTimeGo = 0f;

    /// <summary>
    /// Prevents the spin sound from being scheduled more than once per spin. It is reset on
    /// StartSpin.
    /// </summary>
    private bool WildCircleAudioisPlay = false;   //声音是否已经撞击
    /// <summary>
    /// Number of BeginStop events seen before the spin sound was scheduled. It is compared against
    /// each circle's column in HandleEventMsg.
    /// </summary>
    private int WildCircleBeginStopColumn = 0;    //停的列数

    /// <summary>
    /// Called by Update each time one circle stops. It cuts off the previous stop clip first, so
    /// rapid stops do not overlap.
    /// </summary>
    public void PlayCircleAminStopSound()
    {
        string allNeedMissionName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;

        if (m_Source != null && m_Source.isPlaying == true)
        {
            m_Source.Stop();
        }

        // Keeps the previously loaded clip if this mission has no "WildCircleStop" asset.
        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(allNeedMissionName, "WildCircleStop") != null)
        {
            m_CircleAminStop = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(allNeedMissionName, "WildCircleStop");
        }
        // The stop clip is skipped entirely when sound effects are switched Off in settings.
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != (int)EM_SwitchStyle.Off)
        {
            m_Source = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_CircleAminStop, false);
        }
    }
    /// <summary>
    /// Started by Invoke 0.3 seconds after PlayCircleAminAudio. It plays the spin clip looped at
    /// half volume until CircleAminCallBack stops it.
    /// </summary>
    public void PlayCircleAminAudioSound()
    {
        string allNeedMissionName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(allNeedMissionName, "CircleAminAudio") != null)
        {
            m_CircleAminAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(allNeedMissionName, "CircleAminAudio");
        }
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != (int)EM_SwitchStyle.Off)
        {
            // The loop flag is true, so this source keeps playing until something calls Stop on
            // it.
            m_SourceStop =m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_CircleAminAudio, true);
            m_SourceStop.volume = 0.5f;
        }
    }

    /// <summary>
    /// 所有圈圈停止后的回调，停止自转音效
    /// </summary>
    private void CircleAminCallBack()
    {
        // Runs one second after the last circle stops, through the Invoke in Update. It ends the
        // looping spin sound before reporting to the caller.
        if (m_SourceStop != null && m_SourceStop.isPlaying == true)
        {
            m_SourceStop.Stop();
        }
        // m_CallBackObj is the slot shared with F_StartChangeWildAnim and F_PlayStandWildAnim.
        // Whichever of these was called last receives this callback.
        if (m_CallBackObj != null)
        {
            m_CallBackObj.SendMessage(m_CallBackFun);
        }
    }

    /// <summary>
    /// 延迟播放圈圈的自转音效
    /// </summary>
    private void PlayCircleAminAudio()
    {
        // Invoke delays the spin sound by 0.3 seconds. The flag is set at once, so further
        // BeginStop events in the same spin do not schedule it again.
        Invoke("PlayCircleAminAudioSound", 0.3f);
        WildCircleAudioisPlay = true;
    }

    /// <summary>
    /// 收集每列中的圈圈动画，之后依次停止
    /// </summary>
    /// <param name="backObj"></param>
    /// <param name="backFun"></param>
    public void F_StartCircleWildStop(GameObject backObj, string backFun)
    {
        // Collects every visible circle from the five reel columns, then hands the timed stopping
        // to Update. The caller's method runs about one second after the last circle stops.
        safeUseDB();

        m_CallBackObj = backObj;
        m_CallBackFun = backFun;

        CircleAminPlayNum = 0;
        // Clears leftovers from a previous run, so keys can be added fresh.
        CircleAminAllDic.Clear();

        // Five columns are assumed, looked up by scene name as Row_1 to Row_5.
        for (int i = 0; i < 5; i++)
        {
            // Throws if a Row_n object or its Slots_RowPre component is missing.
            GameObject[] tmpWildPanel = GameObject.Find("Row_" + (i + 1)).GetComponentInChildren<Slots_RowPre>().CircleObjArr;
            for (int j = 0; j < tmpWildPanel.Length; j++)
            {
                if (tmpWildPanel[j] != null)
                {
                    // A circle's local height decides its row: 2024 gives offset 2, 1840 gives 1
                    // and 1656 gives 0, added to column * 3. For example, a circle at 1840 in
                    // Row_3 (i = 2) gets key 7. Circles at any other height are ignored, and two
                    // circles at the same height in one column would make Dictionary.Add throw on
                    // the duplicate key.
                    if (tmpWildPanel[j].transform.localPosition.y == 2024f)
                    {
                        CircleAminAllDic.Add(2 + i * 3, tmpWildPanel[j]);
                    }
                    else if (tmpWildPanel[j].transform.localPosition.y == 1840f)
                    {
                        CircleAminAllDic.Add(1 + i * 3, tmpWildPanel[j]);
                    }
                    else if (tmpWildPanel[j].transform.localPosition.y == 1656f)
                    {
                        CircleAminAllDic.Add(0 + i * 3, tmpWildPanel[j]);
                    }
                }
            }

        }

            // Without any circles the sequence never starts, so CircleAminCallBack is not called
            // and the caller gets no message.
            if (CircleAminAllDic.Count > 0)
            {
                CircleAminGo = true;
            }
        }
    #endregion

    #region 变Wild相关
    
    // 变Wild动画控制组件
    /// <summary>
    /// 临时增加循环的专用变量
    /// </summary>
    private int m_NowRow = 4;

    /// <summary>
    /// Step interval for the column-by-column change sequences. Some CollectEffNum cases overwrite
    /// it, and the new value stays for later calls because nothing restores 0.6.
    /// </summary>
    private float m_TimeDaly = 0.6f;
    private float m_TimeCount = 0f;
    /// <summary>
    /// Time the FreeSpin all-at-once change waits before calling back.
    /// </summary>
    private float m_TimeDaly2 = 4f;
    private float m_TimeCount2 = 0f;
    /// <summary>
    /// Time the collect effect plays before the "5" sequence starts turning columns.
    /// </summary>
    private float m_TimeDaly3 = 2f;
    private float m_TimeCount3 = 0f;
    /// <summary>
    /// Column cursor for the left-to-right and right-to-left sequences. Each sequence leaves it at
    /// its own reset value when it finishes: 0 for left-to-right, 4 for right-to-left.
    /// </summary>
    private int m_BackRow = 0;

    /// <summary>
    /// 飞行变wild用
    /// </summary>
    private bool m_IsStartShootWild = false;
    /// <summary>
    /// Seconds counted toward m_ShootTimeDaly before the flying wilds are created.
    /// </summary>
    private float m_ShootTimeCount = 0f;
    private float m_ShootTimeDaly = 1.2f;
    /// <summary>
    /// Cell the next flying wild starts from. It is set by CreateChangeWildAnim and decremented per
    /// shot in the shootThree case.
    /// </summary>
    private int m_StartShootIcon =0;
    /// <summary>
    /// Flying wilds that have landed so far, counted against m_ShootNum in
    /// CleanShootWildObjAndCreatWild.
    /// </summary>
    private int m_ShootNumGo = 0;
    private int m_ShootNum = 0;

    /// <summary>
    /// Each flag runs one of the change sequences in CheckChangeWildAnim. F_StartChangeWildAnim
    /// raises exactly one of them, or the shoot flag, per call.
    /// </summary>
    private bool m_IsStartChangeWild = false;
    private bool m_IsStartChangeWild2 = false;
    private bool m_IsStartChangeWild3 = false;
    private bool m_IsStartChangeWild4 = false;
    private bool m_IsStartChangeWild4EffOk = false;
    private bool m_IsStartChangeWild5 = false;
    /// <summary>
    /// Callback target shared by the circle stop, change-wild and stand-wild flows. Starting one
    /// flow replaces the target of any flow still running.
    /// </summary>
    private string m_CallBackFun = string.Empty;
    private GameObject m_CallBackObj = null;

    /// <summary>
    /// Holds the random choice made for CollectEffNum "6": 0 sends the change left-to-right, 1
    /// sends it right-to-left.
    /// </summary>
    public int RffNum = 0;

    /// <summary>
    /// 设置每帧的运行规则
    /// </summary>
    void Update()
    {
        // The circle sequence advances one circle per 1.5 seconds, in the order of the WildCircle
        // list rather than the order of the dictionary.
        if (CircleAminGo == true)
        {
            CircleAminTimeGo += Time.deltaTime;
            if (CircleAminTimeGo > CircleAminDelayTime)
            {
                PlayCircleAminStopSound();

                // The dictionary key comes from the entry's numeric prefix. If an entry names a
                // cell with no collected circle, the indexer throws KeyNotFoundException.
                int idx_Key = int.Parse(m_ControlMgr.m_DBMgr.m_slotsDB.WildCircle[CircleAminPlayNum].Split('_')[0]);
                // The part after '_' is passed to the circle script as the name of the result it
                // stops on.
                string idx_UnityName = m_ControlMgr.m_DBMgr.m_slotsDB.WildCircle[CircleAminPlayNum].Split('_')[1];

                CircleAminAllDic[idx_Key].GetComponent<WildCircle_pre>().StopCircleAnim(idx_UnityName);

                CircleAminPlayNum++;
                CircleAminTimeGo = 0f;

                // The sequence ends when as many entries have been stopped as circles were found.
                // Extra WildCircle entries beyond that count are not used.
                if (CircleAminPlayNum == CircleAminAllDic.Count)
                {
                    CircleAminGo = false;
                    CircleAminPlayNum = 0;
                    CircleAminAllDic.Clear();

                    // The one-second Invoke lets the last stop animation play before the spin
                    // sound is cut and the caller is told.
                    Invoke("CircleAminCallBack", 1f);
                }
            }
        }

        // Sleigh-sound delay raised by CreateRespinMain. It fires once, then clears itself.
        if (m_IfEndDelay2)
        {
            m_EndDelayTimeGo2 += Time.deltaTime;
            if (m_EndDelayTimeGo2 > m_EndDelayTime2)
            {
                m_EndDelayTimeGo2 = 0f;
                m_IfEndDelay2 = false;

                PlaySantaSleighEff();
            }
        }

        // The shared end delay used after the change-wild, shoot-wild and stand-wild flows. After
        // two seconds it calls the caller back and silences the change sound.
        if (m_IfEndDelay)
        {
            m_EndDelayTimeGo += Time.deltaTime;
            if (m_EndDelayTimeGo > m_EndDelayTime)
            {
                m_EndDelayTimeGo = 0f;
                m_IfEndDelay = false;
                if (m_CallBackObj != null)
                {
                    m_CallBackObj.SendMessage(m_CallBackFun);
                }
                StopChangeIconEff();
            }
        }

        // F_StartMoviePlay's wait: the movie alert opens m_WaitMax seconds later.
        if (m_IsWaitPlay)
        {
            m_WaitCount += Time.deltaTime;
            if (m_WaitCount > m_WaitMax)
            {
                m_WaitCount = 0f;
                m_IsWaitPlay = false;
                CheckPlayMovieInfo();
            }
        }

        // Both checks run every frame, and they do nothing unless one of their flags is raised.
        CheckChangeWildAnim();
        CheckShootWildAnim();
    }


    /// <summary>
    /// 刚开始Spin时销毁先前现有的Icon图标和LockWild图标
    /// </summary>
    public void StartSpin()
    {
        // Called from outside at the start of each spin. It removes the overlays left from the
        // previous spin before the reels move.
        CleanBlockAnim();

        // 销毁已存在的残留StandIcon和StandWild		        
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_StandWildLock)
        {
            // With stand-wild locking on, stand wilds and their remembered positions survive while
            // free spins remain. They are cleared only when the free-spin count is zero or below.
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum <= 0)
            {
                CleanAllStandAnimObj();
                StandWildLock.Clear(); // 清理上一次留下来的位置，便于之后与该变量作对比，是否要继续保留或者与上一次重合不变
            }
        }
        else
        {
            // Without locking, stand wilds never carry over to the next spin.
            CleanAllStandAnimObj();
        }

        // Change-wild overlays, the IconWild and BigRankWild main animations, and free-spin
        // markers are always cleared, whatever the lock state.
        CleanWildObj();
        CleanIconWild();
        CleanBigRankWild();

        CleanAllFreeSpinAniObj();
    }

    /// <summary>
    /// 加载当前关卡的变Wild和站姿Wild音效
    /// </summary>
    private void InitScenceSpinEff()
    {
        // Each clip is loaded only when the mission uses the matching feature. Otherwise the field
        // stays null.
        string allNeedMissionName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
        if (m_ControlMgr.m_DBMgr.m_slotsDB.F_IsExitsSlotsType(EM_SlotsGameStyle.WildChange))
        {
            m_ChangeIconAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(allNeedMissionName, "Cracker");
        }
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_ZeroResName != string.Empty)
        {
            m_StandWildAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(allNeedMissionName, "StandWild");
        }
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_ChangeWildConfig.CollectEffNum != string.Empty)
        {
            m_ChangeWildAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(allNeedMissionName, "ChangeWild");
        }
    }

    /// <summary>
    /// 创建Wild变化的动画（浮现的文字、wild-x）
    /// </summary>
    public void F_StartChangeWildAnim(GameObject backObj, string backFun)
    {
        // Entry for the change-to-wild presentation. It marks the cells that will change, then
        // raises one flag that Update turns into a timed sequence. The order of the checks picks
        // the mode: the free-spin wild, then the collect effects by number, then the plain
        // right-to-left merge, then the shoot modes.
        safeUseDB();
        m_CallBackObj = backObj;
        m_CallBackFun = backFun;
        // 生成具体哪个图标要变Wild
        CreateChangeWildAnim();

        // 生成变化过程中的动画
        // 当类型为change类型时，播放满列循环变Wild的动画
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_ChangeWildConfig.active != string.Empty)
        {
            // In free spins with FreeSpinWild configured, every column changes at once. The
            // callback follows after m_TimeDaly2 (4 seconds).
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_ChangeWildConfig.FreeSpinWild != string.Empty && m_ControlMgr.m_DBMgr.m_slotsDB.V_InFreeSpin == true)
            {
                PlayChangeIconEff();
                // V_RowCount is used as the number of columns here.
                for (int i = 0; i < m_ControlMgr.m_DBMgr.m_slotsDB.V_RowCount; i++)
                {
                    CreateWildAnimInRow(i);
                }
                m_IsStartChangeWild2 = true;
            }
            else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_ChangeWildConfig.CollectEffNum == "5")
            {
                // "5" waits for the collect effect (m_TimeDaly3, 2 seconds) and then changes
                // columns left to right, through m_IsStartChangeWild4.
                m_IsStartChangeWild4 = true;
                PlayChangeWildEff();
                CreateChangingCollectEffs();
            }
            else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_ChangeWildConfig.CollectEffNum == "6")
            {
                // Random.Range with int bounds excludes the upper bound, so RffNum is 0 or 1.
                RffNum = UnityEngine.Random.Range(0, 2);
                // Throws if no scene object named "TwoBirdWildBar" with a TwoBirdWild_pre exists.
                GameObject.Find("TwoBirdWildBar").GetComponent<TwoBirdWild_pre>().FlyOneEff();
                // 0 starts at column 0 going right, 1 starts at column 4 going left.
                if (RffNum == 0)
                {
                    m_BackRow = 0;
                    m_IsStartChangeWild3 = true;
                }
                else
                {
                    m_BackRow = 4;
                    m_IsStartChangeWild5 = true;
                }
                PlayChangeWildEff();
                CreateChangingCollectEffs();
            }
            else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_ChangeWildConfig.CollectEffNum == "7")
            {
                // A negative m_TimeCount delays the first step. Here the first column changes
                // after 4.2 + 0.2 = 4.4 seconds, and the rest follow every 0.2 seconds, right to
                // left.
                m_BackRow = 4;
                CollectEffsKillTime = 6f;
                m_TimeCount = 0f - 4.2f;
                m_TimeDaly = 0.2f;
                m_IsStartChangeWild5 = true;
                PlayChangeWildEff();
                CreateChangingCollectEffs();
            }
            else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_ChangeWildConfig.CollectEffNum == "8")
            {
                m_BackRow = 4;
                CollectEffsKillTime = 6f;
                // "8" starts without extra delay: the first column after 0.8 seconds, then one
                // every 0.8 seconds, right to left. The collect effect lives 6 seconds.
                m_TimeCount = 0f - 0f;
                m_TimeDaly = 0.8f;
                m_IsStartChangeWild5 = true;
                PlayChangeWildEff();
                CreateChangingCollectEffs();
            }
            else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_ChangeWildConfig.CollectEffNum == "9")
            {
                m_BackRow = 0;
                // "9": with m_TimeDaly 0, the first column changes after 1 second, and each
                // remaining column on the following frames, because any frame time reaches zero.
                CollectEffsKillTime = 1.3f;
                m_TimeCount = 0f - 1f;
                m_TimeDaly = 0f;
                m_IsStartChangeWild3 = true;
                PlayChangeWildEff();
                CreateChangingCollectEffs();
            }
            else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_ChangeWildConfig.CollectEffNum == "10")
            {
                m_BackRow = 0;
                CollectEffsKillTime = 5.5f;
                // "10" and "11" wait 5 seconds, then sweep left to right one column per frame.
                m_TimeCount = 0f - 5f;
                m_TimeDaly = 0f;
                m_IsStartChangeWild3 = true;
                PlayChangeWildEff();
                CreateChangingCollectEffs();
            }
            else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_ChangeWildConfig.CollectEffNum == "11")
            {
                m_BackRow = 0;
                CollectEffsKillTime = 5.5f;
                m_TimeCount = 0f - 5f;
                m_TimeDaly = 0f;
                m_IsStartChangeWild3 = true;
                PlayChangeWildEff();
                CreateChangingCollectEffs();
            }
            else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_ChangeWildConfig.CollectEffNum == "12")
            {
                m_BackRow = 0;
                CollectEffsKillTime = 5.5f;
                // "12" waits 3.5 seconds, then sweeps one column per frame.
                m_TimeCount = 0f - 3.5f;
                m_TimeDaly = 0f;
                m_IsStartChangeWild3 = true;
                PlayChangeWildEff();
                CreateChangingCollectEffs();
            }
            else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_ChangeWildConfig.CollectEffNum != string.Empty)
            {
                // Any other non-empty CollectEffNum sweeps left to right with the current
                // m_TimeDaly and m_TimeCount.
                m_IsStartChangeWild3 = true;
                PlayChangeWildEff();
                CreateChangingCollectEffs();
            }
            else
            {
                // With no CollectEffNum, the merge animation plays and columns change right to
                // left, starting from m_NowRow.
                m_IsStartChangeWild = true;
                CreateChangingAnim();
            }
        }
        // 播放从上飞下来的变Wild动画
        else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_ChangeWildConfig.shoot != string.Empty || m_ControlMgr.m_DBMgr.m_slotsDB.V_ChangeWildConfig.shootThree != string.Empty)
        {
            // Shoot mode: after m_ShootTimeDaly (1.2 seconds) one flying wild is created per
            // target in V_ChangeWildIndex. The sequence finishes when that many have landed.
            m_IsStartShootWild = true;
            m_ShootNumGo = 0;
            m_ShootNum = m_ControlMgr.m_DBMgr.m_slotsDB.V_ChangeWildIndex.Count;
        }
    }

    /// <summary>
    /// 每帧检测并按列推进变Wild动画
    /// </summary>
    private void CheckChangeWildAnim()
    {
        // 从右往左逐列变Wild
        if (m_IsStartChangeWild)
        {
            // Right-to-left mode: m_NowRow steps from 4 down to 0. At the default 0.6 seconds it
            // turns five columns in 3 seconds, then starts the 2-second end delay.
            m_TimeCount += Time.deltaTime;
            if (m_TimeCount >= m_TimeDaly)
            {
                m_TimeCount = 0f;
                CreateWildAnimInRow(m_NowRow);
                m_NowRow--;
                if (m_NowRow < 0)
                {
                    m_IsStartChangeWild = false;
                    // m_NowRow is restored to 4, because the left-to-right modes use it as their
                    // last column.
                    m_NowRow = 4;
                    m_IfEndDelay = true;
                }
            }
        }

        // FreeSpin中全部一起变Wild，等待后回调
        if (m_IsStartChangeWild2)
        {
            // FreeSpin mode: every column was created at once, so this only waits, then calls back
            // and stops the change sound directly, without the end delay.
            m_TimeCount2 += Time.deltaTime;
            if (m_TimeCount2 >= m_TimeDaly2)
            {
                m_TimeCount2 = 0f;
                m_IsStartChangeWild2 = false;
                if (m_CallBackObj != null)
                {
                    m_CallBackObj.SendMessage(m_CallBackFun);
                }
                StopChangeIconEff();
            }
        }

        // 从左往右逐列变Wild
        if (m_IsStartChangeWild3)
        {
            // Left-to-right mode: it runs until m_BackRow passes m_NowRow (4), so columns 0 to 4
            // change. It then resets the cursor to 0 and starts the end delay.
            m_TimeCount += Time.deltaTime;
            if (m_TimeCount >= m_TimeDaly)
            {
                m_TimeCount = 0f;
                CreateWildAnimInRow(m_BackRow);
                m_BackRow++;
                if (m_BackRow >= m_NowRow + 1)
                {
                    m_IsStartChangeWild3 = false;
                    m_BackRow = 0;
                    m_IfEndDelay = true;
                }
            }
        }

        // 从右往左逐列变Wild（由m_BackRow控制）
        if (m_IsStartChangeWild5)
        {
            // Right-to-left mode driven by m_BackRow: it goes from the starting column down to 0,
            // then resets the cursor to 4.
            m_TimeCount += Time.deltaTime;
            if (m_TimeCount >= m_TimeDaly)
            {
                m_TimeCount = 0f;
                CreateWildAnimInRow(m_BackRow);
                m_BackRow--;
                if (m_BackRow < 0)
                {
                    m_IsStartChangeWild5 = false;
                    m_BackRow = 4;
                    m_IfEndDelay = true;
                }
            }
        }

        // 先等收集特效播放，再从左往右逐列变Wild
        if (m_IsStartChangeWild4)
        {
            // The first phase waits m_TimeDaly3 for the collect effect. The EffOk flag then
            // switches to the column sweep, and m_TimeCount3 is not used again in this run.
            m_TimeCount3 += Time.deltaTime;
            if (!m_IsStartChangeWild4EffOk && m_TimeCount3 >= m_TimeDaly3)
            {
                m_TimeCount3 = 0f;
                m_IsStartChangeWild4EffOk = true;
            }

            if (m_IsStartChangeWild4EffOk)
            {
                m_TimeCount += Time.deltaTime;
                if (m_TimeCount >= m_TimeDaly)
                {
                    m_TimeCount = 0f;
                    CreateWildAnimInRow(m_BackRow);
                    m_BackRow++;
                    if (m_BackRow >= m_NowRow + 1)
                    {
                        m_IsStartChangeWild4 = false;
                        m_BackRow = 0;
                        // After the last column, a ChWildNum67 other than 1 creates the
                        // ChWildDouble overlay, and the end delay is not started here. Only a
                        // value of 1 starts the end delay.
                        if (m_ControlMgr.m_DBMgr.m_slotsDB.ChWildNum67 != 1)
                        {
                            ChWildDoubleObj = (GameObject)Instantiate(ChWildDouble_pre);
                            ChWildDoubleObj.name = "ChWildDouble";
                            ChWildDoubleObj.transform.parent = this.transform;
                            ChWildDoubleObj.transform.localPosition = new Vector3(0f, 0f, 0f);
                            ChWildDoubleObj.transform.localScale = new Vector3(1f, 1f, 1f);
                        }
                        else
                        {
                            m_IfEndDelay = true;
                        }
                        m_IsStartChangeWild4EffOk = false;
                    }
                }
            }
        }
    }

    /// <summary>
    /// 延迟后开始飞行变Wild动画
    /// </summary>
    private void CheckShootWildAnim()
    {
        // Only one timer runs here: once the 1.2 seconds pass, every flying wild is created in the
        // same frame.
        if (m_IsStartShootWild)
        {
            m_ShootTimeCount += Time.deltaTime;
            if (m_ShootTimeCount > m_ShootTimeDaly)
            {
                m_ShootTimeCount = 0f;
                m_IsStartShootWild = false;
                CreateShootgingAnim();
            }
        }
    }

    /// <summary>
    /// 生成具体哪个图标要变Wild
    /// </summary>
    private void CreateChangeWildAnim()
    {
        // Creates the starting overlays on the cells that become wild, and leaves m_StartShootIcon
        // on the cell the flying wilds launch from.
        m_StartShootIcon = 0;
        // 优先创建配制表中需要变Wild的，其次创建配制表中想要变Wild类型的图标
        bool IfPlaySound = false;
        // shootThree marks whole columns. For column j, cells j*3, j*3+1 and j*3+2 get overlays.
        // For V_ChangeWildRow = [1] these are 3, 4 and 5, leaving m_StartShootIcon at 5.
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_ChangeWildConfig.shootThree != string.Empty)
        {
            for (int j = 0; j < m_ControlMgr.m_DBMgr.m_slotsDB.V_ChangeWildRow.Count; j++)
            {
                m_StartShootIcon = m_ControlMgr.m_DBMgr.m_slotsDB.V_ChangeWildRow[j];
                m_StartShootIcon = m_StartShootIcon * 3;
                CreatWildObj(m_StartShootIcon, ChangeIconAnim_pre);
                m_StartShootIcon++;
                CreatWildObj(m_StartShootIcon, ChangeIconAnim_pre);
                m_StartShootIcon++;
                CreatWildObj(m_StartShootIcon, ChangeIconAnim_pre);
            }
            IfPlaySound = true;
        }
        else
        {
            // Otherwise each cell whose symbol string equals the Wild enum's number gets an
            // overlay. m_StartShootIcon ends on the last such cell, and stays 0 if there is none.
            for (int i = 0; i < m_ControlMgr.m_DBMgr.m_slotsDB.V_AllIconCount; i++)
            {
                if (m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconByIndex(i) == ((int)EM_SlotsIconStyle.Wild).ToString())
                {
                    m_StartShootIcon = i;
                    CreatWildObj(m_StartShootIcon, ChangeIconAnim_pre);
                    IfPlaySound = true;
                }
            }
        }
        // The change sound plays once, after all overlays exist, and only if at least one overlay
        // was made.
        if (IfPlaySound)
        {
            PlayChangeIconEff();
        }
    }

    /// <summary>
    /// 创建某一列中需要变Wild的图标动画
    /// </summary>
    /// <param name="row"></param>
    private void CreateWildAnimInRow(int row)
    {
        //创建当前轮的动画
        int minIndex = row * 3;
        // Cells are numbered column-major: three per column by default, four on a FourToFive
        // panel. For column 2 that is cells 6 to 8, or 8 to 11 on FourToFive.
        int maxIndex = minIndex + 3;
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotPanel == EM_SlotPanelType.FourToFive)
        {
            minIndex = row * 4;
            maxIndex = minIndex + 4;
        }
        int index = 0;
        List<int> IndexByRank = m_ControlMgr.m_DBMgr.m_slotsDB.V_ChangeWildIndex;
        // Only targets listed in V_ChangeWildIndex that fall inside the column's range get an
        // overlay.
        for (int i = 0; i < IndexByRank.Count; i++)
        {
            index = IndexByRank[i];
            if (index >= minIndex && index < maxIndex)
            {
                CreatWildObj(index, RewardAnim_pre);
            }
        }
    }

    /// <summary>
    /// 创建用于变Wild的魔法光环类型的图标
    /// </summary>
    /// <param name="index"></param>
    /// <param name="preObj"></param>
    public void CreatWildObj(int index, GameObject preObj, bool ifBoom = false)
    {
        // The lock-wild sound plays on every overlay, so several cells created in one call play it
        // several times.
        PlayLockWildEffNew();

        // The position comes from the cell index through the reward config. The z offset below
        // only applies on layouts with variable icon counts.
        Vector3 tmpPos = m_ControlMgr.m_DBMgr.m_RewardConfig.F_GetPosByIconIndex(index);
        GameObject tmpObj = (GameObject)Instantiate(preObj);
        tmpObj.name = "wildAnim_" + index;
        tmpObj.transform.parent = this.transform;       
        tmpObj.transform.localPosition = tmpPos;
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotsIconNumLow.Count > 0 || m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotsIconNumHigh.Count > 0)
        {
            // The z offset is 4 - V_AddIconDList[index] * 0.001 - 0.2. For a value of 100 that
            // gives 4 - 0.1 - 0.2 = 3.7.
            float addNum = 4 - m_ControlMgr.m_DBMgr.m_slotsDB.V_AddIconDList[index]*0.001f-0.2f;
            tmpObj.transform.localPosition = new Vector3(tmpObj.transform.localPosition.x, tmpObj.transform.localPosition.y, tmpObj.transform.localPosition.z + addNum);
        }
        tmpObj.transform.localScale = new Vector3(1f, 1f, 1f);

        // Every overlay is tracked, so that CleanWildObj can destroy it on the next spin.
        m_ChangeWildList.Add(tmpObj);

        // The first-collect effect is set up per cell when configured.
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_ChangeWildConfig.FristCollectEffNum != string.Empty)
        {
            tmpObj.GetComponent<RewardAnim_pre>().F_InitFristEff(m_ControlMgr.m_DBMgr.m_slotsDB.V_ChangeWildConfig.FristCollectEffNum, index);
        }
        // ifBoom is true only for cells reached by a flying wild, and the impact effect is also
        // gated by shootBoom.
        if (ifBoom && m_ControlMgr.m_DBMgr.m_slotsDB.V_ChangeWildConfig.shootBoom != string.Empty)
        {
            // 显示变Wild之后的冲击效果
            tmpObj.GetComponent<RewardAnim_pre>().F_InitBoom(index);
        }
    }

    /// <summary>
    /// 创建飞向目标位置变Wild的图标
    /// </summary>
    /// <param name="index"></param>
    /// <param name="preObj"></param>
    private void CreatShootWildObj(int index, GameObject preObj)
    {
        // With shootThree, each successive flying wild starts one cell lower. Starting from 5,
        // shots launch from 5, 4, 3, and the start is clamped at 0 if more shots remain.
        Vector3 tmpPos = Vector3.zero;
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_ChangeWildConfig.shootThree != string.Empty)
        {
            tmpPos = m_ControlMgr.m_DBMgr.m_RewardConfig.F_GetPosByIconIndex(m_StartShootIcon);
            m_StartShootIcon--;
            if (m_StartShootIcon < 0)
            {
                m_StartShootIcon = 0;

            }
        }
        else
        {
            tmpPos = m_ControlMgr.m_DBMgr.m_RewardConfig.F_GetPosByIconIndex(m_StartShootIcon);
        }
        // The landing point is the target cell's position. Only its x and y are passed to the
        // flying script.
        Vector3 endPos = m_ControlMgr.m_DBMgr.m_RewardConfig.F_GetPosByIconIndex(index);
        GameObject tmpObj = (GameObject)Instantiate(preObj);
        tmpObj.name = "wildAnimShoot_" + index;
        tmpObj.transform.parent = this.transform;
        tmpObj.transform.localPosition = tmpPos;
        tmpObj.transform.localScale = new Vector3(1f, 1f, 1f);

        ShootWild_pre tmpScript = tmpObj.GetComponent<ShootWild_pre>();
        // A prefab without ShootWild_pre is still created, but it is neither initialized nor
        // tracked, so cleanup never destroys it.
        if (tmpScript)
        {
            tmpScript.F_Init(index, endPos.x, endPos.y);
            m_ShootWildList.Add(tmpScript);
        }
    }

    /// <summary>
    /// 创建变Wild时的合体动画
    /// </summary>
    private void CreateChangingAnim()
    {
        // The merge animation is placed at the panel origin and not tracked. Its own prefab
        // handles its lifetime.
        GameObject tmpObj = (GameObject)Instantiate(ChangeingAnim_pre);
        tmpObj.name = "ChangingAnim";
        tmpObj.transform.parent = this.transform;
        tmpObj.transform.localPosition = new Vector3(0f, 0f, 0f);
        tmpObj.transform.localScale = new Vector3(1f, 1f, 1f);
    }

    /// <summary>
    /// 创建变Wild时的收集动画
    /// </summary>
    private void CreateChangingCollectEffs()
    {
        // "-1" means no collect effect, though the change sequence still runs.
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_ChangeWildConfig.CollectEffNum == "-1")
        {
            return;
        }
        // The configured number is one-based. For example, "7" uses slot 6 of CollectEffs.
        int CollectEffsNum = int.Parse(m_ControlMgr.m_DBMgr.m_slotsDB.V_ChangeWildConfig.CollectEffNum) - 1;
        // Empty slots are filled once from Resources and cached in the array. "7" loads
        // "AllEff/ChangingCollectEff/6_ChangingCollectEffPrefab".
        if (CollectEffs[CollectEffsNum] == null)
        {
            string tPathName = CollectEffsNum + "_ChangingCollectEffPrefab";
            CollectEffs[CollectEffsNum] = Resources.Load("AllEff/ChangingCollectEff/" + tPathName) as GameObject; ;
        }
        GameObject tmpObj = (GameObject)Instantiate(CollectEffs[CollectEffsNum]);
        tmpObj.name = "CollectEffs";
        tmpObj.transform.parent = this.transform;
        tmpObj.transform.localPosition = new Vector3(0f, 0f, -90f);
        tmpObj.transform.localScale = new Vector3(1f, 1f, 1f);
        // The effect is destroyed after CollectEffsKillTime, which the "7" to "12" cases may have
        // changed from 5 seconds.
        Destroy(tmpObj, CollectEffsKillTime);
    }

    /// <summary>
    /// 创建飞行变Wild时的动画
    /// </summary>
    private void CreateShootgingAnim()
    {
        // One flying wild per entry of V_ChangeWildIndex. This count matches the m_ShootNum set in
        // F_StartChangeWildAnim.
        int index = 0;
        List<int> IndexByRank = m_ControlMgr.m_DBMgr.m_slotsDB.V_ChangeWildIndex;
        for (int i = 0; i < IndexByRank.Count; i++)
        {
            index = IndexByRank[i];

            CreatShootWildObj(index, ShootingAnim_pre);
        }
    }

    /// <summary>
    /// 在每一个飞行变Wild动画执行完毕之后调用，同时处理所有变Wild结束后的事情
    /// </summary>
    /// <param name="index"></param>
    private void CleanShootWildObjAndCreatWild(int index)
    {
        // Runs once per landed wild. It places the final overlay with the boom effect, and on the
        // last landing tears down all flying objects.
        m_ShootNumGo++;
        CreatWildObj(index, RewardAnim_pre, true);
        // 当所有飞行动画都播放结束之后
        if (m_ShootNumGo >= m_ShootNum)
        {
            m_ShootNumGo = 0;
            // 清理所有变Wild的Icon
            if (m_ShootWildList.Count > 0)
            {
                // Flying objects remain visible until the last one lands, then are destroyed
                // together, and their atlas resources are released.
                for (int i = 0; i < m_ShootWildList.Count; i++)
                {
                    Destroy(m_ShootWildList[i].gameObject);
                }
                m_ShootWildList.Clear();
                m_ControlMgr.m_AtlasMgr.F_DelResByTagetStr("ShootWild");
            }

            // Both branches start the same two-second end delay before the caller is called back.
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_ChangeWildConfig.shootThree != string.Empty)
            {
                m_IfEndDelay = true;
            }
            else
            {
                m_IfEndDelay = true;
            }

        }
    }

    /// <summary>
    /// 销毁用于变Wild的图标
    /// </summary>
    private void CleanWildObj()
    {
        // Also removes overlays created by the stand, lock and shoot paths that went through
        // CreatWildObj, because all of them land in m_ChangeWildList.
        if (m_ChangeWildList.Count > 0)
        {
            for (int i = 0; i < m_ChangeWildList.Count; i++)
            {
                Destroy(m_ChangeWildList[i]);
            }
            m_ChangeWildList.Clear();
        }
        if (ChWildDoubleObj != null)
        {
            Destroy(ChWildDoubleObj);
            ChWildDoubleObj = null;
        }
    }

    /// <summary>
    /// 播放变Wild时的音效
    /// </summary>
    private void PlayChangeIconEff()
    {
        // Checks whether the clip is already playing, so that overlapping triggers do not stack
        // copies.
        if (!m_ControlMgr.m_SoundMgr.F_IsPlayingSoundEff(m_ChangeIconAudio))
        {
            m_ChangeIconSource = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_ChangeIconAudio, false);
        }
    }

    /// <summary>
    /// 停止变Wild时的音效
    /// </summary>
    private void StopChangeIconEff()
    {
        // Stop only affects the source saved from the last PlayChangeIconEff. If the clip was
        // already playing, no new source was saved.
        if (m_ControlMgr.m_SoundMgr.F_IsPlayingSoundEff(m_ChangeIconAudio) && m_ChangeIconSource != null)
        {
            m_ChangeIconSource.Stop();
        }
    }

    /// <summary>
    /// 播放变成Wild时的音效
    /// </summary>
    private void PlayChangeWildEff()
    {
        // Fire-and-forget: the returned source is not kept.
        if (!m_ControlMgr.m_SoundMgr.F_IsPlayingSoundEff(m_ChangeWildAudio))
        {
            m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_ChangeWildAudio, false);
        }
    }

    /// <summary>
    /// 播放站姿Wild音效
    /// </summary>
    private void PlayStandWildEff()
    {
        // A null clip (the mission has no stand-wild feature) makes both play and stop do nothing.
        if (m_StandWildAudio)
        {
            if (!m_ControlMgr.m_SoundMgr.F_IsPlayingSoundEff(m_StandWildAudio))
            {
                m_StandWildSource = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_StandWildAudio, false);
            }
        }
    }

    /// <summary>
    /// 停止站姿Wild音效
    /// </summary>
    private void StopStandWildEff()
    {
        if (m_StandWildAudio)
        {
            if (m_ControlMgr.m_SoundMgr.F_IsPlayingSoundEff(m_StandWildAudio) && m_StandWildSource != null)
            {
                m_StandWildSource.Stop();
            }
        }
    }

    /// <summary>
    /// 播放圣诞雪橇音效
    /// </summary>
    private void PlaySantaSleighEff()
    {
        if (m_SantaSleighAudio)
        {
            if (!m_ControlMgr.m_SoundMgr.F_IsPlayingSoundEff(m_SantaSleighAudio))
            {
                m_SantaSleighSource = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_SantaSleighAudio, false);
            }
        }
    }

    /// <summary>
    /// 停止圣诞雪橇音效
    /// </summary>
    private void StopSantaSleighEff()
    {
        if (m_SantaSleighAudio)
        {
            if (m_ControlMgr.m_SoundMgr.F_IsPlayingSoundEff(m_SantaSleighAudio) && m_SantaSleighSource != null)
            {
                m_SantaSleighSource.Stop();
            }
        }
    }

    #endregion

    #region 冰冻相关

    /// <summary>
    /// 冻结的类型
    /// </summary>
    private EM_IconBlockType m_BlockType;
    /// <summary>
    /// 冻结动画
    /// </summary>
    private GameObject m_BlockAnim;

    /// <summary>
    /// 通过这个接口创建冰冻动画
    /// </summary>
    /// <param name="NowType"></param>
    public void F_StartBlockIconAnim(EM_IconBlockType NowType)
    {
        // The block type is stored for ShowCombBox, which passes it to the animation script.
        m_BlockType = NowType;
        ShowCombBox();
    }

    /// <summary>
    /// 生成用于冰冻效果演出的动画
    /// </summary>
    private void ShowCombBox()
    {
        // The block animation sits 92 units left of and 92 units above the centre of the starting
        // cell, at z -21. It is destroyed by CleanBlockAnim on the next spin.
        Vector3 Pos = m_ControlMgr.m_DBMgr.m_RewardConfig.F_GetPosByIconIndex(m_ControlMgr.m_DBMgr.m_slotsDB.V_BlockStartIconIndex);
        Pos.x = Pos.x - 92f;
        Pos.y = Pos.y + 92f;
        Vector3 tmpPos = new Vector3(Pos.x, Pos.y, -21f);
        m_BlockAnim = (GameObject)Instantiate(CombBoxAnim_pre);
        m_BlockAnim.name = "block";
        m_BlockAnim.transform.parent = this.transform;
        m_BlockAnim.transform.localPosition = tmpPos;
        m_BlockAnim.transform.localScale = new Vector3(1f, 1f, 1f);
        // Without a CombBlockAnim_pre the object still appears but is not initialized.
        CombBlockAnim_pre tmpScript = m_BlockAnim.GetComponent<CombBlockAnim_pre>();
        if (tmpScript != null)
        {
            tmpScript.Init(m_BlockType);
        }
    }

    /// <summary>
    /// 用于清空冰冻动画
    /// </summary>
    private void CleanBlockAnim()
    {
        if (m_BlockAnim != null)
        {
            Destroy(m_BlockAnim);
            m_BlockAnim = null;
        }
    }
    #endregion

    #region 播放大图标的全局动画，和脚本BigIconAnim_pre联动
    /// <summary>
    /// 大图标动画的类型
    /// </summary>
    private EM_BigAdminType m_BigIconAnimType;
    /// <summary>
    /// 用于播放大图标动画的Obj
    /// </summary>
    private GameObject m_BigIconAnim;//播放大图标动画的Obj

    /// <summary>
    /// Caller to notify when the big-icon animation reports back through playBigIconAnimEnd.
    /// </summary>
    private GameObject m_BigIconAnimCallBackObj;
    private string m_BigIconAnimCallBackFun = string.Empty;

    /// <summary>
    /// 通过这个接口创建大图标动画
    /// </summary>
    /// <param name="NowType"></param>
    public void F_StartBigIconAnim(EM_BigAdminType NowType, GameObject backObj, string backFun)
    {
        // The callback is stored before creation, because the animation may report back through
        // SendMessage as soon as it finishes.
        m_BigIconAnimCallBackObj = backObj;
        m_BigIconAnimCallBackFun = backFun;
        m_BigIconAnimType = NowType;
        ShowBigIconAnim();
    }

    /// <summary>
    /// 在大图标位置生成大图标动画
    /// </summary>
    private void ShowBigIconAnim()
    {
        // Shifted left by half of V_RowPexL and up by half of V_RowPexW from the starting cell's
        // centre, at z -10.
        Vector3 Pos = m_ControlMgr.m_DBMgr.m_RewardConfig.F_GetPosByIconIndex(m_ControlMgr.m_DBMgr.m_slotsDB.V_BigIconAdminIndex);
        Pos.x = Pos.x - (m_ControlMgr.m_DBMgr.m_slotsDB.V_RowPexL / 2);
        Pos.y = Pos.y + (m_ControlMgr.m_DBMgr.m_slotsDB.V_RowPexW / 2);

        Vector3 tmpPos = new Vector3(Pos.x, Pos.y, -10f);
        m_BigIconAnim = (GameObject)Instantiate(BigIconAnim_pre);
        m_BigIconAnim.name = "BigIconAnim";
        m_BigIconAnim.transform.parent = this.transform;
        m_BigIconAnim.transform.localPosition = tmpPos;
        m_BigIconAnim.transform.localScale = new Vector3(1f, 1f, 1f);
        BigIconAnim_pre tmpScript = m_BigIconAnim.GetComponent<BigIconAnim_pre>();
        if (tmpScript != null)
        {
            // The animation script is given this GameObject and "playBigIconAnimEnd", so it can
            // call back by name when done.
            tmpScript.Init(m_BigIconAnimType, gameObject, "playBigIconAnimEnd");
        }
    }

    /// <summary>
    /// 播放大图标动画的回调
    /// </summary>
    private void playBigIconAnimEnd()
    {
        // Forwards completion to the caller first, then removes the animation and releases its
        // atlas entries.
        if (m_BigIconAnimCallBackObj != null)
        {
            m_BigIconAnimCallBackObj.SendMessage(m_BigIconAnimCallBackFun);
        }
        CleanBigIconAnim();
    }

    /// <summary>
    /// 删除大图标动画
    /// </summary>
    private void CleanBigIconAnim()
    {
        if (m_BigIconAnim != null)
        {
            Destroy(m_BigIconAnim);
            m_BigIconAnim = null;
            m_ControlMgr.m_AtlasMgr.F_DelResByTagetStr("BigIconAnim");
        }
    }
    #endregion

    #region 播放当前游戏的临时演出动画

    /// <summary>
    /// 视频结束的回调
    /// </summary>
    private GameObject m_MovieCallBackObj;
    /// <summary>
    /// Method name sent to m_MovieCallBackObj when the movie alert calls playMovieEnd.
    /// </summary>
    private string m_MovieCallBackFun = string.Empty;

    /// <summary>
    /// 播放视频的调用接口
    /// </summary>
    public void F_StartMoviePlay(GameObject backObj, string backFun)
    {
        // Nothing plays immediately. Update opens the movie after m_WaitMax seconds.
        m_MovieCallBackObj = backObj;
        m_MovieCallBackFun = backFun;
        m_IsWaitPlay = true;
    }



    /// <summary>
    /// Wait state read by Update: a flag, the elapsed time, and the one-second limit.
    /// </summary>
    private bool m_IsWaitPlay = false;
    private float m_WaitCount = 0f;
    private float m_WaitMax = 1f;

    /// <summary>
    /// 判断并开始播放视频
    /// </summary>
    private void CheckPlayMovieInfo()
    {
        // 播放冰块的临时演出动画
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.requireMovie.Contains(EM_PlayMovieTrigger.CombBlock))
        {
            // The movie is shown only for missions that require the CombBlock movie. Otherwise no
            // alert opens and the caller's callback is never sent.
            string tmpFileName = m_ControlMgr.m_DBMgr.m_slotsDB.V_CombBlockInfo.Same3x3;
            m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.PlayGameMovie, tmpFileName, gameObject, "playMovieEnd");
        }
    }

    /// <summary>
    /// 视频结束的回调函数
    /// </summary>
    private void playMovieEnd()
    {
        if (m_MovieCallBackObj != null)
        {
            m_MovieCallBackObj.SendMessage(m_MovieCallBackFun);
        }
    }
    #endregion

    #region 锁定Wild相关

    /// <summary>
    /// Runs on SpinEnd for missions with the freeLockWild style. It adds overlays for the newly
    /// locked cells and keeps the existing ones.
    /// </summary>
    private void CheckLockWild()
    {
        if (m_ControlMgr.m_DBMgr.m_slotsDB.F_IsExitsSlotsType(EM_SlotsGameStyle.freeLockWild))
        {
            int count = m_ControlMgr.m_DBMgr.m_slotsDB.V_LockWildIndex.Count;
            // An empty lock list clears every lock overlay, except for the two collect modes named
            // below, which keep them.
            if (count > 0)
            {
                for (int i = 0; i < count; i++)
                {
                    CreatLockWildObj(m_ControlMgr.m_DBMgr.m_slotsDB.V_LockWildIndex[i], RewardAnim_pre);
                }
            }
            else
            {
                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_ALLTopCollectName != "CollectWildTwo" && m_ControlMgr.m_DBMgr.m_slotsDB.V_ALLTopCollectName != "OnlyWildTwo")
                {
                    CleanAllLockWild();
                }
            }
        }
    }

    /// <summary>
    /// 动态生成锁定的Wild
    /// </summary>
    /// <param name="index"></param>
    /// <param name="preObj"></param>
    private void CreatLockWildObj(int index, GameObject preObj)
    {
        // Each cell gets at most one locked overlay. Cells already in the dictionary are skipped,
        // and no sound plays for them.
        if (!m_LockWildObj.ContainsKey(index))
        {
            PlayLockWildEffNew();

            Vector3 tmpPos = m_ControlMgr.m_DBMgr.m_RewardConfig.F_GetPosByIconIndex(index);
            GameObject tmpObj = (GameObject)Instantiate(preObj);
            tmpObj.name = "wildAnim_" + index;
            tmpObj.transform.parent = this.transform;
            tmpObj.transform.localPosition = tmpPos;
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotsIconNumLow.Count > 0 || m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotsIconNumHigh.Count > 0)
            {
                float addNum = 4 - m_ControlMgr.m_DBMgr.m_slotsDB.V_AddIconDList[index] * 0.001f - 0.2f;
                tmpObj.transform.localPosition = new Vector3(tmpObj.transform.localPosition.x, tmpObj.transform.localPosition.y, tmpObj.transform.localPosition.z + addNum);
            }
            tmpObj.transform.localScale = new Vector3(1f, 1f, 1f);

            // Keyed by cell index so that later spins can check for duplicates.
            m_LockWildObj.Add(index, tmpObj);
        }
    }

    /// <summary>
    /// 删除用于锁定的Wild
    /// </summary>
    private void CleanAllLockWild()
    {
        if (m_LockWildObj.Count > 0)
        {
            foreach (KeyValuePair<int, GameObject> kvp in m_LockWildObj)
            {
                Destroy(kvp.Value);
            }
            m_LockWildObj.Clear();
            // Releases the atlas resources tagged "lockWild" after the objects are gone.
            m_ControlMgr.m_AtlasMgr.F_DelResByTagetStr("lockWild");
        }
    }

    /// <summary>
    /// Static, so every SlotsRewardMgr instance shares it, and entries outlive the component until
    /// CleanAllLockWild runs.
    /// </summary>
    public static Dictionary<int, GameObject> m_LockWildObj = new Dictionary<int, GameObject>();
    #endregion

    #region 锁定图标专用

    /// <summary>
    /// Same pattern as CheckLockWild, but for every mission: it adds overlays for listed cells and
    /// clears them all when the list is empty.
    /// </summary>
    private void CheckLockIcon()
    {
        int count = m_ControlMgr.m_DBMgr.m_slotsDB.V_LockIconIndex.Count;
        if (count > 0)
        {
            for (int i = 0; i < count; i++)
            {
                CreatLockIconObj(m_ControlMgr.m_DBMgr.m_slotsDB.V_LockIconIndex[i]);
            }
        }
        else
        {
            CleanAllLockIcon();
        }
    }

    /// <summary>
    /// 动态生成锁定的Icon
    /// </summary>
    /// <param name="index"></param>
    private void CreatLockIconObj(int index)
    {
        // One locked icon per cell. It shows the symbol currently at that cell, as read from the
        // DB.
        if (!m_LockIconObj.ContainsKey(index))
        {
            Vector3 tmpPos = m_ControlMgr.m_DBMgr.m_RewardConfig.F_GetPosByIconIndex(index);
            string iconName = m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconByIndex(index);
            GameObject tmpObj = (GameObject)Instantiate(LockIcon_pre);
            tmpObj.name = "IconAnim_" + index;
            tmpObj.transform.parent = this.transform;
            tmpObj.transform.localPosition = tmpPos;
            LockIcon_pre tmpScript = tmpObj.GetComponent<LockIcon_pre>();
            if (tmpScript != null)
            {
                tmpScript.InitLockIcon(iconName);
            }
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotsIconNumLow.Count > 0 || m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotsIconNumHigh.Count > 0)
            {
                float addNum = 4 - m_ControlMgr.m_DBMgr.m_slotsDB.V_AddIconDList[index] * 0.001f - 0.2f;
                tmpObj.transform.localPosition = new Vector3(tmpObj.transform.localPosition.x, tmpObj.transform.localPosition.y, tmpObj.transform.localPosition.z + addNum);
            }
            tmpObj.transform.localScale = new Vector3(1f, 1f, 1f);
            m_LockIconObj.Add(index, tmpObj);
        }
    }

    /// <summary>
    /// 删除用于锁定的Icon
    /// </summary>
    private void CleanAllLockIcon()
    {
        if (m_LockIconObj.Count > 0)
        {
            foreach (KeyValuePair<int, GameObject> kvp in m_LockIconObj)
            {
                Destroy(kvp.Value);
            }

            m_LockIconObj.Clear();
        }
    }
    /// <summary>
    /// Instance-level, unlike m_LockWildObj, so locked icons belong to this component only.
    /// </summary>
    private Dictionary<int, GameObject> m_LockIconObj = new Dictionary<int, GameObject>();
    #endregion

    #region 第一个Free Spin出现大一号的Wild
    public GameObject FreeSpinBigWildPre;
    /// <summary>
    /// Holds only the most recent big wild made by CreateFreeSpinBigWild. A second call replaces
    /// the reference without destroying the first object.
    /// </summary>
    GameObject FreeSpinBigWildObj;

    /// <summary>
    /// Lock big wilds keyed by zero-based column. They are separate from FreeSpinBigWildObj and are
    /// removed one at a time by DestoryLockBigWild.
    /// </summary>
    public Dictionary<int, GameObject> BigWildObjDic = new Dictionary<int, GameObject>();

    /// <summary>
    /// RowNum is one-based here: 3 reads V_AddIconEachRow[2]. Only x follows the column; y is fixed
    /// at 62 and z at -3.
    /// </summary>
    public void CreateFreeSpinBigWild(int RowNum)
    {
        int IndexPos = m_ControlMgr.m_DBMgr.m_slotsDB.V_AddIconEachRow[RowNum - 1];

        Vector3 Pos = m_ControlMgr.m_DBMgr.m_RewardConfig.F_GetPosByIconIndex(IndexPos);

        FreeSpinBigWildObj = (GameObject)Instantiate(FreeSpinBigWildPre);
        FreeSpinBigWildObj.transform.parent = this.transform;
        FreeSpinBigWildObj.transform.localPosition = new Vector3(Pos.x, 62f, -3f);
        FreeSpinBigWildObj.transform.localScale = new Vector3(1, 1, 1);
        BigRankWildAnim_pre tmpScript = FreeSpinBigWildObj.GetComponent<BigRankWildAnim_pre>();
        if (tmpScript != null)
        {
            // Initialized with the value 1. If the script is missing, the object stays in the
            // scene and an error is logged.
            tmpScript.InitBigRankWildAnim(1);
        }
        else
        {
            Debug.LogError("没有找到standWild动画");
        }
    }

    /// <summary>
    /// Destroys only the object referenced by FreeSpinBigWildObj.
    /// </summary>
    private void DestoryFreeSpinBigWild()
    {
        if (FreeSpinBigWildObj != null)
        {
            Destroy(FreeSpinBigWildObj.gameObject);
            FreeSpinBigWildObj = null;
        }
    }

    /// <summary>
    /// indexPos is zero-based, unlike CreateFreeSpinBigWild. A column that already has a lock big
    /// wild is ignored.
    /// </summary>
    public void CreateLockBigWild(int indexPos)
    {
        if (BigWildObjDic.ContainsKey(indexPos))
        {
            return;
        }

        int IndexPos = m_ControlMgr.m_DBMgr.m_slotsDB.V_AddIconEachRow[indexPos];
        Vector3 Pos = m_ControlMgr.m_DBMgr.m_RewardConfig.F_GetPosByIconIndex(IndexPos);

        // This local variable hides the field of the same name, so DestoryFreeSpinBigWild never
        // removes lock big wilds.
        GameObject FreeSpinBigWildObj = (GameObject)Instantiate(FreeSpinBigWildPre);
        FreeSpinBigWildObj.transform.parent = this.transform;
        FreeSpinBigWildObj.transform.localPosition = new Vector3(Pos.x, 62f, -3f);
        // Stretched to 1.015 on y, unlike the free-spin big wild.
        FreeSpinBigWildObj.transform.localScale = new Vector3(1f, 1.015f, 1f);
        BigRankWildAnim_pre tmpScript = FreeSpinBigWildObj.GetComponent<BigRankWildAnim_pre>();
        // Recorded before initialization, so the column counts as occupied even if the script is
        // missing.
        BigWildObjDic.Add(indexPos, FreeSpinBigWildObj);
        if (tmpScript != null)
        {
            // SetDeep runs before InitBigRankWildAnim.
            tmpScript.SetDeep(indexPos);
            tmpScript.InitBigRankWildAnim(1);
        }
        else
        {
            Debug.LogError("没有找到standWild动画");
        }
    }
    /// <summary>
    /// Unknown columns are ignored.
    /// </summary>
    public void DestoryLockBigWild(int indexPos)
    {
        if (BigWildObjDic.ContainsKey(indexPos))
        {
            Destroy(BigWildObjDic[indexPos]);
            BigWildObjDic.Remove(indexPos);
        }
    }
    #endregion

    #region 背景控制【背景图片、滚动条背景、Slot显示滚动数量】

    /// <summary>
    /// 进入FreeSpin时切换背景和Jackpot显示
    /// </summary>
    void CheckNeedChangeBG()
    {
        //静态Sticky Wild
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinBigWild != 0 && m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum > 0)
        {
            // The big wild for free spins is created only while free spins remain. Its one-based
            // column comes from V_FreeSpinBigWild.
            CreateFreeSpinBigWild(m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinBigWild);
        }

        // Jackpot panel types 0 and 1 (unless V_FlyWildRankNum is 2) use SetAllJackpotStatus3. All
        // others use SetAllJackpotStatus2. ResetSlotRes mirrors this test with true.
        if ((m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.AllJackPotPanelType == 1 || m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.AllJackPotPanelType == 0) && m_ControlMgr.m_DBMgr.m_slotsDB.V_FlyWildRankNum != 2)
        {
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum > 0)
            {
                SlotsAndReward.SetAllJackpotStatus3(false);
            }
        }
        else
        {
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum > 0)
            {
                SlotsAndReward.SetAllJackpotStatus2(false);
            }
        }

        // Single-jackpot missions, and all-jackpot missions on panel type 1, also toggle
        // SetAllJackpotStatus.
        if ((m_ControlMgr.m_DBMgr.m_slotsDB.V_OneJackPotName == "OneJackPot") || ((m_ControlMgr.m_DBMgr.m_slotsDB.V_ALLjackPotName == "ALLjackPot") && (m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.AllJackPotPanelType == 1)))
        {
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum > 0)
            {
                SlotsAndReward.SetAllJackpotStatus(false);
            }
        }

        // 更换Slots的背景图
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinResName != string.Empty && m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum > 0)
        {
            string allNeedMissionName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
            Texture2D tmpBGTexture = null;
            // Prefers "freeSlot2" and falls back to "freeSlot". ResetSlotRes restores "slots3",
            // "slots2" or "slots", in that order.
            tmpBGTexture = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(allNeedMissionName, "freeSlot2");
            if (tmpBGTexture == null)
            {
                tmpBGTexture = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(allNeedMissionName, "freeSlot");
            }
            m_ControlMgr.m_AtlasMgr.F_ChangeImageTexture(BackGroundImg, tmpBGTexture);

            // Refreshes the reel icons and the front sprites so that they redraw against the new
            // texture.
            RefrushOtherImg();
            // The scale is reapplied after every swap, so textures of any size fill 1560 x 1000.
            BackGroundImg.transform.localScale = new Vector3(1560, 1000, 0);
        }

        // 更换背景光
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinResNameEff != string.Empty && m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum > 0)
        {
            // V_FreeSpinResNameEff is parsed as an index into BackGroundEff. A non-number throws,
            // and an out-of-range number throws IndexOutOfRangeException.
            BackGroundEff[int.Parse(m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinResNameEff)].SetActive(true);
        }
    }

    /// <summary>
    /// FreeSpin结束时恢复背景和Jackpot显示
    /// </summary>
    private void ResetSlotRes()
    {
        // Acts only when no free spins remain, so a Parameter1 other than "0" that arrives while
        // spins are left changes nothing.
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinBigWild != 0 && m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum <= 0)
        {
            DestoryFreeSpinBigWild();
        }

        if ((m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.AllJackPotPanelType == 1 || m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.AllJackPotPanelType == 0) && m_ControlMgr.m_DBMgr.m_slotsDB.V_FlyWildRankNum != 2)
        {
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum <= 0)
            {
                SlotsAndReward.SetAllJackpotStatus3(true);
            }
        }
        else
        {
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum <= 0)
            {
                SlotsAndReward.SetAllJackpotStatus2(true);
            }
        }

        if ((m_ControlMgr.m_DBMgr.m_slotsDB.V_OneJackPotName == "OneJackPot") || ((m_ControlMgr.m_DBMgr.m_slotsDB.V_ALLjackPotName == "ALLjackPot") && (m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.AllJackPotPanelType == 1)))
        {
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum <= 0)
            {
                SlotsAndReward.SetAllJackpotStatus(true);
            }
        }

        // 更换Slots的背景图
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinResName != string.Empty && m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum <= 0)
        {
            string allNeedMissionName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
            Texture2D tmpBGTexture = null;
            // The three fallbacks let missions ship any one of these texture names.
            tmpBGTexture = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(allNeedMissionName, "slots3");
            if (tmpBGTexture == null)
            {
                tmpBGTexture = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(allNeedMissionName, "slots2");
                if (tmpBGTexture == null)
                {
                    tmpBGTexture = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(allNeedMissionName, "slots");
                }
            }
            m_ControlMgr.m_AtlasMgr.F_ChangeImageTexture(BackGroundImg, tmpBGTexture);

            RefrushOtherImg();
            BackGroundImg.transform.localScale = new Vector3(1560, 1000, 0);
        }

        // 更换背景光
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinResNameEff != string.Empty && m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum <= 0)
        {
            // Turns off the same effect index that CheckNeedChangeBG turned on.
            BackGroundEff[int.Parse(m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinResNameEff)].SetActive(false);
        }
    }

    /// <summary>
    /// 刷新滚动条背景文字
    /// </summary>
    private void RefrushOtherImg()
    {
        // Used after both background swaps.
        Slot5_3Obj.F_RefrushAllIcon();
        FontGroundImg.MarkAsChangedLite();
        UpFontImg.MarkAsChangedLite();
        DownFontImg.MarkAsChangedLite();
    }
    #endregion

    /// <summary>
    /// 播放站姿Wild动画
    /// </summary>
    public void F_PlayStandWildAnim(GameObject backObj, string backFun)
    {
        // Shares the callback slot with the circle and change-wild flows. The end delay is raised
        // first, so the caller is called back two seconds after the stand wilds appear.
        m_CallBackObj = backObj;
        m_CallBackFun = backFun;
        m_IfEndDelay = true;

        CreateStandWildAnim();
    }

    /// <summary>
    /// Prefabs used by CreateStandWildObj and CreateIconStand.
    /// </summary>
    public GameObject StandWildAnim_pre;
    public GameObject StandIconAnim_pre;

    /// <summary>
    /// 存储当前生成的站姿Wild动画
    /// </summary>
    private List<GameObject> StandWildList = new List<GameObject>();
    /// <summary>
    /// Stand icons are cleared with the stand wilds in CleanAllStandAnimObj.
    /// </summary>
    private List<GameObject> StandIconList = new List<GameObject>();
    /// <summary>
    /// Remembers which cells already show a stand wild during locked free spins, so that repeated
    /// positions are not created twice.
    /// </summary>
    private List<int> StandWildLock = new List<int>(); // 用来保存wild的位置，和之后的位置做对比，一样的话则继续保留，不一样就销毁掉	

    /// <summary>
    /// 处理站姿Wild
    /// </summary>
    private void CreateStandWildAnim()
    {
        // Reads V_StandWildPos as a comma list of cell indices. The string must be non-empty and
        // numeric, because Split on "" yields one empty item and int.Parse rejects it.
        PlayStandWildEff();

        string tmpPos2 = string.Empty;
        string[] tmpPosArr1 = m_ControlMgr.m_DBMgr.m_slotsDB.V_StandWildPos.Split(',');
        // In normal play without a lone big icon, each call shows only the first position. For
        // "3,9,12" it creates cell 3 and writes "9,12" back, so the next call shows 9. A single
        // entry leaves an empty string.
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_LoneIconIcon == string.Empty && (!m_ControlMgr.m_DBMgr.m_slotsDB.V_InFreeSpin))
        {
            for (int i = 0; i < tmpPosArr1.Length; i++)
            {
                // Rebuilds the remainder without the first item, keeping the commas between the
                // items that are left.
                if (i > 0)
                {
                    tmpPos2 += tmpPosArr1[i];
                    if (i < (tmpPosArr1.Length - 1))
                    {
                        tmpPos2 += ",";
                    }
                }
            }

            CreateStandWildObj(int.Parse(tmpPosArr1[0]));
            m_ControlMgr.m_DBMgr.m_slotsDB.V_StartStandWildPos = tmpPos2;
            m_ControlMgr.m_DBMgr.m_slotsDB.V_StandWildPos = tmpPos2;
        }
        else
        {
            // In free spins or with a lone icon, all positions appear at once. With locking, cells
            // already in StandWildLock are skipped.
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_StandWildLock)
            {
                for (int i = 0; i < tmpPosArr1.Length; i++)
                {
                    int tmpIndex = int.Parse(tmpPosArr1[i]);
                    if (!StandWildLock.Contains(tmpIndex))
                    {
                        CreateStandWildObj(tmpIndex);
                        StandWildLock.Add(tmpIndex);
                    }
                }
            }
            else
            {
                for (int i = 0; i < tmpPosArr1.Length; i++)
                {
                    CreateStandWildObj(int.Parse(tmpPosArr1[i]));
                }
            }

            // Both position strings are emptied, because every listed position was handled in this
            // call.
            m_ControlMgr.m_DBMgr.m_slotsDB.V_StartStandWildPos = string.Empty;
            m_ControlMgr.m_DBMgr.m_slotsDB.V_StandWildPos = string.Empty;
        }
    }


    /// <summary>
    /// 站姿WildIcon接口
    /// </summary>
    /// <param name="pos"></param> 
    public void CreateIconStand(int pos,string AnimName)
    {
        // Public entry for a stand icon at one cell. It is drawn at z -13, and the named animation
        // is passed to its RewardAnim256_pre.
        Vector3 tmpPos = m_ControlMgr.m_DBMgr.m_RewardConfig.F_GetPosByIconIndex(pos);
        GameObject obj = (GameObject)Instantiate(StandIconAnim_pre);
        obj.name = "StandIcon_" + pos;
        obj.transform.parent = transform;
        obj.transform.localPosition = new Vector3(tmpPos.x, tmpPos.y, -13f);
        obj.transform.localScale = new Vector3(1, 1, 1);
        RewardAnim256_pre tmpScript = obj.GetComponent<RewardAnim256_pre>();
        if (tmpScript != null)
        {
            tmpScript.InitRewardAnim(AnimName);
        }
        else
        {
            Debuger.LogError("没有找到standWild动画");
        }
        // Tracked even when the script is missing, so CleanAllStandAnimObj still removes it.
        StandIconList.Add(obj);
    }


    /// <summary>
    /// 生成站姿Wild动画
    /// </summary>
    /// <param name="pos">Row位置</param>
    private void CreateStandWildObj(int pos)
    {
        // The symbol number and column are read before creation and passed to the stand-wild
        // script.
        Vector3 tmpPos = m_ControlMgr.m_DBMgr.m_RewardConfig.F_GetPosByIconIndex(pos);
        int tmpIconNum = m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconIntByIndex(pos);
        int tmpRowNum = m_ControlMgr.m_DBMgr.m_slotsDB.F_GetRowNum(pos);

        GameObject obj = (GameObject)Instantiate(StandWildAnim_pre);
        obj.name = "StandWild_" + pos;
        obj.transform.parent = transform;

        // With a lone big icon, y centres on the big icon in that column: posY = y of the column's
        // first added cell + V_RowPexW * (start - 1 + ((icons % 2) - 1) * 0.5). With 3 icons the
        // last term is 0, and with 4 it is -0.5.
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_LoneIconIcon != string.Empty)
        {
            int tmpLoneIconIndexInRow = m_ControlMgr.m_DBMgr.m_slotsDB.F_GetExitsBigIconStartByRow(tmpRowNum);
            float posY = 0f;
            Vector3 pos1 = m_ControlMgr.m_DBMgr.m_RewardConfig.F_GetPosByIconIndex(m_ControlMgr.m_DBMgr.m_slotsDB.V_AddIconEachRow[tmpRowNum]);
            posY = pos1.y + m_ControlMgr.m_DBMgr.m_slotsDB.V_RowPexW * (tmpLoneIconIndexInRow - 1 + (((float)m_ControlMgr.m_DBMgr.m_slotsDB.V_IconEachRow[tmpRowNum] % 2 - 1f) * 0.5f));
            obj.transform.localPosition = new Vector3(tmpPos.x, posY, -13f);
        }
        else
        {
            // Without a lone icon, every stand wild sits at the fixed height 57.
            obj.transform.localPosition = new Vector3(tmpPos.x, 57f, -13f);
        }

        obj.transform.localScale = new Vector3(1f, 1f, 1f);
        StandWildAnim_pre tmpScript = obj.GetComponent<StandWildAnim_pre>();
        if (tmpScript != null)
        {
            tmpScript.F_Init(this, tmpRowNum, tmpIconNum);
        }
        else
        {
            Debuger.LogError("没有找到standWild动画");
        }

        // Added to StandWildList whether or not its script initialized.
        StandWildList.Add(obj);
    }

    /// <summary>
    /// 销毁所有StandWild动画
    /// </summary>
    private void CleanAllStandAnimObj()
    {
        // The stand-wild sound is stopped before the objects go, and the "StandWild" atlas entries
        // are released.
        if (StandWildList.Count > 0)
        {
            StopStandWildEff();
            for (int i = 0; i < StandWildList.Count; i++)
            {
                Destroy(StandWildList[i]);
            }
            StandWildList.Clear();
            m_ControlMgr.m_AtlasMgr.F_DelResByTagetStr("StandWild");
        }

        if (StandIconList.Count > 0)
        {
            StopStandWildEff();
            for (int i = 0; i < StandIconList.Count; i++)
            {
                Destroy(StandIconList[i]);
            }
            StandIconList.Clear();
        }
    }

    #region 播放JackPot触发动画
    /// <summary>
    /// JackPot动画回调
    /// </summary>
    void EndJackPot()
    {
        // JackPotScp is set only when the JackPot bar was created, so a stray call with nothing
        // created neither calls back nor destroys anything.
        if (JackPotScp != null)
        {
            if (m_JackPotCallBackObj != null)
            {
                m_JackPotCallBackObj.SendMessage(m_JackPotCallBackFun);
            }

            Destroy(JackPotScp.gameObject);
        }
    }
    /// <summary>
    /// Each feature block below (JackPot, Dragons, HotSymbol, PositionBonus, CompassWild, NtoNWild,
    /// IconWild, BigRankWild, Reveal, WildProp, MiddleBigIcon) follows one pattern. F_Play...
    /// stores the caller, creates the prefab at the panel origin at z -1 and passes this GameObject
    /// to Init. The End... method it later calls by name forwards to the caller.
    /// </summary>
    public GameObject JackPotMainPre;
    private JackPotMain_pre JackPotScp;

    private GameObject m_JackPotCallBackObj = null;
    private string m_JackPotCallBackFun = string.Empty;
    /// <summary>
    /// 播放JackPot动画
    /// </summary>
    public void F_PlayJackPot(GameObject backObj, string backFun)
    {
        m_JackPotCallBackObj = backObj;
        m_JackPotCallBackFun = backFun;
        CreateJackPotMain();
    }

    /// <summary>
    /// 创建JackPot动画
    /// </summary>
    private void CreateJackPotMain()
    {
        // Only missions whose bar name is "JackPotBar" create the animation. For others nothing
        // plays and the caller is never called back.
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_JackPotBarName == "JackPotBar")
        {
            GameObject tmpObj = (GameObject)Instantiate(JackPotMainPre);
            tmpObj.name = "JackPot";
            tmpObj.transform.parent = this.transform;
            tmpObj.transform.localPosition = new Vector3(0f, 0f, -1f);
            tmpObj.transform.localScale = new Vector3(1f, 1f, 1f);
            JackPotScp = tmpObj.GetComponent<JackPotMain_pre>();

            if (JackPotScp != null)
            {
                JackPotScp.Init(this.gameObject);
            }
            else
            {
                Debuger.LogError("没有找到JackPot动画");
            }
        }
    }

    #endregion

    #region 播放Dragons触发动画
    /// <summary>
    /// Dragons动画回调
    /// </summary>
    void EndDragons()
    {
        if (DragonsScp != null)
        {
            if (m_DragonsCallBackObj != null)
            {
                m_DragonsCallBackObj.SendMessage(m_DragonsCallBackFun);
            }

            Destroy(DragonsScp.gameObject);
        }
    }
    public GameObject DragonsMainPre;
    private DragonsMain_pre DragonsScp;

    private GameObject m_DragonsCallBackObj = null;
    private string m_DragonsCallBackFun = string.Empty;
    /// <summary>
    /// 播放Dragons动画
    /// </summary>
    public void F_PlayDragons(GameObject backObj, string backFun)
    {
        m_DragonsCallBackObj = backObj;
        m_DragonsCallBackFun = backFun;
        CreateDragonsMain();
    }

    /// <summary>
    /// 创建Dragons动画
    /// </summary>
    private void CreateDragonsMain()
    {
        // Same gate as JackPot: only "DragonsBar" missions get the animation and the callback.
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_DragonsBarName == "DragonsBar")
        {
            GameObject tmpObj = (GameObject)Instantiate(DragonsMainPre);
            tmpObj.name = "Dragons";
            tmpObj.transform.parent = this.transform;
            tmpObj.transform.localPosition = new Vector3(0f, 0f, -1f);
            tmpObj.transform.localScale = new Vector3(1f, 1f, 1f);
            DragonsScp = tmpObj.GetComponent<DragonsMain_pre>();

            if (DragonsScp != null)
            {
                DragonsScp.Init(this.gameObject);
            }
            else
            {
                Debuger.LogError("没有找到Dragons动画");
            }
        }
    }
    #endregion

    #region 重转动画
    /// <summary>
    /// The two labels show the remaining respin count (2 or 1) after the first respin step.
    /// EndRespin hides them.
    /// </summary>
    public GameObject ReSpinLabObj1;
    public GameObject ReSpinLabObj2;
    public GameObject RespinMainPre;
    public GameObject[] RespinMainPreEff;
    GameObject m_RespinCallBackObj = null;
    string m_RespinCallBackFun = string.Empty;
    /// <summary>
    /// The flags make FirstEndRespin and EndRespin act once for each CreateRespinMain call, however
    /// often the respin scripts call back.
    /// </summary>
    private bool m_OnceEnd = false;
    private bool m_OnceEnd2 = false;
    private bool m_IfSpin = false;
    private AudioClip m_RespinAudio;
    private AudioSource m_RespinSource;
    /// <summary>
    /// Respin overlays keyed by cell index. A repeated index restarts the existing ones instead of
    /// creating a new overlay.
    /// </summary>
    private Dictionary<int, GameObject> m_RespinObj = new Dictionary<int, GameObject>();

    /// <summary>
    /// The trigger clip is loaded once and cached. A mission without it leaves the field null.
    /// </summary>
    void initRespinSound()
    {
        if (m_RespinAudio == null)
        {
            string allNeedMissionName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
            if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(allNeedMissionName, "RespinTrigger") != null)
            {
                m_RespinAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(allNeedMissionName, "RespinTrigger");
            }
        }
    }
    void PlayRespinSound()
    {
        // Skipped when sound effects are Off.
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != (int)EM_SwitchStyle.Off)
        {
            m_RespinSource = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_RespinAudio, false);
        }
    }
    void StopRespinSound()
    {
        if (m_RespinSource != null && m_RespinSource.isPlaying == true)
        {
            m_RespinSource.Stop();
        }
    }

    /// <summary>
    /// IfSpin picks the data source: the current spin's V_RespinAnim (and a Respin "1" event), or
    /// the mission's preset RespinAnim.
    /// </summary>
    public void F_PlayRespin(GameObject backObj, string backFun, bool IfSpin)
    {
        m_IfSpin = IfSpin;
        m_RespinCallBackObj = backObj;
        m_RespinCallBackFun = backFun;
        // The overlays are created before the trigger sound is loaded and played.
        CreateRespinMain();

        initRespinSound();
        PlayRespinSound();
    }

    private void CreateRespinMain()
    {
        // V_Respin "0" means no extra effect. Otherwise it is a one-based index into
        // RespinMainPreEff: "2" uses slot 1.
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_Respin != "0")
        {
            GameObject obj = (GameObject)Instantiate(RespinMainPreEff[int.Parse(m_ControlMgr.m_DBMgr.m_slotsDB.V_Respin) - 1]);
            obj.name = "wildAnimEff_";
            obj.transform.parent = this.transform;
            obj.transform.localPosition = Vector3.zero;
            obj.transform.localScale = new Vector3(1f, 1f, 1f);
            if (m_SantaSleighAudio == null)
            {
                string allNeedMissionName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
                m_SantaSleighAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(allNeedMissionName, "SantaSleigh");
            }
            // The sleigh sound follows two seconds later through Update.
            m_IfEndDelay2 = true;
        }

        Dictionary<int, List<int>> tmpNowRespinAnim = new Dictionary<int, List<int>>();
        // Announces the respin to other listeners before the overlays appear. CleanAllRespin later
        // sends "0".
        if (m_IfSpin)
        {
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.Respin, "1", null);
            tmpNowRespinAnim = m_ControlMgr.m_DBMgr.m_slotsDB.V_RespinAnim;
        }
        else
        {
            tmpNowRespinAnim = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.RespinAnim;
        }

        // Maps each symbol to its cells. Every cell gets an overlay that shows that symbol.
        foreach (int icon in tmpNowRespinAnim.Keys)
        {
            foreach (int index in tmpNowRespinAnim[icon])
            {
                CreatRespinObj(index, icon, RespinMainPre);
            }
        }

        // Arms the one-time end handlers for this respin.
        m_OnceEnd = true;
        m_OnceEnd2 = true;
    }

    /// <summary>
    /// 动态生成重转动画
    /// </summary>
    /// <param name="index"></param>
    /// <param name="preObj"></param>
    private void CreatRespinObj(int index, int icon, GameObject preObj)
    {
        // A cell that already has an overlay does not get a second one. Instead every tracked
        // overlay restarts its animation through StartAdmin, which throws if one lacks
        // RespinMain_pre.
        if (!m_RespinObj.ContainsKey(index))
        {
            Vector3 tmpPos = m_ControlMgr.m_DBMgr.m_RewardConfig.F_GetPosByIconIndex(index);
            GameObject tmpObj = (GameObject)Instantiate(preObj);
            tmpObj.name = "wildAnim_" + index;
            tmpObj.transform.parent = this.transform;
            tmpObj.transform.localPosition = tmpPos;
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotsIconNumLow.Count > 0 || m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotsIconNumHigh.Count > 0)
            {
                Debuger.Log("wildAnim_" + index);
                // Uses the same z offset formula as CreatWildObj: 4 - V_AddIconDList[index] *
                // 0.001 - 0.2.
                float addNum = 4 - m_ControlMgr.m_DBMgr.m_slotsDB.V_AddIconDList[index] * 0.001f -0.2f;
                tmpObj.transform.localPosition = new Vector3(tmpObj.transform.localPosition.x, tmpObj.transform.localPosition.y, tmpObj.transform.localPosition.z + addNum);
            }
            tmpObj.transform.localScale = new Vector3(1f, 1f, 1f);

            RespinMain_pre tmpScript = tmpObj.GetComponent<RespinMain_pre>();
            if (tmpScript != null)
            {
                // The overlay script gets the symbol and this GameObject, so it can call
                // FirstEndRespin and EndRespin by name.
                tmpScript.Init(icon, this.gameObject);
            }

            m_RespinObj.Add(index, tmpObj);
        }
        else
        {
            foreach (int key in m_RespinObj.Keys)
            {
                m_RespinObj[key].GetComponent<RespinMain_pre>().StartAdmin();
            }
        }
    }

    /// <summary>
    /// 删除所有重转动画
    /// </summary>
    public void CleanAllRespin()
    {
        // Destroys the overlays and releases both atlas tags, then always sends Respin "0", even
        // when nothing was shown.
        if (m_RespinObj.Count > 0)
        {
            foreach (KeyValuePair<int, GameObject> kvp in m_RespinObj)
            {
                Destroy(kvp.Value);
            }
            m_RespinObj.Clear();
            m_ControlMgr.m_AtlasMgr.F_DelResByTagetStr("lockWild");
            m_ControlMgr.m_AtlasMgr.F_DelResByTagetStr("Respin");
        }

        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.Respin, "0", null);
    }

    /// <summary>
    /// The first call after CreateRespinMain sets up the counters and labels. Later calls do
    /// nothing until the next respin.
    /// </summary>
    void FirstEndRespin()
    {
        // 重转次数
        if (m_OnceEnd2)
        {
            // For a preset respin the counts are copied from the mission. For a spin respin they
            // are already in the DB.
            if (!m_IfSpin)
            {
                m_ControlMgr.m_DBMgr.m_slotsDB.V_RespinNum = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.RespinNum;
                m_ControlMgr.m_DBMgr.m_slotsDB.V_RespinAll = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.RespinAll;
            }

            m_OnceEnd2 = false;
            // Only counts 2 and 1 have labels. Other counts show none.
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_RespinNum == 2)
            {
                ReSpinLabObj1.SetActive(true);
            }
            else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_RespinNum == 1)
            {
                ReSpinLabObj2.SetActive(true);
            }
        }
    }

    void EndRespin()
    {
        // Hides both labels, calls the caller once and stops the trigger sound. Further calls do
        // nothing until CreateRespinMain runs again.
        if (m_OnceEnd)
        {
            ReSpinLabObj1.SetActive(false);
            ReSpinLabObj2.SetActive(false);

            m_OnceEnd = false;
            if (m_RespinCallBackObj != null)
            {
                m_RespinCallBackObj.SendMessage(m_RespinCallBackFun);
            }

            StopRespinSound();

        }
    }
    #endregion

    #region HotSymbol动画
    public GameObject HotSymbolMainPre;
    private HotSymbolMain_pre HotSymbolScp;
    private GameObject m_HotSymbolCallBackObj = null;
    private string m_HotSymbolCallBackFun = string.Empty;
    /// <summary>
    /// 播放HotSymbol动画
    /// </summary>
    public void F_PlayHotSymbol(GameObject backObj, string backFun)
    {
        m_HotSymbolCallBackObj = backObj;
        m_HotSymbolCallBackFun = backFun;
        CreateHotSymbolMain();
    }

    /// <summary>
    /// 创建HotSymbol动画
    /// </summary>
    private void CreateHotSymbolMain()
    {
        // Each call creates a new HotSymbol object and replaces HotSymbolScp. Only the latest one
        // is destroyed by EndHotSymbol.
        GameObject tmpObj = (GameObject)Instantiate(HotSymbolMainPre);
        tmpObj.name = "HotSymbol";
        tmpObj.transform.parent = this.transform;
        tmpObj.transform.localPosition = new Vector3(0f, 0f, -1f);
        tmpObj.transform.localScale = new Vector3(1f, 1f, 1f);
        HotSymbolScp = tmpObj.GetComponent<HotSymbolMain_pre>();

        if (HotSymbolScp != null)
        {
            HotSymbolScp.Init(this.gameObject);
        }
        else
        {
            Debuger.LogError("没有找到HotSymbol动画");
        }
    }

    /// <summary>
    /// HotSymbol动画回调
    /// </summary>
    void EndHotSymbol()
    {
        if (m_HotSymbolCallBackObj != null)
        {
            m_HotSymbolCallBackObj.SendMessage(m_HotSymbolCallBackFun);
        }
        // Throws if the script was missing at creation, because HotSymbolScp is then null.
        Destroy(HotSymbolScp.gameObject);
    }
    #endregion

    #region PositionBonus动画
    public GameObject PositionBonusMainPre;
    private PositionBonusMain_pre PositionBonusScp;
    private GameObject m_PositionBonusCallBackObj = null;
    private string m_PositionBonusCallBackFun = string.Empty;
    /// <summary>
    /// 播放PositionBonus动画
    /// </summary>
    public void F_PlayPositionBonus(GameObject backObj, string backFun)
    {
        m_PositionBonusCallBackObj = backObj;
        m_PositionBonusCallBackFun = backFun;
        CreatePositionBonusMain();
    }

    /// <summary>
    /// 创建PositionBonus动画
    /// </summary>
    private void CreatePositionBonusMain()
    {
        // Same create-and-init pattern. EndPositionBonus destroys the object after the callback.
        GameObject tmpObj = (GameObject)Instantiate(PositionBonusMainPre);
        tmpObj.name = "PositionBonus";
        tmpObj.transform.parent = this.transform;
        tmpObj.transform.localPosition = new Vector3(0f, 0f, -1f);
        tmpObj.transform.localScale = new Vector3(1f, 1f, 1f);
        PositionBonusScp = tmpObj.GetComponent<PositionBonusMain_pre>();

        if (PositionBonusScp != null)
        {
            PositionBonusScp.Init(this.gameObject);
        }
        else
        {
            Debuger.LogError("没有找到PositionBonus动画");
        }
    }

    /// <summary>
    /// PositionBonus动画回调
    /// </summary>
    void EndPositionBonus()
    {
        if (m_PositionBonusCallBackObj != null)
        {
            m_PositionBonusCallBackObj.SendMessage(m_PositionBonusCallBackFun);
        }

        Destroy(PositionBonusScp.gameObject);
    }
    #endregion

    #region CompassWild动画

    public GameObject CompassWildMainPre;
    private CompassWildMain_pre CompassWildScp;
    private GameObject m_CompassWildCallBackObj = null;
    private string m_CompassWildCallBackFun = string.Empty;
    /// <summary>
    /// 播放CompassWild动画
    /// </summary>
    public void F_PlayCompassWild(GameObject backObj, string backFun)
    {
        // The caller is stored before the object is created, so the callback is ready whenever the
        // animation finishes.
        m_CompassWildCallBackObj = backObj;
        m_CompassWildCallBackFun = backFun;
        CreateCompassWildMain();
    }

    /// <summary>
    /// 创建CompassWild动画
    /// </summary>
    private void CreateCompassWildMain()
    {
        GameObject tmpObj = (GameObject)Instantiate(CompassWildMainPre);
        tmpObj.name = "CompassWild";
        tmpObj.transform.parent = this.transform;
        tmpObj.transform.localPosition = new Vector3(0f, 0f, -1f);
        tmpObj.transform.localScale = new Vector3(1f, 1f, 1f);
        CompassWildScp = tmpObj.GetComponent<CompassWildMain_pre>();

        if (CompassWildScp != null)
        {
            CompassWildScp.Init(this.gameObject);
        }
        else
        {
            Debuger.LogError("没有找到CompassWild动画");
        }
    }

    /// <summary>
    /// CompassWild动画回调
    /// </summary>
    void EndCompassWild()
    {
        if (m_CompassWildCallBackObj != null)
        {
            m_CompassWildCallBackObj.SendMessage(m_CompassWildCallBackFun);
        }

        Destroy(CompassWildScp.gameObject);
    }
    #endregion

    #region NtoNWild动画
    public GameObject NtoNWildMainPre;
    private NtoNWildMain_pre NtoNWildScp;
    private GameObject m_NtoNWildCallBackObj = null;
    private string m_NtoNWildCallBackFun = string.Empty;
    /// <summary>
    /// 播放NtoNWild动画
    /// </summary>
    public void F_PlayNtoNWild(GameObject backObj, string backFun)
    {
        // The NtoNWild animation reports back through EndNtoNWild, which forwards to the caller
        // and then destroys it.
        m_NtoNWildCallBackObj = backObj;
        m_NtoNWildCallBackFun = backFun;
        CreateNtoNWildMain();
    }

    /// <summary>
    /// 创建NtoNWild动画
    /// </summary>
    private void CreateNtoNWildMain()
    {
        GameObject tmpObj = (GameObject)Instantiate(NtoNWildMainPre);
        tmpObj.name = "NtoNWild";
        tmpObj.transform.parent = this.transform;
        tmpObj.transform.localPosition = new Vector3(0f, 0f, -1f);
        tmpObj.transform.localScale = new Vector3(1f, 1f, 1f);
        NtoNWildScp = tmpObj.GetComponent<NtoNWildMain_pre>();

        if (NtoNWildScp != null)
        {
            NtoNWildScp.Init(this.gameObject);
        }
        else
        {
            Debuger.LogError("没有找到NtoNWild动画");
        }
    }

    /// <summary>
    /// NtoNWild动画回调
    /// </summary>
    void EndNtoNWild()
    {
        if (m_NtoNWildCallBackObj != null)
        {
            m_NtoNWildCallBackObj.SendMessage(m_NtoNWildCallBackFun);
        }

        Destroy(NtoNWildScp.gameObject);
    }
    #endregion

    #region IconWild动画

    public GameObject IconWildMainPre;
    private IconWildMain_pre IconWildScp;
    private GameObject m_IconWildCallBackObj = null;
    private string m_IconWildCallBackFun = string.Empty;
    /// <summary>
    /// 播放IconWild动画
    /// </summary>
    public void F_CreateIconWildMain(GameObject backObj, string backFun)
    {
        // Unlike most blocks, the IconWild object is not destroyed on callback. It stays until
        // StartSpin calls CleanIconWild.
        m_IconWildCallBackObj = backObj;
        m_IconWildCallBackFun = backFun;
        CreateIconWildMain();
    }

    /// <summary>
    /// 创建IconWild动画
    /// </summary>
    private void CreateIconWildMain()
    {
        GameObject tmpObj = (GameObject)Instantiate(IconWildMainPre);
        tmpObj.name = "IconWild";
        tmpObj.transform.parent = this.transform;
        tmpObj.transform.localPosition = new Vector3(0f, 0f, -1f);
        tmpObj.transform.localScale = new Vector3(1f, 1f, 1f);
        IconWildScp = tmpObj.GetComponent<IconWildMain_pre>();

        if (IconWildScp != null)
        {
            IconWildScp.Init(this.gameObject);
        }
        else
        {
            Debuger.LogError("没有找到IconWild动画");
        }
    }

    /// <summary>
    /// IconWild动画回调
    /// </summary>
    void EndIconWild()
    {
        if (m_IconWildCallBackObj != null)
        {
            m_IconWildCallBackObj.SendMessage(m_IconWildCallBackFun);
        }
    }

    /// <summary>
    /// Destroys the object and releases its "IconWild" atlas entries, when an IconWild was created.
    /// </summary>
    void CleanIconWild()
    {
        if (IconWildScp != null)
        {
            Destroy(IconWildScp.gameObject);
            m_ControlMgr.m_AtlasMgr.F_DelResByTagetStr("IconWild");
        }
    }
    #endregion

    #region BigRankWild动画

    public GameObject BigRankWildMainPre;
    private BigRankWildMain_pre BigRankWildScp;
    private GameObject m_BigRankWildCallBackObj = null;
    private string m_BigRankWildCallBackFun = string.Empty;
    /// <summary>
    /// 播放BigRankWild动画
    /// </summary>
    public void F_CreateBigRankWildMain(GameObject backObj, string backFun)
    {
        m_BigRankWildCallBackObj = backObj;
        m_BigRankWildCallBackFun = backFun;
        CreateBigRankWildMain();
    }

    /// <summary>
    /// 创建BigRankWild动画
    /// </summary>
    private void CreateBigRankWildMain()
    {
        GameObject tmpObj = (GameObject)Instantiate(BigRankWildMainPre);
        tmpObj.name = "BigRankWild";
        tmpObj.transform.parent = this.transform;
        tmpObj.transform.localPosition = new Vector3(0f, 0f, -1f);
        tmpObj.transform.localScale = new Vector3(1f, 1f, 1f);
        BigRankWildScp = tmpObj.GetComponent<BigRankWildMain_pre>();

        if (BigRankWildScp != null)
        {
            // Also passes V_BigRankWild to the animation script.
            BigRankWildScp.Init(this.gameObject, m_ControlMgr.m_DBMgr.m_slotsDB.V_BigRankWild);
        }
        else
        {
            Debuger.LogError("没有找到BigRankWild动画");
        }
    }


    /// <summary>
    /// BigRankWild动画回调
    /// </summary>
    void EndBigRankWild()
    {
        // Like IconWild, the object stays after the callback until CleanBigRankWild runs on the
        // next spin.
        if (m_BigRankWildCallBackObj != null)
        {
            m_BigRankWildCallBackObj.SendMessage(m_BigRankWildCallBackFun);
        }
    }

    void CleanBigRankWild()
    {
        if (BigRankWildScp != null)
        {
            Destroy(BigRankWildScp.gameObject);
            m_ControlMgr.m_AtlasMgr.F_DelResByTagetStr("BigRankWild");
        }
    }

    #endregion

    #region Reveal动画
    public GameObject RevealMainPre;
    private RevealMain_pre RevealScp;
    private GameObject m_RevealCallBackObj = null;
    private string m_RevealCallBackFun = string.Empty;
    /// <summary>
    /// 播放Reveal动画
    /// </summary>
    public void F_PlayReveal(GameObject backObj, string backFun)
    {
        m_RevealCallBackObj = backObj;
        m_RevealCallBackFun = backFun;
        CreateRevealMain();
    }

    /// <summary>
    /// 创建Reveal动画
    /// </summary>
    private void CreateRevealMain()
    {
        // Reveal is destroyed right after its callback in EndReveal.
        GameObject tmpObj = (GameObject)Instantiate(RevealMainPre);
        tmpObj.name = "Reveal";
        tmpObj.transform.parent = this.transform;
        tmpObj.transform.localPosition = new Vector3(0f, 0f, -1f);
        tmpObj.transform.localScale = new Vector3(1f, 1f, 1f);
        RevealScp = tmpObj.GetComponent<RevealMain_pre>();

        if (RevealScp != null)
        {
            RevealScp.Init(this.gameObject);
        }
        else
        {
            Debuger.LogError("没有找到JackPot动画");
        }
    }

    /// <summary>
    /// Reveal动画回调
    /// </summary>
    void EndReveal()
    {
        if (m_RevealCallBackObj != null)
        {
            m_RevealCallBackObj.SendMessage(m_RevealCallBackFun);
        }

        Destroy(RevealScp.gameObject);
    }
    #endregion

    #region WildProp动画
    public GameObject WildPropMainPre;
    private WildPropMain_pre WildPropScp;
    private GameObject m_WildPropCallBackObj = null;
    private string m_WildPropCallBackFun = string.Empty;
    /// <summary>
    /// 播放WildProp动画
    /// </summary>
    public void F_PlayWildProp(GameObject backObj, string backFun)
    {
        // WildProp follows the same pattern and is destroyed in EndWildProp.
        m_WildPropCallBackObj = backObj;
        m_WildPropCallBackFun = backFun;
        CreateWildPropMain();
    }

    /// <summary>
    /// 创建WildProp动画
    /// </summary>
    private void CreateWildPropMain()
    {
        GameObject tmpObj = (GameObject)Instantiate(WildPropMainPre);
        tmpObj.name = "WildProp";
        tmpObj.transform.parent = this.transform;
        tmpObj.transform.localPosition = new Vector3(0f, 0f, -1f);
        tmpObj.transform.localScale = new Vector3(1f, 1f, 1f);
        WildPropScp = tmpObj.GetComponent<WildPropMain_pre>();

        if (WildPropScp != null)
        {
            WildPropScp.Init(this.gameObject);
        }
        else
        {
            Debuger.LogError("没有找到JackPot动画");
        }
    }

    /// <summary>
    /// WildProp动画回调
    /// </summary>
    void EndWildProp()
    {
        if (m_WildPropCallBackObj != null)
        {
            m_WildPropCallBackObj.SendMessage(m_WildPropCallBackFun);
        }

        Destroy(WildPropScp.gameObject);
    }
    #endregion



    #region MiddleBigIcon动画
    public GameObject MiddleBigIconMainPre;
    private MiddleBigIconMain_pre MiddleBigIconScp;
    private GameObject m_MiddleBigIconCallBackObj = null;
    private string m_MiddleBigIconCallBackFun = string.Empty;
    /// <summary>
    /// 播放MiddleBigIcon动画
    /// </summary>
    public void F_PlayMiddleBigIcon(GameObject backObj, string backFun)
    {
        // The MiddleBigIcon object may outlive its first callback. F_PlayMiddleBigIconEff relies
        // on MiddleBigIconScp being set here, so this call must come first.
        m_MiddleBigIconCallBackObj = backObj;
        m_MiddleBigIconCallBackFun = backFun;
        CreateMiddleBigIconMain();
    }

    /// <summary>
    /// 创建MiddleBigIcon动画
    /// </summary>
    private void CreateMiddleBigIconMain()
    {
        GameObject tmpObj = (GameObject)Instantiate(MiddleBigIconMainPre);
        tmpObj.name = "MiddleBigIcon";
        tmpObj.transform.parent = this.transform;
        tmpObj.transform.localPosition = new Vector3(0f, 0f, -1f);
        tmpObj.transform.localScale = new Vector3(1f, 1f, 1f);
        MiddleBigIconScp = tmpObj.GetComponent<MiddleBigIconMain_pre>();

        if (MiddleBigIconScp != null)
        {
            MiddleBigIconScp.Init(this.gameObject);
        }
        else
        {
            Debuger.LogError("没有找到JackPot动画");
        }
    }

    /// <summary>
    /// MiddleBigIcon动画回调
    /// </summary>
    void EndMiddleBigIcon()
    {
        if (m_MiddleBigIconCallBackObj != null)
        {
            m_MiddleBigIconCallBackObj.SendMessage(m_MiddleBigIconCallBackFun);
        }
        // Without the follow-up event the object is hidden rather than destroyed.
        // F_PlayMiddleBigIconEff destroys it later.
        if (!m_ControlMgr.m_DBMgr.m_slotsDB.V_IfMiddleBigIconEvent)
        {
            MiddleBigIconScp.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Caller for the second, event phase of MiddleBigIcon.
    /// </summary>
    private GameObject m_MiddleBigIconEventCallBackObj = null;
    private string m_MiddleBigIconEventCallBackFun = string.Empty;
    /// <summary>
    /// 播放MiddleBigIcon事件前动画
    /// </summary>
    public void F_PlayMiddleBigIconEff(GameObject backObj, string backFun)
    {
        // Without the event, the caller is answered at once and the hidden object is destroyed.
        // With it, the effect starts and the caller waits for EndMiddleBigIconEff.
        if (!m_ControlMgr.m_DBMgr.m_slotsDB.V_IfMiddleBigIconEvent)
        {
            if (backObj != null)
            {
                backObj.SendMessage(backFun);
            }
            Destroy(MiddleBigIconScp.gameObject);
        }
        else
        {
            MiddleBigIconScp.StartEff();
            m_MiddleBigIconEventCallBackObj = backObj;
            m_MiddleBigIconEventCallBackFun = backFun;
        }
    }

    void EndMiddleBigIconEff()
    {
        if (m_MiddleBigIconEventCallBackObj != null)
        {
            m_MiddleBigIconEventCallBackObj.SendMessage(m_MiddleBigIconEventCallBackFun);
        }
        // Ends the MiddleBigIcon lifecycle: destroys it and releases the "MiddleBig" atlas
        // entries.
        Destroy(MiddleBigIconScp.gameObject);
        m_ControlMgr.m_AtlasMgr.F_DelResByTagetStr("MiddleBig");
    }
    #endregion


    #region FreeSpinAni动画
    public GameObject FreeSpinAniAnim_pre;
    public GameObject FreeSpinAniAnim_pre2;
    /// <summary>
    /// Free-spin markers created from V_FreeSpinAniPos. They are cleared on every spin start and by
    /// F_DesFreeSpinAniAnim.
    /// </summary>
    List<GameObject> freeSpinAniList = new List<GameObject>();

    /// <summary>
    /// 播放免费动画
    /// </summary>
    public void F_PlayFreeSpinAniAnim()
    {
        CreateFreeSpinAniAnim();
    }

    public void F_DesFreeSpinAniAnim()
    {
        CleanAllFreeSpinAniObj();
    }

    /// <summary>
    /// 生成FreeSpinAni动画
    /// </summary>
    private void CreateFreeSpinAniAnim()
    {
        safeUseDB();
        // V_FreeSpinAniPos is a comma list of cell indices, and each one must parse as an int.
        string[] tmpPosArr1 = m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinAniPos.Split(',');
        for (int i = 0; i < tmpPosArr1.Length; i++)
        {
            CreateFreeSpinAniObj(int.Parse(tmpPosArr1[i]));
        }
    }

    /// <summary>
    /// 生成FreeSpinAni动画
    /// </summary>
    /// <param name="pos">Row位置</param>
    private void CreateFreeSpinAniObj(int pos)
    {
        // Columns with a big icon (a start index of 0 or more) use the second prefab. The start
        // index is passed on so the script can place it.
        int tmpRowNum = m_ControlMgr.m_DBMgr.m_slotsDB.F_GetRowNum(pos);
        //所在行是否有大图片存在
        int tmpLoneIconIndexInRow = m_ControlMgr.m_DBMgr.m_slotsDB.F_GetExitsBigIconStartByRow(tmpRowNum); //大图片的开始编码序列
        GameObject obj;
        if (tmpLoneIconIndexInRow > -1)
        {
             obj = (GameObject)Instantiate(FreeSpinAniAnim_pre2);
        }
        else
        {
             obj = (GameObject)Instantiate(FreeSpinAniAnim_pre);       
        }
        obj.name = "FreeSpinAni" + pos;
        obj.transform.parent = this.transform;
        // Created at the panel origin at z -2. The script sets the final position from the cell
        // data it is given.
        obj.transform.localPosition = new Vector3(0f, 0f, -2f);
        obj.transform.localScale = new Vector3(1f, 1f, 1f);

        FreeSpinAniAnim_pre tmpScript = obj.GetComponent<FreeSpinAniAnim_pre>();
        if (tmpScript != null)
        {
            tmpScript.F_Init(pos, tmpRowNum, tmpLoneIconIndexInRow);
        }
        else
        {
            Debuger.LogError("没有找到FreeSpinAni动画");
        }

        freeSpinAniList.Add(obj);
    }

    /// <summary>
    /// 销毁所有FreeSpinAni动画
    /// </summary>
    private void CleanAllFreeSpinAniObj()
    {
        if (freeSpinAniList.Count > 0)
        {
            for (int i = 0; i < freeSpinAniList.Count; i++)
            {
                Destroy(freeSpinAniList[i]);
            }
            freeSpinAniList.Clear();
            // Releases the "FreeSpinAni" atlas entries only when markers existed.
            m_ControlMgr.m_AtlasMgr.F_DelResByTagetStr("FreeSpinAni");
        }
    }
    #endregion


    /// <summary>
    /// Plays the mission's "LockWildEff" clip once per call, when the mission has one. This method
    /// does not check the sound-effects setting.
    /// </summary>
    private void PlayLockWildEffNew()
    {
        string allNeedMissionName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(allNeedMissionName, "LockWildEff") != null)
        {
            m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(allNeedMissionName, "LockWildEff"), false);
        }
    }

}
