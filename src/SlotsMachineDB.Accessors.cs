using System.Collections;
using System.Collections.Generic;
using System.Xml;

// The accessors and helpers that the other pieces and the rest of the game use on the slots data.
public partial class SlotsMachineDB : DataBase {
    // Set while the one-jackpot bar plays its jackpot; the spin request waits for it.
    public bool allJackPotPlaying = false;
    // Set when a spin reply moves the one-jackpot collect counter; the bar clears it after its
    // collect animation, and the spin request waits until then.
    public bool jackPotCollectFlag = false;

    // -----< accessors over the fields of SlotsMachineDB.cs >-----

    public string V_ALLTopCollectName {
        get {
            return m_ALLTopCollectName;
        }
    }

    public Dictionary<int, int> V_AddIconDList {
        get {
            return m_AddIconDList;
        }
    }

    public List<int> V_AddIconEachRow {
        get {
            return m_AddIconEachRow;
        }
    }

    public int V_AddPropType {
        get {
            return m_AddPropType;
        }
    }

    public int V_AddPropValue {
        get {
            return m_AddPropValue;
        }
    }

    public string V_AlightEffNum {
        get {
            return m_AlightEffNum;
        }
    }

    public string V_AlightName {
        get {
            return m_AlightName;
        }
    }

    public int V_AllIconCount {
        get {
            return m_AllIconCount;
        }
    }

    public string V_AllJackPotBonusType {
        get {
            return m_AllJackPotBonusType;
        }
    }

    public int V_AutoSpinNum {
        get {
            return m_AutoSpinNum;
        }
        set {
            m_AutoSpinNum = value;
        }
    }

    public string V_BGAndSpinMusic {
        get {
            return m_BGAndSpinMusic;
        }
    }

    public int V_BeforeBigWinEff {
        get {
            return m_BeforeBigWinEff;
        }
    }

    public string V_BgTitle {
        get {
            return m_BgTitle;
        }
    }

    public string V_BigAnim {
        get {
            return m_BigAnim;
        }
    }

    public int V_BigIconAdminIndex {
        get {
            return m_BigIconAdminIndex;
        }
    }

    public string V_BigIconFlyEffNum {
        get {
            return m_BigIconFlyEffNum;
        }
    }

    public int V_BigIconVideo {
        get {
            return m_BigIconVideo;
        }
    }

    public List<int> V_ChangeWildIndex {
        get {
            return m_ChangeWildIndex;
        }
    }

    public List<int> V_ChangeWildRow {
        get {
            return m_ChangeWildRow;
        }
    }

    public string V_CompassWild {
        get {
            return m_CompassWild;
        }
    }

    public long V_DailyBarBonusAll {
        get {
            return m_DailyBarBonusAll;
        }
        set {
            m_DailyBarBonusAll = value;
        }
    }

    public string V_DiamondBarName {
        get {
            return m_DiamondBarName;
        }
    }

    public string V_DiamondBonusName {
        get {
            return m_DiamondBonusName;
        }
    }

    public long V_DoubleGameValue {
        get {
            return m_DoubleGameValue;
        }
        set {
            m_DoubleGameValue = value;
        }
    }

    public List<int> V_DoubleJackPotIconList {
        get {
            return m_DoubleJackPotIconList;
        }
    }

    public int V_Dragon1Num {
        get {
            return m_Dragon1Num;
        }
    }

    public int V_Dragon2Num {
        get {
            return m_Dragon2Num;
        }
    }

    public int V_Dragon3Num {
        get {
            return m_Dragon3Num;
        }
    }

    public int V_Dragon4Num {
        get {
            return m_Dragon4Num;
        }
    }

    public string V_DragonsAnimName {
        get {
            return m_DragonsAnimName;
        }
    }

    public string V_DragonsBarName {
        get {
            return m_DragonsBarName;
        }
    }

    public string V_DropName {
        get {
            return m_DropName;
        }
    }

    public List<int> V_FlyRankNum {
        get {
            return m_FlyRankNum;
        }
    }

    public int V_FlyWildRankNum {
        get {
            return m_FlyWildRankNum;
        }
    }

    public int V_FreeBet {
        get {
            return m_FreeBet;
        }
        set {
            m_FreeBet = value;
        }
    }

    public List<int> V_FreeSpinAddList {
        get {
            return m_FreeSpinAddList;
        }
    }

    public int V_FreeSpinAddNum {
        get {
            return m_FreeSpinAddNum;
        }
    }

    public int V_FreeSpinBigWild {
        get {
            return m_FreeSpinBigWild;
        }
    }

    public string V_FreeSpinChangeWild {
        get {
            return m_FreeSpinChangeWild;
        }
    }

    public int V_FreeSpinSelectEffType {
        get {
            return m_FreeSpinSelectEffType;
        }
    }

    public int V_FreeSpinSelectType {
        get {
            return m_FreeSpinSelectType;
        }
    }

    public string V_FreeSpinTurn {
        get {
            return m_FreeSpinTurn;
        }
    }

    public string V_FreespinWildSound {
        get {
            return m_FreeSpinWildSound;
        }
    }

    public string V_HighIcon {
        get {
            return m_HighIcon;
        }
    }

    public string V_HighIcon6 {
        get {
            return m_HighIcon6;
        }
    }

    public List<string> V_HighIconX {
        get {
            return m_HighIconX;
        }
    }

    public string V_HotSymbol {
        get {
            return m_HotSymbol;
        }
    }

    public int V_HotSymbolTime {
        get {
            return m_HotSymbolTime;
        }
    }

    public float V_HotSymbolBonusPer {
        get {
            return m_HotSymbolBonusPer;
        }
    }

    public int V_HotSymbolIcon {
        get {
            return m_HotSymbolIcon;
        }
    }

    public int V_IconColl {
        get {
            return m_IconColl;
        }
    }

    public List<int> V_IconEachRow {
        get {
            return m_IconEachRow;
        }
    }

    public int V_IconNowNum {
        get {
            return m_IconNowNum;
        }
    }

    public int V_IconFullNum {
        get {
            return m_IconFullNum;
        }
    }

    public int V_IconFullNumOld {
        get {
            return m_IconFullNumOld;
        }
    }

    public bool V_IfCompassWild {
        get {
            return m_IfCompassWild;
        }
        set {
            m_IfCompassWild = value;
        }
    }

    public bool V_IfDoubleGame {
        get {
            return m_IfDoubleGame;
        }
        set {
            m_IfDoubleGame = value;
        }
    }

    public bool V_IfDropCollect {
        get {
            return m_IfDropCollect;
        }
        set {
            m_IfDropCollect = value;
        }
    }

