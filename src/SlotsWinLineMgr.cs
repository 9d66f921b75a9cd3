/*
 * Runs the slot machine's presentation after a spin ends. SpinEndShowWinRule is the re-entry
 * point: it asks CheckSpecEvent, a long priority chain of feature checks, whether anything must
 * play first. A check that fires opens an alert, starts an animation or sends an event, and names
 * a method on this object to call when it finishes; those callbacks lead back into
 * SpinEndShowWinRule, and the flags consumed on the way make the next pass skip the features that
 * already ran. Once the chain passes, the code sizes a reusable pool of reward display objects,
 * fills it with line data from the shared slots DB, and sets flags that Update turns into timed
 * phases: a whole-win display with tiered audio, then highlight boxes shown one line at a time,
 * and finally a CanSpin or FreeSpin event. Start must run first, because it registers the event
 * handlers, loads clips and durations, and builds one highlight box per reel position.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SlotsWinLineMgr : ViewBase, EventHandler
{
    /// <summary>
    /// Both start arrays are indexed by the number parsed from V_FreeSpinResNameEffAfter in
    /// CloseFreeSpin. StartEffAfterTime becomes the console's free-spin wait time, and
    /// StartEffAfterTime2 is the delay before RealCloseFreeSpin runs. A 0 in StartEffAfterTime2
    /// suppresses the after-effect for that index.
    /// </summary>
    public float[] StartEffAfterTime;        //进入第二场景的时间
    public float[] StartEffAfterTime2;        //关闭第二场景的时间
    /// <summary>
    /// The End arrays play the same roles for CloseGetFreeReward. EndEffAfterTime sets the console
    /// wait, and EndEffAfterTime2 delays RealFreeSpinEnd, where 0 means no effect and an immediate
    /// finish.
    /// </summary>
    public float[] EndEffAfterTime;        //进入第二场景的时间
    public float[] EndEffAfterTime2;        //关闭第二场景的时间
    public GameObject DailyTaskMiniObj;
    public Transform DailyTaskMiniFather;
    public GameObject WinNumFather;
    public GameConsole_pre MyGameConsole;
	private int m_MaxShowCount = 4;
	private bool m_RewardShowState = true;
	private float m_ChangeShowCount = 0.7f;
	private float m_ChangeHideCount = 0.3f;
    private List<ShowRewardRule_pre> m_showList = new List<ShowRewardRule_pre>();
    /// <summary>
    /// Pool of reward display components that is reused from spin to spin and only grows (see
    /// CheckNeedCreateReward). Entries 0..m_NeedShowLineNum-1 hold pay lines, and the entries after
    /// them hold special wins.
    /// </summary>
    private List<ShowRewardRuleNew_pre> m_showListNew = new List<ShowRewardRuleNew_pre>();
    /// <summary>
    /// Maps a reward index to the reel position indexes that its highlight boxes cover. A key is
    /// added only if absent, so a stale entry survives until the SpinEnd handler clears the
    /// dictionary together with the reward parent.
    /// </summary>
    private Dictionary<int,List<int>> m_LineInfo = new Dictionary<int,List<int>>();
    /// <summary>
    /// One highlight box per reel position, indexed by the running position number that
    /// CreateRewardBox builds over V_IconEachRow. It stays empty when V_KillTBbiankuang is set.
    /// </summary>
    private List<GameObject> m_RewardBoxList = new List<GameObject>();
    private List<GameObject> m_PropWildAnimList = new List<GameObject>();
    public GameObject WildAnim;
    public GameObject RewardFather;
    public GameObject showNewRewardPre;
    public SlotsRewardMgr SlotsReward;
    /// <summary>
    /// Index of the reward currently highlighted when ShowAllBoxAnim steps through rewards one at a
    /// time. It wraps to 0 after the last pay line and special win.
    /// </summary>
    private int m_ShowLineIndex;
    /// <summary>
    /// Pay-line and special-win counts, copied from the slots DB at every SpinEndShowWinRule. Their
    /// sum is the number of reward entries in use.
    /// </summary>
    private int m_NeedShowLineNum;
    private int m_NeedShowSpeLine;
    private int m_showCount;
    /// <summary>
    /// Seconds that Update waits, once m_IfCanSendFinshDelay is set, before it sends CanSpin.
    /// </summary>
    private float m_CanSendFinshTime = 2;
    
    /// <summary>
    /// Seconds spent in the current display phase. Update adds the frame time once for each active
    /// phase flag, so with both m_NeedShowAllLine and m_NeedShowBox set it grows at twice real
    /// time.
    /// </summary>
    public float m_DelayCount;
    /// <summary>
    /// Master switch for the Update display block. m_NeedShowAllLine selects the whole-win phase
    /// (ShowAllAnim) and m_NeedShowBox selects the per-line box phase (ShowAllBoxAnim).
    /// </summary>
    public bool m_IsStartShowReward;
    public bool m_NeedShowAllLine;
    public bool m_NeedShowBox;
    /// <summary>
    /// While true, SpinEndShowWinRule neither resizes nor closes the reward pool. The StartSpin
    /// event sets it back to false.
    /// </summary>
    public bool m_WinLineDontShowAgain = false;
    
    /// <summary>
    /// Set after a big-win alert or big-win sound. While it is set, IsPlayWinRewardAnim opens no
    /// further alert; ResetAllValue clears it at the next spin.
    /// </summary>
    private bool m_IsShowWinAnim;
    /// <summary>
    /// Set by CheckIsSpecWinShowIndex. ShowAllBoxAnim reads it to route a pending mini game once
    /// the boxes have shown.
    /// </summary>
    private bool m_IsThisWinLineIsMiniGame;
    public UILabel SlotLineIdLab;
    
    /// <summary>
    /// Once true, a SpinEnd event starts the short wait in Update that ends in SpinEndShowWinRule.
    /// Before that, SpinEnd events only tidy the reward objects.
    /// </summary>
    private bool m_StartCheckFinsh = false;
    /// <summary>
    /// One-shot trigger that Update consumes on the next frame; CheckSpecInStart sets it.
    /// </summary>
    private bool m_IsCanSendFinsh;
    /// <summary>
    /// Arms the delayed CanSpin in Update, which counts with m_FreeNoRewardTimeGo against
    /// m_CanSendFinshTime.
    /// </summary>
    private bool m_IfCanSendFinshDelay;
    
    /// <summary>
    /// After SpinEnd, Update waits m_WaitMaxCount seconds (0.5) before it evaluates the result.
    /// </summary>
    private bool m_waitIconStop = false;
    private float m_CheckCount = 0;
    private float m_WaitMaxCount = 0.5f;
    
    /// <summary>
    /// Set by CheckIsEndFreeSpin when the free-spin end is found during the CheckSpecEvent pass. It
    /// holds back CanSpin until the line display resolves the end, and every CheckIsEndFreeSpin
    /// call resets it first.
    /// </summary>
    private bool m_WaitFreeSpinBox = false;
    
    /// <summary>
    /// ShowAllAnim and ShowAllBoxAnim run only when this accumulator reaches m_CheckAnim (0.5 s),
    /// not every frame, so phase changes land on half-second ticks.
    /// </summary>
    private float m_CheckAnimGo = 0;
    private float m_CheckAnim = 0.5f;
    
    /// <summary>
    /// Per-tier win clips. initSoundEff replaces an inspector clip with the mission pack's clip of
    /// the same tier when the pack has one.
    /// </summary>
    public AudioClip m_TinyWinAudio;
    public AudioClip m_SmallWinAudio;
    public AudioClip m_TinyTinyWinAudio;
    public AudioClip m_SmallSmallWinAudio;
    public AudioClip m_MidWinAudio;
    public AudioClip m_MidMidWinAudio;
    /// <summary>
    /// Sources returned by the sound manager, kept so the Stop*WinEff methods can cut a tier's clip
    /// when a new spin starts.
    /// </summary>
    private AudioSource m_TinyTinyWinSource = null;
    private AudioSource m_SmallSmallWinSource = null;
    private AudioSource m_TinyWinSource = null;
    private AudioSource m_SmallWinSource = null;
    private AudioSource m_MidWinSource = null;
    private AudioSource m_MidMidWinSource = null;
    /// <summary>
    /// Each tier's clip plays at most once per spin; ResetAllValue clears these flags.
    /// </summary>
    private bool m_IsPlayedTinyWinEff = false;
    private bool m_IsPlayedSmallWinEff = false;
    private bool m_IsPlayedMidWinEff = false;
    private bool m_IsPlayedMidMidWinEff = false;
    private bool m_IsPlayedTinyTinyWinEff = false;
    private bool m_IsPlayedSmallSmallWinEff = false;
    
    private AudioClip m_MultiWildSound;
    private bool m_ifFirstMultiWild = false;
    
    private bool m_ifFreeSpinEnd = false;
    private float m_FreeSpinEndTime = 2f;
    private float m_FreeSpinEndTimeGo = 0f;
    
    /// <summary>
    /// Set by CheckIsEndFreeSpin when free spins end with no reward. After m_FreeNoRewardTime
    /// seconds, Update shows the FreeSpinEnd alert.
    /// </summary>
    private bool m_FreeSpinEndNoReward = false;
    private float m_FreeNoRewardTime = 2f;
    private float m_FreeNoRewardTimeGo = 0f;
    
    private AudioClip m_BounsAudio;
    private AudioClip m_ScatterAudio;
    
    private AudioClip m_OnceWildAnimSource;
    
    private AudioSource m_BounsSource;
    private AudioSource m_ScatterSource;
    
    private AudioClip m_AudioFreeSpinAfterStart;
    private AudioClip m_AudioFreeSpinAfterEnd;

    /// <summary>
    /// Blocks SpinEndShowWinRule while a big-win alert opened with the CloseWinAnim callback is on
    /// screen. CloseWinAnim clears it and re-enters.
    /// </summary>
    private bool m_IfBigWin;
    private bool m_EndSpinBOnus;
    private bool m_EndFreeSpinEvent;

    /// <summary>
    /// Time the whole-win phase holds during free spins, chosen per audio tier in ShowAllAnim. The
    /// defaults below are overwritten in initSoundEff with clip length plus one second.
    /// </summary>
    private float m_freeSpinTime = 0;
    private float m_freeSpinNoneAnimTime = 1f;
    private float m_freeSpinNoneAnimTime2 = 3f;
    private float m_freeSpinTinyAnimTime = 4f;
    private float m_freeSpinTinyTinyAnimTime = 4f;
    private float m_freeSpinSmallAnimTime = 6f;
    private float m_freeSpinSmallSmallAnimTime = 6f;
    private float m_freeSpinMidAnimTime = 12f;
    private float m_freeSpinMidMidAnimTime = 12f;
    
    /// <summary>
    /// Duration of the all-at-once box phase for special rewards, and of the ClickFast button.
    /// InitGetAudio raises it to the scatter clip length plus 1 when that clip is longer than 5 s.
    /// </summary>
    public float m_showBoxAnimTimeAll = 5f;
    /// <summary>
    /// Duration of the current box phase: m_showBoxAnimTimeAll for special rewards, or 1 s per line
    /// otherwise.
    /// </summary>
    private float m_showBoxAnimTime = 2f;

    /// <summary>
    /// Runtime parent of the reward pool, created lazily. The SpinEnd handler destroys it unless
    /// Parameter1 is "1".
    /// </summary>
    private GameObject m_RewardFather;
    
    /// <summary>
    /// Set by the first CheckIsSpecRuleNeedShow pass. The first post-SpinEnd wait in Update then
    /// skips evaluation when fewer than 2 special wins exist, and any start-up check that opens an
    /// alert clears it.
    /// </summary>
    private bool m_NoSpecShow = false;
    /// <summary>
    /// These start-up flags let CheckSpecInStart's alerts show once, so re-running CheckSpecInStart
    /// from their callbacks passes those checks.
    /// </summary>
    private bool m_NoSpecShowOnece = true;
    private bool m_OnceHigh = true;
    private bool m_OnceCheckIsJackPotBet = true;
    
    /// <summary>
    /// Highlight box prefab, loaded from Resources on first use according to the slot panel type.
    /// </summary>
    public GameObject BoxEffList;
    /// <summary>
    /// Guards the one-time setup at the start of each ShowAllAnim or ShowAllBoxAnim phase. Each
    /// phase change resets it to false.
    /// </summary>
    public bool m_once = false;
    
    public bool IconToWildOnce = false;
    private bool m_IconToWildOnce2 = false;
    private bool m_BigRankWild = false;
    
    /// <summary>
    /// Per-group counts of entries equal to 11 in WILDAminSlotsIcon, for groups of four indexes
    /// (0-3, 4-7, up to 16-19). They only grow until CleanOnceWILDAminAll zeroes them.
    /// </summary>
    private int row1;
    private int row2;
    private int row3;
    private int row4;
    private int row5;

    /// <summary>
    /// Handshake flags: a feature check sets one before starting its animation, and the matching
    /// end callback re-enters SpinEndShowWinRule only if the flag is still set, so a repeated
    /// callback does nothing.
    /// </summary>
    private bool m_BigIconAdminOnce = false;
    private bool m_StandWildOnce = false;
    private bool m_JackPotOnce = false;
    private bool m_DragonsOnce = false;
    
    public GameObject BackHome;
    public GameObject ClickFast;
    
    /// <summary>
    /// ClickFast button timer; Update hides the button after m_showBoxAnimTimeAll seconds.
    /// </summary>
    private bool m_StartClickFast = false;
    private float m_StartClickFastGo = 0;
    
    /// <summary>
    /// Cursor over reel positions 0..ReSpinNewPosAll, used by Update to play the new-respin bonus
    /// animation one locked position at a time.
    /// </summary>
    private int ReSpinNewPosGo = 0;
    private int ReSpinNewPosAll = 14;
    
    /// <summary>
    /// Interval between two positions in that walk, and the delay before each played lock object is
    /// destroyed.
    /// </summary>
    private float m_PlayReSpinNewTimeGo = 0;
    private float m_PlayReSpinNewTimeAll = 0.5f;
    
    private bool canPlayReSpinNewBounsAnim = false;
    /// <summary>
    /// True until the first new-respin pass of a round plays the ready sound. GetReSpinNewBouns
    /// sets it back for the next round.
    /// </summary>
    private bool fristRespinNew = true;
    
    public AudioClip[] BigWinRandomAudio;
    public AudioClip[] BigBigWinRandomAudio;
    /// <summary>
    /// Delay in seconds between the ready sound and the ReSpinNewReset event on the first
    /// new-respin pass.
    /// </summary>
    private float ReadyRespinlength = 3f;
    private AudioClip m_ReadyAudio;
    private AudioSource m_Source;
    private bool m_RespinOnce = false;
    private bool m_HotSymbolOnce = false;
    private bool m_PositionBonusOnce = false;
    private bool m_CompassWildOnce = false;
    private bool m_NtoNWildOnce = false;
    private bool m_RevealOnce = false;
    private bool m_WildPropOnce = false;
    private bool m_MiddleBigIconOnce = false;
    
    void Start()
    {
		// Runs before the handler registrations and the start-up checks.
		safeUseDB ();
        m_waitIconStop = false;
        
        // These registrations route the events to HandleEventMsg. SpinEnd is what drives the
        // end-of-spin evaluation after start-up.
        RegisterEventHandle(EM_GAMEEVENT.SpinEnd, this);
        RegisterEventHandle(EM_GAMEEVENT.AddCoinAnimEnd, this);
        RegisterEventHandle(EM_GAMEEVENT.DiamondPointEnd, this);
        RegisterEventHandle(EM_GAMEEVENT.DiamondBonusEnd, this);
        RegisterEventHandle(EM_GAMEEVENT.MultiWildSound, this);
        RegisterEventHandle(EM_GAMEEVENT.FreeSpinClickSpin, this);
        RegisterEventHandle(EM_GAMEEVENT.PropWildEndAnim, this);
        RegisterEventHandle(EM_GAMEEVENT.StartSpin, this);
        RegisterEventHandle(EM_GAMEEVENT.StopAutoSpinOutSide, this);
        
        // Start-up checks run before the clips are loaded. The flags they set are handled by
        // Update on later frames, by which time initSoundEff and InitGetAudio have run.
        CheckSpecInStart();
        initSoundEff();
        InitGetAudio();
        InitInStart();
        
        // Boxes are built last. Their count comes from V_IconEachRow and their positions from the
        // reward config.
        CreateRewardBox();
    }

    private void InitInStart()
    {
    }
    
    void Update()
    {
        // New-respin bonus walk. Every m_PlayReSpinNewTimeAll seconds the cursor examines one
        // position: if a lock object sits there, it plays its bonus animation, is destroyed 0.5 s
        // later, and the timer restarts. Empty positions do not reset the timer, so they are
        // skipped on the following frames. With ReSpinNewPosAll = 14, positions 0..14 are visited;
        // when the cursor reaches 15 the walk stops and RespinNewAnimOK runs 2 s later.
        if(canPlayReSpinNewBounsAnim)
        {
            m_PlayReSpinNewTimeGo += Time.deltaTime;
            if (m_PlayReSpinNewTimeGo >= m_PlayReSpinNewTimeAll)
            {
                if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.RespinLockPosList.ContainsKey(ReSpinNewPosGo))
                {
                    ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.RespinLockPosList[ReSpinNewPosGo].GetComponent<ReSpinIconLable_pre>().PlayBonusAnim();
                    Destroy(ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.RespinLockPosList[ReSpinNewPosGo], m_PlayReSpinNewTimeAll);
                    m_PlayReSpinNewTimeGo = 0;
                }

                ReSpinNewPosGo++;
                if (ReSpinNewPosGo > ReSpinNewPosAll)
                {
                    canPlayReSpinNewBounsAnim = false;
                    ReSpinNewPosGo = 0;
                    m_PlayReSpinNewTimeGo = 0;
                    Invoke("RespinNewAnimOK", 2);
                }
            }
        }
        // ClickFast is shown for at most m_showBoxAnimTimeAll seconds; OnClickFast ends it
        // earlier.
        if (m_StartClickFast)
        {
            m_StartClickFastGo += Time.deltaTime;
            if (m_StartClickFastGo >= m_showBoxAnimTimeAll)
            {
                m_StartClickFast = false;
                m_StartClickFastGo = 0;
                ClickFast.SetActive(false);
            }
        }
        
        // Delayed unlock after a special-reward spin. After m_CanSendFinshTime (2 s) it sends
        // CanSpin, but only when StartRewardTopCollectNum is 0; otherwise it logs the value and
        // leaves spinning locked.
        if (m_IfCanSendFinshDelay)
        {
            m_FreeNoRewardTimeGo += Time.deltaTime;
            if (m_FreeNoRewardTimeGo > m_CanSendFinshTime)
            {
                m_FreeNoRewardTimeGo = 0;
                m_IfCanSendFinshDelay = false;
                
                if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.StartRewardTopCollectNum == 0)
                {
                    ViewBase.m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.CanSpin, null);
                }
                else
                {
                    Debuger.LogError ("无法Spin：" + ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.StartRewardTopCollectNum);
                }
            }
        }
        
        // Free-spin end with no reward. After 2 s it clears the first-end flag, shows the
        // FreeSpinEnd alert (closed through CloseGetFreeReward), announces EndFreeSpinStart and
        // removes the free-spin animation.
        if (m_FreeSpinEndNoReward)
        {
            m_FreeNoRewardTimeGo += Time.deltaTime;
            if (m_FreeNoRewardTimeGo > m_FreeNoRewardTime)
            {
                m_FreeSpinEndNoReward = false;
                m_ifFirstMultiWild = false;
                ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_FirstEndFreeSpin = false;
                ViewBase.m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.FreeSpinEnd, "", gameObject, "CloseGetFreeReward", true);
                ViewBase.m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.EndFreeSpinStart, null);
                
                SlotsReward.F_DesFreeSpinAniAnim();
            }
        }
        
        // Display driver. The phase methods run on 0.5 s ticks, while m_DelayCount advances every
        // frame for each active phase flag; the phase methods compare m_DelayCount with their hold
        // times.
        if (m_IsStartShowReward)
        {
            m_CheckAnimGo += Time.deltaTime;
            if (m_CheckAnimGo >= m_CheckAnim)
            {
                m_CheckAnimGo = 0;
                if (m_NeedShowAllLine)
                {
                    ShowAllAnim();
                }
                if (m_NeedShowBox)
                {
                    ShowAllBoxAnim();
                }
            }
            
            if (m_NeedShowAllLine)
            {
                m_DelayCount += Time.deltaTime;
            }
            if (m_NeedShowBox)
            {
                m_DelayCount += Time.deltaTime;
            }
        }
        
        // One-shot start-up finish. For special-reward styles with no V_IsNewFreeSpin2 pending, it
        // arms the delayed CanSpin; in every case it then runs the normal end-of-spin evaluation.
        if (m_IsCanSendFinsh)
        {
            
            m_IsCanSendFinsh = false;
            
            if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_RewardStyle == EM_RewardStyle.goldAndSpecial || ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_RewardStyle == EM_RewardStyle.SpecialReward)
            {
                if (IsFreeSpinToPlay2())
                {
                    Debuger.Log("IsFreeSpinToPlay0");
                }
                else
                {
                    m_IfCanSendFinshDelay = true;
                    Debuger.Log("IsFreeSpinToPlay1");
                }
                Debuger.Log("EM_GAMEEVENT.CanSpin1");
            }
            else
            {
                Debuger.Log("m_IsCanSendFinsh");
            }

            SpinEndShowWinRule();
        }
        
        // Post-SpinEnd wait of 0.5 s. If the start-up spec rule marked m_NoSpecShow and fewer than
        // 2 special wins exist, this wait only clears the flags. Otherwise it runs
        // SpinEndShowWinRule, which clears m_NoSpecShow first so only one evaluation is skipped.
        if(m_waitIconStop)
        {
            m_CheckCount += Time.deltaTime;
            if (m_CheckCount >= m_WaitMaxCount)
            {
                if (m_NoSpecShow && ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeWinNum < 2)
                {
                    Debuger.Log("m_NoSpecShow0");
                    m_waitIconStop = false;
                    m_NoSpecShow = false;
                }
                else
                {
                    if (m_NoSpecShow)
                    {
                        m_NoSpecShow = false;
                    }
                    Debuger.Log("m_NoSpecShow1");
                    m_waitIconStop = false;
                    SpinEndShowWinRule();
                }
            }
        }
        
        if (m_ifFreeSpinEnd)
        {
            m_FreeSpinEndTimeGo += Time.deltaTime;
            if (m_FreeSpinEndTimeGo >= m_FreeSpinEndTime)
            {
                m_FreeSpinEndTimeGo = 0;
                m_ifFreeSpinEnd = false;
                ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_FirstEndFreeSpin = false;
                ViewBase.m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.FreeSpinEnd, "", gameObject, "CloseGetFreeReward", true);
                SlotsReward.F_DesFreeSpinAniAnim();
            }
        }
    }

    /// <summary>
    /// Called when a new spin begins. It hides the reward parent and boxes, resets the per-spin
    /// display state, and stops the tiny, small and mid win clips if they are still playing.
    /// </summary>
    public void StartSpin()
    {
        CleanAllLine();
        ResetAllValue();
        StopTinyWinEff();
        StopSmallWinEff();
        StopMidWinEff();
    }

    
    /// <summary>
    /// Event entry point for the events registered in Start. Parameter1 and Parameter2 are the
    /// strings passed with SendEvent.
    /// </summary>
    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        switch (EventId)
        {
            case EM_GAMEEVENT.SpinEnd:
                // Unless Parameter1 is "1", the reward parent is destroyed. The pooled components
                // and line maps pointed into that hierarchy, so they are cleared too, and
                // CreateRewardFather and CreateReward rebuild them on the next evaluation.
                if (Parameter1 != "1")
                {
                    if (m_RewardFather != null)
                    {
                        Destroy(m_RewardFather);
                        if (m_showListNew.Count > 0)
                        {
                            m_showListNew.Clear();
                            m_LineInfo.Clear();
                        }
                        if (m_PropWildAnimList.Count > 0)
                        {
                            m_PropWildAnimList.Clear();
                        }
                    }
                }
                // Once start-up has finished, every SpinEnd arms the 0.5 s wait in Update rather
                // than evaluating at once.
                if (m_StartCheckFinsh)
                {
                    m_waitIconStop = true;
                    m_CheckCount = 0;
                }
                break;
            case EM_GAMEEVENT.AddCoinAnimEnd:
                AddCoinAnimAlertEnd();
                break;
            case EM_GAMEEVENT.DiamondPointEnd:
                // The diamond point animation has finished. When the spin had any reward, the win
                // sound is stopped before the chain resumes.
                if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_RewardStyle != EM_RewardStyle.noReward)
                {
                    ViewBase.m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.StopWinSound, null);
                }
                SpinEndShowWinRule();
                break;
            case EM_GAMEEVENT.DiamondBonusEnd:
                SpinEndShowWinRule();
                break;
            case EM_GAMEEVENT.MultiWildSound:
                // The multi-wild sound plays once per spin, and only with effects enabled.
                // ResetAllValue and the no-reward free-spin end clear the guard.
                if (!m_ifFirstMultiWild)
                {
                    m_ifFirstMultiWild = true;
                    if (ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
                    {
                        ViewBase.m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_MultiWildSound, false);
                    }
                }
                break;
            case EM_GAMEEVENT.FreeSpinClickSpin:
                // A spin click during free spins cuts the win display short; see
                // FreeSpinStopWinShow.
                FreeSpinStopWinShow();
                break;
            
            case EM_GAMEEVENT.PropWildEndAnim:
                break;
            case EM_GAMEEVENT.StartSpin:
                // A new spin allows the reward pool to be resized and reset again.
                m_WinLineDontShowAgain = false;
                break;
            default:
                break;
        }
    }



    /// <summary>
    /// Central re-entry point, reached after SpinEnd and from nearly every feature callback. If
    /// CheckSpecEvent passes, the reward style in the slots DB decides which display phase starts
    /// and whether spinning unlocks now or after the display.
    /// </summary>
    private void SpinEndShowWinRule()
    {
        // While a big-win alert is pending or UockSpin is set, re-entries are ignored;
        // CloseWinAnim clears m_IfBigWin and calls back in.
        if (m_IfBigWin || ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.UockSpin)
        {
            return;
        }
        
        m_NeedShowLineNum = ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_WinRuleNum;
        
        m_NeedShowSpeLine = ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeWinNum;

        // The pool is sized and closed before the chain runs, so a feature that takes over leaves
        // no stale reward showing.
        if (!m_WinLineDontShowAgain)
        {
            CheckNeedCreateReward();    
        }
        
        // Display state is reset before the checks, so a pass that hands off to a feature leaves
        // the display stopped until it is re-entered.
        m_IsStartShowReward = false;
        m_ShowLineIndex = 0;
        // When CheckSpecEvent returns false, a feature has taken over and will call back; nothing
        // else happens on this pass.
        if (CheckSpecEvent())
        {
            m_once = false;
            switch (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_RewardStyle)
            {
                // No win: unlock at once unless a free-spin end is pending (V_FirstEndFreeSpin) or
                // being waited on (m_WaitFreeSpinBox). A non-zero StartRewardTopCollectNum sends
                // StopCanSpin instead and logs the value.
                case EM_RewardStyle.noReward:
                    if (CheckIsEndFreeSpin(true))
                    {
                    }
                    if (!ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_FirstEndFreeSpin)
                    {
                        if (!m_WaitFreeSpinBox)
                        {
                            Debuger.Log("EM_GAMEEVENT.CanSpin2");
                            
                            if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.StartRewardTopCollectNum == 0)
                            {
                                ViewBase.m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.CanSpin, null);
                            }
                            else
                            {
                                ViewBase.m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.StopCanSpin, null);
                                Debuger.LogError ("无法Spin：" + ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.StartRewardTopCollectNum);
                            }
                        }
                    }

                    break;
                // Coin wins start the whole-win phase. When V_NoviceTips is 0 spinning unlocks at
                // once; otherwise free spins get GoldChangeSpec and FreeSpinShowSpin "true", and
                // normal spins unlock unless a free-spin end is waited on.
                case EM_RewardStyle.goldReward:
                case EM_RewardStyle.multiGoldReward:
                    m_IsStartShowReward = true;
                    m_NeedShowAllLine = true;
                    
                    if (ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_NoviceTips == 0)
                    {
                        Debuger.Log("EM_GAMEEVENT.CanSpin3");
                        
                        if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.StartRewardTopCollectNum == 0)
                        {
                            ViewBase.m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.CanSpin, null);
                        }
                        else
                        {
                            ViewBase.m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.StopCanSpin, null);
                            Debuger.LogError ("无法Spin：" + ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.StartRewardTopCollectNum);
                        }
                    }
                    else
                    {
                        if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_IsStartFreeSpin)
                        {
                            ViewBase.m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.GoldChangeSpec);
                            ViewBase.m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.FreeSpinShowSpin, "true");
                        }
                        else
                        {
                            if (!m_WaitFreeSpinBox)
                            {
                                Debuger.Log("EM_GAMEEVENT.CanSpin4");
                                
                                if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.StartRewardTopCollectNum == 0)
                                {
                                    ViewBase.m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.CanSpin, null);
                                }
                                else
                                {
                                    ViewBase.m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.StopCanSpin, null);
                                    Debuger.LogError ("无法Spin：" + ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.StartRewardTopCollectNum);
                                }
                            }
                        }
                    }
                    break;
                case EM_RewardStyle.goldAndSpecial:
                    // When V_FreeSpinSelectEffType is 2, a PandaAnim alert plays, with parameter
                    // "1" if this view's parent is offset horizontally and "0" if it sits at x =
                    // 0.
                    if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinSelectEffType == 2)
                    {
                        Vector3 v3 = transform.parent.localPosition;
                        if (v3.x != 0)
                        {
                            ViewBase.m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.PandaAnim, "1", null);
                        }
                        else
                        {
                            ViewBase.m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.PandaAnim, "0", null);
                        }
                    }
                    
                    // Special wins skip the whole-win phase and go straight to the box phase,
                    // which shows every reward together (see ShowAllBoxAnim).
                    m_IsStartShowReward = true;
                    m_NeedShowAllLine = false;
                    m_NeedShowBox = true;
                    ViewBase.m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.GoldChangeSpec);
                    
                    // With two or more special wins, this may move the box phase to start at index
                    // 1.
                    CheckIsSpecWinShowIndex();
                    break;
                case EM_RewardStyle.SpecialReward:
                    if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinSelectEffType == 2)
                    {
                        if (transform.parent.localPosition.x != 0)
                        {
                            ViewBase.m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.PandaAnim, "1", null);
                        }
                        else
                        {
                            ViewBase.m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.PandaAnim, "0", null);
                        }
                    }
                    
                    m_IsStartShowReward = true;
                    m_NeedShowAllLine = false;
                    m_NeedShowBox = true;
                    CheckIsSpecWinShowIndex();
                    break;
            }
            
            // These run after any reward style that passed the chain: free-spin marker animation,
            // reward text and position maps, then the block-icon effect.
            CheckFreeFpinAniNeedPlay();
            ShowWinLineInfo();
            ShowBlockIcon();
        }
    }

    /// <summary>
    /// Fills the reward pool from the slots DB. Pay line i goes to entry i, and special win j goes
    /// to entry m_NeedShowLineNum + j. Each entry also gets a record in m_LineInfo of the reel
    /// positions its boxes cover.
    /// </summary>
    public void ShowWinLineInfo()
    {
        for (int i = 0; i < m_NeedShowLineNum; i++)
        {
            if (m_showListNew.Count > i)
            {
                int lineid;
                int iconNum;
                string Num;
				string LineBonus;
                lineid = ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.F_GetLineIdByIndex(i);
                iconNum = ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.F_GetWinIconNumByLine(i);
                Num = ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.F_GetLineIdListByIndex(i);
                LineBonus = ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.F_GetLineBonusByIndex(i);
				m_showListNew[i].F_InitNewReward(lineid, iconNum, Num, LineBonus);
                // Here lineid is passed as LineIndex, so a line id of 0 takes positions from the
                // comma list Num, and any other id takes them from that line's rule string.
                InitLineInfo(i, lineid, Num, iconNum);
            }
        }
        for (int i = 0; i < m_NeedShowSpeLine; i++)
        {
            if (m_showListNew.Count > i)
            {
                int spelineid;
                string speNum;
                int speIconId;
                
                spelineid = ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.F_GetSpeWinLineIdByIndex(i);
                speNum = ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.F_GetSpeWinIconPosByIndex(i);
                speIconId = ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.F_GetSpeWinIconIdByIndex(i);
                m_showListNew[m_NeedShowLineNum + i].F_InitSpecReward(spelineid, speNum, speIconId);
                // Special wins store their '_'-separated position string. For example, with 2 pay
                // lines, special win 0 is stored under key 2.
                InitLineInfoSpec(m_NeedShowLineNum + i, 0,  speNum);
            }
        }
    }

    /// <summary>
    /// Parses a '_'-separated position list for a special win; for example, "2_7_12" becomes [2, 7,
    /// 12]. The LineIndex argument is not read. A key already present keeps its old list.
    /// </summary>
    private void InitLineInfoSpec(int BoxIndex, int LineIndex, string lineIdList)
    {
        List<int> PosInfoList = new List<int>();
        
        string[] list = lineIdList.Split('_');
        
        for (int j = 0; j < list.Length; j++)
        {
            PosInfoList.Add(int.Parse(list[j]));
        }
        
        if (!m_LineInfo.ContainsKey(BoxIndex))
        {
            m_LineInfo.Add(BoxIndex, PosInfoList);
        }
    }
    
    /// <summary>
    /// Stores the first iconNum positions of a pay line under BoxIndex. With LineIndex 0 the
    /// positions come from the comma list given; otherwise they come from the rule config. Example:
    /// rule "5,6,7,8,9" with iconNum 3 gives [5, 6, 7]. int.Parse throws on a non-numeric entry,
    /// and fewer than iconNum entries throws on indexing.
    /// </summary>
    private void InitLineInfo(int BoxIndex, int LineIndex, string lineIdList, int iconNum)
    {
        List<int> PosInfoList = new List<int>();
        
        string[] list;
        if (LineIndex == 0)
        {
            list = lineIdList.Split(',');
        }
        else
        {
            list = ViewBase.m_ControlMgr.m_DBMgr.m_RuleConfig.F_GetRuleInfoById(LineIndex).Split(',');
        }
        
        for (int j = 0; j < iconNum; j++)
        {
            PosInfoList.Add(int.Parse(list[j]));
        }
        
        if (!m_LineInfo.ContainsKey(BoxIndex))
        {
            m_LineInfo.Add(BoxIndex, PosInfoList);
        }
    }
    
    
    
    //检测是否需要创建奖励显示节点
    private void CheckNeedCreateReward()
    {
        // Example: 3 pay lines plus 1 special win with 2 pooled entries creates 2 more, leaving 4.
        // The pool never shrinks, so unused entries past the total stay as they are.
        int totleNum = m_NeedShowLineNum + m_NeedShowSpeLine;
        // The parent must exist before CreateReward parents new entries under it.
        CreateRewardFather();
        if (totleNum > m_showListNew.Count)
        {
            int createCount = totleNum - m_showListNew.Count;
            for (int i = 0; i < createCount; i++)
            {
                CreateReward();
            }
        }

        // Closes each entry in use, so the previous spin's text and animation do not show before
        // ShowWinLineInfo refills it.
        for (int i = 0; i < totleNum; i++)
        {
            m_showListNew[i].F_Close();
        }
    }

    /// <summary>
    /// Creates the reward parent only when none exists, under this object at the local origin with
    /// unit scale.
    /// </summary>
    private void CreateRewardFather()
    {
        if (m_RewardFather != null)
        {
            return;   
        }
        m_RewardFather = (GameObject) Instantiate(RewardFather);
        m_RewardFather.name = "RewardFather";
        m_RewardFather.transform.parent = transform;
        m_RewardFather.transform.localPosition = Vector3.zero;
        m_RewardFather.transform.localScale = Vector3.one;
    }

    private void CreateReward()
    {
        // The name uses the pool size before the add, so entries are named reward_0, reward_1 and
        // so on. An instance without a ShowRewardRuleNew_pre component is created but not pooled.
        GameObject tempObj = (GameObject)Instantiate(showNewRewardPre);
        tempObj.name = "reward_" + m_showListNew.Count;
        tempObj.transform.parent = m_RewardFather.transform;
        // z = -1 places entries in front of the reels in local space.
        tempObj.transform.localPosition = new Vector3(0, 0, -1);
        tempObj.transform.localScale = new Vector3(1, 1, 1);
        ShowRewardRuleNew_pre tempScp = tempObj.GetComponentInChildren<ShowRewardRuleNew_pre>();
        if (tempScp != null)
        {
            m_showListNew.Add(tempScp);   
        }
    }


    /// <summary>
    /// One box per reel position, numbered column by column. Example: V_IconEachRow [3, 4, 5, 4, 3]
    /// creates 19 boxes with indexes 0..18, matching the position numbers used in m_LineInfo.
    /// </summary>
    private void CreateRewardBox()
    {
        int index = 0;
        for (int i = 0; i < ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_IconEachRow.Count; i++)
        {
            for (int j = 0; j < ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_IconEachRow[i]; j++)
            {
                CreateEveryBox(index);
                index++;
            }
        }
    }

    private void CreateEveryBox(int index)
    {
        // With V_KillTBbiankuang set, no boxes are made and m_RewardBoxList stays empty;
        // ShowBoxAnim checks for that.
        if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_KillTBbiankuang)
        {
            return;
        }
        
        // The prefab is chosen once by panel type: ThreeFourFive, ThreeFourFiveFourThree, or any
        // other panel. After that it is reused for every box.
        if (BoxEffList == null)
        {
            if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotPanel == EM_SlotPanelType.ThreeFourFive)
            {
                string BoxEffName = "3_5TBbiankuang";
                BoxEffList = Resources.Load("TBbiankuang/" + BoxEffName) as GameObject;
            }
            else if(ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotPanel == EM_SlotPanelType.ThreeFourFiveFourThree)
            {
                string BoxEffName = "5_5TBbiankuang";
                BoxEffList = Resources.Load("TBbiankuang/" + BoxEffName) as GameObject;
            }
            else
            {
                string BoxEffName = "4_5TBbiankuang";
                BoxEffList = Resources.Load("TBbiankuang/" + BoxEffName) as GameObject;
            }
        }
        GameObject boxObj = (GameObject)Instantiate(BoxEffList);
        boxObj.transform.parent = transform;
        boxObj.transform.localScale = new Vector3(1, 1, 1);
        // Position is the icon's configured position shifted by (-175, -51), at z = -5 so the box
        // draws above the icons.
        boxObj.transform.localPosition = new Vector3(-175 + ViewBase.m_ControlMgr.m_DBMgr.m_RewardConfig.F_GetPosByIconIndex(index).x, -51 + ViewBase.m_ControlMgr.m_DBMgr.m_RewardConfig.F_GetPosByIconIndex(index).y, -5);
        // Insert at the running index keeps list index equal to position number, because boxes are
        // created in ascending order.
        m_RewardBoxList.Insert(index, boxObj);
    }

    public void CreateBoxNew()
    {
        for (int i = 0; i < m_RewardBoxList.Count; i++)
        {
            if (m_RewardBoxList[i] != null)
            {
                if (!m_RewardBoxList[i].activeSelf)
                {
                    if (m_RewardBoxList[i] == null)
                    {
                        CreateEveryBox(i);
                    }
                }
            }
        }
    }
    
    public void CreateBoxNew2()
    {
        for (int i = 0; i < m_RewardBoxList.Count; i++)
        {
            if (m_RewardBoxList[i] != null)
            {
                if (m_RewardBoxList[i] == null)
                {
                    CreateEveryBox(i);
                }
            }
        }
    }
    

    

    /// <summary>
    /// Hides every box and keeps it for reuse. The argument is not read.
    /// </summary>
    private void CloseBox(int allLineNum = 0)
    {
        for (int i = 0; i < m_RewardBoxList.Count; i++)
        {
            if (m_RewardBoxList[i] != null)
            {
                m_RewardBoxList[i].SetActive(false);
            }
        }
    }
    
    /// <summary>
    /// Hides every box whose position is not in V_RewardBoxAnim, so after ShowBoxAnim only the
    /// current reward's boxes stay visible.
    /// </summary>
    private void CloseBox2()
    {
        for (int i = 0; i < m_RewardBoxList.Count; i++)
        {
            if (!ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_RewardBoxAnim.Contains(i))
            {
                if (m_RewardBoxList[i] != null)
                {
                    m_RewardBoxList[i].SetActive(false);
                }
            }


        }
    }
    
    
    /// <summary>
    /// Lights the boxes for reward index. A position already in V_RewardBoxAnim is skipped, so
    /// overlapping lines light a shared position once. For VampireMoney missions it first sends
    /// VampireMoneyShowLine with the line id and the isShowAll text.
    /// </summary>
    private void ShowBoxAnim(int index, string isShowAll)
    {
        if (m_LineInfo.ContainsKey(index))
        {
            
            if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_ALLTopCollectName == "VampireMoney")
            {
                ViewBase.m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.VampireMoneyShowLine, ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.F_GetLineIdByIndex(index).ToString(), isShowAll);
            }
            
            for (int i = 0; i < m_LineInfo[index].Count; i++)
            {
                int posIndex = m_LineInfo[index][i];
                if (!ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_RewardBoxAnim.Contains(posIndex))
                {
                    ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_RewardBoxAnim.Add(posIndex);
                    // The Count check covers the case where no boxes were created.
                    if (m_RewardBoxList.Count > 0 && m_RewardBoxList[posIndex] != null)
                    {
                        m_RewardBoxList[posIndex].SetActive(true);    
                    }
                }
            }
        }
    }
    
    
    

    /// <summary>
    /// Whole-win phase, called on 0.5 s ticks. The first tick (m_once false) clears the DB
    /// animation lists, plays every reward's animation, lights pay-line boxes when V_NoviceTips is
    /// 1, and picks the audio tier and hold time. Later ticks wait for that hold time, or hand over
    /// to the box phase.
    /// </summary>
    public void ShowAllAnim()
    {
        int allLineNum = m_NeedShowLineNum + m_NeedShowSpeLine;
        
        if (!m_once)
        {
            m_once = true;
            ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_RewardIconAnim.Clear();
            ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_RewardIconAnimFather.Clear();
            ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_RewardLongIconAnim.Clear();
            ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_RewardBoxAnim.Clear();
            for (int i = 0; i < allLineNum; i++)
            {
                m_showListNew[i].F_ShowAllAnim();
                
                if (ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_NoviceTips == 1)
                {
                    if (i < m_NeedShowLineNum)
                    {
                        ShowBoxAnim(i, "true");
                    }
                    // For ReSpinNew missions, FreeSpinClickSpinStart is sent once per reward entry
                    // while free spins remain or a free-spin end is awaited.
                    if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum > 0  || m_WaitFreeSpinBox)
                    {
                        if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_ALLTopCollectName == "ReSpinNew")
                        {
                            ViewBase.m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.FreeSpinClickSpinStart, null);
                        }
                    }
                }
                
            }
            
            if (m_WaitFreeSpinBox)
            {
                ViewBase.m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.GoldChangeSpec);
            }

            
            // Tier example: bet (V_PlayCost) 100 and win 300 gives smallWin, because 250 <= 300 <
            // 500. It plays the SmallWin clip and holds for V_SmallWinTime + 1 seconds.
            EM_WinRewardAudioStyle winStyle = CheckWinRewardNumUseAudio(ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_LastWin);
            switch (winStyle)
            {
                case EM_WinRewardAudioStyle.smallWin:
                    PlaySmallWinEff();
                    m_freeSpinTime = m_freeSpinSmallAnimTime;
                    ViewBase.m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.SpinSound, "3",null);
                    break;
                case EM_WinRewardAudioStyle.midWin:
                    PlayMidWinEff();
                    m_freeSpinTime = m_freeSpinMidAnimTime;
                    ViewBase.m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.SpinSound, "3",null);
                    break;
                case EM_WinRewardAudioStyle.midmidWin:
                    PlayMidMidWinEff();
                    m_freeSpinTime = m_freeSpinMidMidAnimTime;
                    ViewBase.m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.SpinSound, "3",null);
                    break;
                case EM_WinRewardAudioStyle.tinyWin:
                    PlayTinyWinEff();
                    m_freeSpinTime = m_freeSpinTinyAnimTime;
                    ViewBase.m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.SpinSound, "3",null);
                    break;
                case EM_WinRewardAudioStyle.tinytinyWin:
                    PlayTinyTinyWinEff();
                    m_freeSpinTime = m_freeSpinTinyTinyAnimTime;
                    ViewBase.m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.SpinSound, "3",null);
                    break;
                case EM_WinRewardAudioStyle.smallsmallWin:
                    PlaySmallSmallWinEff();
                    m_freeSpinTime = m_freeSpinSmallSmallAnimTime;
                    ViewBase.m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.SpinSound, "3",null);
                    break;
                // No audio tier: a zero win holds 1 s, and any other win here (10x bet or more, or
                // a negative value) holds 3 s.
                case EM_WinRewardAudioStyle.none:
                    if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_LastWin == 0)
                    {
                        m_freeSpinTime = m_freeSpinNoneAnimTime;
                    }
                    else
                    {
                        m_freeSpinTime = m_freeSpinNoneAnimTime2;
                    }
                    break;
                default:
                    break;
            }
        }
        
        // During free spins with V_NoviceTips 1, after the hold the display stops and the next
        // free spin is requested. It is not requested for goldAndSpecial rewards, or while a
        // BigWinNew alert instance exists in the scene. FreeSpinShowSpin "false" is sent either
        // way.
        if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum > 0 && ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_NoviceTips == 1)
        {
            if (m_DelayCount >= m_freeSpinTime)
            {
                m_DelayCount = 0;
                m_ShowLineIndex = 0;
                m_NeedShowAllLine = false;
                m_NeedShowBox = false;
                m_once = false;
                if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum > 0)
                {
                    if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_RewardStyle != EM_RewardStyle.goldAndSpecial)
                    {
                        if (!GameObject.Find("BigWinNew(Clone)"))
                        {
                            Debuger.Log("EM_GAMEEVENT.CanSpin11");
                            
                            ViewBase.m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.FreeSpin, null);
                        }

                    }
                    
                }
                
                ViewBase.m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.FreeSpinShowSpin, "false");
            }
        }
        else
        {
            // Awaiting a free-spin end: once no big-win alert exists and the hold has passed,
            // CheckIsEndFreeSpin(true) finishes the free spins, and on true all display flags are
            // cleared.
            if (m_WaitFreeSpinBox)
            {
                if (!GameObject.Find("BigWinNew(Clone)"))
                {
                    if (m_DelayCount >= m_freeSpinTime)
                    {
                        if (CheckIsEndFreeSpin(true))
                        {
                            m_NeedShowBox = false;
                            m_NeedShowAllLine = false;
                            m_IsStartShowReward = false;
                            m_DelayCount = 0;
                            m_ShowLineIndex = 0;
                            m_once = false;
                        }
                    }
                }
            }
            else
            {
                // Normal spins switch to the per-line box phase on the first tick with no big-win
                // alert present; m_freeSpinTime is not waited for on this path.
                if (!GameObject.Find("BigWinNew(Clone)"))
                {
                    m_DelayCount = 0;
                    m_ShowLineIndex = 0;
                    m_NeedShowAllLine = false;
                    m_NeedShowBox = true;
                    m_once = false;
                }
            }
        }
    }
    
    /// <summary>
    /// Same result as the free-spin hold timing out in ShowAllAnim, but immediate and without the
    /// big-win check.
    /// </summary>
    void FreeSpinStopWinShow()
    {
        m_DelayCount = 0;
        m_ShowLineIndex = 0;
        m_NeedShowAllLine = false;
        m_NeedShowBox = false;
        m_once = false;
        if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum > 0)
        {
            if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_RewardStyle != EM_RewardStyle.goldAndSpecial)
            {
                Debuger.Log("EM_GAMEEVENT.CanSpin10");
                ViewBase.m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.FreeSpin, null);
            }
        }
        ViewBase.m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.FreeSpinShowSpin, "false");
    }

    /// <summary>
    /// Ends the ClickFast button and sets m_DelayCount to the full box time, so the next
    /// ShowAllBoxAnim tick closes the special-reward box phase.
    /// </summary>
    private void OnClickFast()
    {
        m_StartClickFast = false;
        m_StartClickFastGo = 0;
        ClickFast.SetActive(false);
        m_DelayCount = m_showBoxAnimTimeAll;
    }

    /// <summary>
    /// Shows the ClickFast button; Update hides it after m_showBoxAnimTimeAll seconds.
    /// </summary>
    private void StartClickFast()
    {
        m_StartClickFast = true;
        ClickFast.SetActive(true);
    }

    /// <summary>
    /// Box phase. Special reward styles show every reward and box together for
    /// m_showBoxAnimTimeAll. Other styles show one reward per second and update SlotLineIdLab. When
    /// the phase time has passed, it routes to the first pending feature in a fixed order, then
    /// advances m_ShowLineIndex.
    /// </summary>
    public void ShowAllBoxAnim()
    {
        int allLineNum = m_NeedShowLineNum + m_NeedShowSpeLine;
        
        if (!m_once)
        {
            m_once = true;
            if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_RewardStyle == EM_RewardStyle.goldAndSpecial || ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_RewardStyle == EM_RewardStyle.SpecialReward)
            {
                m_showBoxAnimTime = m_showBoxAnimTimeAll;
                ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_RewardIconAnim.Clear();
                ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_RewardIconAnimFather.Clear();
                ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_RewardLongIconAnim.Clear();
                ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_RewardBoxAnim.Clear();
                for (int i = 0; i < allLineNum; i++)
                {
                    m_showListNew[i].F_ShowAllAnim();
                    if (i < m_NeedShowLineNum)
                    {
                        ShowBoxAnim(i, "true");
                    }
                    
                    
                }
                
                // V_Speconce lets the ClickFast button appear once, then clears it.
                if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_Speconce)
                {
                    ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_Speconce = false;
                    StartClickFast();
                }
            }
            else
            {
                // Label rule: a reward with a positive bonus shows string 10203 formatted with its
                // line id and bonus. The exception is the first visit to index 0 after a spin,
                // when the label still reads "WIN" from ResetAllValue and becomes " WIN ", so the
                // line text starts from the second cycle. float.Parse throws if the bonus text is
                // not numeric.
                if (m_showListNew.Count >= m_ShowLineIndex + 1)
                {
                    if (float.Parse(m_showListNew[m_ShowLineIndex].F_GetLineBonus()) > 0)
                    {
                        if (m_ShowLineIndex == 0 && SlotLineIdLab.text == "WIN")
                        {
                            SlotLineIdLab.text = " WIN ";
                        }
                        else
                        {
                            SlotLineIdLab.text = string.Format(ViewBase.m_ControlMgr.m_DBMgr.F_GetStrById(10203), m_showListNew[m_ShowLineIndex].F_GetLineId(), m_showListNew[m_ShowLineIndex].F_GetLineBonus());    
                        }
                    }
                    else
                    {
                        SlotLineIdLab.text = " WIN ";
                    }
                }
                else
                {
                    SlotLineIdLab.text = " WIN ";
                }
                
                m_showBoxAnimTime = 1f;
                // The anim list is cleared and refilled with only this reward's positions, and
                // CloseBox2 then hides every other box.
                ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_RewardBoxAnim.Clear();
                ShowBoxAnim(m_ShowLineIndex, "false");
                CloseBox2();
            }
        }

        // Phase end. The first matching branch wins: Phoenix mini game, unicorn mini game, other
        // mini game, Medusa, Poseidon, Glorious, spin bonus, new free spin, free-spin end. Each
        // branch that stops the display clears the three display flags, so Update stops calling
        // this.
        if (m_DelayCount >= m_showBoxAnimTime)
        {
            m_DelayCount = 0;
            // Scatter and bonus clips are cut when the box phase ends.
            StopSoundScattar();
            if (ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_NoviceTips == 1)
            {
                bool isNewMiniGamePlay = IsNewMiniGameToPlay();

                // The mini-game flag comes from CheckIsSpecWinShowIndex or from V_IsLeftMiniGame.
                // For the Phoenix alight bar, the bar handles the mini game instead of an alert.
                if ((m_IsThisWinLineIsMiniGame || (isNewMiniGamePlay)) && ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_AlightName == "Phoenix")
                {
                    isNewMiniGamePlay = false;
                    m_NeedShowAllLine = false;
                    m_IsStartShowReward = false;
                    m_NeedShowBox = false;
                    GameObject.Find("AlightBar").GetComponent<Alight_pre>().HasMiniGame();
                }
                else if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.UnicornMagicMiniGame != null)
                {
                    m_NeedShowAllLine = false;
                    m_IsStartShowReward = false;
                    m_NeedShowBox = false;

                    ViewBase.m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.StopCanSpin, null);
                }
                else if (m_IsThisWinLineIsMiniGame || (isNewMiniGamePlay))
                {
                    isNewMiniGamePlay = false;
                    m_NeedShowAllLine = false;
                    m_NeedShowBox = false;
                    m_IsStartShowReward = false;
                    // A non-empty V_MiniGameNameEffOnce shows an intro alert first, which closes
                    // into CloseMiniGame; otherwise the scene changes at once.
                    if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_MiniGameNameEffOnce != "")
                    {
                        ViewBase.m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.MiniGameStart, "", gameObject, "CloseMiniGame", true);
                    }
                    else
                    {
                        CloseMiniGame();
                    }
                }
                else if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.MedusaGameBouns != null)
                {
                    m_NeedShowAllLine = false;
                    m_IsStartShowReward = false;
                    m_NeedShowBox = false;
                    ViewBase.m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.MedusaGamePlay, null);
                }
                else if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.AllPoseidonMiniGame != null)
                {
                    m_NeedShowAllLine = false;
                    m_IsStartShowReward = false;
                    m_NeedShowBox = false;
                    // Poseidon and Glorious mini games open their alerts 1 s later, through Invoke
                    // by method name.
                    float time = 1;
                    Invoke("HasPoseidonMiniGame", time);
                }
                else if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.GloriousPlayMiniGameAll != null)
                {
                    m_NeedShowAllLine = false;
                    m_IsStartShowReward = false;
                    m_NeedShowBox = false;
                    float time = 1;
                    Invoke("HasGloriousMiniGame", time);
                }
                else if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.v_SpinBonus.Count >= 1)
                {
                    if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_SpinBonus != "")
                    {
                        m_NeedShowAllLine = false;
                        m_NeedShowBox = false;
                        m_IsStartShowReward = false;
                        if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.v_SpinBonusNum != 0)
                        {
                            ViewBase.m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.SpinBonusNew, "", gameObject, "CloseSpinBonus", true);
                        }
                        else
                        {
                            ViewBase.m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.SpinBonus, "", gameObject, "CloseSpinBonus", true);
                        }
                    }
                    else
                    {
                        if (IsFreeSpinToPlay())
                        {
                            m_NeedShowAllLine = false;
                            m_NeedShowBox = false;
                            m_IsStartShowReward = false;
                            ShowNewFreeSpin();
                            
                            // Resets the special box duration to its default after a spin-bonus
                            // free spin starts.
                            m_showBoxAnimTimeAll = 5f;
                        }
                        else
                        {
                            Debuger.Log("EM_GAMEEVENT.CanSpin5");
                            
                            if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.StartRewardTopCollectNum == 0)
                            {
                                ViewBase.m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.CanSpin, null);
                            }
                            else
                            {
                                ViewBase.m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.StopCanSpin, null);
                                Debuger.LogError ("无法Spin：" + ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.StartRewardTopCollectNum);
                            }
                        }
                    }
                }
                else if (IsFreeSpinToPlay())
                {
                    m_NeedShowAllLine = false;
                    m_NeedShowBox = false;
                    m_IsStartShowReward = false;
                    ShowNewFreeSpin();
                }
                else if (CheckIsEndFreeSpin(false, false))
                {
                    m_ShowLineIndex = 0;
                    m_NeedShowAllLine = false;
                    m_NeedShowBox = true;
                }
                    
            }
            
            // Advances to the next reward whichever branch ran above. After the last one, the
            // index wraps to 0 and the box phase stays active. Example: 2 lines plus 1 special win
            // show indexes 0, 1, 2, 0 and so on.
            m_ShowLineIndex++;
                
            m_once = false;
            if (m_ShowLineIndex >= allLineNum)
            {
                if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_WinRuleNum == 0 && !ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.F_IsAllSpeWinLineHasId())
                {
                    m_ShowLineIndex = 0;
                    m_NeedShowBox = true;
                    m_NeedShowAllLine = false;
                }
                else
                {
                    m_ShowLineIndex = 0;
                    m_NeedShowAllLine = false;
                    m_NeedShowBox = true;
                }
            }
        }
    }
    
    /// <summary>
    /// Runs 1 s after ShowAllBoxAnim schedules it; it opens the Poseidon mini-game alert without a
    /// callback.
    /// </summary>
    void HasPoseidonMiniGame()
    {
        ViewBase.m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.PoseidonMiniGame, "", null);
    }
    
    void HasGloriousMiniGame()
    {
        ViewBase.m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.GloriousPlayMiniGame, "", null);
    }

    private void ShowAllRewardLine()
    {
        int allLineNum = m_NeedShowLineNum + m_NeedShowSpeLine;
        for (int i = 0; i < allLineNum; i++)
        {
            m_showList[i].F_OnlyShowLine(m_RewardShowState);
        }
        
        if (m_RewardShowState)
        {
            if (m_DelayCount >= m_ChangeShowCount)
            {
                m_RewardShowState = false;
                m_DelayCount = 0;
            }
        }
        else
        {
            if (m_DelayCount >= m_ChangeHideCount)
            {
                m_RewardShowState = true;
                m_DelayCount = 0;
                m_showCount++;
                if (m_MaxShowCount <= m_showCount)
                {
                    m_ShowLineIndex = 0;
                    m_showCount = 0;
                    m_NeedShowAllLine = false;
                    m_NeedShowBox = true;
                    if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum > 0)
                    {
                        if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_RewardStyle != EM_RewardStyle.goldAndSpecial)
                        {
                            Debuger.Log("EM_GAMEEVENT.CanSpin9");
                            ViewBase.m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.FreeSpin, null);
                        }
                    }
                    else
                    {
                        if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_RewardStyle != EM_RewardStyle.goldAndSpecial)
                        {
                            if (CheckIsEndFreeSpin(true))
                            {
                                m_NeedShowBox = false;
                                m_NeedShowAllLine = false;
                                m_IsStartShowReward = false;
                            }
                        }
                        else
                        {
                            if (m_EndSpinBOnus)
                            {
                                m_EndSpinBOnus = false;
                                if (CheckIsEndFreeSpin(true))
                                {
                                    m_NeedShowBox = false;
                                    m_NeedShowAllLine = false;
                                    m_IsStartShowReward = false;
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    private void ShowRewardBox()
    {
        int allLineNum = m_NeedShowLineNum + m_NeedShowSpeLine;
        for (int i = 0; i < allLineNum; i++)
        {
            if (i == m_ShowLineIndex)
            {
                m_showList[i].F_ShowDetailedInfo(true);
            }
            else
            {
                m_showList[i].F_Close();
            }
        }
        
        m_showList[m_ShowLineIndex].F_ShowDetailedInfo(m_RewardShowState);

        if (m_RewardShowState)
        {
            if (m_DelayCount >= m_ChangeShowCount)
            {
                m_RewardShowState = false;
                m_DelayCount = 0;
            }
        }
        else
        {
            if (m_DelayCount >= m_ChangeHideCount)
            {
                m_RewardShowState = true;
                m_DelayCount = 0;
                m_showCount++;
                if (m_MaxShowCount <= m_showCount)
                {
                    m_showCount = 0;
                    
                    ViewBase.m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.EndPlayIconAnim);
                    
                    bool isNewMiniGamePlay = IsNewMiniGameToPlay();

                    if ((m_IsThisWinLineIsMiniGame || (isNewMiniGamePlay)) && ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_AlightName == "Phoenix")
                    {
                        isNewMiniGamePlay = false;
                        m_NeedShowAllLine = false;
                        m_IsStartShowReward = false;
                        m_NeedShowBox = false;
                        GameObject.Find("AlightBar").GetComponent<Alight_pre>().HasMiniGame();
                    }
                    else if (m_IsThisWinLineIsMiniGame || (isNewMiniGamePlay))
                    {
                        isNewMiniGamePlay = false;
                        m_NeedShowAllLine = false;
                        m_NeedShowBox = false;
                        m_IsStartShowReward = false;
                        if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_MiniGameNameEffOnce != "")
                        {
                            ViewBase.m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.MiniGameStart, "", gameObject, "CloseMiniGame", true);
                        }
                        else
                        {
                            CloseMiniGame();
                        }
                    }
                    else if (IsFreeSpinToPlay())
                    {
                        m_NeedShowAllLine = false;
                        m_NeedShowBox = false;
                        m_IsStartShowReward = false;
                        ShowNewFreeSpin();
                    }
                    else if (m_WaitFreeSpinBox)
                    {
                        m_IsStartShowReward = false;
                    }
                    
                    m_ShowLineIndex++;
                    if (m_ShowLineIndex >= allLineNum)
                    {
                        HideLine();
                        
                        if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_WinRuleNum == 0 && !ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.F_IsAllSpeWinLineHasId())
                        {
                            m_ShowLineIndex = 0;
                            m_NeedShowBox = true;
                            m_NeedShowAllLine = false;
                        }
                        else
                        {
                            m_NeedShowAllLine = true;
                            m_NeedShowBox = false;
                        }
                    }
                }
            }
        }
    }

    
    /// <summary>
    /// Per-spin reset called from StartSpin. It rearms the tier sound guards, the big-win alert
    /// guard and the multi-wild sound guard, and restores the label text "WIN" that ShowAllBoxAnim
    /// compares against.
    /// </summary>
    private void ResetAllValue()
    {
        m_NeedShowLineNum = 0;
        m_IsShowWinAnim = false;
        m_IsStartShowReward = false;
        m_NeedShowAllLine = false;
        m_NeedShowBox = false;
        m_showCount = 0;
        m_DelayCount = 0;
        m_IsPlayedTinyTinyWinEff = false;
        m_IsPlayedSmallSmallWinEff = false;
        m_IsPlayedTinyWinEff = false;
        m_IsPlayedSmallWinEff = false;
        m_IsPlayedMidWinEff = false;
        m_IsPlayedMidMidWinEff = false;
        m_ifFirstMultiWild = false;
        
        SlotLineIdLab.text = "WIN";
    }

    private void HideLine()
    {
        for (int i = 0; i < m_showListNew.Count; i++)
        {
            m_showListNew[i].F_Close();
        }
    }

    private void HideLineBox()
    {
        CloseBox();
    }

    /// <summary>
    /// With at least two special wins and no mini game left open, the display skips the whole-win
    /// phase and starts the box phase at reward index 1.
    /// </summary>
    private void CheckIsSpecWinShowIndex()
    {
        if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeWinNum >= 2)
        {
            m_IsThisWinLineIsMiniGame = IsNewMiniGameToPlay();
            if (!m_IsThisWinLineIsMiniGame)
            {
                m_NeedShowAllLine = false;
                m_NeedShowBox = true;
                m_ShowLineIndex = 1;
            }
        }
    }

    /// <summary>
    /// Stops the tier's source only if it exists and is still playing; the sound manager gives no
    /// other handle.
    /// </summary>
    private void StopTinyWinEff()
    {
        if (m_TinyWinSource != null && m_TinyWinSource.isPlaying)
        {
            m_TinyWinSource.Stop();
        }
    }
    
    private void StopSmallWinEff()
    {
        if (m_SmallWinSource != null && m_SmallWinSource.isPlaying)
        {
            m_SmallWinSource.Stop();
        }
    }
    
    private void StopMidWinEff()
    {
        if (m_MidWinSource != null && m_MidWinSource.isPlaying)
        {
            m_MidWinSource.Stop();
        }
    }

    /// <summary>
    /// Hides the reward parent and boxes without destroying them, so the next evaluation can reuse
    /// them.
    /// </summary>
    private void CleanAllLine()
    {
        if (m_RewardFather != null)
        {
            m_RewardFather.SetActive(false);
        }
        CloseBox();
    }
    
    /// <summary>
    /// Picks the free-spin intro in order: selection alert, turntable (which delays the console's
    /// spin and clears its flag), free-spin turn (only while V_IfFreeSpinTurn is set), or the plain
    /// FreeSpinStart alert. The plain alert is skipped when StartRewardTopCollectNum is 2 or 4.
    /// Each alert closes into CloseFreeSpin or CloseFreeSpin2.
    /// </summary>
    public void ShowNewFreeSpin()
    {
        if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_IsSellectFreeSpin)
        {
            ViewBase.m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.FreeSpinSelect, "", gameObject, "CloseFreeSpin", true);
        }
        else if(ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_IfTurntableFreeSpin)
        {
            MyGameConsole.DelaySpin(15);
            ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_IfTurntableFreeSpin = false;
            ViewBase.m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.TurntableScattar, "", gameObject, "CloseFreeSpin2", true);

        }
        else if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinTurn != "")
        {
            if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_IfFreeSpinTurn)
            {
                ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_IfFreeSpinTurn = false;
                ViewBase.m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.FreeSpinTurn, "", gameObject, "CloseFreeSpin2", true);

            }
        }
        else
        {
            if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.StartRewardTopCollectNum == 2 || ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.StartRewardTopCollectNum == 4)
            {
                Debuger.Log("移动条中freespin奖励");
            }
            else
            {
                ViewBase.m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.FreeSpinStart, "", gameObject, "CloseFreeSpin", true);
            }
         
        }
    }
    
    /// <summary>
    /// For each win tier, a clip in the current mission's resource pack replaces the inspector
    /// clip, and its length is stored in the slots DB. The else branches read the inspector clip's
    /// length, so those clips must be assigned. The (long) cast truncates, so a 3.8 s clip records
    /// 3.
    /// </summary>
    void initSoundEff()
    {
        
        string resPackName = ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
        if (ViewBase.m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(resPackName, "tinyWin"))
        {
            m_TinyWinAudio = ViewBase.m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(resPackName, "tinyWin");
            ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_TinyWinTime = (long)m_TinyWinAudio.length;
        }
        else
        {
            ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_TinyWinTime = (long)m_TinyWinAudio.length;
        }
        
        if (ViewBase.m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(resPackName, "SmallWin"))
        {
            m_SmallWinAudio = ViewBase.m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(resPackName, "SmallWin");
            ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_SmallWinTime = (long)m_SmallWinAudio.length;
        }
        else
        {
            ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_SmallWinTime = (long)m_SmallWinAudio.length;
        }
        
        if (ViewBase.m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(resPackName, "MidWin"))
        {
            m_MidWinAudio = ViewBase.m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(resPackName, "MidWin");
            ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_MidWinTime = (long)m_MidWinAudio.length;

        }
        else
        {
            ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_MidWinTime = (long)m_MidWinAudio.length;
        }
        
        if (ViewBase.m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(resPackName, "MidMidWin"))
        {
            m_MidMidWinAudio = ViewBase.m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(resPackName, "MidMidWin");
            ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_MidMidWinTime = (long)m_MidMidWinAudio.length;
            
        }
        else
        {
            ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_MidMidWinTime = (long)m_MidMidWinAudio.length;
        }
        
        if (ViewBase.m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(resPackName, "SmallSmallWin"))
        {
            m_SmallSmallWinAudio = ViewBase.m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(resPackName, "SmallSmallWin");
            ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_SmallSmallWinTime = (long)m_SmallSmallWinAudio.length;
        }
        else
        {
            ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_SmallSmallWinTime = (long)m_SmallSmallWinAudio.length;
        }
        
        if (ViewBase.m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(resPackName, "tinytinyWin"))
        {
            m_TinyTinyWinAudio = ViewBase.m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(resPackName, "tinytinyWin");
            ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_TinyTinyWinTime = (long)m_TinyTinyWinAudio.length;
            
        }
        else
        {
            ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_TinyTinyWinTime = (long)m_TinyTinyWinAudio.length;
        }
        
        // A recorded length of 0, whether from a clip shorter than one second or an empty clip,
        // falls back to 2 s (tiny tiers), 3 s (small tiers) or 4 s (mid tiers).
        if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_TinyTinyWinTime == 0)
        {
            ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_TinyTinyWinTime = 2;
        }
        if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_TinyWinTime == 0)
        {
            ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_TinyWinTime = 2;
        }
        if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_SmallSmallWinTime == 0)
        {
            ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_SmallSmallWinTime = 3;
        }
        if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_SmallWinTime == 0)
        {
            ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_SmallWinTime = 3;
        }
        if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_MidWinTime == 0)
        {
            ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_MidWinTime = 4;
        }
        if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_MidMidWinTime == 0)
        {
            ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_MidMidWinTime = 4;
        }
        
        // Free-spin hold times are clip length plus 1 s. Example: a 3.8 s SmallWin clip records 3,
        // so the small-win hold is 4 s.
        m_freeSpinTinyAnimTime = ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_TinyWinTime +  1;
        m_freeSpinSmallAnimTime = ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_SmallWinTime +  1;
        m_freeSpinMidAnimTime = ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_MidWinTime + 1;
        m_freeSpinMidMidAnimTime = ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_MidMidWinTime + 1;
        m_freeSpinTinyTinyAnimTime = ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_TinyTinyWinTime + 1;
        m_freeSpinSmallSmallAnimTime = ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_SmallSmallWinTime + 1;
    }
    
    /// <summary>
    /// Plays only with sound effects enabled and only once per spin; the returned source is kept
    /// for StopSmallWinEff.
    /// </summary>
    private void PlaySmallWinEff()
    {
        if (ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0 && !m_IsPlayedSmallWinEff)
        {
            m_IsPlayedSmallWinEff = true;
            m_SmallWinSource = ViewBase.m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_SmallWinAudio, false);
        }
    }

    private void PlayTinyWinEff()
    {
        if (ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0 && !m_IsPlayedTinyWinEff)
        {
            m_IsPlayedTinyWinEff = true;
            m_TinyWinSource = ViewBase.m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_TinyWinAudio, false);
        }
    }
    
    private void PlaySmallSmallWinEff()
    {
        if (ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0 && !m_IsPlayedSmallSmallWinEff)
        {
            m_IsPlayedSmallSmallWinEff = true;
            m_SmallSmallWinSource = ViewBase.m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_SmallSmallWinAudio, false);
        }
    }
    
    private void PlayTinyTinyWinEff()
    {
        if (ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0 && !m_IsPlayedTinyTinyWinEff)
        {
            m_IsPlayedTinyTinyWinEff = true;
            m_TinyTinyWinSource = ViewBase.m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_TinyTinyWinAudio, false);
        }
    }
    
    private void PlayMidWinEff()
    {
        if (ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0 && !m_IsPlayedMidWinEff)
        {
            m_IsPlayedMidWinEff = true;
            m_MidWinSource = ViewBase.m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_MidWinAudio, false);
        }
    }
    
    private void PlayMidMidWinEff()
    {
        if (ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0 && !m_IsPlayedMidMidWinEff)
        {
            m_IsPlayedMidMidWinEff = true;
            m_MidMidWinSource = ViewBase.m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_MidMidWinAudio, false);
        }
    }

    /// <summary>
    /// Priority chain of post-spin features. A check that fires opens an alert, plays an animation
    /// or sends an event, and this method returns false so the caller stops; the named callbacks
    /// lead back into SpinEndShowWinRule. Flags are cleared before handing off, so the re-entered
    /// pass moves on to later checks. Order is significant: an earlier feature preempts every later
    /// one on that pass. Returns true only when nothing is pending.
    /// </summary>
    private bool CheckSpecEvent()
    {

        // The expanding flag is cleared whether or not ExpandingRowArr exists. Only a non-null
        // array opens the Medusa long icons.
        if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.hasExpanding)
        { 
            ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.hasExpanding = false;

            if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.ExpandingRowArr != null)
            {
                GameObject.Find("MedusaRespinGameObj").GetComponent<MedusaRespinGame_pre>().OpenLongIcon();
                return false;
            }
        }
        // The Facebook bonus alert closes into FreeSpinAniPlayFirstEnd, which re-enters the
        // evaluation.
        if (ViewBase.m_ControlMgr.m_PhoneHelper.IfFacebookBonus)
        {
            ViewBase.m_ControlMgr.m_PhoneHelper.IfFacebookBonus = false;
            ViewBase.m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.FaceBookBonus, "1", gameObject, "FreeSpinAniPlayFirstEnd", true);
            return false;
        }
        
        if (ViewBase.m_ControlMgr.m_DBMgr.m_RaceDB.V_HasRankBonus() && ViewBase.m_ControlMgr.m_DBMgr.m_RaceDB.V_GetRaceEndInfo != null)
        {
            ViewBase.m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.EndHasBonus, "1", gameObject, "CloseRaceInfoWin", true);
            return false;
        }
        // All-jackpot rewards need the ALLjackPot name or a panel type other than -1, and a
        // positive AllJackPotType. A non-empty V_AllJackPotBonusType shows the bonus step first,
        // through AllJackPotRewardA, before the plain reward alert.
        if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_ALLjackPotName == "ALLjackPot" || ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.AllJackPotPanelType != -1)
        {
            int allJackPotType = 0;
            allJackPotType = ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.AllJackPotType;
            if (allJackPotType > 0)
            {
                if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_AllJackPotBonusType != "")
                {
                    ViewBase.m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.AllJackPotReward, "0", gameObject, "AllJackPotRewardA", true);
                }
                else
                {
                    ViewBase.m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.AllJackPotReward, "", gameObject, "CloseOneJackPotBonus", true);
                }
                return false;
            }
        }
        // Collect flags are consumed even when their value is 0 or the name does not match; in
        // that case the chain simply continues.
        if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.m_hasCollectSprite)
        {
            ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.m_hasCollectSprite = false;
            if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.CollectTitle != 0)
            {
                ViewBase.m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.CollectSprite, ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.CollectTitle.ToString());
                return false;
            }
        }
        if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.m_hasOnceJackPotCollect)
        {
            ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.m_hasOnceJackPotCollect = false;
            if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.OnceJackPotBarOpen != 0)
            {
                ViewBase.m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.CollectSprite, ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.OnceJackPotBarOpen.ToString());
                return false;
            }
        }
        if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.HasTopCollect)
        {
            ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.HasTopCollect = false;
            if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_ALLTopCollectName == "ALLTopCollect")
            {
                ViewBase.m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.CollectMoveIcon, null);
                return false;
            }
        }
        
        if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.HasCollectWild)
        {
            ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.HasCollectWild = false;
            if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_ALLTopCollectName == "CollectWildTwo")
            {
                ViewBase.m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.CollectTwoWild, null);
                return false;
            }
        }
        
        if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.HasCollectIconJackPot)
        {
            ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.HasCollectIconJackPot = false;
            if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_ALLTopCollectName == "CollectIconJackPot")
            {
                ViewBase.m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.CollectIconJackPot, null);
                return false;
            }
        }

        // From here the checks delegate to helper methods, each returning true when it has handed
        // off.
        if (CheckOnceWILDAminPlay())
        {
            return false;
        }

        if (CheckOnceSingleWILDAminPlay())
        {
            return false;
        }
        
        if (CheckWildRosePlay())
        {
            return false;
        } 


        if (CheckVampireMoneyPlay())
        {
            return false;
        }

        if (CheckSoaringEaglePlay())
        {
            return false;
        }
	
		if (CheckCollectMis()) {
			return false;
		}
		if (CheckCollectMisBonus()) {
			return false;
		}
		if (CheckSendCoin()) {
			return false;
		}
		if (CheckRespinPlay()) {
			return false;
		}

        if (CheckRespinNewPlay())
        {
            return false;
        }

		if (CheckTwoBirdWildPlay()) {
			return false;
		}

		if (CheckHotSymbolPlay()) {
			return false;
		}
		if (CheckCompassWildPlay()) {
			return false;
		}
		if (CheckNtoNWildPlay()) {
			return false;
		}
        if (CheckMiddleBigIconPlay())
        {
            return false;
        }
        if (CheckRevealPlay())
        {
            return false;
        }
        if (CheckJackPotPlay())
        {
            return false;
        }
        if (CheckDragonsPlay())
        {
            return false;
        }
        if (CheckBigAnim345Play())
        {
            return false;
        }
        // When V_NoviceTips is 0, evaluation stops here and reports nothing pending, so the
        // remaining checks (wild changes, movies, diamonds, jackpots, big wins, free-spin end,
        // level-up) are skipped.
        if(ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_NoviceTips == 0)
        {
            return true;
        }

        if (CheckHasCollectThree())
        {
            return false;
        }
        if (CheckChangeIconToWild())
        {
            return false;
        }
		if (CheckCircleWildEnd())
		{
			return false;
		}

        if (CheckBigRankWild())
        {
            return false;
        }

        if (CheckMovieNeedPlay())
        {
            return false;
        }
        // The big-icon animation is considered only when V_BigIconVideo is 1.
        if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_BigIconVideo == 1)
        {
            if (BigIconAdminPlay())
            {
                return false;
            }    
        }
        
        if (CheckStandIconNeedPlay())
        {
            return false;
        }
        
        // With turntable result 3, the turntable and second diamond-bonus alerts come before the
        // wild change and the diamond bar. With any other result, the diamond bar comes first.
        // Whichever fires first on a pass wins.
        if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_TurntableScattarResult == 3)
        {
            if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_TurntableType != "")
            {
                if ( ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_IfTurntableScattar)
                {
                    // The console's spin is delayed before the turntable alert opens; the alert
                    // closes into CloseTurntableScattar.
                    MyGameConsole.DelaySpin(15);
                    ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_IfTurntableScattar = false;
                    ViewBase.m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.TurntableScattar, "", gameObject, "CloseTurntableScattar", true);
                    return false;
                }
                if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_IfGetDiamondBonus2)
                {
                    ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_IfGetDiamondBonus2 = false;
                    ViewBase.m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.DiamondBonus, "", gameObject, "CloseDiamondBonus", true);
                    return false;
                }
            }
            if (CheckChangeIconToWild2())
            {
                return false;
            }
            if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_DiamondBarName != "")
            {
                if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_IfGetDiamond)
                {
                    ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_IfGetDiamond = false;
                    // DiamondPoint "-1" hands off to the diamond bar; its DiamondPointEnd event
                    // re-enters through HandleEventMsg.
                    ViewBase.m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.DiamondPoint, "-1");
                    return false;
                }
                if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_IfGetDiamondBonus)
                {
                    ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_IfGetDiamondBonus = false;
                    ViewBase.m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.DiamondBonus, "", gameObject, "CloseDiamondBonus", true);
                    return false;
                }   
            }
        }
        else
        {
            if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_DiamondBarName != "")
            {
                if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_IfGetDiamond)
                {
                    ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_IfGetDiamond = false;
                    ViewBase.m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.DiamondPoint, "-1");
                    return false;
                }
                if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_IfGetDiamondBonus)
                {
                    ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_IfGetDiamondBonus = false;
                    ViewBase.m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.DiamondBonus, "", gameObject, "CloseDiamondBonus", true);
                    return false;
                }   
            }
            if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_TurntableType != "")
            {
                if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_IfTurntableScattar)
                {
                    MyGameConsole.DelaySpin(15);
                    ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_IfTurntableScattar = false;
                    ViewBase.m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.TurntableScattar, "", gameObject, "CloseTurntableScattar", true);
                    return false;
                }
                if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_IfGetDiamondBonus2)
                {
                    ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_IfGetDiamondBonus2 = false;
                    ViewBase.m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.DiamondBonus, "", gameObject, "CloseDiamondBonus", true);
                    return false;
                }
            }
            if (CheckChangeIconToWild2())
            {
                return false;
            }
        }
        
        if (CheckPositionBonus())
        {
            return false;
        }

        // One-jackpot missions: the collect event comes before the bonus alert. A non-empty
        // V_AllJackPotBonusType routes the bonus through AllJackPotRewardB.
        if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_OneJackPotName == "OneJackPot")
        {
            if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_IfOneJackPotCollect)
            {
                ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_IfOneJackPotCollect = false;
                ViewBase.m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.OneJackPot ,"0");
                return false;
            }
            if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_IfOneJackPotBonus)
            {
                ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_IfOneJackPotBonus = false;
                if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_AllJackPotBonusType != "")
                {
                    ViewBase.m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.AllJackPotReward, "0", gameObject, "AllJackPotRewardB", true);
                }
                else
                {
                    ViewBase.m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.OneJackPotBonus, "", gameObject, "CloseOneJackPotBonus", true);
                }

                return false;
            }
        }
        
        if (CheckWildPropPlay())
        {
            return false;
        }

        // The five-in-a-row alert is shown with false as its last argument, unlike the other
        // alerts here, and closes into CloseMaxIconShow.
        if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_IsMaxIconShow)
        {
            ViewBase.m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.FiveInARow, "", gameObject, "CloseMaxIconShow", false);
            return false;
        }
        
        // The free bet alert needs a multiplier text, a positive win and V_FreeBet above 1.
        if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_Mulitiply != "" && ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_LastWin > 0 && ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeBet > 1)
        {
            ViewBase.m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.FreeBet, "", gameObject, "CloseFreeBet", true);
            return false;
        }
        
        if (CheckCuddlyPlay())
        {
            return false;
        }

        // The scatter selection alert closes straight into SpinEndShowWinRule.
        if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.ScatterSelectIcon.Count > 0)
        {
            ViewBase.m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.TwoScatterSelect, "", gameObject, "SpinEndShowWinRule", true);
            return false;
        }

        // The big-win alert comes after every feature above, and its callback CloseWinAnim
        // re-enters.
        if (IsPlayWinRewardAnim(ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_LastWin, "CloseWinAnim"))
        {
            return false;
        }

        // In this call CheckIsEndFreeSpin only sets m_WaitFreeSpinBox and returns false for the
        // listed reward styles. The chain continues, and the display resolves the free-spin end
        // later.
        if (CheckIsEndFreeSpin(true, true))
        {
            return false;
        }
        
        if (CheckAddProp())
        {
            return false;
        }
        
        if (CheckTimeBarBonus())
        {
            return false;
        }
        
        if (CheckDailyBarBonus())
        {
            return false;
        }

        
        // The level-up alert is last; its flag is cleared before the alert opens.
        if (ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.V_IsLvUped)
        {
            ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.V_IsLvUped = false;
            ViewBase.m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.PlayerLevelUpNew, "", gameObject, "CloseLvUp", true);
            return false;
        }

        return true;
    }

    /// <summary>
    /// Post-spin prompts that only run when the mission has nothing pending (no saved respin bet,
    /// free-spin selection, free time, mini game, respin, new respin, Medusa respin, Glorious or
    /// Poseidon game). Each prompt closes into CloseRateWin, which sends CanSpin2. When something
    /// is pending, the random-activity type and rate coins are cleared instead.
    /// </summary>
    public bool CheckSpecEvent2()
    {
        if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.SaveRespinBet.Count == 0 && !ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.IfFreeSel && ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.FreeTime == 0 && ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.MiniGame == 0 && !ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.IfRespin && !ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.m_IfNewRespin && !ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.HasMedusaRespin && ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.GloriousPlayMiniGameAll == null && ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.AllPoseidonMiniGame == null)
        {
            // The rate prompt needs V_RateCoins not 0, a non-empty m_GooglePlayAdd and no auto
            // spins remaining.
            if (ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_RateCoins != 0 && ViewBase.m_ControlMgr.m_PhoneHelper.m_GooglePlayAdd != "" && ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_AutoSpinNum <= 0)
            {
                ViewBase.m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.GoToRate, "", gameObject, "CloseRateWin", true);
                return false;
            }
            if (ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.SpinTurntable_base != "0")
            {
                ViewBase.m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.SpinTurntable, "", gameObject, "CloseRateWin", true);
                return false;
            }
            // The random activity shows once, when its type is set and no auto spins remain. It
            // then requests activity data with type and "from" = 2 and sets StopRandomCallBack to
            // false.
            if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.M_RandomActivityType != "" && ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.RandomActivityOnce && ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_AutoSpinNum <= 0)
            {
                ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.RandomActivityOnce = false;
                ViewBase.m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.RandomActiveInfoBox, "", gameObject, "CloseRateWin", true);
                Hashtable table = new Hashtable();
                table.Add("type", ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.M_RandomActivityType);
                table.Add("from", 2);
                ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.F_GetRandomAct(table);
                ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.StopRandomCallBack = false;
                return false;
            }
        }
        else
        {
            ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.M_RandomActivityType = "";
            ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_RateCoins = 0;
        }
    
        return true;
    }
    

    /// <summary>
    /// Classifies a win against multiples of V_PlayCost and plays the big-win sounds on the way.
    /// From 5x to under 10x it plays the big-win sound and the WinNumFather animation but still
    /// returns smallWin. From 10x up it plays the bigger sound. Tiers: 10x-20x bigWin, 20x-50x
    /// megaWin, 50x-100x surperWin, 100x and up supersuperWin. Example: bet 100, win 2500 gives
    /// megaWin.
    /// </summary>
    private EM_WinRewardAnimStyle CheckWinRewardNumUseAnim(float winNum)
    {
        if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost * 5 <= winNum && ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost * 10 > winNum)
        {
            PlayBigWinRandomSound();
            WinNumFather.GetComponent<WinNumFather_pre>().PlayAnim();
        }

        if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost * 10 <= winNum)
        {
            PlayBigBigWinRandomSound();
        }

        if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost * 10 <= winNum && ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost * 20 > winNum)
        {
            return EM_WinRewardAnimStyle.bigWin;
        }
        if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost * 20 <= winNum && ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost * 50 > winNum)
        {
            return EM_WinRewardAnimStyle.megaWin;
        }
        if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost * 50 <= winNum && ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost * 100 > winNum)
        {
            return EM_WinRewardAnimStyle.surperWin;
        }
        if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost * 100 <= winNum)
        {
            return EM_WinRewardAnimStyle.supersuperWin;
        }
        return EM_WinRewardAnimStyle.smallWin;
    }
    
    /// <summary>
    /// Picks the win audio tier by win as a multiple of V_PlayCost: [7.5, 10) midWin, [5, 7.5)
    /// midmidWin, [2.5, 5) smallWin, [1, 2.5) smallsmallWin, [0.5, 1) tinyWin, above 0 and under
    /// 0.5 tinytinyWin. Anything else, including 10x or more and 0, is none. Example: bet 100, win
    /// 60 gives tinyWin.
    /// </summary>
    public EM_WinRewardAudioStyle CheckWinRewardNumUseAudio(float winNum)
    {
        if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost * 7.5f <= winNum && ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost * 10 > winNum)
        {
            return EM_WinRewardAudioStyle.midWin;
        }
        if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost * 5 <= winNum && ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost * 7.5f > winNum)
        {
            return EM_WinRewardAudioStyle.midmidWin;
        }
        if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost * 2.5f <= winNum && ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost * 5 > winNum)
        {
            return EM_WinRewardAudioStyle.smallWin;
        }
        if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost * 1 <= winNum && ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost * 2.5f > winNum)
        {
            return EM_WinRewardAudioStyle.smallsmallWin;
        }
        if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost * 0.5f <= winNum && ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost * 1 > winNum)
        {
            return EM_WinRewardAudioStyle.tinyWin;
        }
        if (0 < winNum && ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost * 0.5f > winNum)
        {
            return EM_WinRewardAudioStyle.tinytinyWin;
        }
        

        return EM_WinRewardAudioStyle.none;
        
    }

    /// <summary>
    /// Opens the big-win alert for tiers of 10x bet and up, at most once per spin, and returns true
    /// when it did. With type 0 the BigWinNew parameter is "0" to "3" for big, mega, super and
    /// supersuper; with type 1 it is "4" to "7". Tiers below 10x return false, although the 5x-10x
    /// sound still plays inside CheckWinRewardNumUseAnim.
    /// </summary>
    private bool IsPlayWinRewardAnim(float WinNum, string CallBack,int type = 0)
    {
        if (!m_IsShowWinAnim)
        {
            // Classifying can set m_IsShowWinAnim through the big-win sounds. That happens after
            // the guard above, so this alert still opens, but later calls in the same spin do not.
            EM_WinRewardAnimStyle winStyle = CheckWinRewardNumUseAnim(WinNum);
            switch (winStyle)
            {
                case EM_WinRewardAnimStyle.supersuperWin:
                        // Only the CloseWinAnim callback sets m_IfBigWin, so re-entries are
                        // blocked until that callback clears it.
                        if (CallBack == "CloseWinAnim")
                        {
                            if (!m_IfBigWin) 
                                m_IfBigWin = true;
                        }
                        // When V_BeforeBigWinEff is not -1, a pre-effect alert plays first and its
                        // EndBeforeBigWinEff (or NewEndBeforeBigWinEff for type 1) callback opens
                        // BigWinNew. That callback always closes with CloseWinAnim, whatever
                        // CallBack was passed.
                        if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_BeforeBigWinEff != -1)
                        {
                            if (type == 1)
                            {
                                ViewBase.m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.BeforeBigWin, "", gameObject, "NewEndBeforeBigWinEff4", true);
                            }
                            else
                            {
                                ViewBase.m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.BeforeBigWin, "", gameObject, "EndBeforeBigWinEff4", true); 
                            }
                        }
                        else
                        {
                            if (type == 1)
                            {
                                ViewBase.m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.BigWinNew, "7", gameObject, CallBack, true);
                            }
                            else
                            {
                                ViewBase.m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.BigWinNew, "3", gameObject, CallBack, true);
                            }
                        }
                        m_IsShowWinAnim = true;
                        // Achievement megaWin5 is reported for supersuper, mega and super wins,
                        // and bigWin5 for big wins; the Amazon platform gets the same ids.
                        ViewBase.m_ControlMgr.m_GoogleServerHelper.F_AddAchievement(GoogleServerHelper.EM_AchievementsId.megaWin5);
                        switch (ViewBase.m_ControlMgr.PlatformType)
                        {
                            case EM_PlatformType.Amazon:
                                ViewBase.m_ControlMgr.m_AmazonHelper.F_AddAchievement(AmazonHelper.EM_AchievementsId.megaWin5);
                                break;
                        }
                        
                        return true;
                case EM_WinRewardAnimStyle.bigWin:
                        if (CallBack == "CloseWinAnim")
                        {
                            if (!m_IfBigWin) 
                                m_IfBigWin = true;
                        }
                        if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_BeforeBigWinEff != -1)
                        {
                            if (type == 1)
                            {
                                ViewBase.m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.BeforeBigWin, "", gameObject, "NewEndBeforeBigWinEff1", true);
                            }
                            else
                            {
                                ViewBase.m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.BeforeBigWin, "", gameObject, "EndBeforeBigWinEff1", true);
                            }
                        }
                        else
                        {
                            if (type == 1)
                            {
                                ViewBase.m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.BigWinNew, "4", gameObject, CallBack, true);
                            }
                            else
                            {
                                ViewBase.m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.BigWinNew, "0", gameObject, CallBack, true);
                            }
                        }
                        m_IsShowWinAnim = true;
                        ViewBase.m_ControlMgr.m_GoogleServerHelper.F_AddAchievement(GoogleServerHelper.EM_AchievementsId.bigWin5);
                        switch (ViewBase.m_ControlMgr.PlatformType)
                        {
                            case EM_PlatformType.Amazon:
                                ViewBase.m_ControlMgr.m_AmazonHelper.F_AddAchievement(AmazonHelper.EM_AchievementsId.bigWin5);
                                break;
                        }
                        return true;
                case EM_WinRewardAnimStyle.megaWin:
                        if (CallBack == "CloseWinAnim")
                        {
                            if (!m_IfBigWin) 
                                m_IfBigWin = true;
                        }
                        if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_BeforeBigWinEff != -1)
                        {
                            if (type == 1)
                            {
                                ViewBase.m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.BeforeBigWin, "", gameObject, "NewEndBeforeBigWinEff2", true);
                            }
                            else
                            {
                                ViewBase.m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.BeforeBigWin, "", gameObject, "EndBeforeBigWinEff2", true);
                            }
                            
                        }
                        else
                        {
                            if (type == 1)
                            {
                                ViewBase.m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.BigWinNew, "5", gameObject, CallBack, true);
                            }
                            else
                            {
                                ViewBase.m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.BigWinNew, "1", gameObject, CallBack, true);
                            }
                        }
                        m_IsShowWinAnim = true;
                        ViewBase.m_ControlMgr.m_GoogleServerHelper.F_AddAchievement(GoogleServerHelper.EM_AchievementsId.megaWin5);
                        switch (ViewBase.m_ControlMgr.PlatformType)
                        {
                            case EM_PlatformType.Amazon:
                                ViewBase.m_ControlMgr.m_AmazonHelper.F_AddAchievement(AmazonHelper.EM_AchievementsId.megaWin5);
                                break;
                        }
                        return true;
                case EM_WinRewardAnimStyle.surperWin:
                        if (CallBack == "CloseWinAnim")
                        {
                            if (!m_IfBigWin) 
                                m_IfBigWin = true;
                        }
                        if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_BeforeBigWinEff != -1)
                        {
                            if (type == 1)
                            {
                                ViewBase.m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.BeforeBigWin, "", gameObject, "NewEndBeforeBigWinEff3", true);
                            }
                            else
                            {
                                ViewBase.m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.BeforeBigWin, "", gameObject, "EndBeforeBigWinEff3", true);
                            }
                        }
                        else
                        {
                            if (type == 1)
                            {
                                ViewBase.m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.BigWinNew, "6", gameObject, CallBack, true);
                            }
                            else
                            {
                                ViewBase.m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.BigWinNew, "2", gameObject, CallBack, true);
                            }
                        }

                        m_IsShowWinAnim = true;
                        ViewBase.m_ControlMgr.m_GoogleServerHelper.F_AddAchievement(GoogleServerHelper.EM_AchievementsId.megaWin5);
                        switch (ViewBase.m_ControlMgr.PlatformType)
                        {
                            case EM_PlatformType.Amazon:
                                ViewBase.m_ControlMgr.m_AmazonHelper.F_AddAchievement(AmazonHelper.EM_AchievementsId.megaWin5);
                                break;
                        }
                        return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Handles the first evaluation after free spins end (V_FirstEndFreeSpin). It returns true when
    /// that flag is set, except for the isCheckSpec early returns, and false otherwise.
    /// m_WaitFreeSpinBox is cleared on every call.
    /// </summary>
    private bool CheckIsEndFreeSpin(bool isLineShowEnd, bool isCheckSpec = false)
    {
        m_WaitFreeSpinBox = false;
        if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_FirstEndFreeSpin)
        {
            switch (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_RewardStyle)
            {
                // No reward: the CheckSpecEvent call only marks the wait. A line-display call arms
                // the 2 s timer in Update that shows the FreeSpinEnd alert.
                case EM_RewardStyle.noReward:
                    if (isCheckSpec)
                    {
                        m_WaitFreeSpinBox = true;
                        return false;
                    }
                    if (isLineShowEnd)
                    {
                        m_FreeSpinEndNoReward = true;
                    }
                    break;
                case EM_RewardStyle.goldReward:
                case EM_RewardStyle.multiGoldReward:
                    if (isCheckSpec)
                    {
                        m_WaitFreeSpinBox = true;
                        return false;
                    }
                    // For coin rewards, SpinEndShowWinRule runs while V_FirstEndFreeSpin is still
                    // set, then the flag is cleared and the FreeSpinEnd alert opens, closing into
                    // CloseGetFreeReward.
                    if (isLineShowEnd)
                    {
                        SpinEndShowWinRule();
                        ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_FirstEndFreeSpin = false;
                        ViewBase.m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.FreeSpinEnd, "", gameObject, "CloseGetFreeReward", true);
                        ViewBase.m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.EndFreeSpinStart, null);
                        SlotsReward.F_DesFreeSpinAniAnim();
                    }
                    break;
                case EM_RewardStyle.SpecialReward:
                case EM_RewardStyle.goldAndSpecial:
                    if (isCheckSpec)
                    {
                        m_EndFreeSpinEvent = true;
                        m_WaitFreeSpinBox = true;
                        return false;
                    }
                    else
                    {
                        // Special rewards finish here only on calls made with isLineShowEnd false,
                        // such as from the box phase and RealCloseFreeSpin.
                        if (!isLineShowEnd)
                        {
                            SpinEndShowWinRule();
                            ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_FirstEndFreeSpin = false;
                            ViewBase.m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.FreeSpinEnd, "", gameObject, "CloseGetFreeReward", true);
                            ViewBase.m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.EndFreeSpinStart, null);
                            SlotsReward.F_DesFreeSpinAniAnim();
                        }
                    }
                    break;
            }
            
            return true;
        }
        return false;
    }
    
    
    /// <summary>
    /// Closing callback of the FreeSpinEnd alert. When V_FreeSpinResNameEffAfter names an effect
    /// with a non-zero EndEffAfterTime2 delay, the end prefab plays and RealFreeSpinEnd runs after
    /// that delay; otherwise RealFreeSpinEnd runs at once.
    /// </summary>
    private void CloseGetFreeReward()
    {
        if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinResNameEffAfter != string.Empty )
        {
            if (EndEffAfterTime2[int.Parse(ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinResNameEffAfter)] != 0)
            {
                MyGameConsole.V_WaitFreeSpinTime = EndEffAfterTime[int.Parse(ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinResNameEffAfter)];
                CreatEndAfterEff();
                base.Invoke("RealFreeSpinEnd", EndEffAfterTime2[int.Parse(ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinResNameEffAfter)]);
            }
            else
            {
                RealFreeSpinEnd();
            }
        }
        else
        {
            RealFreeSpinEnd();
        }
        
    }
    
    /// <summary>
    /// Finishes free spins: restores the console wait to 0.3 s, then either stops auto spin and
    /// switches the console buttons (when a respin bet is saved) or unlocks spinning, and re-enters
    /// the evaluation.
    /// </summary>
    private void RealFreeSpinEnd()
    {
        if (m_EndFreeSpinEvent)
        {
            m_EndFreeSpinEvent = false;
        }
        
        MyGameConsole.V_WaitFreeSpinTime = 0.3f;

        if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.SaveRespinBet.Count > 0)
        {
            ViewBase.m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.StopAutoSpinOutSide, null);
            MyGameConsole.ChangeBtnStateAfterPlayTable(false);
        }
        else
        {
            Debuger.Log("EM_GAMEEVENT.CanSpin6");
            ViewBase.m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.CanSpin, null);
        }
        SpinEndShowWinRule();
    }

    
    private void PlayLevelAddCoinAnim()
    {
        ViewBase.m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.LevelUpAddCoinAinm, "0");
    }

    private void PlayRaceAddCoinAnim()
    {
        ViewBase.m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.RaceEndAddCoinAinm, null);
    }
    
    
    /// <summary>
    /// Answers the open alert with forgo when the AddCoinAnimEnd event arrives.
    /// </summary>
    private void AddCoinAnimAlertEnd()
    {
        ViewBase.m_ControlMgr.m_AlertMgr.F_AfterSetAlertRetVal(EM_AlertRetVal.forgo);
    }

    /// <summary>
    /// Closing callback of the level-up alert. The first time V_NoviceTipsSecond is 0 it is set to
    /// 1, and at level 2 the BackHome button and two tracking events are shown and sent. A level-up
    /// that opened a mission shows the unlock alert, which closes into CloseOpenNewMission;
    /// otherwise the evaluation resumes.
    /// </summary>
    private void CloseLvUp()
    {
        if (ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_NoviceTipsSecond == 0)
        {
            if (ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_NoviceTipsSecond == 0 && ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.V_Level == 2)
            {
                BackHome.SetActive(true);
                ViewBase.m_ControlMgr.m_PhoneHelper.GetEventTrack("BackToLobby", "TutorialStep", "Tutorial", 1);
                ViewBase.m_ControlMgr.m_PhoneHelper.GetEventTrack("BackToLobbyCoins", "TutorialCoins", "Tutorial", ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.V_GetNowPoint);
            }
            ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_NoviceTipsSecond = 1;
        }
        if (ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.V_LvUpOpenMission != "")
        {
            ViewBase.m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.UnLockNewMissionNew, "", gameObject, "CloseOpenNewMission", true);
        }
        else
        {
            SpinEndShowWinRule();
        }
    }

    private void CloseLvUp2()
    {
        if (ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_NoviceTipsSecond == 0)
        {
            if (ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_NoviceTipsSecond == 0 && ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.V_Level == 2)
            {
                BackHome.SetActive(true);
                ViewBase.m_ControlMgr.m_PhoneHelper.GetEventTrack("BackToLobby", "TutorialStep", "Tutorial", 1);
                ViewBase.m_ControlMgr.m_PhoneHelper.GetEventTrack("BackToLobbyCoins", "TutorialCoins", "Tutorial", ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.V_GetNowPoint);
            }
            ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_NoviceTipsSecond = 1;
        }
        if (ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.V_LvUpOpenMission != "")
        {
            ViewBase.m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.UnLockNewMissionNew, "", gameObject, "CloseOpenNewMission2", true);
            }
        else
        {
            SpinEndShowWinRule2();
        }
    }

    private void CloseOpenNewMission()
    {
        SpinEndShowWinRule();
    }
    
    private void CloseOpenNewMission2()
    {
        SpinEndShowWinRule2();
    }

    
    //第二次freespin的部分后执行的东西
    private void CloseFreeSpin()
    {
        // The after-effect plays only when V_FreeSpinResNameEffAfter names one with a non-zero
        // StartEffAfterTime2, and only for a selected free spin or when V_FreeSpinNum -
        // V_NewFreeSpin is negative. Otherwise RealCloseFreeSpin runs directly.
        if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinResNameEffAfter != string.Empty)
        {
            if (StartEffAfterTime2[int.Parse(ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinResNameEffAfter)] != 0)
            {
                if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_IsSellectFreeSpin || ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum - ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_NewFreeSpin < 0)
                {
                    MyGameConsole.V_WaitFreeSpinTime = StartEffAfterTime[int.Parse(ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinResNameEffAfter)];
                    CreatAfterEff();
                    base.Invoke("RealCloseFreeSpin", StartEffAfterTime2[int.Parse(ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinResNameEffAfter)]);
                }
                else
                {
                    RealCloseFreeSpin();
                }
            }
        }
        else
        {
            RealCloseFreeSpin();
        }
        // The selection flag is cleared on every call, whichever branch ran.
        ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_IsSellectFreeSpin = false;
    }

    /// <summary>
    /// Finishes the free-spin intro with a console wait of 0.3 s. After a combined respin and
    /// free-spin end, it routes to the free-spin end and restarts the box phase. Otherwise it
    /// zeroes V_LastWin and unlocks spinning when StartRewardTopCollectNum is 0.
    /// </summary>
    private void RealCloseFreeSpin()
    {
        MyGameConsole.V_WaitFreeSpinTime = 0.3f;

        if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.RespinAndFreeSpinEnd)
        {
            ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.RespinAndFreeSpinEnd = false;
            if (CheckIsEndFreeSpin(false, false))
            {
                m_ShowLineIndex = 0;
                m_NeedShowAllLine = false;
                m_NeedShowBox = true;
            }
        }
        else
        {
            ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_LastWin = 0;
            Debuger.Log("EM_GAMEEVENT.CanSpin7");
            
            if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.StartRewardTopCollectNum == 0)
            {
                ViewBase.m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.CanSpin, null);
            }
            else
            {
                ViewBase.m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.StopCanSpin, null);
                Debuger.LogError ("无法Spin：" + ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.StartRewardTopCollectNum);
            }
        }
    }

    /// <summary>
    /// Closing callback of the turntable and free-spin-turn alerts; it chains into the standard
    /// FreeSpinStart alert.
    /// </summary>
    private void CloseFreeSpin2()
    {
        ViewBase.m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.FreeSpinStart, "", gameObject, "CloseFreeSpin", true);
    }

    private void CreatAfterEff()
    {
        // int.Parse normalises the configured number, so "02" and "2" both load
        // "2_FreeSpinAfterPrefab". The prefab sits at z = -200 under this view, and the start clip
        // plays when loaded.
        string prefabStr = int.Parse(ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinResNameEffAfter) + "_FreeSpinAfterPrefab";
        GameObject prefabObj =
            Instantiate(Resources.Load("FreeSpinResources/FreeSpinAfterPrefab/" + prefabStr)) as GameObject;
        prefabObj.transform.SetParent(transform);
        prefabObj.transform.localPosition = new Vector3(0, 0, -200);
        prefabObj.transform.localScale = Vector3.one;
        if (m_AudioFreeSpinAfterStart != null)
        {
            ViewBase.m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_AudioFreeSpinAfterStart, false);
        }
    }

    private void CreatEndAfterEff()
    {
        // Same pattern as CreatAfterEff, but with the end prefab folder and the end clip.
        string prefabStr = int.Parse(ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinResNameEffAfter) + "_FreeSpinEndAfterPrefab";
        GameObject prefabObj =
            Instantiate(Resources.Load("FreeSpinResources/FreeSpinEndAfterPrefab/" + prefabStr)) as GameObject;
        prefabObj.transform.SetParent(transform);
        prefabObj.transform.localPosition = new Vector3(0, 0, -200);
        prefabObj.transform.localScale = Vector3.one;
        if (m_AudioFreeSpinAfterEnd != null)
        {
            ViewBase.m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_AudioFreeSpinAfterEnd, false);   
        }
    }
    
    /// <summary>
    /// Resets the mini-game data and changes scene. IsUseMiniGame forces "MiniGame". Otherwise
    /// GameType 1 goes to Redouble, 2 to SameDouble, 3 to PicksDouble, 4 to PicksMutli, and any
    /// other value to MiniGame.
    /// </summary>
    private void CloseMiniGame()
    {
        ViewBase.m_ControlMgr.m_DBMgr.m_RedoubleDB.F_InitMiniGame();
        if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.IsUseMiniGame)
        {
            ViewBase.m_ControlMgr.m_DBMgr.F_ChangeScence("MiniGame");
        }
        else
        {
            int gameType = (int)ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.GameType;
            if (gameType == 2)
            {
                ViewBase.m_ControlMgr.m_DBMgr.F_ChangeScence("SameDouble");
            }
            else if (gameType == 1)
            {
                ViewBase.m_ControlMgr.m_DBMgr.F_ChangeScence("Redouble");
            }
            else if (gameType == 3)
            {
                ViewBase.m_ControlMgr.m_DBMgr.F_ChangeScence("PicksDouble");
            }
            else if (gameType == 4)
            {
                ViewBase.m_ControlMgr.m_DBMgr.F_ChangeScence("PicksMutli");
            }
            else
            {
                ViewBase.m_ControlMgr.m_DBMgr.F_ChangeScence("MiniGame");
            }
        }
    }
    
    
    
    /// <summary>
    /// Pre-effect callbacks: each opens BigWinNew with the tier parameter chosen in
    /// IsPlayWinRewardAnim and closes into CloseWinAnim.
    /// </summary>
    void EndBeforeBigWinEff1()
    {
        ViewBase.m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.BigWinNew, "0", gameObject, "CloseWinAnim", true);
    }
    
    void EndBeforeBigWinEff2()
    {
        ViewBase.m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.BigWinNew, "1", gameObject, "CloseWinAnim", true);
    }
    
    void EndBeforeBigWinEff3()
    {
        ViewBase.m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.BigWinNew, "2", gameObject, "CloseWinAnim", true);
    }
    
    void EndBeforeBigWinEff4()
    {
        ViewBase.m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.BigWinNew, "3", gameObject, "CloseWinAnim", true);
    }
    
    void NewEndBeforeBigWinEff1()
    {
        ViewBase.m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.BigWinNew, "4", gameObject, "CloseWinAnim", true);
    }
    
    void NewEndBeforeBigWinEff2()
    {
        ViewBase.m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.BigWinNew, "5", gameObject, "CloseWinAnim", true);
    }
    
    void NewEndBeforeBigWinEff3()
    {
        ViewBase.m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.BigWinNew, "6", gameObject, "CloseWinAnim", true);
    }
    
    void NewEndBeforeBigWinEff4()
    {
        ViewBase.m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.BigWinNew, "7", gameObject, "CloseWinAnim", true);
    }
    
    

    //关了Meag以后执行的
    private void CloseWinAnim()
    {
        // Clearing the flag lets the SpinEndShowWinRule call below run.
        if (m_IfBigWin) 
            m_IfBigWin = false;
        
        if (ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.V_IfRate != "1")
        {
            // Range(0, 99) returns 0..98, so 10 of 99 values (about 10%) request the rate prompt,
            // and only above level 5 when V_IfRate is not "1".
            int rateRandNum = UnityEngine.Random.Range(0, 99);
            if (rateRandNum < 10 && ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.V_Level > 5)
            {
                ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_NeedShowRate = true;
            }
        }
        
        if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_RewardStyle != EM_RewardStyle.goldAndSpecial)
        {
            SpinEndShowWinRule(); 
        }
        else
        {
            SpinEndShowWinRule();
        }
    }

    private void CloseMaxIconShow()
    {
        SpinEndShowWinRule();
    }

    /// <summary>
    /// True while the slots DB marks a mini game as left open.
    /// </summary>
    bool IsNewMiniGameToPlay()
    {
        if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_IsLeftMiniGame)
        {
            return true;
        }
        return false;
    }
    
    /// <summary>
    /// True when the slots DB marks a new free-spin award.
    /// </summary>
    bool IsFreeSpinToPlay()
    {
        if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_IsNewFreeSpin)
        {
            return true;
        }
        return false;

    }
    
    bool IsFreeSpinToPlay2()
    {
        if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_IsNewFreeSpin2)
        {
            return true;
        }
        return false;

    }
    
    
    private void CloseRaceInfoWin()
    {
        SpinEndShowWinRule();
    }

    private void CloseRateWin()
    {
        SpinEndShowWinRule2();
    }

    /// <summary>
    /// The diamond bonus alert hands off to the DiamondBonus event; its DiamondBonusEnd event
    /// re-enters through HandleEventMsg.
    /// </summary>
    private void CloseDiamondBonus()
    {
        ViewBase.m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.DiamondBonus, null);
    }

    private void CloseTurntableScattar()
    {
        SpinEndShowWinRule();
    }
    
    /// <summary>
    /// Second step of the all-jackpot bonus: opens the plain reward alert, which closes into
    /// CloseOneJackPotBonus.
    /// </summary>
    void AllJackPotRewardA()
    {
        ViewBase.m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.AllJackPotReward, "", gameObject, "CloseOneJackPotBonus", true);
    }
    
    void AllJackPotRewardB()
    {
        ViewBase.m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.AllJackPotReward, "", gameObject, "CloseOneJackPotBonus", true);
    }
    
    private void CloseOneJackPotBonus()
    {
        SpinEndShowWinRule();
    }

    private void CloseFreeBet()
    {
        SpinEndShowWinRule();
    }

    /// <summary>
    /// Closing callback of the spin bonus alert. It records the end, clears the bonus list so the
    /// box phase stops routing here, and unlocks spinning unless a free-spin end is pending. Then
    /// it re-enters.
    /// </summary>
    private void CloseSpinBonus()
    {
        m_EndSpinBOnus = true;
        ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.v_SpinBonus.Clear();
        if (!m_EndFreeSpinEvent)
        {
            Debuger.Log("EM_GAMEEVENT.CanSpin8");
        
            ViewBase.m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.CanSpin, null);
        }
        SpinEndShowWinRule();
    }

    /// <summary>
    /// Start-up checks, run from Start and again from the callbacks of their own alerts. The
    /// &amp;&amp; short-circuits at the first check that opens an alert, and that alert's callback
    /// re-runs this method from the top. Once-only flags and cleared DB values make the checks that
    /// already showed pass on the next run. Example: JackpotBet shows its alert and returns false;
    /// the callback re-runs this method, where the spec-rule and jackpot checks now pass and
    /// evaluation moves on.
    /// </summary>
    private void CheckSpecInStart()
    {
        
        // With V_NoviceTips 0, the start-up alerts are skipped and Update evaluates on the next
        // frame.
        if (ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_NoviceTips == 0)
        {
            m_IsCanSendFinsh = true;
            m_StartCheckFinsh = true;
            return;
        }
        
        if (CheckIsSpecRuleNeedShow() && CheckIsJackPotBet() && CheckIsHighRoller() && CheckIsDoubleJackPot() && CheckIsFinshLastMiniGame() && CheckIsStandWildInStart() && CheckIsFreeSpinAniInStart() && CheckLastMiniGameCanPlayAnim())
        {
            m_StartCheckFinsh = true;

            // Start-up finishes by evaluating immediately unless a free-spin end claims it or two
            // or more special wins exist.
            if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeWinNum < 2)
            {
                if (CheckIsEndFreeSpin(false))
                {
                }
                else
                {
                    m_IsCanSendFinsh = true;
                }
            }
        }
    }

    

    /// <summary>
    /// A positive V_PlayMiniGameGetSpc is consumed and passes. A mini game left open hands to the
    /// Phoenix alight bar (and passes), or shows a GameSysErr alert with code "20002" that closes
    /// into CloseMiniGame. In that case the reward style is promoted: noReward becomes
    /// SpecialReward, and any other style becomes goldAndSpecial.
    /// </summary>
    bool CheckIsFinshLastMiniGame()
    {
        if (ViewBase.m_ControlMgr.m_DBMgr.m_RedoubleDB.V_PlayMiniGameGetSpc > 0)
        {
            ViewBase.m_ControlMgr.m_DBMgr.m_RedoubleDB.V_PlayMiniGameGetSpc = 0;
            return true;
        }
        else
        {
            if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_IsLeftMiniGame)
            {
                if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_AlightName == "Phoenix")
                {
                    GameObject.Find("AlightBar").GetComponent<Alight_pre>().HasMiniGame();
                    
                    return true;
                }
                else
                {
                    ViewBase.m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.GameSysErr, "20002", gameObject, "CloseMiniGame", true);
                    if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_RewardStyle == EM_RewardStyle.noReward)
                    {
                        ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_RewardStyle = EM_RewardStyle.SpecialReward;
                    }
                    else
                    {
                        ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_RewardStyle = EM_RewardStyle.goldAndSpecial;
                    }
                    if (m_NoSpecShow)
                    {
                        m_NoSpecShow = false;
                    }
                    return false;
                }
            }
            else
            {
                return true;
            }
        }
    }

    /// <summary>
    /// Collects the mini-game payout V_GetAllReward, resets it to 0 and sends EndDiaMondNOtice "0"
    /// or "1". A non-zero payout also clears V_IfDoubleGame and restarts auto spin when spins
    /// remain and no turntable result is set. With free spins pending it passes; otherwise a big
    /// payout shows a type-1 big-win alert, and a smaller one is credited through AddCoins.
    /// </summary>
    bool CheckLastMiniGameCanPlayAnim()
    {
        int lastWinNum = ViewBase.m_ControlMgr.m_DBMgr.m_RedoubleDB.V_GetAllReward;
        if (lastWinNum != 0)
        {
            ViewBase.m_ControlMgr.m_DBMgr.m_RedoubleDB.V_GetScoreNumTemp = lastWinNum;
        }
        if (lastWinNum == 0)
        {
            ViewBase.m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.EndDiaMondNOtice ,"0");
        }
        else
        {
            ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_IfDoubleGame = false;
            if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_AutoSpinNum > 0 && ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_TurntableScattarResult == 0)
            {
                MyGameConsole.StartAutoSpin();
            }
            ViewBase.m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.EndDiaMondNOtice ,"1");
        }
        ViewBase.m_ControlMgr.m_DBMgr.m_RedoubleDB.V_GetAllReward = 0;

        if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum > 0)
        {
            return true;
        }
        
        bool isWinAnim = IsPlayWinRewardAnim(lastWinNum, "CheckSpecInStart",1);
        if (isWinAnim)
        {
            if (m_NoSpecShow)
            {
                m_NoSpecShow = false;
            }
            return false;
        }
        else
        {
            MyGameConsole.AddCoins(ViewBase.m_ControlMgr.m_DBMgr.m_RedoubleDB.V_GetScoreNumTemp);
        }
        
        return true;
    }

    
    /// <summary>
    /// Shows the special-rule alert once per session when V_SpecShowImg is set and either tutorial
    /// flag is 1. The first pass that shows no alert marks m_NoSpecShow, which the first SpinEnd
    /// wait in Update reads.
    /// </summary>
    bool CheckIsSpecRuleNeedShow()
    {
        if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_SpecShowImg != "")
        {
            if ((ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_NewNoviceTips == 1 || ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_NewIfNoviceTips_11 == 1) && m_NoSpecShowOnece)
            {
                if (m_NoSpecShowOnece)
                {
                    m_NoSpecShowOnece = false;
                }
                ViewBase.m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.ShowSpecRule, "", gameObject, "CheckSpecInStart", true);
                return false;
            }
        }
        if (ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_NewNoviceTips == 0 && ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_NewIfNoviceTips_11 == 0)
        {
            ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_NewIfNoviceTips_11 = 1;
        }

        if (m_NoSpecShowOnece)
        {
            m_NoSpecShowOnece = false;
            m_NoSpecShow = true;
        }
        
        return true;
    }


    /// <summary>
    /// A double-jackpot choice is pending while icons exist and none is selected (-1). Bonus type
    /// "1" selects 0 and re-runs CheckSpecInStart directly; any other type opens the choice alert.
    /// Both return false, so the outer run stops and the nested run or the callback continues.
    /// </summary>
    bool CheckIsDoubleJackPot()
    {
        if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_DoubleJackPotIconList.Count > 0 && ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_SelectedDoubleJackPot == -1)
        {
            if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_AllJackPotBonusType == "1")
            {
                ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_SelectedDoubleJackPot = 0;
                CheckSpecInStart();
            }
            else
            {
                ViewBase.m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.DoubleJackPot, "", gameObject, "CheckSpecInStart", true);
            }
            if (m_NoSpecShow)
            {
                m_NoSpecShow = false;
            }
            return false;
        }
        
        return true;
    }



    /// <summary>
    /// The high-roller alert shows once, for missions whose isNew equals the HighRoller value,
    /// unless HighRollerOnce is set.
    /// </summary>
    bool CheckIsHighRoller()
    {
        if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.isNew == (int)EM_SlotMission.HighRoller && !ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.HighRollerOnce && m_OnceHigh)
        {
            m_OnceHigh = false;
            ViewBase.m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.HighRoller, "", gameObject, "CheckSpecInStart", true);
            m_NoSpecShow = false;
            return false;
        }
        return true;
    }

    /// <summary>
    /// On the first run it calls BetOld and adds each jackpot bet of the mission through AddBet.
    /// The JackpotBet alert is skipped for high-roller or special missions, or when free time or a
    /// respin is pending.
    /// </summary>
    bool CheckIsJackPotBet()
    {
        if (m_OnceCheckIsJackPotBet)
        {
            ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.BetOld ();
        }

        
        if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.JackpotBet.Count > 0 && m_OnceCheckIsJackPotBet)
        {
            m_OnceCheckIsJackPotBet = false;
            foreach (long bet in ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.JackpotBet)
            {
                ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.AddBet(bet);
            }
            
            if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.isNew == (int)EM_SlotMission.HighRoller || ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.isNew == (int)EM_SlotMission.Special || ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.FreeTime > 0 || ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.IfRespin)
            {
            
            }
            else
            {
                ViewBase.m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.JackPotBet, "", gameObject, "CheckSpecInStart", true);
                if (m_NoSpecShow)
                {
                    m_NoSpecShow = false;
                }
                return false;
            }
        }
        
        return true;
    }


    /// <summary>
    /// Copies the start position into V_StandWildPos for the animation, then empties V_StandWildPos
    /// again, so only V_StartStandWildPos decides this check.
    /// </summary>
    bool CheckIsStandWildInStart()
    {
        if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_StartStandWildPos != "")
        {
            ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_StandWildPos = ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_StartStandWildPos;
            SlotsReward.F_PlayStandWildAnim(gameObject, "CheckSpecInStart");
            ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_StandWildPos = "";
            if (m_NoSpecShow)
            {
                m_NoSpecShow = false;
            }
            return false;
        }
        return true;
    }
    

    /// <summary>
    /// A pending free-spin selection is consumed and its alert opens, closing into
    /// CheckSelectFreeSpinInStart, which re-runs the start-up checks.
    /// </summary>
    bool CheckIsFreeSpinAniInStart()
    {
        if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.IfFreeSel)
        {
            ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.IfFreeSel = false;
            ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_IsSellectFreeSpin = true;
            if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_IsSellectFreeSpin)
            {
                ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_IsSellectFreeSpin = false;
                ViewBase.m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.FreeSpinSelect, "", gameObject, "CheckSelectFreeSpinInStart", true);
                if (m_NoSpecShow)
                {
                    m_NoSpecShow = false;
                }
                return false;
            }
            return true;
        }
        return true;
    }

    void CheckSelectFreeSpinInStart()
    {
        CheckSpecInStart();
    }
    
    /// <summary>
    /// Icon-to-wild change: the public IconToWildOnce flag gates the PlayEndChangeAnim callback.
    /// </summary>
    private bool CheckChangeIconToWild()
    {
        if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_IsNeedChangeWild)
        {
            IconToWildOnce = true;
            SlotsReward.F_StartChangeWildAnim(gameObject, "PlayEndChangeAnim");
            return true;
        }
        return false;
    }
    
    /// <summary>
    /// Circle-wild stop runs only when CircleAnim is 1; the flag is cleared here, so the callback's
    /// re-entry passes.
    /// </summary>
    private bool CheckCircleWildEnd()
    {
        if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_IsNeedCircleWild && ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.CircleAnim == 1)
        {
            SlotsReward.F_StartCircleWildStop(gameObject, "CheckCircleWildOver");
            ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_IsNeedCircleWild = false;
            return true;
        }
        return false;
    }

    
    
    void PlayEndChangeAnim()
    {
        if (IconToWildOnce)
        {
            IconToWildOnce = false;
            SpinEndShowWinRule();
        }
        
    }
    
    void CheckCircleWildOver()
    {
        SpinEndShowWinRule();
    }
    
    private bool CheckChangeIconToWild2()
    {
        if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_IsNeedChangeWild2)
        {
            m_IconToWildOnce2 = true;
            SlotsReward.F_CreateIconWildMain(gameObject, "PlayEndChangeAnim2");
            return true;
        }
        return false;
    }

    void PlayEndChangeAnim2()
    {
        if (m_IconToWildOnce2)
        {
            m_IconToWildOnce2 = false;
            SpinEndShowWinRule();
        }
    }

    private bool CheckBigRankWild()
    {
        if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_IsNeedBigRankWild)
        {
            m_BigRankWild = true;
            SlotsReward.F_CreateBigRankWildMain(gameObject, "PlayEndBigRankWild");
            return true;
        }
        return false;
    }
    
    void PlayEndBigRankWild()
    {
        if (m_BigRankWild)
        {
            m_BigRankWild = false;
            SpinEndShowWinRule();
        }
    }

    



    /// <summary>
    /// WildRose jackpot, for missions with a positive OnceRewardNum; the jackpot flow resumes
    /// through the public CheckWildRosePlayOK.
    /// </summary>
    bool CheckWildRosePlay()
    {
        if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_ALLTopCollectName == "WildRose" && ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.OnceRewardNum > 0)
        {

            ViewBase.m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.WildRoseJackPot, null);
            return true;
        }
        return false;
    }

    
    
    /// <summary>
    /// Zeroing OnceRewardNum lets the next evaluation pass this check; the re-entry runs 3 s later
    /// by method name.
    /// </summary>
    public void CheckWildRosePlayOK()
    {

        ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.OnceRewardNum = 0;
        Invoke ("SpinEndShowWinRule", 3f);
    }






    //吸血鬼
    bool CheckVampireMoneyPlay()
    {
        if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_ALLTopCollectName == "VampireMoney" && ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.OnceRewardNum > 0)
        {
            
            ViewBase.m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.VampireMoneyJackPot, null);
            return true;
        }
        return false;
    }
    
    
    
    public void CheckVampireMoneyPlayOK()
    {
        
        ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.OnceRewardNum = 0;
        Invoke ("SpinEndShowWinRule", 3f);
    }
    
    //WILD的小动画检测
    bool CheckOnceSingleWILDAminPlay()
    {
        // When V_OnceSingleWILD is set and the icon list holds 11, evaluation re-enters 0.1 s
        // later. The list is cleared either way, so a second pass does not fire.
        if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_OnceSingleWILD)
        {
            if (CheckSlotsWILDSingle())
            {
                Invoke ("CheckOnceSingleWILDAminPlayOK", 0.1f);
                ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.WILDAminSlotsIcon.Clear();
                return true;
            }
            else
            {
                ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.WILDAminSlotsIcon.Clear();
                return false;
            }
        }
        return false;
    }


    public bool CheckSlotsWILDSingle()
    {
        if (!ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.WILDAminSlotsIcon.Contains(11))
        {
            return false;
        }
        return true;
    }


    /// <summary>
    /// Creates the animation for each 11 among the three indexes row, row+1 and row+2, and plays
    /// the sound for each. Example: row 3 checks indexes 3, 4 and 5.
    /// </summary>
    public bool CheckSlotsWILDSingleOneByOne(int row)
    {
        if (!ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.WILDAminSlotsIcon.Contains(11))
        {
            return false;
        }
        for (int i = 0; i < ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.WILDAminSlotsIcon.Count; i++)
        { 
            if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.WILDAminSlotsIcon[i] == 11 && i< row +3 && i>= row)
            {
                CreatOnceWILDAmin (i);
                PlaymOnceWildAnimSound();
            }     
        }
        return true;
    }

    public void CheckOnceSingleWILDAminPlayOK()
    {
        SpinEndShowWinRule();
    }
    
    //WILD的小动画检测
    bool CheckOnceWILDAminPlay()
    {
        // WildRose only: when any group of four indexes is all 11, the group animations are
        // created, the counters are cleared, and evaluation re-enters 2.1 s later.
        // CreatOnceWILDAminAll must run before CleanOnceWILDAminAll, because it reads the
        // counters.
        if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_ALLTopCollectName == "WildRose")
        {
            if (CheckSlotsWILD4())
            {
                CreatOnceWILDAminAll ();
                Invoke ("CheckOnceWILDAminPlayOK", 2.1f);
                CleanOnceWILDAminAll ();
                return true;
            }
            else
            {
                CleanOnceWILDAminAll ();
                return false;
            }
        }
        return false;
    }
    
    //判断每行中是否有四个WILD以上了
    public bool CheckSlotsWILD4()
    {
        // Counts 11s per group of four indexes and returns true if any group reaches 4. Example:
        // 11 at indexes 4, 5, 6 and 7 makes row2 4. Indexes 20 and up are not counted, and counts
        // from an earlier call remain until CleanOnceWILDAminAll.
        if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.WILDAminSlotsIcon.Count == 0)
        {
            return false;
        }
        for (int i = 0; i < ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.WILDAminSlotsIcon.Count; i++)
        {
            if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.WILDAminSlotsIcon [i] == 11)
            {
                if (i < 4)
                {
                        row1 ++;
                }
                else if (i < 8)
                {
                        row2 ++;
                }
                else if (i < 12)
                {
                        row3 ++;
                }
                else if (i < 16)
                {
                        row4 ++;
                }
                else if (i < 20)
                {
                        row5 ++;
                }
            }
        }

        if (row1 == 4)
        {
          return true; 
        }else if (row2 == 4)
        {
                return true; 
        }else if (row3 == 4)
        {
                return true; 
        }else if (row4 == 4)
        {
                return true; 
        }else if (row5 == 4)
        {
                return true; 
        }
        return false;
    }


    public void CleanOnceWILDAminAll()
    {
        row1 = 0;
        row2 = 0;
        row3 = 0;
        row4 = 0;
        row5 = 0;
        ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.WILDAminSlotsIcon.Clear();
    }

    //创建WILD图标大个的动画
    public void CreatOnceWILDAminAll()
    {
        // Creates animations at every index of each full group, then plays the sound once.
        if (row1 == 4)
        {
            CreatOnceWILDAmin (0);
            CreatOnceWILDAmin (1);
            CreatOnceWILDAmin (2);
            CreatOnceWILDAmin (3);
        }
        if (row2 == 4)
        {
            CreatOnceWILDAmin (4);
            CreatOnceWILDAmin (5);
            CreatOnceWILDAmin (6);
            CreatOnceWILDAmin (7);
        }
        if (row3 == 4)
        {
            CreatOnceWILDAmin (8);
            CreatOnceWILDAmin (9);
            CreatOnceWILDAmin (10);
            CreatOnceWILDAmin (11);
        }
        if (row4 == 4)
        {
            CreatOnceWILDAmin (12);
            CreatOnceWILDAmin (13);
            CreatOnceWILDAmin (14);
            CreatOnceWILDAmin (15);
        }
        if (row5 == 4)
        {
            CreatOnceWILDAmin (16);
            CreatOnceWILDAmin (17);
            CreatOnceWILDAmin (18);
            CreatOnceWILDAmin (19);
        }
        PlaymOnceWildAnimSound();
    }

    public void CreatOnceWILDAmin(int index)
    {

        // Placed at the icon's configured local position under this view. For panel type 2 of the
        // FuWah mission, indexes above 8 use the WildAnim_FUWAH sprite source.
        GameObject tempWildAnimObj = Instantiate(WildAnim) as GameObject;
        tempWildAnimObj.transform.SetParent(transform);
        tempWildAnimObj.transform.localPosition = ViewBase.m_ControlMgr.m_DBMgr.m_RewardConfig.F_GetPosByIconIndex(index);
        tempWildAnimObj.transform.localScale = Vector3.one;
        string picName = "WildAnim";
        if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.AllJackPotPanelType == 2 && ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name == "FuWah" && index > 8)
        {
            picName = "WildAnim_FUWAH";
        }
        UISprite wildAnimSprite = tempWildAnimObj.GetComponent<UISprite>();
        wildAnimSprite.atlas = InitWildAnimRes(picName, wildAnimSprite.atlas);
        wildAnimSprite.MakePixelPerfect();
    }
    
    

    public void CheckOnceWILDAminPlayOK()
    {
        SpinEndShowWinRule();
    }


    /// <summary>
    /// Returns the atlas already registered under resName. Otherwise it builds one from the mission
    /// pack's texture, modelled on the given atlas, and returns null when the texture is missing.
    /// </summary>
    private UIAtlas InitWildAnimRes(string resName, UIAtlas modelAtlas)
    {
        UIAtlas tempAnimAtlas = ViewBase.m_ControlMgr.m_AtlasMgr.F_IsResInResDic(resName);
        if (tempAnimAtlas == null)
        {
            string packName = ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
            Texture2D _texture2D = ViewBase.m_ControlMgr.m_ResHelper.F_GetTextureInResPack(packName, resName);
            if (_texture2D != null)
            {
                tempAnimAtlas = ViewBase.m_ControlMgr.m_AtlasMgr.F_ChangeAnimFromTexture2d(_texture2D, resName, modelAtlas);
            }
        }
        return tempAnimAtlas;
    }
    
    bool CheckSoaringEaglePlay()
    {
        // SoaringEagle missions fire while V_MutilNum is not 1; CheckSoaringEaglePlayOK sets it
        // back to 1, so the re-entry passes.
        if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_ALLTopCollectName == "SoaringEagle" && ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_MutilNum != 1)
        {
            ViewBase.m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.SoaringEagleMutil, null);
            return true;
        }
        return false;
    }
    
    
    
    public void CheckSoaringEaglePlayOK()
    {

        ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_MutilNum = 1;
        SpinEndShowWinRule();
    }
    
    /// <summary>
    /// Starts the block-icon animation for any V_IconBlock other than None; nothing waits for it to
    /// finish.
    /// </summary>
    private void ShowBlockIcon()
    {
        EM_IconBlockType blockStyle = ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_IconBlock;
        if (blockStyle != EM_IconBlockType.None)
        {
            SlotsReward.F_StartBlockIconAnim(blockStyle);
        }
    }
    
    /// <summary>
    /// Starts the big-icon animation for any type other than None and names MoviePlayEnd as its
    /// callback.
    /// </summary>
    private bool BigIconAdminPlay()
    {
        EM_BigAdminType bigStyle = ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_BigIconAdminType;
        if (bigStyle != EM_BigAdminType.None)
        {
            m_BigIconAdminOnce = true;
            SlotsReward.F_StartBigIconAnim(bigStyle, gameObject, "MoviePlayEnd");
            return true;
        }
        return false;
    }
    
    void BigIconAdminEnd()
    {
        if (m_BigIconAdminOnce)
        {
            m_BigIconAdminOnce = false;
            SpinEndShowWinRule();
        }
    }
    
    private bool CheckMovieNeedPlay()
    {
        if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCombMovie)
        {
            SlotsReward.F_StartMoviePlay(gameObject, "MoviePlayEnd");
            return true;
        }
        return false;
    }
    
    void MoviePlayEnd()
    {
        SpinEndShowWinRule();
    }

    /// <summary>
    /// A non-empty V_StandWildPos plays the stand-wild animation, which closes into
    /// StandWildPlayFirstEnd.
    /// </summary>
    private bool CheckStandIconNeedPlay()
    {
        if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_StandWildPos != "")
        {
            m_StandWildOnce = true;
            SlotsReward.F_PlayStandWildAnim(gameObject, "StandWildPlayFirstEnd");
            return true;
        }
        
        return false;
    }
    
    void StandWildPlayFirstEnd()
    {
        if (m_StandWildOnce)
        {
            m_StandWildOnce = false;
            SpinEndShowWinRule();
        }
    }

    /// <summary>
    /// Jackpot animation: the DB flag is cleared as it starts, and JackPotEnd stops the win sound
    /// for rewarded spins before re-entering.
    /// </summary>
    bool CheckJackPotPlay()
    {
        if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_JackPotValue)
        {
            m_JackPotOnce = true;
            SlotsReward.F_PlayJackPot(gameObject, "JackPotEnd");
            ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_JackPotValue = false;
            return true;
        }
        return false;
    }
    
    void JackPotEnd()
    {
        if (m_JackPotOnce)
        {
            m_JackPotOnce = false;
            
            if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_RewardStyle != EM_RewardStyle.noReward)
            {
                ViewBase.m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.StopWinSound, null);
            }
            SpinEndShowWinRule();
        }
    }
    
    bool CheckDragonsPlay()
    {
        if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_DragonsValue)
        {
        m_DragonsOnce = true;
            SlotsReward.F_PlayDragons(gameObject, "DragonsEnd");
            ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_DragonsValue = false;
            return true;
        }
        return false;
    }
    
    void DragonsEnd()
    {
        if (m_DragonsOnce)
        {
            m_DragonsOnce = false;
            
            if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_RewardStyle != EM_RewardStyle.noReward)
            {
                ViewBase.m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.StopWinSound, null);
            }
            SpinEndShowWinRule();
        }
    }

	bool CheckJumpEffPlay()
	{
		if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_JumpWild == "JumpWild" && ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.JumpWildIconPos.Count != 0) {
			ViewBase.m_ControlMgr.m_EventMgr.SendEvent (EM_GAMEEVENT.hasJumpWild, null);
			return true;
		} else {
			return false;
		}
	}

	public void JumpWildOK()
	{

	}






	/// <summary>
	/// Two-bird wild fires when V_FlyWildRankNum is 2 and fly ranks exist; the flow resumes through
	/// the public TwoBirdWildOK.
	/// </summary>
	bool CheckTwoBirdWildPlay()
	{
		if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_FlyWildRankNum == 2 && ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_FlyRankNum.Count != 0) {
			ViewBase.m_ControlMgr.m_EventMgr.SendEvent (EM_GAMEEVENT.hasTwoBirdWild, null);
			return true;
		} else {
			return false;
		}
	}

	public void TwoBirdWildOK()
	{
		SpinEndShowWinRule ();
	}






    /// <summary>
    /// While new-respin spins remain, it sends ReSpinNewReset: 3 s after the ready sound on the
    /// first pass of a round, or immediately after that. When spins are done and a bonus exists,
    /// GetReSpinNewBouns runs 1 s later; the check keeps firing until RespinNewAnimOK clears both
    /// values.
    /// </summary>
    bool CheckRespinNewPlay()
    {
        if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.m_IfNewRespin && ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.RespinSpinNumNow > 0)
        {
            if (fristRespinNew)
            {
                PlayReadyAudioSound();
                Invoke("LateReSpinNewReset", ReadyRespinlength);
                fristRespinNew = false;
            }
            else
            {
                LateReSpinNewReset();
            }
            return true;
        }
        else
        {
            if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.RespinBonus != 0)
            {
                Invoke("GetReSpinNewBouns",1);
                return true;
            }
        }
        return false;
    }
    
    /// <summary>
    /// Announces the bonus, starts the position walk in Update, blocks further big-win alerts this
    /// spin, plays the win-number animation and rearms the first-pass ready sound.
    /// </summary>
    private void GetReSpinNewBouns()
    {
        ViewBase.m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.ReSpinNewBouns, null);
        canPlayReSpinNewBounsAnim = true;
        m_IsShowWinAnim = true;

        WinNumFather.GetComponent<WinNumFather_pre>().PlayAnim();
        fristRespinNew = true;
    }
    
    private void LateReSpinNewReset()
    {
        ViewBase.m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.ReSpinNewReset, null);
    }

    

    /// <summary>
    /// Called 2 s after the walk ends; clearing both mission values lets the next evaluation pass
    /// CheckRespinNewPlay.
    /// </summary>
    public void RespinNewAnimOK()
    {
        ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.m_IfNewRespin = false;
        ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.RespinBonus = 0;
        SpinEndShowWinRule();
    }

    /// <summary>
    /// Stops the previous ready sound, loads ReadyRespin from the mission pack when present, and
    /// plays it only with effects enabled.
    /// </summary>
    public void PlayReadyAudioSound()
    {
        string resPackName = ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
        
        if (m_Source != null && m_Source.isPlaying)
        {
            m_Source.Stop();
        }
        if (ViewBase.m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(resPackName, "ReadyRespin"))
        {
            m_ReadyAudio = ViewBase.m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(resPackName, "ReadyRespin");
        }
        if (ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            m_Source = ViewBase.m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_ReadyAudio, false);
        }
    }

	public bool CheckHasCollectThree()
	{
		if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.CollectThreeWildPos != null)
		{
			ViewBase.m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.CollectThreesStart, null);
			return true;
		}
		return false;
	}

    /// <summary>
    /// A mission-level respin is consumed and played first. Otherwise a DB respin with 0 spins left
    /// is cleaned up (RespinNum set to -1) and the chain continues, while one with spins left plays
    /// with the continuation flag true.
    /// </summary>
    bool CheckRespinPlay()
    {
        if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.IfRespin)
		{
			ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.IfRespin = false;

            m_RespinOnce = true;
            SlotsReward.F_PlayRespin(gameObject, "RespinEnd",false);
            return true;
        }else if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_IfRespin)
		{
			
			if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_RespinNum == 0)
			{
				ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_IfRespin = false;
				if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_RewardStyle != EM_RewardStyle.noReward)
			    {
			        ViewBase.m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.StopWinSound, null);
			    }
				ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_RespinNum = -1;
				SlotsReward.CleanAllRespin ();
				return false;
			}
			else
			{
				m_RespinOnce = true;
				ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_IfRespin = false;
				SlotsReward.F_PlayRespin(gameObject, "RespinEnd",true);
				return true;
			}
			
        }
        return false;
    }
    
    
    
    /// <summary>
    /// Re-enters first and only then cleans up. A finished respin count (0) becomes -1, and the
    /// respin visuals are removed after that evaluation.
    /// </summary>
    void RespinEnd()
    {
        if (m_RespinOnce)
        {
            m_RespinOnce = false;
            
            if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_RewardStyle != EM_RewardStyle.noReward)
            {
                ViewBase.m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.StopWinSound, null);
            }


			SpinEndShowWinRule();

			if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_RespinNum == 0)
			{
				ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_RespinNum = -1;
				SlotsReward.CleanAllRespin ();
			}
        }
    }
	
	/// <summary>
	/// The collect-mission alert is consumed once and closes into CheckCollectMisEnd.
	/// </summary>
	bool CheckCollectMis()
	{
		if( ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_IfDropCollect)
		{
			ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_IfDropCollect = false;
			ViewBase.m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.AddCollectMis, "", gameObject, "CheckCollectMisEnd", true);
			return true;
		}
		return false;
	}
	
	void CheckCollectMisEnd()
	{
		SpinEndShowWinRule();
	}

    
    bool CheckCollectMisBonus()
	{
		return false;
	}
	
	void CheckCollectMisBonusEnd()
	{
		SpinEndShowWinRule();
	}
	
	/// <summary>
	/// The free coin alert is consumed once and closes into SendCoinEnd.
	/// </summary>
	bool CheckSendCoin()
	{
		if( ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_SendCoinWithoutBuy)
		{
			ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_SendCoinWithoutBuy = false;
			ViewBase.m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.SendCoins, "", gameObject, "SendCoinEnd", true);
			return true;
		}
		return false;
	}
	
	void SendCoinEnd()
	{
		SpinEndShowWinRule();
	}

    /// <summary>
    /// Prop alert, on the Amazon platform only, when V_IfStartAddProp is set; it closes into
    /// AddPropEnd.
    /// </summary>
    bool CheckAddProp()
    {
        switch (ViewBase.m_ControlMgr.PlatformType)
        {
            case EM_PlatformType.Amazon:
                if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_IfStartAddProp)
                {
                    ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_IfStartAddProp = false;
                    ViewBase.m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.AddProp, "", gameObject, "AddPropEnd", true);
                    return true;
                }
                break;
            default:
                break;
        }

        return false;
    }
    
    /// <summary>
    /// The time bar alert closes straight into SpinEndShowWinRule; V_TimeBarBonusAll is not reset
    /// by this method.
    /// </summary>
    bool CheckTimeBarBonus()
    {
        if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_TimeBarBonusAll != 0)
        {
            ViewBase.m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.TimeBarBonus, "", gameObject, "SpinEndShowWinRule", true);
            return true;
        }
        return false;
    }
    
    /// <summary>
    /// A filled daily bar's bonus alert comes first (it clears the bonus when it closes). Then the
    /// full daily-tasks alert. Otherwise each task marked to pop gets a small card and is marked as
    /// shown, and the chain goes on without waiting.
    /// </summary>
    bool CheckDailyBarBonus()
    {
        if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_DailyBarBonusAll != 0)
        {
            ViewBase.m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.DailyBarBonus, "", gameObject, "SpinEndShowWinRule", true);
            return true;
        }
        if (ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.pop == "true")
        {
            ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.pop = "false";
            ViewBase.m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.DailyTasks, "", gameObject, "SpinEndShowWinRule", true);
            return true;
        }
        else
        {
            // Each card is parented under DailyTaskMiniFather at (-210, 150, 0), so several cards
            // created on one pass overlap. Only the pop value changes during the loop; the keys do
            // not.
            foreach (int key in ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.DailyTasksDic.Keys)
            {
                if (ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.DailyTasksDic[key].pop == "true")
                {
                    ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.DailyTasksDic[key].pop = "false";
                    GameObject DailyTaskMiniObjCreate = Instantiate(DailyTaskMiniObj) as GameObject;
                    DailyTaskMiniObjCreate.transform.parent = DailyTaskMiniFather;
                    DailyTaskMiniObjCreate.transform.localPosition = new Vector3(-210, 150, 0);
                    DailyTaskMiniObjCreate.GetComponent<DailyTaskMini_pre>().F_InitDailyTaskMini(key);
                }
            }
        }

        return false;
    }

    void AddPropEnd()
    {
        SpinEndShowWinRule();
    }

    /// <summary>
    /// Ends post-spin prompts by sending CanSpin2 rather than running the evaluation again.
    /// </summary>
    private void SpinEndShowWinRule2()
    {
        ViewBase.m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.CanSpin2, null);
    }

	/// <summary>
	/// Hot symbol animation: needs a non-empty V_HotSymbol and the once-flag. The flag is cleared
	/// as it starts, so the callback's re-entry passes.
	/// </summary>
	bool CheckHotSymbolPlay()
	{
		if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_HotSymbol != "")
		{
			if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_IfHotSymbolOnce)
			{
			    m_HotSymbolOnce = true;
			    SlotsReward.F_PlayHotSymbol(gameObject, "HotSymbolEnd");
			    ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_IfHotSymbolOnce = false;
			    return true;
			}
			return false;
		}
		return false;
	}
	
	void HotSymbolEnd()
	{
	    if (m_HotSymbolOnce)
	    {
	        m_HotSymbolOnce = false;
	        
	        if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_RewardStyle != EM_RewardStyle.noReward)
	        {
	            ViewBase.m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.StopWinSound, null);
	        }
	        SpinEndShowWinRule();
	    }
    }

    /// <summary>
    /// Position bonus follows the same pattern: a non-empty value plus a once-flag, cleared at
    /// start.
    /// </summary>
    bool CheckPositionBonus()
	{
		if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_PositionBonus != "")
		{
			if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_IfPositionBonusOnce)
			{
			    m_PositionBonusOnce = true;
			    SlotsReward.F_PlayPositionBonus(gameObject, "PositionBonusEnd");
			    ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_IfPositionBonusOnce = false;
			    return true;
			}
			return false;
		}
		return false;
	}
	
	void PositionBonusEnd()
	{
	    if (m_PositionBonusOnce)
	    {
	        m_PositionBonusOnce = false;
	        
	        if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_RewardStyle != EM_RewardStyle.noReward)
	        {
	            ViewBase.m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.StopWinSound, null);
	        }
	        SpinEndShowWinRule();
	    }
    }
	
	/// <summary>
	/// Compass wild follows the same pattern.
	/// </summary>
	bool CheckCompassWildPlay()
	{
		if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_CompassWild != "")
		{
			if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_IfCompassWild)
			{
			    m_CompassWildOnce = true;
			    SlotsReward.F_PlayCompassWild(gameObject, "CompassWildEnd");
			    ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_IfCompassWild = false;
			    return true;
			}
			return false;
		}
		return false;
	}
	
	void CompassWildEnd()
	{
	    if (m_CompassWildOnce)
	    {
	        m_CompassWildOnce = false;
	        
	        if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_RewardStyle != EM_RewardStyle.noReward)
	        {
	            ViewBase.m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.StopWinSound, null);
	        }
	        SpinEndShowWinRule();
	    }
    }
	
	/// <summary>
	/// NtoN wild follows the same pattern.
	/// </summary>
	bool CheckNtoNWildPlay()
	{
		if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_NtoNWild != "")
		{
			if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_IfNtoNWild)
			{
			    m_NtoNWildOnce = true;
			    SlotsReward.F_PlayNtoNWild(gameObject, "NtoNWildEnd");
			    ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_IfNtoNWild = false;
			    return true;
			}
			return false;
		}
		return false;
	}
	
	void NtoNWildEnd()
	{
	    if (m_NtoNWildOnce)
	    {
	        m_NtoNWildOnce = false;
	        
	        if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_RewardStyle != EM_RewardStyle.noReward)
	        {
	            ViewBase.m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.StopWinSound, null);
	        }
	        SpinEndShowWinRule();
	    }
    }
    
    /// <summary>
    /// Reveal follows the same pattern. RevealEnd also sends RevealEnd before re-entering.
    /// </summary>
    bool CheckRevealPlay()
	{
		if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_Reveal != "")
		{
			if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_IfReveal)
			{
			    m_RevealOnce = true;
			    SlotsReward.F_PlayReveal(gameObject, "RevealEnd");
			    ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_IfReveal = false;
			    return true;
			}
			return false;
		}
		return false;
	}
	
	void RevealEnd()
	{
	    if (m_RevealOnce)
	    {
	        m_RevealOnce = false;
	        
	        if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_RewardStyle != EM_RewardStyle.noReward)
	        {
	            ViewBase.m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.StopWinSound, null);
	        }
	        ViewBase.m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.RevealEnd, null);
	        SpinEndShowWinRule();
	    }
    }

    /// <summary>
    /// Sends HasBigAnim345 while the mission holds that data; this method does not clear it.
    /// </summary>
    bool CheckBigAnim345Play()
    {
        if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.BigAnim345AllDate != null)
        {
            ViewBase.m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.HasBigAnim345, null);
            return true;
        }
        return false;
    }
    
    /// <summary>
    /// With exactly 7 entries, the event fires when entry 2 differs from the stored
    /// CuddlyPlayOldLv. With any other length, entry 2 is only stored as the old value.
    /// </summary>
    bool CheckCuddlyPlay()
    {
        if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.CuddlyPlayAllDate != null)
        {
            if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.CuddlyPlayAllDate.Length == 7)
            {
                if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.CuddlyPlayAllDate[2] != ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.CuddlyPlayOldLv)
                {
                    ViewBase.m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.HasCuddlyPlay, null);
                    return true;
                }
            }
            else
            {
                  ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.CuddlyPlayOldLv = ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.CuddlyPlayAllDate[2];
            }
        }
        return false;
    }
    
    /// <summary>
    /// Wild prop: the DB flag is cleared as the animation starts, and WildPropEnd stops the win
    /// sound for rewarded spins before re-entering.
    /// </summary>
    bool CheckWildPropPlay()
    {
        if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_IfWildProp)
        {
            m_WildPropOnce = true;
            SlotsReward.F_PlayWildProp(gameObject, "WildPropEnd");
            ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_IfWildProp = false;
            return true;
        }
        return false;
    }
    
    void WildPropEnd()
    {
        if (m_WildPropOnce)
        {
            m_WildPropOnce = false;
            
            if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_RewardStyle != EM_RewardStyle.noReward)
            {
                ViewBase.m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.StopWinSound, null);
            }
            SpinEndShowWinRule();
        }
    }

    /// <summary>
    /// Middle big icon: needs a non-empty value and the once-flag, which is cleared before the
    /// effect starts.
    /// </summary>
    private bool CheckMiddleBigIconPlay()
    {
        if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_MiddleBigIcon != "")
        {
            if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_IfMiddleBigIcon)
            {
                m_MiddleBigIconOnce = true;
                ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_IfMiddleBigIcon = false;
                SlotsReward.F_PlayMiddleBigIconEff(gameObject, "MiddleBigIconEnd");
                return true;
            }
        }
        return false;
    }

    void MiddleBigIconEnd()
    {
        if (m_MiddleBigIconOnce)
        {
            m_MiddleBigIconOnce = false;
            SpinEndShowWinRule();
        }
    }

    /// <summary>
    /// Plays the free-spin marker animation once per value, by emptying V_FreeSpinAniPos
    /// afterwards.
    /// </summary>
    private void CheckFreeFpinAniNeedPlay()
    {
        if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinAniPos != "")
        {
            SlotsReward.F_PlayFreeSpinAniAnim();
            ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinAniPos = string.Empty;
        }
    }

    void FreeSpinAniPlayFirstEnd()
    {
        SpinEndShowWinRule();
    }

    void initMultiWildSoundEff()
    {
        string resPackName = ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
        m_MultiWildSound = ViewBase.m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(resPackName, "RandWild");
    }

    void InitGetAudio()
    {
        string resPackName = ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
        // The scatter clip is loaded once. A clip longer than 5 s extends the special box phase to
        // its length plus 1 s, so a 7 s clip gives 8 s.
        if (m_ScatterAudio == null)
        {
            m_ScatterAudio = ViewBase.m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(resPackName, "RandScatter");
            if (m_ScatterAudio != null && m_ScatterAudio.length > 5)
            {
                m_showBoxAnimTimeAll = m_ScatterAudio.length + 1;
            }
        }
        // The bonus clip is loaded only when V_NoBonus is empty.
        if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_NoBonus == "" && m_BounsAudio == null)
        {
            m_BounsAudio = ViewBase.m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(resPackName, "RandBonus");
        }
        // The remaining clips are set only when present in the mission pack; otherwise the fields
        // keep their values.
        if (ViewBase.m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(resPackName, "OnceWILDAminBG"))
        {
            m_OnceWildAnimSource = ViewBase.m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(resPackName,
                "OnceWILDAminBG");
        }
        if (ViewBase.m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(resPackName, "AudioFreeSpinAfterStart"))
        {
            m_AudioFreeSpinAfterStart = ViewBase.m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(resPackName,
                "AudioFreeSpinAfterStart");
        }
        if (ViewBase.m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(resPackName, "AudioFreeSpinAfterEnd"))
        {
            m_AudioFreeSpinAfterEnd = ViewBase.m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(resPackName,
                "AudioFreeSpinAfterEnd");
        }
    }


    /// <summary>
    /// Stops the bonus and scatter sources if still playing; ShowAllBoxAnim calls this when a box
    /// phase ends.
    /// </summary>
    void StopSoundScattar()
    {
        if (m_BounsSource != null && m_BounsSource.isPlaying)
        {
            m_BounsSource.Stop();
        }

        if (m_ScatterSource != null && m_ScatterSource.isPlaying)
        {
            m_ScatterSource.Stop();
        }
    }

    void PlaymOnceWildAnimSound()
    {
        if (ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            if (m_OnceWildAnimSource != null)
            {
                ViewBase.m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_OnceWildAnimSource, false);
            }
        }
    }

    /// <summary>
    /// The bonus source is kept for StopSoundScattar. SpinSound "3" is sent even with effects off.
    /// </summary>
    public void PlayBonusSound()
    {
        if (ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            m_BounsSource = ViewBase.m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_BounsAudio,false);
        }
        ViewBase.m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.SpinSound, "3",null);
    }

    public void PlayScatterSound()
    {
        if (ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            m_ScatterSource = ViewBase.m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_ScatterAudio, false);
        }
        ViewBase.m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.SpinSound, "3",null);
        
    }
    
    /// <summary>
    /// Plays a random clip from BigWinRandomAudio. Random.Range with ints excludes the upper bound,
    /// so every index is reachable, and the array must not be empty when effects are on. Only then
    /// is m_IsShowWinAnim set, which stops later big-win alerts this spin.
    /// </summary>
    public void PlayBigWinRandomSound()
    {
        if (ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            ViewBase.m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(BigWinRandomAudio[UnityEngine.Random.Range(0, BigWinRandomAudio.Length)], false);
            m_IsShowWinAnim = true;
        }
        ViewBase.m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.SpinSound, "3",null);
    }
    
    
    /// <summary>
    /// Same as the big-win sound, but it draws from BigBigWinRandomAudio and sends SpinSound "1".
    /// </summary>
    public void PlayBigBigWinRandomSound()
    {
        if (ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            ViewBase.m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(BigBigWinRandomAudio[UnityEngine.Random.Range(0, BigBigWinRandomAudio.Length)], false);
            m_IsShowWinAnim = true;
        }
        ViewBase.m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.SpinSound, "1",null);
    }
}
