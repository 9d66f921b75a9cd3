using System;

/// <summary>
/// 活动窗口类型
/// </summary>
public enum EM_ActicityWinType
{
    image = 0, //图片广告
    vip = 1, //VIP
    signin = 2, //签到
    card = 3, //卡片收集
    firstpurchase = 4, //首次购买
    fund = 5,//基金组合
    mall = 6,//商城
    purchase = 7,//立时购
    newgame = 8,//开放新机的
    GooglePlay = 9,//五星
    link = 10,//外链
    friend = 11,//Friend
}

/// <summary>
/// 活动入口 类型
/// </summary>
public enum EM_ActiveType
{
    FirstPay = 0,     //首次购买优惠活动 1号活动
    Exp = 1,      //经验赛活动 2号活动
    Tournament = 2,    //锦标赛活动 3号活动
    /// <summary>
    /// This value skips 12, so the values are not contiguous.
    /// </summary>
    TimePurchase = 3,    //特惠礼包 4号活动（关卡时间到，驱动该活动，不需要进入）
    PayShop = 4,    //充值优惠广告（广告，进入后关闭）
    Herf = 5,    //外部连接（图片广告）
    DoubleVip = 6, //双vip活动
    DoubleCoin = 7, //双倍金币活动
    DoubleClaim = 8, //双倍小猪活动
    HalfClaim = 9, //小猪减半活动
    FirstVip = 10, //首次vip活动
    DoubleGift = 11, //双倍礼包活动
    WinDouble = 13,//大奖双倍
    RaceDouble = 14,//Race双倍
    LoginDouble = 15,//登入双倍
    PiggyDouble = 16,//小猪双倍
    MegaDouble = 17,//Mega双倍
    FundDouble = 18,//基金双倍
    DiamPurchase = 19,    //特惠礼包 4号活动（关卡时间到，驱动该活动，不需要进入）
    PropPurchase = 20, //道具购买优惠（Diam）
    DoubleCoinPurchase = 21,//双倍金币优惠（Diam）
    TimePurchaseNew = 22//老虎机的特惠礼包
}

/// <summary>
/// 提示框返回值
/// </summary>
public enum EM_AlertRetVal
{

    OK = 0,
    Cancel = 1,
    forgo=2

}
/// <summary>
/// 活动提示框类型
/// </summary>
public enum EM_AlertStyle
{
    MessageBox = 0,
    Top100 = 1,
    AboutUs = 2,
    SettingGame = 3,
    GoToRate = 4,
    InBoxInfo = 5,
    EndHasBonus = 6,
    RaceEndOnly = 7,
    ContactUs = 8,
    NeedUpdateVer = 9,
    AllIconSame=10,
    PlayerLevelUpNew = 11,
    UnLockNewMissionNew = 12,
    MoneyNotEnough = 13,//余额不足

    BigWinNew = 14,
	MageWinEff=15,
    ActiveInfoBox = 16,
    FreeSpinEnd = 17,
    LoadingAnim = 18, //加载框
    ShopNew2 = 19, //商店提示框
    ShopNew = 20, //商店商品框
    InviteSystem = 21, //邀请框
    SendGift = 22, //赠送小猪确认框
    GameSysErr = 23,//错误信息
    QuitConfirm = 24, //离开游戏确认框
    ShopPayEnd = 25, //商店支付完成框
    GetMoreGold = 26, //商店更多金币提示框
    DayBonusNew8 = 27, //每日登录提示框
    ConfireDownLoad = 28, //下载框
    DownLoadInfo = 29, //下载框
    ShowSpecRule = 30,//特殊游戏规则显示
    PlayGameMovie = 31,//播放新手引导动画
    VipShowInfo = 32,//Vip等级提示
    FreeSpinStart = 33,//免费游戏开启提示
    CheckBag = 34,
    FiveInARow = 35,//出现连续5个相同的奖励
    NotEnoughCoinsBox = 36,//金币不足提示框
    DiamondBonus = 37, //钻石奖励领取框
    FreeBet=38,//免费bet提示框
    SpinBonus = 39,//免费游戏开始抽奖
    MoneyNotEnoughAd = 40,//余额不足文本   
    /// <summary>
    /// 超级大奖
    /// </summary>
    SurperWinNew = 41,
    /// <summary>
    /// 免费游戏开始抽奖
    /// </summary>
    SpinBonusNew = 42,