    public int V_IfFirstTop {
        get {
            return m_IfFirstTop;
        }
        set {
            m_IfFirstTop = value;
        }
    }

    public bool V_IfFreeSpinAdd {
        get {
            return m_IfFreeSpinAdd;
        }
    }

    public bool V_IfFreeSpinTurn {
        get {
            return m_IfFreeSpinTurn;
        }
        set {
            m_IfFreeSpinTurn = value;
        }
    }

    public int V_FreeSpinTurnTime {
        get {
            return m_FreeSpinTurnTime;
        }
    }

    public List<int> V_FreeSpinTurnTimes {
        get {
            return m_FreeSpinTurnTimes;
        }
    }

    public List<int> V_FreeSpinTurnReSult {
        get {
            return m_FreeSpinTurnReSult;
        }
    }

    public bool V_IfGetDiamond {
        get {
            return m_IfGetDiamond;
        }
        set {
            m_IfGetDiamond = value;
        }
    }

    public bool V_IfGetDiamondBonus {
        get {
            return m_IfGetDiamondBonus;
        }
        set {
            m_IfGetDiamondBonus = value;
        }
    }

    public bool V_IfGetDiamondBonus2 {
        get {
            return m_IfGetDiamondBonus2;
        }
        set {
            m_IfGetDiamondBonus2 = value;
        }
    }

    public bool V_IfGuidProp {
        get {
            return m_IfGuidProp;
        }
    }

    public bool V_IfHotSymbolOnce {
        get {
            return m_IfHotSymbolOnce;
        }
        set {
            m_IfHotSymbolOnce = value;
        }
    }

    public bool V_IfMiddleBigIcon {
        get {
            return m_IfMiddleBigIcon;
        }
        set {
            m_IfMiddleBigIcon = value;
        }
    }

    public bool V_IfMiddleBigIconEvent {
        get {
            return m_IfMiddleBigIconEvent;
        }
    }

    public bool V_IfNtoNWild {
        get {
            return m_IfNtoNWild;
        }
        set {
            m_IfNtoNWild = value;
        }
    }

    public bool V_IfOneJackPotBonus {
        get {
            return m_IfOneJackPotBonus;
        }
        set {
            m_IfOneJackPotBonus = value;
        }
    }

    public bool V_IfOneJackPotCollect {
        get {
            return m_IfOneJackPotCollect;
        }
        set {
            m_IfOneJackPotCollect = value;
        }
    }

    public bool V_IfPositionBonusOnce {
        get {
            return m_IfPositionBonusOnce;
        }
        set {
            m_IfPositionBonusOnce = value;
        }
    }

    public bool V_IfRespin {
        get {
            return m_IfRespin;
        }
        set {
            m_IfRespin = value;
        }
    }

    public bool V_IfReveal {
        get {
            return m_IfReveal;
        }
        set {
            m_IfReveal = value;
        }
    }

    public bool V_IfStartAddProp {
        get {
            return m_IfStartAddProp;
        }
        set {
            m_IfStartAddProp = value;
        }
    }

    public bool V_IfTopBigWin {
        get {
            return m_IfTopBigWin;
        }
        set {
            m_IfTopBigWin = value;
        }
    }

    public bool V_IfTopFreeSpin {
        get {
            return m_IfTopFreeSpin;
        }
        set {
            m_IfTopFreeSpin = value;
        }
    }

    public bool V_IfTopLevel {
        get {
            return m_IfTopLevel;
        }
        set {
            m_IfTopLevel = value;
        }
    }

    public bool V_IfTopRace {
        get {
            return m_IfTopRace;
        }
        set {
            m_IfTopRace = value;
        }
    }

    public bool V_IfTurntableFreeSpin {
        get {
            return m_IfTurntableFreeSpin;
        }
        set {
            m_IfTurntableFreeSpin = value;
        }
    }

    public bool V_IfTurntableScattar {
        get {
            return m_IfTurntableScattar;
        }
        set {
            m_IfTurntableScattar = value;
        }
    }

    public bool V_IfWildProp {
        get {
            return m_IfWildProp;
        }
        set {
            m_IfWildProp = value;
        }
    }

    public bool V_InFreeSpin {
        get {
            return m_InFreeSpin;
        }
    }

    public bool V_IsNewFreeSpin {
        get {
            return m_IsNewFreeSpin;
        }
    }

    public bool V_IsNewFreeSpin2 {
        get {
            return m_IsNewFreeSpin2;
        }
    }

    public bool V_IsSellectFreeSpin {
        get {
            return m_IsSellectFreeSpin;
        }
        set {
            m_IsSellectFreeSpin = value;
        }
    }

    public bool V_IsStartFreeSpin {
        get {
            return m_IsStartFreeSpin;
        }
    }

    public string V_JackPotBarName {
        get {
            return m_JackPotBarName;
        }
    }

    public List<long> V_JackPotOld {
        get {
            return m_JackPotOld;
        }
    }

    public string V_JumpWild {
        get {
            return m_JumpWild;
        }
    }

    public bool V_KillTBbiankuang {
        get {
            return m_KillTBbiankuang;
        }
    }

    public long V_LastWin {
        get {
            return m_lastWin;
        }
        set {
            m_lastWin = value;
        }
    }

    public string V_LineMultipe {
        get {
            return m_LineMultipe;
        }
    }

    public string V_LockWildSound {
        get {
            return m_LockWildSound;
        }
    }

    public string V_LongAnimNew {
        get {
            return m_LongAnimNew;
        }
    }

    public string V_LongAnimNew256 {
        get {
            return m_LongAnimNew256;
        }
    }

    public long V_MidMidWinTime {
        get {
            return m_MidMidWinTime;
        }
        set {
            m_MidMidWinTime = value;
        }
    }

    public long V_MidWinTime {
        get {
            return m_MidWinTime;
        }
        set {
            m_MidWinTime = value;
        }
    }

    public string V_MiddleBigIcon {
        get {
            return m_MiddleBigIcon;
        }
    }

    public bool V_MoneyNotEnough {
        get {
            return m_MoneyNotEnough;
        }
        set {
            m_MoneyNotEnough = value;
        }
    }

    public List<string> V_MultiWild {
        get {
            return m_MultiWild;
        }
    }

    public int V_Multiply {
        get {
            return m_Multiply;
        }
    }

    public string V_MutilHigh {
        get {
            return m_MutilHigh;
        }
    }

    public int V_MutilNum {
        get {
            return MutilNum;
        }
        set {
            MutilNum = value;
        }
    }

