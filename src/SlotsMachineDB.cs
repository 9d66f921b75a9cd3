/*
 * Holds the state of one slot-machine level: the current mission, the chosen bet and its cost,
 * per-spin result lists, free-spin and mini-game flags, and many per-level feature, animation and
 * sound settings kept as fields. F_InitSlots is the entry point. It rejects a null mission, clears
 * per-spin state with RestAllFalgValue, adopts the mission, takes the line count from OpenRule,
 * picks the bet through CountUseBet, parses the icon list and derives the free-spin and mini-game
 * flags. Only then does it compute the cost and run the line, reward, config, row, icon and
 * pay-table setup calls in a fixed order. The free-spin setters write counts straight into the
 * current mission object, so anything later reading V_NowMission sees the new values.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Xml;

//他处调用方式： m_ControlMgr.m_DBMgr.m_slotsDB.F_InitSlots(
/* 这个脚本的文件名一定要和类名一样，要不之后程序可能报“这个脚本的类型或者类名必须是一个名字”的错误。*/
public partial class SlotsMachineDB : DataBase {
    /// <summary>
    /// F_InitSlots assigns it. SetSellectFreeSpin, SetTurnTableFreeSpin and SetSellectBonusAndSpin
    /// change its FreeAll, FreeTime and FreeBonusAll in place, which also changes the object the
    /// caller passed to F_InitSlots.
    /// </summary>
    public MissionDB.MissionInfo m_NowMission = null;                     // 当前关数据.

    public float StopSpinTime = 0.0f;                  //慢停时间

    /// <summary>
    /// Filled by CountUseBet from the mission or the settings store; costNeedUseInfo multiplies it
    /// by m_lineNum to get m_cost.
    /// </summary>
    public long m_selMult;                        //当前选择的下注倍数.
    public long m_selMultLast;                       //上一局下注倍数（坑爹设计）

    /// <summary>
    /// F_InitSlots sets this and m_ruleNum to the mission's OpenRule, so both start equal; m_cost
    /// depends on this value.
    /// </summary>
    private int m_lineNum;                          //可下注的线数.
    private int m_ruleNum;                          //关数规定的线数.

    private int m_ChangeWildIcon2;                  //纯挑战关卡以外将wild变成某个icon，其他所有onwayWild之前出现的wild都是变成正常的icon

    private int m_BigRankWildIcon;                  //为3的时候将2274变成3，为5的时候将2275变成5，以此类推 -1为默认不执行

    /// <summary>
    /// Total stake per spin, recomputed by costNeedUseInfo as m_lineNum times m_selMult; 25 lines
    /// at bet 40 gives 1000.
    /// </summary>
    private long m_cost = 0;                             //花费的钱.
    /// <summary>
    /// Set back to 0 by RestAllFalgValue on each F_InitSlots call that gets a non-null mission.
    /// </summary>
    private long m_lastWin = 0;                          //获得钱,不检查包括免费游戏.

    // 滚动速度及滚动速度设置
    public int RowSpeed = 0; // 速度1：滚动速度 * 10后的值除以Freeze的时间
    public int RowFreeSpeed = 0; // 加速后滚动速度 * 10后的值除以Freeze的时间
    public int RowSlowSpeed = 0; // 减速后滚动速度 * 10后的值除以Freeze的时间
    public int RowUpSpeed = 0; // 回弹时滚动速度 * 10后的值除以Freeze的时间
    public float RowStopDelayTime = 0.0f; // 时间差：每列滚动的先后的时间差

    /// <summary>
    /// Both end-of-free-spin totals are zeroed together by RestAllFalgValue.
    /// </summary>
    private int m_FreeEndAllNum = 0;                      //获得免费转总个数
    private long m_FreeEndWin = 0;                        //获得免费转钱数
    private int m_FreeNewNum = 0;                         //新触发的免费游戏的转数（第100转的时候重新触发5次）

    private bool m_InFreeSpin = false;                   //如果有免费游戏在转的话token为true.
    private bool m_SpinInFreeSpin = false;               //如果正在免费游戏那么当前这一把的为true真.

    /// <summary>
    /// Each level load starts it at EM_RewardStyle.noReward through RestAllFalgValue.
    /// </summary>
    private EM_RewardStyle m_SlotsResult;          //当前转动的结果

    private bool m_Speconce = false;                     //产生特殊的转动(挖矿等)

    private bool m_IsNewFreeSpin = false;
    private bool m_IsNewFreeSpin2 = false;
    private bool m_IsSellectFreeSpin;                    //进入的是否是选择型免费游戏
    /// <summary>
    /// F_InitSlots sets it from the mission's FreeTime (true when above 0), and SetSellectFreeSpin
    /// and SetSellectBonusAndSpin force it to true.
    /// </summary>
    private bool m_IsStartFreeSpin = false;              //是否在免费游戏准备过程.
    private bool m_IsEndFreeSpin = false;                //免费游戏的最后结算有余粮则为true.
    private bool m_IsEndFreeSpin2 = false;               //触发关卡的免费游戏有动画但是不显示的每局显示的信息问题

    /// <summary>
    /// True when the mission's MiniGame value is nonzero; F_InitSlots recomputes it after the reset
    /// has cleared it.
    /// </summary>
    private bool m_IsStartMiniGame = false;              //是否切换miniGame

    private bool m_IsMaxNumIconShow = false;               //是否每个位置都有免费标志

    private bool m_IsMoneyNotCanSpin = false;              //钱不够的情况下是否可以启动