    GiftSystem = 43, //免费礼包系统
    FacebookLogin = 44,//modal 的facebook登录
    /// <summary>
    /// respin游戏模式
    /// </summary>
    ReSpinStart = 45,
    LoadingResBag = 46,
    BackToLobby=47,//退出到大厅
    PigCoins = 48,
    FreeSpinSelect = 49,
    SendCoins = 50,
    DayBonusNew4 = 51, //每日登录提示框 4连卡
    FundInfo = 52,
    CardInfo = 53,
    WelcomeBonus = 54,
    PropTips = 55,
    /// <summary>
    /// 索引和LockPropType要同步
    /// </summary>
    LockProp = 56,
    AddProp = 57,
    DoubleJackPot = 58,
    OneJackPotBonus=59,
    AllJackPotReward=60,
    PandaAnim=61,
    MiniGameStart = 62,
    TurntableScattar = 63, //转盘模式Scatter触发
    BeforeBigWin = 64, //赢取大奖前预览框
    RateUsGift = 65, // 评价有奖
    FirstPurch = 66, //首次购买框
    CollectMission = 67, //收集任务
    AddCollectMis = 68, //收集任务 顶部弹框
    GoogleAd = 69, //谷歌广告
    JackPotBet=70,//Jackpot筹码不足跳转到Jackpot商场
	TimeBarBonus=71,//Bar连续寄送到第三次和第四次的限时奖励
	DailyBarBonus=72,//Bar连续送到第3天和第4天的每日奖励
	HighRoller=73,
	DoubleGame=74,
	FreeSpinTurn=75,
    /// <summary>
    /// Facebook
    /// </summary>
    FaceBookBonus = 76,


    /// <summary>
    /// 首次购买活动(随机商品)
    /// </summary>
    RandomActiveInfoBox=77,
    GoOutRank=78,

    MoveBarMiniGame=79,
    MoveBarWinStep=80,
    OnceJackPotBonus=81,
    CollectIconJackPotBonus = 82,

    /// <summary>
    /// 二选一框
    /// </summary>
    TwoScatterSelect =83,
    WildRoseJackPotBonus = 84,
    /// <summary>
    /// 加载资源
    /// </summary>
    NewLoadingResBag = 85,
    MedusaRespinGameBonus,
    WelcomeBonus3=87,
    DailyTasks=88,
    PoseidonMiniGame = 89,
    UnicornMagicTurntableBonus=90,
    UnicornMagicMiniGame=91,
    BackToLobbyAd=92,
    FirstBuy=93,
    GloriousPlayMiniGame=94,
    SpinTurntable=95
}
/// <summary>
/// 彩池类型
/// </summary>
public enum EM_AllJackPotType
{
    Mini = 1,
    Major = 2,
    Mega = 3,
    Mega1 = 4,
    Mega2 = 5
}

/// <summary>
/// 背景音乐名
/// </summary>
public enum EM_BGMusic
{
    None=-1,
    gameBG=0,

}

public enum EM_BagItemType
{ 
    Coin = 1,
    Diam = 2,
    Wild = 3,
    Double = 4
     
}
public enum EM_BagPanelType
{ 
    NoFbBag, 
    HasFbNoFriendBag,
    HasFbHasFriendBag
     
}
/// <summary>
/// Big图标显示类型
/// </summary>
public enum EM_BigAdminType
{
    None = 0,
    BigIcon3x3 = 1,
    BigIcon3x4 = 2,
    BigIcon3x5 = 3,
    BigIcon4x3 = 4,
    BigIcon4x4 = 5,
    BigIcon4x5 = 6,
    BigIcon5x3 = 7,
    BigIcon5x4 = 8,
    BigIcon5x5 = 9,
}

/// <summary>
/// Big图标显示类型
/// </summary>
public enum EM_BigIconShowType
{
    /// <summary>
    /// 管里后台配置
    /// </summary>
    Admin = 1,
    /// <summary>
    /// 视频广告
    /// </summary>
    Video = 2
}