    public int V_MutliHighValue {
        get {
            return m_MutliHighValue;
        }
    }

    public string V_New256 {
        get {
            return m_New256;
        }
    }

    public string V_NewWildAnim {
        get {
            return m_NewWildAnim;
        }
    }

    public string V_NoBonus {
        get {
            return m_NoBonus;
        }
    }

    public string V_NtoNWild {
        get {
            return m_NtoNWild;
        }
    }

    public bool V_OnceSingleWILD {
        get {
            return m_OnceSingleWILD;
        }
    }

    public bool V_OneJackPotAnim {
        get {
            return m_OneJackPotAnim;
        }
    }

    public int V_OneJackPotBonusType {
        get {
            return m_OneJackPotBonusType;
        }
    }

    public long V_OneJackPotBonusValue {
        get {
            return m_OneJackPotBonusValue;
        }
    }

    public string V_OneJackPotName {
        get {
            return m_OneJackPotName;
        }
    }

    public Dictionary<int, int> V_OneJackPotPos {
        get {
            return m_OneJackPotPos;
        }
    }

    public int V_OneJackPotType {
        get {
            return m_OneJackPotType;
        }
    }

    public string V_PandaSpcType {
        get {
            return m_pandaSpcType;
        }
    }

    public string V_PositionBonus {
        get {
            return m_PositionBonus;
        }
    }

    public float V_PositionBonusBonusOne {
        get {
            return m_PositionBonusBonusOne;
        }
    }

    public List<int> V_PositionBonusPos {
        get {
            return m_PositionBonusPos;
        }
    }

    public string V_Respin {
        get {
            return m_Respin;
        }
    }

    public int V_RespinAll {
        get {
            return m_RespinAll;
        }
        set {
            m_RespinAll = value;
        }
    }

    public Dictionary<int, List<int>> V_RespinAnim {
        get {
            return m_RespinAnim;
        }
    }

    public string V_RespinLab {
        get {
            return m_RespinLab;
        }
    }

    public int V_RespinNum {
        get {
            return m_RespinNum;
        }
        set {
            m_RespinNum = value;
        }
    }

    public string V_Reveal {
        get {
            return m_Reveal;
        }
    }

    public List<int> V_RewardBoxAnim {
        get {
            return m_RewardBoxAnim;
        }
    }

    public List<int> V_RewardIconAnim {
        get {
            return m_RewardIconAnim;
        }
    }

    public List<int> V_RewardIconAnimFather {
        get {
            return m_RewardIconAnimFather;
        }
    }

    public List<int> V_RewardLongIconAnim {
        get {
            return m_RewardLongIconAnim;
        }
    }

    public int V_RowCount {
        get {
            return m_RowCount;
        }
    }

    public int V_RowPexL {
        get {
            return m_RowPexL;
        }
    }

    public int V_RowPexW {
        get {
            return m_RowPexW;
        }
    }

    public Dictionary<string, string> V_ScattarExtraNum {
        get {
            return m_ScattarExtraNum;
        }
    }

    public List<string> V_ScattarExtraPos {
        get {
            return m_ScattarExtraPos;
        }
    }

    public long V_SelMult {
        get {
            return m_selMult;
        }
    }

    public int V_SelectedDoubleJackPot {
        get {
            return m_SelectedDoubleJackPot;
        }
        set {
            m_SelectedDoubleJackPot = value;
        }
    }

    public bool V_SendCoinWithoutBuy {
        get {
            return m_SendCoinWithoutBuy;
        }
        set {
            m_SendCoinWithoutBuy = value;
        }
    }

    public List<string> V_SlotIcon {
        get {
            return m_SlotIcon;
        }
    }

    public EM_SlotPanelType V_SlotPanel {
        get {
            return m_SlotPanel;
        }
    }

    public List<int> V_SlotsIconNumHigh {
        get {
            return m_SlotsIconNumHigh;
        }
    }

    public List<int> V_SlotsIconNumLow {
        get {
            return m_SlotsIconNumLow;
        }
    }

    public long V_SmallSmallWinTime {
        get {
            return m_SmallSmallWinTime;
        }
        set {
            m_SmallSmallWinTime = value;
        }
    }

    public long V_SmallWinTime {
        get {
            return m_SmallWinTime;
        }
        set {
            m_SmallWinTime = value;
        }
    }

    public bool V_Speconce {
        get {
            return m_Speconce;
        }
        set {
            m_Speconce = value;
        }
    }

    public bool V_SpinInFreeSpin {
        get {
            return m_SpinInFreeSpin;
        }
        set {
            m_SpinInFreeSpin = value;
        }
    }

    public int V_TimeBarAll {
        get {
            return m_TimeBarAll;
        }
    }

    public int V_TimeBarBonusAll {
        get {
            return m_TimeBarBonusAll;
        }
        set {
            m_TimeBarBonusAll = value;
        }
    }

    public int V_TimeBarBonusC {
        get {
            return m_TimeBarBonusC;
        }
    }

    public int V_TimeBarBonusT {
        get {
            return m_TimeBarBonusT;
        }
    }

    public int V_TimeBarGo {
        get {
            return m_TimeBarGo;
        }
        set {
            m_TimeBarGo = value;
        }
    }

    public string V_TimeBarPlay {
        get {
            return m_TimeBarPlay;
        }
    }

    public int V_TimeBarTime {
        get {
            return m_TimeBarTime;
        }
        set {
            m_TimeBarTime = value;
        }
    }

    public int V_TimeBarType {
        get {
            return m_TimeBarType;
        }
    }

    public long V_TinyTinyWinTime {
        get {
            return m_TinyTinyWinTime;
        }
        set {
            m_TinyTinyWinTime = value;
        }
    }

    public long V_TinyWinTime {
        get {
            return m_TinyWinTime;
        }
        set {
            m_TinyWinTime = value;
        }
    }

    public int V_TurntableScattarResult {
        get {
            return m_TurntableScattarResult;
        }
    }

    public string V_TurntableType {
        get {
            return m_TurntableType;
        }
    }

    public int V_UseDoubleCoinResult {
        get {
            return m_UseDoubleCoinResult;
        }
    }

    public List<int> V_UseWildResult {
        get {
            return m_UseWildResult;
        }
    }

    public string V_WildAnim {
        get {
            return m_WildAnim;
        }
    }

    public bool V_WildFreeSpin {
        get {
            return m_WildFreeSpin;
        }
    }

    public string V_addIconBgDown {
        get {
            return m_addIconBgDown;
        }
    }

    public Dictionary<long, List<long>> v_SpinBonus {
        get {
            return m_SpinBonus;
        }
    }