    private bool m_IsChangeWild = false;              //是否变成wild
    private bool m_IsChangeWild2 = false;              //是否变成bigWild
    private bool m_IsBigRankWild = false;               //bigWild

    private int m_IconColl = 0;                            //一个关卡需要特殊处理的地方
    private int m_IconNowNum;                         //代表现在是第几个金币，如果有金币统计的话

    private int m_IconFullNumOld;                     //第几轮前的统计结果（如果混合结果与之前统计不一样的话需要播放不同的动画）
    private int m_IconFullNum;                         //第几轮 如果混合结果与之前统计不一样的话需要播放不同的动画

    private float m_IconBonus;                         //图标统计需要加的奖励；

    private bool m_IfGetDiamond = false;                     //是否获得幸运日的加赠
    private bool m_IfGetDiamondBonus = false;                //幸运日是否需要显示大倍数
    private bool m_IfGetDiamondBonus2 = false;               //幸运日不是用单通的动画
    private bool m_IfGetMiniGame = false;                    //小游戏显示
    private int m_WalletIcon = 0;                            //用于替换钱包的第2个索引为加倍方式
    private bool m_IfReveal = false;                         //是否全部显示

    private bool m_IfMiddleBigIconEvent = false;             //是否有中间放大缩小icon 显示状态
    private bool m_IfMiddleBigIcon = false;                  //是否有中间放大缩小icon


    private int m_FreeSpinAddNum;                        //免费游戏增加的次数
    private bool m_IfFreeSpinAdd = false;                    //免费游戏增加


    private bool m_IfHotSymbol = false;                         //火热动物的提示
    private bool m_IfHotSymbolOnce = false;                      //一局中只应该 有一个火热动物
    private int m_HotSymbolTime = 0;                            //火热动物区域的变化
    private float m_HotSymbolBonusPer = 0;                           //火热动物的比倍
    private int m_HotSymbolIcon = 0;                              //火热动物的图标
    private float m_HotSymbolBonus = 0;                               //火热动物奖励


    private bool m_IfPositionBonusOnce = false;                    //扣子不声信号
    private long m_PositionBonusBonus = 0;                          //扣子不生信号的钱数
    private float m_PositionBonusBonusOne = 0;                      //扣子不生信号的每个钱数的概率

    private bool m_IfCompassWild = false;                         //指南针
    private int m_CompassWildStartPos = 0;                          //指南针的起始位置
    private int m_CompassWildDir = 0;                                //指南针的方向

    private bool m_IfTurntableScattar = false;                    //转盘 获得免费游戏的
    private bool m_IfTurntableFreeSpin = false;                    //转盘 获得选择免费游戏
    private int m_TurntableScattarResult;                      //转盘的免费游戏加钱的结果

    private bool m_IfNtoNWild = false;
    private bool m_IfOneJackPotCollect = false;                    //jackPot是否增加
    private bool m_IfOneJackPotBonus = false;                      //jackPot是否获得次数反bonus
    private int m_OneJackPotBonusType = 0;                          //jackPot赢取的类型
    private long m_OneJackPotBonusValue = 0;                        //JackPot赢取的值

    private bool m_IfUseWild = false;                     //是否使用像素抽取WILD
    private bool m_IfUseCoin = false;                     //是否使用像素随机加靠

    private bool m_IfWildProp = false;                     //是否随机wild 道具
    private int m_UseDoubleCoinResult = 0;                 //使用金币加倍的道具 ，以及是多少倍
    private bool m_IfStartAddProp = false;                 //道具开始加倍
    private bool m_IfGuidProp = false;                     //道具新手引导开启

    private int m_AddPropType = 0;
    private int m_AddPropValue = 0;


    public int m_collectNum;                                                    //每发集一个蓝海葵，获得1/5的奖金
    public string[] m_collectPosIndexStr;                                       //集满蓝海葵、石头、蛇
    public bool m_hasCollectSprite;                                             //奖励金额包含行数

    public string[] ChWildPos67 = null;
    public bool CanChWildJiabei = false;
    public string[] ChWildPos81 = null;
    public string[] ChWildPos75 = null;
    public string FreeSpinCopyPos = null;
    public string FreeSpinCopyIcon = null;
    public string[] WildCircle = null;

    public bool m_hasOnceJackPotCollect = false;

    public bool RespinAndFreeSpinEnd = false;

    /// <summary>
    /// Read-only view of m_NowMission; it stays null until F_InitSlots has been called with a
    /// non-null mission.
    /// </summary>
    public MissionDB.MissionInfo V_NowMission {
        get {
            return m_NowMission;
        }
    }

    private bool m_IfDropCollect = false;

    public bool m_BigWinShow = false;

    private bool m_IfCollectMissionBonus = false; //是否有部分中奖

    private int m_IfFirstTop = 0; //0是没有制定特殊情况，1是免费转 2是wins 3是big5wins 4是rick 5是level

    /// <summary>
    /// All five are cleared together at the end of RestAllFalgValue, so a new level starts with
    /// none of these cases marked.
    /// </summary>
    private bool m_IfTopFreeSpin = false; //当有top特殊情况应该正常弹窗流程
    private bool m_IfTopFiveOfAKind = false; //当有top特殊情况应该正常弹窗流程
    private bool m_IfTopBigWin = false; //当有top特殊情况应该正常弹窗流程
    private bool m_IfTopRace = false; //当有top特殊情况应该正常弹窗流程
    private bool m_IfTopLevel = false; //当有top特殊情况应该正常弹窗流程

    public bool UockSpin = false;

