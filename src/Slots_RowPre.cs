/*
 * Drives one reel column of the slot machine. It builds a vertical strip of UISprite icons as
 * children of its own transform, moves that transform down in Update, and recycles the lowest
 * sprite to the top each time a check position is passed. On a stop request it places the result
 * icons from the slots data and ends with a short overshoot and bounce back. The call order is
 * F_InitImg (sizes and speeds), then Start (events, sounds, strip), then F_RunOut for each spin.
 * Stop requests come from F_RecvEnd, the SpinStop, SpinEnd and CanSpin events, or the scatter
 * delay timer, and every one of them ends in CountStopIconPos. m_ImgObj is kept index for index
 * with the row's name list from F_GetImg, and recvObj is told RowStartEnd when a stop is near and
 * RowInEnd once the row has settled.
 */
using System;


using System.Collections.Generic;


using UnityEngine;



/// <summary>
/// Attached to each column object. safeUseDB, m_ControlMgr and the event registration calls are
/// inherited, and EventHandler is how HandleEventMsg receives the four spin events registered in
/// Start.
/// </summary>
public class Slots_RowPre : ViewBase, EventHandler

{
    /// <summary>
    /// Mission record read once in Start; the respin label tables and lock positions used here live
    /// on it.
    /// </summary>
    MissionDB.MissionInfo m_myMission;
    //IconAtlas
    public UIAtlas IconAtlas;
    /// <summary>
    /// Prefab placed over each sprite named "11" while CircleAnim is 1; the copies are kept in
    /// CircleObjArr.
    /// </summary>
    public GameObject WildCircle;
    /// <summary>
    /// Label prefab spawned on sprite "20" results in ReSpinNew mode, tracked in ReSpinObjArr.
    /// </summary>
    public GameObject ReSpinIconLable;
    public GameObject WildRoseCylinder;
    public GameObject WildEffCylinder;
    public GameObject IconAdnimWormAnim;
    public GameObject ScattarExtra;
    //图标Normal
    public GameObject SlotsPic_pre;

    //消息接收对象
    public GameObject recvObj;

    //动画和音效部分
    AudioClip m_AudioEffCylinder;

    /// <summary>
    /// Inspector fallback stop sound; initSoundEff overwrites it when the mission pack has
    /// RowStopSound.
    /// </summary>
    public AudioClip SlotsStopSoundEffDef;

    /// <summary>
    /// The clip actually played when a row lands, chosen in initNewSpeedSoundEff.
    /// </summary>
    private AudioClip SlotsStopSoundEff;

    //Int类型
    private int m_RowNum;

    /// <summary>
    /// Base strip length before rounding; InitStartRoll rounds it up to whole screens of cells.
    /// </summary>
    private int StartIconNum = 12;

    /// <summary>
    /// Rounded strip length; it is also the sprite count of m_ImgObj and the length of the row's
    /// name list.
    /// </summary>
    private int m_StartIconNum = 40;

    /// <summary>
    /// Only read in InitStartRoll; with its default of 0, m_AddIconNum becomes exactly one screen
    /// of m_IconSlotRow cells.
    /// </summary>
    private int AddIconNum;

    /// <summary>
    /// Speeds are in icon heights per second, since m_movePos is m_RollSpeed × m_IconH and Update
    /// scales it by Time.deltaTime.
    /// </summary>
    private int SpeedNo = 13;

    private int SpeedFree = 14;

    private int SpeedNoFast = 20;

    private int SpeedFreeFast = 20;

    private int SpeedNo4 = 14;

    private int SpeedFree4 = 15;

    private int SpeedNoFast4 = 20;

    private int SpeedFreeFast4 = 20;

    private int SpeedNo5 = 14;

    private int SpeedFree5 = 15;

    private int SpeedNoFast5 = 20;

    private int SpeedFreeFast5 = 20;

    /// <summary>
    /// Added to Speed44 for SlotType 3.
    /// </summary>
    private float Speed55Add = 1f;

    /// <summary>
    /// Size, in icon heights, of the early RowStartEnd window above the stop target; F_InitImg
    /// raises it per SlotType.
    /// </summary>
    private float Speed44 = 1f;

    private float Speed44Add = 2f;

    /// <summary>
    /// Rate multiplier for the wind-up and settle lerps; 5 makes each lerp run over 0.2 s.
    /// </summary>
    private float speed55 = 5f;

    /// <summary>
    /// This row's first cell in the machine-wide numbering used by V_AddIconDList, set in
    /// InitStartRoll.
    /// </summary>
    private int m_AddIndex;

    /// <summary>
    /// Sprites recycled at each check point while spinning; InitStartRoll recomputes it.
    /// </summary>
    private int m_AddIconNum = 12;

    private float m_SpeedAddBack;

    /// <summary>
    /// Delay before StopLate runs after a plain stop request; F_InitImg may take it from m_slotsDB.
    /// </summary>
    private float StopDelayTime = 0.05f;

    //float类型
    private float m_movePos;

    /// <summary>
    /// Local y the row is heading for: the next recycle point while spinning, or the overshoot and
    /// final rest positions while stopping.
    /// </summary>
    private float m_NextCheckPos;

    /// <summary>
    /// The row's local y as computed this frame, before it is written to the transform.
    /// </summary>
    private float m_nowRollPos;

    //bool类型
    private bool m_isRecv;

    /// <summary>
    /// Ensures RowStartEnd goes to recvObj at most once per stop, whether from the early window or
    /// the check point.
    /// </summary>
    private bool m_isRecv2;

    /// <summary>
    /// Upward wind-up phase started by F_RunOut.
    /// </summary>
    private bool m_BeforRoll;

    /// <summary>
    /// Downward spin and stop phase started by BeginRoll.
    /// </summary>
    private bool m_isRoll;

    private int m_RollSpeed = 15;

    private int m_RollSlowSpeed = 30;

    private int m_RollUpSpeed = 10;

    private float m_RollSlowLevel = 3f;

    /// <summary>
    /// Watchdog flag and clock for a spin that never stops; the limit is m_RollStartTime seconds.
    /// </summary>
    private bool m_IfRollStart;

    private float m_RollStartGo;

    private float m_RollStartTime = 60f;

    //最后停下修正的图标的offyY
    private int m_RollFixPosY = -69;

    //滚动过程中每次增加图标所位移的距离值
    private int m_IconH = 138;

    /// <summary>
    /// Sprite height used for the icon scale, replaced with V_RowPexL in F_InitImg.
    /// </summary>
    private int m_IconHPic = 184;

    private int m_IconW = 184;

    /// <summary>
    /// y of slot 0; F_InitImg sets it to 0, so slot n sits at n × m_IconH.
    /// </summary>
    private int m_IconStart = -138;
    /// <summary>
    /// Seconds into the settle after which m_movePos is reset to full speed; m_IsSlowDown and
    /// slowDownTimeGo track it.
    /// </summary>
    private float slowDownTime = 2f;
    //bonus消失动画
    private bool m_IsDestroy;

    private bool m_IsFirstNew;

    private bool m_IsEndAnimStart;

    private bool m_IsRollEndNeedAnim;

    private bool m_IsSlowDown;

    private bool m_IsSlowDownStart;

    /// <summary>
    /// Overshoot distance, set in Start to -0.6 icon heights; it is negative, so adding it lowers a
    /// target.
    /// </summary>
    private int m_RollBackHeight;

    private float slowDownTimeGo;

    private bool m_ifFreeSpin;

    //延迟等玩倒计时
    private bool m_IfBonusScatterDelay;

    private float m_BonusScatterDelayTime = 2f;

    /// <summary>
    /// Tease time used when F_RecvEnd is called with SpinResult or ScattarBonus; F_RecvEnd sets it
    /// to 2 or 3 s each call.
    /// </summary>
    private float m_BonusScatterDelayLongTime = 3f;

    private float m_BonusScatterDelayTimeGo = 10f;

    /// <summary>
    /// Drives the wind-up lerp in Update; cleared when the wind-up ends.
    /// </summary>
    private bool m_SlowUpFrist;

    /// <summary>
    /// Drives the settle lerp; set when the overshoot turns back and cleared on landing.
    /// </summary>
    private bool m_SlowDownFirst;

    private bool m_IfScattarBonusSpeed;

    //减速时间线性控制
    private float m_SlowDownTimeAdd;

    //加速时间线性控制
    private float m_SlowUpTimeAdd;

    /// <summary>
    /// Set by F_ChangeSpeedSound; the next landing plays PlayNewSpeedEff(StopSoundType) instead of
    /// the default clip.
    /// </summary>
    private bool m_NewStopVoice;

    /// <summary>
    /// Set by F_RecvEndDelay; it suppresses RowStartEnd and the landing sound until F_RunOut clears
    /// it.
    /// </summary>
    private bool m_DelayNext;

    /// <summary>
    /// Icon change queued by F_EndChangeIcon and applied on landing.
    /// </summary>
    private bool m_EndChangeIcon;

    private int m_EndChangeIconIndex;

    /// <summary>
    /// Arms the one-time landing sound during the settle.
    /// </summary>
    private bool m_checkOnceEnd;

