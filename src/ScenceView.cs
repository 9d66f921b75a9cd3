/*
 * Runs the lobby scene. Start resets per-visit slot flags, restores the saved avatar, picks a
 * themed background and music, re-checks a stored last purchase and starts the
 * "getSlotDynamicInfo" sync. MissionAndPay_CallBack passes that response to the DB objects and
 * then raises the flags that Update waits for; Update then hides the checking board and runs
 * CheckNeedShowOtherWin once. That method is a popup chain: each check shows at most one alert and
 * returns, and the alert's close method, passed by name with this gameObject, calls the chain
 * again, while one-shot flags stop popups from repeating. After the first callback, Update repeats
 * the sync every two minutes, and HandleEventMsg reacts to the registered VIP, bag, activity,
 * sound, race and bonus events.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

public class ScenceView : ViewBase, EventHandler
{
    public UILabel FBBonusNum;                  // 新手界面邀请好友领取按钮上的文字
    public GameObject SettingEff;               // 设置按钮上的提示特效
    public GameObject ScencePanelFather;        // 场景界面主要板
    public GameObject CheckMisDownLoadBg;       // 没有资源文件的提示板
    public GameObject CheckMisInfoBg;           // 正在检查任务信息的提示板
    public ScencePanelController_pre ScencePanelController;        // 场景界面上游戏主要板的控制脚本
    public UIAtlas[] slotsAtlasArr;             // slot_1 到 slot_5加载图片到这张图集里。换内存避免内存碎片。

    // 场景右下角几个按钮
    public GameObject SignButton;               // 备用按钮
    public GameObject SettingPanel;             // Setting界面的Panel
    public GameObject ControlPanel;             //显示播放按钮的Panel
    public GameObject waitAnim;                 // 等待Vip bag 加载转动动画
    public GameObject NoviceTips;               // 新手提示界面框框

    // 雪
    public GameObject SnowDown;                 // 雪的脚本所在的gameobject
    public UIAtlas BackGroundAtlas;             // 背景图片（雪，新年，情人节）：如果前面加载有新背景，可以将背景图片改为该场景的背景
    public GameObject SnowDownEff;              // 雪的效果

    public UISprite BackGround;                 // 背景精灵
    public UISprite BackGround2;                // 背景精灵2，如果第一幅背景有雪，该背景用于每个场景结束后更换的雪场景

    // 大脚本物体
    public GameObject Center;

    // [Vip 输入]
    public UILabel LabVipObjX2;
    public UILabel ExpLabX2;
    public UILabel DoubleCoinX2;
    public GameObject FBkuang;
    public UITexture HeadIcon;

    public bool m_ShowSetting = false;
    public bool m_NeedShowDayBonus = false;

    /// <summary>
    /// Holds the activity being processed by the ActiveOk loop in HandleEventMsg; it is overwritten
    /// on each iteration.
    /// </summary>
    private SettingDB.ActivityInfo m_activityTemp;
    private int m_ActivityNum = 0;
    public GameObject BuyEffect;

    /// <summary>
    /// Sprite names looked up in BackGroundAtlas by Start; a theme whose sprite is missing falls
    /// back to m_BigBg.
    /// </summary>
    private string m_BigBg = "big_bg";
    private string m_BigBgSnow = "big_bg_snow";
    private string m_BigBgNewYear = "big_bg_newyear";
    private string m_BigBgLove = "big_bg_Love";
    /// <summary>
    /// Set by DownLoadNextLevel and read by IsEnoughFreeSpace, so the space check is only valid
    /// after a mission has been resolved here.
    /// </summary>
    private MissionDB.MissionInfo m_missionInfo;
    private string m_MissionResPackPath;

    /// <summary>
    /// Seconds between automatic re-syncs in Update (2 * 60 = 120).
    /// </summary>
    private float m_ReUpdate = 2 * 60;
    /// <summary>
    /// Accumulates frame time only while CanReUpdate is true; SyncMissionAndPay and Update reset it
    /// to zero.
    /// </summary>
    private float m_PassTime = 0f;
    /// <summary>
    /// Set when the card popup has been shown, so CheckNeedShowOtherWin shows it at most once for
    /// the life of this view.
    /// </summary>
    private bool CheckOnceCard = false;
    /// <summary>
    /// The same one-shot guard for the fund popup.
    /// </summary>
    private bool CheckOnceFund = false;

    /// <summary>
    /// True until the chain first reaches its tail; that first pass runs CheckFirstBuy, and later
    /// passes run the activity popups instead.
    /// </summary>
    private bool m_ifCheckFirstBuy = true;
    /// <summary>
    /// One-shot guards: once set, CheckHasBagBonus, CheckHasFBInviteBonus and CheckStartGameBag
    /// skip their alerts.
    /// </summary>
    private bool m_checkBagFirst = false;
    private bool m_checkFBInviteFirst = false;
    private bool m_checkStartGameBagFirst = false;
    /// <summary>
    /// Raised by CheckStartGameBag; a GetBagOK event only counts as a start-game bag claim while
    /// this is set, and the handler clears it.
    /// </summary>
    private bool ifBag = false;
    /// <summary>
    /// Snapshot of V_StartGameBagNum taken in Start. numGoing counts claim results, successful or
    /// failed, and once it reaches this number the start-game bag step counts as done.
    /// </summary>
    private int startGameBagNum = 0;
    private int numGoing = 0;
    /// <summary>
    /// Cache paths built as "active/" plus the MD5 hash of the image URL, so each URL maps to one
    /// fixed local file name.
    /// </summary>
    private string m_BackImg = string.Empty;
    private string m_GoToImg = string.Empty;
    private string m_CloseImg = string.Empty;
    private float m_CheckDownLoadNextLvlTime = 10f;
    private float m_CheckDownLoadNextLvlGo = 10f;
    /// <summary>
    /// Becomes true only at the end of MissionAndPay_CallBack, so the two-minute re-sync timer
    /// starts after the first response has been handled.
    /// </summary>
    public bool CanReUpdate = false;
    /// <summary>
    /// Guards the first Update block so the popup chain starts only once, even though the checking
    /// board can be shown again by later re-syncs.
    /// </summary>
    private bool CheckMissionOK = false;
    /// <summary>
    /// Raised by Update before the chain starts and consumed by CheckNeedShowOtherWin, which then
    /// runs the activity popups from index 0 a single time.
    /// </summary>
    public bool m_ifCheckActive = false;
    /// <summary>
    /// Cache path of the downloaded profile picture; it is written by Picture_Callback and read by
    /// both icon loaders.
    /// </summary>
    private string PathFile = "PlayerIcon/FBIcon.png";
    /// <summary>
    /// Index 0 is the normal lobby track and index 1 is used when V_NeedMissionType is "3", so that
    /// case needs at least two clips here.
    /// </summary>
    public AudioClip[] BGSound;
    private AudioSource m_BGSound;
    private int BGSoundIndex = 0;

    /// <summary>
    /// False until the first sync callback. It selects the flag passed to SlotsInfo_CallBack and
    /// limits the avatar refresh to the first response.
    /// </summary>
    private bool m_StartCheck = false;
    private bool m_IfCheck = false;  // 判断是否需要弹框
    void Start()
    {
        safeUseDB();

        CheckMisInfoBg.SetActive(true);          // 初始化没有数据前将该界面设为true
        // Clears the random activity type in both the slot and race DBs so a new lobby visit
        // starts without one.
        ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.M_RandomActivityType = string.Empty;
        ViewBase.m_ControlMgr.m_DBMgr.m_RaceDB.M_RandomActivityType = string.Empty;
        ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.UockSpin = false;               // 初始化为未锁住Spin按钮
        ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.HasCollectIconJackPot = false;
        ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.HasCollectWild = false;
        ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.HasTopCollect = false;
        ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.m_hasOnceJackPotCollect = false;
        ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.m_hasCollectSprite = false;

        // "PlayIconNum" stores the avatar last shown, and the default "false" means none was
        // saved. Restoring it before the server sync lets the icon appear right away.
        if (PlayerPrefs.GetString("PlayIconNum", "false") != "false")
        {
            ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.InfoAvatar = PlayerPrefs.GetString("PlayIconNum");
            SetIcon();
        }

        // Clearing both flags keeps the checking board up in Update until they are true again. It
        // also makes the first SyncMissionAndPay call pass true as its last argument.
        ViewBase.m_ControlMgr.m_PhoneHelper.HasCheckMission = false;
        ViewBase.m_ControlMgr.m_PhoneHelper.HasCheckActivity = false;
        SyncMissionAndPay();
        // the tournaments' notices (MissionDB.Race_CallBack), shown by the lobby's ticker
        ViewBase.m_ControlMgr.m_DBMgr.m_MissionDB.F_GetRaceInfo();

        // Drops each slot atlas's current texture so the images loaded later for slots become the
        // atlas content.
        for (int i = 0; i < slotsAtlasArr.Length; i++)
        {
            slotsAtlasArr[i].spriteMaterial.mainTexture = null;
        }

        // Loading time is reported only when a start time has been recorded, that is when it is
        // nonzero.
        if (ViewBase.m_ControlMgr.m_PhoneHelper.m_StartTimeLoading != 0)
        {
            ViewBase.m_ControlMgr.m_PhoneHelper.GetTimingTrackLoading();
        }

        // Each event below is dispatched to HandleEventMsg because this object registers itself as
        // the handler.
        RegisterEventHandle(EM_GAMEEVENT.CheckDayBonus, this);      // 签到相关
        RegisterEventHandle(EM_GAMEEVENT.VipInfoOk, this);      // 显示vip信息
        RegisterEventHandle(EM_GAMEEVENT.GetBagOK, this);
        RegisterEventHandle(EM_GAMEEVENT.GetBagNotOK, this);
        RegisterEventHandle(EM_GAMEEVENT.ActiveOk, this);
        RegisterEventHandle(EM_GAMEEVENT.ClearScence, this);        // 删除脚本和场景中的所有物体
        RegisterEventHandle(EM_GAMEEVENT.ChangeSound, this);        // 改变音效状态
        RegisterEventHandle(EM_GAMEEVENT.ScenceViewRace, this);        // Race
        RegisterEventHandle(EM_GAMEEVENT.FacebookBonusEvent, this);		// 玩家自新手关卡招募玩家

        if (ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.V_isNew)
        {
            // Passes this gameObject and the method name ShowNew3; that method opens the
            // WelcomeBonus3 alert.
            ViewBase.m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.WelcomeBonus, string.Empty, gameObject, string.Format("ShowNew3"), true);
        }

        startGameBagNum = ViewBase.m_ControlMgr.m_DBMgr.m_BagDB.V_StartGameBagNum;
        numGoing = 0;

        ShowSetIsNew();
        ShowVipInfo();

        // m_Theme picks the background: 0 normal, 1 snow, 2 new year, 3 love, and anything else
        // normal. For example, theme 1 with no "big_bg_snow" sprite in the atlas sets BackGround
        // to "big_bg" but still turns the snow objects on.
        if (ViewBase.m_ControlMgr.m_PhoneHelper.m_Theme == 0)           // 正常节日场景
        {
            BackGround.spriteName = m_BigBg;
        }
        else if (ViewBase.m_ControlMgr.m_PhoneHelper.m_Theme == 1)     // 下雪节日场景
        {
            if (BackGroundAtlas.GetListOfSprites().Contains(m_BigBgSnow))
            {
                BackGround.spriteName = m_BigBgSnow;
                // Only the snow theme also sets the second background sprite.
                BackGround2.spriteName = m_BigBgSnow;
            }
            else
            {
                BackGround.spriteName = m_BigBg;
            }
            SnowDown.SetActive(true);
            SnowDownEff.SetActive(true);
        }
        else if (ViewBase.m_ControlMgr.m_PhoneHelper.m_Theme == 2)          // 新年节日场景
        {
            if (BackGroundAtlas.GetListOfSprites().Contains(m_BigBgNewYear))
            {
                BackGround.spriteName = m_BigBgNewYear;
            }
            else
            {
                BackGround.spriteName = m_BigBg;
            }
        }
        else if (ViewBase.m_ControlMgr.m_PhoneHelper.m_Theme == 3)          // 情人节场景
        {
            if (BackGroundAtlas.GetListOfSprites().Contains(m_BigBgLove))
            {
                BackGround.spriteName = m_BigBgLove;
            }
            else
            {
                BackGround.spriteName = m_BigBg;
            }
        }
        else                        // 正常场景
        {
            BackGround.spriteName = m_BigBg;
        }

        if (ViewBase.m_ControlMgr.m_DBMgr.m_ShopDB.V_BuyEffect == "1")
        {
            BuyEffect.SetActive(true);
        }
        ViewBase.m_ControlMgr.m_WebHelper.V_IfDisconnect = true;

        PlayBGSound();
        //==============新手引导
        if (ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.V_Level == 1)
        {
            if (ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_TestInfo == "0")
            {
                if (ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_TestSttep3 == true)
                {
                    ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_TestSttep3 = false;
                    ViewBase.m_ControlMgr.m_PhoneHelper.GetEventTrack("2_ChooseGame_N", "TutorialStep", "Tutorial", 1);
                }
            }
        }
        else
        {
            if (ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.V_Level > 1)
            {
                if (ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_TestInfo == "0")
                {
                    if (ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_TestSttep3 == true)
                    {
                        ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_TestSttep3 = false;
                        ViewBase.m_ControlMgr.m_PhoneHelper.GetEventTrack("2_ChooseGame_N", "TutorialStep", "Tutorial_Old", 1);
                    }
                }
            }
        }

        if (ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_NoviceTips == 0)
        {
            ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.SaveNoviceTipsInfo();     // 保存新手提示已经点开过的信息（之后就不再显示该窗口）
        }

        if (ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.F_CtrlsInfo(4))
        {
        }

        // Requests mission download information for the player's current level.
        ViewBase.m_ControlMgr.m_DBMgr.m_MissionDB.F_GetMissionDownload(ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.V_Level);

        // While the new tutorial flag is 0, steps 00 and 7 are marked done. Step 7 also sends its
        // tracking event, once, because its flag is set first.
        if (ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_NewNoviceTips == 0 && ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_NewIfNoviceTips_00 == 0)
        {
            ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_NewIfNoviceTips_00 = 1;
        }

        if (ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_NewNoviceTips == 0 && ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_NewIfNoviceTips_7 == 0)
        {
            ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_NewIfNoviceTips_7 = 1;
            ViewBase.m_ControlMgr.m_PhoneHelper.GetEventTrack("7_BackHome", "TutorialStepNew", "TutorialNew", 1);
        }

        if (ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_NewNoviceTips == 0)
        {
            ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.SaveNewNoviceTipsInfo();
        }

        CheckADHasPlay();

        ViewBase.m_ControlMgr.m_PhoneHelper.CheckAppNum();

        // Re-checks a purchase stored earlier. PurchaseType picks the check: 1 pig, 2 wheel, 3
        // general, 4 race; any other type does nothing. The argument order differs: types 1 and 2
        // pass Value3, Value1, Value2; type 3 passes Value4, Value1, Value2, Value3; type 4 passes
        // Value3, Value1, Value2, Value4.
        if(ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.IfLastPurchase())
        {
            switch(ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.GetLastPurchase().PurchaseType)
            {
                case 1:
                    ViewBase.m_ControlMgr.m_DBMgr.m_ShopDB.F_CheckBuyIsSuccessPig2(
                        ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.GetLastPurchase().PurchaseValue3,
                        ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.GetLastPurchase().PurchaseValue1,
                        ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.GetLastPurchase().PurchaseValue2
                        );
                break;

                case 2:
                    ViewBase.m_ControlMgr.m_DBMgr.m_ShopDB.F_CheckBuyIsSuccessWheel2(
                        ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.GetLastPurchase().PurchaseValue3,
                        ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.GetLastPurchase().PurchaseValue1,
                        ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.GetLastPurchase().PurchaseValue2
                        );
                break;

                case 3:
                    ViewBase.m_ControlMgr.m_DBMgr.m_ShopDB.F_CheckBuyIsSuccess2(
                        ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.GetLastPurchase().PurchaseValue4,
                        ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.GetLastPurchase().PurchaseValue1,
                        ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.GetLastPurchase().PurchaseValue2,
                        ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.GetLastPurchase().PurchaseValue3
                        );
                break;

                case 4:
                    ViewBase.m_ControlMgr.m_DBMgr.m_ShopDB.F_CheckBuyIsSuccessRace2(
                        ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.GetLastPurchase().PurchaseValue3,
                        ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.GetLastPurchase().PurchaseValue1,
                        ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.GetLastPurchase().PurchaseValue2,
                        ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.GetLastPurchase().PurchaseValue4
                        );
                break;
            }
        }
    }

    /// <summary>
    /// Close callback named in the welcome alert shown by Start.
    /// </summary>
    void ShowNew3()
    {
        ViewBase.m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.WelcomeBonus3, string.Empty, null);
    }

    /// <summary>
    /// "HasPlayAd" holds the ad type saved earlier. When present, it is copied to ClickAdType,
    /// V_NoAlertCoins is set to "1" and the key is deleted, so each saved value is applied only
    /// once; Save writes the deletion to storage right away.
    /// </summary>
    private void CheckADHasPlay()
    {
        if(PlayerPrefs.GetString("HasPlayAd","false") != "false")
        {
            ViewBase.m_ControlMgr.m_PhoneHelper.ClickAdType = PlayerPrefs.GetString("HasPlayAd");
            ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_NoAlertCoins = "1";
            PlayerPrefs.DeleteKey("HasPlayAd");
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// Compares the space reported by the phone helper with the mission's FileSize. For example,
    /// 50,000,000 available against a FileSize of 60,000,000 returns false and records nothing;
    /// only on success is the size stored in V_DownFileSize for the download.
    /// </summary>
    private bool IsEnoughFreeSpace()
    {
        long AppCanUseSize = ViewBase.m_ControlMgr.m_PhoneHelper.F_GetCanUseSpace();
        if (AppCanUseSize < m_missionInfo.FileSize)
        {
            return false;
        }
        else
        {
            ViewBase.m_ControlMgr.m_ResHelper.V_DownFileSize = m_missionInfo.FileSize;
            return true;
        }
    }

    /// <summary>
    /// The response is parsed as an integer status, and int.Parse throws on text that is not a
    /// number.
    /// </summary>
    void DownLoadFinsh_CallBack(string xml)
    {
        int MissionStatus = int.Parse(xml);
        switch (MissionStatus)
        {
            case 0:                 //下载中 
                break;
            case 1:                  //完成下载
                break;
        }
    }

    /// <summary>
    /// Works on the head of V_NextOpenMission. If the mission's resources are not installed and its
    /// pack file is absent, a download of "ms/&lt;name&gt;.assetbundle" starts, but only when no
    /// other download is running and there is enough space. If the pack file already exists, the
    /// head is removed and the method calls itself for the next entry. If the mission is installed
    /// or its info is null, the head stays in the list.
    /// </summary>
    void DownLoadNextLevel()
    {
        if (ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.V_NextOpenMission.Count > 0)
        {
            m_missionInfo = ViewBase.m_ControlMgr.m_DBMgr.m_MissionDB.F_GetChapterInfoByName(ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.V_NextOpenMission[0]);
            if (m_missionInfo != null)
            {
                m_MissionResPackPath = "ms/" + m_missionInfo.name + ".assetbundle";
                if (!ViewBase.m_ControlMgr.m_ResHelper.F_IsHasMissionRes(m_missionInfo.name))
                {
                    if (!ViewBase.m_ControlMgr.m_ResHelper.F_IsExitsResPackFile(m_missionInfo.name))
                    {
                        if (!ViewBase.m_ControlMgr.m_ResHelper.V_IsDownFile && IsEnoughFreeSpace())
                        {
                            ViewBase.m_ControlMgr.m_ResHelper.m_IfDownLoadNExtLevel = true;
                            ViewBase.m_ControlMgr.m_ResHelper.F_StartDownLoadResPack(m_missionInfo.DownUrl, m_MissionResPackPath, m_missionInfo.name, DownLoadFinsh_CallBack);
                        }
                    }
                    else
                    {
                        ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.V_NextOpenMission.RemoveAt(0);
                        DownLoadNextLevel();
                    }
                }
            }
        }
    }

    void Update()
    {
        // Hides the checking board once mission and activity checks are done and the sync callback
        // has set AutoCheckMission. Requiring the board to be active makes this block run once
        // each time it is shown.
        if(CheckMisInfoBg.activeSelf && ViewBase.m_ControlMgr.m_PhoneHelper.HasCheckMission
            && ViewBase.m_ControlMgr.m_PhoneHelper.HasCheckActivity && ViewBase.m_ControlMgr.m_PhoneHelper.AutoCheckMission)
        {
            CheckMisInfoBg.SetActive(false);
            ScencePanelFather.SetActive(true);
            if (!CheckMissionOK)
            {
                CheckMissionOK = true;
                // V_ActivityOne is true only while the chain runs from here, so StartShowActive
                // uses RateFirst when it is reached in this call. It is cleared again right after.
                ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.V_ActivityOne = true;
                m_ifCheckActive = true;
                CheckNeedShowOtherWin();

                ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.V_ActivityOne = false;
            }
        }

        // On Android, Back and Home send a quit tracking event. Back is also handled by the
        // general Escape check below.
        if (Application.platform == RuntimePlatform.Android)
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                ViewBase.m_ControlMgr.m_PhoneHelper.GetEventTrack("back_home", "QUIT", "QUIT", 1);
            }
        }
        if (Application.platform == RuntimePlatform.Android)
        {
            if (Input.GetKeyDown(KeyCode.Home))
            {
                ViewBase.m_ControlMgr.m_PhoneHelper.GetEventTrack("back_home", "QUIT", "QUIT", 1);
            }
        }
        //------检查是否下载
        if (ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.V_NextOpenMission.Count > 0)
        {
            m_CheckDownLoadNextLvlGo += Time.deltaTime;
            if (m_CheckDownLoadNextLvlGo > m_CheckDownLoadNextLvlTime)
            {
                m_CheckDownLoadNextLvlGo = 0;
            }
        }
        // Escape closes an open alert through EscCloseAlert; if no alert is open, it asks for quit
        // confirmation and reports quit timing.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (ViewBase.m_ControlMgr.m_AlertMgr.F_IsHasAlert())
            {
                ViewBase.m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.EscCloseAlert, null);
            }
            else
            {
                ViewBase.m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.QuitConfirm, string.Empty, null);
                ViewBase.m_ControlMgr.m_PhoneHelper.GetTimingTrackQuit();
            }
        }

        // Re-sync timer. With CanReUpdate set, every 120 seconds of summed frame time
        // AutoCheckMission is cleared, the board is shown and a new sync is posted. The board is
        // hidden again by the first block once the callback sets AutoCheckMission. At about 60
        // frames per second this is roughly 7,200 frames.
        if (CanReUpdate)
        {
            m_PassTime += Time.deltaTime;
            if (m_PassTime >= m_ReUpdate)
            {
                m_PassTime = 0;
                ViewBase.m_ControlMgr.m_PhoneHelper.AutoCheckMission = false;
                CheckMisInfoBg.SetActive(true);
                SyncMissionAndPay();
            }
        }
        else
        {
            // Restarts the count from zero whenever re-sync is disabled.
            m_PassTime = 0f;
        }
    }

    /// <summary>
    /// Dispatches the events registered in Start. Ids that are not listed here are ignored.
    /// </summary>
    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        if (EventId == EM_GAMEEVENT.CheckDayBonus)      // 签到消息
        {
        }
        else if (EventId == EM_GAMEEVENT.VipInfoOk)     // Vip信息获得成功
        {
            ShowVipInfo();
        }
        else if(EventId == EM_GAMEEVENT.GetBagOK)
        {
            // Counts a successful claim only when CheckStartGameBag started it. getStartGameBag
            // then continues the popup chain.
            if(ifBag)
            {
                getStartGameBag();
                ifBag = false;
            }
        }
        else if(EventId == EM_GAMEEVENT.GetBagNotOK)
        {
            // A failed claim is counted in every case, so the start-game bag step still moves
            // toward completion.
            getRewardNotSuccess();
        }
        else if (EventId == EM_GAMEEVENT.ClearScence)   // 删除脚本和场景中的所有物体
        {
            // Destroys the Center object when the scene is cleared.
            Destroy(Center.gameObject);
        }
        else if (EventId == EM_GAMEEVENT.ChangeSound)
        {
            // "0" stops the music and "1" restarts it; any other value is ignored.
            if (Parameter1 == "0")
            {
                StopBGSound();
            }
            else if (Parameter1 == "1")
            {
                PlayBGSound();
            }
        }
        else if(EventId == EM_GAMEEVENT.ActiveOk)
        {
            // F_GetActiveEff returns -1 when there is no value for an index, and the code treats
            // that as "no bonus".
            float Exp = ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.F_GetActiveEff(6);
            if(Exp != -1f)
            {
                if(ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.F_CtrlsInfo(3))
                {

                }
            }
            else
            {
                if(ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.F_CtrlsInfo(3))
                {

                }
            }

            Exp = ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.F_GetActiveEff(1);
            if(Exp != -1f)
            {
                // Index 1 fills the experience label using string 10144. "n0" adds group
                // separators and no decimals, so 1500 shows as "1,500" in a culture that groups
                // with commas.
                ExpLabX2.text = string.Format(ViewBase.m_ControlMgr.m_DBMgr.F_GetStrById(10144), Exp.ToString("n0"));
            }

            Exp = ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.F_GetActiveEff(8);
            if (Exp != -1f)
            {
                // Index 8 fills the double-coin label with string 10143 and the plain float text.
                DoubleCoinX2.text = string.Format(ViewBase.m_ControlMgr.m_DBMgr.F_GetStrById(10143), Exp.ToString());
            }

            Exp = ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.F_GetActiveEff(9);
            if (Exp != -1f)
            {
                
            }

            // For each activity, both images are downloaded when the background image is not yet
            // cached. The go image is only fetched along with it.
            m_ActivityNum = ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_ActivityInfoNum;
            if (m_ActivityNum > 0)
            {
                for (int i = 0; i < m_ActivityNum; i++)
                {
                    m_activityTemp = ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.F_GetActiveByIndex(i);

                    m_BackImg = "active/" + ViewBase.m_ControlMgr.m_PhoneHelper.CalculateMD5Hash(m_activityTemp.ActiveImgAdd);
                    m_GoToImg = "active/" + ViewBase.m_ControlMgr.m_PhoneHelper.CalculateMD5Hash(m_activityTemp.GotoImgAdd);

                    if (!ViewBase.m_ControlMgr.m_ResHelper.F_IsExitsFileInRes(m_BackImg))
                    {
                        ViewBase.m_ControlMgr.m_ResHelper.F_DownLoadFile(m_activityTemp.ActiveImgAdd, m_BackImg, null);
                        ViewBase.m_ControlMgr.m_ResHelper.F_DownLoadFile(m_activityTemp.GotoImgAdd, m_GoToImg, null);
                    }
                }
            }

            // "Go.png" is requested with an empty save path each time ActiveOk arrives.
            ViewBase.m_ControlMgr.m_ResHelper.F_DownLoadFile("Go.png", string.Empty, null);
        }
		else if(EventId == EM_GAMEEVENT.ScenceViewRace)
        {
            // Shows the race-end bonus alert only when a rank bonus exists and end info is
            // present.
            if(ViewBase.m_ControlMgr.m_DBMgr.m_RaceDB.V_HasRankBonus() && ViewBase.m_ControlMgr.m_DBMgr.m_RaceDB.V_GetRaceEndInfo != null)
            {
                ViewBase.m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.EndHasBonus, "0", null);
            }
        }
        else if(EventId == EM_GAMEEVENT.FacebookBonusEvent)
        {
            // "-1" consumes the bonus flag and shows the bonus alert, whose close callback
            // continues the popup chain.
            if(Parameter1 == "-1")
            {
				ViewBase.m_ControlMgr.m_PhoneHelper.IfFacebookBonus = false;
                ViewBase.m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.FaceBookBonus, "0", gameObject, "CloseOtherWin");
            }
        }
    }

    void OnClickGetMoreGold()
    {
        // Adds 2000 to the player's points through F_ChangePlayerPoint.
        ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.F_ChangePlayerPoint(2000);
    }

    void OnClickAbout()
    {
        ViewBase.m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.ContactUs, string.Empty, null);
    }

    void OnClickSign()
    {
    }

    void OnClickRank()
    {
        ViewBase.m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.Top100, string.Empty, null);
        // Sends the analytics code pair alongside the Top 100 alert.
        ViewBase.m_ControlMgr.m_PhoneHelper.CallNormetiaAnalysislog("T06", "03");
    }

    void OnClickQuit()
    {
        // Switches to the "Quit" scene with the given flags.
        ViewBase.m_ControlMgr.m_DBMgr.F_ChangeScence("Quit", false, true, false, false);
    }

    void OnClickOpenVip()
    {
        ViewBase.m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.VipShowInfo, string.Empty, null);
        ViewBase.m_ControlMgr.m_PhoneHelper.CallNormetiaAnalysislog("T06", "02");
    }

    /// <summary>
    /// Offers activity popups starting at V_ShowActiveIndex. It returns true only when the index is
    /// already past every activity. Otherwise it returns false after either showing the alert,
    /// whose close runs CloseActive, or skipping to CloseActive. Random.Range(0f, 1f) is compared
    /// with RateFirst during the first chain from Update and with Rate at other times. For example,
    /// a Rate of 0.3 and a roll of 0.45 skip that activity.
    /// </summary>
    public bool StartShowActive()
    {
        if(ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_ShowActiveIndex < ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_ActivityInfoNum)
        {
            float Num = UnityEngine.Random.Range(0f,1f);
            if (ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.V_ActivityOne)
            {
                if (Num < ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.F_GetActiveByIndex(ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_ShowActiveIndex).RateFirst)
                {
                    ViewBase.m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.ActiveInfoBox, ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_ShowActiveIndex.ToString(), gameObject, "CloseActive");
                    return false;
                }
                else
                {
                    CloseActive();
                    return false;
                }
            }

            if (Num < ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.F_GetActiveByIndex(ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_ShowActiveIndex).Rate)
            {
                ViewBase.m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.ActiveInfoBox, ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_ShowActiveIndex.ToString(), gameObject, "CloseActive");
                return false;
            }
            else
            {
                CloseActive();
                return false;
            }
        }
        else
        {
            return true;
        }
    }

    /// <summary>
    /// Moves to the next activity and offers it. When none are left it continues the popup chain
    /// through CloseOtherWin. Each skipped activity adds another level of calls between this method
    /// and StartShowActive.
    /// </summary>
    void CloseActive()
    {
        ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_ShowActiveIndex++;
        if (ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_ShowActiveIndex < ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_ActivityInfoNum)
        {
            StartShowActive();
        }
        else
        {
            CloseOtherWin();
        }
    }

    /// <summary>
    /// Parses V_NewsTime as six underscore-separated integers (year, month, day, hour, minute,
    /// second) into a DateTime, then does the same for the first news item and compares the two. A
    /// leading "0" field means no time was saved, and the method returns. int.Parse, or a list with
    /// fewer than six fields, throws.
    /// </summary>
    void ShowSetIsNew()
    {
        if(ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_NewInfoNum > 0)
        {
             List<int> ToolNewInfo = new List<int>();
             string[] ToolNewInfoTime = ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_NewsTime.Split('_');
             if (ToolNewInfoTime[0] == "0")
             {
                 return;
             }

             foreach (string time in ToolNewInfoTime)
             {
                 ToolNewInfo.Add(int.Parse(time));
             }

             System.DateTime SetNew = new System.DateTime(ToolNewInfo[0], ToolNewInfo[1], ToolNewInfo[2], ToolNewInfo[3], ToolNewInfo[4], ToolNewInfo[5]);

             ToolNewInfoTime = ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.F_GetNewByIndex(0).NewsTime.Split('_');
             ToolNewInfo.Clear();

             foreach (string time in ToolNewInfoTime)
             {
                 ToolNewInfo.Add(int.Parse(time));
             }

             System.DateTime NewSet = new System.DateTime(ToolNewInfo[0], ToolNewInfo[1], ToolNewInfo[2], ToolNewInfo[3], ToolNewInfo[4], ToolNewInfo[5]);

             int resultSet = System.DateTime.Compare(SetNew, NewSet);

             if (resultSet < 0)
             {
             }
        }
    }
    
    /// <summary>
    /// Plays only when V_Effect is nonzero. Any previous source is stopped first so two lobby
    /// tracks never overlap, and the new clip loops at volume 0.8.
    /// </summary>
    void PlayBGSound()
    {
        if (ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            if (ViewBase.m_ControlMgr.m_DBMgr.m_MissionDB.V_NeedMissionType == "3")
            {
                BGSoundIndex = 1;
            }
            else
            {
                BGSoundIndex = 0;
            }
            if (m_BGSound != null)
            {
                if(m_BGSound.isPlaying)
                {
                    m_BGSound.Stop();
                }
            }
            m_BGSound = ViewBase.m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(BGSound[BGSoundIndex], true);
            m_BGSound.volume = 0.8f; 
        }
    }
    void StopBGSound()
    { 
        if (m_BGSound != null)
        {
            if(m_BGSound.isPlaying)
            {
                m_BGSound.Stop();
            }
        }
    }

    /// <summary>
    /// Shows the tip panel and stops the chain while either tip flag is still 0. No close callback
    /// is passed, so the chain resumes only when something else calls it.
    /// </summary>
    bool CheckNoviceTips()
    {
        if (ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_NoviceTips == 0 || ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_IfNoviceTipsThird == 0)
        {
            NoviceTips.SetActive(true);
            return false;
        }
        return true;
    }

    /// <summary>
    /// The first-buy offer appears only with a product id and a nonzero remainder. Otherwise the
    /// chain continues right away.
    /// </summary>
    void CheckFirstBuy()
    {
        if (ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.FiristBuy_pid != string.Empty && ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.FirstBuy_remainder != 0)
        {
            ViewBase.m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.FirstBuy, string.Empty, gameObject, "CloseOtherWin");
        }
        else
        {
            CloseOtherWin();
        }
    }

    /// <summary>
    /// The flag is consumed before the alert, so this popup appears once per raised flag.
    /// </summary>
    private bool CheckFacebookBonus()
    {
        if (ViewBase.m_ControlMgr.m_PhoneHelper.IfFacebookBonus)
        {
			ViewBase.m_ControlMgr.m_PhoneHelper.IfFacebookBonus = false;
            ViewBase.m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.FaceBookBonus, "0", gameObject, "CloseOtherWin");
            return false;
        }

        return true;
    }

    /// <summary>
    /// Does not clear V_IsFBFirstLogin itself. It blocks the chain with alert "99998" whenever that
    /// flag is true.
    /// </summary>
    private bool CheckFBNewPlayer()
    {
        if (ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.V_IsFBFirstLogin)
        {
            ViewBase.m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.GameSysErr, "99998", gameObject, "CloseOtherWin");
            return false;
        }

        return true;
    }

    private bool CheckHasFBInviteBonus()
    {
        // Checked once per view; CloseFBInviteBonus re-enters the chain.
        if (!m_checkFBInviteFirst)
        {
            m_checkFBInviteFirst = true;
            if (ViewBase.m_ControlMgr.m_DBMgr.m_FriendGiftDB.V_IsFBFriendInvited)
            {
                ViewBase.m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.GameSysErr, "100000", gameObject, "CloseFBInviteBonus");
                return false;
            }
        }

        return true;
    }

    private bool CheckHasBagBonus()
    {
        // Checked once per view; CloseBagBonus clears the list and re-enters the chain.
        if (!m_checkBagFirst)
        {
            m_checkBagFirst = true;
            if (ViewBase.m_ControlMgr.m_DBMgr.m_BagDB.V_BagBonusList.Count > 0)
            {
                ViewBase.m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.GameSysErr, "99995", gameObject, "CloseBagBonus");
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Marks the step done once numGoing reaches the snapshot count. For example, with
    /// startGameBagNum 2, two claim results (success or failure) end it. ifBag is raised so the
    /// next GetBagOK is counted. A nonzero live count shows alert "100001", whose close requests
    /// the gift.
    /// </summary>
    private bool CheckStartGameBag()
    {
        if(numGoing >= startGameBagNum)
        {
            m_checkStartGameBagFirst = true;
        }
        ifBag = true;
        if (!m_checkStartGameBagFirst)
        {
            if (ViewBase.m_ControlMgr.m_DBMgr.m_BagDB.V_StartGameBagNum > 0)
            {
                ViewBase.m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.GameSysErr, "100001", gameObject, "CloseStartGameBag");
                return false;
            }
            else
            {
                m_checkStartGameBagFirst = true;
            }
        }

        return true;
    }

    void ShowPlayerDayBonusNew()
    {
    }

    // 签到奖励弹出后依次调用该信息
    public void CheckNeedShowOtherWin()
    {
        // 重置重新刷新配置的标志位
        if(ViewBase.m_ControlMgr.m_PhoneHelper.CheckingVersion)
        {
            return;
        }
        ViewBase.m_ControlMgr.m_PhoneHelper.reLoadOK = false;

        if (!CheckFacebookBonus())
        {
            return;
        }

        if (!CheckNoviceTips())
        {
            return;
        }

        if (!CheckFBNewPlayer())
        {
            return;
        }

        if (!CheckOnceCard && ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.V_IfCanCollectCard)
        {
            CheckOnceCard = true;
            Debuger.Log("222");
            ViewBase.m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.CardInfo, "1", gameObject, "CloseOtherWin");
            return;
        }

        // The fund popup appears while the highest collectable step V_BuyFundCollectMax is not yet
        // in V_BuyFundCollect. For example, a max of 3 with {1,2} collected shows it, and {1,2,3}
        // skips it; -1 means no fund.
        if (!CheckOnceFund && ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.V_BuyFundCollectMax != -1)
        {
            if (ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.V_BuyFundCollect.Count == 0
                       || (ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.V_BuyFundCollect.Count > 0
                        && !ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.V_BuyFundCollect.Contains(ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.V_BuyFundCollectMax)))
            {
                CheckOnceFund = true;
                ViewBase.m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.FundInfo, "1", gameObject, "CloseOtherWin");
                return;
            }
        }

        m_IfCheck = true;
        if (m_ifCheckFirstBuy)
        {
            m_ifCheckFirstBuy = false;
            CheckFirstBuy();
        }
        else
        {
            if (m_ifCheckActive)
            {
                m_ifCheckActive = false;
                ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_ShowActiveIndex = 0;
                if (!StartShowActive())
                {
                    return;
                }
            }
            // Reached only when no activity popup is pending. It marks the ad check as allowed and
            // ends the first-activity phase.
            ViewBase.m_ControlMgr.m_PhoneHelper.HasCheckAd = true;
            
            ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.V_ActivityOne = false;
        }
    }

    /// <summary>
    /// Waits two seconds in a coroutine, then sets the current alert's result to forgo.
    /// </summary>
    void DayBonusAddCoinAnim()
    {
        StartCoroutine(WaitForDayBonus());
    }
    
    void CloseDayBonus()
    {
        CheckNeedShowOtherWin();
    }
    
    IEnumerator WaitForDayBonus()
    {
        yield return new WaitForSeconds(2f);
        ViewBase.m_ControlMgr.m_AlertMgr.F_AfterSetAlertRetVal(EM_AlertRetVal.forgo);
    }

    /// <summary>
    /// Generic close callback used by most alerts in the chain.
    /// </summary>
    void CloseOtherWin()
    {
        CheckNeedShowOtherWin();
    }

    void CloseFBInviteBonus()
    {
        CheckNeedShowOtherWin();
    }

    /// <summary>
    /// Requests the start-game gift and shows the spinner until GetBagOK or GetBagNotOK arrives.
    /// </summary>
    void CloseStartGameBag()
    {
        ViewBase.m_ControlMgr.m_DBMgr.m_BagDB.F_GetGiftById(ViewBase.m_ControlMgr.m_DBMgr.m_BagDB.V_StartGameBagID, 0);
        waitAnim.SetActive(true);
    }

    /// <summary>
    /// Counts a successful claim, hides the spinner, drops the claimed bag from the list and
    /// resumes the chain.
    /// </summary>
    void getStartGameBag()
    {
        numGoing++;
        waitAnim.SetActive(false);
        ViewBase.m_ControlMgr.m_DBMgr.m_BagDB.V_StartGameBagList.RemoveAt(0);
        CheckNeedShowOtherWin();
    }
    /// <summary>
    /// Counts a failed claim the same way but keeps the bag list unchanged.
    /// </summary>
    void getRewardNotSuccess()
    {
        numGoing++;
        waitAnim.SetActive(false);
        CheckNeedShowOtherWin();
    }

    void CloseBagBonus()
    {
        ViewBase.m_ControlMgr.m_DBMgr.m_BagDB.V_BagBonusList.Clear();
        CheckNeedShowOtherWin();
    }

    // 同步任务和支付信息
    public void SyncMissionAndPay()
    {
        // Shows the main panel early when mission info is already loaded, so a re-sync does not
        // hide it.
        if (ViewBase.m_ControlMgr.m_PhoneHelper.HasMissionInfo)
        {
            ScencePanelFather.SetActive(true);
        }

        m_PassTime = 0f;
        Hashtable param = new Hashtable();
        param.Add("box", "1");
        if (ViewBase.m_ControlMgr.m_PhoneHelper.HasCheckMission)
        {
            // Posts "getSlotDynamicInfo" with box=1. The last argument is true only while
            // HasCheckMission is false, which is the case on the first sync after Start.
            ViewBase.m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getSlotDynamicInfo", param, MissionAndPay_CallBack, false);
        }
        else
        {
            ViewBase.m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getSlotDynamicInfo", param, MissionAndPay_CallBack, true);
        }
    }

    /// <summary>
    /// Requests all preferential info from the settings DB.
    /// </summary>
    void ActivitySyncMissionAndPay()
    {
        ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.F_GetAllPreferential();
    }

    void MissionAndPay_CallBack(string xml)
    {
        // Clears the current mission's reward count and reference before the new data is parsed.
        if(ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission != null)
        {
            ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.OnceRewardNum = 0;
            ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.m_NowMission = null;
        }

        // Each parser below reads the same response string, in this order.
        ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.Information_CallBack(xml);
        ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.PreferentialInfo_CallBack2(xml);
        ViewBase.m_ControlMgr.m_DBMgr.m_RaceDB.RaceReward_CallBack(xml);
        ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.Video777_CallBack(xml);
        ViewBase.m_ControlMgr.m_DBMgr.m_MissionDB.JackPot_CallBack2(xml);
        ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.UserCollect_CallBack(xml);
        ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.DailyTasks_CallBack(xml);
        ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.Interstitials_CallBack(xml);
        ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.FirstBuy_CallBack(xml);

        if(ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.V_IFAd)
        {
            ViewBase.m_ControlMgr.m_PhoneHelper.F_MoneyNotEnoughVideoFisrtRequest(false);
        }

        // After the first response, SlotsInfo_CallBack gets true. On the first response the avatar
        // is refreshed when the server value is not "-1" and differs from the saved one, or when
        // none was saved.
        if(m_StartCheck)
        {
            ViewBase.m_ControlMgr.m_DBMgr.m_MissionDB.SlotsInfo_CallBack(xml, true);
        }
        else
        {
            ViewBase.m_ControlMgr.m_DBMgr.m_MissionDB.SlotsInfo_CallBack(xml, false);

            if(ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.InfoAvatar != "-1")
            {
                if (PlayerPrefs.GetString("PlayIconNum", "false") != "false")
                {
                    if(ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.InfoAvatar != PlayerPrefs.GetString("PlayIconNum"))
                    {
                        SetIcon();
                    }
                }
                else
                {
                    SetIcon();
                }
            }
        }

        // Sends the login summary once per raised m_IsCheckFrist2 flag. A VIP level of 0 or below
        // is reported as 0.
        if(ViewBase.m_ControlMgr.m_PhoneHelper.m_IsCheckFrist2)
        {
            ViewBase.m_ControlMgr.m_PhoneHelper.m_IsCheckFrist2 = false;
            int vip = 0;
            if(ViewBase.m_ControlMgr.m_DBMgr.m_VipDB.V_VipInfo.Lv > 0)
            {
                vip = ViewBase.m_ControlMgr.m_DBMgr.m_VipDB.V_VipInfo.Lv;
            }
            else
            {
                vip = 0;
            }

            // The log text reads like "U:<id>|L:5|V:0|A:<points>|B:0|C:<count>|D:0", with B and D
            // fixed at 0.
            ViewBase.m_ControlMgr.m_PhoneHelper.CallNormetiaAnalysislog("T0F", 
                "U:" + ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.V_UserId + "|L:" + ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.V_Level + "|V:" 
                + vip + "|A:" + ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.V_GetNowPoint + "|B:" +
                0 + "|C:" + ViewBase.m_ControlMgr.m_DBMgr.m_MissionDB.UnLockMissionNum + "|D:" + 0);
        }
        
        ViewBase.m_ControlMgr.m_DBMgr.m_ShopDB.F_GetShopInfo();
        
        // These three flags are set last. The next callback uses the non-first path, the re-sync
        // timer starts, and Update can hide the checking board.
        m_StartCheck = true;
        
        CanReUpdate = true;

        ViewBase.m_ControlMgr.m_PhoneHelper.AutoCheckMission = true;
    }

    /// <summary>
    /// For a Facebook login, the cached picture is used if present. If not, the default icon "0" is
    /// shown and a 512x512 picture is requested; Picture_Callback saves it and swaps it in. Other
    /// logins always get icon "0".
    /// </summary>
    void SetInfo()
    {
        if (ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.V_IsFbLogin)
        {
            if(!ViewBase.m_ControlMgr.m_ResHelper.F_IsExitsFileInRes(PathFile))
            {
                ChangeIcon("0");
				FB.API(FaceBookHelper.GetPictureURL(ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.InformationFBID, 512, 512), Facebook.HttpMethod.GET, Picture_Callback);        // 请求Fbicon图片并保存到chche目录
            }
            else
            {
                ChangeFBIcon();
            }
        }
        else
        {
            ChangeIcon("0");    // 改变为wheel老虎的icon
        }
    }

    /// <summary>
    /// Avatar "0" goes through the login-based path in SetInfo; any other value names a texture
    /// under Resources "Icon/".
    /// </summary>
    void SetIcon()
    {
        if (ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.InfoAvatar == "0")
        {
            SetInfo();
        }
        else
        {
            ChangeIcon(ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.InfoAvatar);
        }
    }

    /// <summary>
    /// On error the default icon stays and nothing is saved.
    /// </summary>
    void Picture_Callback(FBResult result)
    {
        if (result.Error != null)
        {
            Debug.LogError("头像获取失败，错误信息为：" + result.Error);
            return;
        }

        // 保存图片到cache目录文件中
        ViewBase.m_ControlMgr.m_ResHelper.F_SaveImgFromTexture(PathFile, result.Texture);

        ChangeFBIcon();
    }

    /// <summary>
    /// Loads the cached picture, scales the icon to 185, hides the frame and saves "0" as the
    /// avatar, so a later Start goes through SetInfo again.
    /// </summary>
    public void ChangeFBIcon()
    {
        Texture2D API_IMG = ViewBase.m_ControlMgr.m_ResHelper.F_LoadImgFromResFile(PathFile);
        HeadIcon.material.mainTexture = API_IMG;
        HeadIcon.transform.localScale = new Vector3(185f, 185f, 1);
        CoinsIconOpen(false);
        PlayerPrefs.SetString("PlayIconNum", "0");
        PlayerPrefs.Save();

        Debug.Log("头像加载完成");
    }

    /// <summary>
    /// Loads "Icon/&lt;name&gt;", for example "12" loads "Icon/12". A missing texture leaves the
    /// current one in place. Names other than "0" hide the frame, while "0" leaves the frame as it
    /// was. The name is saved either way.
    /// </summary>
    public void ChangeIcon(string PrefabName)
    {
        if (Resources.Load("Icon/" + PrefabName) != null)
        {
            HeadIcon.material.mainTexture = Resources.Load("Icon/" + PrefabName) as Texture2D;
        }
        HeadIcon.transform.localScale = new Vector3(185f, 185f, 1);
        if (PrefabName != "0")
        {
            CoinsIconOpen(false);
        }
        PlayerPrefs.SetString("PlayIconNum", PrefabName);
        PlayerPrefs.Save();
    }

    public void CoinsIconOpen(bool isOpen)
    {
        // Turning the head icon off and on fires OnDisable and OnEnable on its components before
        // the frame visibility is set.
        HeadIcon.gameObject.SetActive(false);
        HeadIcon.gameObject.SetActive(true);
        FBkuang.SetActive(isOpen);
    }

    /// <summary>
    /// Loads the cached picture without changing the frame or the saved avatar.
    /// </summary>
    public void ChangeIcon()
    {
        Texture2D API_IMG = ViewBase.m_ControlMgr.m_ResHelper.F_LoadImgFromResFile(PathFile);
        HeadIcon.material.mainTexture = API_IMG;
        HeadIcon.transform.localScale = new Vector3(185f, 185f, 1);

        Debug.Log("头像加载完成");
    }

    void SyncJackPot()
    {
        // Requests jackpot info from the mission DB.
        ViewBase.m_ControlMgr.m_DBMgr.m_MissionDB.F_GetJackPotInfo();
    }

    void SyncRaceReward()
    {
        // Requests race reward info from the race DB.
        ViewBase.m_ControlMgr.m_DBMgr.m_RaceDB.F_GetRaceReward();
    }

    void ShowVipInfo()
    {

    }
}