    public float AllTopCollectNum = 0;
    public float NowTopCollectNum = 0;
    public int RewardTopCollectNum = 0;
    public string[] TopCollectIconPos = null;
    public int StartRewardTopCollectNum = 0; //只有新的关卡数据这个数值大于0

    public long RewardCoins = 0; //免费游戏中另外奖励的coins
    public long OnlyRewardCoins = 0; //只有3以外new为0的游戏，20以外new大于0的游戏使用

    public bool HasTopCollect = false; //关卡内含有收集玩法

    public string[] CollectNum = null;  //收集玩法需要的数值
    public string[] CollectPos = null;  //收集玩法的位置
    public string[] CollectRemaining = null;  //watch玩法的图标名字,explosion玩法的图标名字
    public bool HasCollectWild = false; //收集玩法含有wild玩法，需要特殊弹窗

    public string[] TopCollectMinigame = null; //注册minigame，因为收集玩法返回的信息不太一样

    public int FreeSpinMult = 0; //免费游戏的倍数

    public int FreeSpinNum = 0; //免费游戏的次数
    public string[] CollectRemainingOld = null; //只用于explosion，爆炸玩法的中途的图标名字

    public string ChIconNum;

    public bool MinersGoldBrokening = false;

    public bool HasCollectIconJackPot = false;
    public string[] ChPos = null;

    private int m_TimeBarTime = 0;                         //每小时的bar索引
    private int m_TimeBarType = 0;                         //每小时的bar类型
    private int m_TimeBarGo = 0;                           //每小时的bar当前进度值
    private int m_TimeBarAll = 0;                          //每小时的bar当前最终值
    private int m_TimeBarBonusC = 0;                       //每小时的bar增加值
    private int m_TimeBarBonusT = 0;                       //每小时的bar奖励

    private int m_TimeBarBonusAll = 0;                     //飘字最后一次的爆炸

    private int m_DailyBarType = 0;                         //每日目标的bartype
    private int m_DailyBarGo = 0;                           //每日目标的当前进度值
    private int m_DailyBarAll = 0;                          //每日目标的当前最终值

    private long m_DailyBarBonusC = 0;                       //每日目标的时间
    private long m_DailyBarBonusAll = 0;                      //每日目标的所有bonus金额

    public bool HighRollerOnce;

    private bool m_IsJackPot = false;                       //是否是Jack Pot的图标类型.
    private bool m_IsJackPotBonus = false;                  //是否击中JackPot.
    private bool m_IfJackPotMinBetStart = false;            //JackPot下最小的bet时的动画是单独播放的，以此做标记
    private float m_JackPotMinBet = 0;                       //下最小的bet获取jackPot的钱数

    private bool m_IsDragons = false;                 //龙的游戏
    private float m_DragonsShowBonus = 0;             //龙的游戏的bar显示钱数
    private float m_DragonsBonus = 0;                 //龙的游戏 显示的钱数
    private int m_FreeBet = 0;                             //是否使用免费的bet

    private int m_Multiply;  //关卡乘倍数,一般游戏为1，3-wild为2,... , -1 所有图标都会增加，自定义
    public int CollectTitle = 0;
    public int CollectEff = 0;
    public int ChWildEff = 0;
    private int m_MutliHighValue = 0; //关卡乘倍数
    public int JackPotEffNum;
    private int m_SpinBonusNum;
    private int m_AutoSpinNum = 0;
    public int FreeSpinChangeTitle = 0;
    public int FreeSpinPosX = 0;
    public int FreeSpinPosY = 0;
    public int CircleAnim = 0;
    public int OnceJackPotBarOpen = 0;

    private bool m_IfRespin = false;
    public bool V_IsNeedCircleWild = false;

    public short[] V_MiniPosArr;
    public short[] V_MajorPosArr;
    public short[] V_GrandPosArr;

    private int m_RespinAll = 0;

    private bool m_SendCoinWithoutBuy = false;

    private bool m_MoneyNotEnough = false;   //any free time and not require recharge
    private bool m_IfDoubleGame = false;

    private bool m_IfFreeSpinTurn = false;
    //转盘
    private int m_FreeSpinTurnTime = 0;

    private long m_DoubleGameValue = 0;

    private bool m_DoubleGameResult = false;
    private int m_DoubleGameResult2 = 0;

    //幻灵
    private bool m_IfSpinOnce = false; //如果是true那么之后的中奖线不再是一列中奖的
    private int m_Dragon1Num;
    private int m_Dragon2Num;
    private int m_Dragon3Num;
    private int m_Dragon4Num;
    //playboypanther
    private int m_JumpWildEffNum;
    //farmpanther
    private int m_FlyWildRankNum;
    //Royalpanther
    private int m_OneJackPotType = 0;
    private bool m_OneJackPotAnim = false;
    //unicormMagic
    private int m_FreeSpinSelectType = 0;
    private int m_FreeSpinSelectEffType = 0;
    private int m_FreeSpinBigWild = 0;

    private EM_SlotPanelType m_SlotPanel;

    private bool m_WildFreeSpin = false;

    private bool m_OnceSingleWILD = false;

    private bool m_KillTBbiankuang = false;



    public int V_JumpWildFreeSpinMult;
    public int V_BoxAnimType = 0;
    public bool V_StandWildLock;


    private EM_IconBlockType m_BlockType;
    private int m_BlockIconIndex = 0;