public enum EM_BonusStyle
{
    invite = 1, //邀请好友提示
    send = 2, //赠送小猪
    receive = 3, //接收小猪
    GCM = 4, //GCM广播
    LevelUP = 5,//等级升级
    Race = 6, //Race 
    FriendRequest = 7,//得到加好友请求
    dailybonus = 8, //每日登录奖励
    FbShare = 9, //Fb分享大厅奖励
    PackAge = 10, //礼包
    Coins = 11, //金币
    Diam = 12,	//钻石
    Wild = 13,	//轮盘钻石
    Double = 14	//轮盘翻倍
}

/// <summary>
/// BonusValue的类型
/// </summary>
public enum EM_BonusValueStyle
{
    Bonus = 1,
    FreeSpin = 2,
}
/// <summary>
/// 按钮动画
/// </summary>
public enum EM_ContentBtnAnim
{
    scanf=0,
    pos=1,
    al=2,
    caton=3//打字符
}
public enum EM_CtrlsType
{
    /// <summary>
    /// 每日大厅
    /// </summary>
    Claim = 1,

    /// <summary>
    /// 升级礼包
    /// </summary>
    RookieGift = 2,

    /// <summary>
    /// VIP
    /// </summary>
    Vip = 3,

    /// <summary>
    /// 签到
    /// </summary>
    Signin = 4,

    /// <summary>
    /// 等级礼包
    /// </summary>
    LevelGift = 5,

    /// <summary>
    /// 锦标赛
    /// </summary>
    Tournament = 6,

    /// <summary>
    /// 大厅活动
    /// </summary>
    Activity = 7,

    /// <summary>
    /// 道具购买
    /// </summary>
    Prop = 8,

    /// <summary>
    /// 首充
    /// </summary>
    Pig = 9,

    /// <summary>
    /// 首充
    /// </summary>
    FirstPay=10,

    /// <summary>
    /// 钻石商城
    /// </summary>
    DiamShop=11,

    /// <summary>
    /// 道具商城
    /// </summary>
    PropShop=12
}

public enum EM_DraGonsType
{
    DraGons1=8,
    DraGons2=9,
    DraGons3=10,
    DraGons4=20
}

public enum EM_EffectType
{
    none=0,
    NorBtnEff=1
}

/// <summary>
/// Values from 99994 upward are raised by the client itself. The lower values come from the
/// server's error id attribute.
/// </summary>
public enum EM_ErrType
{
    /// <summary>
    /// 维护消息
    /// </summary>
    MaintainNetWork = 1001,
    /// <summary>
    /// 金币不足
    /// </summary>
    MontyNotEnought = 20001,

    /// <summary>
    /// 游戏未完成
    /// </summary> 
    GameIsNotComp = 20002,

    /// <summary>
    /// 游戏被派发
    /// </summary>
    GameIsPlayed = 20003,

    /// <summary>
    /// 该游戏还未解锁
    /// </summary>
    LevelUnlock = 20004,

    /// <summary>
    /// 该游戏需要facebook解锁
    /// </summary>
    FacebookUnlock = 20005,

    /// <summary>
    /// 该游戏需要达到Vip等级解锁
    /// </summary>
    VipUnlock = 20006,
    /// <summary>
    /// 下载资源错误
    /// </summary>
    DownLoadResErr = 30001,
    /// <summary>
    /// 可用磁盘空间不足
    /// </summary>
    FreeSpaceNotEnough=30002,
    /// <summary>
    /// 账号信息有误
    /// </summary>
    accountErr = 30003,
	BonusErr = 30004,
	LevelBetErr = 30005,

    /// <summary>
    /// 活动已经领取过了
    /// </summary>
    HadGetReward = 50002,
    //本地错误

    /// <summary>
    /// 网络重新连接
    /// </summary>
    NetConnectAgain = 99994,
    /// <summary>
    /// 播放动画期间收到网络消息
    /// </summary>
    BagBonus = 99995,
    /// <summary>
    /// Fb点赞
    /// </summary>
    FBUserLike = 99996,
    /// <summary>
    /// 初始化FBSDK超时
    /// </summary>
    FBInitTimeOut = 99997,
    /// <summary>
    /// 第一次登陆的
    /// </summary>
    FBUserFirstLogin = 99998,
    /// <summary>
    /// 网络连接失败
    /// </summary>
    NetConnectLost = 99999,
    /// <summary>
    /// Fb邀请提示
    /// </summary>
    FBInvite = 100000,
    /// <summary>
    /// 开启游戏前播放动画
    /// </summary>
    StartGameBag = 100001,
    /// <summary>
    /// 开启游戏前播放动画 GCM
    /// </summary>
    StartGameGcm = 100002
}