    public int v_SpinBonusNum {
        get {
            return m_SpinBonusNum;
        }
    }

    // -----< accessors whose value has another name or is worked out >-----

    /// <summary>
    /// Free spins still to play; the mission keeps the count (FreeTime) that the spin reply sets.
    /// </summary>
    public int V_FreeSpinNum {
        get {
            return m_NowMission.FreeTime;
        }
    }

    /// <summary>
    /// Free spins of the whole round, kept on the mission (FreeAll).
    /// </summary>
    public int V_FreeSpinAll {
        get {
            return m_NowMission.FreeAll;
        }
        set {
            m_NowMission.FreeAll = value;
        }
    }

    /// <summary>
    /// Coins won in the free-spin round so far, kept on the mission (FreeBonusAll).
    /// </summary>
    public long V_FreeSpinBonusAll {
        get {
            return m_NowMission.FreeBonusAll;
        }
    }

    /// <summary>
    /// Free spins the last reply awarded ("newfree").
    /// </summary>
    public int V_NewFreeSpin {
        get {
            return m_FreeNewNum;
        }
    }

    /// <summary>
    /// The same new-free-spin flag that the reply parser tests against the counts in the same way
    /// (SlotsMachineDB.SpinResult.cs, "freerst"); there is no third flag of its own.
    /// </summary>
    public bool V_IsNewFreeSpin3 {
        get {
            return m_IsNewFreeSpin2;
        }
    }

    public bool V_FirstEndFreeSpin {
        get {
            return m_IsEndFreeSpin;
        }
        set {
            m_IsEndFreeSpin = value;
        }
    }

    public bool V_FirstEndFreeSpin2 {
        get {
            return m_IsEndFreeSpin2;
        }
    }

    public bool V_IsLeftMiniGame {
        get {
            return m_IsStartMiniGame;
        }
    }

    public bool V_NotEnoughMoney {
        get {
            return m_IsMoneyNotCanSpin;
        }
    }

    public bool V_JackPotValue {
        get {
            return m_IsJackPot;
        }
        set {
            m_IsJackPot = value;
        }
    }

    public bool V_DragonsValue {
        get {
            return m_IsDragons;
        }
        set {
            m_IsDragons = value;
        }
    }

    /// <summary>
    /// The cost of one spin: lines times bet.
    /// </summary>
    public long V_PlayCost {
        get {
            return m_cost;
        }
    }

    public EM_RewardStyle V_RewardStyle {
        get {
            return m_SlotsResult;
        }
        set {
            m_SlotsResult = value;
        }
    }

    /// <summary>
    /// Number of line wins of the last reply.
    /// </summary>
    public int V_WinRuleNum {
        get {
            return m_winLine.Count;
        }
    }

    /// <summary>
    /// Number of special wins of the last reply.
    /// </summary>
    public int V_SpeWinNum {
        get {
            return m_speLine.Count;
        }
    }

    public string V_SpecShowImg {
        get {
            return m_ShowSpecImgName;
        }
        set {
            m_ShowSpecImgName = value;
        }
    }

    public string V_ALLjackPotName {
        get {
            return m_AllJackPotNmae;
        }
    }

    public string V_BigIconFly {
        get {
            return m_BigIconFlyName;
        }
    }

    public EM_IconBlockType V_IconBlock {
        get {
            return m_BlockType;
        }
    }

    public int V_BlockStartIconIndex {
        get {
            return m_BlockIconIndex;
        }
    }

    public Dictionary<int, int> V_ChangeIcon {
        get {
            return m_ChangeIconList;
        }
    }

    public ChangeWild V_ChangeWildConfig {
        get {
            return m_ChangeWildInfo;
        }
    }

    public CombBlock V_CombBlockInfo {
        get {
            return m_CombAnimInfo;
        }
    }

    public Dictionary<int, LongIcon> V_LongIconConfig {
        get {
            return m_CanShowLongIcon;
        }
    }

    public Dictionary<string, string[]> ChangeMultWildFreePosDic {
        get {
            return changeMultWildFreePosDic;
        }
    }

    public int v_MutilWild {
        get {
            return m_MutliWild;
        }
    }

    // The reply only ever sets these; SlotsWinLineMgr tests each once per pass of its feature
    // chain and calls the chain again when the feature is over, so reading one clears it, as
    // SettingDB.V_NeedShowRate does.

    public bool V_IsNeedChangeWild {
        get {
            if (m_IsChangeWild) {
                m_IsChangeWild = false;
                return true;
            }
            return false;
        }
    }

    public bool V_IsNeedChangeWild2 {
        get {
            if (m_IsChangeWild2) {
                m_IsChangeWild2 = false;
                return true;
            }
            return false;
        }
    }

    public bool V_IsNeedBigRankWild {
        get {
            if (m_IsBigRankWild) {
                m_IsBigRankWild = false;
                return true;
            }
            return false;
        }
    }

    public bool V_PlayCombMovie {
        get {
            if (m_IsPlayCombMovie) {
                m_IsPlayCombMovie = false;
                return true;
            }
            return false;
        }
    }

    public bool V_IsMaxIconShow {
        get {
            if (m_IsMaxNumIconShow) {
                m_IsMaxNumIconShow = false;
                return true;
            }
            return false;
        }
    }

    public EM_BigAdminType V_BigIconAdminType {
        get {
            EM_BigAdminType bigAdminType = m_BigIconAdminType;
            m_BigIconAdminType = EM_BigAdminType.None;
            return bigAdminType;
        }
    }

    // -----< level set-up >-----

    /// <summary>
    /// The winning positions of the last result are forgotten before a level starts and before
    /// each spin is asked for; the reply adds the positions of its winning lines again.
    /// </summary>
    private void InitSlotsLine() {
        AllWinPos.Clear();
    }

    /// <summary>
    /// The frames and icon animations shown for the last result are forgotten when a new result
    /// comes in, as SlotsWinLineMgr does when it resets its display.
    /// </summary>
    private void ResetRewardLine() {
        m_RewardBoxAnim.Clear();
        m_RewardIconAnim.Clear();
        m_RewardIconAnimFather.Clear();
        m_RewardLongIconAnim.Clear();
    }

