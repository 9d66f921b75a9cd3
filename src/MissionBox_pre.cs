/*
 * Drives one mission tile in the lobby: it loads the mission record by index, lays the tile out
 * for its icon size, and shows the icon, badges, lock and unlock cost, race countdown, jackpot
 * counter and download progress. F_InitMission must run first, because it sets m_missionInfo,
 * which Start, CheckUnionJackpot and the refresh methods read. Update runs several timers from
 * shared fields: swapping the jackpot and race strips, raising the jackpot number, retrying icon
 * downloads and display, counting down the race, polling pack download progress, and a short
 * delayed switch to the "Game" scene. OnClick chooses between lock feedback, an update prompt, a
 * pack download, a bet check and entry. Download results come back through DownLoadFinsh_CallBack,
 * which runs OnClick again after a success.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// HandleEventMsg receives the five events registered in F_InitMission, and OnDestroy removes the
/// registration.
/// </summary>
public class MissionBox_pre : ViewBase, EventHandler {

    public Transform MissionIconFather; //图标父物件
    public GameObject CommingSoonLock; //加锁的placeholder
    public GameObject GameIconFather; //图标存放父物件
    public GameObject JackPotFather; //奖池父物件
    public GameObject RaceFather; //比赛条父物件
    public GameObject JackPot; //奖池显示
    public UILabel JackPotValue; //奖池显示数字
    public GameObject MissionIconPre; //图标的Prefab1
    public GameObject MissionIconPre2; //图标的Prefab2
    public GameObject MissionIconPre4; //图标的Prefab4
    private Img_MissionIcon_pre MissionIconScp; //图标
    /// <summary>
    /// F_InitMission fills both slots. A sprite named name_IconType in either atlas means the icon
    /// is built in and no texture has to be found or downloaded.
    /// </summary>
    private UIAtlas[] PrefabIconAtlas = new UIAtlas[2]; //prefab图标的图集
    public GameObject LockObj; //开锁显示物件
    public UILabel UnLockInfo; //开锁显示物件
    public GameObject RacePanel; //比赛面板
    public UISprite RacePanelBG; //比赛面板背景
    public UILabel PoolNum; //奖池数量
    public UILabel PlayerNum; //玩家人数
    public UILabel CloseTime; //关闭时间
    public UISlider CloseSlider; //关闭时间滚动条
    public UISprite SliderFontImg; //滚动条字体图片
    public BoxCollider TouchBox; //点击监听区
    public GameObject DownObj; //下载显示物件
    public UILabel DownObjLab; //下载显示标签
    public UISprite NeedDownImg; //等待下载图片
    public UISlider DownLoadSlider; //下载滚动条
    public UISprite FeatureGameIcon;  //FeatureGameIcon 图标
    public UISprite NewGameIcon;  //NewGameIcon 新游戏图标
    public UISprite HotIcon; //Hot icon
    public UISprite FixBet; //Fix bet icon
    public AudioClip EnterSound; //进去音效
    public AudioClip NotEnterSound; //不能点击进入的音效
    public AudioClip DownSound; //下载提示音效
    public GameObject LockAnim;
    private GameObject LockAnimObj;
    /// <summary>
    /// DownLoadFinsh_CallBack sets these two flags. The next Update clears them and calls
    /// ShowMissionDownLoad, so the tile is refreshed on the main loop rather than inside the
    /// callback.
    /// </summary>
    private bool m_IsDownFinsh = false; //是否下载完毕
    private bool m_IsDownAbort = false; //是否下载中断
    /// <summary>
    /// ShowMissionIcon2 writes HighRoller into this record.
    /// </summary>
    public MissionDB.MissionInfo m_missionInfo = null;
    /// <summary>
    /// Collects frame time. Each full second takes one second off CloseTime, and the remainder is
    /// kept, so a 1.3 s frame leaves 0.3.
    /// </summary>
    private float m_Refresh = 0; //倒计数刷新物件
    /// <summary>
    /// Kept so the record can be read again by index when missionInfoOk, JackPotMissonOk or
    /// OnClickMissionInWindow arrives.
    /// </summary>
    private int m_Index = 0; //Misson序号
    /// <summary>
    /// OnClick copies this into the mission DB's V_GroupScoreIndex and V_NeedIndexVal before entry.
    /// </summary>
    private int m_GroupIndex = 0; //组序号
    private bool m_DownLoadedLevelAni = false; //是否下载资源了
    /// <summary>
    /// CountRace picks one of these three sprite names from the share of race time already used.
    /// </summary>
    string m_FullTime = "RaceTimeFont"; //比赛时间充满名字
    string m_LittleTime = "RaceTimeYello"; //比赛时间少量名字
    string m_LessTime = "RaceTimeRed"; //比赛时间快没名字
    /// <summary>
    /// Starts true. ShowMissionDownLoad sets it false when neither loaded resources nor a pack file
    /// exist for the mission, and OnClick then takes the download branch instead of entering.
    /// </summary>
    private bool m_IsResPackExits = true;
    /// <summary>
    /// LoadResFinsh_CallBack sets this flag. Update then waits past m_delayEnterTime (0.1 s) before
    /// it saves the date and changes scene.
    /// </summary>
    private bool m_delayEnter = false; //是否延时进入聚宝盆
    float m_delayEnterTime = 0.1f; //进入延时后进入
    float m_delayEnterTimeGo = 0;
    /// <summary>
    /// ShowMissonIcon sets this flag. Update calls ShowIconTexture every m_CheckIconTime seconds
    /// until it returns true.
    /// </summary>
    private bool m_IfShowIcon = false; //是否正在显示图标
    private bool m_IfIconShowed = false; //是否已经显示了图标
    float m_CheckIconTime = 0.5f; //每间隔多少秒检查图标
    float m_checkIconTimeGo = 0.5f; //当前检查进度
    /// <summary>
    /// Passed to SetPicFromStream and SetPicFromRes. ShowMissonIcon sets it, and Start uses "ICON".
    /// </summary>
    string m_IconId = string.Empty;
    private GameObject m_IconEff = null;
    /// <summary>
    /// Holds "icon/&lt;name&gt;_&lt;IconType&gt;.png", or the "Come.png" form for coming-soon
    /// missions. ReFreshAllMissionInfo compares a new path with it to find out whether the icon
    /// changed.
    /// </summary>
    private string m_MissionIconPath = string.Empty; //大厅图标下载地址
    private string m_MissionIconAniPath = string.Empty; //大厅图标动画下载地址
    /// <summary>
    /// Set when the icon download slots are full. With m_DelayDownLoadTime at 0, Update retries on
    /// every frame while the flag stays set.
    /// </summary>
    private bool m_IfDelayDownLoad = false; //是否延时下载
    private float m_DelayDownLoadGo = 0; //当前下载间隔
    private float m_DelayDownLoadTime = 0; //下载间隔
    /// <summary>
    /// "ms/&lt;name&gt;.assetbundle". It is passed to the pack download and copied into PackPath on
    /// entry.
    /// </summary>
    private string m_MissionResPackPath = string.Empty;  //关卡资源包地址
    /// <summary>
    /// Start and each missionInfoOk "1" event add Index × 0.2 to it. For example, Index 3 turns 10
    /// into 10.6 after Start.
    /// </summary>
    private float m_IconAniStartTime = 10f; //图标动画倒计时
    /// <summary>
    /// State of the jackpot count-up. The value rises by m_JackPotValueSpeed per second for
    /// m_StartJackPotTime seconds, then is set to the pool's last entry.
    /// </summary>
    private double m_JackPotValue;
    private double m_JackPotValueSpeed;
    private bool m_IfStartJackPot;
    private float m_StartJackPotGo;
    private float m_StartJackPotTime = 20f;

    private ScenceView ScenceViewObj;

    //union jackpot
    public GameObject UnionJackpot;

    //game delay send success
    private float DelayTime = 20f;
    /// <summary>
    /// Set after a successful pack download. Update counts DelayTime down from 20 s and then sends
    /// the timing track.
    /// </summary>
    private bool m_IfDelaySend = false;
    private float DelayTimePause = 20f;
    /// <summary>
    /// Set after a failed pack download. Update counts DelayTimePause down from 20 s and then sends
    /// an "error_download" exception track.
    /// </summary>
    private bool m_IfDelaySendPause = false;

    /// <summary>
    /// True only while a missionInfoOk "1" event is being handled. It lets ReFreshAllMissionInfo
    /// send one missionInfoOk "2" event when the icon path changes.
    /// </summary>
    private bool m_IfMissionBox1;
    /// <summary>
    /// When true, OnClick ignores islcok and treats the mission as unlocked.
    /// </summary>
    public bool UnLockOnceTime = false;

    //JackpotSeven
    private bool m_IfJackpot = true;
    /// <summary>
    /// Starts equal to m_jackPotTime. The first Update in which both JackPot and RacePanel are
    /// active therefore swaps at once and shows the jackpot strip.
    /// </summary>
    private float m_JackPotGo = 5.0f;
    private float m_jackPotTime = 5.0f;

    /// <summary>
    /// Registers this box for five events, loads the icon atlases, reads the mission record and
    /// places the tile. Start needs this done first.
    /// </summary>
    public void F_InitMission(int index) {
        RegisterEventHandle(EM_GAMEEVENT.missionInfoOk, this);
        RegisterEventHandle(EM_GAMEEVENT.DownLoadComplete, this);
        RegisterEventHandle(EM_GAMEEVENT.NewPlayerNotice, this);
        RegisterEventHandle(EM_GAMEEVENT.JackPotMissonOk, this);
        RegisterEventHandle(EM_GAMEEVENT.OnClickMissionInWindow, this);

        for(int num = 0; num < PrefabIconAtlas.Length; num++)
        {
            // The paths end in NewIcon1 and NewIcon2, matching the two array slots.
            PrefabIconAtlas[num] = Resources.Load<UIAtlas>("Game/8新UI/NewIcon" + (num+1));
        }

        m_Index = index;
        m_missionInfo =
            ViewBase.m_ControlMgr.m_DBMgr.m_MissionDB.F_GetChapterInfoByIndex(index);
        // The record supplies the x and y tile position. Scale 0.93 is applied to every tile.
        transform.localPosition = new Vector3(m_missionInfo.IconPosX, m_missionInfo.IconPosY, -1);
        transform.localScale = new Vector3(0.93f, 0.93f, 1);

        // Called after m_missionInfo is set, because it reads JackPotFourBase and jt.
        CheckUnionJackpot();
    }
    void Start() {
        // Every box resets this shared index to 0 when it starts.
        ViewBase.m_ControlMgr.m_DBMgr.m_MissionDB.V_IconIndex = 0;
        if (m_missionInfo != null) {
            CreaMissionIcon();
            // Coming-soon missions hide the lock, race, download and jackpot objects and skip the
            // jackpot check.
            if (m_missionInfo.IsCome)
            {
                MissionComingSoon();
            }
            else
            {
                // The jackpot shows only when AllJackPot has entries and its last entry, the value
                // the counter runs to, is zero or more. Otherwise the animation is stopped and the
                // jackpot is hidden.
                if (m_missionInfo.AllJackPot.Count > 0 && m_missionInfo.AllJackPot[ m_missionInfo.AllJackPot.Count - 1] >= 0)
                {
                    ReFreshMissionJackPot();
                }
                else
                {
                    m_IfStartJackPot = false;
                    m_StartJackPotGo = 0;
                    JackPot.SetActive(false);
                }
            }
            // Runs after the icon prefab exists, because it may call SetPicPrefab on
            // MissionIconScp.
            ReFreshAllMissionInfo();
        }
        else
        {
            CreaMissionIcon();
            MissionComingSoon();
        }

        if (m_missionInfo != null) {
            // Adds Index × 0.2 s. For example, Index 5 turns 10 into 11.
            m_IconAniStartTime = m_IconAniStartTime + m_missionInfo.Index * 0.2f;
        }

        // Only queues the icon display. Update performs the first check on its next frame.
        ShowMissonIcon("ICON");
    }

    void CheckUnionJackpot()
    {
        // A union jackpot child is added only when JackPotFourBase has exactly four entries and jt
        // is not null. The child gets the record through InfoJackpot.
        if (m_missionInfo.JackPotFourBase.Count == 4 && m_missionInfo.jt != null)
        {
            GameObject obj = (GameObject)Instantiate(UnionJackpot);
            obj.transform.SetParent(transform);
            obj.transform.localPosition = Vector3.zero;
            obj.transform.localScale = Vector3.one;
            obj.GetComponent<UnionJackpot_pre>().InfoJackpot(m_missionInfo);
        }
    }

    void Update() {
        // While the jackpot is shown, a running race makes the jackpot and race strips take turns
        // every m_jackPotTime (5 s). Without a race, RaceFather is kept active.
        if (JackPot.activeSelf)
        {
            if (RacePanel.activeSelf)
            {
                m_JackPotGo += Time.deltaTime;

                if (m_JackPotGo >= m_jackPotTime)
                {
                    m_JackPotGo = 0;

                    if(m_IfJackpot)
                    {
                        m_IfJackpot = false;
                        JackPotFather.SetActive(true);
                        RaceFather.SetActive(false);
                    }
                    else
                    {
                        m_IfJackpot = true;
                        JackPotFather.SetActive(false);
                        RaceFather.SetActive(true);
                    }
                }
            }
            else
            {
                RaceFather.SetActive(true);
            }
        }

        #region jackpot数字变化
        // Count-up. For example, a target of 1,000,000 started at 500,000 has a speed of 25,000
        // per second. After 20 s the value is set exactly to the target, so timing errors do not
        // leave it off by a little.
        if(m_IfStartJackPot)
        {
            m_StartJackPotGo += Time.deltaTime;
            m_JackPotValue += (Time.deltaTime * m_JackPotValueSpeed);

            if (m_StartJackPotGo > m_StartJackPotTime)
            {
                if (m_missionInfo.AllJackPot.Count > 0)
                {
                    m_JackPotValue = m_missionInfo.AllJackPot[m_missionInfo.AllJackPot.Count - 1];
                }

                m_IfStartJackPot = false;
                m_StartJackPotGo = 0;
            }

            // "n0" formats the number with group separators and no decimals.
            JackPotValue.text = m_JackPotValue.ToString("n0");
        }
        #endregion

        #region 延时下载
        // Retries a download that was queued when the slots were full. Each call to
        // LoadIconFinsh_CallBack frees a slot and shows the icon again.
        if (m_IfDelayDownLoad) {
            m_DelayDownLoadGo += Time.deltaTime;
            if (m_DelayDownLoadGo >m_DelayDownLoadTime) {
                m_DelayDownLoadGo = 0;
                // A slot is taken when the counter is at most IconDownLoadMax. Otherwise the flag
                // stays set and the next frame tries again.
                if(ViewBase.m_ControlMgr.m_ResHelper.IconDownLoadNum <=ViewBase.m_ControlMgr.m_ResHelper.IconDownLoadMax) {
                    m_IfDelayDownLoad = false;
                    ViewBase.m_ControlMgr.m_ResHelper.IconDownLoadNum++;
                    ViewBase.m_ControlMgr.m_ResHelper.F_DownLoadFile(m_missionInfo.IconUrl, m_MissionIconPath, LoadIconFinsh_CallBack);
                }else {
                    m_IfDelayDownLoad = true;
                }
            }
        }

        if (m_IfDelaySend)
        {
            DelayTime -= Time.deltaTime;
            if (DelayTime < 0)
            {
                DelayTime = 20f;
                m_IfDelaySend = false;
                // The timing track is sent only when a download start time was recorded.
                if (m_ControlMgr.m_PhoneHelper.m_StartTimeLelDownload != 0)
                {
                    m_ControlMgr.m_PhoneHelper.GetTimingTrackLelDownload();
                }
            }
        }

        if (m_IfDelaySendPause)
        {
            DelayTimePause -= Time.deltaTime;
            if (DelayTimePause < 0)
            {
                DelayTimePause = 20f;
                m_IfDelaySendPause = false;
                m_ControlMgr.m_PhoneHelper.GetExceptionTrack("error_download", false);
            }
        }

        #endregion

        #region 延时进入
        // After the 0.1 s delay, the date list is saved under the mission id, loading start is
        // tracked, sound is switched with "0", and the scene changes to "Game".
        if (m_delayEnter == true) {
            m_delayEnterTimeGo += Time.deltaTime;
            if (m_delayEnterTimeGo > m_delayEnterTime) {
                m_delayEnter = false;
                m_delayEnterTimeGo = 0;

                List<int> tmpList = new List<int>();
                tmpList = m_ControlMgr.m_ResHelper.F_GetDateTime();
                m_ControlMgr.m_DBMgr.m_SettingDB.F_SaveMissionRes(m_missionInfo.Id,tmpList);

                m_ControlMgr.m_PhoneHelper.GetTimingTrackLelLoadingStart();

                ViewBase.m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.ChangeSound, "0");
                ViewBase.m_ControlMgr.m_DBMgr.F_ChangeScence("Game",false,false,false);
            }
        }
        #endregion

        #region 关卡比赛时间倒计数
        // Counts down once per second. When CloseTime reaches 0, isRace becomes false and
        // ShowMissionInfo then hides the race panel and shows the game icon.
        if (m_missionInfo!=null&&m_missionInfo.isRace) {
            m_Refresh += Time.deltaTime;
            if (m_Refresh >= 1) {
                m_Refresh -= 1;
                m_missionInfo.CloseTime -= 1;
                if (m_missionInfo.CloseTime <= 0) {
                    m_missionInfo.isRace = false;
                }
                ShowMissionInfo();
            }
        }
        #endregion

        #region 关卡下载是否显示
        // Runs every frame, so the progress bar keeps up with any download that belongs to this
        // mission.
        CheckIsDownShow();
        if (m_IsDownFinsh == true) {
            m_IsDownFinsh = false;
            if (m_IsDownAbort == true) {
                m_IsDownAbort = false;
            }
            // Recomputes m_IsResPackExits after a download ends. DownLoadOk depends on this,
            // because it calls OnClick 0.5 s later.
            ShowMissionDownLoad();
        }
        #endregion

        #region 延时显示图标
        // Retry loop. A false result resets the timer, so the next check comes 0.5 s later, and it
        // continues until a texture or atlas sprite is applied.
        if (m_IfShowIcon == true) {
            if (m_checkIconTimeGo >= m_CheckIconTime) {
                m_IfIconShowed = ShowIconTexture();
                if (m_IfIconShowed == true) {
                    m_IfShowIcon = false;
                }else {
                    m_checkIconTimeGo = 0;
                }
            }else {
                m_checkIconTimeGo+=Time.deltaTime;
            }
        }
        #endregion
    }
    /// <summary>
    /// Handles three events. missionInfoOk with "1" re-reads and redraws the whole tile,
    /// JackPotMissonOk with "0" refreshes only the jackpot, and OnClickMissionInWindow clicks this
    /// tile when the parameter equals its mission id.
    /// </summary>
    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2) {
        #region missionInfoOk
        if (EventId == EM_GAMEEVENT.missionInfoOk) {
            if (Parameter1 == "1") {
                ShowMissonIcon("ICON");
                //missionNotice回来，mission lock状态改变，需要显示UI
                m_IfMissionBox1 = true;
                // Re-read because the lock state may have changed. If the record is now null, the
                // box only logs and returns.
                m_missionInfo = ViewBase.m_ControlMgr.m_DBMgr.m_MissionDB.F_GetChapterInfoByIndex(m_Index);
                if (m_missionInfo == null)
                {
                    Debug.Log("我还没被删除:" + gameObject.name);
                    return;
                }
                if (m_missionInfo != null) {
                    if (m_missionInfo.IsCome)
                    {
                        MissionComingSoon();
                    }
                    else
                    {
                        if (m_missionInfo.AllJackPot.Count > 0 && m_missionInfo.AllJackPot[m_missionInfo.AllJackPot.Count - 1] >= 0)
                        {
                            ReFreshMissionJackPot();
                        }
                        else
                        {
                            m_IfStartJackPot = false;
                            m_StartJackPotGo = 0;
                            JackPot.SetActive(false);
                        }
                    }

                    // Adds again on each event, so repeated events keep raising this value.
                    m_IconAniStartTime = m_IconAniStartTime + m_missionInfo.Index * 0.2f;
                    ReFreshAllMissionInfo();
                }
                else {
                    HideMissionIcon2();
                    MissionComingSoon();
                }

                m_IfMissionBox1 = false;
            }
        }
            #endregion
        else if (EventId==EM_GAMEEVENT.JackPotMissonOk) {
            if (Parameter1 == "0") {
                // Only the jackpot is refreshed. A counter that is still running is left alone,
                // because ReFreshMissionJackPot returns early.
                m_missionInfo = ViewBase.m_ControlMgr.m_DBMgr.m_MissionDB.F_GetChapterInfoByIndex(m_Index);
                if (m_missionInfo != null) {
                    if (m_missionInfo.AllJackPot.Count > 0 && m_missionInfo.AllJackPot[m_missionInfo.AllJackPot.Count - 1] >= 0)
                    {
                        ReFreshMissionJackPot();
                    }
                    else
                    {
                        m_IfStartJackPot = false;
                        m_StartJackPotGo = 0;
                        JackPot.SetActive(false);
                    }
                }
            }
        }
        else if (EventId==EM_GAMEEVENT.OnClickMissionInWindow) {
             m_missionInfo =
             ViewBase.m_ControlMgr.m_DBMgr.m_MissionDB.F_GetChapterInfoByIndex(m_Index);
             // Compares against the id as a string, so the parameter must match Id.ToString()
             // exactly.
             if (m_missionInfo != null && Parameter1 == m_missionInfo.Id.ToString()) {
                 OnClick();
             }
        }

    }

    /// <summary>
    /// The lock animation is created once. It becomes a child of LockObj at a fixed offset, and
    /// later clicks on a locked tile do not create another.
    /// </summary>
    void CreateLockAnim()
    {
        if (LockAnimObj == null)
        {
            LockAnimObj = (GameObject)(Instantiate(LockAnim));
            LockAnimObj.transform.parent = LockObj.transform;
            LockAnimObj.transform.localPosition = new Vector3(-163, 7, -3.0f);
            LockAnimObj.transform.localScale = Vector3.one;
        }
    }

    #region 鼠标事件
    /// <summary>
    /// Checks run in this order: no record, askType 100, lock, version, missing pack, and bet too
    /// low. Only a mission that passes all of them reaches entry.
    /// </summary>
    public void OnClick() {
        // Set before any check, so even an ignored click marks it.
        ViewBase.m_ControlMgr.m_PhoneHelper.OnlyClickMission = true;
        if (m_missionInfo == null) {
            return;
        }
        // askType 100 marks a coming-soon tile, so clicks are ignored.
        if (m_missionInfo.askType == 100)
        {
            return;
        }
        // Plays the refusal sound only when V_Effect is not 0, and shows the lock animation.
        if (m_missionInfo.islcok && !UnLockOnceTime)
        {
            if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
            {
                ViewBase.m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(NotEnterSound, false);
            }
            CreateLockAnim();
        }
        else {
            // A mission that needs a newer game version than V_GameVer opens the update alert.
            if (m_missionInfo.NeedVer > ViewBase.m_ControlMgr.m_PhoneHelper.V_GameVer)
            {
                //弹框更新
                ViewBase.m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.NeedUpdateVer, "1");
                if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
                {
                    ViewBase.m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(NotEnterSound, false);
                }
            }
            else if (m_IsResPackExits == false) {
                if (ViewBase.m_ControlMgr.m_ResHelper.V_IsDownFile) {
                    // When this mission's pack is already downloading, only the download info
                    // alert appears. Otherwise free space is checked before a download starts, and
                    // alert 30002 is shown when space is short.
                    if (ViewBase.m_ControlMgr.m_ResHelper.V_DownLoadName == m_missionInfo.name) {
                        ViewBase.m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.DownLoadInfo, "1");
                    }else {
                        if (IsEnoughFreeSpace()) {
                            ShowConfirmDown();
                        }else {
                            ViewBase.m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.GameSysErr, 30002.ToString());
                        }
                    }
                }else {
                    if (IsEnoughFreeSpace()) {
                        ShowConfirmDown();
                    }else {
                        ViewBase.m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.GameSysErr, 30002.ToString());
                    }
                }
                if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0) {
                    ViewBase.m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(DownSound, false);
                }
            }else {
                // Refused with alert 30005 when the player's V_MaxBet is below MinBet, except for
                // isNew 4 missions.
                if (m_ControlMgr.m_DBMgr.m_LvDB.V_MaxBet<m_missionInfo.MinBet && m_missionInfo.isNew != 4) {
                    if(m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
                    {
                        ViewBase.m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(NotEnterSound, false);
                    }
                    ViewBase.m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.GameSysErr, "30005");
                    return;
                }

                #region 关卡进入引导结束
                // The tutorial step event is sent once. V_NewIfNoviceTips_9 is set to 1 so that
                // later clicks skip it.
                if (m_ControlMgr.m_DBMgr.m_SettingDB.V_NewNoviceTips == 0)
                {
                    if (m_ControlMgr.m_DBMgr.m_SettingDB.V_NewIfNoviceTips_9 == 0)
                    {
                        m_ControlMgr.m_DBMgr.m_SettingDB.V_NewIfNoviceTips_9 = 1;
                        m_ControlMgr.m_PhoneHelper.GetEventTrack("9_ScenceClick", "TutorialStepNew", "TutorialNew", 1);
                    }
                }
                #endregion

                //保存Missioninfo的组号并进入mission
                ViewBase.m_ControlMgr.m_DBMgr.m_MissionDB.V_GroupScoreIndex = m_GroupIndex;
                ViewBase.m_ControlMgr.m_DBMgr.m_MissionDB.V_NeedIndexVal = m_GroupIndex;

                // Flags are reset and m_NowMission is set before SetMissionBet, which reads
                // V_NowMission.
                ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.RestAllFalgValue();
                ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.m_NowMission =
                    ViewBase.m_ControlMgr.m_DBMgr.m_MissionDB.F_GetChapterInfoByName(m_missionInfo.name);

                SetMissionBet();

                // A non-empty btc opens the NewLoadingResBag alert with this tile's object.
                // Otherwise the mission is entered directly.
                if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.m_NowMission.btc != string.Empty)
                {
                    ViewBase.m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.NewLoadingResBag, string.Empty, gameObject);
                }
                else
                {
                    // V_WantEnterMission at -1 means no entry is pending. Setting it to this Index
                    // keeps a second click from starting a second entry.
                    if (ViewBase.m_ControlMgr.m_DBMgr.m_MissionDB.V_WantEnterMission == -1)
                    {
                        ViewBase.m_ControlMgr.m_DBMgr.m_MissionDB.V_WantEnterMission = m_missionInfo.Index;


                        // When this mission is the saved next level, "1" is saved in its place.
                        if (m_missionInfo.name == ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.F_GetNextLevel())
                        {
                            ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.F_SaveNextLevel("1");
                        }

                        // Only sets m_delayEnter. The Pack fields below are therefore already
                        // assigned when Update changes scene on a later frame.
                        LoadResFinsh_CallBack("1");
                        ViewBase.m_ControlMgr.m_DBMgr.Packindex = m_missionInfo.Index;
                        ViewBase.m_ControlMgr.m_DBMgr.PackName = m_missionInfo.name;
                        ViewBase.m_ControlMgr.m_DBMgr.PackNameRes = m_missionInfo.name + "_" + m_missionInfo.IconType;
                        ViewBase.m_ControlMgr.m_DBMgr.PackPath = m_MissionResPackPath;
                    }
                }

                if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0) {
                    ViewBase.m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(EnterSound, false);
                }
            }
        }

        // Reached after lock, update, download or entry handling, but not after the three early
        // returns.
        Debug.LogError(m_missionInfo.name);
        // Sends a T08 log string made of the user id, a constant M:0 and the id of the record
        // found by this mission's name.
        ViewBase.m_ControlMgr.m_PhoneHelper.CallHolaAnalysislog("T08", "U:" +
                                                                       ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.V_UserId +
                                                                       "|M:" + 0 + "|G:" +
                                                                       ViewBase.m_ControlMgr.m_DBMgr.m_MissionDB.F_GetChapterInfoByName(m_missionInfo.name).Id);
    }
    #endregion

    #region Bet
    /// <summary>
    /// Fills the current and old bet lists for the mission. A NewBet such as "100,200" becomes
    /// [100, 200] in both lists. A non-numeric part makes long.Parse throw.
    /// </summary>
    private void SetMissionBet() {
        if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.NewBet != string.Empty) {
            ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.m_Multiple.Clear();
            ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.m_MultipleOld.Clear();
            var NewBet = ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.NewBet.Split(',');
            for (int i = 0; i < NewBet.Length; i++) {
                ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.m_Multiple.Add(long.Parse(NewBet[i]));
                ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.m_MultipleOld.Add(long.Parse(NewBet[i]));
            }
        }else {
            ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.m_Multiple.Clear();
            ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.m_MultipleOld.Clear();
            // Copies the default lists. m_MultipleOld2 is indexed by m_Multiple2's count, so it
            // must have at least that many entries.
            for (int i = 0; i < ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.m_Multiple2.Count; i++) {
                ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.m_Multiple.Add(ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.m_Multiple2[i]);
                ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.m_MultipleOld.Add(ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.m_MultipleOld2[i]);
            }
            // CountUseBet is called only after the default lists are copied, not after a NewBet
            // list is used.
            ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.CountUseBet();
        }
    }
    #endregion

    #region 刷新
    /// <summary>
    /// Starts a 20 s count-up toward the last AllJackPot entry. A call made while a count is
    /// running only makes sure the jackpot is visible.
    /// </summary>
    private void ReFreshMissionJackPot() {
        JackPot.SetActive(true);
        if (m_IfStartJackPot)
        {
            return;
        }
        double a = 0;
        if (m_missionInfo.AllJackPot.Count > 0)
        {
            a = m_missionInfo.AllJackPot[m_missionInfo.AllJackPot.Count - 1];
        }
        // When the shown value is zero or above the latest pool value, the count restarts from half
        // of it. Without this the counter would start at 0 every time, or at a value above the
        // target, and would run downward.
        if(m_JackPotValue <= 0 || m_JackPotValue > a)
        {
            m_JackPotValue = a / 2;
        }
        
        JackPotValue.text = m_JackPotValue.ToString("n0");
        // Speed per second that reaches the target in exactly m_StartJackPotTime. For example,
        // (1,000,000 − 500,000) / 20 gives 25,000.
        m_JackPotValueSpeed = (a-m_JackPotValue)/m_StartJackPotTime;
        m_IfStartJackPot = true;
        m_StartJackPotGo = 0;
    }

    /// <summary>
    /// Replaces the icon prefab with one that fits IconType. Type 1 gets a 280×275 collider, type 2
    /// gets 280×550, and any other value gets the large 560×550 prefab. The child anchors are moved
    /// to match each size.
    /// </summary>
    void CreaMissionIcon()
    {
        if (MissionIconScp != null)
        {
            Destroy(MissionIconScp.gameObject);
            MissionIconScp = null;
        }

        GameObject tmpIcon = null;
        if (m_missionInfo.IconType == 1)
        {
            gameObject.GetComponent<BoxCollider>().size = new Vector3(280, 275, 1);
            tmpIcon = (GameObject)Instantiate(MissionIconPre);
            tmpIcon.name = "Img_MissionIcon";
            GameIconFather.transform.localPosition = new Vector3(-30, 82, -8);
            RaceFather.transform.localPosition = new Vector3(0, 25, -10);
            JackPotFather.transform.localPosition = new Vector3(0, 25, -10);
        } else if (m_missionInfo.IconType == 2)
        {
            gameObject.GetComponent<BoxCollider>().size = new Vector3(280, 550, 1);
            tmpIcon = (GameObject)Instantiate(MissionIconPre2);
            tmpIcon.name = "Img_MissionIcon2";
            GameIconFather.transform.localPosition = new Vector3(-30, 212, -8);
            RaceFather.transform.localPosition = new Vector3(0, 155, -10);
            JackPotFather.transform.localPosition = new Vector3(0, 155, -10);
        }
        else
        {
            gameObject.GetComponent<BoxCollider>().size = new Vector3(560, 550, 1);
            tmpIcon = (GameObject)Instantiate(MissionIconPre4);
            tmpIcon.name = "Img_MissionIcon4";
            GameIconFather.transform.localPosition = new Vector3(-85, 205, -8);
            // Only this branch sets scales and the LockObj position. Types 1 and 2 leave those as
            // they are.
            GameIconFather.transform.localScale = new Vector3(1, 1, 1);
            RaceFather.transform.localPosition = new Vector3(0, 100, -10);
            RaceFather.transform.localScale = new Vector3(0.8f, 0.8f, 1);
            JackPotFather.transform.localPosition = new Vector3(0, 65, -10);
            JackPotFather.transform.localScale = new Vector3(1.0f, 1.0f, 1);
            LockObj.transform.localPosition = new Vector3(-75, -65, -15);
        }

        tmpIcon.transform.parent = MissionIconFather;
        tmpIcon.transform.localPosition = Vector3.zero;
        tmpIcon.transform.localScale = Vector3.one;
        // MissionIconScp is the handle that SetPicPrefab and SetPicFromStream/Res go through.
        MissionIconScp = tmpIcon.GetComponent<Img_MissionIcon_pre>();
    }

    /// <summary>
    /// Redraws the tile from the record. askType 100 shows only the info. A built-in atlas sprite
    /// is used directly. Coming-soon missions get the "Come" icon path, and other missions get the
    /// normal path and a download.
    /// </summary>
    private void ReFreshAllMissionInfo() {

        #region 1.如果ShowMissionInfo不为100则生成图标 2.如果为100则不生成图标直接显示CommingSoon
        if (m_missionInfo.askType != 100)
        {
            string pastMissonIconPath = string.Empty;
            bool bHasGood = false;

            for (int i = 0; i < PrefabIconAtlas.Length; i++)
            {
                List<string> mlist = PrefabIconAtlas[i].GetListOfSprites();
                // The key is "<name>_<IconType>". For mission name A with IconType 2, that is
                // "A_2".
                if(mlist.Contains(m_missionInfo.name + "_" + m_missionInfo.IconType))
                {
                    bHasGood = true;
                }
            }

            if (bHasGood)
            {
                if (MissionIconScp)
                {
                    MissionIconScp.SetPicPrefab(m_missionInfo.name + "_" + m_missionInfo.IconType);
                }
                else
                {
                    CreaMissionIcon();
                    MissionIconScp.SetPicPrefab(m_missionInfo.name + "_" + m_missionInfo.IconType);
                }
                string tmpIconPath = "icon/" + m_missionInfo.name + "_" + m_missionInfo.IconType + ".png"; //大厅图标地址
                // Work runs only when the path changed. On the first assignment the old path is
                // empty, so no missionInfoOk "2" event is sent.
                if (tmpIconPath != m_MissionIconPath)
                {
                    pastMissonIconPath = m_MissionIconPath;
                    m_MissionIconPath = tmpIconPath;
                    if (IsExitsMissionIconTexture() == false)
                    {
                        // Started without a slot or callback. The atlas sprite is already shown,
                        // and the file is fetched only so it exists on disk.
                        ViewBase.m_ControlMgr.m_ResHelper.F_DownLoadFile(m_missionInfo.IconUrl, m_MissionIconPath);
                    }
                    if (pastMissonIconPath != string.Empty)
                    {
                        // The "2" event is sent once per missionInfoOk "1" handling, because the
                        // flag is cleared right away.
                        if (m_IfMissionBox1) {
                            ViewBase.m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.missionInfoOk, "2");
                            m_IfMissionBox1 = false;
                        }
                    }
                }

                m_MissionResPackPath = "ms/" + m_missionInfo.name + ".assetbundle";
                ShowMissionInfo();
                ShowMissionIcon2();
            }
            else
            {
                if (m_missionInfo.IsCome)
                {
                    string isComingMissonIconPath = "icon/" + m_missionInfo.name + "_" + m_missionInfo.IconType + "Come.png"; //大厅图标地址
                    if (isComingMissonIconPath != m_MissionIconPath)
                    {
                        pastMissonIconPath = m_MissionIconPath;
                        m_MissionIconPath = isComingMissonIconPath;
                        ShowMissionIcon();
                        if (pastMissonIconPath != string.Empty)
                        {
                            if (m_IfMissionBox1) {
                                ViewBase.m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.missionInfoOk, "2");
                                m_IfMissionBox1 = false;
                            }
                        }
                    }
                }
                else
                {
                    // While V_NoviceTips is 0, only missions with Index up to 5 get an icon path
                    // and download. Other tiles keep the path they had before.
                    if (ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_NoviceTips == 0)
                    {
                        if (m_missionInfo.Index <= 5)
                        {
                            string tmpIconPath = "icon/" + m_missionInfo.name + "_" + m_missionInfo.IconType + ".png"; //大厅图标地址
                            if (tmpIconPath != m_MissionIconPath)
                            {
                                pastMissonIconPath = m_MissionIconPath;
                                m_MissionIconPath = tmpIconPath;
                                ShowMissionIcon();
                                if (pastMissonIconPath != string.Empty)
                                {
                                    if (m_IfMissionBox1) {
                                        ViewBase.m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.missionInfoOk, "2");
                                        m_IfMissionBox1 = false;
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        string tmpIconPath = "icon/" + m_missionInfo.name + "_" + m_missionInfo.IconType + ".png"; //大厅图标地址
                        if (tmpIconPath != m_MissionIconPath)
                        {
                            pastMissonIconPath = m_MissionIconPath;
                            m_MissionIconPath = tmpIconPath;
                            ShowMissionIcon();
                            if (pastMissonIconPath != string.Empty)
                            {
                                 if (m_IfMissionBox1) {
                                     ViewBase.m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.missionInfoOk, "2");
                                     m_IfMissionBox1 = false;
                                 }
                            }
                        }
                    }

                    m_MissionResPackPath = "ms/" + m_missionInfo.name + ".assetbundle";
                    ShowMissionInfo();
                }
            }

        }
        else
        {
            ShowMissionInfo();
            return;
        }
        #endregion
    }

    /// <summary>
    /// Downloads a missing icon for a mission that is not coming soon, using a free slot or queuing
    /// a delayed retry, and then updates the badges. For coming-soon missions it does nothing
    /// further.
    /// </summary>
    private void ShowMissionIcon() {
        if (m_missionInfo.IsCome)
        {
            if (IsExitsMissionIconTexture() == false)
            {
            }
        }
        else
        {
            if (IsExitsMissionIconTexture() == false)
            {
                //判断是否过了最大下载数，如果过了就延时下载
                if (ViewBase.m_ControlMgr.m_ResHelper.IconDownLoadNum <= ViewBase.m_ControlMgr.m_ResHelper.IconDownLoadMax) {
                    ViewBase.m_ControlMgr.m_ResHelper.IconDownLoadNum++;
                    ViewBase.m_ControlMgr.m_ResHelper.F_DownLoadFile(m_missionInfo.IconUrl, m_MissionIconPath,
                                                                    LoadIconFinsh_CallBack);
                }else {
                    m_IfDelayDownLoad = true;
                }
            }
            ShowMissionIcon2();
        }
    }

    /// <summary>
    /// Enables one badge by isNew: 1 feature, 2 new, 5 hot, 6 fixed bet. Value 4 instead sets
    /// HighRoller. Other values switch all four badges off, but only when FeatureGameIcon is
    /// assigned.
    /// </summary>
    private void ShowMissionIcon2() {
        if (m_missionInfo.IsCome == false&&m_missionInfo!=null)
        {
            if (m_missionInfo.isNew == 1)
            {
                //featuregame
                if(ViewBase.m_ControlMgr.m_ResHelper.F_IsHasMissionRes(m_missionInfo.name)==false && ViewBase.m_ControlMgr.m_ResHelper.F_IsExitsResPackFile(m_missionInfo.name)==false) {
                }
                if (FeatureGameIcon!=null) {
                    FeatureGameIcon.enabled = true;
                }
            }
            else if (m_missionInfo.isNew == 2)
            {
                if (NewGameIcon != null)
                {
                    NewGameIcon.enabled = true;
                }
            }
            else if (m_missionInfo.isNew == 4)
            {
                // Truncated to int. For example, MinBet 1000 × OpenRule 2.5 gives 2500.
                m_missionInfo.HighRoller = (int)(m_missionInfo.MinBet * m_missionInfo.OpenRule);
            }
            else if (m_missionInfo.isNew == 5)
            {
                if (HotIcon != null)
                {
                    HotIcon.enabled = true;
                }
            }
            else if (m_missionInfo.isNew == 6)
            {
                if (FixBet != null)
                {
                    FixBet.enabled = true;
                }
            }
            else
            {
                if (FeatureGameIcon != null)
                {
                    FeatureGameIcon.enabled = false;
                    NewGameIcon.enabled = false;
                    HotIcon.enabled = false;
                    FixBet.enabled = false;
                }
            }
        }

    }

    private void ShowMissionIconAni() {
        // Fetches the animation texture only when neither the stream nor the res location has it.
        // LoadIconAniFinsh_CallBack calls this method again after a download.
        if (IsExitsMissionIconAniTexture() == false) {
            ViewBase.m_ControlMgr.m_ResHelper.F_DownLoadFile(m_missionInfo.IconAniUrl, m_MissionIconAniPath, LoadIconAniFinsh_CallBack);
        }
    }

    /// <summary>
    /// A running race replaces the game icon with the race panel. The lock object follows islcok,
    /// and ShowUnLockInfo then fills in or overrides the lock label.
    /// </summary>
    private void ShowMissionInfo() {
        if (m_missionInfo.isRace) {
            RacePanel.SetActive(true);
            GameIconFather.SetActive(false);
        }else {
            RacePanel.SetActive(false);
            GameIconFather.SetActive(true);
        }

        if (m_missionInfo.isRace) {
            ShowRaceInfo();
        }

        if (m_missionInfo.islcok) {
            LockObj.SetActive(true);
        }else {
            LockObj.SetActive(false);
        }
        ShowUnLockInfo();
    }

    private void ShowRaceInfo() {
        CountRace();
        PlayerNum.text = m_missionInfo.popleNum.ToString("n0");
        PoolNum.text = m_missionInfo.RacePool;

        // RaceType 2 and 1 choose the two backgrounds. Any other value leaves the current sprite.
        if (m_missionInfo.RaceType == 2) {
            RacePanelBG.spriteName = "IconRaceBg2";
        }else if(m_missionInfo.RaceType == 1) {
            RacePanelBG.spriteName = "IconRaceBg";
        }
    }

    //计算比赛时间并且显示
    private void CountRace() {
        // Seconds become H:MM:SS, with days added into hours. For example, 90061 s is 1 day, 1 h,
        // 1 min and 1 s, shown as "25:01:01".
        var span = new TimeSpan(0, 0,m_missionInfo.CloseTime);

        CloseTime.text = 
            string.Format("{0:0}:{1:00}:{2:00}", span.Days * 24 + span.Hours, span.Minutes, span.Seconds);

        // Share of time used. For example, 300 left of 1000 gives 0.7, so the full sprite shows.
        // 0.8 gives yellow, and anything above 0.9 gives red.
        float value = 1 - (float)m_missionInfo.CloseTime/ (float)m_missionInfo.AllTime;
        CloseSlider.sliderValue = value;

        if (value <= 0.7f) {
            SliderFontImg.spriteName = m_FullTime;
        }else if(value>0.7f&&value<=0.9f) {
            SliderFontImg.spriteName = m_LittleTime;
        }else{
            SliderFontImg.spriteName = m_LessTime;
        }
    }

    /// <summary>
    /// A locked tile shows its cost: askType 0 shows the value, 1 shows "FB", and 2 shows "VIP"
    /// plus the value. askType 100 shows the coming-soon lock instead, whether or not the tile is
    /// locked.
    /// </summary>
    private void ShowUnLockInfo() {
        if (m_missionInfo.islcok) {
            if (m_missionInfo.askType == 0) {
               UnLockInfo.text = m_missionInfo.askValue.ToString("n0");
                UnLockInfo.enabled = true;
            }else if (m_missionInfo.askType == 1) {
                UnLockInfo.text = "FB";
                UnLockInfo.enabled = true;
            }else if (m_missionInfo.askType == 2) {
                UnLockInfo.text = "VIP" + m_missionInfo.askValue.ToString("n0");
                UnLockInfo.enabled = true;
            }else if (m_missionInfo.askType == 100)
            {
                CommingSoonLock.SetActive(true);
                UnLockInfo.enabled = false;
                LockObj.SetActive(false);
            }
        }else {
            if (m_missionInfo.askType == 100)
            {
                CommingSoonLock.SetActive(true);
                LockObj.SetActive(false);
            }
            UnLockInfo.enabled = false;
        }
    }

    /// <summary>
    /// Hides the lock, race, download and jackpot objects. The icon stays visible.
    /// </summary>
    private void MissionComingSoon() {
        LockObj.SetActive(false);
        RacePanel.SetActive(false);
        DownObj.SetActive(false);
        JackPot.SetActive(false);
    }
    #endregion

    #region 图片网络更新
    /// <summary>
    /// 显示Icon
    /// </summary>
    public bool ShowIconTexture() {
        // Returns true once an icon is applied, trying the atlas sprite first, then the stream
        // file, then the res file. It returns false for a null record, for askType 100, or when no
        // source has the image yet, and Update keeps retrying in that case.
        if (m_missionInfo != null)
        {
            if (m_missionInfo.askType == 100)
            {
                return false;
            }

            bool bHasGood = false;
            for (int i = 0; i < PrefabIconAtlas.Length; i++)
            {
                List<string> mlist = PrefabIconAtlas[i].GetListOfSprites();
                if (mlist.Contains(m_missionInfo.name + "_" + m_missionInfo.IconType))
                {
                    bHasGood = true;
                }
            }

            if (bHasGood)
            {
                if (MissionIconScp)
                {
                    MissionIconScp.SetPicPrefab(m_missionInfo.name + "_" + m_missionInfo.IconType);
                }
                else
                {
                    CreaMissionIcon();
                    MissionIconScp.SetPicPrefab(m_missionInfo.name + "_" + m_missionInfo.IconType);
                }
                return true;
            }
            else
            {
                if (ViewBase.m_ControlMgr.m_ResHelper.F_IsExitsFileInStream(m_MissionIconPath))
                {
                    if (MissionIconScp)
                    {
                        MissionIconScp.SetPicFromStream(m_MissionIconPath, m_IconId);
                    }
                    else
                    {
                        CreaMissionIcon();
                        MissionIconScp.SetPicFromStream(m_MissionIconPath, m_IconId);
                    }
                    return true;
                }
                else if (ViewBase.m_ControlMgr.m_ResHelper.F_IsExitsFileInRes(m_MissionIconPath))
                {
                    if (MissionIconScp)
                    {
                        MissionIconScp.SetPicFromRes(m_MissionIconPath, m_IconId, string.Empty);
                    }
                    else
                    {
                        CreaMissionIcon();
                        MissionIconScp.SetPicFromRes(m_MissionIconPath, m_IconId, string.Empty);
                    }
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// 检查Icon图片是否存在
    /// </summary>
    /// <returns></returns>
    private bool IsExitsMissionIconTexture() {
        // Checks the stream file, then the res file, then the two atlases. A true result means no
        // download is needed.
        if (ViewBase.m_ControlMgr.m_ResHelper.F_IsExitsFileInStream(m_MissionIconPath)) {
            return true;
        }
        if (ViewBase.m_ControlMgr.m_ResHelper.F_IsExitsFileInRes(m_MissionIconPath)) {
            return true;
        }
        for(int i = 0; i < PrefabIconAtlas.Length; i++)
        {
            List<string> mlist = PrefabIconAtlas[i].GetListOfSprites();
            if (mlist.Contains(m_missionInfo.name + "_" + m_missionInfo.IconType))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 检查Ani图片是否存在
    /// </summary>
    /// <returns></returns>
    private bool IsExitsMissionIconAniTexture() {
        // Checks only the stream and res files. No atlas is consulted for the animation.
        if (ViewBase.m_ControlMgr.m_ResHelper.F_IsExitsFileInStream(m_MissionIconAniPath)) {
            return true;
        }
        if (ViewBase.m_ControlMgr.m_ResHelper.F_IsExitsFileInRes(m_MissionIconAniPath)) {
            return true;
        }
        return false;
    }

    #region 下载资源包
    private void LoadResFinsh_CallBack(string xml) {
        // The argument is ignored. Entry happens when Update sees m_delayEnter.
        m_delayEnter = true;
    }
    #endregion
    #region 下载Icon
    private void LoadIconFinsh_CallBack(string xml) {
        //已经下载完了
        ViewBase.m_ControlMgr.m_ResHelper.IconDownLoadNum--;

        // Runs the icon check again. If the file now exists, only the badges update. If it is
        // still missing, another download is started or queued.
        ShowMissionIcon();
    }
    #endregion
    #region 下载IconAni
    private void LoadIconAniFinsh_CallBack(string xml) {
        ShowMissionIconAni();
    }
    #endregion
    #endregion

    #region 检查是否需要下载关卡
    private bool IsNeedDownLoadResPack() {
        // Returns the inverse of F_IsLoadResPack for this mission's name.
        if (ViewBase.m_ControlMgr.m_ResHelper.F_IsLoadResPack(m_missionInfo.name)) {
            return false;
        }
        return true;
    }
    #endregion

    #region 下载Show和DownLoadCallback
    /// <summary>
    /// For unlocked missions, hides the download marker when resources are loaded or the pack file
    /// exists. Otherwise it marks the pack as missing and shows either progress or a waiting image,
    /// depending on whether any download is running.
    /// </summary>
    private void ShowMissionDownLoad() {
        if (m_missionInfo != null) {
            if (m_missionInfo.islcok == false) {
                if (ViewBase.m_ControlMgr.m_ResHelper.F_IsHasMissionRes(m_missionInfo.name)) {
                    DownObj.SetActive(false);
                    m_IsResPackExits = true;
                }else if (ViewBase.m_ControlMgr.m_ResHelper.F_IsExitsResPackFile(m_missionInfo.name)) {
                    DownObj.SetActive(false);
                    m_IsResPackExits = true;
                }else {
                    DownObj.SetActive(true);
                    m_IsResPackExits = false;
                    if (ViewBase.m_ControlMgr.m_ResHelper.V_IsDownFile) {
                        NeedDownImg.gameObject.SetActive(false);
                        DownLoadSlider.gameObject.SetActive(true);
                        DownObjLab.enabled = true;
                    }else {
                        NeedDownImg.gameObject.SetActive(true);
                        DownLoadSlider.gameObject.SetActive(false);
                        DownObjLab.enabled = false;
                    }

                }
            }else {
                DownObj.SetActive(false);
            }
        }

    }

    private void ShowConfirmDown() {
        // A new download starts only when none is running. Either way, the camera's download
        // background is shown and CanReUpdate is blocked until EnterMis restores it.
        if (ViewBase.m_ControlMgr.m_ResHelper.V_IsDownFile) {
        }else {
            Confirm_CallBack2();
        }
        //下载提示
        if ((GameObject.Find("Camera")) && GameObject.Find("Camera").GetComponent<ScenceView>())
        {
            ScenceViewObj = GameObject.Find("Camera").GetComponent<ScenceView>();
            ScenceViewObj.CheckMisDownLoadBg.SetActive(true);
            ScenceViewObj.CanReUpdate = false;
        }
    }

    private void Confirm_CallBack() {
        // Acts only when the last alert returned 0. It stops the running download and starts this
        // mission's pack.
        if (ViewBase.m_ControlMgr.m_AlertMgr.V_getLastAlertRetVal == 0) {
            ViewBase.m_ControlMgr.m_ResHelper.StopDownLoad();
            ViewBase.m_ControlMgr.m_ResHelper.m_IfDownLoadNExtLevel = false;
            ViewBase.m_ControlMgr.m_ResHelper.F_StartDownLoadResPack(m_missionInfo.DownUrl, m_MissionResPackPath, m_missionInfo.name,  DownLoadFinsh_CallBack);
        }
    }

    private void Confirm_CallBack2() {
        // Starts this mission's pack download without checking for a running one. ShowConfirmDown
        // calls it only when none is running.
        ViewBase.m_ControlMgr.m_ResHelper.m_IfDownLoadNExtLevel = false;
        ViewBase.m_ControlMgr.m_ResHelper.F_StartDownLoadResPack(m_missionInfo.DownUrl, m_MissionResPackPath,
            m_missionInfo.name, DownLoadFinsh_CallBack);
    }

    /// <summary>
    /// 是否有足够的空间下载
    /// </summary>
    private bool IsEnoughFreeSpace() {
        //获取当前机器存储卡可用空间
        long tmpCanUse = ViewBase.m_ControlMgr.m_PhoneHelper.F_GetCanUseSpace();
        //如果可用空间 小于 下载所需空间则为false
        if (tmpCanUse < m_missionInfo.FileSize) {
            // Returns false when free space is below FileSize. V_DownFileSize is recorded only on
            // success, and it is the divisor for FTP progress in CheckIsDownShow.
            return false;
        }
        ViewBase.m_ControlMgr.m_ResHelper.V_DownFileSize = m_missionInfo.FileSize;
        return true;
    }

    /// <summary>
    /// Runs every frame while any download is active. The tile whose mission is downloading shows
    /// progress, and every other tile shows the waiting image.
    /// </summary>
    private void CheckIsDownShow() {
        if (m_missionInfo!=null&&ViewBase.m_ControlMgr.m_ResHelper.V_IsDownFile) {
            if (ViewBase.m_ControlMgr.m_ResHelper.V_DownLoadName == m_missionInfo.name) {
                DownObj.SetActive(true);
                NeedDownImg.gameObject.SetActive(false);
                DownLoadSlider.gameObject.SetActive(true);
                DownObjLab.enabled = true;
                // Assigned again on each frame, so the result of the running download is delivered
                // to this tile's DownLoadFinsh_CallBack.
                ViewBase.m_ControlMgr.m_ResHelper.DownFinsh_CallBack = DownLoadFinsh_CallBack;

                float tmpProgress = 0;
                //检查下载的类型
                if (ViewBase.m_ControlMgr.m_ResHelper.m_IfFtp) { //如果是FTP
                    // FTP progress is finished bytes divided by expected size. For example, 45,600
                    // of 100,000 gives 0.456.
                    tmpProgress = (float)ViewBase.m_ControlMgr.m_ResHelper.V_FinshFileSize / ViewBase.m_ControlMgr.m_ResHelper.V_DownFileSize;
                } else if (ViewBase.m_ControlMgr.m_ResHelper.downRes != null)
                { //如果是HTTP
                    tmpProgress = ViewBase.m_ControlMgr.m_ResHelper.downRes.progress;
                }
                if (tmpProgress > 1)
                {
                    // Values above 1 are held at 0.99, so the bar does not read as finished before
                    // the result callback arrives.
                    tmpProgress = 0.99f;
                }
                DownLoadSlider.sliderValue = tmpProgress;

                // Shown as a whole percentage. For example, 0.456 becomes "46%".
                DownObjLab.text = (tmpProgress * 100).ToString("n0") + "%";
            }else {
                NeedDownImg.gameObject.SetActive(true);
                DownLoadSlider.gameObject.SetActive(false);
                DownObjLab.enabled = false;
            }
        }
    }
    /// <summary>
    /// 下载结果回调
    /// </summary>
    /// <param name="xml"></param>
    void DownLoadFinsh_CallBack(string xml) {
        // int.Parse throws on text that is not a number. Values other than 0 and 1 are ignored by
        // the switch.
        int tmpInt = int.Parse(xml);

        switch (tmpInt) {
                //下载失败
            case 0:
                Debug.Log("下载中断");
                m_IsDownAbort = true;
                m_IsDownFinsh = true;

                m_IfDelaySendPause = true;
                // The failure path marks the download as aborted and arms the 20 s exception
                // track. After 0.5 s it schedules EnterMis so the download background goes away.
                Invoke("DownLoadFail", 0.5f);
                break;
                //下载成功
            case 1:
                Debug.Log("下载完成");
                m_IsDownFinsh = true;
                m_IsDownAbort = false;
                m_IfDelaySend = true;

                // Delayed by 0.5 s so that an Update has first run ShowMissionDownLoad and set
                // m_IsResPackExits from the new pack file.
                Invoke("DownLoadOk", 0.5f);
                break;
        }
    }

    private void DownLoadOk() {
        CancelInvoke("DownLoadOk");
        // Clicks again now that the pack exists, so OnClick takes the entry branch. The camera
        // background is cleared 1.5 s later.
        OnClick();
        Invoke("EnterMis", 1.5f);
    }

    private void DownLoadFail() {
        // After a failure the mission is not entered. Only the camera state is restored, 0.5 s
        // later.
        CancelInvoke("DownLoadFail");
        Invoke("EnterMis", 0.5f);
    }

    private void EnterMis() {
        CancelInvoke("EnterMis");

        // Looks up "Camera" and its ScenceView. Nothing happens if either one is missing.
        if ((GameObject.Find("Camera")) && GameObject.Find("Camera").GetComponent<ScenceView>())
        {
            ScenceViewObj = GameObject.Find("Camera").GetComponent<ScenceView>();
            ScenceViewObj.CheckMisDownLoadBg.SetActive(false);
            ScenceViewObj.CanReUpdate = true;
        }
    }
    #endregion

    #region Method 切次开启和显示icon
    //检查是否显示Icon
    public void ShowMissonIcon(string IconId) {
        m_IfShowIcon = true;
        // 2 is already past m_CheckIconTime (0.5), so the first ShowIconTexture call happens on
        // the next Update.
        m_checkIconTimeGo = 2;
        m_IconId = IconId;
    }

    //或者检查不显示Icon
    public void HideMissionIcon() {
        // Stops the retry loop. An existing icon is replaced with a fresh empty prefab, and only
        // when a record is loaded.
        m_IfShowIcon = false;
        if (m_missionInfo != null) {
            if (MissionIconScp != null)
            {
                Destroy(MissionIconScp.gameObject);
                MissionIconScp = null;
                CreaMissionIcon();
            }
        }
    }


    public void HideMissionIcon2()
    {
        // Same as HideMissionIcon without the record check. The handler calls it, and
        // CreaMissionIcon reads IconType.
        m_IfShowIcon = false;
        if (MissionIconScp != null)
        {
            Destroy(MissionIconScp.gameObject);
            MissionIconScp = null;
            CreaMissionIcon();
        }
    }
    #endregion

    #region Method 关闭和开启collider
    public void SetBox(bool ENABLE) {
        // Coming-soon tiles and tiles without a record keep their collider state whatever value is
        // passed.
        if (m_missionInfo != null && m_missionInfo.IsCome == false) {
            TouchBox.enabled = ENABLE;
        }
    }

    #endregion

    void OnDestroy() {
        // Removes this box from event dispatch, so the handlers stop reaching a destroyed object.
        UnregisterObjEvent(this);
    }
}