    /// <summary>
    /// These three lists, together with m_winLineList and m_winLineBonus, are cleared in
    /// RestAllFalgValue, so win data from a previous level does not carry over.
    /// </summary>
    private List<int> m_winLine = new List<int>();                                        //当前总中奖的线数.
    private List<int> m_winPoint = new List<int>();                                       //当前中奖的线数中，第几个VIA算中奖.
    private List<int> m_winNum = new List<int>();                                         //当前中奖的线数中，中奖图标有几个.

    private List<string> m_winLineList = new List<string>();                              //中奖的总列表，目的去掉坏消息后的表，具体描述还看钱和线的类.
    public List<string> m_winLineBonus = new List<string>();                             //bonus显示面板.

    /// <summary>
    /// Cleared alongside the win lists in RestAllFalgValue.
    /// </summary>
    private List<int> m_speLine = new List<int>();                                        //特殊线:散点,wild等.
    private List<int> m_spePoint = new List<int>();                                       //特殊线:散点,wild等.
    private List<string> m_spePos = new List<string>();                                       //特殊线:散点,wild等

    public List<int> WILDAminSlotsIcon = new List<int>();                                 //在新的轮子数据下来之后特殊wild播放时间的tpye；
    private List<int> m_slotsIcon = new List<int>();                                      //为了配合新的算法而定.
    private List<string> m_RewardIconList = new List<string>();                           //有奖励的图片列表

    private List<int> m_BigIconStartIndex = new List<int>();                              //有超级大的图片列表里的起始值
    private List<int> m_BigIconInRow = new List<int>();                                   //有超级大的图片列表里的起始列数
    private List<int> m_ChangeWildIndex = new List<int>();                                //有超级大的图片列表里的起始列数
    private List<int> m_ChangeWildIndex2 = new List<int>();                               //有超级大的图片列表里的起始列数
    private List<int> m_ChangeWildRow = new List<int>();                                  //有超级大的图片列表里的起始列数


    private List<int> m_BigRankWildIndex = new List<int>();                               // 有特殊大wild的listt

    public string M_RandomActivityType = string.Empty;
    public bool RandomActivityOnce = true;
    public List<string> NoSpeedUp = new List<string>();

    private XmlDocument m_xmlDoc = new XmlDocument();                                     //XML文档表示,这里是统一的关卡文档.

    /// <summary>
    /// Rebuilt from the mission's comma-separated icon string on each F_InitSlots call, keeping the
    /// order of the string.
    /// </summary>
    private List<int> m_iconStyle = new List<int>();                                      //图标类型，对应关卡的图片.
    public Dictionary<int, int> m_AddIconDList = new Dictionary<int, int>();      //关卡加的多余的图

    private List<int> m_SlotsIconNumLow = new List<int>();                              //底层图标第几个
    private List<int> m_SlotsIconNumHigh = new List<int>();                             //表层图标第几个
    private List<string> m_AddIconOnce = new List<string>();                              //额外加的多余的图背景，详细见config公共配置
    private string m_addIconBgDown = string.Empty;

    private List<int> m_SellectFreeSpinIndex = new List<int>();                              //免费游戏选择一个用配置选择的情况下，icon的索引
    private List<int> m_SellectFreeSpinBonus = new List<int>();                              //免费游戏选择一个用配置选择的情况下，可以显示的bonus脉冲金额
    private List<int> m_SellectFreeSpinNum = new List<int>();                              //免费游戏选择一个用配置选择的情况下，可以选择的免费次数

    private int MutilNum = 1;

    private Dictionary<string, string[]> changeMultWildFreePosDic = new Dictionary<string, string[]>();

    private List<int> m_RewardBoxAnim = new List<int>();
    private List<int> m_RewardIconAnim = new List<int>();
    private List<int> m_RewardIconAnimFather = new List<int>();
    private List<int> m_RewardLongIconAnim = new List<int>();
    private List<int> m_DiamondList = new List<int>();
    private string m_WalletIconBonus = string.Empty;
    private List<int> m_RevealList = new List<int>();
    private string m_RevealIconIndex = string.Empty;
    private List<string> m_MiddleBigIconList = new List<string>();
    private List<int> m_FreeSpinAddList = new List<int>();
    private List<int> m_HotSymbolPos = new List<int>();
    private List<int> m_PositionBonusPos = new List<int>();

    private List<string> m_ScattarExtraPos = new List<string>(); //free中extra位置
    private Dictionary<string, string> m_ScattarExtraNum = new Dictionary<string, string>(); //free中extra的次数

    private List<int> m_CompassWildEndPos = new List<int>();
    private List<int> m_TurntableScattarList = new List<int>();

    private List<int> m_NtoNWildStartPos = new List<int>();
    private List<int> m_NtoNWildEndPos = new List<int>();

    private Dictionary<int, int> m_OneJackPotPos = new Dictionary<int, int>();
    public List<long> m_JackPotOld = new List<long>();

    /// <summary>
    /// Starts at -1; SetSellectFreeSpin and SetSellectBonusAndSpin store the chosen index here.
    /// </summary>
    private int m_SendFreeSpinSelect = -1;
    private List<int> m_UseWildResult = new List<int>();


    public int ChWildNum67 = 1;
    public int ChWildNum75 = 1;

    public List<string> FreeSpinCopyTo = new List<string>();

    private string m_DropName = string.Empty;             //掉落东西的名字

    // 字段: panel内滑动条的最大设置倍数, 最大的行数,icon格数
    private int m_RowCount = 5;
    private int m_IconInRowCount = 5;
    private int m_AllIconCount = 15;

    //这个是第几行的数量
    private List<int> m_IconEachRow = new List<int>();
    private List<int> m_AddIconEachRow = new List<int>();