    /// <summary>
    /// Sets the reels of the level's panel: the icons of each reel, the first position of each
    /// reel (positions are counted reel by reel from the bottom cell), the cell size and the strip
    /// of each reel, and builds the reward positions for the same layout. The layouts are those of
    /// RewardInfoConfig.F_InitIconPos: 0 five reels of 3, 1 five reels of 4, 3 reels of
    /// 3-4-5-4-3 and 4 five reels of 3 again, the only one left for ThreeThreeThree.
    /// </summary>
    private void initAllRow() {
        int layout;
        m_IconEachRow.Clear();
        if (m_SlotPanel == EM_SlotPanelType.FourToFive) {
            layout = 1;
            m_IconEachRow.AddRange(new int[] { 4, 4, 4, 4, 4 });
            m_RowPexW = 138;
        } else if (m_SlotPanel == EM_SlotPanelType.ThreeFourFiveFourThree) {
            layout = 3;
            m_IconEachRow.AddRange(new int[] { 3, 4, 5, 4, 3 });
            m_RowPexW = 110;
        } else {
            layout = m_SlotPanel == EM_SlotPanelType.ThreeThreeThree ? 4 : 0;
            m_IconEachRow.AddRange(new int[] { 3, 3, 3, 3, 3 });
            m_RowPexW = 184;
        }
        m_RowPexL = 184;
        m_RowCount = m_IconEachRow.Count;

        m_AddIconEachRow.Clear();
        m_Imgs.Clear();
        m_AllIconCount = 0;
        for (int i = 0; i < m_RowCount; i++) {
            m_AddIconEachRow.Add(m_AllIconCount);
            m_AllIconCount += m_IconEachRow[i];
            m_Imgs.Add(i, new List<string>());
        }

        m_ControlMgr.m_DBMgr.m_RewardConfig.F_InitIconPos(layout);
    }

    /// <summary>
    /// Fills the board with random icons, as the reels show before the first result and after a
    /// failed spin, and sets their depths and long icons as a reply's icons do.
    /// </summary>
    private void stuffSlotsIcon2() {
        m_slotsIcon.Clear();
        for (int row = 0; row < m_RowCount; row++) {
            for (int i = 0; i < m_IconEachRow[row]; i++) {
                m_slotsIcon.Add(F_GetRandomSlotsIcon(row, i));
            }
        }

        m_AddIconDList.Clear();
        m_AddIconOnce.Clear();
        for (int i = 0; i < m_slotsIcon.Count; i++) {
            CheckAddIcon(i);
        }
        CheckSpecAndShow2();
    }

    /// <summary>
    /// Reads the pay table page of the level (element PlayTable, attributes named as the fields
    /// of PlayTable) from the document that ReadSlotsConfig loaded; with no SlotsSet that is the
    /// document read before it.
    /// </summary>
    private void ReadPlayTableConfig() {
        m_PlayerTable = new PlayTable();
        XmlNode node = m_xmlDoc.SelectSingleNode("root/PlayTable");
        if (node == null) {
            return;
        }
        m_PlayerTable.Left = GetAttributeValue(node, "Left");
        m_PlayerTable.Right = GetAttributeValue(node, "Right");
        m_PlayerTable.End = GetAttributeValue(node, "End");
        m_PlayerTable.BG = GetAttributeValue(node, "BG");
        m_PlayerTable.BackGround = GetAttributeValue(node, "BackGround");
    }

    private string GetAttributeValue(XmlNode node, string name) {
        if (node.Attributes[name] != null) {
            return node.Attributes[name].Value;
        }
        return string.Empty;
    }

