/*
 * Keeps the player's local settings and progress records in small delimited save files under the
 * resource path. It also caches server XML replies about ranks, news, activities, ads, daily tasks
 * and purchase offers for the interface. F_InitData builds every file path, then loads each file
 * in a fixed order; each loader parses into in-memory fields, and most mutators and saving setters
 * rewrite the whole file through ConfigHelper. Network methods post a request through the web
 * helper and hand the reply to a callback that parses it with one shared XmlDocument, fills
 * dictionaries or public fields, and often raises a game event so views can read the results
 * through the getters. Several lookups by position add one to a zero-based index because server
 * lists are stored under keys that start at 1.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;

/// <summary>
/// For the single-record files (settings, welcome, next level, first buy, test) each loader reads
/// every line with a fresh ConfigHelper, so the last non-empty line wins; the bet, result and
/// purchase files instead accumulate entries across lines. Each Save method rewrites its whole file
/// from memory, not just the changed field.
/// </summary>
public class SettingDB : DataBase {
	
	/********************************** 本地保存，不能被攻改 ************************************/
	
	string m_savePath=string.Empty;
	/// <summary>
	/// Account line (login style, user id, nick, FBUserId) that LoadMissionInfo2 reads and
	/// SaveMisInfo2 writes when IfNewServer is non-zero.
	/// </summary>
	string m_savePath2=string.Empty;
	/// <summary>
	/// Bet file line: missionSid,bet entries joined by '|', for example 3,0.5|7,2.
	/// </summary>
	string m_BetPath=string.Empty;
	/// <summary>
	/// Result file line: missionSid,a,b,c entries joined by '|'; each entry needs at least four
	/// comma parts when loaded.
	/// </summary>
	string m_ResPath=string.Empty;
	/// <summary>
	/// Welcome text file; its last line read becomes m_WelInfo.
	/// </summary>
	string m_WelPath=string.Empty;
	/// <summary>
	/// Holds one line with the next-level value, which is written back on every load.
	/// </summary>
	string m_NextLevelPath=string.Empty;
	/// <summary>
	/// First-buy file holds background,year,month,day on one line.
	/// </summary>
	string m_FirstBuyPath=string.Empty;
	/// <summary>
	/// Purchase file holds records type~v1~v2~v3~v4 joined by ';'.
	/// </summary>
	string m_PurchasePath=string.Empty;
	
	/// <summary>
	/// Test flag written to Test.ach; LoadTestInfo sets it from the file and turns a "0" into "1"
	/// when the user id is still "0".
	/// </summary>
	string m_TestSave="0";
	string m_TestPath=string.Empty;
	
	/// <summary>
	/// In-memory copy of the main settings line; the SettingInfo field initializers are what
	/// SaveMisInfo writes when no file exists yet.
	/// </summary>
	SettingInfo m_BaseInfoFile =new SettingInfo();
	FirstBuyInfo m_FirstBuyInfoFile =new FirstBuyInfo();
	/// <summary>
	/// Pending purchase records in file order: index 0 is the oldest appended, the end is the
	/// newest.
	/// </summary>
	List<PuchaseInfo> m_PurchaseFile =new List<PuchaseInfo>();
	/// <summary>
	/// The novice-tip value actually written to the settings line; it is loaded from the file and
	/// afterwards changes only through SaveNoviceTipsInfo, not through V_NoviceTips.
	/// </summary>
	int m_ifNoviceTipsSave;
	/// <summary>
	/// Same role as m_ifNoviceTipsSave for the newer novice flag, changed only through
	/// SaveNewNoviceTipsInfo.
	/// </summary>
	int m_ifNewNoviceTipsSave;
	
	/// <summary>
	/// One document shared by every response callback; each LoadXml discards the previous content,
	/// so a callback has to take what it needs before handing XML to another method that loads into
	/// it. A null XmlResolver keeps the parser from fetching external resources named in the XML.
	/// </summary>
	XmlDocument m_xmlDoc =new XmlDocument(){XmlResolver=null};
	
	/// <summary>
	/// Returned by V_SelfRankInfo.
	/// </summary>
	RankInfo m_SelfRank=new RankInfo();
	
	int m_ShowIndex=0;
	
	/// <summary>
	/// Read-once flag: V_NeedShowRate returns true a single time and then clears it.
	/// </summary>
	bool m_NeedShowRate;
	//最后一次获取时间
	long m_LastNewTicks;
	//隔30分钟允许一次新闻的请求
	long m_differNewTicks=30L*60*1000*1000*10;
	
	//GameRank
	WinsLog m_SelfLog=new WinsLog();
	
	bool m_RankEff=false;
	List<int> m_ListRankEff=new List<int>();
	
	//广告奖励加钱数
	long m_FacebookBonusAddCoins=0;
	/// <summary>
	/// Filled from the fb reply; m_FacebookBonusBid is sent back as bid when the bonus is
	/// collected.
	/// </summary>
	string m_FacebookBonusCoins=string.Empty;
	string m_FacebookBonusBid=string.Empty;
	string m_FacebookBonusDesc=string.Empty;
	
	/// <summary>
	/// Tutorial step flags; LoadTestInfo sets every one of them to true only for a fresh user,
	/// otherwise they start false until a setter changes them.
	/// </summary>
	bool m_TestSttepRes;
	bool m_TestSttep0;
	bool m_TestSttep1;
	bool m_TestSttep1A;
	bool m_TestSttep1B;
	bool m_TestSttep1C;
	bool m_TestSttep1D;
	bool m_TestSttep1E;
	bool m_TestSttep2;
	bool m_TestSttep3;
	bool m_TestSttep4;
	bool m_TestSttep5;
	bool m_TestSttep6;
	
	int m_notEnoughCoinId;
	/// <summary>
	/// Copies of the last event flags parsed by NotEnoughCoinsInfo_CallBack, exposed read-only.
	/// </summary>
	int m_ifShopFirst;
	bool m_IfAd;
	bool m_isAllRankOk;
	
	int m_NewIfNoviceTips_0;
	int m_NewIfNoviceTips_00;
	int m_NewIfNoviceTips_000;
	int m_NewIfNoviceTips_1;
	int m_NewIfNoviceTips_2;
	int m_NewIfNoviceTips_3;
	int m_NewIfNoviceTips_4;
	int m_NewIfNoviceTips_5;
	int m_NewIfNoviceTips_6;
	int m_NewIfNoviceTips_7;
	int m_NewIfNoviceTips_8;
	int m_NewIfNoviceTips_9;
	int m_NewIfNoviceTips_10;
	int m_NewIfNoviceTips_11;
	
	/// <summary>
	/// Tip counters held only in memory; no save string includes them, so each new instance starts
	/// them at 1.
	/// </summary>
	int m_IfNoviceTipsSecond=1;
	int m_IfNoviceTipsThird=1;
	int m_IfNoviceTipsFourth=1;
	int m_IfNoviceTipsFifthth=1;
	int m_IfNoviceTipsSixth=1;
	
	bool m_IfFirstPurch;
	float m_Rate;
	float m_RateFirst;
	int m_RateBonus;
	string m_RateAward="0";
	
	/// <summary>
	/// Snapshot of the account fields from the main file, taken by LoadMissionInfo2 before it
	/// overwrites them; GetSavFileStr writes these instead of the live values when IfNewServer is
	/// non-zero, so the main file's account part stays as it was.
	/// </summary>
	EM_AccoutStyle M_IsFBLoginOld;
	string m_UsedUserIdOld="0";
	string m_FBNickOld="0";
	string m_FBUserIdOld="0";
	
	int m_ClickTop1=1;
	
	/// <summary>
	/// Type of the most recent ranking request; replies carrying another type are dropped.
	/// </summary>
	int m_RankIndex;
	
	public long V_RateCoins;
	public string V_BagPid;
	public string V_BagValue;
	public string V_BagPrice;
	public string V_BagContent;
	public string V_VpiPoint;
	public string V_BagPlayId;
	public string V_BagPlayName;
	public string V_BagPlayContent;
	public string V_BagLeftTime;
	
	/// <summary>
	/// Keys are the 1-based position of the row in the reply, as a string, not the rank attribute.
	/// </summary>
	Dictionary<string,RankInfo> m_RankLv=new Dictionary<string, SettingDB.RankInfo>();
	/// <summary>
	/// The player's own row, overwritten in place on each reply; it keeps its old values when a
	/// reply has no myself row for this list.
	/// </summary>
	RankInfo m_RankLvSelf = new RankInfo();
	
	Dictionary<string,RankInfo> m_MonthRankLv=new Dictionary<string, SettingDB.RankInfo>();
	RankInfo m_MonthRankLvSelf = new RankInfo();
	
	Dictionary<string,RankInfo> m_WeekRankLv=new Dictionary<string, SettingDB.RankInfo>();
	RankInfo m_WeekRankLvSelf = new RankInfo();
	
	/// <summary>
	/// Remaining-time values from the latest ranking reply, left unchanged when the reply has no
	/// leftTime.
	/// </summary>
	int m_WeekRankTime=0;
	int m_MonthRankTime=0;
	
	Dictionary<string,RankInfo> m_RankWin=new Dictionary<string, SettingDB.RankInfo>();
	RankInfo m_RankWinSelf = new RankInfo();
	
	Dictionary<string,RankInfo> m_MonthRankWin=new Dictionary<string, SettingDB.RankInfo>();
	
	Dictionary<string,RankInfo> m_WeekRankWin=new Dictionary<string, SettingDB.RankInfo>();
	
	Dictionary<string,RankInfo> m_RankRatio=new Dictionary<string, SettingDB.RankInfo>();
	RankInfo m_RankRatioSelf = new RankInfo();
	
	Dictionary<string,RankInfo> m_MonthRankRatio=new Dictionary<string, SettingDB.RankInfo>();
	RankInfo m_MonthRankRatioSelf = new RankInfo();
	
	Dictionary<string,RankInfo> m_WeekRankRatio=new Dictionary<string, SettingDB.RankInfo>();
	RankInfo m_WeekRankRatioSelf = new RankInfo();
	
	Dictionary<string,RankInfo> m_RankCont=new Dictionary<string, SettingDB.RankInfo>();
	RankInfo m_RankContSelf = new RankInfo();
	
	Dictionary<string,RankInfo> m_MonthRankCont=new Dictionary<string, SettingDB.RankInfo>();
	RankInfo m_MonthRankContSelf = new RankInfo();
	
	Dictionary<string,RankInfo> m_WeekRankCont=new Dictionary<string, SettingDB.RankInfo>();
	RankInfo m_WeekRankContSelf = new RankInfo();

	/// <summary>
	/// Mirror the last root/target node parsed by SpinMission; attributes missing from a reply keep
	/// their previous values.
	/// </summary>
	public int SpinMission_targetCount;
	public int SpinMission_spinCount;
	public long SpinMission_bonus;
	public long SpinMission_win;
	public long SpinMission_targetWin;
	public string SpinMission_canCollect = "false";
	
	/// <summary>
	/// SpinTurntable_value and SpinTurntable_goldValue stay null until a reply carries them, and
	/// become null again after a reply without a multiplier node, so readers must check for null.
	/// </summary>
	public string[] SpinTurntable_value;
	public string SpinTurntable_pid;
	public string SpinTurntable_base = "0";
	public string SpinTurntable_price = "0";
	public string SpinTurntable_m = "1";
	public string SpinTurntable_collect = "0_0";
	public string SpinTurntable_maxCount = "0";
	public string SpinTurntable_buyCount = "0";
	public string SpinTurntable_spinCount = "0";
	public string[] SpinTurntable_goldValue;
	public string SpinTurntable_goldSpinCount = "0";
	
	/// <summary>
	/// Filled by FirstBuy_CallBack and zeroed when a reply has no first node.
	/// </summary>
	public string FiristBuy_pid = string.Empty;
	public long FirstBuy_value;
	public long FirstBuy_vippo;
	public float FirstBuy_price;
	public long FirstBuy_remainder;
	
	/// <summary>
	/// Ad types from the last interstitial reply, kept without duplicates.
	/// </summary>
	public List<string> InterstitialAD = new List<string>();
	
	/// <summary>
	/// Ad flag and advertiser from the dailyTasks video node, reset to "0" and empty when that node
	/// is absent.
	/// </summary>
	public string IsAd = "0";
	public string Advertiser = string.Empty;
	
	/// <summary>
	/// Daily tasks keyed by server index; SortedDictionary yields them in ascending index order.
	/// </summary>
	public SortedDictionary<int,DailyTasks> DailyTasksDic = new SortedDictionary<int, DailyTasks>();
	/// <summary>
	/// Totals from the dailyTasks node, each reset to its default when its attribute is missing.
	/// </summary>
	public int LeftAllTasks;
	public long BonusAllTasks;
	public float LeftTimeAllTasks;
	public string IsCollectAllTasks  = "false";
	public string pop = "false";
	
	public string TaskReset = "false";

	/// <summary>
	/// One daily task; the is* and pop values stay the strings the server sent, defaulting to
	/// "false".
	/// </summary>
	public class DailyTasks
	{
		public string iconTask = string.Empty;
		public string contentTask = string.Empty;
		public long targetTask;
		public long finishTask;
		public long bonusTask;
		public string isFinishTask = "false";
		public string isCollectTask = "false";
		public string pop = "false";
		
		public int indexTask;
	}
	
	/// <summary>
	/// One ranking row; info holds the score already formatted with group separators and bonus is
	/// empty when the server gave none. Index is the server's rank string, which can differ from
	/// the dictionary key the row is stored under.
	/// </summary>
	public class RankInfo
	{
		public string Index;
		public string FBId = string.Empty;
		public string info;
		public string bonus = string.Empty;
		public string desc = string.Empty;
		public string Nick;
		public string avatar = "0";
	}
	
	/// <summary>
	/// A news entry; BtnName and Url are set only when HasBtn is true.
	/// </summary>
	public class NewInfo
	{
		public int Index;
		public string title;
		public string info;
		public bool HasBtn;
		public string BtnName;
		public string Url;
		public int IsNew;
		public string NewsTime;
	}
	
	Dictionary<int, NewInfo> m_NewInfo=new Dictionary<int, NewInfo>();
	
	Dictionary<int, ActivityInfo> m_ActiveInfo=new Dictionary<int, ActivityInfo>();
	
	Dictionary<int, PropagandaInfo> m_PropagandaInfo=new Dictionary<int, PropagandaInfo>();
	
	List<string> m_PropagandaIds=new List<string>();
	
	bool m_IfChangePropaganda=false;
	
	public List<int> PropagandaAfterIndex = new List<int>();
	
	Dictionary<int, string> m_ActiveEff = new Dictionary<int, string>();
	
	Dictionary<int, int> m_ActiveEidIndex = new Dictionary<int, int>();

	/// <summary>
	/// An activity from getActivities. CloseInfo and GotoInfo hold the four numbers of the server
	/// string reordered as (third, fourth, first, second); TimePos is (99999, 99999) when no
	/// position is given.
	/// </summary>
	public class ActivityInfo
	{
		public string Id;
		public int index;
		public int type;
		public string ActiveImgAdd;
		public string CloseImgAdd;
		public string GotoImgAdd;
		public string GotoUrl;
		public Vector4 CloseInfo;
		public Vector4 GotoInfo;
		public int CountTime;
		public Vector2 TimePos;
		/// <summary>
		/// Effect types from eventValues that this activity claimed first; a type already claimed
		/// by an earlier activity in the same reply is not added here.
		/// </summary>
		public List<int> ActType = new List<int>();
		public string info;
		public float PassTime;
		public float Rate;
		public float RateFirst;
		//按键类型
		public int BtnType;
		//直购Pid
		public string Pid;
		//直购金币
		public string Gold;
		//限购的金币
		public string TimeCoins;
		//限购的价格
		public string TimePrice;
	}
	
	/// <summary>
	/// The single random activity from rAct, kept in the static m_RActiveInfo.
	/// </summary>
	public class ActivityInfo2
	{
		public string Id;
		public int index;
		public int type;
		public string ActiveImgAdd;
		public string CloseImgAdd;
		public string GotoImgAdd;
		public string GotoUrl;
		public Vector4 CloseInfo;
		public Vector4 GotoInfo;
		public Vector4 CoinsInfo;
		public Vector4 PriceInfo;
		public List<int> ActType = new List<int>();
		//直购Pid
		public string Pid;
		//直购金币
		public string Coins;
		//限购的价格
		public string Price;
	}
	
	/// <summary>
	/// Static, so every SettingDB instance shares the last random activity.
	/// </summary>
	public static ActivityInfo2 m_RActiveInfo=new ActivityInfo2();

	/// <summary>
	/// A banner from the propagandas list; afterLevelId stays 0 when the server omits it.
	/// </summary>
	public class PropagandaInfo
	{
		public string Id;
		public int index;
		public int type;
		public string PropagandaImg;
		public string PropagandaValue = string.Empty;
		public int afterLevelId;
	}

	NotEnoughCoinsInfo m_notEnoughCoinsInfo = new NotEnoughCoinsInfo();

	/// <summary>
	/// The four lists are parallel: entry i of info, coins, prices and points describe the same pay
	/// offer.
	/// </summary>
	public class NotEnoughCoinsInfo
	{
		public int ifShopFirst;
		public bool IfAd;

		public List<string> info=new List<string>();
		public List<string> coins=new List<string>();
		public List<string> points=new List<string>();
		public List<string> prices=new List<string>();
	}
	
	/// <summary>
	/// Player statistics, already formatted as display strings by SelfLog_CallBack.
	/// </summary>
	public class WinsLog
	{
		public int MyLevel;
		public int LeftLevel;
		public string LeftName;
		public int RightLevel;
		public string RightName;
		public string HightWin = "0";
		public string Hightration = "1:1";
		public string FreeSpin = "0";
		public string MiniGame = "0";
		public string RaceHighWin = "0";
		public string NextLevelExp = "0";
		public string NextLevelBonus = "0";
		public string NextLevelBet = "0";
	}
	
	/// <summary>
	/// Fields written to the main settings line; string fields must not contain commas because the
	/// line is split on ',' and fields are found by position.
	/// </summary>
	public class SettingInfo
	{
		public EM_AccoutStyle IsFBLogin;
		public int ViewPlayStore;
		public int LastPlayMissionIndex;
		public int Clean4_5Res;
		public int Clean2_8IconRes;
		public int RaceNotice;
		public int InfoNotice;
		public int WildTips;
		public int DoubleTips;
		public int Clean2_9Res;
		public int IfNoviceTips;
		public int m_AppIfNotEnough;
		public int m_AppNum;
		public int m_AppFileNum;
		public string UsedUserId = "0";
		public string FBNick = "0";
		public string FBUserId = "0";
		public int soundOpen = 1;
		public int effectOpen = 1;
		public int NewIfNoviceTips = 1;
		public string m_NewsTime = "0_0_0_0_0_0";
		public string m_AppNumType = string.Empty;
		public string m_NoAlertCoins = "0";
		public string m_Rebate = string.Empty;
		public string m_ScenceRebate = string.Empty;
		public string RateBonus = string.Empty;
		public string m_GoogleNum = string.Empty;
		public string m_GoogleFileNum = string.Empty;
	}
	
	/// <summary>
	/// Date stored with the first-buy background index so the index can advance once per new day.
	/// </summary>
	public class FirstBuyInfo
	{
		public int FirstBuyBackGround;
		public int FirstBuyYear;
		public int FirstBuyMonth;
		public int FirstBuyDay;
	}
	
	/// <summary>
	/// One pending purchase record; values must not contain '~' or ';', the separators of the
	/// purchase file.
	/// </summary>
	public class PuchaseInfo
	{
		public int PurchaseType;
		public string PurchaseValue1 = string.Empty;
		public string PurchaseValue2 = string.Empty;
		public string PurchaseValue3 = string.Empty;
		public string PurchaseValue4 = string.Empty;
	}
	
	/// <summary>
	/// Pid, Coins, Price and vippo are parallel lists, one entry per firstPay node.
	/// </summary>
	public class FirstPurchInfo
	{
		public string BG;
		public string ID;
		public List<string> Pid = new List<string>();
		public List<string> Coins = new List<string>();
		public List<string> Price = new List<string>();
		public List<string> vippo = new List<string>();
	}
	
	/// <summary>
	/// Bet last used per mission sid.
	/// </summary>
	Dictionary<int,float> m_UseBetInfo=new Dictionary<int, float>();
	
	string m_WelInfo=string.Empty;
	
	/// <summary>
	/// Three result numbers per mission sid; every stored list needs at least three items or
	/// GetSaveResStr throws while indexing it.
	/// </summary>
	Dictionary<int,List<int>> m_ResInfo=new Dictionary<int, List<int>>();
	
	string m_TestInfo=string.Empty;
	
	string m_NextLevelInfo=string.Empty;
	
	#region 游戏外广告回调

	string m_ifRebate=string.Empty;

	string m_AdType = string.Empty;
	//广告金币
	string m_AdCoins=string.Empty;
	string m_tipsTitle = string.Empty;
	
	List<string> m_advertiser=new List<string>();
	string m_tipsContent = string.Empty;
	#endregion
	/// <summary>
	/// History rows keyed by the index the server sends; F_GetScenceHistoryByIndex reads key
	/// index+1.
	/// </summary>
	Dictionary<int,ScenceHistoryInfo> m_ScenceHistoryInfo=new Dictionary<int,ScenceHistoryInfo>();
	
	public class ScenceHistoryInfo
	{
		//序号
		public int index;
		//赛事名字
		public string missionName;
		//奖励
		public string reward;
		//名次
		public string rank;
		public string WinTime;
	}
	
	/// <summary>
	/// Builds every save path from V_ResPath and then loads each file; the order matters because
	/// LoadMissionInfo runs SettingApply and LoadTestInfo reads the user id that LoadMissionInfo
	/// filled in.
	/// </summary>
	public override void F_InitData ()
	{
		// When the string with id 50000 equals this fixed value the main settings go to le3.ach
		// instead of le.ach; the other files keep their names.
		if(m_ControlMgr.m_DBMgr.F_GetStrById(50000)=="21411")
		{
			m_savePath=System.IO.Path.Combine(m_ControlMgr.m_DBMgr.V_ResPath,"le3.ach");
		}
		else
		{
			m_savePath=System.IO.Path.Combine(m_ControlMgr.m_DBMgr.V_ResPath,"le.ach");
		}
		m_savePath2=System.IO.Path.Combine(m_ControlMgr.m_DBMgr.V_ResPath,"le2.ach");
		m_BetPath=System.IO.Path.Combine(m_ControlMgr.m_DBMgr.V_ResPath,"Be.ach");
		m_ResPath=System.IO.Path.Combine(m_ControlMgr.m_DBMgr.V_ResPath,"Re.ach");
		m_WelPath=System.IO.Path.Combine(m_ControlMgr.m_DBMgr.V_ResPath,"Wel.ach");
		m_NextLevelPath=System.IO.Path.Combine(m_ControlMgr.m_DBMgr.V_ResPath,"NextLevel.ach");
		m_FirstBuyPath=System.IO.Path.Combine(m_ControlMgr.m_DBMgr.V_ResPath,"First.ach");
		m_PurchasePath=System.IO.Path.Combine(m_ControlMgr.m_DBMgr.V_ResPath,"Pe.ach");
		m_TestPath=System.IO.Path.Combine(m_ControlMgr.m_DBMgr.V_ResPath,"Test.ach");
		Debuger.Log("讀取地址爲："+m_savePath);
		// Settings are loaded first so the later loaders see the stored account and flags.
		LoadMissionInfo();
		LoadUseBetInfo();
		LoadResInfo();
		LoadWelInfo();
		LoadNextLevelInfo();
		LoadFirstPayInfo();
		LoadPurchaseInfo();
		// Must stay after LoadMissionInfo because it tests UsedUserId.
		LoadTestInfo();
	}
	
	protected override void CheckAllDataReal()
	{
	}
	
	public override void F_GetGameDataFromServer()
	{
	}
	
	public override void F_ReSetData()
	{
	}
	
	#region 本地存档
	/// <summary>
	/// Reads the main settings line into m_BaseInfoFile; each field after the fourth has a length
	/// check so shorter lines fall back to defaults. A missing file is created from the defaults
	/// right away.
	/// </summary>
	void LoadMissionInfo()
	{
		ConfigHelper config=new ConfigHelper();
		if(config.F_ReadSavFile(m_savePath))
		{
			for(int i=0;i<config.V_SavLineNum;i++)
			{
				string line=config.F_GetSavFileByLine(i);
				if(line!=string.Empty)
				{
					// Fields are positional, so a comma inside any saved string would shift every
					// later field.
					string[] lineInfo=line.Split(',');
					Debug.LogError("存檔切分出多少個數："+lineInfo.Length);
					// Saves with 7 to 22 comma fields get five defaults inserted at position 7:
					// LastPlayMissionIndex 0, Clean4_5Res 1, IfNoviceTips 0, Clean2_8IconRes 1 and
					// NewsTime. Fields that were at position 7 and later shift back by five. For
					// example, a 22-field line becomes 27 fields, which is the full layout read up
					// to index 26.
					if(lineInfo.Length>=7&&lineInfo.Length<=22)
					{
						string[] defaultInfo=new string[]{"0","1","0","1","0_0_0_0_0_0"};
						List<string> infoList=new List<string>();
						for(int j=0;j<lineInfo.Length;j++)
						{
							infoList.Add(lineInfo[j]);
						}
						infoList.InsertRange(7,defaultInfo);
						lineInfo=infoList.ToArray();
					}
					if(lineInfo.Length>0)
					{
						// The first four fields are read without a length check, so a non-empty
						// line needs at least four fields.
						m_BaseInfoFile.IsFBLogin=(EM_AccoutStyle)int.Parse(lineInfo[0]);
						m_BaseInfoFile.soundOpen=int.Parse(lineInfo[1]);
						m_BaseInfoFile.effectOpen=int.Parse(lineInfo[2]);
						m_BaseInfoFile.UsedUserId=lineInfo[3];
						if(lineInfo.Length>=5)
						{
							m_BaseInfoFile.ViewPlayStore=int.Parse(lineInfo[4]);
						}
						else
						{
							// V_IsVistPlay's setter rewrites the file at once, while the fields
							// after this one are still unread.
							V_IsVistPlay=false;
						}
						if(lineInfo.Length>=6)
						{
							m_BaseInfoFile.FBNick=lineInfo[5];
						}
						else
						{
							m_BaseInfoFile.FBNick="0";
						}
						if(lineInfo.Length>=7)
						{
							m_BaseInfoFile.FBUserId=lineInfo[6];
						}
						else
						{
							m_BaseInfoFile.FBUserId="0";
						}
						if(lineInfo.Length>=8)
						{
							m_BaseInfoFile.LastPlayMissionIndex=int.Parse(lineInfo[7]);
						}
						else
						{
							m_BaseInfoFile.LastPlayMissionIndex=0;
						}
						if(lineInfo.Length>=9)
						{
							m_BaseInfoFile.Clean4_5Res=int.Parse(lineInfo[8]);
						}
						else
						{
							m_BaseInfoFile.Clean4_5Res=0;
						}
						if(lineInfo.Length>=10)
						{
							m_BaseInfoFile.IfNoviceTips=int.Parse(lineInfo[9]);
						}
						else
						{
							m_BaseInfoFile.IfNoviceTips=0;
						}
						if(lineInfo.Length>=11)
						{
							m_BaseInfoFile.Clean2_8IconRes=int.Parse(lineInfo[10]);
						}
						else
						{
							m_BaseInfoFile.Clean2_8IconRes=0;
						}
						if(lineInfo.Length>=12)
						{
							m_BaseInfoFile.m_NewsTime=lineInfo[11];
						}
						else
						{
							m_BaseInfoFile.m_NewsTime="0_0_0_0_0_0";
						}
						if(lineInfo.Length>=13)
						{
							m_BaseInfoFile.RaceNotice=int.Parse(lineInfo[12]);
						}
						else
						{
							m_BaseInfoFile.RaceNotice=0;
						}
						if(lineInfo.Length>=14)
						{
							m_BaseInfoFile.InfoNotice=int.Parse(lineInfo[13]);
						}
						else
						{
							m_BaseInfoFile.InfoNotice=0;
						}
						if(lineInfo.Length>=15)
						{
							m_BaseInfoFile.WildTips=int.Parse(lineInfo[14]);
						}
						else
						{
							m_BaseInfoFile.WildTips=0;
						}
						if(lineInfo.Length>=16)
						{
							m_BaseInfoFile.DoubleTips=int.Parse(lineInfo[15]);
						}
						else
						{
							m_BaseInfoFile.DoubleTips=0;
						}
						Debuger.Log("lineInfo.Length:"+lineInfo.Length);
						Debuger.Log("lineInfo.Length:"+(lineInfo.Length>=17?lineInfo[16]:string.Empty));
						if(lineInfo.Length>=17&&lineInfo[16]!=string.Empty)
						{
							m_BaseInfoFile.NewIfNoviceTips=int.Parse(lineInfo[16]);
							m_BaseInfoFile.NewIfNoviceTips=1;
						}
						else
						{
							m_BaseInfoFile.NewIfNoviceTips=1;
						}
						if(lineInfo.Length>=18&&lineInfo[17]!=string.Empty)
						{
							m_BaseInfoFile.m_AppNum=int.Parse(lineInfo[17]);
						}
						else
						{
							m_BaseInfoFile.m_AppNum=0;
						}
						if(lineInfo.Length>=19&&lineInfo[18]!=string.Empty)
						{
							m_BaseInfoFile.m_AppNumType=lineInfo[18];
						}
						else
						{
							m_BaseInfoFile.m_AppNumType=string.Empty;
						}
						if(lineInfo.Length>=20&&lineInfo[19]!=string.Empty)
						{
							m_BaseInfoFile.m_AppIfNotEnough=int.Parse(lineInfo[19]);
						}
						else
						{
							m_BaseInfoFile.m_AppIfNotEnough=0;
						}
						if(lineInfo.Length>=21&&lineInfo[20]!=string.Empty)
						{
							m_BaseInfoFile.m_NoAlertCoins=lineInfo[20];
						}
						else
						{
							m_BaseInfoFile.m_NoAlertCoins="0";
						}
						if(lineInfo.Length>=22&&lineInfo[21]!=string.Empty)
						{
							m_BaseInfoFile.m_Rebate=lineInfo[21];
						}
						else
						{
							m_BaseInfoFile.m_Rebate=string.Empty;
						}
						if(lineInfo.Length>=23&&lineInfo[22]!=string.Empty)
						{
							m_BaseInfoFile.m_ScenceRebate=lineInfo[22];
						}
						else
						{
							m_BaseInfoFile.m_ScenceRebate=string.Empty;
						}
						if(lineInfo.Length>=24&&lineInfo[23]!=string.Empty)
						{
							m_BaseInfoFile.m_AppFileNum=int.Parse(lineInfo[23]);
						}
						else
						{
							m_BaseInfoFile.m_AppFileNum=0;
						}
						if(lineInfo.Length>=25&&lineInfo[24]!=string.Empty)
						{
							m_BaseInfoFile.RateBonus=lineInfo[24];
						}
						else
						{
							m_BaseInfoFile.RateBonus=string.Empty;
						}
						if(lineInfo.Length>=26&&lineInfo[25]!=string.Empty)
						{
							m_BaseInfoFile.m_GoogleNum=lineInfo[25];
						}
						else
						{
							m_BaseInfoFile.m_GoogleNum=string.Empty;
						}
						if(lineInfo.Length>=27&&lineInfo[26]!=string.Empty)
						{
							m_BaseInfoFile.m_GoogleFileNum=lineInfo[26];
						}
						else
						{
							m_BaseInfoFile.m_GoogleFileNum=string.Empty;
						}
						// Copies the loaded novice values into the fields that GetSavFileStr
						// writes, so the next save repeats what the file held.
						m_ifNoviceTipsSave=m_BaseInfoFile.IfNoviceTips;
						m_ifNewNoviceTipsSave=m_BaseInfoFile.NewIfNoviceTips;
						// A zero novice value makes the file be rewritten at once in the current
						// layout for this platform.
						if(m_ifNoviceTipsSave==0)
						{
							SaveMisInfo();
						}
						// Pushes sound volumes and the last mission index to other managers and
						// may set and save clean flags.
						SettingApply();
					}
				}
			}
		}
		else
		{
			// No file yet: writes a line built from the SettingInfo defaults.
			SaveMisInfo();
		}
	}
	
	/// <summary>
	/// Marks the novice tips as seen in the saved line; changing V_NoviceTips alone does not change
	/// this saved value.
	/// </summary>
	public void SaveNoviceTipsInfo()
	{
		m_ifNoviceTipsSave=1;
		SaveMisInfo();
	}
	
	public void SaveNewNoviceTipsInfo()
	{
		m_ifNewNoviceTipsSave=1;
		SaveMisInfo();
	}
	
	/// <summary>
	/// Rewrites the whole main settings file from memory.
	/// </summary>
	void SaveMisInfo()
	{
		ConfigHelper config=new ConfigHelper();
		config.F_SaveFileInfo(m_savePath,GetSavFileStr(),false);
	}
	
	/// <summary>
	/// Builds the main settings line: seven account and sound fields, then a platform block, then
	/// fifteen more fields. The Google block has five fields, giving 27 in all, which matches the
	/// full read layout; the Amazon block adds Clean2_9Res for 28; any other platform writes no
	/// block, giving 22 fields, which the next load pads through the default insertion.
	/// </summary>
	string GetSavFileStr()
	{
		string str=string.Empty;
		// With IfNewServer non-zero the live account fields come from le2.ach, so the snapshot
		// values are written here instead.
		if(m_ControlMgr.m_PhoneHelper.IfNewServer==0)
		{
			str+=(int)m_BaseInfoFile.IsFBLogin+","+m_BaseInfoFile.soundOpen+","+m_BaseInfoFile.effectOpen;
			str+=","+m_BaseInfoFile.UsedUserId+","+m_BaseInfoFile.ViewPlayStore+","+m_BaseInfoFile.FBNick+","+m_BaseInfoFile.FBUserId;
		}
		else
		{
			str+=(int)M_IsFBLoginOld+","+m_BaseInfoFile.soundOpen+","+m_BaseInfoFile.effectOpen;
			str+=","+m_UsedUserIdOld+","+m_BaseInfoFile.ViewPlayStore+","+m_FBNickOld+","+m_FBUserIdOld;
		}
		switch(m_ControlMgr.PlatformType)
		{
		case EM_PlatformType.Amazon:
			str+=","+m_BaseInfoFile.LastPlayMissionIndex+","+m_BaseInfoFile.Clean4_5Res+","+m_ifNoviceTipsSave+","+m_BaseInfoFile.Clean2_8IconRes+","+m_BaseInfoFile.Clean2_9Res+","+m_BaseInfoFile.m_NewsTime;
			break;
		case EM_PlatformType.Google:
			str+=","+m_BaseInfoFile.LastPlayMissionIndex+","+m_BaseInfoFile.Clean4_5Res+","+m_ifNoviceTipsSave+","+m_BaseInfoFile.Clean2_8IconRes+","+m_BaseInfoFile.m_NewsTime;
			break;
		}
		// The two novice values written here are the m_if*Save copies, not the SettingInfo fields.
		str+=","+m_BaseInfoFile.RaceNotice+","+m_BaseInfoFile.InfoNotice+","+m_BaseInfoFile.WildTips+","+m_BaseInfoFile.DoubleTips+","+m_ifNewNoviceTipsSave+","+m_BaseInfoFile.m_AppNum+","+m_BaseInfoFile.m_AppNumType+","+m_BaseInfoFile.m_AppIfNotEnough+","+m_BaseInfoFile.m_NoAlertCoins+","+m_BaseInfoFile.m_Rebate+","+m_BaseInfoFile.m_ScenceRebate+","+m_BaseInfoFile.m_AppFileNum;
		str+=","+m_BaseInfoFile.RateBonus+","+m_BaseInfoFile.m_GoogleNum+","+m_BaseInfoFile.m_GoogleFileNum;
		return str;
	}
	
	/// <summary>
	/// Loads the account fields from the second file; it must run after LoadMissionInfo, since it
	/// first snapshots the values that file produced into the *Old fields used by GetSavFileStr.
	/// </summary>
	public void LoadMissionInfo2()
	{
		M_IsFBLoginOld=m_BaseInfoFile.IsFBLogin;
		m_UsedUserIdOld=m_BaseInfoFile.UsedUserId;
		m_FBNickOld=m_BaseInfoFile.FBNick;
		m_FBUserIdOld=m_BaseInfoFile.FBUserId;
		ConfigHelper config=new ConfigHelper();
		if(config.F_ReadSavFile(m_savePath2))
		{
			for(int i=0;i<config.V_SavLineNum;i++)
			{
				string line=config.F_GetSavFileByLine(i);
				if(line!=string.Empty)
				{
					string[] lineInfo=line.Split(',');
					if(lineInfo.Length>0)
					{
						// Login style and user id are read without a length check, so a line needs
						// at least two fields.
						m_BaseInfoFile.IsFBLogin=(EM_AccoutStyle)int.Parse(lineInfo[0]);
						m_BaseInfoFile.UsedUserId=lineInfo[1];
						if(lineInfo.Length>=3)
						{
							m_BaseInfoFile.FBNick=lineInfo[2];
						}
						else
						{
							m_BaseInfoFile.FBNick="0";
						}
						if(lineInfo.Length>=4)
						{
							m_BaseInfoFile.FBUserId=lineInfo[3];
						}
						else
						{
							m_BaseInfoFile.FBUserId="0";
						}
					}
				}
			}
		}
		else
		{
			// No second file yet: starts as a guest with "0" ids and writes that line.
			m_BaseInfoFile.IsFBLogin=EM_AccoutStyle.Guest;
			m_BaseInfoFile.UsedUserId="0";
			m_BaseInfoFile.FBNick="0";
			m_BaseInfoFile.FBUserId="0";
			SaveMisInfo2();
		}
	}
	
	void SaveMisInfo2()
	{
		ConfigHelper config=new ConfigHelper();
		config.F_SaveFileInfo(m_savePath2,GetSavFileStr2(),false);
	}
	
	/// <summary>
	/// Layout is loginStyle,userId,nick,fbUserId with the enum written as its int value.
	/// </summary>
	string GetSavFileStr2()
	{
		string str=string.Empty;
		str+=(int)m_BaseInfoFile.IsFBLogin+","+m_BaseInfoFile.UsedUserId+","+m_BaseInfoFile.FBNick+","+m_BaseInfoFile.FBUserId;
		return str;
	}
	
	/// <summary>
	/// Fills m_ResInfo from lines such as 12,1,0,3|15,2,2,2, giving sid 12 → [1,0,3] and sid 15 →
	/// [2,2,2]; a repeated sid keeps the later entry. Nothing is written when the file is missing.
	/// </summary>
	void LoadResInfo()
	{
		ConfigHelper config=new ConfigHelper();
		if(config.F_ReadSavFile(m_ResPath))
		{
			for(int i=0;i<config.V_SavLineNum;i++)
			{
				string line=config.F_GetSavFileByLine(i);
				if(line!=string.Empty)
				{
					foreach(string item in line.Split('|'))
					{
						string[] info=item.Split(',');
						int misSid=int.Parse(info[0]);
						List<int> res=new List<int>();
						res.Add(int.Parse(info[1]));
						res.Add(int.Parse(info[2]));
						res.Add(int.Parse(info[3]));
						if(m_ResInfo.ContainsKey(misSid))
						{
							m_ResInfo[misSid]=res;
						}
						else
						{
							m_ResInfo.Add(misSid,res);
						}
					}
				}
			}
		}
	}
	
	void SaveResInfo()
	{
		ConfigHelper config=new ConfigHelper();
		config.F_SaveFileInfo(m_ResPath,GetSaveResStr(),false);
	}
	
	/// <summary>
	/// Joins the entries with '|' and no trailing separator; an empty dictionary gives an empty
	/// string.
	/// </summary>
	string GetSaveResStr()
	{
		string str=string.Empty;
		bool first=true;
		foreach(KeyValuePair<int,List<int>> item in m_ResInfo)
		{
			if(first)
			{
				first=false;
			}
			else
			{
				str+="|";
			}
			str+=item.Key+","+item.Value[0]+","+item.Value[1]+","+item.Value[2];
		}
		return str;
	}
	
	/// <summary>
	/// Stores the caller's list itself, so later changes to that list also change the cached entry,
	/// then rewrites the file.
	/// </summary>
	public void F_SaveMissionRes(int MisSid,List<int> Res)
	{
		if(m_ResInfo.ContainsKey(MisSid))
		{
			m_ResInfo[MisSid]=Res;
		}
		else
		{
			m_ResInfo.Add(MisSid,Res);
		}
		SaveResInfo();
	}
	
	/// <summary>
	/// Only rewrites the file when the sid was present.
	/// </summary>
	public void F_DelMissionRes(int MisSid)
	{
		if(m_ResInfo.ContainsKey(MisSid))
		{
			m_ResInfo.Remove(MisSid);
			SaveResInfo();
		}
	}
	
	/// <summary>
	/// Returns the cached list itself, or null when the sid has no entry.
	/// </summary>
	public List<int> F_GetMissionRes(int MisSid)
	{
		if(m_ResInfo.ContainsKey(MisSid))
		{
			return m_ResInfo[MisSid];
		}
		return null;
	}
	
	/// <summary>
	/// Returns null rather than an empty list when nothing is stored.
	/// </summary>
	public List<int> F_GetMissionResKey()
	{
		List<int> keys=new List<int>();
		if(m_ResInfo.Count>0)
		{
			foreach(int key in m_ResInfo.Keys)
			{
				keys.Add(key);
			}
			return keys;
		}
		return null;
	}
	
	public void F_CleanResInfo()
	{
		m_ResInfo.Clear();
		SaveResInfo();
	}
	
	/// <summary>
	/// Same line format as the result file but with one float per sid, for example 3,0.5 means sid
	/// 3 uses bet 0.5; a missing file leaves the dictionary empty without creating one.
	/// </summary>
	void LoadUseBetInfo()
	{
		ConfigHelper config=new ConfigHelper();
		if(config.F_ReadSavFile(m_BetPath))
		{
			for(int i=0;i<config.V_SavLineNum;i++)
			{
				string line=config.F_GetSavFileByLine(i);
				if(line!=string.Empty)
				{
					foreach(string item in line.Split('|'))
					{
						string[] info=item.Split(',');
						int misSid=int.Parse(info[0]);
						float useBet=float.Parse(info[1]);
						if(m_UseBetInfo.ContainsKey(misSid))
						{
							m_UseBetInfo[misSid]=useBet;
						}
						else
						{
							m_UseBetInfo.Add(misSid,useBet);
						}
					}
				}
			}
		}
	}
	
	void SaveBetInfo()
	{
		ConfigHelper config=new ConfigHelper();
		config.F_SaveFileInfo(m_BetPath,GetSaveBetStr(),false);
	}
	
	/// <summary>
	/// The float is written with ToString() and read back with float.Parse, both using the current
	/// culture.
	/// </summary>
	string GetSaveBetStr()
	{
		string str=string.Empty;
		bool first=true;
		foreach(KeyValuePair<int,float> item in m_UseBetInfo)
		{
			if(first)
			{
				first=false;
			}
			else
			{
				str+="|";
			}
			str+=item.Key+","+item.Value.ToString();
		}
		return str;
	}
	
	public void F_SaveMissionUseBet(int MisSid,float UseBet)
	{
		if(m_UseBetInfo.ContainsKey(MisSid))
		{
			m_UseBetInfo[MisSid]=UseBet;
		}
		else
		{
			m_UseBetInfo.Add(MisSid,UseBet);
		}
		SaveBetInfo();
	}
	
	/// <summary>
	/// Returns -1 when no bet has been stored for the sid.
	/// </summary>
	public float F_GetMissionUseBet(int MisSid)
	{
		if(m_UseBetInfo.ContainsKey(MisSid))
		{
			return m_UseBetInfo[MisSid];
		}
		return -1f;
	}
	
	public void F_CleanUseBetInfo()
	{
		m_UseBetInfo.Clear();
		SaveBetInfo();
	}
	
	/// <summary>
	/// Keeps the last line read: a non-empty line is taken as is, an empty one gives "Welcome", and
	/// a missing file gives "Welcome!" without creating the file.
	/// </summary>
	void LoadWelInfo()
	{
		ConfigHelper config=new ConfigHelper();
		if(config.F_ReadSavFile(m_WelPath))
		{
			for(int i=0;i<config.V_SavLineNum;i++)
			{
				string line=config.F_GetSavFileByLine(i);
				if(line!=string.Empty)
				{
					m_WelInfo=line;
				}
				else
				{
					m_WelInfo="Welcome";
				}
			}
		}
		else
		{
			m_WelInfo="Welcome!";
		}
	}
	
	void SaveWelInfo()
	{
		ConfigHelper config=new ConfigHelper();
		config.F_SaveFileInfo(m_WelPath,GetSaveWelStr(),false);
	}
	
	string GetSaveWelStr()
	{
		return m_WelInfo;
	}
	
	public void F_SaveWel(string wel)
	{
		m_WelInfo=wel;
		SaveWelInfo();
	}
	
	public string F_GetWel()
	{
		return m_WelInfo;
	}
	
	/// <summary>
	/// Like LoadWelInfo with default "1", but always writes the value back, which also creates the
	/// file when it is missing.
	/// </summary>
	void LoadNextLevelInfo()
	{
		ConfigHelper config=new ConfigHelper();
		if(config.F_ReadSavFile(m_NextLevelPath))
		{
			for(int i=0;i<config.V_SavLineNum;i++)
			{
				string line=config.F_GetSavFileByLine(i);
				if(line!=string.Empty)
				{
					m_NextLevelInfo=line;
				}
				else
				{
					m_NextLevelInfo="1";
				}
			}
		}
		else
		{
			m_NextLevelInfo="1";
		}
		F_SaveNextLevel(m_NextLevelInfo);
	}
	
	void SaveNextLevelInfo()
	{
		ConfigHelper config=new ConfigHelper();
		config.F_SaveFileInfo(m_NextLevelPath,GetSaveNextLevelStr(),false);
	}
	
	string GetSaveNextLevelStr()
	{
		return m_NextLevelInfo;
	}
	
	public void F_SaveNextLevel(string NextLevel)
	{
		m_NextLevelInfo=NextLevel;
		SaveNextLevelInfo();
	}
	
	public string F_GetNextLevel()
	{
		return m_NextLevelInfo;
	}
	
	/// <summary>
	/// Appends each record of lines such as 1~a~b~c~d;2~e~f~g~h to m_PurchaseFile; every record
	/// needs five '~' parts. A missing file is created empty.
	/// </summary>
	void LoadPurchaseInfo()
	{
		ConfigHelper config=new ConfigHelper();
		if(config.F_ReadSavFile(m_PurchasePath))
		{
			for(int i=0;i<config.V_SavLineNum;i++)
			{
				string line=config.F_GetSavFileByLine(i);
				if(line!=string.Empty)
				{
					foreach(string item in line.Split(';'))
					{
						string[] info=item.Split('~');
						PuchaseInfo purchase=new PuchaseInfo();
						purchase.PurchaseType=int.Parse(info[0]);
						purchase.PurchaseValue1=info[1];
						purchase.PurchaseValue2=info[2];
						purchase.PurchaseValue3=info[3];
						purchase.PurchaseValue4=info[4];
						m_PurchaseFile.Add(purchase);
					}
				}
			}
		}
		else
		{
			m_PurchaseFile.Clear();
			SavePurchaseInfo();
		}
	}
	
	void SavePurchaseInfo()
	{
		ConfigHelper config=new ConfigHelper();
		config.F_SaveFileInfo(m_PurchasePath,GetSavPurchaseFileStr(),false);
	}
	
	/// <summary>
	/// Inverse of the load: records joined by ';' with no trailing separator, empty when no records
	/// are pending.
	/// </summary>
	string GetSavPurchaseFileStr()
	{
		string str=string.Empty;
		if(m_PurchaseFile.Count>0)
		{
			for(int i=0;i<m_PurchaseFile.Count;i++)
			{
				str+=m_PurchaseFile[i].PurchaseType.ToString()+"~"+m_PurchaseFile[i].PurchaseValue1+"~"+m_PurchaseFile[i].PurchaseValue2+"~"+m_PurchaseFile[i].PurchaseValue3+"~"+m_PurchaseFile[i].PurchaseValue4;
				if(i<m_PurchaseFile.Count-1)
				{
					str+=";";
				}
			}
		}
		return str;
	}
	
	/// <summary>
	/// True while at least one purchase record is pending.
	/// </summary>
	public bool IfLastPurchase()
	{
		if(m_PurchaseFile.Count>0)
		{
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Returns the oldest record (index 0), or null when none are pending.
	/// </summary>
	public PuchaseInfo GetLastPurchase()
	{
		if(m_PurchaseFile.Count>0)
		{
			return m_PurchaseFile[0];
		}
		return null;
	}
	
	/// <summary>
	/// Logs a tracking event first, even when the list is empty, then drops the oldest record and
	/// rewrites the file.
	/// </summary>
	public void DeleteLastPurchase()
	{
		m_ControlMgr.m_PhoneHelper.GetEventTrack("DeleteLastPurchase","PurchaseErr","PurchaseErr",1L);
		if(m_PurchaseFile.Count>0)
		{
			m_PurchaseFile.RemoveAt(0);
			SavePurchaseInfo();
		}
	}
	
	/// <summary>
	/// Same as DeleteLastPurchase but drops the newest record.
	/// </summary>
	public void DeleteEndPurchase()
	{
		m_ControlMgr.m_PhoneHelper.GetEventTrack("DeleteEndPurchase","PurchaseErr","PurchaseErr",1L);
		if(m_PurchaseFile.Count>0)
		{
			m_PurchaseFile.RemoveAt(m_PurchaseFile.Count-1);
			SavePurchaseInfo();
		}
	}
	
	/// <summary>
	/// Appends at the end, so GetLastPurchase keeps returning older records first.
	/// </summary>
	public void AddPurchase(PuchaseInfo Infos)
	{
		m_ControlMgr.m_PhoneHelper.GetEventTrack("AddPurchase","PurchaseErr","PurchaseErr",1L);
		m_PurchaseFile.Add(Infos);
		SavePurchaseInfo();
	}
	
	/// <summary>
	/// Loads background,year,month,day and rotates the background once a day: when at least one
	/// whole day has passed since midnight of the stored date the index advances by one modulo 3
	/// and the stored date becomes today. A missing file starts at background 0 with today's date.
	/// </summary>
	void LoadFirstPayInfo()
	{
		ConfigHelper config=new ConfigHelper();
		if(config.F_ReadSavFile(m_FirstBuyPath))
		{
			for(int i=0;i<config.V_SavLineNum;i++)
			{
				string line=config.F_GetSavFileByLine(i);
				if(line!=string.Empty)
				{
					string[] lineInfo=line.Split(',');
					if(lineInfo.Length>0)
					{
						m_FirstBuyInfoFile.FirstBuyBackGround=int.Parse(lineInfo[0]);
						// The four fields are read without length checks, and the DateTime
						// constructor throws on an out-of-range month or day.
						m_FirstBuyInfoFile.FirstBuyYear=int.Parse(lineInfo[1]);
						m_FirstBuyInfoFile.FirstBuyMonth=int.Parse(lineInfo[2]);
						m_FirstBuyInfoFile.FirstBuyDay=int.Parse(lineInfo[3]);
						DateTime lastDay=new DateTime(m_FirstBuyInfoFile.FirstBuyYear,m_FirstBuyInfoFile.FirstBuyMonth,m_FirstBuyInfoFile.FirstBuyDay);
						// The stored date is midnight, so any moment on a later calendar day gives
						// TotalDays of at least 1, while the same day gives less.
						if(DateTime.Now.Subtract(lastDay).TotalDays>=1)
						{
							// Cycles 0 → 1 → 2 → 0; for example a stored 2 becomes 0.
							m_FirstBuyInfoFile.FirstBuyBackGround=(m_FirstBuyInfoFile.FirstBuyBackGround+1)%3;
							DateTime now=DateTime.Now;
							m_FirstBuyInfoFile.FirstBuyYear=now.Year;
							m_FirstBuyInfoFile.FirstBuyMonth=now.Month;
							m_FirstBuyInfoFile.FirstBuyDay=now.Day;
							SaveFirstPayInfo();
						}
					}
					else
					{
						DateTime now=DateTime.Now;
						m_FirstBuyInfoFile.FirstBuyBackGround=0;
						m_FirstBuyInfoFile.FirstBuyYear=now.Year;
						m_FirstBuyInfoFile.FirstBuyMonth=now.Month;
						m_FirstBuyInfoFile.FirstBuyDay=now.Day;
						SaveFirstPayInfo();
					}
				}
			}
		}
		else
		{
			DateTime now=DateTime.Now;
			m_FirstBuyInfoFile.FirstBuyBackGround=0;
			m_FirstBuyInfoFile.FirstBuyYear=now.Year;
			m_FirstBuyInfoFile.FirstBuyMonth=now.Month;
			m_FirstBuyInfoFile.FirstBuyDay=now.Day;
			SaveFirstPayInfo();
		}
	}
	
	void SaveFirstPayInfo()
	{
		ConfigHelper config=new ConfigHelper();
		config.F_SaveFileInfo(m_FirstBuyPath,GetSavFirstPayFileStr(),false);
	}
	
	string GetSavFirstPayFileStr()
	{
		string str=string.Empty;
		str+=m_FirstBuyInfoFile.FirstBuyBackGround+","+m_FirstBuyInfoFile.FirstBuyYear+","+m_FirstBuyInfoFile.FirstBuyMonth+","+m_FirstBuyInfoFile.FirstBuyDay;
		return str;
	}
	
	public int GetFirstBackGround()
	{
		return m_FirstBuyInfoFile.FirstBuyBackGround;
	}
	
	/// <summary>
	/// Loads the test flag; when it is "0" and the user id is still "0", it switches to "1" and
	/// turns on every tutorial step flag. The value is always written back, creating the file if
	/// needed.
	/// </summary>
	void LoadTestInfo()
	{
		ConfigHelper config=new ConfigHelper();
		if(config.F_ReadSavFile(m_TestPath))
		{
			for(int i=0;i<config.V_SavLineNum;i++)
			{
				string line=config.F_GetSavFileByLine(i);
				if(line!=string.Empty)
				{
					m_TestInfo=line;
				}
				else
				{
					m_TestInfo="0";
				}
			}
		}
		else
		{
			m_TestInfo="0";
		}
		m_TestSave=m_TestInfo;
		// Depends on LoadMissionInfo having filled UsedUserId before this runs.
		if(m_TestSave=="0"&&m_BaseInfoFile.UsedUserId=="0")
		{
			m_TestSave="1";
			m_TestSttepRes=true;
			m_TestSttep0=true;
			m_TestSttep1=true;
			m_TestSttep1A=true;
			m_TestSttep1B=true;
			m_TestSttep1C=true;
			m_TestSttep1D=true;
			m_TestSttep1E=true;
			m_TestSttep2=true;
			m_TestSttep3=true;
			m_TestSttep4=true;
			m_TestSttep5=true;
			m_TestSttep6=true;
		}
		F_SaveTest(m_TestSave);
	}
	
	void SaveTestInfo()
	{
		ConfigHelper config=new ConfigHelper();
		config.F_SaveFileInfo(m_TestPath,GetSaveTestStr(),false);
	}
	
	string GetSaveTestStr()
	{
		return m_TestSave;
	}
	
	public void F_SaveTest(string Test)
	{
		m_TestSave=Test;
		SaveTestInfo();
	}
	
	/// <summary>
	/// Applies settings to other managers: 1 turns each volume fully on, any other value mutes it.
	/// It then runs one-time cleanups guarded by flags that are saved once set, and finally copies
	/// LastPlayMissionIndex to the mission DB.
	/// </summary>
	void SettingApply()
	{
		if(m_BaseInfoFile.soundOpen==1)
		{
			m_ControlMgr.m_SoundMgr.V_BGSoundVolume=1f;
		}
		else
		{
			m_ControlMgr.m_SoundMgr.V_BGSoundVolume=0f;
		}
		if(m_BaseInfoFile.effectOpen==1)
		{
			m_ControlMgr.m_SoundMgr.V_EffSoundVolume=1f;
		}
		else
		{
			m_ControlMgr.m_SoundMgr.V_EffSoundVolume=0f;
		}
		switch(m_ControlMgr.PlatformType)
		{
		case EM_PlatformType.Amazon:
			// On Amazon both clean flags are set together once the version read from string id
			// 50009 is above 1.15; the Google case only has Clean4_5Res.
			if(m_BaseInfoFile.Clean4_5Res==0||m_BaseInfoFile.Clean2_9Res==0)
			{
				// InvariantCulture keeps '.' as the decimal separator whatever the device culture,
				// so a value such as 2.8 parses the same everywhere.
				float version=float.Parse(m_ControlMgr.m_DBMgr.F_GetStrById(50009),System.Globalization.CultureInfo.InvariantCulture);
				if(version>1.15f)
				{
					m_BaseInfoFile.Clean4_5Res=1;
					m_BaseInfoFile.Clean2_9Res=1;
					SaveMisInfo();
				}
			}
			break;
		case EM_PlatformType.Google:
			if(m_BaseInfoFile.Clean4_5Res==0)
			{
				float version=float.Parse(m_ControlMgr.m_DBMgr.F_GetStrById(50009),System.Globalization.CultureInfo.InvariantCulture);
				if(version>1.15f)
				{
					m_BaseInfoFile.Clean4_5Res=1;
					SaveMisInfo();
				}
			}
			break;
		}
		// Once the version is above 2.7, deletes every file under the icon folder a single time;
		// the saved flag stops it from repeating on later starts.
		if(m_BaseInfoFile.Clean2_8IconRes==0)
		{
			float version=float.Parse(m_ControlMgr.m_DBMgr.F_GetStrById(50009),System.Globalization.CultureInfo.InvariantCulture);
			if(version>2.7f)
			{
				string iconPath=System.IO.Path.Combine(m_ControlMgr.m_DBMgr.V_ResPath,"icon");
				m_ControlMgr.m_ResHelper.F_DelPathAllFile(iconPath);
				m_BaseInfoFile.Clean2_8IconRes=1;
				SaveMisInfo();
			}
		}
		m_ControlMgr.m_DBMgr.m_MissionDB.V_GroupScoreIndex=m_BaseInfoFile.LastPlayMissionIndex;
	}
	
	/// <summary>
	/// Sets the login style from isLogin and the user id, then saves to whichever file holds
	/// account fields for the current IfNewServer mode.
	/// </summary>
	public void F_FBUserLogin(bool isLogin,string userId)
	{
		if(isLogin)
		{
			m_BaseInfoFile.IsFBLogin=EM_AccoutStyle.FaceBook;
		}
		else
		{
			m_BaseInfoFile.IsFBLogin=EM_AccoutStyle.Guest;
		}
		m_BaseInfoFile.FBUserId=userId;
		SettingApply();
		if(m_ControlMgr.m_PhoneHelper.IfNewServer==0)
		{
			SaveMisInfo();
		}
		else
		{
			SaveMisInfo2();
		}
	}
	
	/// <summary>
	/// Toggles the background sound between 1 and 0 and sets the volume; the new value reaches disk
	/// only when a later save of the main file runs.
	/// </summary>
	public void F_ChangeSoundOpenState()
	{
		if(m_BaseInfoFile.soundOpen==1)
		{
			m_BaseInfoFile.soundOpen=0;
			m_ControlMgr.m_SoundMgr.V_BGSoundVolume=0f;
		}
		else
		{
			m_BaseInfoFile.soundOpen=1;
			m_ControlMgr.m_SoundMgr.V_BGSoundVolume=1f;
		}
		SettingApply();
	}
	
	/// <summary>
	/// Same toggle for the effect volume, with the same deferred save.
	/// </summary>
	public void F_ChangeEffectOpenState()
	{
		if(m_BaseInfoFile.effectOpen==1)
		{
			m_BaseInfoFile.effectOpen=0;
			m_ControlMgr.m_SoundMgr.V_EffSoundVolume=0f;
		}
		else
		{
			m_BaseInfoFile.effectOpen=1;
			m_ControlMgr.m_SoundMgr.V_EffSoundVolume=1f;
		}
		SettingApply();
	}
	#endregion
	
	#region 属性
	public int V_ClickTop1
	{
		get{return m_ClickTop1;}
		set{m_ClickTop1=value;}
	}
	public int V_RateBonus
	{
		get{return m_RateBonus;}
		set{m_RateBonus=value;}
	}
	public string V_TestInfo
	{
		get{return m_TestInfo;}
		set{m_TestInfo=value;}
	}
	public string V_FacebookBonusCoins
	{
		get{return m_FacebookBonusCoins;}
		set{m_FacebookBonusCoins=value;}
	}
	public long V_FacebookBonusAddCoins
	{
		get{return m_FacebookBonusAddCoins;}
		set{m_FacebookBonusAddCoins=value;}
	}
	public string V_FacebookBonusBid
	{
		get{return m_FacebookBonusBid;}
		set{m_FacebookBonusBid=value;}
	}
	public string V_FacebookBonusDesc
	{
		get{return m_FacebookBonusDesc;}
		set{m_FacebookBonusDesc=value;}
	}
	public bool V_TestSttepRes
	{
		get{return m_TestSttepRes;}
		set{m_TestSttepRes=value;}
	}
	public bool V_TestSttep0
	{
		get{return m_TestSttep0;}
		set{m_TestSttep0=value;}
	}
	public bool V_TestSttep1
	{
		get{return m_TestSttep1;}
		set{m_TestSttep1=value;}
	}
	public bool V_TestSttep1A
	{
		get{return m_TestSttep1A;}
		set{m_TestSttep1A=value;}
	}
	public bool V_TestSttep1B
	{
		get{return m_TestSttep1B;}
		set{m_TestSttep1B=value;}
	}
	public bool V_TestSttep1C
	{
		get{return m_TestSttep1C;}
		set{m_TestSttep1C=value;}
	}
	public bool V_TestSttep1D
	{
		get{return m_TestSttep1D;}
		set{m_TestSttep1D=value;}
	}
	public bool V_TestSttep1E
	{
		get{return m_TestSttep1E;}
		set{m_TestSttep1E=value;}
	}
	public bool V_TestSttep2
	{
		get{return m_TestSttep2;}
		set{m_TestSttep2=value;}
	}
	public bool V_TestSttep3
	{
		get{return m_TestSttep3;}
		set{m_TestSttep3=value;}
	}
	public bool V_TestSttep4
	{
		get{return m_TestSttep4;}
		set{m_TestSttep4=value;}
	}
	public bool V_TestSttep5
	{
		get{return m_TestSttep5;}
		set{m_TestSttep5=value;}
	}
	public bool V_TestSttep6
	{
		get{return m_TestSttep6;}
		set{m_TestSttep6=value;}
	}
	/// <summary>
	/// Like the other account setters, saves to the main file when IfNewServer is 0 and to le2.ach
	/// otherwise.
	/// </summary>
	public EM_AccoutStyle V_FBState
	{
		get{return m_BaseInfoFile.IsFBLogin;}
		set
		{
			m_BaseInfoFile.IsFBLogin=value;
			if(m_ControlMgr.m_PhoneHelper.IfNewServer==0)
			{
				SaveMisInfo();
			}
			else
			{
				SaveMisInfo2();
			}
		}
	}
	/// <summary>
	/// Unlike F_ChangeSoundOpenState this setter saves but does not change the volume.
	/// </summary>
	public int V_Sound
	{
		get{return m_BaseInfoFile.soundOpen;}
		set
		{
			m_BaseInfoFile.soundOpen=value;
			SaveMisInfo();
		}
	}
	public int V_Effect
	{
		get{return m_BaseInfoFile.effectOpen;}
		set
		{
			m_BaseInfoFile.effectOpen=value;
			SaveMisInfo();
		}
	}
	public int V_RankInfoNum
	{
		get{return m_RankLv.Count;}
	}
	public int V_MonthRankTime
	{
		get{return m_MonthRankTime;}
		set{m_MonthRankTime=value;}
	}
	public int V_WeekRankTime
	{
		get{return m_WeekRankTime;}
		set{m_WeekRankTime=value;}
	}
	public bool V_RankEff
	{
		get{return m_RankEff;}
		set{m_RankEff=value;}
	}
	public List<int> V_ListRankEff
	{
		get{return m_ListRankEff;}
		set{m_ListRankEff=value;}
	}
	public int V_MonthRankInfoNum
	{
		get{return m_MonthRankLv.Count;}
	}
	public int V_WeekRankInfoNum
	{
		get{return m_WeekRankLv.Count;}
	}
	public int V_RankWinNum
	{
		get{return m_RankWin.Count;}
	}
	public int V_MonthRankWinNum
	{
		get{return m_MonthRankWin.Count;}
	}
	public int V_WeekRankWinNum
	{
		get{return m_WeekRankWin.Count;}
	}
	public int V_RankContNum
	{
		get{return m_RankCont.Count;}
	}
	public int V_MonthRankContNum
	{
		get{return m_MonthRankCont.Count;}
	}
	public int V_WeekRankContNum
	{
		get{return m_WeekRankCont.Count;}
	}
	public int V_RankRatioNum
	{
		get{return m_RankRatio.Count;}
	}
	public int V_MonthRankRatioNum
	{
		get{return m_MonthRankRatio.Count;}
	}
	public int V_WeekRankRatioNum
	{
		get{return m_WeekRankRatio.Count;}
	}
	public int V_NewInfoNum
	{
		get{return m_NewInfo.Count;}
	}
	public int V_ActivityInfoNum
	{
		get{return m_ActiveInfo.Count;}
	}
	public int V_PropagandaInfoNum
	{
		get{return m_PropagandaInfo.Count;}
	}
	public bool v_IfChangePropaganda
	{
		get{return m_IfChangePropaganda;}
		set{m_IfChangePropaganda=value;}
	}
	public int V_NotEnoughCoinId
	{
		get{return m_notEnoughCoinId;}
	}
	public int V_IfShopFirst
	{
		get{return m_ifShopFirst;}
	}
	public bool V_IfAd
	{
		get{return m_IfAd;}
	}
	public string V_tipsTitle
	{
		get{return m_tipsTitle;}
		set{m_tipsTitle=value;}
	}
	public string V_AdCoins
	{
		get{return m_AdCoins;}
		set{m_AdCoins=value;}
	}
	public string V_AdType
	{
		get{return m_AdType;}
		set{m_AdType=value;}
	}
	public string V_tipsContent
	{
		get{return m_tipsContent;}
		set{m_tipsContent=value;}
	}
	public string V_ifRebate
	{
		get{return m_ifRebate;}
	}
	public int V_ShowActiveIndex
	{
		get{return m_ShowIndex;}
		set{m_ShowIndex=value;}
	}
	public string V_UsedUserId
	{
		get{return m_BaseInfoFile.UsedUserId;}
		set
		{
			m_BaseInfoFile.UsedUserId=value;
			if(m_ControlMgr.m_PhoneHelper.IfNewServer==0)
			{
				SaveMisInfo();
			}
			else
			{
				SaveMisInfo2();
			}
		}
	}
	public string V_UsedFBId
	{
		get{return m_BaseInfoFile.FBUserId;}
		set
		{
			m_BaseInfoFile.FBUserId=value;
			if(m_ControlMgr.m_PhoneHelper.IfNewServer==0)
			{
				SaveMisInfo();
			}
			else
			{
				SaveMisInfo2();
			}
		}
	}
	public RankInfo V_SelfRankInfo
	{
		get{return m_SelfRank;}
	}
	/// <summary>
	/// ViewPlayStore is stored as 0 or 1; any non-zero value reads as true.
	/// </summary>
	public bool V_IsVistPlay
	{
		get
		{
			if(m_BaseInfoFile.ViewPlayStore==0)
			{
				return false;
			}
			return true;
		}
		set
		{
			if(value)
			{
				m_BaseInfoFile.ViewPlayStore=1;
			}
			else
			{
				m_BaseInfoFile.ViewPlayStore=0;
			}
			SaveMisInfo();
		}
	}
	public string V_FBNickName
	{
		get{return m_BaseInfoFile.FBNick;}
		set
		{
			m_BaseInfoFile.FBNick=value;
			if(m_ControlMgr.m_PhoneHelper.IfNewServer==0)
			{
				SaveMisInfo();
			}
			else
			{
				SaveMisInfo2();
			}
		}
	}
	/// <summary>
	/// Reading this property consumes the flag: the first read after it is set returns true, later
	/// reads return false.
	/// </summary>
	public bool V_NeedShowRate
	{
		get
		{
			if(m_NeedShowRate)
			{
				m_NeedShowRate=false;
				return true;
			}
			return false;
		}
		set{m_NeedShowRate=value;}
	}
	public WinsLog V_SelfLog
	{
		get{return m_SelfLog;}
	}
	public int V_GetScenceHistoryNum
	{
		get{return m_ScenceHistoryInfo.Count;}
	}
	
	/// <summary>
	/// Zero-based index maps to server history index+1; logs and returns null when absent.
	/// </summary>
	public ScenceHistoryInfo F_GetScenceHistoryByIndex(int index)
	{
		if(m_ScenceHistoryInfo.ContainsKey(index+1))
		{
			return m_ScenceHistoryInfo[index+1];
		}
		Debug.LogError("没有找到指定历史记录");
		return null;
	}
	
	/// <summary>
	/// Write-only; also sets what SettingApply passes to the mission DB on the next apply.
	/// </summary>
	public int V_LastShowGroup
	{
		set
		{
			m_BaseInfoFile.LastPlayMissionIndex=value;
			SaveMisInfo();
		}
	}
	/// <summary>
	/// Saves the file, but the novice slot in the saved line comes from m_ifNoviceTipsSave, so this
	/// value alone is not what gets written.
	/// </summary>
	public int V_NoviceTips
	{
		get{return m_BaseInfoFile.IfNoviceTips;}
		set
		{
			m_BaseInfoFile.IfNoviceTips=value;
			SaveMisInfo();
		}
	}
	public int V_NewNoviceTips
	{
		get{return m_BaseInfoFile.NewIfNoviceTips;}
		set
		{
			m_BaseInfoFile.NewIfNoviceTips=value;
			SaveMisInfo();
		}
	}
	public int V_RaceNotice
	{
		get{return m_BaseInfoFile.RaceNotice;}
		set
		{
			m_BaseInfoFile.RaceNotice=value;
			SaveMisInfo();
		}
	}
	public int V_InfoNotice
	{
		get{return m_BaseInfoFile.InfoNotice;}
		set
		{
			m_BaseInfoFile.InfoNotice=value;
			SaveMisInfo();
		}
	}
	public int V_WildTips
	{
		get{return m_BaseInfoFile.WildTips;}
		set
		{
			m_BaseInfoFile.WildTips=value;
			SaveMisInfo();
		}
	}
	public int V_DoubleTips
	{
		get{return m_BaseInfoFile.DoubleTips;}
		set
		{
			m_BaseInfoFile.DoubleTips=value;
			SaveMisInfo();
		}
	}
	public int V_AppNum
	{
		get{return m_BaseInfoFile.m_AppNum;}
		set
		{
			m_BaseInfoFile.m_AppNum=value;
			SaveMisInfo();
		}
	}
	public string V_GoogleNum
	{
		get{return m_BaseInfoFile.m_GoogleNum;}
		set
		{
			m_BaseInfoFile.m_GoogleNum=value;
			SaveMisInfo();
		}
	}
	public string V_GoogleFileNum
	{
		get{return m_BaseInfoFile.m_GoogleFileNum;}
		set
		{
			m_BaseInfoFile.m_GoogleFileNum=value;
			SaveMisInfo();
		}
	}
	public int V_AppFileNum
	{
		get{return m_BaseInfoFile.m_AppFileNum;}
		set
		{
			m_BaseInfoFile.m_AppFileNum=value;
			SaveMisInfo();
		}
	}
	public string V_AppNumType
	{
		get{return m_BaseInfoFile.m_AppNumType;}
		set
		{
			m_BaseInfoFile.m_AppNumType=value;
			SaveMisInfo();
		}
	}
	public int V_AppIfNotEnough
	{
		get{return m_BaseInfoFile.m_AppIfNotEnough;}
		set
		{
			m_BaseInfoFile.m_AppIfNotEnough=value;
			SaveMisInfo();
		}
	}
	public string V_Rebate
	{
		get{return m_BaseInfoFile.m_Rebate;}
		set
		{
			m_BaseInfoFile.m_Rebate=value;
			SaveMisInfo();
		}
	}
	public string V_ScenceRebate
	{
		get{return m_BaseInfoFile.m_ScenceRebate;}
		set
		{
			m_BaseInfoFile.m_ScenceRebate=value;
			SaveMisInfo();
		}
	}
	public string RateBonus
	{
		get{return m_BaseInfoFile.RateBonus;}
		set
		{
			m_BaseInfoFile.RateBonus=value;
			SaveMisInfo();
		}
	}
	public string V_NoAlertCoins
	{
		get{return m_BaseInfoFile.m_NoAlertCoins;}
		set
		{
			m_BaseInfoFile.m_NoAlertCoins=value;
			SaveMisInfo();
		}
	}
	public string V_NewsTime
	{
		get{return m_BaseInfoFile.m_NewsTime;}
		set
		{
			m_BaseInfoFile.m_NewsTime=value;
			SaveMisInfo();
		}
	}
	/// <summary>
	/// The properties from here to V_NewIfNoviceTips_11 only hold values in memory and are not part
	/// of any save.
	/// </summary>
	public int V_NoviceTipsSecond
	{
		get{return m_IfNoviceTipsSecond;}
		set{m_IfNoviceTipsSecond=value;}
	}
	public int V_IfNoviceTipsThird
	{
		get{return m_IfNoviceTipsThird;}
		set{m_IfNoviceTipsThird=value;}
	}
	public int V_IfNoviceTipsFourth
	{
		get{return m_IfNoviceTipsFourth;}
		set{m_IfNoviceTipsFourth=value;}
	}
	public int V_IfNoviceTipsFifthth
	{
		get{return m_IfNoviceTipsFifthth;}
		set{m_IfNoviceTipsFifthth=value;}
	}
	public int V_IfNoviceTipsSixth
	{
		get{return m_IfNoviceTipsSixth;}
		set{m_IfNoviceTipsSixth=value;}
	}
	public int V_NewIfNoviceTips_0
	{
		get{return m_NewIfNoviceTips_0;}
		set{m_NewIfNoviceTips_0=value;}
	}
	public int V_NewIfNoviceTips_00
	{
		get{return m_NewIfNoviceTips_00;}
		set{m_NewIfNoviceTips_00=value;}
	}
	public int V_NewIfNoviceTips_000
	{
		get{return m_NewIfNoviceTips_000;}
		set{m_NewIfNoviceTips_000=value;}
	}
	public int V_NewIfNoviceTips_1
	{
		get{return m_NewIfNoviceTips_1;}
		set{m_NewIfNoviceTips_1=value;}
	}
	public int V_NewIfNoviceTips_2
	{
		get{return m_NewIfNoviceTips_2;}
		set{m_NewIfNoviceTips_2=value;}
	}
	public int V_NewIfNoviceTips_3
	{
		get{return m_NewIfNoviceTips_3;}
		set{m_NewIfNoviceTips_3=value;}
	}
	public int V_NewIfNoviceTips_4
	{
		get{return m_NewIfNoviceTips_4;}
		set{m_NewIfNoviceTips_4=value;}
	}
	public int V_NewIfNoviceTips_5
	{
		get{return m_NewIfNoviceTips_5;}
		set{m_NewIfNoviceTips_5=value;}
	}
	public int V_NewIfNoviceTips_6
	{
		get{return m_NewIfNoviceTips_6;}
		set{m_NewIfNoviceTips_6=value;}
	}
	public int V_NewIfNoviceTips_7
	{
		get{return m_NewIfNoviceTips_7;}
		set{m_NewIfNoviceTips_7=value;}
	}
	public int V_NewIfNoviceTips_8
	{
		get{return m_NewIfNoviceTips_8;}
		set{m_NewIfNoviceTips_8=value;}
	}
	public int V_NewIfNoviceTips_9
	{
		get{return m_NewIfNoviceTips_9;}
		set{m_NewIfNoviceTips_9=value;}
	}
	public int V_NewIfNoviceTips_10
	{
		get{return m_NewIfNoviceTips_10;}
		set{m_NewIfNoviceTips_10=value;}
	}
	public int V_NewIfNoviceTips_11
	{
		get{return m_NewIfNoviceTips_11;}
		set{m_NewIfNoviceTips_11=value;}
	}
	public bool V_IfFirstPurch
	{
		get{return m_IfFirstPurch;}
		set{m_IfFirstPurch=value;}
	}
	public float V_Rate
	{
		get{return m_Rate;}
		set{m_Rate=value;}
	}
	public float V_RateFirst
	{
		get{return m_RateFirst;}
		set{m_RateFirst=value;}
	}
	/// <summary>
	/// The first-purchase offer filled by FirstPurch_CallBack.
	/// </summary>
	public FirstPurchInfo V_PurchInfo
	{
		get{return m_PurchInfo;}
		set{m_PurchInfo=value;}
	}
	public bool V_isAllRankOk
	{
		get{return m_isAllRankOk;}
		set{m_isAllRankOk=value;}
	}
	public string V_RateAward
	{
		get{return m_RateAward;}
		set{m_RateAward=value;}
	}
	#endregion
	
	#region Facebook奖励
	/// <summary>
	/// Step one of the social bonus: posts fb with the bid held by the phone helper; the reply
	/// stores coins, bid and desc for F_GetFacebookBonus.
	/// </summary>
	public void F_StartFacebookBonus()
	{
		Hashtable hashTable=new Hashtable();
		hashTable.Add("bid",m_ControlMgr.m_PhoneHelper.FacebookBonusBid);
		m_ControlMgr.m_WebHelper.F_PostInfoGetResult("fb",hashTable,StartFacebookBonus_CallBackEff,false);
	}
	
	/// <summary>
	/// Sends FacebookBonusEvent with "0" when a root/result node came back and "1" otherwise; that
	/// node must carry coins, bid and desc.
	/// </summary>
	void StartFacebookBonus_CallBackEff(string xml)
	{
		Debug.Log("StartFacebookBonus_CallBackEff:"+xml);
		m_xmlDoc.LoadXml(xml);
		XmlNode info=m_xmlDoc.SelectSingleNode("root/result");
		if(info!=null)
		{
			m_FacebookBonusCoins=info.Attributes["coins"].Value;
			m_FacebookBonusBid=info.Attributes["bid"].Value;
			m_FacebookBonusDesc=info.Attributes["desc"].Value;
			m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.FacebookBonusEvent,"0",null);
		}
		else
		{
			m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.FacebookBonusEvent,"1",null);
		}
	}
	
	/// <summary>
	/// Step two: collects using the bid stored by step one, so F_StartFacebookBonus must have
	/// succeeded first.
	/// </summary>
	public void F_GetFacebookBonus()
	{
		Hashtable hashTable=new Hashtable();
		hashTable.Add("bid",m_FacebookBonusBid);
		m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getfb",hashTable,GetFacebookBonus_CallBackEff,false);
	}
	
	/// <summary>
	/// Event "2" means collected, with the amount in V_FacebookBonusAddCoins; "3" covers both a
	/// refusal and a reply without result.
	/// </summary>
	void GetFacebookBonus_CallBackEff(string xml)
	{
		Debug.Log("点击金币StartFacebookBonus_CallBackEff:"+xml);
		m_xmlDoc.LoadXml(xml);
		XmlNode info=m_xmlDoc.SelectSingleNode("root/result");
		if(info!=null)
		{
			if(info.Attributes["suc"].Value=="true")
			{
				m_FacebookBonusAddCoins=long.Parse(info.Attributes["gold"].Value);
				long playerGold=long.Parse(info.Attributes["plg"].Value);
				// Updates the player's points only when the Camera object carries a GameView
				// component, that is, while a game view is active.
				if(GameObject.Find("Camera").GetComponent<GameView>()!=null)
				{
					Debug.Log("当前是游戏场景");
					m_ControlMgr.m_DBMgr.m_LvDB.F_SetPlayerPoint(playerGold);
				}
				m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.FacebookBonusEvent,"2",null);
			}
			else
			{
				m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.FacebookBonusEvent,"3",null);
			}
		}
		else
		{
			m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.FacebookBonusEvent,"3",null);
		}
	}
	#endregion
	
	#region 赛事玩家排名
	//获取赛事玩家排名
	public void F_GetAllPlayerRank(int index)
	{
		// Remembers the requested type so AllPlayerRank_CallBack1 can drop a reply for an earlier
		// request.
		m_RankIndex = index;
		Hashtable hashTable=new Hashtable();
		hashTable.Add("type",index.ToString());
		m_ControlMgr.m_WebHelper.F_PostInfoGetResult("ranking",hashTable,AllPlayerRank_CallBack1,false);
	}

	/// <summary>
	/// Parses the all, month and week lists the same way: each list is cleared and refilled, the
	/// myself row overwrites the matching Self entry, and every other row is stored under its
	/// 1-based position. Sets m_isAllRankOk and raises AllRankOk at the end.
	/// </summary>
	void AllPlayerRank_CallBack1 (string xml)
	{
		Debuger.Log("ranking:"+xml);
		m_xmlDoc.LoadXml(xml);
		string PointStr=string.Empty;
		XmlNode Week = m_xmlDoc.SelectSingleNode("root/week");
		if(Week!=null&&Week.Attributes["leftTime"]!=null)
		{
			// The type check runs only when the week node has leftTime; a reply without it is
			// processed whatever its type.
			if(int.Parse(Week.Attributes["type"].Value) != m_RankIndex)//为防止快速切换导致获取到以前数据
			{
				return ;
			}
			m_WeekRankTime = int.Parse(Week.Attributes["leftTime"].Value);
		}
		XmlNode Monty = m_xmlDoc.SelectSingleNode("root/month");
		if(Monty!=null&&Monty.Attributes["leftTime"]!=null)
		{
			m_MonthRankTime = int.Parse(Monty.Attributes["leftTime"].Value);
		}
		//总排名
		XmlNodeList xmlNodeList=m_xmlDoc.SelectNodes("root/all/r");
		if(xmlNodeList != null)
		{
			int Count=xmlNodeList.Count;
			m_RankLv.Clear();
			for(int i=0;i<Count;i++)
			{
				if(xmlNodeList[i].Attributes["myself"]!=null)
				{
					m_RankLvSelf.Index=xmlNodeList[i].Attributes["rank"].Value;
					m_RankLvSelf.FBId=xmlNodeList[i].Attributes["fb"].Value;
					
					// A score of 1234567 becomes "1,234,567" under en-US; the separators follow
					// the current culture.
					long Score=long.Parse(xmlNodeList[i].Attributes["score"].Value);
					PointStr=Score.ToString("n0");
					
					m_RankLvSelf.info=PointStr;
					m_RankLvSelf.Nick=xmlNodeList[i].Attributes["p_name"].Value;
					if(xmlNodeList[i].Attributes["avatar"]!=null)
					{
						m_RankLvSelf.avatar = xmlNodeList[i].Attributes["avatar"].Value;
					}
					else
					{
						m_RankLvSelf.avatar = "0";
					}
					if(xmlNodeList[i].Attributes["bonus"]!=null&&xmlNodeList[i].Attributes["bonus"].Value != string.Empty)
					{
						// The bonus is parsed as int, so it must fit in 32 bits before being
						// formatted with separators.
						m_RankLvSelf.bonus = int.Parse(xmlNodeList[i].Attributes["bonus"].Value).ToString("n0");
					}
					else
					{
						m_RankLvSelf.bonus = string.Empty;
					}
					if(xmlNodeList[i].Attributes["desc"]!=null)
					{
						m_RankLvSelf.desc = xmlNodeList[i].Attributes["desc"].Value;
					}
					else
					{
						m_RankLvSelf.desc = string.Empty;
					}
				}
				else
				{
					RankInfo info=new RankInfo();
					info.Index=xmlNodeList[i].Attributes["rank"].Value;
					info.FBId=xmlNodeList[i].Attributes["fb"].Value;
					long Score=long.Parse(xmlNodeList[i].Attributes["score"].Value);
					PointStr=Score.ToString("n0");
					
					info.info=PointStr;
					info.Nick=xmlNodeList[i].Attributes["p_name"].Value;
					if(xmlNodeList[i].Attributes["avatar"]!=null)
					{
						info.avatar = xmlNodeList[i].Attributes["avatar"].Value;
					}
					else
					{
						info.avatar = "0";
					}
					if(xmlNodeList[i].Attributes["bonus"]!=null&&xmlNodeList[i].Attributes["bonus"].Value != string.Empty)
					{
						info.bonus = int.Parse(xmlNodeList[i].Attributes["bonus"].Value).ToString("n0");
					}
					else
					{
						info.bonus = string.Empty;
					}
					// Keys count every row, the myself row included, so when the player's row is
					// third the other rows get keys "1", "2", "4"… and key "3" is absent.
					if(m_RankLv.ContainsKey((i+1).ToString()))
					{
						Debug.LogError("用户排名信息里面已经有对应排名了");
					}
					else
					{
						m_RankLv.Add((i+1).ToString(),info);
					}
				}
			}
		}
		//月排名
		xmlNodeList=m_xmlDoc.SelectNodes("root/month/r");
		if(xmlNodeList != null)
		{
			int Count=xmlNodeList.Count;
			m_MonthRankLv.Clear();
			for(int i=0;i<Count;i++)
			{
				if(xmlNodeList[i].Attributes["myself"]!=null)
				{
					m_MonthRankLvSelf.Index=xmlNodeList[i].Attributes["rank"].Value;
					m_MonthRankLvSelf.FBId=xmlNodeList[i].Attributes["fb"].Value;
					
					long Score=long.Parse(xmlNodeList[i].Attributes["score"].Value);
					PointStr=Score.ToString("n0");
					
					m_MonthRankLvSelf.info=PointStr;
					m_MonthRankLvSelf.Nick=xmlNodeList[i].Attributes["p_name"].Value;
					if(xmlNodeList[i].Attributes["avatar"]!=null)
					{
						m_MonthRankLvSelf.avatar = xmlNodeList[i].Attributes["avatar"].Value;
					}
					else
					{
						m_MonthRankLvSelf.avatar = "0";
					}
					if(xmlNodeList[i].Attributes["bonus"]!=null&&xmlNodeList[i].Attributes["bonus"].Value != string.Empty)
					{
						m_MonthRankLvSelf.bonus = int.Parse(xmlNodeList[i].Attributes["bonus"].Value).ToString("n0");
					}
					else
					{
						m_MonthRankLvSelf.bonus = string.Empty;
					}
					if(xmlNodeList[i].Attributes["desc"]!=null)
					{
						m_MonthRankLvSelf.desc = xmlNodeList[i].Attributes["desc"].Value;
					}
					else
					{
						m_MonthRankLvSelf.desc = string.Empty;
					}
				}
				else
				{
					RankInfo info=new RankInfo();
					info.Index=xmlNodeList[i].Attributes["rank"].Value;
					info.FBId=xmlNodeList[i].Attributes["fb"].Value;
					long Score=long.Parse(xmlNodeList[i].Attributes["score"].Value);
					PointStr=Score.ToString("n0");
					
					info.info=PointStr;
					info.Nick=xmlNodeList[i].Attributes["p_name"].Value;
					if(xmlNodeList[i].Attributes["avatar"]!=null)
					{
						info.avatar = xmlNodeList[i].Attributes["avatar"].Value;
					}
					else
					{
						info.avatar = "0";
					}
					if(xmlNodeList[i].Attributes["bonus"]!=null&&xmlNodeList[i].Attributes["bonus"].Value != string.Empty)
					{
						info.bonus = int.Parse(xmlNodeList[i].Attributes["bonus"].Value).ToString("n0");
					}
					else
					{
						info.bonus = string.Empty;
					}
					if(m_MonthRankLv.ContainsKey((i+1).ToString()))
					{
						Debug.LogError("用户排名信息里面已经有对应排名了");
					}
					else
					{
						m_MonthRankLv.Add((i+1).ToString(),info);
					}
				}
			}
		}
		
		//周排名
		xmlNodeList=m_xmlDoc.SelectNodes("root/week/r");
		if(xmlNodeList != null)
		{
			int Count=xmlNodeList.Count;
			m_WeekRankLv.Clear();
			for(int i=0;i<Count;i++)
			{
				if(xmlNodeList[i].Attributes["myself"]!=null)
				{
					m_WeekRankLvSelf.Index=xmlNodeList[i].Attributes["rank"].Value;
					m_WeekRankLvSelf.FBId=xmlNodeList[i].Attributes["fb"].Value;
					
					long Score=long.Parse(xmlNodeList[i].Attributes["score"].Value);
					PointStr=Score.ToString("n0");
					
					m_WeekRankLvSelf.info=PointStr;
					m_WeekRankLvSelf.Nick=xmlNodeList[i].Attributes["p_name"].Value;
					if(xmlNodeList[i].Attributes["avatar"]!=null)
					{
						m_WeekRankLvSelf.avatar = xmlNodeList[i].Attributes["avatar"].Value;
					}
					else
					{
						m_WeekRankLvSelf.avatar = "0";
					}
					if(xmlNodeList[i].Attributes["bonus"]!=null&&xmlNodeList[i].Attributes["bonus"].Value != string.Empty)
					{
						m_WeekRankLvSelf.bonus = int.Parse(xmlNodeList[i].Attributes["bonus"].Value).ToString("n0");
					}
					else
					{
						m_WeekRankLvSelf.bonus = string.Empty;
					}
					if(xmlNodeList[i].Attributes["desc"]!=null)
					{
						m_WeekRankLvSelf.desc = xmlNodeList[i].Attributes["desc"].Value;
					}
					else
					{
						m_WeekRankLvSelf.desc = string.Empty;
					}
				}
				else
				{
					RankInfo info=new RankInfo();
					info.Index=xmlNodeList[i].Attributes["rank"].Value;
					info.FBId=xmlNodeList[i].Attributes["fb"].Value;
					
					long Score=long.Parse(xmlNodeList[i].Attributes["score"].Value);
					PointStr=Score.ToString("n0");
					
					info.info=PointStr;
					info.Nick=xmlNodeList[i].Attributes["p_name"].Value;
					if(xmlNodeList[i].Attributes["avatar"]!=null)
					{
						info.avatar = xmlNodeList[i].Attributes["avatar"].Value;
					}
					else
					{
						info.avatar = "0";
					}
					if(xmlNodeList[i].Attributes["bonus"]!=null&&xmlNodeList[i].Attributes["bonus"].Value != string.Empty)
					{
						info.bonus = int.Parse(xmlNodeList[i].Attributes["bonus"].Value).ToString("n0");
					}
					else
					{
						info.bonus = string.Empty;
					}
					if(m_WeekRankLv.ContainsKey((i+1).ToString()))
					{
						Debug.LogError("用户排名信息里面已经有对应排名了");
					}
					else
					{
						m_WeekRankLv.Add((i+1).ToString(),info);
					}
				}
			}
		}
		// Set even when some lists came back empty; readers use the dictionaries after AllRankOk.
		m_isAllRankOk = true;
		m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.AllRankOk,null,null);
	}
	
	//获取指定日排名
	public RankInfo F_GetRankByIndex(string index)
	{
		// Keys are 1-based position strings such as "1"; a missing key logs an error and returns
		// null.
		if(m_RankLv.ContainsKey(index))
		{
			return m_RankLv[index];
		}
		Debug.LogError("玩家排名没有指定序号，序号为："+index);
		return null;
	}
	//获取个人排名
	public RankInfo F_GetRankByIndexSelf()
	{
		return m_RankLvSelf;
	}
	
	//获取指定月排名
	public RankInfo F_GetMonthRankByIndex(string index)
	{
		if(m_MonthRankLv.ContainsKey(index))
		{
			return m_MonthRankLv[index];
		}
		Debug.LogError("玩家排名没有指定序号，序号为："+index);
		return null;
	}
	//获取个人月排名
	public RankInfo F_GetMonthRankByIndexSelf()
	{
		return m_MonthRankLvSelf;
	}
	
	//获取指定周排名
	public RankInfo F_GetWeekRankByIndex(string index)
	{
		if(m_WeekRankLv.ContainsKey(index))
		{
			return m_WeekRankLv[index];
		}
		Debug.LogError("玩家排名没有指定序号，序号为："+index);
		return null;
	}
	//获取个人周排名
	public RankInfo F_GetWeekRankByIndexSelf()
	{
		return m_WeekRankLvSelf;
	}
	#endregion
	
	#region 获取玩家赢取最多金额排名
	public RankInfo F_GetWinByIndex(string index)
	{
		if(m_RankWin.ContainsKey(index))
		{
			return m_RankWin[index];
		}
		Debug.LogError("赢取金额没有指定序号，序号为："+index);
		return null;
	}
	public RankInfo F_GetWinByIndexSelf()
	{
		return m_RankWinSelf;
	}
	
	public RankInfo F_GetMonthWinByIndex(string index)
	{
		if(m_MonthRankWin.ContainsKey(index))
		{
			return m_MonthRankWin[index];
		}
		Debug.LogError("赢取金额没有指定序号，序号为："+index);
		return null;
	}
	public RankInfo F_GetMonthWinByIndexSelf()
	{
		return m_RankWinSelf;
	}
	
	public RankInfo F_GetWeekWinByIndex(string index)
	{
		if(m_WeekRankWin.ContainsKey(index))
		{
			return m_WeekRankWin[index];
		}
		Debug.LogError("赢取金额没有指定序号，序号为："+index);
		return null;
	}
	public RankInfo F_GetWeekWinByIndexSelf()
	{
		return m_RankWinSelf;
	}
	#endregion
	
	#region 获取玩家赢取比例最多
	/// <summary>
	/// Same lookup pattern as the level ranks, applied to the ratio lists.
	/// </summary>
	public RankInfo F_GetRatioByIndex(string index)
	{
		if(m_RankRatio.ContainsKey(index))
		{
			return m_RankRatio[index];
		}
		Debug.LogError("赢取比例没有指定序号，序号为："+index);
		return null;
	}
	public RankInfo F_GetRatioByIndexSelf()
	{
		return m_RankRatioSelf;
	}
	public RankInfo F_GetMonthRatioByIndex(string index)
	{
		if(m_MonthRankRatio.ContainsKey(index))
		{
			return m_MonthRankRatio[index];
		}
		Debug.LogError("赢取比例没有指定序号，序号为："+index);
		return null;
	}
	public RankInfo F_GetMonthRatioByIndexSelf()
	{
		return m_MonthRankRatioSelf;
	}
	
	public RankInfo F_GetWeekRatioByIndex(string index)
	{
		if(m_WeekRankRatio.ContainsKey(index))
		{
			return m_WeekRankRatio[index];
		}
		Debug.LogError("赢取比例没有指定序号，序号为："+index);
		return null;
	}
	public RankInfo F_GetWeekRatioByIndexSelf()
	{
		return m_WeekRankRatioSelf;
	}
	#endregion

	#region 获取玩家赢取比赛赢取
	/// <summary>
	/// Same lookup pattern again for the contest lists.
	/// </summary>
	public RankInfo F_GetContByIndex(string index)
	{
		if(m_RankCont.ContainsKey(index))
		{
			return m_RankCont[index];
		}
		Debug.LogError("比赛赢取没有指定序号，序号为："+index);
		return null;
	}
	public RankInfo F_GetContByIndexSelf()
	{
		return m_RankContSelf;
	}
	public RankInfo F_GetMonthContByIndex(string index)
	{
		if(m_MonthRankCont.ContainsKey(index))
		{
			return m_MonthRankCont[index];
		}
		Debug.LogError("比赛赢取没有指定序号，序号为："+index);
		return null;
	}
	public RankInfo F_GetMonthContByIndexSelf()
	{
		return m_MonthRankContSelf;
	}
	
	public RankInfo F_GetWeekContByIndex(string index)
	{
		if(m_WeekRankCont.ContainsKey(index))
		{
			return m_WeekRankCont[index];
		}
		Debug.LogError("比赛赢取没有指定序号，序号为："+index);
		return null;
	}
	public RankInfo F_GetWeekContByIndexSelf()
	{
		return m_WeekRankContSelf;
	}
	#endregion

	#region 新闻信息
	
	//向服务器请求所有新闻
	public void F_GetAllNews()
	{
		// Sends getNews at most once per m_differNewTicks window counted from the last completed
		// parse; inside the window nothing is sent and no AllNewsOk fires, so callers keep reading
		// the cached entries.
		if(DateTime.Now.Ticks - m_LastNewTicks >= m_differNewTicks)
		{
			NetManager.RequestCallbackStringTable CallBack=new NetManager.RequestCallbackStringTable(newInfo_CallBack);
			m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getNews",null,CallBack,false);
		}
	}

	/// <summary>
	/// Rebuilds m_NewInfo from root/news, then raises AllNewsOk.
	/// </summary>
	public void newInfo_CallBack (string xml)
	{
		m_xmlDoc.LoadXml(xml); 
		XmlNodeList xmlNodeList=m_xmlDoc.SelectNodes("root/news");
		if(xmlNodeList != null)
		{
			m_NewInfo.Clear();
			for(int i=0;i<xmlNodeList.Count;i++)
			{
				#region debug
				Debuger.Log("news"+xmlNodeList[i].OuterXml);
				#endregion

				NewInfo info=new NewInfo();
				info.Index=int.Parse(xmlNodeList[i].Attributes["index"].Value);
				info.title=xmlNodeList[i].Attributes["title"].Value;
				// Turns the two characters backslash and n sent by the server into real line
				// breaks.
				info.info=xmlNodeList[i].Attributes["msg"].Value.Replace("\\n","\n");
				info.IsNew=int.Parse(xmlNodeList[i].Attributes["stu"].Value);
				if(xmlNodeList[i].Attributes["time"]!=null)
				{
					info.NewsTime=xmlNodeList[i].Attributes["time"].Value;
				}
				else
				{
					info.NewsTime="0_0_0_0_0_0";
				}
				// A news item gets a button only when it has href; the button label then comes
				// from a second attribute, which must also be present.
				if(xmlNodeList[i].Attributes["href"]!=null)
				{
					info.HasBtn=true;
					info.BtnName=xmlNodeList[i].Attributes["hreft"].Value;
					info.Url=xmlNodeList[i].Attributes["href"].Value;
				}
				else
				{
					info.HasBtn=false;
				}
				// Dictionary.Add throws on a repeated index, which stops the parse part-way and
				// leaves m_LastNewTicks unchanged.
				m_NewInfo.Add(info.Index,info);
			}
			// Starts the throttle window only after a full parse.
			m_LastNewTicks=DateTime.Now.Ticks;
		}
		m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.AllNewsOk,null,null);
	}
	
	/// <summary>
	/// Zero-based index i reads the entry whose server index is i+1.
	/// </summary>
	public NewInfo F_GetNewByIndex(int index)
	{
		if(m_NewInfo.ContainsKey(index+1))
		{
			return m_NewInfo[index+1];
		}
		Debug.LogError("新闻没有指定序号，序号为："+(index+1));
		return null;
	}
	
	//判断今天是否有新闻
	public bool F_IsHasNewsInToday()
	{
		// True when any entry has stu equal to 0.
		foreach(KeyValuePair<int,NewInfo> item in m_NewInfo)
		{
			if(item.Value.IsNew==0)
			{
				return true;
			}
		}
		return false;
	}
	
	#endregion

	#region 活动信息
	/// <summary>
	/// Receives the propagandas element on its own, which is why the paths start at propagandas
	/// rather than root. It flags a change when the new id list lost an entry or gained one, then
	/// rebuilds the lists keyed by sort.
	/// </summary>
	public void Propaganda_CallBack(string xml)
	{
		m_xmlDoc.LoadXml(xml);
		XmlNodeList xmlNodeList=m_xmlDoc.SelectNodes("propagandas/propaganda");
		if(xmlNodeList != null)
		{
			// For example old ids {a,b} and new {a} set the flag by count, old {a} and new {a,c}
			// set it through the unknown c, and the same ids in any order leave it unchanged.
			if(m_PropagandaIds.Count > xmlNodeList.Count)
			{
				// The flag is only set here; clearing it is left to the v_IfChangePropaganda
				// setter.
				m_IfChangePropaganda = true;
			}
			else
			{
				for(int i=0;i<xmlNodeList.Count;i++)
				{
					if(!m_PropagandaIds.Contains(xmlNodeList[i].Attributes["id"].Value))
					{
						m_IfChangePropaganda = true;
						break;
					}
				}
			}
			m_PropagandaIds.Clear();
			m_PropagandaInfo.Clear();
			PropagandaAfterIndex.Clear();
			for(int i=0;i<xmlNodeList.Count;i++)
			{
				PropagandaInfo info=new PropagandaInfo();
				info.Id=xmlNodeList[i].Attributes["id"].Value;
				info.index=int.Parse(xmlNodeList[i].Attributes["sort"].Value);
				info.type=int.Parse(xmlNodeList[i].Attributes["type"].Value);
				info.PropagandaImg=xmlNodeList[i].Attributes["image"].Value;
				info.PropagandaValue=xmlNodeList[i].Attributes["value"].Value;
				if(xmlNodeList[i].Attributes["afterLevelId"]!=null)
				{
					info.afterLevelId = int.Parse(xmlNodeList[i].Attributes["afterLevelId"].Value);
				}
				// A repeated afterLevelId is logged and listed once; a repeated sort value keeps
				// the first banner.
				if(PropagandaAfterIndex.Contains(info.afterLevelId))
				{
					Debuger.LogError("已经存在相同序号的宣传框位置，序号为："+info.afterLevelId);
				}
				else
				{
					PropagandaAfterIndex.Add(info.afterLevelId);
				}
				if(m_PropagandaInfo.ContainsKey(info.index))
				{
					Debug.LogError("已经存在相同序号的宣传框，序号为："+info.index);
				}
				else
				{
					m_PropagandaInfo.Add(info.index,info);
				}
				if(!m_PropagandaIds.Contains(info.Id))
				{
					m_PropagandaIds.Add(info.Id);
				}
			}
		}
	}
	
	/// <summary>
	/// Zero-based index maps to sort value index+1.
	/// </summary>
	public PropagandaInfo F_GetPropagandaByIndex(int index)
	{
		if(m_PropagandaInfo.ContainsKey(index+1))
		{
			return m_PropagandaInfo[index+1];
		}
		Debug.LogError("没有找到指定宣传框信息，序号为："+(index));
		return null;
	}
	
	/// <summary>
	/// Posts rAct with the caller's parameters; the reply goes to GetRandomActInfo_CallBack.
	/// </summary>
	public void F_GetRandomAct(Hashtable Parameter)
	{
		NetManager.RequestCallbackStringTable CallBack=new NetManager.RequestCallbackStringTable(GetRandomActInfo_CallBack);
		m_ControlMgr.m_WebHelper.F_PostInfoGetResult("rAct",Parameter,CallBack,false);
	}

	/// <summary>
	/// Set to true to discard the next random activity reply; the callback clears it after skipping
	/// one reply.
	/// </summary>
	public bool StopRandomCallBack;
	public void GetRandomActInfo_CallBack(string xml)
	{
		if(StopRandomCallBack)
		{
			StopRandomCallBack = false;
			return;
		}
		m_xmlDoc.LoadXml(xml);
		XmlNode info = m_xmlDoc.SelectSingleNode("root/activity");
		if(info!=null)
		{
			Debuger.Log("活动信息：" + info.OuterXml);
			m_RActiveInfo.Id=info.Attributes["id"].Value;
			m_RActiveInfo.type=int.Parse(info.Attributes["type"].Value);
			string ActInfo = info.Attributes["value"].Value;	
			m_RActiveInfo.ActiveImgAdd=info.Attributes["bg"].Value;
			m_RActiveInfo.GotoImgAdd=info.Attributes["btn"].Value;
			m_RActiveInfo.CloseImgAdd=info.Attributes["close"].Value;
			string GotoPoint=info.Attributes["btnp"].Value;	
			// Reorders an "a,b,c,d" string into Vector4(c,d,a,b); for example "10,20,300,400"
			// gives (300,400,10,20). Every part must be an integer.
			m_RActiveInfo.GotoInfo=new Vector4(int.Parse(GotoPoint.Split(',')[2]),int.Parse(GotoPoint.Split(',')[3]),int.Parse(GotoPoint.Split(',')[0]),int.Parse(GotoPoint.Split(',')[1]));
			string ClosePoint=info.Attributes["closep"].Value;	
			m_RActiveInfo.CloseInfo=new Vector4(int.Parse(ClosePoint.Split(',')[2]),int.Parse(ClosePoint.Split(',')[3]),int.Parse(ClosePoint.Split(',')[0]),int.Parse(ClosePoint.Split(',')[1]));
			string CoinsPoint=info.Attributes["p1"].Value;	
			m_RActiveInfo.CoinsInfo=new Vector4(int.Parse(CoinsPoint.Split(',')[2]),int.Parse(CoinsPoint.Split(',')[3]),int.Parse(CoinsPoint.Split(',')[0]),int.Parse(CoinsPoint.Split(',')[1]));
			string PricePoint=info.Attributes["p2"].Value;
			m_RActiveInfo.PriceInfo=new Vector4(int.Parse(PricePoint.Split(',')[2]),int.Parse(PricePoint.Split(',')[3]),int.Parse(PricePoint.Split(',')[0]),int.Parse(PricePoint.Split(',')[1]));
			// The value attribute is split by type: 1 is pid_price_coins, 2 is price_coins, 3 a
			// comma list of day bonuses, 4 the coins as a whole, and 5 coins_ followed by a comma
			// list of day bonuses. Other types keep the previous Pid, Price and Coins.
			switch(m_RActiveInfo.type)
			{
			case 1:
				string[] ProInfo=ActInfo.Split('_');
				m_RActiveInfo.Pid=ProInfo[0];
				m_RActiveInfo.Price=ProInfo[1];
				m_RActiveInfo.Coins=ProInfo[2];
				break;
			case 2:
				string[] ProInfo4=ActInfo.Split('_');
				m_RActiveInfo.Price=ProInfo4[0];
				m_RActiveInfo.Coins=ProInfo4[1];
				break;
			case 3:
				m_ControlMgr.m_DBMgr.m_LvDB.V_PlayerDayPayBonus.dayBonus.Clear();
				string[] DayBonus=ActInfo.Split(',');
				foreach(string item in DayBonus)
				{
					m_ControlMgr.m_DBMgr.m_LvDB.V_PlayerDayPayBonus.dayBonus.Add(item);
				}
				break;
			case 4:
				m_RActiveInfo.Coins=ActInfo;
				break;
			case 5:
				m_ControlMgr.m_DBMgr.m_LvDB.V_PlayerDayPayBonus.dayBonus.Clear();
				// For example value 500_10,20,30 gives Coins "500" and day bonuses 10, 20 and 30.
				m_RActiveInfo.Coins=ActInfo.Split('_')[0];
				string[] DayBonus5=ActInfo.Split('_')[1].Split(',');
				foreach(string item in DayBonus5)
				{
					m_ControlMgr.m_DBMgr.m_LvDB.V_PlayerDayPayBonus.dayBonus.Add(item);
				}
				break;
			}
			
			m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.ActiveOk2,null,null);
			
		}
		else
		{
			// Type 0 marks that no random activity is active; no ActiveOk2 event is raised in this
			// case.
			m_RActiveInfo.type = 0;
		}
	}
	#endregion 活动信息
	
	#region 游戏外的回调
	
	//获取活动信息
	public void F_GetAllPreferential()
	{
		// Posts getActivities; the reply goes to PreferentialInfo_CallBack.
		NetManager.RequestCallbackStringTable CallBack=new NetManager.RequestCallbackStringTable(PreferentialInfo_CallBack);
		m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getActivities",null,CallBack,false);
	}

	/// <summary>
	/// Rebuilds the activity tables from root/activity, then hands the ctrls and propagandas
	/// elements to their parsers and raises ActiveOk.
	/// </summary>
	public void PreferentialInfo_CallBack(string xml)
	{
		m_xmlDoc.LoadXml(xml);
		XmlNodeList xmlNodeList=m_xmlDoc.SelectNodes("root/activity");
		if(xmlNodeList != null)
		{
			m_ActiveInfo.Clear();
			m_ActiveEff.Clear();
			m_ActiveEidIndex.Clear();
			// Activities are keyed 1, 2, 3… in reply order regardless of their index attribute;
			// F_GetActiveByIndex adds one to a zero-based index to reach them.
			int ActInfoNum = 1;
			for(int i=0;i<xmlNodeList.Count;i++)
			{
				ActivityInfo info=new ActivityInfo();
				Debuger.Log("活动信息：" + xmlNodeList[i].OuterXml);
				info.Id=xmlNodeList[i].Attributes["eid"].Value;
				info.index=int.Parse(xmlNodeList[i].Attributes["index"].Value);
				info.type=int.Parse(xmlNodeList[i].Attributes["type"].Value);
				info.ActiveImgAdd=xmlNodeList[i].Attributes["img"].Value;
				info.GotoImgAdd=xmlNodeList[i].Attributes["btnbg"].Value;
				info.CloseImgAdd=xmlNodeList[i].Attributes["closebg"].Value;
				// Both rates default to 1 when absent.
				if(xmlNodeList[i].Attributes["rate"]!=null)
				{
					info.Rate=float.Parse(xmlNodeList[i].Attributes["rate"].Value);
				} else
				{
					info.Rate=1f;
				}
				if(xmlNodeList[i].Attributes["rateF"]!=null)
				{
					info.RateFirst=float.Parse(xmlNodeList[i].Attributes["rateF"].Value);
				} else
				{
					info.RateFirst=1f;
				}
				if(xmlNodeList[i].Attributes["href"]!=null)
				{
					info.GotoUrl=xmlNodeList[i].Attributes["href"].Value;
				}
				else
				{
					info.GotoUrl = string.Empty;
				}
				string GotoPoint=xmlNodeList[i].Attributes["btn"].Value;	
				info.GotoInfo=new Vector4(int.Parse(GotoPoint.Split(',')[2]),int.Parse(GotoPoint.Split(',')[3]),int.Parse(GotoPoint.Split(',')[0]),int.Parse(GotoPoint.Split(',')[1]));
				string ClosePoint=xmlNodeList[i].Attributes["close"].Value;	
				info.CloseInfo=new Vector4(int.Parse(ClosePoint.Split(',')[2]),int.Parse(ClosePoint.Split(',')[3]),int.Parse(ClosePoint.Split(',')[0]),int.Parse(ClosePoint.Split(',')[1]));
				// Only type 0 reads the direct-buy button fields; every other type gets -1 and
				// empty strings.
				if(info.type == 0)
				{
					if(xmlNodeList[i].Attributes["btnType"]!=null)
					{
						info.BtnType = int.Parse(xmlNodeList[i].Attributes["btnType"].Value);
					}
					else
					{
						info.BtnType = -1;
					}
					if(xmlNodeList[i].Attributes["pid"]!=null)
					{
						info.Pid = xmlNodeList[i].Attributes["pid"].Value;
					}
					else
					{
						info.Pid = string.Empty;
					}
					if(xmlNodeList[i].Attributes["gold"]!=null)
					{
						info.Gold = xmlNodeList[i].Attributes["gold"].Value;
					}
					else
					{
						info.Gold = string.Empty;
					}
				}
				else
				{
					info.BtnType = -1;
					info.Pid = string.Empty;
					info.Gold = string.Empty;
				}
				// eventValues such as 1_2;5_1.5 map effect 1 to "2" and effect 5 to "1.5"; parts
				// without '_' are skipped, and an effect already claimed by an earlier activity
				// stays with that one.
				if(xmlNodeList[i].Attributes["eventValues"]!=null)
				{
					string[] EffInfo=xmlNodeList[i].Attributes["eventValues"].Value.Split(';');			
					for(int j=0;j<EffInfo.Length;j++)
					{
						string[] Info2=EffInfo[j].Split('_');
						if(Info2.Length>=2)
						{
							if(m_ActiveEff.ContainsKey(int.Parse(Info2[0])))
							{
								Debuger.LogError("已经存在相同序号的活动，序号为："+Info2[0]);
							}
							else
							{
								info.ActType.Add(int.Parse(Info2[0]));
								m_ActiveEff.Add(int.Parse(Info2[0]), Info2[1]);
							}
						}
					}
				}
				if(xmlNodeList[i].Attributes["coins"]!=null)
				{
					info.TimeCoins = xmlNodeList[i].Attributes["coins"].Value;
				}
				else
				{
					info.TimeCoins=string.Empty;
				}
				if(xmlNodeList[i].Attributes["price"]!=null)
				{
					info.TimePrice = xmlNodeList[i].Attributes["price"].Value;
				}
				else
				{
					info.TimePrice=string.Empty;
				}
				if(xmlNodeList[i].Attributes["time"]!=null)
				{
					info.CountTime=int.Parse(xmlNodeList[i].Attributes["time"].Value);
				}
				else
				{
					info.CountTime=0;
				}
				// An empty or missing timepos becomes (99999, 99999).
				if(xmlNodeList[i].Attributes["timepos"]!=null)
				{
					if(xmlNodeList[i].Attributes["timepos"].Value == string.Empty)
					{
						info.TimePos = new Vector2(99999, 99999);
					}
					else
					{
						string TimePoint=xmlNodeList[i].Attributes["timepos"].Value;
						info.TimePos=new Vector2(int.Parse(TimePoint.Split(',')[0]),int.Parse(TimePoint.Split(',')[1]));
					}
				}
				else
				{
					info.TimePos = new Vector2(99999, 99999);
				}
				// These four types carry proid, which must then be present.
				if(info.type == 3 || info.type == 8 || info.type == 9 || info.type == 12)
				{
					info.info=xmlNodeList[i].Attributes["proid"].Value;
				}
				if(m_ActiveInfo.ContainsKey(ActInfoNum))
				{
					Debug.LogError("已经存在相同序号的活动，序号为："+ActInfoNum);
				}
				else
				{
					m_ActiveInfo.Add(ActInfoNum,info);
				}
				// Maps the numeric eid to the 1-based key of this activity; a repeated eid keeps
				// the first mapping.
				if(m_ActiveEidIndex.ContainsKey(int.Parse(info.Id)))
				{
					Debug.LogError("已经存在相同eid" + info.Id);
				}
				else
				{
					m_ActiveEidIndex.Add(int.Parse(info.Id),ActInfoNum);
				}
				ActInfoNum ++;
			}
		}
		XmlNode ctrl=m_xmlDoc.SelectSingleNode("root/ctrls");
		if(ctrl!=null)
		{
			m_ControlMgr.m_DBMgr.m_LvDB.Ctrls_CallBack(ctrl.OuterXml,false);
		}
		// Looked up before Propaganda_CallBack reloads the shared document with just this element.
		XmlNode propagandas=m_xmlDoc.SelectSingleNode("root/propagandas");
		if(propagandas != null)
		{
			Propaganda_CallBack(propagandas.OuterXml);
		}
		m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.ActiveOk,null,null);
    }

	/// <summary>
	/// Same as PreferentialInfo_CallBack except that activities sit under root/activities and
	/// effect 7 also sets the shop's V_ShopInfoExtra.
	/// </summary>
	public void PreferentialInfo_CallBack2(string xml)
	{
		m_xmlDoc.LoadXml(xml);
		XmlNodeList xmlNodeList=m_xmlDoc.SelectNodes("root/activities/activity");
		if(xmlNodeList != null)
		{
			m_ActiveInfo.Clear();
			m_ActiveEff.Clear();
			m_ActiveEidIndex.Clear();
			int ActInfoNum = 1;
			for(int i=0;i<xmlNodeList.Count;i++)
			{
				ActivityInfo info=new ActivityInfo();
				Debuger.Log("活动信息：" + xmlNodeList[i].OuterXml);
				info.Id=xmlNodeList[i].Attributes["eid"].Value;
				info.index=int.Parse(xmlNodeList[i].Attributes["index"].Value);
				info.type=int.Parse(xmlNodeList[i].Attributes["type"].Value);
				info.ActiveImgAdd=xmlNodeList[i].Attributes["img"].Value;
				info.GotoImgAdd=xmlNodeList[i].Attributes["btnbg"].Value;
				info.CloseImgAdd=xmlNodeList[i].Attributes["closebg"].Value;
				if(xmlNodeList[i].Attributes["rate"]!=null)
				{
					info.Rate=float.Parse(xmlNodeList[i].Attributes["rate"].Value);
				} else
				{
					info.Rate=1f;
				}
				if(xmlNodeList[i].Attributes["rateF"]!=null)
				{
					info.RateFirst=float.Parse(xmlNodeList[i].Attributes["rateF"].Value);
				} else
				{
					info.RateFirst=1f;
				}
				if(xmlNodeList[i].Attributes["href"]!=null)
				{
					info.GotoUrl=xmlNodeList[i].Attributes["href"].Value;
				}
				else
				{
					info.GotoUrl = string.Empty;
				}
				string GotoPoint=xmlNodeList[i].Attributes["btn"].Value;	
				info.GotoInfo=new Vector4(int.Parse(GotoPoint.Split(',')[2]),int.Parse(GotoPoint.Split(',')[3]),int.Parse(GotoPoint.Split(',')[0]),int.Parse(GotoPoint.Split(',')[1]));
				string ClosePoint=xmlNodeList[i].Attributes["close"].Value;	
				info.CloseInfo=new Vector4(int.Parse(ClosePoint.Split(',')[2]),int.Parse(ClosePoint.Split(',')[3]),int.Parse(ClosePoint.Split(',')[0]),int.Parse(ClosePoint.Split(',')[1]));
				if(info.type == 0)
				{
					if(xmlNodeList[i].Attributes["btnType"]!=null)
					{
						info.BtnType = int.Parse(xmlNodeList[i].Attributes["btnType"].Value);
					}
					else
					{
						info.BtnType = -1;
					}
					if(xmlNodeList[i].Attributes["pid"]!=null)
					{
						info.Pid = xmlNodeList[i].Attributes["pid"].Value;
					}
					else
					{
						info.Pid = string.Empty;
					}
					if(xmlNodeList[i].Attributes["gold"]!=null)
					{
						info.Gold = xmlNodeList[i].Attributes["gold"].Value;
					}
					else
					{
						info.Gold = string.Empty;
					}
				}
				else
				{
					info.BtnType = -1;
					info.Pid = string.Empty;
					info.Gold = string.Empty;
				}
				if(xmlNodeList[i].Attributes["eventValues"]!=null)
				{
					string[] EffInfo=xmlNodeList[i].Attributes["eventValues"].Value.Split(';');			
					for(int j=0;j<EffInfo.Length;j++)
					{
						string[] Info2=EffInfo[j].Split('_');
						if(Info2.Length>=2)
						{
							// Sets the shop value for every effect 7 seen, including ones later
							// skipped as duplicates, so the last effect 7 in the reply decides
							// that value.
							if(int.Parse(Info2[0])==7)
							{
								m_ControlMgr.m_DBMgr.m_ShopDB.V_ShopInfoExtra=float.Parse(Info2[1]);
							}
							if(m_ActiveEff.ContainsKey(int.Parse(Info2[0])))
							{
								Debuger.LogError("已经存在相同序号的活动，序号为："+Info2[0]);
							}
							else
							{
								info.ActType.Add(int.Parse(Info2[0]));
								m_ActiveEff.Add(int.Parse(Info2[0]), Info2[1]);
							}
						}
					}
				}
				if(xmlNodeList[i].Attributes["coins"]!=null)
				{
					info.TimeCoins = xmlNodeList[i].Attributes["coins"].Value;
				}
				else
				{
					info.TimeCoins=string.Empty;
				}
				if(xmlNodeList[i].Attributes["price"]!=null)
				{
					info.TimePrice = xmlNodeList[i].Attributes["price"].Value;
				}
				else
				{
					info.TimePrice=string.Empty;
				}
				if(xmlNodeList[i].Attributes["time"]!=null)
				{
					info.CountTime=int.Parse(xmlNodeList[i].Attributes["time"].Value);
				}
				else
				{
					info.CountTime=0;
				}
				if(xmlNodeList[i].Attributes["timepos"]!=null)
				{
					if(xmlNodeList[i].Attributes["timepos"].Value == string.Empty)
					{
						info.TimePos = new Vector2(99999, 99999);
					}
					else
					{
						string TimePoint=xmlNodeList[i].Attributes["timepos"].Value;
						info.TimePos=new Vector2(int.Parse(TimePoint.Split(',')[0]),int.Parse(TimePoint.Split(',')[1]));
					}
				}
				else
				{
					info.TimePos = new Vector2(99999, 99999);
				}
				if(info.type == 3 || info.type == 8 || info.type == 9 || info.type == 12)
				{
					info.info=xmlNodeList[i].Attributes["proid"].Value;
				}
				if(m_ActiveInfo.ContainsKey(ActInfoNum))
				{
					Debug.LogError("已经存在相同序号的活动，序号为："+ActInfoNum);
				}
				else
				{
					m_ActiveInfo.Add(ActInfoNum,info);
				}
				if(m_ActiveEidIndex.ContainsKey(int.Parse(info.Id)))
				{
					Debug.LogError("已经存在相同eid" + info.Id);
				}
				else
				{
					m_ActiveEidIndex.Add(int.Parse(info.Id),ActInfoNum);
				}
				ActInfoNum ++;
			}
		}
		XmlNode ctrl=m_xmlDoc.SelectSingleNode("root/ctrls");
		if(ctrl!=null)
		{
			m_ControlMgr.m_DBMgr.m_LvDB.Ctrls_CallBack(ctrl.OuterXml,false);
		}
		XmlNode propagandas=m_xmlDoc.SelectSingleNode("root/propagandas");
		if(propagandas != null)
		{
			Propaganda_CallBack(propagandas.OuterXml);
		}
		m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.ActiveOk,null,null);
	}

	/// <summary>
	/// Returns the 1-based key stored for the eid, or -1; F_GetActiveByIndex expects that key minus
	/// one.
	/// </summary>
	public int F_GetActiveByEidIndex(int eid)
	{
		if(m_ActiveEidIndex.ContainsKey(eid))
		{
			return m_ActiveEidIndex[eid];
		}
		Debuger.LogError("没有找到指定活动信息Eid，序号为："+eid);
		return -1;
	}

	public ActivityInfo F_GetActiveByIndex(int index)
	{
		if(m_ActiveInfo.ContainsKey(index+1))
		{
			return m_ActiveInfo[index+1];
		}
		Debuger.LogError("没有找到指定活动信息，序号为："+index);
		return null;
	}

	/// <summary>
	/// Parses the stored effect value as float on each call; -1 means the effect is not active.
	/// </summary>
	public float F_GetActiveEff(int index)
	{
		if(m_ActiveEff.ContainsKey(index))
		{
			return float.Parse(m_ActiveEff[index]);
		}
		return -1;
	}

	public string F_GetActiveEffString(int index)
	{
		if(m_ActiveEff.ContainsKey(index))
		{
			return m_ActiveEff[index];
		}
		return string.Empty;
	}

	#region 各种广告弹出条件
	/// <summary>
	/// Reads the event flags and the pay offers from the same reply. Each event node overwrites the
	/// flags, so the last one wins, and each one also passes the whole reply to Video777_CallBack.
	/// </summary>
	public void NotEnoughCoinsInfo_CallBack(string xml)
	{
		m_xmlDoc.LoadXml(xml);
		Debuger.Log(xml);
		XmlNodeList xmlNodeList=m_xmlDoc.SelectNodes("root/event");//获取标签下的子级标签
		
		if(xmlNodeList != null)
		{
			for(int i=0;i<xmlNodeList.Count;i++)
			{					
				m_notEnoughCoinsInfo.ifShopFirst=int.Parse(xmlNodeList[i].Attributes["flag"].Value);
				m_ifShopFirst=m_notEnoughCoinsInfo.ifShopFirst;
				
				if(xmlNodeList[i].Attributes["isAd"]!=null)
				{
					m_notEnoughCoinsInfo.IfAd=int.Parse(xmlNodeList[i].Attributes["isAd"].Value)==1;
					m_IfAd=m_notEnoughCoinsInfo.IfAd;
				}
				else
				{
					m_notEnoughCoinsInfo.IfAd=false;
					m_IfAd=m_notEnoughCoinsInfo.IfAd;
				}
				// Video777_CallBack reloads the same string into the shared document, so the
				// root/pay query below still sees this reply.
				Video777_CallBack(xml);
			}
		}
		
		//获取各金币不足弹出购买价格等信息
		xmlNodeList=m_xmlDoc.SelectNodes("root/pay");
		// The four lists are cleared together and filled in step; each pay node must carry pid,
		// value, price and vippo.
		if(xmlNodeList != null)
		{
			m_notEnoughCoinsInfo.info.Clear();
			m_notEnoughCoinsInfo.coins.Clear();
			m_notEnoughCoinsInfo.prices.Clear();
			m_notEnoughCoinsInfo.points.Clear();
			for(int i=0;i<xmlNodeList.Count;i++)
			{
				m_notEnoughCoinsInfo.info.Add(xmlNodeList[i].Attributes["pid"].Value);
				m_notEnoughCoinsInfo.coins.Add(xmlNodeList[i].Attributes["value"].Value);
				m_notEnoughCoinsInfo.prices.Add(xmlNodeList[i].Attributes["price"].Value);
				m_notEnoughCoinsInfo.points.Add(xmlNodeList[i].Attributes["vippo"].Value);
			}
		}
	}
	
	/// <summary>
	/// Reads the root/video node: rebate, type, tip title and tip content reset to empty when
	/// missing, but m_AdCoins keeps its old value when bonus is absent.
	/// </summary>
	public void Video777_CallBack(string xml)
	{
		Debuger.Log("Video777：" + xml);
		m_xmlDoc.LoadXml(xml);
		XmlNode info = m_xmlDoc.SelectSingleNode("root/video");
		if(info!=null)
		{
			if(info.Attributes["rebate"]!=null)
			{
				m_ifRebate = info.Attributes["rebate"].Value;
			}
			else
			{
				m_ifRebate=string.Empty;
			}
			if(info.Attributes["type"]!=null)
			{
				m_AdType = info.Attributes["type"].Value;
			}
			else
			{
				m_AdType=string.Empty;
			}
			if(info.Attributes["bonus"]!=null)
			{
				m_AdCoins=info.Attributes["bonus"].Value;
			}
			if(info.Attributes["tipsTitle"]!=null)
			{
				m_tipsTitle = info.Attributes["tipsTitle"].Value;
			}
			else
			{
				m_tipsTitle=string.Empty;
			}
			// advertiser is split on '_'; when the first part is vungle the second part is passed
			// to InitVungle.
			if(info.Attributes["advertiser"]!=null)
			{
				m_advertiser.Clear();
				string[] tip = info.Attributes["advertiser"].Value.Split('_');
				for(int i=0;i<tip.Length;i++)
				{
					m_advertiser.Add(tip[i]);
				}
				// Initialisation runs once: IFInitAd is set after the first advertiser list
				// whatever its first entry was.
				if(!m_ControlMgr.m_PhoneHelper.IFInitAd)
				{
					if(m_advertiser[0]=="unity")
					{
					}
					else if(m_advertiser[0]=="vungle")
					{
						m_ControlMgr.m_PhoneHelper.InitVungle(m_advertiser[1]);
					}
					
					m_ControlMgr.m_PhoneHelper.IFInitAd=true;
				}
			}
			if(info.Attributes["tipsContent"]!=null)
			{
				m_tipsContent = info.Attributes["tipsContent"].Value;
			}
			else
			{
				m_tipsContent=string.Empty;
			}
		}
	}
	
	public NotEnoughCoinsInfo F_GetNotEnoughCoinsByIndex()
	{
		return m_notEnoughCoinsInfo;
	}
	
	public void F_GetPostInfo()
	{
		NetManager.RequestCallbackStringTable CallBack=new NetManager.RequestCallbackStringTable(PostInfo_CallBack);
		m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getNotice",null,CallBack,false);
	}

	/// <summary>
	/// The reply's root element is notice itself; a non-empty text attribute is shown as a notice
	/// popup.
	/// </summary>
	void PostInfo_CallBack (string xml)
	{
		m_xmlDoc.LoadXml(xml);
		XmlNode info = m_xmlDoc.SelectSingleNode("notice");
		if(info!=null)
		{
			string msg = info.Attributes["text"].Value;
			if(!string.IsNullOrEmpty(msg))
			{
				m_ControlMgr.m_AlertMgr.F_ShowPopTipsWindow(EM_TipsStyle.Notice,msg,0,420,-205);
			}
		}
	}
	
	FirstPurchInfo m_PurchInfo = new FirstPurchInfo();
	
	//请求第一次过大厅时弹窗数据
	public void FirstPurch_CallBack(string xml)
	{
		// Only the Google platform parses this reply; on other platforms the previous offer stays.
		if(m_ControlMgr.PlatformType == EM_PlatformType.Google)
		{
			m_xmlDoc.LoadXml(xml);
			XmlNode info=m_xmlDoc.SelectSingleNode("root/firstPurchase");
			if(info!=null)
			{
				m_PurchInfo.ID=info.Attributes["id"].Value;
				m_PurchInfo.BG=info.Attributes["firstBg"].Value;
				
				m_PurchInfo.Pid.Clear();
				m_PurchInfo.Coins.Clear();
				m_PurchInfo.Price.Clear();
				m_PurchInfo.vippo.Clear();
				// Set whenever a firstPurchase node arrives; nothing in this method clears it.
				m_IfFirstPurch=true;
				
				if(info.Attributes["rate"]!=null)
				{
					m_Rate=float.Parse(info.Attributes["rate"].Value);
				}
				else
				{
					m_Rate=1f;
				}
				if(info.Attributes["rateF"]!=null)
				{
					m_RateFirst=float.Parse(info.Attributes["rateF"].Value);
				}
				else
				{
					m_RateFirst=1f;
				}
				
				// firstPay nodes sit beside firstPurchase under root and fill the four parallel
				// lists.
				XmlNodeList xmlNodeList=m_xmlDoc.SelectNodes("root/firstPay");
				
				if(xmlNodeList != null)
				{
					for(int i=0;i<xmlNodeList.Count;i++)
					{
						m_PurchInfo.Pid.Add(xmlNodeList[i].Attributes["pid"].Value);
						m_PurchInfo.Coins.Add(xmlNodeList[i].Attributes["value"].Value);
						m_PurchInfo.Price.Add(xmlNodeList[i].Attributes["price"].Value);
						m_PurchInfo.vippo.Add(xmlNodeList[i].Attributes["vippo"].Value);
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Posts getPlayerWins; SelfLog_CallBack fills m_SelfLog and the history.
	/// </summary>
	public void F_GetSelfLog()
	{
		
		NetManager.RequestCallbackStringTable CallBack=new NetManager.RequestCallbackStringTable(SelfLog_CallBack);
		m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getPlayerWins", null, CallBack,false);
	}

	/// <summary>
	/// Formats the statistics for display and raises SelfLog; nothing changes when no player node
	/// came back.
	/// </summary>
	void SelfLog_CallBack (string xml)
	{
		Debuger.Log("统计返回为："+xml);
		m_xmlDoc.LoadXml(xml);
		XmlNode info=m_xmlDoc.SelectSingleNode("player");
		if(info!=null)
		{
			m_ScenceHistoryInfo.Clear();
			// Large numbers are shown in millions: 3,400,000 becomes 3.4, formatted with no
			// decimals as "3M"; smaller values keep group separators.
			float Num=float.Parse(info.Attributes["highwin"].Value);
			if(Num>=1000000)
			{
				Num = Num/1000000;
				m_SelfLog.HightWin=Num.ToString("n0")+"M";
			}
			else
			{
				m_SelfLog.HightWin=Num.ToString("n0");
			}
			// The ratio uses M and K steps: 4200 gives "4K:1" and 950 gives "950:1".
			Num=float.Parse(info.Attributes["ration"].Value);
			if(Num>=1000000)
			{
				Num = Num/1000000;
				m_SelfLog.Hightration=Num.ToString("n0")+"M:1";
			}
			else if(Num>=1000)
			{
				Num = Num/1000;
				m_SelfLog.Hightration=Num.ToString("n0")+"K:1";
			}
			else
			{
				m_SelfLog.Hightration=Num.ToString("n0")+":1";
			}
			m_SelfLog.FreeSpin=info.Attributes["freespin"].Value;
			m_SelfLog.MiniGame=info.Attributes["game"].Value;
			Num=float.Parse(info.Attributes["t_win"].Value);
			if(Num>=1000000)
			{
				Num = Num/1000000;
				m_SelfLog.RaceHighWin=Num.ToString("n0")+"M";
			}
			else
			{
				m_SelfLog.RaceHighWin=Num.ToString("n0");
			}
			Num=float.Parse(info.Attributes["expup"].Value);
			if(Num>=1000000)
			{
				Num = Num/1000000;
				m_SelfLog.NextLevelExp=Num.ToString("n0")+"M";
			}
			else
			{
				m_SelfLog.NextLevelExp=Num.ToString("n0");
			}
			Num=float.Parse(info.Attributes["ntlvlbonus"].Value);
			if(Num>=1000000)
			{
				Num = Num/1000000;
				m_SelfLog.NextLevelBonus=Num.ToString("n0")+"M";
			}
			else
			{
				m_SelfLog.NextLevelBonus=Num.ToString("n0");
			}
			m_SelfLog.NextLevelBet=info.Attributes["ntlvlbet"].Value;
			
			// t_history rows look like index,name,rank,reward,time joined by '|'; a repeated index
			// makes Dictionary.Add throw.
			if(!string.IsNullOrEmpty(info.Attributes["t_history"].Value))
			{
				string[] arr=info.Attributes["t_history"].Value.Split('|');
				for(int i=0;i<arr.Length;i++)
				{
					string[] Info=arr[i].Split(',');
					ScenceHistoryInfo ScenceInfo=new ScenceHistoryInfo();
					ScenceInfo.index=int.Parse(Info[0]);
					ScenceInfo.missionName=Info[1];
					ScenceInfo.rank=Info[2];
					ScenceInfo.reward=Info[3];
					ScenceInfo.WinTime=Info[4];
					m_ScenceHistoryInfo.Add(ScenceInfo.index,ScenceInfo);
				}
			}
			// level looks like my;leftLevel,leftName;rightLevel,rightName, for example
			// 12;11,A;13,B.
			if(info.Attributes["level"]!=null)
			{
				string[] arr=info.Attributes["level"].Value.Split(';');
				m_SelfLog.MyLevel=int.Parse(arr[0]);
				string[] arr2=arr[1].Split(',');
				m_SelfLog.LeftLevel=int.Parse(arr2[0]);
				m_SelfLog.LeftName=arr2[1];
				arr2=arr[2].Split(',');
				m_SelfLog.RightLevel=int.Parse(arr2[0]);
				m_SelfLog.RightName=arr2[1];
			}
			
			m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.SelfLog,null,null);
		}
	}
	
	/// <summary>
	/// Asks for the rate bonus; the reply raises RateUsWindow with "1" when an ad node exists and
	/// "0" otherwise.
	/// </summary>
	public void F_GetRateUsResult()
	{
		Debuger.Log("F_GetRateUsResultHeHe");
		
		NetManager.RequestCallbackStringTable CallBack=new NetManager.RequestCallbackStringTable(RateBonus_CallBack);
		m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getRateBonus",null,CallBack,false);
	}

	void RateBonus_CallBack(string xml)
	{
		m_xmlDoc.LoadXml(xml);
		XmlNodeList xmlNodeList=m_xmlDoc.SelectNodes("root/ad");//获取标签下的子级标签
		if(xmlNodeList!=null)
		{
			if(xmlNodeList.Count>0)
			{
				// Only the first ad node's bonus is used.
				m_RateBonus=int.Parse(xmlNodeList[0].Attributes["bonus"].Value);
				m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.RateUsWindow,"1",null);
			}
			else
			{
				m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.RateUsWindow,"0",null);
			}
		}
		else
		{
			m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.RateUsWindow,"0",null);
		}
	}

	public void F_GetRateUsResult2()
	{
		Debuger.Log("F_GetRateUsResult2HeHe");
		
		NetManager.RequestCallbackStringTable CallBack=new NetManager.RequestCallbackStringTable(RateBag_CallBack);
		m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getReviewBonus",null,CallBack,false);
	}

	void RateBag_CallBack(string xml)
	{
	}
	#endregion 各种广告弹出条件
	
	#region 是否含有限时购买项
	//是否含有限时购买项
	public bool F_IsLimitShopping()
	{
		// Looks only at the first type-3 activity met: its CountTime decides the answer, and later
		// type-3 entries are not checked.
		foreach(KeyValuePair<int,ActivityInfo> item in m_ActiveInfo)
		{
			if(item.Value.type==3)
			{
				if(item.Value.CountTime>0)
				{
					return true;
				}
				else
				{
					return false;
				}
			}
		}
		return false;
	}
	//获取限时购买项倒计时
	public ActivityInfo F_GetLimitShoppingTime()
	{
		// Returns the first type-3 activity whatever its time left, or logs and returns null.
		foreach(KeyValuePair<int,ActivityInfo> item in m_ActiveInfo)
		{
			if(item.Value.type==3)
			{
				return item.Value;
			}
		}
		Debug.LogError("没有找到合适的限时购买信息");
		return null;
	}
	
	public string F_GetLimitShoppingIndex()
	{
		// Returns the zero-based position, in enumeration order, of the first type-3 activity with
		// time left, as a string; an empty string means none. A type-3 entry without time is
		// skipped and the search goes on.
		int i=0;
		foreach(KeyValuePair<int,ActivityInfo> item in m_ActiveInfo)
		{
			if(item.Value.type==3)
			{
				if(item.Value.CountTime>0)
				{
					return i.ToString();
				}
			}
			i++;
		}
		return string.Empty;
	}
	#endregion 是否含有限时购买项
	
	#region 购买双倍激活
	//是否含有双倍
	public bool F_IsDouble(int Type)
	{
		// True when any activity claimed the effect type in its ActType list.
		foreach(KeyValuePair<int,ActivityInfo> item in m_ActiveInfo)
		{
			if(item.Value.ActType.Contains(Type))
			{
				return true;
			}
		}
		return false;
	}
	//获取双倍倒计时
	public ActivityInfo F_GetDouble(int Type)
	{
		foreach(KeyValuePair<int,ActivityInfo> item in m_ActiveInfo)
		{
			if(item.Value.ActType.Contains(Type))
			{
				return item.Value;
			}
		}
		return null;
	}
	
	/// <summary>
	/// Zero-based position, as a string, of the first activity with that effect, or empty when none
	/// has it.
	/// </summary>
	public string F_GetDoubleIndex(int Type)
	{
		int i=0;
		foreach(KeyValuePair<int,ActivityInfo> item in m_ActiveInfo)
		{
			if(item.Value.ActType.Contains(Type))
			{
				return i.ToString();
			}
			i++;
		}
		return string.Empty;
	}
	
	#endregion 购买双倍激活
	#endregion 游戏外的回调
	
	#region DailyTasks
	
	/// <summary>
	/// Posts taskList and passes the reply to the caller's callback, not to DailyTasks_CallBack.
	/// </summary>
	public void F_InfoDailyTasks(NetManager.RequestCallbackStringTable CallBackFun = null)
	{
		m_ControlMgr.m_WebHelper.F_PostInfoGetResult("taskList",null,CallBackFun,false);
	}
	
	/// <summary>
	/// Collects the bonus of one task; the reply refreshes the task list through
	/// DailyTasks_CallBack.
	/// </summary>
	public void F_GetDailyTasks(int index)
	{
		NetManager.RequestCallbackStringTable CallBack=new NetManager.RequestCallbackStringTable(DailyTasks_CallBack);
		Hashtable hashTable=new Hashtable();
		hashTable.Add("index",index.ToString());
		m_ControlMgr.m_WebHelper.F_PostInfoGetResult("collectTaskBonus",hashTable,CallBack,false);
	}
	
	/// <summary>
	/// The exact string &lt;root&gt;&lt;/root&gt; means no change and leaves every field as it was;
	/// any other reply without a multiplier node resets all fields to defaults.
	/// </summary>
	public void SpinTurntable(string xml)
	{
		if(xml == "<root></root>")
		{
			return ;
		}
		m_xmlDoc.LoadXml(xml);
		XmlNode info = m_xmlDoc.SelectSingleNode("root/multiplier");
		// Attributes missing from the node keep their previous values.
		if(info!=null)
		{
			if(info.Attributes["base"]!=null)
			{
				SpinTurntable_base=info.Attributes["base"].Value;
			}
			
			if(info.Attributes["value"]!=null)
			{
				SpinTurntable_value=info.Attributes["value"].Value.Split(',');
			}
			
			if(info.Attributes["pid"]!=null)
			{
				SpinTurntable_pid = info.Attributes["pid"].Value;
			}
			
			if(info.Attributes["price"]!=null)
			{
				SpinTurntable_price = info.Attributes["price"].Value;
			}
			
			if(info.Attributes["m"]!=null)
			{
				SpinTurntable_m = info.Attributes["m"].Value;
			}
			
			if(info.Attributes["collect"]!=null)
			{
				SpinTurntable_collect = info.Attributes["collect"].Value;
			}

			if(info.Attributes["maxCount"]!=null)
			{
				SpinTurntable_maxCount = info.Attributes["maxCount"].Value;
			}

			if(info.Attributes["buyCount"]!=null)
			{
				SpinTurntable_buyCount = info.Attributes["buyCount"].Value;
			}

			if(info.Attributes["spinCount"]!=null)
			{
				SpinTurntable_spinCount = info.Attributes["spinCount"].Value;
			}

			if(info.Attributes["goldValue"]!=null)
			{
				SpinTurntable_goldValue = info.Attributes["goldValue"].Value.Split(',');
			}
			
			if(info.Attributes["goldSpinCount"]!=null)
			{
				SpinTurntable_goldSpinCount = info.Attributes["goldSpinCount"].Value;
			}
		}
		else
		{
			SpinTurntable_base = "0";
			SpinTurntable_value = null;
			SpinTurntable_pid = null;
			SpinTurntable_price = "0";
			SpinTurntable_m = "1";
			SpinTurntable_collect = "0_0";
			SpinTurntable_maxCount = "0";
			SpinTurntable_buyCount = "0";
			SpinTurntable_spinCount = "0";
			SpinTurntable_goldValue = null;
			SpinTurntable_goldSpinCount = "0";
		}
	}

	/// <summary>
	/// Same pattern as SpinTurntable for root/target; HasCheckSpinMission is raised only when the
	/// node exists.
	/// </summary>
	public void SpinMission(string xml)
	{
		if(xml == "<root></root>")
		{
			return ;
		}
		m_xmlDoc.LoadXml(xml);
		XmlNode info = m_xmlDoc.SelectSingleNode("root/target");
		if(info!=null)
		{
			if(info.Attributes["targetCount"]!=null)
			{
				SpinMission_targetCount = int.Parse(info.Attributes["targetCount"].Value);
			}
			
			if(info.Attributes["spinCount"]!=null)
			{
				SpinMission_spinCount = int.Parse(info.Attributes["spinCount"].Value);
			}
			
			if(info.Attributes["bonus"]!=null)
			{
				SpinMission_bonus = long.Parse(info.Attributes["bonus"].Value);
			}
			
			if(info.Attributes["win"]!=null)
			{
				SpinMission_win = long.Parse(info.Attributes["win"].Value);
			}
			
			if(info.Attributes["targetWin"]!=null)
			{
				SpinMission_targetWin = long.Parse(info.Attributes["targetWin"].Value);
			}
			
			if(info.Attributes["canCollect"]!=null)
			{
				SpinMission_canCollect = info.Attributes["canCollect"].Value;
			}
			

			m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.HasCheckSpinMission,null,null);

		}
		else
		{
			SpinMission_targetCount = 0;
			SpinMission_spinCount = 0;
			SpinMission_bonus = 0;
			SpinMission_win = 0;
			SpinMission_targetWin = 0;
			SpinMission_canCollect = "false";
		}
	}

	public bool AdPlayStatic = false;
	public string AdPlayIsComplete = "false";
	/// <summary>
	/// Rebuilds the list of interstitial types, skipping nodes without type and logging repeats.
	/// </summary>
	public void Interstitials_CallBack(string xml)
	{
		if(xml == "<root></root>")
		{
			return ;
		}
		m_xmlDoc.LoadXml(xml);
		XmlNodeList xmlNodeList=m_xmlDoc.SelectNodes("root/interstitials/interstitial");
		if(xmlNodeList!=null)
		{
			InterstitialAD.Clear();
			for(int i=0;i<xmlNodeList.Count;i++)
			{
				if(xmlNodeList[i].Attributes["type"]!=null)
				{
					string taskIndex = xmlNodeList[i].Attributes["type"].Value;
					if(!InterstitialAD.Contains(taskIndex))
					{
						InterstitialAD.Add(taskIndex);
					}
					else
					{
						Debug.LogError("收到重复的广告任务index:"+taskIndex);
					}
				}
			}
		}
		else
		{
			InterstitialAD.Clear();
		}
	}

	/// <summary>
	/// Same pattern for root/first: missing attributes keep old values, and a reply without first
	/// zeroes the offer.
	/// </summary>
	public void FirstBuy_CallBack(string xml)
	{
		if(xml == "<root></root>")
		{
			return ;
		}
		m_xmlDoc.LoadXml(xml);
		XmlNode info = m_xmlDoc.SelectSingleNode("root/first");
		if(info!=null)
		{
			if(info.Attributes["pid"]!=null)
			{
				FiristBuy_pid=info.Attributes["pid"].Value;
			}
			
			if(info.Attributes["vippo"]!=null)
			{
				FirstBuy_vippo=long.Parse(info.Attributes["vippo"].Value);
			}

			if(info.Attributes["value"]!=null)
			{
				FirstBuy_value = long.Parse(info.Attributes["value"].Value);
			}
			
			if(info.Attributes["price"]!=null)
			{
				FirstBuy_price=float.Parse(info.Attributes["price"].Value);
			}
			
			if(info.Attributes["remainder"]!=null)
			{
				FirstBuy_remainder=long.Parse(info.Attributes["remainder"].Value);
			}
		}
		else
		{
			FiristBuy_pid = string.Empty;
			FirstBuy_vippo=0;
			FirstBuy_value=0;
			FirstBuy_price=0;
			FirstBuy_remainder=0;
		}
	}

	//返回任务值
	public void DailyTasks_CallBack (string xml)
	{
		// An empty reply keeps everything; otherwise reads the ad info, the overall task totals
		// and the task list, then tells a present DailyTaskTips object to refresh.
		if(xml == "<root></root>")
		{
			return ;
		}
		m_xmlDoc.LoadXml(xml);
		// The video node sets the ad flag and advertiser, and both reset when the node is absent.
		XmlNode adXml = m_xmlDoc.SelectSingleNode("root/dailyTasks/video");
		if(adXml!=null)
		{
			if(adXml.Attributes["isAd"]!=null)
			{
				IsAd=adXml.Attributes["isAd"].Value;
			}
			else
			{
				IsAd="0";
			}
			if(adXml.Attributes["advertiser"]!=null)
			{
				Advertiser=adXml.Attributes["advertiser"].Value;
			}
			else
			{
				Advertiser=string.Empty;
			}
		}
		else
		{
			IsAd="0";
			Advertiser=string.Empty;
		}
		// Each total falls back to its default when its attribute is missing; when the dailyTasks
		// node itself is missing every total keeps its old value.
		XmlNode info = m_xmlDoc.SelectSingleNode("root/dailyTasks");
		if(info!=null)
		{
			if(info.Attributes["left"]!=null)
			{
				LeftAllTasks = int.Parse(info.Attributes["left"].Value);
			}
			else
			{
				LeftAllTasks = 0;
			}
			if(info.Attributes["bonus"]!=null)
			{
				BonusAllTasks = long.Parse(info.Attributes["bonus"].Value);
			}
			else
			{
				BonusAllTasks = 0;
			}
			if(info.Attributes["isCollect"]!=null)
			{
				IsCollectAllTasks = info.Attributes["isCollect"].Value;
			}
			else
			{
				IsCollectAllTasks = "false";
			}
			if(info.Attributes["leftTime"]!=null)
			{
				LeftTimeAllTasks=float.Parse(info.Attributes["leftTime"].Value);
			}
			else
			{
				LeftTimeAllTasks=0;
			}
			if(info.Attributes["pop"]!=null)
			{
				pop = info.Attributes["pop"].Value;
			}
			else
			{
				pop = "false";
			}
			if(info.Attributes["reset"]!=null)
			{
				TaskReset = info.Attributes["reset"].Value;
			}
			else
			{
				TaskReset = "false";
			}
		}
		XmlNodeList xmlNodeList=m_xmlDoc.SelectNodes("root/dailyTasks/task");
		if(xmlNodeList!=null)
		{
			// The dictionary is rebuilt from scratch on each non-empty reply.
			DailyTasksDic.Clear();
			for(int i=0;i<xmlNodeList.Count;i++)
			{
				DailyTasks dailyTaskInfo=new DailyTasks();
				// Tasks without an index are skipped; a repeated index keeps the first task and
				// logs an error.
				if(xmlNodeList[i].Attributes["index"]!=null)
				{
					int taskIndex = int.Parse(xmlNodeList[i].Attributes["index"].Value);
					if(!DailyTasksDic.ContainsKey(taskIndex))
					{
						DailyTasksDic.Add(taskIndex,dailyTaskInfo);
						if(xmlNodeList[i].Attributes["icon"]!=null)
						{
							DailyTasksDic[taskIndex].iconTask=xmlNodeList[i].Attributes["icon"].Value;
						}
						if(xmlNodeList[i].Attributes["content"]!=null)
						{
							DailyTasksDic[taskIndex].contentTask=xmlNodeList[i].Attributes["content"].Value;
						}
						if(xmlNodeList[i].Attributes["target"]!=null)
						{
							DailyTasksDic[taskIndex].targetTask=long.Parse(xmlNodeList[i].Attributes["target"].Value);
						}
						if(xmlNodeList[i].Attributes["finish"]!=null)
						{
							DailyTasksDic[taskIndex].finishTask=long.Parse(xmlNodeList[i].Attributes["finish"].Value);
						}
						if(xmlNodeList[i].Attributes["bonus"]!=null)
						{
							DailyTasksDic[taskIndex].bonusTask=long.Parse(xmlNodeList[i].Attributes["bonus"].Value);
						}
						if(xmlNodeList[i].Attributes["isFinish"]!=null)
						{
							DailyTasksDic[taskIndex].isFinishTask=xmlNodeList[i].Attributes["isFinish"].Value;
						}
						if(xmlNodeList[i].Attributes["isCollect"]!=null)
						{
							DailyTasksDic[taskIndex].isCollectTask=xmlNodeList[i].Attributes["isCollect"].Value;
						}
						if(xmlNodeList[i].Attributes["pop"]!=null)
						{
							DailyTasksDic[taskIndex].pop=xmlNodeList[i].Attributes["pop"].Value;
						}
					}
					else
					{
						Debug.LogError("收到重复的每日任务index:"+taskIndex);
					}
				}
			}
		}
		// Refreshes the tips panel only when a DailyTaskTips object exists in the scene.
		if(GameObject.Find("DailyTaskTips"))
		{
			GameObject.Find("DailyTaskTips").GetComponent<DailyTaskTips_pre>().ClickDailyTasks();
		}
	}

	#endregion
}