    // 字段: 每个图片的长宽
    private int m_RowPexL = 184;
    private int m_RowPexW = 184;
    // panel显示使用的时间
    private long m_TinyTinyWinTime = 1;
    private long m_TinyWinTime = 1;
    private long m_SmallSmallWinTime = 2;
    private long m_SmallWinTime = 2;
    private long m_MidMidWinTime = 3;
    private long m_MidWinTime = 3;

    //这个为全部图片的数组

    private Dictionary<int, List<string>> m_Imgs = new Dictionary<int, List<string>>();
    public string m_MutilHigh = string.Empty;

    // 用于转出飞图标类型的数量.

    private List<int> m_FlyRankNum = new List<int>();

    private string m_DailyBarScr = string.Empty;




    //赢的都漂亮(中奖图片坐标集合)
    public List<string> AllWinPos = new List<string>();

    public Dictionary<string, int> AlightIconPos = new Dictionary<string, int>();
    public Dictionary<int, string> JumpWildIconPos = new Dictionary<int, string>();
    public List<string> ExpandingRowListNext = new List<string>();
    public List<string> BigIconFlyPos = new List<string>();
    public List<string> ScatterSelectIcon = new List<string>();
    public List<string> GoldSelectIcon = new List<string>();

    //JackPot处理区.

    private Dictionary<int, SlotsMachineDB.JackPotData> m_JackPotData = new Dictionary<int, SlotsMachineDB.JackPotData>();
    private List<int> m_JackPotPosData = new List<int>();

    //dragons处理区.
    private Dictionary<int, SlotsMachineDB.DragonsData> m_DragonsData = new Dictionary<int, SlotsMachineDB.DragonsData>();
    private List<int> m_DragonsPosList = new List<int>();       // dragons本次存储坐标

    private Dictionary<int, int> m_ChangeIconList = new Dictionary<int, int>();         // 变大图标索引

    private int m_MutliWild = 1;               //bet 2倍后必出wild.

    private Dictionary<long, List<long>> m_SpinBonus = new Dictionary<long, List<long>>();

    private int m_RespinNum = -1;                      //总共重转的次数.

    private Dictionary<int, List<int>> m_RespinAnim = new Dictionary<int, List<int>>();    //RESPIN每次需要标的框

    //转盘需要排序的数组
    private List<int> m_FreeSpinTurnTimes = new List<int>();
    private List<int> m_FreeSpinTurnReSult = new List<int>();

    private List<int> m_DoubleGameOld = new List<int>();

    private bool oneBool = true;
    private bool twoBool = true;
    private bool threeBool = true;
    private bool fourBool = true;
    private bool fiveBool = true;

    public string HasCollectThreePlay = "0";

    private Dictionary<int, SlotsMachineDB.LongIcon> m_CanShowLongIcon = new Dictionary<int, SlotsMachineDB.LongIcon>();

    private ChangeWild m_ChangeWildInfo = new ChangeWild();
    //和上面的ChangeWild完全一样 只有变color需要用到这里
    private ChangeWild m_ChangeWildInfo2 = new ChangeWild();

    private EM_BigAdminType m_BigIconAdminType;
    private int m_BigIconAdminIndex = 0;
    private Dictionary<int, string> m_BigIconAdminInfo = new Dictionary<int, string>();
    private List<int> m_BigIconAdminInfoKeys = new List<int>();
    private List<int> m_BigIconAdminIndexKeys = new List<int>();
    private int m_BigIconAdminIndexType = 0;
    private string m_BigIconAdminEffType = string.Empty;

    private CombBlock m_CombAnimInfo = new CombBlock();
    private bool m_IsPlayCombMovie = false;
    public EM_LockWildType V_LockWildType;
    //文件名
    private string m_DiamondBarName = string.Empty;
    private string m_DiamondPointName = string.Empty;
    private string m_DiamondBonusName = string.Empty;
    private string m_TurntableType = string.Empty;
    private string m_WildScattar = string.Empty;
    private string m_AlightName = string.Empty;
    private string m_AlightEffNum = "0";
    private string m_BigIconFlyName = string.Empty;
    private string m_BigIconFlyEffNum = "0";
    private string m_JumpWild = string.Empty;
    private string m_Respin = string.Empty;
    private string m_RespinLab = string.Empty;
    private string m_JackPotBarName = string.Empty;
    private string m_AllJackPotNmae = string.Empty;
    private string m_AllJackPotBonusType = string.Empty;
    private string m_TimeBarPlay = string.Empty;
    private string m_ALLTopCollectName = string.Empty;
    private string m_OneJackPotName = string.Empty;
    private List<int> m_DoubleJackPotIconList = new List<int>();
    /// <summary>
    /// RestAllFalgValue puts this back to -1, its starting value.
    /// </summary>
    private int m_SelectedDoubleJackPot = -1;
    private string m_DragonsBarName = string.Empty;
    private string m_DragonsAnimName = string.Empty;
    private string m_FreeSpinTurn = string.Empty;
    private string m_HotSymbol = string.Empty;
    private string m_PositionBonus = string.Empty;
    private string m_CompassWild = string.Empty;
    private string m_CompassWildNorth = string.Empty;
    private string m_NtoNWild = string.Empty;
    private string m_LineMultipe = string.Empty;
    private string m_pandaSpcType = string.Empty;
    private string m_FreeSpinChangeWild = string.Empty;
    private string m_New256 = string.Empty;
    private string m_Reveal = string.Empty;
    private string m_MiddleBigIcon = string.Empty;
    private List<string> m_MiddleBigIconAnimList = new List<string>();
    private string m_WildAnim = string.Empty;
    private string m_NoBonus = string.Empty;
    private string m_NewWildAnim = string.Empty;
    private int m_BeforeBigWinEff = -1;
    private string m_LockWildSound = string.Empty;
    private string m_BgTitle = string.Empty;
    private string m_BgTitleList = string.Empty;
    private string m_FreeSpinWildSound = string.Empty;
    private string m_HighIcon = string.Empty;
    private string m_HighIcon6 = string.Empty;
    private string m_BigAnim = string.Empty;
    private string m_LongAnimNew = string.Empty;
    private string m_LongAnimNew256 = string.Empty;
    private List<string> m_SlotIcon = new List<string>();