    /// <summary>
    /// A level without SlotsSet: every value ReadSlotsConfig reads goes back to the value it
    /// takes when its element is missing (the long icons and the rule image ReadSlotsConfig has
    /// already cleared).
    /// </summary>
    private void ResetSpecRuleVal() {
        V_LoneIconIcon = string.Empty;
        m_LockWildSound = string.Empty;
        m_FreeSpinBigWild = 0;
        m_BgTitle = string.Empty;
        m_BgTitleList = string.Empty;
        m_FreeSpinWildSound = string.Empty;
        m_HighIcon = string.Empty;
        m_HighIcon6 = string.Empty;
        m_HighIconX.Clear();
        m_BigAnim = string.Empty;
        m_LongAnimNew = string.Empty;
        m_LongAnimNew256 = string.Empty;
        m_SlotsIconNumLow.Clear();
        m_SlotsIconNumHigh.Clear();
        m_addIconBgDown = string.Empty;
        m_SlotPanel = EM_SlotPanelType.ThreeToFive;
        m_SlotIcon.Clear();
        m_BGAndSpinMusic = string.Empty;
        m_MultiWild.Clear();
        m_WildFreeSpin = false;
        m_MutilHigh = string.Empty;
        m_NoBonus = string.Empty;
        m_NewWildAnim = string.Empty;
        m_BeforeBigWinEff = -1;
        m_DiamondBarName = string.Empty;
        m_DiamondPointName = string.Empty;
        m_DiamondBonusName = string.Empty;
        m_TurntableType = string.Empty;
        m_WildScattar = string.Empty;
        m_Respin = string.Empty;
        m_RespinLab = string.Empty;
        m_New256 = string.Empty;
        m_Reveal = string.Empty;
        HasCollectThreePlay = "0";
        m_CompassWild = string.Empty;
        m_CompassWildNorth = string.Empty;
        m_FreeSpinSelectType = 0;
        m_FreeSpinSelectEffType = 0;
        m_pandaSpcType = string.Empty;
        m_FreeSpinChangeWild = string.Empty;
        m_NtoNWild = string.Empty;
        m_LineMultipe = string.Empty;
        m_MiddleBigIcon = string.Empty;
        m_MiddleBigIconAnimList.Clear();
        m_WildAnim = string.Empty;
        m_JackPotBarName = string.Empty;
        m_BigIconFlyName = string.Empty;
        m_BigIconFlyEffNum = "0";
        m_AlightName = string.Empty;
        m_AlightEffNum = "0";
        m_JumpWild = string.Empty;
        m_JumpWildEffNum = 0;
        V_JumpWildFreeSpinMult = 0;
        m_FlyWildRankNum = 0;
        OnlySpinPlaySound = "false";
        FullScreenHeight = 1280;
        m_ALLTopCollectName = string.Empty;
        ChWildEff = 0;
        JackPotEffNum = 0;
        m_AllJackPotNmae = string.Empty;
        m_AllJackPotBonusType = string.Empty;
        m_OneJackPotAnim = false;
        m_OneJackPotType = 0;
        m_OneJackPotName = string.Empty;
        m_DoubleJackPotIconList.Clear();
        m_TimeBarPlay = string.Empty;
        m_DragonsBarName = string.Empty;
        m_DragonsAnimName = string.Empty;
        m_FreeSpinTurn = string.Empty;
        m_HotSymbol = string.Empty;
        m_PositionBonus = string.Empty;
        NoSpeedUp.Clear();
        RowSpeed = 0;
        RowFreeSpeed = 0;
        RowSlowSpeed = 0;
        RowStopDelayTime = 0;
        RowUpSpeed = 0;
        m_ChangeWildInfo.id = 0;
        m_ChangeWildInfo.active = string.Empty;
        m_ChangeWildInfo.shoot = string.Empty;
        m_ChangeWildInfo.shootOffset = string.Empty;
        m_ChangeWildInfo.shootBoom = string.Empty;
        m_ChangeWildInfo.shootThree = string.Empty;
        m_ChangeWildInfo.WonderlandSpc = string.Empty;
        m_ChangeWildInfo.FreeSpinWild = string.Empty;
        m_ChangeWildInfo.Play = string.Empty;
        m_ChangeWildInfo.FristCollectEffNum = string.Empty;
        m_ChangeWildInfo2.id = 0;
        m_ChangeWildInfo2.ChangeWildEff = -1;
        m_ChangeWildInfo2.ChangeWildFree = -1;
        V_BigRankWild = string.Empty;
        V_SpecShowTransparent = 1;
        V_FreeSpinStartBg = string.Empty;
        V_FreeSpinStartPosNum = string.Empty;
        V_FreeSpinStartPosButton = string.Empty;
        V_FreeSpinStartPosLab = string.Empty;
        V_FreeSpinEndBg = string.Empty;
        V_FreeSpinEndPosNum = string.Empty;
        V_FreeSpinEndPosCoin = string.Empty;
        V_FreeSpinEndPosButton = string.Empty;
        V_FreeSpinRetrigger = string.Empty;
        V_FreeSpinRetriggerNum = string.Empty;
        V_FreeSpinRetriggerClose = string.Empty;
        m_CombAnimInfo.Same2x2 = string.Empty;
        m_CombAnimInfo.Same3x3 = string.Empty;
        m_BigIconAdminInfoKeys.Clear();
        m_BigIconAdminIndexKeys.Clear();
        m_BigIconAdminEffType = string.Empty;
        V_CombMovie = string.Empty;
        V_CombMovieRim = string.Empty;
        V_AudioMovie = string.Empty;
        V_SlotsBackMovie = string.Empty;
        V_LockWildType = EM_LockWildType.None;
        V_BGSound = string.Empty;
        V_BGFreeSound = string.Empty;
        V_NoWin = string.Empty;
        V_FreeNotLongIcon = string.Empty;
        V_SpinBonus = string.Empty;
        V_SpinBonus2 = string.Empty;
        V_SpinBonusMain = string.Empty;
        V_SpinBonusAnim = string.Empty;
        V_SpinBonusBtn = string.Empty;
        V_EnterSound = string.Empty;
        V_MiniGameType = string.Empty;
        V_Mulitiply = string.Empty;
        V_Clone = string.Empty;
        V_FreeSpinIconName = string.Empty;
        V_ScattarExtra = string.Empty;
        V_FreeSpinResName = string.Empty;
        V_FreeSpinResNameEff = string.Empty;
        V_FreeSpinResNameEffOnce = string.Empty;
        V_MiniGameNameEffOnce = string.Empty;
        V_FreeSpinResNameEffOnceOld = string.Empty;
        V_FreeSpinResNameEffAfter = string.Empty;
        V_BoxAnimType = 0;
        V_BoxAnimTypeNew = string.Empty;
        V_StandWildLock = false;
        V_ZeroResName = string.Empty;
        V_OneResName = string.Empty;
        V_TwoResName = string.Empty;
        V_LoopResName = string.Empty;
        V_ZeroResName1 = string.Empty;
        V_OneResName1 = string.Empty;
        V_TwoResName1 = string.Empty;
        V_LoopResName1 = string.Empty;
        V_SpeedUpAnimName = string.Empty;
        V_SpeedUpSoundName = string.Empty;
        V_SpeedFiveSoundName = string.Empty;
        V_SpeedScattarNum = "0";
        V_SpeedUpType = string.Empty;
        V_FirstSpeedUpAnimName = string.Empty;
        V_FirstSpeedUpAnimName2 = string.Empty;
        V_FirstSpeedUpAnimNameNew = string.Empty;
        V_NoBonusSpeed = string.Empty;
        OnceJackPotBarOpen = 0;
        CollectTitle = 0;
        FreeSpinChangeTitle = 0;
        FreeSpinPosX = 0;
        FreeSpinPosY = 0;
        CircleAnim = 0;
        m_OnceSingleWILD = false;
        m_KillTBbiankuang = false;
    }

    /// <summary>
    /// Converter for the position lists of ReadSlotsConfig, for example "-20" gives -20.
    /// </summary>
    private short StrToShort(string str) {
        return short.Parse(str);
    }

    // -----< bet >-----

    /// <summary>
    /// One step up or down the bets the player may use, and the spin cost that follows.
    /// </summary>
    public void F_SetSlotsMult(bool isAdd) {
        m_selMult = m_ControlMgr.m_DBMgr.m_LvDB.F_ChangeBet(isAdd);
        costNeedUseInfo();
    }

    /// <summary>
    /// The highest bet the player may use, and the spin cost that follows.
    /// </summary>
    public void F_SetMaxBet() {
        m_selMult = m_ControlMgr.m_DBMgr.m_LvDB.F_SetMaxBet();
        costNeedUseInfo();
    }

    /// <summary>
    /// The slot types of the mission ("st") are the numbers of EM_SlotsGameStyle.
    /// </summary>
    public bool F_IsExitsSlotsType(EM_SlotsGameStyle slotsType) {
        return m_NowMission.SlotsType.Contains(((int)slotsType).ToString());
    }

    // -----< board >-----

    /// <summary>
    /// The reel a position is on.
    /// </summary>
    public int F_GetRowNum(int position) {
        int rowNum = 0;
        for (int i = 0; i < m_AddIconEachRow.Count; i++) {
            if (position >= m_AddIconEachRow[i]) {
                rowNum = i;
            }
        }
        return rowNum;
    }

    public string F_GetIconByIndex(int index) {
        return m_slotsIcon[index].ToString();
    }

    public int F_GetIconIntByIndex(int index) {
        return m_slotsIcon[index];
    }

    public void F_SetIconIntByIndex(int index, int icon) {
        m_slotsIcon[index] = icon;
    }

    public bool F_IfIconContains(int icon) {
        return m_slotsIcon.Contains(icon);
    }