    /// <summary>
    /// Twice the cells per row; the last m_IconSlotIndex sprites are the ones result placement and
    /// the index calls work on.
    /// </summary>
    private int m_IconSlotIndex;

    private int m_IconSlotRow;

    /// <summary>
    /// Slot index the next created or recycled sprite takes; OnBounceInEnd rebases it to
    /// m_StartIconNum.
    /// </summary>
    private int m_nowIconPos;

    /// <summary>
    /// Icon count the stop logic keeps between the row and its target; set to m_IconSlotIndex.
    /// </summary>
    private int m_fastMode;

    /// <summary>
    /// Fast mode flag from the FastMode event.
    /// </summary>
    private bool m_IfFase;

    private int StopSoundType;

    private float m_RespinTime = 0.05f;

    private float m_RespinnewGo;

    /// <summary>
    /// Filled in F_RecvEnd when two matching icons are found in earlier rows.
    /// </summary>
    private int m_SlowIconNum;

    //UIsprite容器
    private List<UISprite> m_ImgObj = new List<UISprite>();

    /// <summary>
    /// Extras spawned at a stop (cylinders, worm labels, scatter extras); they are moved in
    /// OnBounceInEnd and destroyed in ClearPositionLab.
    /// </summary>
    private List<GameObject> m_PosBonusObj = new List<GameObject>();

    /// <summary>
    /// Indexed in step with m_ImgObj, so it must be at least as long as the strip.
    /// </summary>
    [HideInInspector]
    public GameObject[] CircleObjArr = new GameObject[30];

    private GameObject[] ReSpinObjArr = new GameObject[30];

    private GameObject[] ReSpinObjArr2 = new GameObject[30];

    private List<int> m_IconBonusList = new List<int>();

    private List<int> m_IconScatteeList = new List<int>();

    /// <summary>
    /// Scratch list of position strings built and cleared for each cell in splitImgList.
    /// </summary>
    private List<string> WildRoseCylinderNum = new List<string>();


    /// <summary>
    /// InitStartRoll in Start reads m_RowNum and m_IconSlotRow, so this must be called first. It
    /// empties the row's name list so the strip is rebuilt from nothing. It then picks a speed
    /// preset by SlotType and lets any non-zero speed or delay in m_slotsDB override it.
    /// </summary>
    public void F_InitImg(int rowNum, bool isFirst, int SlotType, float StartY)
    {

        safeUseDB();

        this.m_RowNum = rowNum;

        m_IsFirstNew = isFirst;

        m_IconH = m_ControlMgr.m_DBMgr.m_slotsDB.V_RowPexW;

        m_IconHPic = m_ControlMgr.m_DBMgr.m_slotsDB.V_RowPexL;

        m_IconStart = 0;

        m_IconSlotRow = m_ControlMgr.m_DBMgr.m_slotsDB.V_IconEachRow[m_RowNum];

        m_IconSlotIndex = m_IconSlotRow * 2;

        m_fastMode = m_IconSlotIndex;

        // For 3 cells of 138 this gives -138, so the shown cells rest at -138, 0 and 138; for 4
        // cells it gives -207.
        m_RollFixPosY = (int)(-((m_IconSlotRow - 1) / 2f) * m_IconH);

        m_ControlMgr.m_DBMgr.m_slotsDB.F_GetImg(m_RowNum).Clear();
        //初始化图标数据

        switch (SlotType)
		{
            // SlotType 1 and 2 take the ...4 presets and raise Speed44 from 1 to 3; SlotType 3
            // takes the ...5 presets and sets Speed44 to 2. SlotType 0, 4 and any other value keep
            // the defaults.
            case 0:
                break;
            case 1:
                this.SpeedNo = this.SpeedNo4;
                this.SpeedFree = this.SpeedFree4;
                this.SpeedNoFast = this.SpeedNoFast4;
                this.SpeedFreeFast = this.SpeedFreeFast4;
                this.Speed44 += this.Speed44Add;
                this.speed55 = 5f;

                break;
            case 2:
                this.SpeedNo = this.SpeedNo4;
                this.SpeedFree = this.SpeedFree4;
                this.SpeedNoFast = this.SpeedNoFast4;
                this.SpeedFreeFast = this.SpeedFreeFast4;
                this.Speed44 += this.Speed44Add;
                this.speed55 = 5f;

                break;
            case 3:
                this.SpeedNo = this.SpeedNo5;
                this.SpeedFree = this.SpeedFree5;
                this.SpeedNoFast = this.SpeedNoFast5;
                this.SpeedFreeFast = this.SpeedFreeFast5;
                this.Speed44 += this.Speed55Add;
                this.speed55 = 5f;
                break;
            case 4:
                break;
        }
        // A zero in m_slotsDB means not set, so the preset stays; the fast-mode speeds are not
        // overridden.
        if (m_ControlMgr.m_DBMgr.m_slotsDB.RowSpeed != 0)
        {
            SpeedNo = m_ControlMgr.m_DBMgr.m_slotsDB.RowSpeed;
        }
        if (m_ControlMgr.m_DBMgr.m_slotsDB.RowFreeSpeed != 0)
        {
            SpeedFree = m_ControlMgr.m_DBMgr.m_slotsDB.RowFreeSpeed;
        }
        if (m_ControlMgr.m_DBMgr.m_slotsDB.RowStopDelayTime != 0)
        {
            StopDelayTime = m_ControlMgr.m_DBMgr.m_slotsDB.RowStopDelayTime;
        }
        if (m_ControlMgr.m_DBMgr.m_slotsDB.RowUpSpeed != 0)
        {
            m_RollUpSpeed = m_ControlMgr.m_DBMgr.m_slotsDB.RowUpSpeed;
        }
        if (m_ControlMgr.m_DBMgr.m_slotsDB.RowSlowSpeed != 0)
        {
            m_RollSlowSpeed = m_ControlMgr.m_DBMgr.m_slotsDB.RowSlowSpeed;
        }
    }

    /// <summary>
    /// Event registration here is what lets HandleEventMsg run. The roll-back height is truncated
    /// toward zero, so an icon of 138 gives -82.
    /// </summary>
    void Start()