    private string m_BGAndSpinMusic = string.Empty;
    private List<string> m_MultiWild = new List<string>();

    private PlayTable m_PlayerTable = new PlayTable();

    private List<int> m_OldRandIcon = new List<int>();
    public string OnlySpinPlaySound = "false"; //只有快速spin的时候才开始播放声音

    public int FullScreenHeight = 1280; //二倍图的总高度


    public List<string> V_UnicornMagicManList = new List<string>();

    public float V_SpecShowTransparent = 1.0f;

    //专用解析出来锁wild的战士形象
    private string m_ShowSpecImgName = string.Empty;

    private int m_BigIconVideo = 2;
    public string V_CombMovie = string.Empty;
    public string V_CombMovieRim = string.Empty;
    public string V_AudioMovie = string.Empty;
    public string V_SlotsBackMovie = string.Empty;
    public List<int> V_LockWildIndex = new List<int>();
    public List<int> V_LockWildSoundList = new List<int>();
    public List<int> V_LockIconIndex = new List<int>();
    public List<int> V_LockIconSoundList = new List<int>();
    public string V_FreeNotLongIcon = string.Empty;
    public string V_NoWin = string.Empty;
    public string V_SpinBonus = string.Empty;
    public string V_SpinBonus2 = string.Empty;
    public string V_SpinBonusMain = string.Empty;
    public string V_SpinBonusAnim = string.Empty;
    public string V_SpinBonusBtn = string.Empty;
    public string V_FreeSpinStartBg = string.Empty;
    public string V_FreeSpinStartPosNum = string.Empty;
    public string V_FreeSpinStartPosButton = string.Empty;
    public string V_FreeSpinStartPosLab = string.Empty;
    public string V_FreeSpinEndBg = string.Empty;
    public string V_FreeSpinEndPosNum = string.Empty;
    public string V_FreeSpinEndPosCoin = string.Empty;
    public string V_FreeSpinEndPosButton = string.Empty;
    public string V_FreeSpinRetrigger = string.Empty;
    public string V_FreeSpinRetriggerNum = string.Empty;
    public string V_FreeSpinRetriggerClose = string.Empty;
    public string V_EnterSound = string.Empty;
    public string V_MiniGameType = string.Empty;
    public string V_Mulitiply = string.Empty;
    public string V_Clone = string.Empty;
    public string V_BoxAnimTypeNew = string.Empty;
    public string V_BGSound = string.Empty;
    public string V_BGFreeSound = string.Empty;
    public string V_FreeSpinResName = string.Empty;
    public string V_FreeSpinIconName = string.Empty;
    public string V_ScattarExtra = string.Empty;
    public string V_FreeSpinResNameEff = string.Empty;
    public string V_FreeSpinResNameEffOnce = string.Empty;
    public string V_FreeSpinResNameEffAfter = string.Empty;
    public string V_FreeSpinResNameEffOnceOld = string.Empty;
    public string V_MiniGameNameEffOnce = string.Empty;
    public string V_LongIconAniName = string.Empty;

    public string V_LongIconFreeSpinAniName = string.Empty;


    public string V_LoneIconIcon = string.Empty;
    public string V_StandWildPos = string.Empty;
    public string V_ZeroResName = string.Empty;
    public string V_OneResName = string.Empty;
    public string V_TwoResName = string.Empty;
    public string V_LoopResName = string.Empty;
    public string V_ZeroResName1 = string.Empty;
    public string V_OneResName1 = string.Empty;
    public string V_TwoResName1 = string.Empty;
    public string V_LoopResName1 = string.Empty;

    public List<int> V_StandWildIconIndex = new List<int>();

    /// <summary>
    /// RestAllFalgValue resets these two to an empty string and 1.
    /// </summary>
    public string V_StartStandWildPos = string.Empty;
    public int V_StandWildRate = 1;
    public string V_FreeSpinAniPos = string.Empty;
    public string V_SpeedUpAnimName = string.Empty;
    public string V_SpeedUpSoundName = string.Empty;
    public string V_SpeedFiveSoundName = string.Empty;
    public string V_FirstSpeedUpAnimName = string.Empty;
    public string V_FirstSpeedUpAnimName2 = string.Empty;
    public string V_FirstSpeedUpAnimNameNew = string.Empty;
    public string V_SpeedScattarNum = "0";
    public string V_NoBonusSpeed = string.Empty;
    public string V_SpeedUpType = string.Empty;

    public string V_BigRankWild = string.Empty;
    
    private List<string> m_HighIconX = new List<string>();
    // -----< 基类被重写的方法 >-----

    public SlotsMachineDB() {
    }

    /// <summary>
    /// 数据初始化.
    /// </summary>
    public override void F_InitData() {
    }

	/// <summary>
	/// Overrides the base check with an empty body, so calling it on this type does no work.
	/// </summary>
	protected override void CheckAllDataReal () {

	}