    /// <summary>
    /// The positions that show the icon.
    /// </summary>
    public List<int> F_IconContainsList(int icon) {
        List<int> positions = new List<int>();
        for (int i = 0; i < m_slotsIcon.Count; i++) {
            if (m_slotsIcon[i] == icon) {
                positions.Add(i);
            }
        }
        return positions;
    }

    /// <summary>
    /// The icons of one reel from its bottom cell up, joined with ",".
    /// </summary>
    public string F_GetSlotsRowInfo(int row) {
        string[] rowIcons = new string[m_IconEachRow[row]];
        for (int i = 0; i < rowIcons.Length; i++) {
            rowIcons[i] = m_slotsIcon[m_AddIconEachRow[row] + i].ToString();
        }
        return string.Join(",", rowIcons);
    }

    /// <summary>
    /// The icon names of the strip a reel rolls; the reel keeps it.
    /// </summary>
    public List<string> F_GetImg(int row) {
        return m_Imgs[row];
    }

    /// <summary>
    /// A random icon of the level for a reel (the cell does not change the draw), leaving out the
    /// mission's icons for that reel ("ice") and those for normal or free spins ("ne", "fe").
    /// </summary>
    public int F_GetRandomSlotsIcon(int row, int index) {
        List<int> icons = new List<int>(m_iconStyle);
        if (m_NowMission.FreeTime > 0) {
            icons.RemoveAll(icon => m_NowMission.IconOutFreeSpin.Contains(icon));
        } else {
            icons.RemoveAll(icon => m_NowMission.IconOutSpin.Contains(icon));
        }
        if (m_NowMission.IconOut.ContainsKey(row)) {
            icons.RemoveAll(icon => m_NowMission.IconOut[row].Contains(icon));
        }
        return icons[UnityEngine.Random.Range(0, icons.Count)];
    }

    /// <summary>
    /// Finds the long icons of the board. A long icon is an icon named in the "show" list of a
    /// LongIcon entry of SlotsSet, and fills as many cells as its reel shows. Its top cell is
    /// kept: when the icon starts at the bottom cell and ends below the top one, it hangs below
    /// the window and its top is its highest shown cell; otherwise its bottom is its lowest shown
    /// cell and its top may lie above the window.
    /// </summary>
    private void CheckSpecAndShow2() {
        m_BigIconStartIndex.Clear();
        m_BigIconInRow.Clear();
        for (int row = 0; row < m_RowCount; row++) {
            int first = -1;
            int last = -1;
            for (int i = 0; i < m_IconEachRow[row]; i++) {
                if (IsLongIcon(m_slotsIcon[m_AddIconEachRow[row] + i])) {
                    if (first == -1) {
                        first = i;
                    }
                    last = i;
                }
            }
            if (first == -1) {
                continue;
            }
            m_BigIconInRow.Add(row);
            if (first == 0 && last < m_IconEachRow[row] - 1) {
                m_BigIconStartIndex.Add(last);
            } else {
                m_BigIconStartIndex.Add(first + m_IconEachRow[row] - 1);
            }
        }
    }