    {
        safeUseDB();
        RegisterEventHandle(EM_GAMEEVENT.SpinStop, this);

        RegisterEventHandle(EM_GAMEEVENT.SpinEnd, this);

        RegisterEventHandle(EM_GAMEEVENT.CanSpin, this);

        RegisterEventHandle(EM_GAMEEVENT.FastMode, this);

        m_myMission = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission;

        // initSoundEff needs m_myMission, so the mission is read first.
        initSoundEff();

        //滚动开始的初始化
        InitStartRoll();

        this.m_RollBackHeight = (int)(-m_IconH * 0.6f);
        // Runs after initSoundEff, so its fallback is the pack's RowStopSound when that exists.
        initNewSpeedSoundEff();

	}
    /// <summary>
    /// Uses the pack's SlotsStop clip for the current mission when the lookup returns one, tested
    /// through Unity's object-to-bool conversion; otherwise it uses SlotsStopSoundEffDef.
    /// </summary>
    private void initNewSpeedSoundEff()
    {
        string ConfigNamestr = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;

        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(ConfigNamestr, "SlotsStop"))
        {
            SlotsStopSoundEff = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(ConfigNamestr, "SlotsStop");
        }
        else
        {
            SlotsStopSoundEff = SlotsStopSoundEffDef;
        }
    }

    /// <summary>
    /// Each forced stop here sets speed 25, sets both receive flags and calls CountStopIconPos.
    /// That is what turns the next check-point hit in Update into a stop.
    /// </summary>
    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        if ((EventId == EM_GAMEEVENT.SpinStop))
        {
            // A running tease is ended early: the countdown flags drop and the row stops now
            // instead of when Update's timer runs out.
            if (m_IfBonusScatterDelay)
            {
                
                m_IfBonusScatterDelay = false;
                m_IfScattarBonusSpeed = false;
				m_RollSpeed = 25;
				m_movePos = m_RollSpeed * m_IconH;

                //增加判定
                if (!m_IsDestroy)
                {
                    m_isRecv = true;
                    m_isRecv2 = true;
                    CountStopIconPos();
                }

            }
            else
            {
                // Only the speed changes; it takes effect when a later step recomputes m_movePos
                // from m_RollSpeed, such as F_RecvEnd or the landing.
                m_RollSpeed = 25;
            }
        }
        else if ((EventId == EM_GAMEEVENT.SpinEnd))
        {
            // Drops an icon change queued by F_EndChangeIcon before landing can apply it.
            m_EndChangeIcon = false;

            if (m_isRoll && !m_IsDestroy)
            {
                m_RollSpeed = 25;
                m_movePos = m_RollSpeed * m_IconH;
                m_isRecv = true;
                m_isRecv2 = true;
                CountStopIconPos();
            }
        }
        else if ((EventId == EM_GAMEEVENT.CanSpin))
        {
            if (m_isRoll && !m_IsDestroy)
            {
                m_RollSpeed = 25;
                m_movePos = m_RollSpeed * m_IconH;
                m_isRecv = true;
                m_isRecv2 = true;
                CountStopIconPos();
            }
            // While a respin is running, this row's labels are moved under LinePanel and dropped
            // from ReSpinObjArr; otherwise the lock table is reset.
            if ((m_myMission.RespinSpinNumNow > 0) || m_myMission.RespinBonus > 0)
            {
                ReMoveReSpinObjArr();
            }
            else
            {
                m_myMission.RespinLockPosList.Clear();
            }
        }
        else if (EventId == EM_GAMEEVENT.FastMode)
        {
            // Both branches give m_fastMode the same value. Only m_IfFase changes, and it selects
            // the fast speeds in F_RunOut and the wider early window in Update.
            if (Parameter1 == "0")
            {
                m_fastMode = m_IconSlotIndex;
                m_IfFase = false;
            }
            else
            {
                m_fastMode =  m_IconSlotIndex;
                m_IfFase = true;
            }
        }
    }

    /// <summary>
    /// In ReSpinNew mode on the ThreeToFive panel, each label in ReSpinObjArr follows the world
    /// position of the sprite at the same index, at z -0.03.
    /// </summary>
    void LateUpdate()
    {
        if ((m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotPanel == EM_SlotPanelType.ThreeToFive && m_ControlMgr.m_DBMgr.m_slotsDB.V_ALLTopCollectName == "ReSpinNew"))
        {
                for (int i = 0; i < m_ImgObj.Count; ++i)
                {
                    if (ReSpinObjArr[i] != null)
                    {
                        // m_RespinnewGo gains deltaTime once per label per frame and is only ever
                        // increased, so once it passes 0.05 s every later frame copies positions.
                        m_RespinnewGo += Time.deltaTime;
                        if (m_RespinnewGo > m_RespinTime)
                        {
                            ReSpinObjArr[i].transform.position = new Vector3(m_ImgObj[i].transform.position.x, m_ImgObj[i].transform.position.y, -0.03f);
                        }
                    }
                }
        }
    }

    /// <summary>
    /// Movement each frame is y -= m_movePos × deltaTime. The wind-up runs upward, then the spin
    /// runs downward, then the stop overshoots below the rest position and climbs back to it.
    /// </summary>
    void Update()
    {
        // A circle object is created for each sprite currently named "11" and kept at that
        // sprite's y; it is destroyed once the sprite shows anything else.
        if ((m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotPanel == EM_SlotPanelType.ThreeToFive && m_ControlMgr.m_DBMgr.m_slotsDB.CircleAnim == 1))
        {
            for (int i = 0; i < m_ImgObj.Count; ++i)
            {
                if (m_ImgObj[i].spriteName == "11")
                {
                    if (CircleObjArr[i] == null)
                    {
                        CircleObjArr[i] = (GameObject)Instantiate(WildCircle);
                        CircleObjArr[i].transform.SetParent(this.transform);
                        CircleObjArr[i].transform.localScale = new Vector3(1f, 1f, 1f);
                    }
                    CircleObjArr[i].transform.localPosition = new Vector3(0f, m_ImgObj[i].transform.localPosition.y, -1f);
                }
                else
                {
                    if (CircleObjArr[i] != null)
                    {
                        Destroy(CircleObjArr[i]);
                        CircleObjArr[i] = null;
                    }
                }
            }
        }

        // m_IfRollStart is set in BeginRoll and cleared on landing, so this fires only when one
        // spin runs past 60 s. Unless a scene change is already under way, it sends the T09
        // analytics record with the session totals. It then zeroes those totals, unloads the
        // resource packs and loads UserLogin.
        if (m_IfRollStart)
        {
            m_RollStartGo += Time.deltaTime;
            if (m_RollStartGo > m_RollStartTime)
            {
                m_IfRollStart = false;
                m_RollStartGo = 0;
                if (!m_ControlMgr.m_DBMgr.V_IfChangeing)
                {
                    m_ControlMgr.m_PhoneHelper.CallHolaAnalysislog("T09",
                        "U:" + m_ControlMgr.m_DBMgr.m_LvDB.V_UserId + "|M:" + 0
                        + "|G:" + m_ControlMgr.m_DBMgr.m_slotsDB.m_NowMission.Id
                        + "|D:" + (long)m_ControlMgr.m_PhoneHelper.AllPlayTime
                        + "|L:" + m_ControlMgr.m_DBMgr.m_LvDB.V_Level
                        + "|R:" + m_ControlMgr.m_PhoneHelper.AllSpinWin
                        + "|C:" + m_ControlMgr.m_PhoneHelper.AllSpinBet
                        + "|P:" + -1
                        + "|S:" + m_ControlMgr.m_PhoneHelper.AllSpinNum
                        );

                    m_ControlMgr.m_PhoneHelper.AllSpinBet = 0;
                    m_ControlMgr.m_PhoneHelper.AllSpinWin = 0;
                    m_ControlMgr.m_PhoneHelper.AllSpinNum = 0;
                    m_ControlMgr.m_PhoneHelper.AllPlayTime = 0;
                    m_ControlMgr.m_ResHelper.F_CleanAllLoadResPack();
					m_ControlMgr.m_DBMgr.F_ChangeScence("UserLogin", false, true, false, false);
                }
            }
        }

        // Counts down the time set in F_RecvEnd. At zero it stops the row like the events do, but
        // at the current m_RollSpeed rather than 25.
        if (this.m_IfBonusScatterDelay)
        {
            this.m_BonusScatterDelayTimeGo -= Time.deltaTime;
            if (this.m_BonusScatterDelayTimeGo <= 0)
            {
                this.m_IfBonusScatterDelay = false;
                this.m_IfScattarBonusSpeed = false;
                m_movePos = m_RollSpeed * m_IconH;
                //增加判定
                if (!m_IsDestroy)
                {
                    m_isRecv = true;
                    m_isRecv2 = true;
                    CountStopIconPos();
                }   
            }
        }

        // Wind-up: with m_RollUpSpeed 10, m_movePos eases from -1000 to -50, moving the row up. It
        // passes -60 when the lerp reaches about 0.99, roughly 0.2 s at speed55 5, and then
        // BeginRoll starts the spin.
        if (m_BeforRoll)
        {
            if (m_SlowUpFrist)
            {
                m_SlowUpTimeAdd += Time.deltaTime * speed55;
                m_movePos = Mathf.Lerp(-m_RollUpSpeed * 100, -m_RollUpSpeed * 5, m_SlowUpTimeAdd);
                if (m_movePos >= -m_RollUpSpeed * 6)
                {
                    m_SlowUpFrist = false;
                    m_BeforRoll = false;
                    BeginRoll();
                }
            }
            // On the frame that calls BeginRoll, m_movePos is already positive here. Because
            // m_isRoll is now true, the block below moves the row down again in that same frame.
            m_nowRollPos = this.transform.localPosition.y - m_movePos * Time.deltaTime;
			this.transform.localPosition = new Vector3(this.transform.localPosition.x,m_nowRollPos, this.transform.localPosition.z);
        }
        if (m_isRoll)
        {
            m_nowRollPos = this.transform.localPosition.y - m_movePos * Time.deltaTime;
            // After slowDownTime seconds of settling, m_movePos is reset to full speed in its
            // current direction. While m_SlowDownFirst holds, the lerp below overwrites it on
            // every frame.
            if (m_IsSlowDown)
            {
                slowDownTimeGo += Time.deltaTime;
                if(slowDownTimeGo > slowDownTime)
                {
                    if(m_movePos > 0)
                    {
                        m_movePos = m_RollSpeed * m_IconH;
                    }
                    if(m_movePos < 0)
                    {
                        m_movePos = -m_RollSpeed * m_IconH;
                    }
                    m_IsSlowDown = false;
                }
            }
            if (m_IsSlowDownStart)
            {
                // The gap to the rest position starts at the bounce height, e.g. 82 for 138, which
                // is far under 500 + 82/3. In that case the landing sound fires on the first
                // settle frame unless F_RecvEndDelay is holding the row.
                if (m_checkOnceEnd && m_NextCheckPos - m_nowRollPos - 500f <= -m_RollBackHeight / m_RollSlowLevel && !m_DelayNext)
                {
                    m_checkOnceEnd = false;
                    if (m_NewStopVoice)
                    {
                        m_NewStopVoice = false;
                        PlayNewSpeedEff(StopSoundType);
                    }
                    else if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
                    {
                        m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(SlotsStopSoundEff, false);
                    }

                    if (m_ControlMgr.m_DBMgr.m_slotsDB.V_LockWildSound != string.Empty)
                    {
                        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_LockWildSoundList.Contains(m_RowNum))
                        {

                            PlayLockWildEff();
                        }
                    }

                    // The free-spin wild sound plays when cell m_RowNum × 3 holds icon 11 during
                    // free spins or at the first free-spin end.
                    if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreespinWildSound != string.Empty)
                    {
                        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum > 0 || m_ControlMgr.m_DBMgr.m_slotsDB.V_FirstEndFreeSpin)
                        {
                            if (int.Parse(m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconByIndex(m_RowNum * 3)) == 11)
                            {
                                PlayFreeSpinWildEff();
                            }
                        }
                    }
                }
                // With m_RollSlowSpeed 30, m_movePos eases from -30 to -300 over 0.2 s. This
                // replaces the -0.8 × speed × icon value set when the bounce turned, so the climb
                // back is slow.
                if (m_SlowDownFirst)
                {
                    if (m_IsEndAnimStart)
                    {
                        m_IsEndAnimStart = false;
                    }
                    m_SlowDownTimeAdd += Time.deltaTime * speed55;
                    m_movePos = Mathf.Lerp(-m_RollSlowSpeed, -m_RollSlowSpeed * 10, m_SlowDownTimeAdd);
                }
                // On landing the position is clamped and every motion flag and lerp clock is reset
                // for the next spin. OnBounceInEnd then rebases the coordinates and reports
                // RowInEnd, and the return skips the final transform write because OnBounceInEnd
                // already set the transform.
                if (m_nowRollPos >= m_NextCheckPos)
                {
                    m_nowRollPos = m_NextCheckPos;
                    m_IsSlowDownStart = false;
                    slowDownTimeGo = 0;
                    m_IsSlowDown = false;
                    m_isRoll = false;
                    m_IfRollStart = false;
                    m_movePos = m_RollSpeed * m_IconH;

                    m_SlowDownFirst = false;
                    m_SlowDownFirst = false;
                    m_SlowDownTimeAdd = 0;
                    m_SlowUpTimeAdd = 0;
                    OnBounceInEnd();

                    // A queued icon change is applied only if V_ChangeIcon lists this row;
                    // otherwise it is just dropped.
                    if (m_EndChangeIcon)
                    {
                        m_EndChangeIcon = false;
                        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_ChangeIcon.ContainsKey(m_RowNum))
                        {
                            F_RealEndChangeIcon(m_EndChangeIconIndex);
                        
                        }
                        
                    }
                    return;
                }
            }
            else
            {
                // The fast and normal branches differ only in the early window, Speed44 + 2 icon
                // heights instead of Speed44, and in the m_SpeedAddBack offset added when the
                // bounce turns.
                if (m_IfFase)
                {
                    // At a check point the cases are tried in order: destroyed row, first hit
                    // after a stop request, end of the overshoot, and otherwise plain recycling.
                    if (m_nowRollPos <= m_NextCheckPos)
                    {
                        //需要时刷新停下时的图标
                        if (m_IsDestroy)
                        {
                            CanEndAnim();
                        }
                        else if (m_isRecv)
                        {
                            // If the early window has not already sent RowStartEnd, it is sent
                            // now. InitStartAnim then moves the target lower by the bounce height,
                            // so the row overshoots.
                            m_isRecv = false;
                            if (m_isRecv2)
                            {
                                m_isRecv2 = false;
                                if (!m_DelayNext)
                                {
                                    m_DelayNext = false;
                                    recvObj.SendMessage("RowStartEnd");
                                }
                            }
                            InitStartAnim();
                        }
                        else if (m_IsRollEndNeedAnim)
                        {
                            // At the bottom of the overshoot the target moves back up by the same
                            // amount. The direction flips to 80% of full speed upward, and the
                            // settle starts with the landing sound armed.
                            m_checkOnceEnd = true;
                            m_nowRollPos = m_NextCheckPos;
                            m_IsRollEndNeedAnim = false;
                            m_NextCheckPos -= m_RollBackHeight;

                            m_movePos = -m_RollSpeed * m_IconH * 0.8f;
                            m_IsSlowDown = true;
                            m_IsSlowDownStart = true;
                            m_IsEndAnimStart = true;
                            m_SlowDownFirst = true;
                        }
                        else
                        {
                            // Recycles a batch and moves the target down by the same amount, e.g.
                            // 3 × 138 = 414.
                            AddRollIcon(m_AddIconNum, false);
                            m_NextCheckPos += -m_IconH * m_AddIconNum;
                        }
                    }
                    else if (m_nowRollPos <= m_NextCheckPos + m_IconH * (Speed44 + 2.0f))
                    {
                        // Early notice, at most once per stop: with Speed44 1 it fires 3 × 138 =
                        // 414 above the target. The flag is cleared even when F_RecvEndDelay
                        // suppresses the message.
                        if (m_isRecv2)
                        {
                            m_isRecv2 = false;
                            if (!m_DelayNext)
                            {
                                m_DelayNext = false;
                                recvObj.SendMessage("RowStartEnd");
                            }
                        }
                    }
                    
                }
                else
                {
                    if (m_nowRollPos <= m_NextCheckPos)
                    {
                        //需要时刷新停下时的图标
                        if (m_IsDestroy)
                        {
                            CanEndAnim();
                        }
                        else if (m_isRecv)
                        {
                            m_isRecv = false;
                            if (m_isRecv2)
                            {
                                m_isRecv2 = false;
                                if (!m_DelayNext)
                                {
                                    m_DelayNext = false;
                                    recvObj.SendMessage("RowStartEnd");
                                }
                            }
                            InitStartAnim();
                        }
                        else if (m_IsRollEndNeedAnim)
                        {
                            m_checkOnceEnd = true;
                            m_nowRollPos = m_NextCheckPos;
                            m_nowRollPos += m_IconH * m_SpeedAddBack;
                            m_IsRollEndNeedAnim = false;
                            m_NextCheckPos -= m_RollBackHeight;

                            m_movePos = -m_RollSpeed * m_IconH * 0.8f;
                            m_IsSlowDown = true;

                            m_IsSlowDownStart = true;
                            m_IsEndAnimStart = true;
                            m_SlowDownFirst = true;

                        }
                        else
                        {
                            AddRollIcon(m_AddIconNum, false);
                            m_NextCheckPos += -m_IconH * m_AddIconNum;
                        }
                    }
                    else if (m_nowRollPos <= m_NextCheckPos + m_IconH * Speed44)
                    {
                        // Same notice in normal mode, Speed44 icon heights above the target, e.g.
                        // 138.
                        if (m_isRecv2)
                        {
                            m_isRecv2 = false;
                            if (!m_DelayNext)
                            {
                                m_DelayNext = false;
                                recvObj.SendMessage("RowStartEnd");
                            }
                        }
                    }
                }
            }
            this.transform.localPosition = new Vector3(this.transform.localPosition.x,m_nowRollPos, this.transform.localPosition.z);
        }
	}
    /// <summary>
    /// Target of the Invoke in F_RecvEnd; CancelInvoke drops any other pending StopLate, so only
    /// one stop is computed.
    /// </summary>
    void StopLate()
    {
        CancelInvoke("StopLate");
        m_isRecv = true;
        m_isRecv2 = true;
        CountStopIconPos();
    }
    /// <summary>
	/// Change speed Nosoud
	/// </summary>
    public void F_ChangeSpeedSound(int type)
    {
        // Used once at the next landing, where PlayNewSpeedEff(type) replaces the default stop
        // sound.
        m_NewStopVoice = true;
        StopSoundType = type;
    }
    /// <summary>
    /// Starts one spin: free-spin speed when isAccelerate is true, normal speed otherwise, and the
    /// fast variant of either in fast mode. It clears any F_RecvEndDelay hold and arms the wind-up;
    /// Update calls BeginRoll once the wind-up ends.
    /// </summary>
    public void F_RunOut(bool isAccelerate = false)
    {
        m_DelayNext = false;
        if (isAccelerate)
        {
            m_RollSpeed = SpeedFree;
            if (m_IfFase)
            {
                m_RollSpeed = SpeedFreeFast;
            }
        }
        else
        {
            m_RollSpeed = SpeedNo;
            if (m_IfFase)
            {
                m_RollSpeed = SpeedNoFast;
            }
        }
        m_ifFreeSpin = isAccelerate;
            m_BeforRoll = true;
            m_SlowUpFrist = true;
    }
    
    /// <summary>
    /// Switches to the downward spin at m_RollSpeed icon heights per second, e.g. 13 × 138 = 1794.
    /// It also restarts the watchdog and destroys the extras from the previous stop.
    /// </summary>
    public void BeginRoll()
    {
        m_isRoll = true;
        m_RollStartGo = 0f;
        m_IfRollStart = true;
        m_movePos = m_RollSpeed * m_IconH;
        ClearPositionLab();
    }
    /// <summary>
    /// Only records the icon; Update applies it on landing, and a SpinEnd event discards it.
    /// </summary>
    public void F_EndChangeIcon(int index)
    {
        m_EndChangeIcon = true;
        m_EndChangeIconIndex = index;
    }
    public void F_RealEndChangeIcon(int index)
    {
        // Writes the m_IconSlotRow sprites that start m_IconSlotIndex from the end; with 15
        // sprites and 3 cells these are indices 9 to 11.
        int startIndex = m_ImgObj.Count - m_IconSlotIndex;
        for (int i = 0; i < m_IconSlotRow; i++)
        {
            m_ImgObj[startIndex + i].spriteName = index.ToString();
        }
    }
    /// <summary>
    /// Holds back RowStartEnd and the landing sound for the current spin; F_RunOut clears it.
    /// </summary>
    public void F_RecvEndDelay()
    {
        m_DelayNext = true;
    }

    /// <summary>
    /// Stop request for this row. SpinStop stops at once at speed 25. ifDelay starts a tease that
    /// Update counts down; an active free-spin change bar forces ifDelay and clears ScattarBonus.
    /// Otherwise the row stops after StopDelayTime; a row with m_IsDestroy set is not stopped here.
    /// </summary>
    public void F_RecvEnd(bool ifDelay,bool SpinStop = false,bool SpinResult = false, bool ScattarBonus =false)
    {
        if ((m_ControlMgr.m_DBMgr.m_slotsDB.FreeSpinChangeTitle != 0) && (m_ControlMgr.m_DBMgr.m_slotsDB.FreeSpinCopyPos != null) && (GameObject.Find("FreeSpinChangeObj")))
        {
            bool ifChang = GameObject.Find("FreeSpinChangeObj").GetComponent<FreeSpinChangeBar_Pre>().HasFreeSpinChange();
            if (ifChang)
            {
                ifDelay = true;
                ScattarBonus = false;
                m_BonusScatterDelayTime = 2.3f;
            }
        }
        // Missions with runRowName entries use a 2 s long tease instead of 3 s.
        if(m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.runRowName.Count >0)
        {
            m_BonusScatterDelayLongTime = 2f;
        }
        else
        {
            m_BonusScatterDelayLongTime = 3f;
        }

        
        if (SpinStop)
        {
            if (!m_IsDestroy)
            {
                m_RollSpeed = 25;
                m_movePos = m_RollSpeed * m_IconH;
                m_isRecv = true;
                m_isRecv2 = true;
                CountStopIconPos();
            }   
            return;
        }
        if (ifDelay)
        {
            // For each row with a lower index, finds the first cell with icon 12 or 17 and the
            // first scatter cell (13, or 9 too when a turntable type is set). Cells are addressed
            // from that row's V_AddIconEachRow start, using this row's cell count.
            int iconNum = m_ControlMgr.m_DBMgr.m_slotsDB.V_IconEachRow[m_RowNum];
            for (int index = 0; index < m_RowNum; ++index)
            {
                int start = m_ControlMgr.m_DBMgr.m_slotsDB.V_AddIconEachRow[index];
                for (int i = 0; i < iconNum; ++i)
                {
                    if (m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconIntByIndex(start + i) == 12 || m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconIntByIndex(start + i) == 17)
                    {
                        m_IconBonusList.Add(start + i);
                        break;
                    }
                }

                for (int i = 0; i < iconNum; ++i)
                {
                    if (m_ControlMgr.m_DBMgr.m_slotsDB.V_TurntableType != string.Empty)
                    {
                        if (m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconIntByIndex(start + i) == 9 || m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconIntByIndex(start + i) == 13)
                        {
                            m_IconScatteeList.Add(start + i);
                            break;
                        }
                    }
                    else
                    {
                        if (m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconIntByIndex(start + i) == 13)
                        {

                            m_IconScatteeList.Add(start + i);
                            break;
                        }
                    }
                    
                }
            }
            // Exactly two hits of a kind store that icon in m_SlowIconNum and empty the list.
            if (m_IconBonusList.Count == 2)
            {
                m_SlowIconNum = m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconIntByIndex(m_IconBonusList[0]);
                m_IconBonusList.Clear();
            }
            else if (m_IconScatteeList.Count == 2)
            {
                m_SlowIconNum = m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconIntByIndex(m_IconScatteeList[0]);
                m_IconScatteeList.Clear();
            }

            // Starts the tease effect and countdown. SpinResult or ScattarBonus selects the long
            // time, e.g. 3 s; otherwise it is m_BonusScatterDelayTime, 2 s by default or 2.3 s
            // after a free-spin change.
            PlayBonusScatterEff();
            m_IfBonusScatterDelay = true;
            m_IfScattarBonusSpeed = ScattarBonus;
            m_movePos = m_RollSpeed * m_IconH;
            if (SpinResult)
            {
                m_BonusScatterDelayTimeGo = m_BonusScatterDelayLongTime;
            }
            else if (ScattarBonus)
            {
                m_BonusScatterDelayTimeGo = m_BonusScatterDelayLongTime;
            }
            else
            {
                m_BonusScatterDelayTimeGo = m_BonusScatterDelayTime;
            } 
        }
        else if(!m_IsDestroy)
        {
            // A StopDelayTime under 0.05 s stops in this frame; the default of 0.05 goes through
            // Invoke.
            if (StopDelayTime >= 0.05)
            {
                Invoke("StopLate", StopDelayTime);
            }
            else
            {
                StopLate();
            }
        }
    }
   
    /// <summary>
    /// Effects belong to the Slots_5_3Pre two levels up the hierarchy, so these wrappers need that
    /// component there.
    /// </summary>
    void PlayBonusScatterEff()
    {
        this.transform.parent.parent.GetComponent<Slots_5_3Pre>().PlayBonusScatterEff();
    }
    void StopBonusScatterEff()
    {
        if (this.transform != null)
        {
            this.transform.parent.parent.GetComponent<Slots_5_3Pre>().StopBonusScatterEff();
        }
        
    }
    void PlayNewSpeedEff(int type)
    {
        this.transform.parent.parent.GetComponent<Slots_5_3Pre>().PlayNewSpeedEff(type);

    }
    void PlayLockWildEff()
    {
        this.transform.parent.parent.GetComponent<Slots_5_3Pre>().PlayLockWildEff();
    }
    void PlayFreeSpinWildEff()
    {
        this.transform.parent.parent.GetComponent<Slots_5_3Pre>().PlayFreeSpinWildEff();
    }
    //添加图标数量 NeedNum
    private void AddRollIcon(int NeedNum, bool Start)
    {
        // With Start true, it appends NeedNum random names and creates a sprite for each.
        // Otherwise it drops the oldest name, appends a random one and moves the lowest sprite to
        // the top, keeping the names and m_ImgObj the same length and in step. m_nowIconPos
        // advances by NeedNum either way.
        int iconIndex = 0;

        if (Start)
        {
            for (int i = 0; i < NeedNum; ++i)
            {

                iconIndex = m_ControlMgr.m_DBMgr.m_slotsDB.F_GetRandomSlotsIcon(m_RowNum, i);

                m_ControlMgr.m_DBMgr.m_slotsDB.F_GetImg(m_RowNum).Add(iconIndex.ToString());
                
                CreateIcon(m_nowIconPos);
                m_nowIconPos += 1;
            }
        }
        else
        {
            for (int i = 0; i < NeedNum; ++i)
            {
                
                iconIndex = m_ControlMgr.m_DBMgr.m_slotsDB.F_GetRandomSlotsIcon(m_RowNum, i);

                m_ControlMgr.m_DBMgr.m_slotsDB.F_GetImg(m_RowNum).RemoveAt(0);
                m_ControlMgr.m_DBMgr.m_slotsDB.F_GetImg(m_RowNum).Add(iconIndex.ToString());
                MoveIcon(m_nowIconPos);
                m_nowIconPos += 1;
            }
        }
    }

    //启动时滚动的初始化
    void InitStartRoll()
    {
        // Rounds both counts up to whole screens, adding a full screen even when already exact.
        // With 3 cells, 12 becomes 15 and 0 becomes 3; with 5 cells, 12 becomes 15.
        m_AddIndex = m_ControlMgr.m_DBMgr.m_slotsDB.V_AddIconEachRow[m_RowNum];

        m_AddIconNum = AddIconNum + (m_IconSlotRow - AddIconNum % m_IconSlotRow);
        m_StartIconNum = StartIconNum + (m_IconSlotRow - StartIconNum % m_IconSlotRow);

        AddRollIcon(m_StartIconNum, true);
        m_movePos = m_StartIconNum * m_IconH;
        // With 15 sprites, 3 cells and 138: -138 × 9 - 138 = -1380, where sprites 9 to 11 rest at
        // -138, 0 and 138.
        m_NextCheckPos = -m_IconH * (m_StartIconNum - m_IconSlotIndex) + m_RollFixPosY;
        // A new row shows the current result at once by writing it into the lowest sprites.
        if (m_IsFirstNew)
        {
            ChangeIconInStart();
        }
        CheckLongIconNeedChange();
    }
    /// <summary>
    /// Turns wild 11 into 21 only in row 3 of one named mission with AllJackPotPanelType 2. It runs
    /// after names are set during creation, recycling, start-up and result placement.
    /// </summary>
    void ChangeWildIcon(UISprite WildIcon)
    {
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.AllJackPotPanelType == 2 && m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name == "FuWah" 
            && m_RowNum == 3)
        {
            if(WildIcon.spriteName == "11")
            {
                WildIcon.spriteName = "21";
            }
        }
    }

    /// <summary>
    /// Writes the row's result string into sprites from index 0 upward without touching the name
    /// list. It applies depths when the low or high icon sets exist and shows 11 as 1 while
    /// CircleAnim is 1.
    /// </summary>
    private void ChangeIconInStart()
    {
        string slotsrowInfo = m_ControlMgr.m_DBMgr.m_slotsDB.F_GetSlotsRowInfo(m_RowNum);
        string[] IconArr = slotsrowInfo.Split(',');
        for (int i = 0; i < IconArr.Length; i++)
        {
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotsIconNumLow.Count > 0 ||
                m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotsIconNumHigh.Count > 0)
            {
                m_ImgObj[i].depth = m_ControlMgr.m_DBMgr.m_slotsDB.V_AddIconDList[m_AddIndex + i];
            }
            
            m_ImgObj[i].spriteName = IconArr[i];
            if (m_ControlMgr.m_DBMgr.m_slotsDB.CircleAnim == 1)
            {
                if (m_ImgObj[i].spriteName == "11")
                {
                    m_ImgObj[i].spriteName = "1";
                }
            }
            ChangeWildIcon(m_ImgObj[i]);
        }
    }

    //每次移动一格图标
    
    private void MoveIcon(int index)
    {
        // Moves m_ImgObj[0], the lowest sprite, to slot index. Its name is entry m_StartIconNum -
        // 1, the one AddRollIcon just appended, since this class keeps the list at that length.
        int DeltaY = m_IconStart + index * m_IconH;

        UISprite img = m_ImgObj[0].GetComponentInChildren<UISprite>();
        if (img != null)
        {
            //改变图标预设体样式 ControlMgr.DBMgr.m_slotsDB.F_GetImg(m_RowNum) 图片数据中应当取到的值
            img.spriteName = m_ControlMgr.m_DBMgr.m_slotsDB.F_GetImg(m_RowNum)[m_StartIconNum - 1];
            //转移位置
            img.transform.localPosition = new Vector3(0, DeltaY, 0);
            //调整列表中的顺序
            m_ImgObj.RemoveAt(0);
            m_ImgObj.Add(img);
            ChangeWildIcon(img);
        } 
    }

    //在指定行数创建指定图片的对象
    private bool CreateIcon(int index)
    {

        // The name comes from the list entry with the same index, so that entry must already
        // exist. If the prefab or its UISprite is missing, nothing is added to m_ImgObj and it
        // returns false.
        if (SlotsPic_pre != null)
        {
            GameObject slotsPicObj = (GameObject)Instantiate(SlotsPic_pre);
            if (slotsPicObj != null)
            {
                slotsPicObj.name = "SlotsIcon_" + m_RowNum + "_" + index;
                slotsPicObj.transform.parent = this.transform;
                int DeltaY = m_IconStart + index * m_IconH;
                slotsPicObj.transform.localPosition = new Vector3(0, DeltaY, 0);
                //设置图标
                slotsPicObj.transform.localScale = new Vector3(m_IconW, m_IconHPic, 1f);
                
                UISprite img = slotsPicObj.GetComponentInChildren<UISprite>();
                if (img != null)
                {
                    img.spriteName = m_ControlMgr.m_DBMgr.m_slotsDB.F_GetImg(m_RowNum)[index];
                    if (m_ControlMgr.m_DBMgr.m_slotsDB.CircleAnim == 1)
                    {
                        if (img.spriteName == "11")
                        {
                            img.spriteName = "1";
                        }
                    }
                    ChangeWildIcon(img);
                    m_ImgObj.Add(img);
                    return true;
                }
            }


        }
        return false;
    }

    /// <summary>
    /// Called from BeginRoll, so the extras spawned at one stop last until the next spin begins.
    /// </summary>
    void ClearPositionLab()
    {
        if (m_PosBonusObj.Count > 0)
        {
            for (int j = 0; j < m_PosBonusObj.Count; ++j)
            {
                Destroy(m_PosBonusObj[j]);
            }
            m_PosBonusObj.Clear();
        }
    }
    /// <summary>
    /// Each RespinNewInfo entry reads as pos-num-type. If pos has a label registered in
    /// StopIconLableDic that can be found, the label gets num and type and is recorded as locked
    /// during a respin. Its registration is then removed, so the label is set only once.
    /// </summary>
    void ChangeIconLable()
    {
        if (m_myMission.RespinNewInfo == null)
        {
            return;
        }
        foreach (string infoStr in m_myMission.RespinNewInfo)
        {
            string pos = infoStr.Split('-')[0];
            string num = infoStr.Split('-')[1];
            string slotsType = infoStr.Split('-')[2];
            if (m_myMission.StopIconLableDic.ContainsKey(int.Parse(pos)))
            {
                string lableName = m_myMission.StopIconLableDic[int.Parse(pos)];
                if (GameObject.Find(lableName))
                {
                    if ((m_myMission.RespinSpinNumNow > 0) || m_myMission.RespinBonus > 0)
                    {
                        m_myMission.RespinLockPosList.Add(int.Parse(pos), GameObject.Find(lableName));
                    }
                    GameObject.Find(lableName).GetComponent<ReSpinIconLable_pre>().SetIconLable(num, slotsType);
                    m_myMission.StopIconLableDic.Remove(int.Parse(pos));
                }
            }
        }
    }
    void ReMoveReSpinObjArr()
    {
        // GameObject.Find returns null when there is no LinePanel, so .transform would throw; the
        // panel must exist.
        Transform tf = GameObject.Find("LinePanel").transform;
        for (int i = 0; i < ReSpinObjArr.Length; ++i)
        {
            if (ReSpinObjArr[i] != null)
            {
                ReSpinObjArr[i].name = "OK";
                ReSpinObjArr[i].transform.SetParent(tf);
                ReSpinObjArr[i] = null;
            }
        }
    }
    /// <summary>
    /// Destroys every label still held in ReSpinObjArr.
    /// </summary>
    void DestoryReSpinObjArr()
    {
        for (int i = 0; i < ReSpinObjArr.Length; ++i)
        {
            if (ReSpinObjArr[i] != null)
            {
                Destroy(ReSpinObjArr[i]);
                ReSpinObjArr[i] = null;
            }
        }
    }
    //每次停下时刷新图片列表
    void splitImgList()
    {
        
        // Writes the result string backwards into the names and the sprites, ending at Count -
        // length - 1. With 15 sprites and 3 results, entries 2, 1 and 0 go to 11, 10 and 9, so
        // entry 0 takes the lowest of the three. Each placed cell then gets the extras for the
        // active feature.
        string slotsrowInfo = m_ControlMgr.m_DBMgr.m_slotsDB.F_GetSlotsRowInfo(m_RowNum);

        string[] IconArr = slotsrowInfo.Split(',');
        // String.Split returns at least one element, so an empty string reaches the else branch as
        // a single empty name.
        if (IconArr.Length == 0)
        {
            Debug.LogError("当前老虎机图标信息数目不足！");
        }
        else
        {
            int startDataIndex = m_ControlMgr.m_DBMgr.m_slotsDB.F_GetImg(m_RowNum).Count - IconArr.Length-1;
            int startViewIndex = m_ImgObj.Count - IconArr.Length - 1;
            for (int i = IconArr.Length-1; i >= 0; --i)
            {
                m_ControlMgr.m_DBMgr.m_slotsDB.F_GetImg(m_RowNum)[startDataIndex] = IconArr[i];
                m_ImgObj[startViewIndex].spriteName = IconArr[i];
                // Locks are keyed m_RowNum × 3 + i; a cell already locked by a running respin gets
                // no new label.
                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_ALLTopCollectName == "ReSpinNew" && m_ImgObj[startViewIndex].spriteName == "20")
                {
                    if (!m_myMission.RespinLockPosList.ContainsKey(m_RowNum * 3 + i))
                    {
                        ReSpinObjArr[startViewIndex] = (GameObject)Instantiate(ReSpinIconLable);
                        ReSpinObjArr[startViewIndex].name = "Lable" + m_ImgObj[startViewIndex].name;
                        ReSpinObjArr[startViewIndex].transform.SetParent(this.transform.parent);
                        ReSpinObjArr[startViewIndex].transform.localScale = new Vector3(1f, 1f, 1f);
                        m_myMission.StopIconLableDic.Add(m_RowNum * 3 + i, "Lable" + m_ImgObj[startViewIndex].name);
                        ChangeIconLable();
                    }

                }
                // Each listed value is multiplied by 4 and compared with m_RowNum × 4 + i; for
                // example, value 2 matches row 2 at i 0.
                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_ALLTopCollectName == "WildRose" && !string.IsNullOrEmpty(m_myMission.WildRoseCollect))
                {
                    string[] WildRoseCollectArr = m_myMission.WildRoseCollect.Split(',');
                    for (int j = 0; j < WildRoseCollectArr.Length; ++j)
                    {
                        WildRoseCylinderNum.Add((int.Parse(WildRoseCollectArr[j])*4).ToString());
                    }
                    if (WildRoseCylinderNum.Contains((m_RowNum * 4 + i).ToString()))
                    {
                        GameObject WildRoseCylinderObj;
                        WildRoseCylinderObj = (GameObject)Instantiate(WildRoseCylinder);
                        WildRoseCylinderObj.transform.parent = this.transform;
                        WildRoseCylinderObj.transform.localPosition = new Vector3(m_ImgObj[startViewIndex].transform.localPosition.x
                            , m_ImgObj[startViewIndex].transform.localPosition.y, 2f);
                        WildRoseCylinderObj.transform.localScale = new Vector3(1f, 1f, 1f);
                        m_PosBonusObj.Add(WildRoseCylinderObj);
                    }
                    WildRoseCylinderNum.Clear();
                }

                // Same pattern with factor 3: value 1 gives 3, which matches row 1 at i 0; matches
                // also play the cylinder sound when loaded.
                if (m_myMission.runRowEffArr != null)
                {
                    foreach (string RowStr in m_myMission.runRowEffArr)
                    {
                        WildRoseCylinderNum.Add((int.Parse(RowStr) * 3).ToString());
                    }
                    if (WildRoseCylinderNum.Contains((m_RowNum * 3 + i).ToString()))
                    {
                        GameObject WildEffCylinderObj;
                        WildEffCylinderObj = (GameObject)Instantiate(WildEffCylinder);
                        WildEffCylinderObj.transform.parent = this.transform;
                        WildEffCylinderObj.transform.localPosition = new Vector3(m_ImgObj[startViewIndex].transform.localPosition.x
                            , m_ImgObj[startViewIndex].transform.localPosition.y, 2f);
                        WildEffCylinderObj.transform.localScale = new Vector3(1f, 1f, 1f);
                        m_PosBonusObj.Add(WildEffCylinderObj);
                        if (m_AudioEffCylinder != null)
                        {
                            m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_AudioEffCylinder, false);
                        }
                    }
                    WildRoseCylinderNum.Clear();
                }
                // A scatter 13 at a position listed in GoldSelectIcon, keyed m_RowNum × 3 + i, is
                // shown as 20.
                if (m_ControlMgr.m_DBMgr.m_slotsDB.GoldSelectIcon.Count > 0 && m_ImgObj[startViewIndex].spriteName == "13")
                {
                    if (m_ControlMgr.m_DBMgr.m_slotsDB.GoldSelectIcon.Contains((m_RowNum * 3 + i).ToString()))
                    {
                        m_ImgObj[startViewIndex].spriteName = "20";
                    }
                }
                ChangeWildIcon(m_ImgObj[startViewIndex]);

                // Icon 18 at a listed position, keyed m_RowNum × m_IconSlotRow + i, gets a label
                // showing V_PositionBonusBonusOne. PositionBonus "2" is excluded.
                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_PositionBonus != string.Empty && m_ControlMgr.m_DBMgr.m_slotsDB.V_PositionBonus != "2")
                {
                    if (IconArr[i] == "18" && m_ControlMgr.m_DBMgr.m_slotsDB.V_PositionBonusPos.Contains(m_RowNum * m_IconSlotRow + i))
                    {
                        GameObject PosBonusObj;
                        PosBonusObj = (GameObject)Instantiate(IconAdnimWormAnim);
                        PosBonusObj.transform.parent = this.transform;
                        PosBonusObj.transform.localPosition = new Vector3(m_ImgObj[startViewIndex].transform.localPosition.x, m_ImgObj[startViewIndex].transform.localPosition.y - 37f
                            , m_ImgObj[startViewIndex].transform.localPosition.z - 1f
                            );
                        PosBonusObj.transform.localScale = new Vector3(34f, 34f, 1f);
                        
                        // A fractional amount shows two decimals (12.5 as $12.50), a whole amount
                        // none (12 as $12).
                        if((m_ControlMgr.m_DBMgr.m_slotsDB.V_PositionBonusBonusOne - (int)m_ControlMgr.m_DBMgr.m_slotsDB.V_PositionBonusBonusOne) > 0)
                        {
                            PosBonusObj.transform.GetComponent<UILabel>().text = "$" + m_ControlMgr.m_DBMgr.m_slotsDB.V_PositionBonusBonusOne.ToString("n2");
                        }
                        else
                        {
                            PosBonusObj.transform.GetComponent<UILabel>().text = "$" + m_ControlMgr.m_DBMgr.m_slotsDB.V_PositionBonusBonusOne.ToString("n0");
                        }
                        
                        
                        m_PosBonusObj.Add(PosBonusObj);
                    }

                }
                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_ScattarExtra != string.Empty)
                {
                    // Scatter extras are keyed by the machine-wide cell index, this row's start
                    // plus i.
                    string index = (m_ControlMgr.m_DBMgr.m_slotsDB.V_AddIconEachRow[m_RowNum] + i).ToString();

                    if (IconArr[i] == "13" && m_ControlMgr.m_DBMgr.m_slotsDB.V_ScattarExtraPos.Contains(index))
                    {

                        GameObject ScattarExtraObj = (GameObject)Instantiate(ScattarExtra);
                        ScattarExtraObj.transform.parent = this.transform;
                        ScattarExtraObj.transform.localPosition = new Vector3(m_ImgObj[startViewIndex].transform.localPosition.x - 56f, m_ImgObj[startViewIndex].transform.localPosition.y - 20f
                            , m_ImgObj[startViewIndex].transform.localPosition.z - 21f
                            );
                        
                        ScattarExtraObj.transform.localScale = new Vector3(1f, 1f, 1f);
                        ScattarExtra_pre ScatarObj = ScattarExtraObj.GetComponent<ScattarExtra_pre>();

                        if (ScatarObj != null)
                        {
                            ScatarObj.InitScatarExtra(m_ControlMgr.m_DBMgr.m_slotsDB.V_ScattarExtra,
                                m_ControlMgr.m_DBMgr.m_slotsDB.V_ScattarExtraNum[index]);
                        }
                        
                        m_PosBonusObj.Add(ScattarExtraObj);
                    }
                }

                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotsIconNumLow.Count > 0 ||
                    m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotsIconNumHigh.Count > 0)
                {
                    if (m_ControlMgr.m_DBMgr.m_slotsDB.V_AddIconDList.ContainsKey(m_AddIndex + i))
                    {
                        m_ImgObj[startViewIndex].depth = m_ControlMgr.m_DBMgr.m_slotsDB.V_AddIconDList[m_AddIndex + i];
                    }
                }
                // Both indices stop decreasing at 0, so any further entries are written into index
                // 0.
                if (startDataIndex > 0)
                {
                    startDataIndex--;
                    startViewIndex--;
                }
                
            }
        }

    }

    //计算停下后的差量，使对象对准最终数量
    void CountStopIconPos()
    {
        // Trims or pads the remaining travel so it ends between m_fastMode - 1 and m_fastMode icon
        // heights (690 to 828 for 6 × 138). The result is then written into the cells that scroll
        // into view at the end.
        if (m_nowRollPos - m_NextCheckPos >= m_fastMode * m_IconH)
        {
            StopChangeHasIcon2();
            
        }
        else
        {
            StopAddNoneIcon();
        }
        splitImgList();
        CheckLongIconNeedChange();
        // The row is already past its target; this is only logged.
        if (m_nowRollPos < m_NextCheckPos)
        {
            Debug.Log("当前位置:" + m_nowRollPos + "\n停下位置:" + m_NextCheckPos + "\n有异常");
        }

        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.BeginStop, null, null);
    }

    /// <summary>
    /// With a gap of 1000 and 138, ceil gives 8. Two names and sprites move from the top to below
    /// the bottom, and the target rises 276, leaving 724.
    /// </summary>
    void StopChangeHasIcon2()
    {
        //停下时如果多滚了图标则替换最先滚出来的
        
        float divNum = (m_nowRollPos - m_NextCheckPos) / m_IconH;
        int divRes = Mathf.CeilToInt(divNum);
        int needDelNum = 0;

        if (divRes > m_fastMode)
        {
            needDelNum = divRes - m_fastMode;
            //需要替换的图标编号在未显示的数据中的index
            for (int i = 0; i < needDelNum; ++i)
            {
                //直接将数据始移到对应位置
                string lastOne = m_ControlMgr.m_DBMgr.m_slotsDB.F_GetImg(m_RowNum)[m_ControlMgr.m_DBMgr.m_slotsDB.F_GetImg(m_RowNum).Count - 1];
                m_ControlMgr.m_DBMgr.m_slotsDB.F_GetImg(m_RowNum).RemoveAt(m_ControlMgr.m_DBMgr.m_slotsDB.F_GetImg(m_RowNum).Count - 1);
                m_ControlMgr.m_DBMgr.m_slotsDB.F_GetImg(m_RowNum).Insert(0, lastOne);

                //直接将UI队列移数据移到对应位置
                float newPos = m_ImgObj[0].transform.localPosition.y - m_IconH;
                UISprite pIconSprite = m_ImgObj[m_ImgObj.Count - 1].GetComponentInChildren<UISprite>();
                if (pIconSprite != null)
                {
                    pIconSprite.transform.localPosition = new Vector3(0, newPos, 0);
                    m_ImgObj.RemoveAt(m_ImgObj.Count - 1);
                    m_ImgObj.Insert(0, pIconSprite);
                }
                //停下时顺序-1
                m_nowIconPos -= 1;
            }
        }
        m_NextCheckPos += needDelNum * m_IconH;
        
    }
    /// <summary>
    /// With a gap of 300 and 138, ceil gives 3, so 6 - 3 = 3 icons are recycled and the target
    /// drops 414, leaving 714. A negative gap adds more than m_fastMode.
    /// </summary>
    void StopAddNoneIcon()
    {
        //需要添加的图标数量
        float divNum = (m_nowRollPos - m_NextCheckPos) / m_IconH;
        int divRes = Mathf.CeilToInt(divNum);
        int needAddNum = m_fastMode - divRes;

        AddRollIcon(needAddNum, false);
        //往后退记录ID
        m_NextCheckPos -= needAddNum * m_IconH;
    }
    //使索引为Index的图标不可见
    public void F_HideIconByIndexSpec(int index)
    {
        // index 0 is the first of the last m_IconSlotIndex sprites; out-of-range indices are only
        // logged. Unlike F_HideIconByIndex, this call has no gate.
        int startIndex = m_ImgObj.Count-(m_IconSlotIndex);
        startIndex += index;
        if (startIndex >= 0 && startIndex < m_ImgObj.Count)
        {
            m_ImgObj[startIndex].enabled = false;
        }
        else
        {
            Debug.Log("需要显示的图标超出了控制范围");
        }
    }
    public void F_StartPropWildAnim(int index,int Result)
    {
        // These index calls act only while m_IsDestroy or m_IsFirstNew is set, and they need a
        // SlotsIcon_pre on the sprite.
        if (m_IsDestroy || m_IsFirstNew)
        {
            int startIndex = m_ImgObj.Count - (m_IconSlotIndex);
            startIndex += index;
            if (startIndex >= 0 && startIndex < m_ImgObj.Count)
            {
                m_ImgObj[startIndex].GetComponent<SlotsIcon_pre>().StartPropWildAnim(Result);
            }
            else
            {
                Debug.Log("F_StartPropWildAnim需要显示的图标超出了控制范围:"+startIndex+"_"+index+"_"+Result+"_"+m_ImgObj.Count+"_"+m_IconSlotIndex);
            }
        }
    }
    //使索引为Index的图标不可见
    public void F_HideIconByIndex(int index)
    {
        if (m_IsDestroy || m_IsFirstNew)
        {
            int startIndex = m_ImgObj.Count - (m_IconSlotIndex);
            startIndex += index;
            if (startIndex >= 0 && startIndex < m_ImgObj.Count)
            {
                m_ImgObj[startIndex].enabled = false;
            }
            else
            {
                Debug.Log("需要显示的图标超出了控制范围");
            }
        }
    }
    //改变索引为Index的图标的图片
    public void F_ChangeIconPicByIndex(int index, int Result)
    {
        if (m_IsDestroy || m_IsFirstNew)
        {
            int startIndex = m_ImgObj.Count - (m_IconSlotIndex);
            startIndex += index;
            if (startIndex >= 0 && startIndex < m_ImgObj.Count)
            {
                m_ImgObj[startIndex].spriteName = Result.ToString();
            }
            else
            {
                Debug.Log("需要显示的图标超出了控制范围");
            }
        }
    }
    public void F_ChangeIconPicByIndexAlpha(int index, int Result)
    {
        if (m_IsDestroy || m_IsFirstNew)
        {
            int startIndex = m_ImgObj.Count - (m_IconSlotIndex);
            startIndex += index;
            if (startIndex >= 0 && startIndex < m_ImgObj.Count)
            {
                // Resets and re-enables the TweenAlpha so the fade replays with the new icon.
                m_ImgObj[startIndex].spriteName = Result.ToString();
                m_ImgObj[startIndex].GetComponent<TweenAlpha>().Reset();
                m_ImgObj[startIndex].GetComponent<TweenAlpha>().enabled = true;
            }
            else
            {
                Debug.Log("需要显示的图标超出了控制范围");
            }
        }
    }

    //显示所有图标
    public void F_ShowHideIcon()
    {
        // Runs m_IconSlotRow times over indices Count - m_IconSlotRow - 1 - i, i.e. 11, 10 and 9
        // for 15 sprites and 3 cells, re-enabling them and resetting their wild animation.
        for (int i = 0; i < m_IconSlotIndex - m_IconSlotRow; ++i)
        {
            int justDo = m_ImgObj.Count - i - m_IconSlotRow - 1;
            m_ImgObj[justDo].GetComponent<SlotsIcon_pre>().ResetPropWildAnim();
            m_ImgObj[justDo].enabled = true;
        }
    }
    public void F_RefrushIcon()
    {
        for (int i = m_ImgObj.Count - 1; i >= 0; --i)
        {
            // Flags every sprite as changed so NGUI redraws it.
            m_ImgObj[i].MarkAsChangedLite();
        }
    }
    //Start
    void InitStartAnim()
    {
        m_IsRollEndNeedAnim = true;
        // m_RollBackHeight is negative, so the target moves 82 lower for 138 and the row passes
        // its rest position before turning back.
        m_NextCheckPos += m_RollBackHeight;
    }
    //BounceIn动画结束
    void OnBounceInEnd()
    {
        // Keeps local coordinates small. After 40 recycles, m_nowIconPos is 55 with 15 sprites, so
        // DeltaY is 5520: every sprite and extra drops 5520 while the row rises 5520, leaving
        // world positions unchanged, and slots restart at 15.
        m_isRoll = false;
        m_IfRollStart = false;
        recvObj.SendMessage("RowInEnd", m_RowNum, SendMessageOptions.DontRequireReceiver);
        //向下移动，同时改变list中的位置
        int DeltaY = m_IconH * (m_nowIconPos - m_StartIconNum);
        for (int i = 0; i < m_StartIconNum; ++i)
        {
            m_ImgObj[i].transform.localPosition = new Vector3(0f, m_ImgObj[i].transform.localPosition.y - DeltaY, 0f);
        }
        if (m_PosBonusObj.Count > 0)
        {
            for (int j = 0; j < m_PosBonusObj.Count; ++j)
            {
                m_PosBonusObj[j].transform.localPosition = new Vector3(m_PosBonusObj[j].transform.localPosition.x, m_PosBonusObj[j].transform.localPosition.y - DeltaY
                    , m_PosBonusObj[j].transform.localPosition.z);
            }
        }

        this.transform.localPosition = new Vector3(0f, m_NextCheckPos, 0f);
        m_nowIconPos = m_StartIconNum;
        m_NextCheckPos += DeltaY;
        m_nowRollPos += DeltaY;
        this.transform.localPosition = new Vector3(0f, this.transform.localPosition.y + DeltaY, 0f);
    }
    //消失动画结束
    void CanEndAnim()
    {
        // A destroyed row removes itself at its next check point.
        OnLevelQuit();
    }
    //清理资源和退出本脚本
    public void OnLevelQuit()
    {
        // Unregisters first so no event reaches a destroyed row, then destroys the object along
        // with its child sprites.
        UnregisterObjEvent(this);
        CleanAllRes();
        Destroy(this.gameObject);
    }
    void LongIconNeedChange()
    {
        // Rewrites the cells beside the result window when F_IsNeedChangeForBigIcon returns
        // something other than "-1". With 15 sprites and 3 cells, offsets -2 and -1 map to 7 and 8
        // and offsets 3 and 4 map to 12 and 13.
        string changeString = string.Empty;
        int Index = -1;
        for (int i = 0; i < m_IconSlotRow - 1; ++i)
        {
            changeString = m_ControlMgr.m_DBMgr.m_slotsDB.F_IsNeedChangeForBigIcon(m_RowNum, -m_IconSlotRow + 1 + i);
            Index = (m_ImgObj.Count - (m_IconSlotRow * 3) + 1 + i);
            if (changeString != "-1")
            {
                m_ImgObj[Index].spriteName = changeString;
            }

            changeString = m_ControlMgr.m_DBMgr.m_slotsDB.F_IsNeedChangeForBigIcon(m_RowNum, m_IconSlotRow + i);
            Index = (m_ImgObj.Count - m_IconSlotRow + i);
            if (changeString != "-1")
            {
                m_ImgObj[Index].spriteName = changeString;
            }
        }
    }
    void CheckLongIconNeedChange()
    {
        // Runs only for LongIcon games. When V_FreeNotLongIcon is set, it is skipped during free
        // spins and at the first free-spin end.
        if (m_ControlMgr.m_DBMgr.m_slotsDB.F_IsExitsSlotsType(EM_SlotsGameStyle.LongIcon))
        {
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeNotLongIcon != string.Empty)
            {
                if ((!m_ControlMgr.m_DBMgr.m_slotsDB.V_IsNewFreeSpin2 && m_ControlMgr.m_DBMgr.m_slotsDB.V_IsStartFreeSpin )
                    || m_ControlMgr.m_DBMgr.m_slotsDB.V_FirstEndFreeSpin)
                {

                }
                else
                {
                    LongIconNeedChange();
                }
                
            }
            else
            {
                LongIconNeedChange();
            }
        }
    }
    //清理对象资源
    void CleanAllRes()
    {
        // Only empties the list; the sprites go with the row object that OnLevelQuit destroys.
        m_ImgObj.Clear();
        
        
    }
    void initSoundEff()
    {
        // Both clips are optional in the mission pack; a RowStopSound there replaces the inspector
        // default.
        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(m_myMission.name, "AudioEffCylinder") != null)
        {
            m_AudioEffCylinder = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(m_myMission.name, "AudioEffCylinder");
        }
        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(m_myMission.name, "RowStopSound") != null)
        {
            SlotsStopSoundEffDef = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(m_myMission.name, "RowStopSound");
        }
    }
}