    /// <summary>
    /// 从服务器上获取本游戏实体的数据.
    /// </summary>
    public override void F_GetGameDataFromServer() {

    }

    /// <summary>
    /// 重置数据.
    /// </summary>
    public override void F_ReSetData() {
    }

    /// <summary>
    /// 初始化slots图片.
    /// </summary>
    /// <param name="Mission">Mission.</param>
    public void F_InitSlots(MissionDB.MissionInfo Mission) {
        // A null mission is logged and ignored before any state is reset, so the previous level's
        // data stays in place.
        if (Mission == null) {
            Debuger.Log("关卡空");
            return;
        }

        // Logged only after the null check, because it reads Mission.name.
        Debuger.Log("F_InitSlots:" + Mission.name);

        // The reset runs before the new mission is taken over, so flags are cleared even when the
        // same level is reloaded. m_IsStartFreeSpin and m_IsStartMiniGame are cleared here and
        // recomputed further down.
        RestAllFalgValue();

        // The stored mission is replaced when there is none or when the names differ. If a
        // different object with the same name arrives, the earlier object is kept and used for
        // every step below.
        if (m_NowMission == null) {
            m_NowMission = Mission;
        }else if(m_NowMission.name!=Mission.name){
            m_NowMission = Mission;
        }

        //设定个数.
        m_lineNum = m_ruleNum = m_NowMission.OpenRule;
        //设定倍数.
        CountUseBet();

        //picture type
        m_iconStyle.Clear();
        // The icon string is a comma-separated list of integers; for example "3,7,12" yields
        // m_iconStyle [3, 7, 12]. The list is cleared first so entries never pile up across loads.
        string[] temp = m_NowMission.icon.Split(',');
        // Entries are parsed in order. An empty or non-numeric item, such as one left by a
        // trailing comma, makes int.Parse throw FormatException. That stops the loop partway,
        // leaves m_iconStyle partly filled and skips the rest of initialization.
        for (int i = 0; i < temp.Length; i++) {
            m_iconStyle.Add(int.Parse(temp[i]));
        }
        //免费游戏开启
        if (m_NowMission.FreeTime > 0) {
            // FreeTime above 0 means free spins are still pending on this level; CountUseBet uses
            // the same test to keep the mission's saved bet.
            m_IsStartFreeSpin = true;
        } else {
            m_IsStartFreeSpin = false;
        }
        //mini game
        if (m_NowMission.MiniGame != 0) {
            // Any nonzero MiniGame value counts as a mini-game, whatever its sign.
            m_IsStartMiniGame = true;
        } else {
            m_IsStartMiniGame = false;
        }

        //初始cost需要的信息
        costNeedUseInfo();
        InitSlotsLine();
        ResetRewardLine();
        ReadSlotsConfig();   //读取doc这个关卡的图标信息，加载的图片资源

        initAllRow();  //关卡维数的变化：每一行的数量改变；二协力：去掉多于的图片
        stuffSlotsIcon2();

        ReadPlayTableConfig();  //读取doc里这个关卡的赔率表，还有线次数文本

    }