    private bool IsLongIcon(int icon) {
        foreach (KeyValuePair<int, LongIcon> kvp in m_CanShowLongIcon) {
            if (kvp.Value.show.Contains(icon.ToString())) {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// The long icon's place in the reel's list of long icons, -1 when the reel has none.
    /// </summary>
    public int F_GetExitsBigIconByRow(int row) {
        return m_BigIconInRow.IndexOf(row);
    }

    /// <summary>
    /// The cell of the reel (counted from the bottom cell) where its long icon ends at the top,
    /// -1 when the reel has none.
    /// </summary>
    public int F_GetExitsBigIconStartByRow(int row) {
        int index = m_BigIconInRow.IndexOf(row);
        if (index == -1) {
            return -1;
        }
        return m_BigIconStartIndex[index];
    }

    /// <summary>
    /// For a cell of a reel outside its window (below 0 or from the icon count up): the icon it
    /// shows when the reel's long icon reaches it, the same as the nearest shown cell of the long
    /// icon; "-1" when it is not part of a long icon.
    /// </summary>
    public string F_IsNeedChangeForBigIcon(int row, int index) {
        int top = F_GetExitsBigIconStartByRow(row);
        int count = m_IconEachRow[row];
        if (top == -1 || index > top || index <= top - count) {
            return "-1";
        }
        int shownIndex = index < 0 ? 0 : count - 1;
        return m_slotsIcon[m_AddIconEachRow[row] + shownIndex].ToString();
    }

    // -----< wins of the last reply >-----

    /// <summary>
    /// -1 when there is no win line at that index.
    /// </summary>
    public int F_GetLineIdByIndex(int index) {
        if (index < m_winLine.Count) {
            return m_winLine[index];
        }
        return -1;
    }

    public int F_GetWinIconNumByLine(int index) {
        return m_winNum[index];
    }

    /// <summary>
    /// The payout of a win line; "0" for a line the reply gave none, as the parser records for
    /// scatter wins.
    /// </summary>
    public string F_GetLineBonusByIndex(int index) {
        if (index < m_winLineBonus.Count) {
            return m_winLineBonus[index];
        }
        return "0";
    }

    /// <summary>
    /// The positions ("a,b,c") of a scatter win (line id 0). The parser keeps them only for
    /// scatter wins, in order; a numbered line has its positions in RuleInfoConfig and gets "".
    /// </summary>
    public string F_GetLineIdListByIndex(int index) {
        if (m_winLine[index] != 0) {
            return string.Empty;
        }
        int scatterIndex = 0;
        for (int i = 0; i < index; i++) {
            if (m_winLine[i] == 0) {
                scatterIndex++;
            }
        }
        return m_winLineList[scatterIndex];
    }

    /// <summary>
    /// Adds one special win: "lineId,iconId,pos_pos_...", for example "0,13,2_7".
    /// </summary>
    private void SplitSpecWinStr(string specWin) {
        string[] oneSpec = specWin.Split(',');
        m_speLine.Add(int.Parse(oneSpec[0]));
        m_spePoint.Add(int.Parse(oneSpec[1]));
        m_spePos.Add(oneSpec[2]);
    }

    public int F_GetSpeWinLineIdByIndex(int index) {
        return m_speLine[index];
    }

    public int F_GetSpeWinIconIdByIndex(int index) {
        return m_spePoint[index];
    }

    public string F_GetSpeWinIconPosByIndex(int index) {
        return m_spePos[index];
    }

    /// <summary>
    /// True when no special win is a scatter win (line id 0).
    /// </summary>
    public bool F_IsAllSpeWinLineHasId() {
        return !m_speLine.Contains(0);
    }

    // -----< lock wilds and lock icons of free spins >-----

    private void CleanAllLockWild() {
        V_LockWildIndex.Clear();
        V_LockWildSoundList.Clear();
    }

    private void CleanAllLockIcon() {
        V_LockIconIndex.Clear();
        V_LockIconSoundList.Clear();
    }

    /// <summary>
    /// "isLock": the locked wild positions ("a,b,c"). They stay locked until the free spins end;
    /// the reels where a new one appears this spin play the lock sound.
    /// </summary>
    private void CheckLockWild(string lockPos) {
        AddLockPos(lockPos, V_LockWildIndex, V_LockWildSoundList);
    }

    /// <summary>
    /// "iconLock": the locked icon positions, kept as the locked wilds are.
    /// </summary>
    private void CheckLockIcon(string lockPos) {
        AddLockPos(lockPos, V_LockIconIndex, V_LockIconSoundList);
    }

    private void AddLockPos(string lockPos, List<int> lockIndex, List<int> soundRows) {
        soundRows.Clear();
        if (lockPos == string.Empty) {
            return;
        }
        string[] posArr = lockPos.Split(',');
        for (int i = 0; i < posArr.Length; i++) {
            int pos = int.Parse(posArr[i]);
            if (!lockIndex.Contains(pos)) {
                lockIndex.Add(pos);
                int row = F_GetRowNum(pos);
                if (!soundRows.Contains(row)) {
                    soundRows.Add(row);
                }
            }
        }
    }

    // -----< daily bar, time bar, dragons >-----

    /// <summary>
    /// The daily goal of the spin reply ("task"): "type_go_all_bonus_bonusAll", in the order of
    /// its fields; an empty string clears it.
    /// </summary>
    public void DailyBar_CallBack(string task) {
        m_DailyBarScr = task;
        if (task == string.Empty) {
            m_DailyBarType = 0;
            m_DailyBarGo = 0;
            m_DailyBarAll = 0;
            m_DailyBarBonusC = 0;
            m_DailyBarBonusAll = 0;
            return;
        }
        string[] value = task.Split('_');
        m_DailyBarType = int.Parse(value[0]);
        m_DailyBarGo = int.Parse(value[1]);
        m_DailyBarAll = int.Parse(value[2]);
        m_DailyBarBonusC = long.Parse(value[3]);
        m_DailyBarBonusAll = long.Parse(value[4]);
    }

    /// <summary>
    /// The daily goal of the loading reply: the element &lt;task&gt; holds the same text as the
    /// spin reply's "task".
    /// </summary>
    public void DailyBarFirst(string xml) {
        m_xmlDoc.LoadXml(xml);
        XmlNode node = m_xmlDoc.SelectSingleNode("task");
        DailyBar_CallBack(node.InnerText);
    }

    /// <summary>
    /// Asks the server for the level's time bar ("timeBar"), which the spin reply otherwise
    /// carries as a play entry.
    /// </summary>
    public void F_TimeBarServer() {
        NetManager.RequestCallbackStringTable LHC = new NetManager.RequestCallbackStringTable(TimeBarServer_CallBack);
        Hashtable Str = new Hashtable();
        Str.Add("sid", m_NowMission.Id);
        Str.Add("aid", m_ControlMgr.m_DBMgr.m_LvDB.V_FBAccount);
        m_ControlMgr.m_WebHelper.F_PostInfoGetResult("timeBar", Str, LHC, false);
    }

    /// <summary>
    /// Reads root/result@timeBar, laid out as the spin reply's time bar entry:
    /// "time_type_go_all[_bonus_used_reward]".
    /// </summary>
    private void TimeBarServer_CallBack(string xml) {
        m_xmlDoc.LoadXml(xml);
        XmlNode xmlResult = m_xmlDoc.SelectSingleNode("root/result");
        if (xmlResult == null || xmlResult.Attributes["timeBar"] == null) {
            return;
        }
        string[] value = xmlResult.Attributes["timeBar"].Value.Split('_');
        m_TimeBarTime = int.Parse(value[0]);
        m_TimeBarType = int.Parse(value[1]);
        m_TimeBarGo = int.Parse(value[2]);
        m_TimeBarAll = int.Parse(value[3]);
        if (value.Length > 4) {
            m_TimeBarBonusC = int.Parse(value[4]) - int.Parse(value[5]);
            m_TimeBarBonusT = int.Parse(value[6]);
            m_TimeBarBonusAll = int.Parse(value[4]);
        } else {
            m_TimeBarBonusC = 0;
            m_TimeBarBonusT = 0;
            m_TimeBarBonusAll = 0;
        }
    }

    /// <summary>
    /// The dragons of the mission's DragonsBar entry, laid out as in the spin reply:
    /// "index_all_go_bet,...|..."; only the dragons before the first "|" are read.
    /// </summary>
    public void F_SetDragonsMission(string dragons) {
        m_DragonsData.Clear();
        if (dragons == string.Empty) {
            return;
        }
        string[] oneValue = dragons.Split('|')[0].Split(',');
        foreach (string o in oneValue) {
            DragonsData d = new DragonsData();
            string[] o1 = o.Split('_');
            d.DragonsIndex = int.Parse(o1[0]);
            d.DragonsAll = int.Parse(o1[1]);
            d.DragonsGo = int.Parse(o1[2]);
            d.DragonsBet = float.Parse(o1[3]);
            m_DragonsData.Add(d.DragonsIndex, d);
        }
    }

    public int F_GetDragonsCount() {
        return m_DragonsData.Count;
    }

    /// <summary>
    /// null when the last data has no dragon of that index.
    /// </summary>
    public DragonsData F_GetDragonsDataByIndex(int index) {
        if (m_DragonsData.ContainsKey(index)) {
            return m_DragonsData[index];
        }
        return null;
    }

    // -----< saved respins >-----

    /// <summary>
    /// Plays the first saved respin bet (already made the bet by CountUseBet): asks the server
    /// ("checkRespinSave") for its free spins and locks spinning until CheckRespinSave_CallBack
    /// answers.
    /// </summary>
    public void CheckRespinSave() {
        UockSpin = true;
        NetManager.RequestCallbackStringTable LHC = new NetManager.RequestCallbackStringTable(CheckRespinSave_CallBack);
        Hashtable Str = new Hashtable();
        Str.Add("sid", m_NowMission.Id);
        Str.Add("aid", m_ControlMgr.m_DBMgr.m_LvDB.V_FBAccount);
        Str.Add("bet", m_selMult);
        m_ControlMgr.m_WebHelper.F_PostInfoGetResult("checkRespinSave", Str, LHC, true);
    }
}