public enum EM_FBInviteStyle
{
    FBInvite = 1
}

/// <summary>
/// Keys of DBManager's global values. No key is used yet.
/// </summary>
public enum EM_GlobalKey
{
}

/// <summary>
/// Block (combined) symbol type of a spin result, from the first part of the "isSymbol" attribute.
/// </summary>
public enum EM_IconBlockType
{
    None = 0
}

/// <summary>
/// Pivot of a win-line description, the third column of Config/rule.
/// </summary>
public enum EM_LineStyle
{
    center = 0
}

/// <summary>
/// Lock-wild style of a machine, from the "wildStyle" attribute of SlotsSet's LockWild.
/// </summary>
public enum EM_LockWildType
{
    None = 0
}

/// <summary>
/// Mini-game type of a level, from its "gt" attribute. Selectlimit is the default; SlotsWinLineMgr
/// sends types 1 to 4 to their doubling scenes and every other type to "MiniGame".
/// </summary>
public enum EM_MiniGameType
{
    Selectlimit = 0
}

/// <summary>
/// v_MutilWild values: the wild multiplier.
/// </summary>
public enum EM_MulitWildType
{
    MulitWild_1 = 1,
    MulitWild_2 = 2,
    MulitWild_3 = 3,
    MulitWild_5 = 5,
    MulitWild_7 = 7
}

/// <summary>
/// Play (feature) ids of a level's "pl" attribute and of the spin reply. The ids come from the
/// server's configuration; the code shows no numbering, so these are a plain sequential order that
/// the server stand-in and the packs follow.
/// </summary>
public enum EM_NewPlayType
{
    AddMultOtherWild = 1,
    AddMultWild = 2,
    Alight = 3,
    AllJackPotDia = 4,
    BigAnim345 = 5,
    BigRankWild = 6,
    ChangeMultWildFreePos = 7,
    ChangeWildRom = 8,
    CollectIconChIcon = 9,
    CollectIconJackPot = 10,
    CollectSprite = 11,
    CollectThreeChangeWild = 12,
    CollectWildSame = 13,
    CollectWildTwo = 14,
    CompassWild = 15,
    CuddlyPlay = 16,
    DragonsBar = 17,
    FreeBetNew = 18,
    FreeSpinAdd = 19,
    FreeSpinTurn = 20,
    GeniesCollect = 21,
    GloriousPlay = 22,
    GoldSelect = 23,
    HotSymBol = 24,
    IconWild = 25,
    IconWild2 = 26,
    IconWild3 = 27,
    IndiaAllJackPot = 28,
    JumpFreespinMult = 29,
    MedusaMiniGame = 30,
    MedusaRespin = 31,
    MiddleBigIcon = 32,
    MinersGoldTNT = 33,
    MinersGoldTurntable = 34,
    NtoNWild = 35,
    OnceJackPot = 36,
    OneJackPot = 37,
    OneJackPot2 = 38,
    PoseidonMiniGame = 39,
    PoseidonTreasure = 40,
    PositionBonus = 41,
    ReSpinNew = 42,
    ReSpinNew2 = 43,
    Respin = 44,
    SMFreeSpin = 45,
    SaveRespinBar = 46,
    ScattarExtra = 47,
    ScatterFreeMoney = 48,
    SoaringEagleMutil = 49,
    SpinWin = 50,
    SpinWin2 = 51,
    TimeBar = 52,
    TopCollectMove = 53,
    TurntableScattar = 54,
    TurntableScattar2 = 55,
    TwoScatterSelect = 56,
    UnicornMagicTurntable = 57,
    VampireMoneyJackPot = 58,
    WalletBar = 59,
    WildChangeIconAndAnim = 60,
    WildRosePlayer = 61
}

/// <summary>
/// What to show when coins run out, from the "flag" of the not-enough-coins event (SettingDB
/// V_IfShopFirst).
/// </summary>
public enum EM_NotEnoughType
{
    ShopAndActive = 0,
    OnlyActive = 1,
    OnlyShop = 2
}

/// <summary>
/// Store/platform the build is for (ControlManager.PlatformType).
/// </summary>
public enum EM_PlatformType
{
    Google,
    Amazon,
    Android,
    IOS,
    Windows
}