    public void costNeedUseInfo() {
        // Cost is line count times bet. m_lineNum is widened to long before the multiply, so the
        // product does not overflow int: 50 lines at bet 100000 gives 5000000.
        m_cost = m_lineNum * m_selMult;
        // The slotsInfoChange event carries null for both arguments, so listeners must read the
        // new values from this object. It fires on every call, even when the cost is unchanged.
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.slotsInfoChange, null, null);
    }

    /// <summary>
    /// 重置一些特殊的bool值
    /// </summary>
    public void RestAllFalgValue() {
        // Clears per-spin and per-level flags, win lists and end-of-free-spin totals. It leaves
        // the bet, cost, line counts and current mission untouched, so a caller that needs those
        // updated must do it separately.
        m_IfUseWild = false;
        m_IfUseCoin = false;

        m_IsStartFreeSpin = false;              //是否在免费游戏准备过程.
        m_IsEndFreeSpin = false;

        m_IsEndFreeSpin2 = false;

        m_IsStartMiniGame = false;

        m_IsMaxNumIconShow = false;          //免费游戏是否全部显示免费标志，没有退局后显示结束界面的行为

        // Each load starts with no reward recorded until a spin sets a result.
        m_SlotsResult = EM_RewardStyle.noReward;          //中奖的类型

        m_Speconce = false;
        m_lastWin = 0;

        m_FreeEndAllNum = 0;
        m_FreeEndWin = 0;

        m_winLine.Clear();                                  //中的线
        m_winPoint.Clear();                                 //中的红色点
        m_winNum.Clear();                                   //中的数量
        m_winLineList.Clear();                              //中奖的路线
        m_winLineBonus.Clear();

        m_speLine.Clear();                                  //特殊奖励的路线数量
        m_spePoint.Clear();                                 //特殊奖励
        m_spePos.Clear();                                 //特殊奖励位置

        CleanAllLockWild();
        CleanAllLockIcon();

        // The stand-wild start position and rate go back to empty and 1, so nothing from the last
        // level's stand-wild state remains.
        V_StartStandWildPos = string.Empty;
        V_StandWildRate = 1;

        if (m_SelectedDoubleJackPot != -1) {      //这个数值具体的意思见星星那里对这个数值的判断.
            m_SelectedDoubleJackPot = -1;     //星星关里点击了但是免费游戏开启了导致
        }

        m_IfTopFreeSpin = false;
        m_IfTopFiveOfAKind = false;
        m_IfTopBigWin = false;
        m_IfTopRace = false;
        m_IfTopLevel = false;
    }

    public void CountUseBet() {

        //遇到id等于4的新手关 注意保存下注不能进行更改
        if (m_NowMission.isNew == 4 || m_NowMission.isNew == 6 || m_NowMission.FreeTime > 0 || m_NowMission.IfRespin || m_NowMission.m_IfNewRespin || m_NowMission.SaveRespinBet.Count > 0 || m_NowMission.IfFreeSel || m_NowMission.HasMedusaRespin) {    //如果是新手关且appsetting中配置为1时下注为备注好的下注.
            m_selMult = m_NowMission.LastUseBet;        //最后的一次下注.

            // Setting the play bet here keeps m_LvDB's bet in step with m_selMult.
            m_ControlMgr.m_DBMgr.m_LvDB.F_SetPlayUseBet(m_selMult);      //当新手关的时候重新设置可以玩的bet.
        } else {
            // A non-empty NewBet together with a nonzero LastUseBet2 selects LastUseBet2; a
            // LastUseBet2 of 0 counts as no saved value.
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.NewBet != string.Empty && m_NowMission.LastUseBet2 != 0) {
                m_selMult = m_NowMission.LastUseBet2;
            } else {
                // The stored per-level bet comes back as a float. 0 or less means none is stored,
                // and a positive value is truncated when cast to long, so 250.9 becomes 250.
                float temp = m_ControlMgr.m_DBMgr.m_SettingDB.F_GetMissionUseBet(0);     //得到到这一关的最后的bet

                if (temp > 0) {
                    // A stored bet above the current maximum falls back to LastUseBet. With a
                    // maximum of 2000, a stored 5000 gives LastUseBet, while a stored 1500 is used
                    // as it is.
                    if (temp > m_ControlMgr.m_DBMgr.m_LvDB.F_GetCanUseMaxBet()) {
                        m_selMult = m_NowMission.LastUseBet;
                        m_ControlMgr.m_DBMgr.m_LvDB.F_SetPlayUseBet(m_selMult);      //当新手关的时候重新设置可以玩的bet.
                    } else {
                        m_selMult = (long)temp;

                        m_ControlMgr.m_DBMgr.m_LvDB.F_SetPlayUseBet(m_selMult);
                    }
                } else {              //默认为最后的一次下注.
                    // A missing stored bet also falls back to the mission's LastUseBet and pushes
                    // it to m_LvDB.
                    m_selMult = m_NowMission.LastUseBet;

                    m_ControlMgr.m_DBMgr.m_LvDB.F_SetPlayUseBet(m_selMult);      //当新手关的时候重新设置可以玩的bet.
                }
            }
        }


        // This check runs after every branch above. SaveRespinBet.Count > 0 already sent the
        // mission through the first branch, so a mission with FreeTime 0, no free select and
        // SaveRespinBet ["500"] first gets LastUseBet and then 500 here. long.Parse throws on a
        // non-numeric first entry.
        if (m_NowMission.FreeTime <= 0 && !m_NowMission.IfFreeSel && m_NowMission.SaveRespinBet.Count > 0) {   //这个的意思是如果最近一次不是以respin的时候
            m_selMult = long.Parse(m_NowMission.SaveRespinBet[0]);

            m_ControlMgr.m_DBMgr.m_LvDB.F_SetPlayUseBet(m_selMult);
        }
    }

    //设置选择免费游戏的方式.
    public void SetSellectFreeSpin(int FreeSpinNum) {
        // FreeSpinNum is an index into m_SellectFreeSpinNumOne, not a spin count: with [10, 15,
        // 20] and index 1, both FreeAll and FreeTime become 15. An index outside that collection
        // throws. The chosen index is kept in m_SendFreeSpinSelect, and the free-spin bonus total
        // restarts at 0.
        m_SendFreeSpinSelect = FreeSpinNum;

        m_IsStartFreeSpin = true;

        m_NowMission.FreeAll = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.m_SellectFreeSpinNumOne[FreeSpinNum];
        // FreeAll and FreeTime get the same value, so the free game starts with all selected spins
        // still remaining.
        m_NowMission.FreeTime = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.m_SellectFreeSpinNumOne[FreeSpinNum];
        m_NowMission.FreeBonusAll = 0;
    }

    /// <summary>
    /// 转盘触发免费游戏的情况.
    /// </summary>
    /// <param name="FreeSpinNum">Free spin number.</param>
    public void SetTurnTableFreeSpin(int FreeSpinNum) {
        // Here the argument is the spin count itself, so 8 gives FreeAll and FreeTime of 8. Unlike
        // the selection setters, it leaves m_IsStartFreeSpin and m_SendFreeSpinSelect as they are.
        m_NowMission.FreeAll = FreeSpinNum;
        m_NowMission.FreeTime = FreeSpinNum;
        m_NowMission.FreeBonusAll = 0;
    }

    public void SetSellectBonusAndSpin(int FreeBonusALLNum, int FreeSpinNum) {
        // Performs the same index lookup, flag change and FreeBonusAll reset as
        // SetSellectFreeSpin; the index picks the spin count from m_SellectFreeSpinNumOne.
        m_SendFreeSpinSelect = FreeSpinNum;

        m_IsStartFreeSpin = true;

        m_NowMission.FreeAll = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.m_SellectFreeSpinNumOne[FreeSpinNum];
        m_NowMission.FreeTime = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.m_SellectFreeSpinNumOne[FreeSpinNum];
        m_NowMission.FreeBonusAll = 0;
    }

    public void IAllJackPotValue() { }
}