/// <summary>
/// Events that play a movie, '_'-separated in the fourth field of a level's "sh" attribute, where
/// "0" means none.
/// </summary>
public enum EM_PlayMovieTrigger
{
    CombBlock = 1
}

/// <summary>
/// What a spin won.
/// </summary>
public enum EM_RewardStyle
{
    noReward = 0,
    goldReward,
    multiGoldReward,
    SpecialReward,
    goldAndSpecial
}

/// <summary>
/// Facebook share types, in the order of their text groups (ids 40000-40002, 40003-40005,
/// 40006-40008).
/// </summary>
public enum EM_ShareStyle
{
    Same5 = 0,
    LevelUp = 1,
    WinRace = 2
}

/// <summary>
/// MissionInfo.isNew codes that mark a level (1 feature, 2 new, 4 high roller, 5 hot, 6 fixed bet).
/// </summary>
public enum EM_SlotMission
{
    HighRoller = 4,
    Special = 6
}

/// <summary>
/// Reel layout of a machine, from SlotsSet's "slotPanel"; also the index into SlotsAndRewardMgr's
/// ObjLists. The order follows RuleInfoConfig and GameConsole_pre.StartSpin (rule, rule4_5,
/// rule3_4_5, rule3_3_3; Slots_5_3Pre, 5_4, 3_4_5, 3_3_3). The code names the default 3-row,
/// 5-reel panel four ways: ThreeToFive (the default, rule), FiveToThree (Slots_5_3Pre),
/// ThreeFourFive (3_5 frames) and ThreeToThree (3 cells a reel), so they share one value.
/// </summary>
public enum EM_SlotPanelType
{
    ThreeToFive = 0,
    FiveToThree = ThreeToFive,
    ThreeFourFive = ThreeToFive,
    ThreeToThree = ThreeToFive,
    FourToFive = 1,
    ThreeFourFiveFourThree = 2,
    ThreeThreeThree = 3
}

/// <summary>
/// Game styles of a machine (F_IsExitsSlotsType). The code shows no numbering; plain sequential
/// order.
/// </summary>
public enum EM_SlotsGameStyle
{
    WildChange = 1,
    freeLockWild = 2,
    LongIcon = 3,
    NoLine = 4,
    combinedIcon = 5
}

/// <summary>
/// Symbol ids that have a meaning of their own.
/// </summary>
public enum EM_SlotsIconStyle
{
    Wild = 11
}

/// <summary>
/// Symbol ids with their own win animation in RewardBoxNew_pre (the sprite name parsed as an int).
/// 11 wild, 12 bonus and 13 scatter as elsewhere in the code; 17 is the other bonus symbol
/// (Slots_RowPre) and 18 the position-bonus symbol (Slots_RowPre "$" labels).
/// </summary>
public enum EM_SoltsIconInfo
{
    icon_1 = 1,
    icon_2 = 2,
    icon_3 = 3,
    icon_4 = 4,
    icon_6 = 6,
    icon_7 = 7,
    icon_8 = 8,
    icon_9 = 9,
    icon_10 = 10,
    icon_wild = 11,
    icon_bonus = 12,
    icon_scattee = 13,
    icon_SpinBonus = 17,
    icon_IconBonus = 18,
    icon_19 = 19,
    icon_20 = 20,
    icon_21 = 21,
    icon_22 = 22
}

/// <summary>
/// On/off settings such as SettingDB.V_Effect; 0 is off.
/// </summary>
public enum EM_SwitchStyle
{
    Off = 0
}

/// <summary>
/// Tip views, the index into AlertManager.Tips_OftenUse.
/// </summary>
public enum EM_TipsStyle
{
    Notice = 0
}

/// <summary>
/// Win animation tier (SlotsWinLineMgr): under 10x bet, under 20x, under 50x, under 100x, 100x and up.
/// </summary>
public enum EM_WinRewardAnimStyle
{
    smallWin,
    bigWin,
    megaWin,
    surperWin,
    supersuperWin
}

/// <summary>
/// Win sound tier (SlotsWinLineMgr), from the smallest win up.
/// </summary>
public enum EM_WinRewardAudioStyle
{
    none,
    tinytinyWin,
    tinyWin,
    smallsmallWin,
    smallWin,
    midmidWin,
    midWin
}
