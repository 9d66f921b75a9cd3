/*
 * Holds the catalogue of slot levels that the server sends, together with the jackpot and
 * tournament notices that go with it. SlotsInfo_CallBack parses the slots XML into MissionInfo
 * records and files them into four sorted dictionaries, one per slots type, keyed by the server's
 * Index. It then lays out lobby icon positions for each dictionary and copies the category named
 * by V_NeedMissionType into m_MissionDic, which the lookup methods search. IndiaAllJackPot play
 * entries register their mission Id under a pool id in m_MissionPool, and JackPot_CallBack and
 * JackPot_CallBack2 later use it to overwrite those missions' AllJackPot values. The notice
 * callbacks queue ids not seen before, and callers drain them one at a time through the
 * F_IfScence… and F_GetScence…Index pairs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MissionDB : DataBase
{
	/// <summary>
	/// Position of an extra activity slot that the lobby layout in SlotsInfo_CallBack inserts
	/// between mission icons; only IconPosX and IconPosY are set there, in the same coordinate
	/// space as MissionInfo.IconPosX and IconPosY.
	/// </summary>
	public class ActivityWindowInfo
	{
		public float IconPosX;

		public float IconPosY;

		public string IconType = "1";
	}

	/// <summary>
	/// One slot level parsed from an s node of the slots XML; most fields are set only when their
	/// attribute, or their play-type entry in the pl attribute, is present, and otherwise keep the
	/// defaults declared here.
	/// </summary>
	public class MissionInfo
	{
		public string name = string.Empty;

		/// <summary>
		/// Taken from the required sid attribute; F_GetChapterInfoById matches it exactly,
		/// F_GetChapterInfoById2 matches its value modulo 1000, and m_MissionPool stores it.
		/// </summary>
		public int Id;

		/// <summary>
		/// From the i attribute and used as the key in the category dictionaries and m_MissionDic,
		/// so it must be unique within one type; the layout loops also expect a category's keys to
		/// run 0, 1, 2 and so on without gaps.
		/// </summary>
		public int Index;

		/// <summary>
		/// Size class used by the layout. The parser stores the it attribute plus one, so it = 0
		/// becomes 1. Value 1 is a half-height icon stacked two per column, 2 takes a full column,
		/// and any other value takes a double-width slot; the value also picks the _N suffix of
		/// IconUrl.
		/// </summary>
		public int IconType = 1;

		/// <summary>
		/// Raw jt attribute text, or null when the attribute is absent.
		/// </summary>
		public string jt;

		/// <summary>
		/// Lobby coordinates written by the layout loops at the end of SlotsInfo_CallBack, after
		/// all nodes are parsed.
		/// </summary>
		public float IconPosX;

		public float IconPosY;

		/// <summary>
		/// Resource prefix from root/base rs joined with the node's res attribute; stays empty when
		/// res is missing.
		/// </summary>
		public string DownUrl = string.Empty;

		/// <summary>
		/// Icon prefix from root/base is joined with the si attribute, with .png replaced by
		/// _IconType.png.
		/// </summary>
		public string IconUrl = string.Empty;

		public string icon;

		public string IconAniUrl = string.Empty;

		/// <summary>
		/// Filled from the fourth sh flag split on underscores; items are appended, and the list
		/// stays empty when that flag is "0".
		/// </summary>
		public List<EM_PlayMovieTrigger> requireMovie = new List<EM_PlayMovieTrigger>();

		public long RewardPool;

		public int OpenRule;

		public long LastUseBet;

		public long LastUseBet2;

		public long ConstUseBet;

		public float MinBet;

		/// <summary>
		/// Read from rq and a; only askType 0 entries are compared against the lv argument by
		/// CheckIsMissionIsOpen and F_GetMissionDownload.
		/// </summary>
		public int askType;

		public int askValue;

		public int isNew;

		public bool NewGame;

		/// <summary>
		/// True while the mission is locked. It is set from io == 0 and cleared by
		/// CheckIsMissionIsOpen, and a mission that is unlocked at parse time is counted into
		/// UnLockMissionNum.
		/// </summary>
		public bool islcok = true;

		/// <summary>
		/// Set from itm == 1; when true the parser also requires the tdt, tt, tty, tp and tps
		/// attributes.
		/// </summary>
		public bool isRace;

		public int CloseTime;

		public int AllTime;

		public int RaceType;

		public string RacePool = string.Empty;

		public int popleNum;

		/// <summary>
		/// True whenever an sf attribute was present, whatever its content; it also stops btc from
		/// being kept.
		/// </summary>
		public bool IfFreeSel;

		/// <summary>
		/// Three parallel lists built from sf items of the form index_bonus_num. With exactly four
		/// items, index 5 and bonus 0 are appended to the first two lists only, and SMFreeSpin
		/// appends one more count to the Num list, so the three lists need not have equal lengths.
		/// </summary>
		public List<int> m_SellectFreeSpinIndexOne = new List<int>();

		public List<long> m_SellectFreeSpinBonusOne = new List<long>();

		public List<int> m_SellectFreeSpinNumOne = new List<int>();

		/// <summary>
		/// Required f attribute; F_ChangeMissionFreeSpin adds to it or subtracts from it, and a
		/// nonzero value stops btc from being kept.
		/// </summary>
		public int FreeTime;

		public int FreeAll;

		public long FreeBonusAll;

		public int MiniGame;

		/// <summary>
		/// Kept unless gt is present; the gt value is cast without a range check.
		/// </summary>
		public EM_MiniGameType GameType = EM_MiniGameType.Selectlimit;

		public string[] BigAnim345AllDate;

		public string[] CuddlyPlayAllDate;

		public string CuddlyPlayOldLv = "0";

		public string[] GloriousPlayMiniGameAll;

		public List<long> JackPotFourBase = new List<long>();

		public List<long> JackPotFourAdd = new List<long>();

		public float GloriousPlayCollectNum;

		public float GloriousPlayCollectTemp;

		public List<string> SlotsType = new List<string>();

		public string[] AddMultWildPos;

		public string AddMultWildMult = "1";

		public string[] AddMultWildOtherPos;

		public string AddMultWildOtherMult = "1";

		public string[] CollectThreeWildPos;

		public List<string> CollectThreeWildLock;

		public int CollectThreeWildNum;

		public int JumpFreespinMult;

		public string[] CollectWildSameMultPos;

		public int CollectWildSameMult = 1;

		public string UnicornMagicFreeSpinNow;

		public int UnicornMagicType = -1;

		public string[] UnicornMagicMiniGame;

		public string[] UnicornMagicFreeSpin;

		public long FileSize;

		public float NeedVer;

		public string[] AdminTest;

		public string[] MinersTNTPos;

		public string[] MinersBrokenPos;

		public string MinersBrokenNum = "0";

		public string MinersTurntableAllWin = "0";

		public string[] MinersTurntableArr;

		public List<string> MinersTurntablePos = new List<string>();

		public string MinersTurntableMult = "0";

		public string MinersTurntableNum = "0";

		public string[] AllPoseidonMiniGame;

		public string[] MedusaGameAllBouns;

		public string MedusaGameBouns;

		public string[] MedusaGameClick;

		public string[] runRowEffArr;

		public string[] ExpandingRowArr;

		public List<string> runRowName = new List<string>();

		public bool hasExpanding;

		public bool HasMedusaRespin;

		public string[] MedusaRespinLockPos;

		public uint MedusaRespinLockIcon;

		public List<string> SaveRespinBet = new List<string>();

		public string WildChangeAnim = "1";

		public string WildChangeIcon = "1";

		public string WildRoseCollect = string.Empty;

		public Dictionary<int, GameObject> RespinLockPosList = new Dictionary<int, GameObject>();

		public Dictionary<int, string> StopIconLableDic = new Dictionary<int, string>();

		public int SmFreeSpinNum;

		public int SmFreeSpinMultL;

		public int SmFreeSpinMultR;

		public string[] SuperJackpot;

		/// <summary>
		/// The Once…Base triple is written by MinersGoldTurntable, CuddlyPlay, OneJackPot2,
		/// ReSpinNew2, VampireMoneyJackPot and WildRosePlayer entries; when pl holds more than one
		/// of these, the last entry parsed wins.
		/// </summary>
		public long OnceMinorBase;

		public long OnceGrandBase;

		public long OnceMajorBase;

		/// <summary>
		/// Set by ReSpinNew and ReSpinNew2 from their payloads, and set to 1 by MedusaRespin when a
		/// respin is pending.
		/// </summary>
		public int RespinSpinNumNow;

		public int RespinSpinNumAll;

		public int counterNum;

		public string[] RespinNewInfo;

		public bool RespinBonusStart;

		public long RespinBonus;

		/// <summary>
		/// True when a ReSpinNew or ReSpinNew2 entry reports a current count above zero; a true
		/// value stops btc from being kept.
		/// </summary>
		public bool m_IfNewRespin;

		public float AllTopCollectNum;

		public float NowTopCollectNum;

		public int RewardTopCollectNum;

		/// <summary>
		/// The OnceMinor, OnceGrand and OnceMajor values follow the same last-entry-wins rule, with
		/// OneJackPot, ReSpinNew and OnceJackPot also writing them.
		/// </summary>
		public long OnceMinor;

		public long OnceGrand;

		public long OnceMajor;

		public string[] OnceCollectPos;

		public int OnceCollectNum;

		public long OnceRewardNum;

		public string[] CollectWildPos;

		public string[] CollectWildSurplusNum;

		public string[] CollectWildBet;

		public string[] CollectIconBonus;

		public string[] CollectIconJackPot;

		public string CollectIconBonusNow;

		public int CollectIconBonusPos;

		/// <summary>
		/// First set from i_n, i_ns and ic_b, then overwritten by any WalletBar or GeniesCollect
		/// entry, because pl is parsed afterwards.
		/// </summary>
		public int IconNowNum;

		public int IconFullNum;

		public float IconBonus;

		public bool CollectMiniGame;

		/// <summary>
		/// Keyed by group position in the ice attribute; an empty group maps to an empty list.
		/// </summary>
		public Dictionary<int, List<int>> IconOut = new Dictionary<int, List<int>>();

		public List<int> IconOutSpin = new List<int>();

		public List<int> IconOutFreeSpin = new List<int>();

		/// <summary>
		/// Null unless ib holds entries of the form bet_count; bets become float keys, so a
		/// repeated bet makes Add throw.
		/// </summary>
		public Dictionary<float, int> IconBet = new Dictionary<float, int>();

		public int AllJackPotID;

		/// <summary>
		/// Stays -1 until an IndiaAllJackPot entry is parsed; then it is 1 for more than three pool
		/// values, 2 for exactly one, and 0 for two or three.
		/// </summary>
		public int AllJackPotPanelType = -1;

		/// <summary>
		/// Filled from IndiaAllJackPot values; the jackpot callbacks overwrite it by position, so
		/// its length caps how many server values fit.
		/// </summary>
		public List<long> AllJackPot = new List<long>();

		public List<float> AllJackPotBet = new List<float>();

		public long AllJackPotBonus;

		public int AllJackPotType;

		public List<int> AllJackPotDia = new List<int>();

		public string CollectSprite9 = "0";

		public string CollectSprite12 = "0";

		public int OneJackPotGo;

		public int OneJackPotAll;

		public long OneJackPotMinor;

		public long OneJackPotMajor;

		public long OneJackPotMega;

		public int CollectSprite;

		/// <summary>
		/// True only after a non-empty Respin payload; an empty one sets it false along with
		/// RespinNum -1.
		/// </summary>
		public bool IfRespin;

		public int RespinNum;

		public int RespinAll;

		/// <summary>
		/// Respin key to icon list, built from the '|'-separated key-icons groups of a Respin
		/// payload.
		/// </summary>
		public Dictionary<int, List<int>> RespinAnim = new Dictionary<int, List<int>>();

		/// <summary>
		/// i_j attribute text, or empty when absent.
		/// </summary>
		public string JackPot = string.Empty;

		public string Dragons = string.Empty;

		public string ComeIcon = string.Empty;

		public List<long> JackpotBet = new List<long>();

		/// <summary>
		/// Kept from the btc attribute only when the mission has no free-spin, mini-game or respin
		/// state; otherwise it is empty.
		/// </summary>
		public string btc = string.Empty;

		public string NewBet = string.Empty;

		public bool IsQuickRoll;

		public bool IsMovieBack;

		public bool IsMovieFont;

		public bool IsUseMiniGame;

		public int HighRoller;

		/// <summary>
		/// True for entries with is_c == 1. Parsing of those records stops after ComeIcon, so they
		/// carry only Id, IconType, jt, AdminTest, name, Index and ComeIcon.
		/// </summary>
		public bool IsCome;
	}

	/// <summary>
	/// Notice entry built from a root/notice node by Race_CallBack or the jackpot callbacks; id is
	/// the string key used by the notice queues and lookups.
	/// </summary>
	public class ScenceJackPotInfo
	{
		public string id = string.Empty;

		public int type;

		public int sid;

		public string name = string.Empty;

		public string bonus;
	}

	/// <summary>
	/// Count of parsed non-coming-soon missions whose io attribute was nonzero, summed over all
	/// types; it is reset when a load with at least one slots element begins.
	/// </summary>
	public int UnLockMissionNum;

	/// <summary>
	/// Activity slots for the selected category, copied from ActivityWindowDic0 or
	/// ActivityWindowDic3. A slot before the first mission has key 0; any other slot is keyed by
	/// the Id of the mission it follows.
	/// </summary>
	public Dictionary<int, ActivityWindowInfo> ActivityWindowDic = new Dictionary<int, ActivityWindowInfo>();

	public Dictionary<int, ActivityWindowInfo> ActivityWindowDic0 = new Dictionary<int, ActivityWindowInfo>();

	public Dictionary<int, ActivityWindowInfo> ActivityWindowDic3 = new Dictionary<int, ActivityWindowInfo>();

	private int m_NowGroupIndexVal;

	/// <summary>
	/// The selected category, rebuilt from one of m_MissionDic0 to m_MissionDic3 according to
	/// V_NeedMissionType. It holds the same MissionInfo objects, so edits made through it also show
	/// in the category dictionary.
	/// </summary>
	public SortedDictionary<int, MissionInfo> m_MissionDic = new SortedDictionary<int, MissionInfo>();

	/// <summary>
	/// Per-type stores keyed by Index; entries whose slots type is not "0" to "3" are put in none
	/// of them.
	/// </summary>
	public SortedDictionary<int, MissionInfo> m_MissionDic0 = new SortedDictionary<int, MissionInfo>();

	public SortedDictionary<int, MissionInfo> m_MissionDic1 = new SortedDictionary<int, MissionInfo>();

	public SortedDictionary<int, MissionInfo> m_MissionDic2 = new SortedDictionary<int, MissionInfo>();

	public SortedDictionary<int, MissionInfo> m_MissionDic3 = new SortedDictionary<int, MissionInfo>();

	/// <summary>
	/// Record with default values; its IsCome is set to true at the start of every non-empty slots
	/// reply.
	/// </summary>
	public MissionInfo MissionEmpty = new MissionInfo();

	/// <summary>
	/// Type of the slots element being parsed. It keeps the previous element's value, possibly from
	/// an earlier reply, when an element has no type attribute, and IsDuplicateIndex reads it.
	/// </summary>
	private string m_MissionType = "0";

	/// <summary>
	/// Shared by every callback, each of which reloads it first; with XmlResolver set to null,
	/// external DTDs and entities are not fetched.
	/// </summary>
	private System.Xml.XmlDocument m_xmlDoc = new System.Xml.XmlDocument { XmlResolver = null };

	private int m_WantEnterMission = -1;

	private int m_NeedIndexVal;

	/// <summary>
	/// Names exposed through V_ComingSoon and edited by AddComingSoon, DelComingSoon and
	/// ClearComingSoon; SlotsInfo_CallBack does not touch this list.
	/// </summary>
	private List<string> m_ComingSoon = new List<string>();

	private float m_NowMissionVal;

	private int m_IconIndex;

	/// <summary>
	/// Maps a pool id to the Ids of missions that share it; filled by IndiaAllJackPot entries and
	/// cleared at the start of each slots load.
	/// </summary>
	private Dictionary<int, List<int>> m_MissionPool = new Dictionary<int, List<int>>();

	/// <summary>
	/// Picks the category that SlotsInfo_CallBack copies into m_MissionDic, so it must be set
	/// before the callback runs; a value outside "0" to "3" leaves m_MissionDic empty.
	/// </summary>
	public string V_NeedMissionType = "0";

	/// <summary>
	/// First-in, first-out queue of jackpot notice ids not yet handed out; their info objects stay
	/// in m_ScenceJackPot after the id is dequeued.
	/// </summary>
	private List<string> m_ScenceJackPotIndex = new List<string>();

	/// <summary>
	/// Notice info by id; the jackpot callbacks skip any id already present, so a known notice is
	/// neither replaced nor queued again.
	/// </summary>
	private Dictionary<string, ScenceJackPotInfo> m_ScenceJackPot = new Dictionary<string, ScenceJackPotInfo>();

	/// <summary>
	/// Tournament counterpart of the jackpot queue, filled by Race_CallBack.
	/// </summary>
	private List<string> m_ScenceTournamentIndex = new List<string>();

	private Dictionary<string, ScenceJackPotInfo> m_ScenceTournament = new Dictionary<string, ScenceJackPotInfo>();

	private int m_UnlockValue;

	/// <summary>
	/// Size of the selected category only, not of all categories together.
	/// </summary>
	public int V_MissionNum
	{
		get
		{
			return m_MissionDic.Count;
		}
	}

	public int V_UnlockValue
	{
		get
		{
			return m_UnlockValue;
		}
		set
		{
			m_UnlockValue = value;
		}
	}

	public int V_GroupScoreIndex
	{
		get
		{
			return m_NowGroupIndexVal;
		}
		set
		{
			m_NowGroupIndexVal = value;
			// Also writes the value to V_LastShowGroup in the setting store, so the two stay equal
			// whenever this setter is used.
			base.m_ControlMgr.m_DBMgr.m_SettingDB.V_LastShowGroup = m_NowGroupIndexVal;
		}
	}

	public int V_NeedIndexVal
	{
		get
		{
			return m_NeedIndexVal;
		}
		set
		{
			m_NeedIndexVal = value;
		}
	}

	public float V_MissionIndex
	{
		get
		{
			return m_NowMissionVal;
		}
		set
		{
			m_NowMissionVal = value;
		}
	}

	public int V_IconIndex
	{
		get
		{
			return m_IconIndex;
		}
		set
		{
			m_IconIndex = value;
		}
	}

	public int V_WantEnterMission
	{
		get
		{
			return m_WantEnterMission;
		}
		set
		{
			m_WantEnterMission = value;
		}
	}

	/// <summary>
	/// Returns the live list, so callers' changes alter the stored names.
	/// </summary>
	public List<string> V_ComingSoon
	{
		get
		{
			return m_ComingSoon;
		}
	}

	/// <summary>
	/// Reports whether F_GetScenceJackPotIndex would return an id rather than an empty string.
	/// </summary>
	public bool F_IfScenceJackPotIndex()
	{
		if (m_ScenceJackPotIndex.Count > 0)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Dequeues the oldest jackpot notice id, or returns empty when none is waiting; pass the
	/// result to F_GetScenceJackPot to get its data.
	/// </summary>
	public string F_GetScenceJackPotIndex()
	{
		if (m_ScenceJackPotIndex.Count > 0)
		{
			string result = m_ScenceJackPotIndex[0];
			m_ScenceJackPotIndex.RemoveAt(0);
			return result;
		}
		return string.Empty;
	}

	/// <summary>
	/// Reports whether F_GetScenceTournamentIndex would return an id rather than an empty string.
	/// </summary>
	public bool F_IfScenceTournamentIndex()
	{
		if (m_ScenceTournamentIndex.Count > 0)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Dequeues the oldest tournament notice id, or returns empty when none is waiting.
	/// </summary>
	public string F_GetScenceTournamentIndex()
	{
		if (m_ScenceTournamentIndex.Count > 0)
		{
			string result = m_ScenceTournamentIndex[0];
			m_ScenceTournamentIndex.RemoveAt(0);
			return result;
		}
		return string.Empty;
	}

	/// <summary>
	/// Returns null for an unknown id, including the empty string returned by an empty queue.
	/// </summary>
	public ScenceJackPotInfo F_GetScenceJackPot(string index)
	{
		if (m_ScenceJackPot.ContainsKey(index))
		{
			return m_ScenceJackPot[index];
		}
		return null;
	}

	public ScenceJackPotInfo F_GetScenceTournament(string index)
	{
		if (m_ScenceTournament.ContainsKey(index))
		{
			return m_ScenceTournament[index];
		}
		return null;
	}

	/// <summary>
	/// Returns the stored list itself, so a caller's changes alter the pool; returns null when the
	/// pool id was never registered.
	/// </summary>
	public List<int> F_GetMissionPool(int index)
	{
		if (m_MissionPool.ContainsKey(index))
		{
			return m_MissionPool[index];
		}
		return null;
	}

	/// <summary>
	/// These DataBase hooks are empty here; the data in this class is filled by the callbacks
	/// below.
	/// </summary>
	public override void F_InitData()
	{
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

	/// <summary>
	/// Appends two fixed names; calling it twice adds them twice, and DelComingSoon removes only
	/// one copy per call.
	/// </summary>
	public void AddComingSoon()
	{
		m_ComingSoon.Add("VampireCash");
		m_ComingSoon.Add("TellersMagic");
	}

	public void DelComingSoon(string temp)
	{
		if (m_ComingSoon.Contains(temp))
		{
			m_ComingSoon.Remove(temp);
		}
	}

	public void ClearComingSoon()
	{
		m_ComingSoon.Clear();
	}

	/// <summary>
	/// Linear search of the selected category by exact Id. When nothing matches it logs an error
	/// and returns null, so even a probing lookup writes to the error log.
	/// </summary>
	public MissionInfo F_GetChapterInfoById(int id)
	{
		foreach (KeyValuePair<int, MissionInfo> item in m_MissionDic)
		{
			if (item.Value.Id == id)
			{
				return item.Value;
			}
		}
		Debuger.LogError("没有找到对应id下的章节信息，章节序号为：" + id);
		return null;
	}

	/// <summary>
	/// Same search, but compares Id modulo 1000; for example, a mission with Id 2005 matches a
	/// request for 5. When several missions share the remainder, the first in Index order wins.
	/// </summary>
	public MissionInfo F_GetChapterInfoById2(int id)
	{
		foreach (KeyValuePair<int, MissionInfo> item in m_MissionDic)
		{
			if (item.Value.Id % 1000 == id)
			{
				return item.Value;
			}
		}
		Debuger.LogError("没有找到对应id下的章节信息，章节序号为：" + id);
		return null;
	}

	/// <summary>
	/// Returns the entry at a position in ascending Index order, not the entry whose key equals
	/// Index. The guard lets Index equal to Count through; the loop then finds nothing and returns
	/// null, as it does for negatives.
	/// </summary>
	public MissionInfo F_GetChapterInfoByIndex(int Index)
	{
		int num = 0;
		if (Index > m_MissionDic.Count || Index < 0)
		{
			return null;
		}
		foreach (KeyValuePair<int, MissionInfo> item in m_MissionDic)
		{
			if (num == Index)
			{
				return item.Value;
			}
			num++;
		}
		return null;
	}

	/// <summary>
	/// Exact, case-sensitive match on name; returns null without logging when nothing matches.
	/// </summary>
	public MissionInfo F_GetChapterInfoByName(string name)
	{
		foreach (KeyValuePair<int, MissionInfo> item in m_MissionDic)
		{
			if (item.Value.name == name)
			{
				return item.Value;
			}
		}
		return null;
	}

	/// <summary>
	/// The id argument is used as an m_MissionDic key, which is the mission's Index, not its Id. An
	/// unknown key is ignored, and no bound is applied, so subtracting can take FreeTime below
	/// zero.
	/// </summary>
	public void F_ChangeMissionFreeSpin(int id, bool isAdd, int time)
	{
		if (m_MissionDic.ContainsKey(id))
		{
			if (isAdd)
			{
				m_MissionDic[id].FreeTime += time;
			}
			else
			{
				m_MissionDic[id].FreeTime -= time;
			}
		}
	}

	/// <summary>
	/// Only unlocks: askType 0 missions whose askValue is at or below lv become unlocked, nothing
	/// is locked again, and other askType values are not touched.
	/// </summary>
	public void CheckIsMissionIsOpen(int lv)
	{
		foreach (KeyValuePair<int, MissionInfo> item in m_MissionDic)
		{
			if (item.Value.askType == 0 && item.Value.askValue <= lv)
			{
				item.Value.islcok = false;
			}
		}
	}

	/// <summary>
	/// Scans askType 0 missions for the smallest askValue above lv, starting from 9999; with lv 10
	/// and askValues 5, 12 and 20, num ends at 12.
	/// </summary>
	public void F_GetMissionDownload(int lv)
	{
		int num = 9999;
		foreach (KeyValuePair<int, MissionInfo> item in m_MissionDic)
		{
			if (item.Value.askType == 0 && item.Value.askValue > lv && num > item.Value.askValue)
			{
				num = item.Value.askValue;
			}
		}
	}

	/// <summary>
	/// Checks the category dictionary chosen by m_MissionType, so it must run while m_MissionType
	/// still names the element being parsed; for a type outside "0" to "3" it returns false, and
	/// the caller then stores the entry nowhere.
	/// </summary>
	private bool IsDuplicateIndex(int index)
	{
		SortedDictionary<int, MissionInfo> categoryDic = m_MissionType == "0" ? m_MissionDic0 : m_MissionType == "1" ? m_MissionDic1 : m_MissionType == "2" ? m_MissionDic2 : m_MissionType == "3" ? m_MissionDic3 : null;
		return categoryDic != null && categoryDic.ContainsKey(index);
	}

	/// <summary>
	/// Replaces the mission catalogue from a slots XML reply. A bare root, or a reply with no slots
	/// elements, returns before the stores are cleared, so the old catalogue stays; otherwise every
	/// s node is parsed, icons are laid out, the selected category is copied into m_MissionDic and
	/// the lobby panel is rebuilt. The sid, f, fn, fb, g, d, io, itm and sv attributes are read
	/// without null checks, so a node missing one throws and leaves the stores partly filled.
	/// </summary>
	public void SlotsInfo_CallBack(string xml, bool ifScence = false)
	{
		if (xml == "<root></root>")
		{
			return;
		}
		// Set on every non-empty reply before parsing, even when the reply turns out to hold no
		// slots elements.
		MissionEmpty.IsCome = true;
		m_xmlDoc.LoadXml(xml);
		Debuger.Log("关卡信息："+"SlotsInfo_CallBack");
		string resUrlBase = string.Empty;
		string iconUrlBase = string.Empty;
		// rs and is give the URL prefixes later joined to each node's res and si values; both stay
		// empty when root/base or the attribute is missing.
		System.Xml.XmlNode xmlNode = m_xmlDoc.SelectSingleNode("root/base");
		if (xmlNode != null)
		{
			if (xmlNode.Attributes["rs"] != null)
			{
				resUrlBase = xmlNode.Attributes["rs"].Value;
			}
			if (xmlNode.Attributes["is"] != null)
			{
				iconUrlBase = xmlNode.Attributes["is"].Value;
			}
		}
		// The maxBet values replace both bet lists in LvDB; this runs before the slots check, so a
		// reply with bets but no slots still updates them.
		xmlNode = m_xmlDoc.SelectSingleNode("root/maxBet");
		if (xmlNode != null && xmlNode.Attributes["value"] != null)
		{
			m_ControlMgr.m_DBMgr.m_LvDB.m_Multiple2.Clear();
			m_ControlMgr.m_DBMgr.m_LvDB.m_MultipleOld2.Clear();
			string[] maxBets = xmlNode.Attributes["value"].Value.Split(',');
			for (int i = 0; i < maxBets.Length; i++)
			{
				m_ControlMgr.m_DBMgr.m_LvDB.m_Multiple2.Add(long.Parse(maxBets[i]));
				m_ControlMgr.m_DBMgr.m_LvDB.m_MultipleOld2.Add(long.Parse(maxBets[i]));
			}
		}
		System.Xml.XmlNodeList slotsList = m_xmlDoc.SelectNodes("root/slots");
		if (slotsList != null)
		{
			if (slotsList.Count == 0)
			{
				return;
			}
			// The stores are cleared only after at least one slots element is known to exist.
			ActivityWindowDic.Clear();
			ActivityWindowDic0.Clear();
			ActivityWindowDic3.Clear();
			m_MissionDic.Clear();
			m_MissionDic0.Clear();
			m_MissionDic1.Clear();
			m_MissionDic2.Clear();
			m_MissionDic3.Clear();
			m_MissionPool.Clear();
			UnLockMissionNum = 0;
			for (int i = 0; i < slotsList.Count; i++)
			{
				// A slots element without a type attribute reuses the last type seen.
				if (slotsList[i].Attributes["type"] != null)
				{
					m_MissionType = slotsList[i].Attributes["type"].Value;
				}
				// The XPath selects every s under every slots element of this type, so when two
				// elements share a type, the second pass reads the same nodes again and each is
				// rejected as a duplicate Index.
				System.Xml.XmlNodeList slotNodes = m_xmlDoc.SelectNodes("root/slots[@type='" + m_MissionType + "']/s");
				if (slotNodes != null)
				{
					if (slotNodes.Count == 0)
					{
						continue;
					}
					for (int j = 0; j < slotNodes.Count; j++)
					{
						// Only sid is required before the is_c check; the other attributes read up
						// to that point are optional.
						MissionInfo missionInfo = new MissionInfo();
						missionInfo.Id = int.Parse(slotNodes[j].Attributes["sid"].Value);
						if (slotNodes[j].Attributes["it"] != null)
						{
							// Stored one above the attribute; for example, it = 1 gives IconType 2
							// and the _2.png icon suffix.
							missionInfo.IconType = int.Parse(slotNodes[j].Attributes["it"].Value) + 1;
						}
						if (slotNodes[j].Attributes["jt"] != null)
						{
							missionInfo.jt = slotNodes[j].Attributes["jt"].Value;
						}
						else
						{
							missionInfo.jt = null;
						}
						if (slotNodes[j].Attributes["plays"] != null)
						{
							missionInfo.AdminTest = slotNodes[j].Attributes["plays"].Value.Split('|');
						}
						else
						{
							missionInfo.AdminTest = null;
						}
						if (slotNodes[j].Attributes["n"] != null)
						{
							missionInfo.name = slotNodes[j].Attributes["n"].Value;
						}
						if (slotNodes[j].Attributes["i"] != null)
						{
							missionInfo.Index = int.Parse(slotNodes[j].Attributes["i"].Value);
						}
						if (slotNodes[j].Attributes["is_c"] != null)
						{
							missionInfo.IsCome = int.Parse(slotNodes[j].Attributes["is_c"].Value) == 1;
							// Coming-soon entries need the ci attribute and stop here, skipping
							// URLs, bets, play data and the unlock count.
							if (missionInfo.IsCome)
							{
								missionInfo.ComeIcon = slotNodes[j].Attributes["ci"].Value;
								// A repeated Index within a category is logged and skipped.
								if (IsDuplicateIndex(missionInfo.Index))
								{
									Debug.LogError("收到重复序号的关卡，关卡序号为:" + missionInfo.Index);
								}
								else
								{
									// The entry goes into the dictionary for the current slots
									// element's type; types other than "0" to "3" match no branch
									// and are dropped.
									string mMissionType = m_MissionType;
									if (mMissionType != null)
									{
										if (!(mMissionType == "0"))
										{
											if (mMissionType == "1")
											{
												m_MissionDic1.Add(missionInfo.Index, missionInfo);
											}
											else if (mMissionType == "2")
											{
												m_MissionDic2.Add(missionInfo.Index, missionInfo);
											}
											else if (mMissionType == "3")
											{
												m_MissionDic3.Add(missionInfo.Index, missionInfo);
											}
										}
										else
										{
											m_MissionDic0.Add(missionInfo.Index, missionInfo);
										}
									}
								}
								continue;
							}
						}
						if (slotNodes[j].Attributes["res"] != null)
						{
							// Without res, DownUrl keeps its empty default.
							missionInfo.DownUrl = resUrlBase + slotNodes[j].Attributes["res"].Value;
						}
						if (slotNodes[j].Attributes["levelani"] != null)
						{
							missionInfo.IconAniUrl = slotNodes[j].Attributes["levelani"].Value;
						}
						if (slotNodes[j].Attributes["si"] != null)
						{
							// The suffix replaces every .png in the joined path; a base of "img/"
							// with si "reel.png" and IconType 2 gives "img/reel_2.png", and any
							// .png inside the base would be rewritten too.
							string iconPath = iconUrlBase + slotNodes[j].Attributes["si"].Value;
							string iconSuffix = "_" + missionInfo.IconType + ".png";
							missionInfo.IconUrl = iconPath.Replace(".png", iconSuffix);
						}
						if (slotNodes[j].Attributes["sf"] != null)
						{
							missionInfo.IfFreeSel = true;
							List<int> freeSpinIndexes = new List<int>();
							List<long> freeSpinBonuses = new List<long>();
							List<int> freeSpinNums = new List<int>();
							// Each item has the form index_bonus_num, for example 1_500_10; an
							// item with fewer than three parts throws.
							string[] freeSpinItems = slotNodes[j].Attributes["sf"].Value.Split(',');
							for (int k = 0; k < freeSpinItems.Length; k++)
							{
								string[] freeSpinParts = freeSpinItems[k].Split('_');
								freeSpinIndexes.Add(int.Parse(freeSpinParts[0]));
								freeSpinBonuses.Add(long.Parse(freeSpinParts[1]));
								freeSpinNums.Add(int.Parse(freeSpinParts[2]));
							}
							missionInfo.m_SellectFreeSpinIndexOne = freeSpinIndexes;
							missionInfo.m_SellectFreeSpinBonusOne = freeSpinBonuses;
							missionInfo.m_SellectFreeSpinNumOne = freeSpinNums;
							// With exactly four items, a fifth choice with index 5 and bonus 0 is
							// added, but no spin count, so the Num list stays at four.
							if (freeSpinItems.Length == 4)
							{
								missionInfo.m_SellectFreeSpinIndexOne.Add(5);
								missionInfo.m_SellectFreeSpinBonusOne.Add(0L);
							}
						}
						// f, fn, fb and g are required; a missing one throws a
						// NullReferenceException.
						missionInfo.FreeTime = int.Parse(slotNodes[j].Attributes["f"].Value);
						missionInfo.FreeAll = int.Parse(slotNodes[j].Attributes["fn"].Value);
						missionInfo.FreeBonusAll = long.Parse(slotNodes[j].Attributes["fb"].Value);
						missionInfo.MiniGame = int.Parse(slotNodes[j].Attributes["g"].Value);
						if (slotNodes[j].Attributes["gt"] != null)
						{
							// The value is cast without a range check, so any integer becomes an
							// EM_MiniGameType value.
							missionInfo.GameType = (EM_MiniGameType)int.Parse(slotNodes[j].Attributes["gt"].Value);
						}
						if (slotNodes[j].Attributes["p"] != null)
						{
							missionInfo.RewardPool = long.Parse(slotNodes[j].Attributes["p"].Value);
						}
						if (slotNodes[j].Attributes["r"] != null)
						{
							missionInfo.OpenRule = int.Parse(slotNodes[j].Attributes["r"].Value);
						}
						if (slotNodes[j].Attributes["rq"] != null)
						{
							missionInfo.askType = int.Parse(slotNodes[j].Attributes["rq"].Value);
						}
						if (slotNodes[j].Attributes["a"] != null)
						{
							missionInfo.askValue = int.Parse(slotNodes[j].Attributes["a"].Value);
						}
						if (slotNodes[j].Attributes["ic"] != null)
						{
							missionInfo.icon = slotNodes[j].Attributes["ic"].Value;
						}
						if (slotNodes[j].Attributes["ice"] != null)
						{
							// Groups are split on underscores and icons on commas, and the group
							// position is the key; "3,4__7" gives {0:[3,4], 1:[], 2:[7]}.
							missionInfo.IconOut.Clear();
							string[] iconOutGroups = slotNodes[j].Attributes["ice"].Value.Split('_');
							for (int group = 0; group < iconOutGroups.Length; group++)
							{
								List<int> iconList = new List<int>();
								if (iconOutGroups[group] != string.Empty)
								{
									string[] iconIds = iconOutGroups[group].Split(',');
									for (int k = 0; k < iconIds.Length; k++)
									{
										iconList.Add(int.Parse(iconIds[k]));
									}
								}
								missionInfo.IconOut.Add(group, iconList);
							}
						}
						// When ne is present but empty the list is cleared; when it is absent the
						// list keeps its initial content.
						if (slotNodes[j].Attributes["ne"] != null)
						{
							missionInfo.IconOutSpin.Clear();
							if (slotNodes[j].Attributes["ne"].Value != string.Empty)
							{
								string[] spinIcons = slotNodes[j].Attributes["ne"].Value.Split(',');
								for (int k = 0; k < spinIcons.Length; k++)
								{
									missionInfo.IconOutSpin.Add(int.Parse(spinIcons[k]));
								}
							}
						}
						if (slotNodes[j].Attributes["bj"] != null)
						{
							missionInfo.JackpotBet.Clear();
							if (slotNodes[j].Attributes["bj"].Value != string.Empty)
							{
								string[] jackpotBets = slotNodes[j].Attributes["bj"].Value.Split(',');
								for (int k = 0; k < jackpotBets.Length; k++)
								{
									missionInfo.JackpotBet.Add(long.Parse(jackpotBets[k]));
								}
							}
						}
						if (slotNodes[j].Attributes["fe"] != null)
						{
							missionInfo.IconOutFreeSpin.Clear();
							if (slotNodes[j].Attributes["fe"].Value != string.Empty)
							{
								string[] freeSpinIcons = slotNodes[j].Attributes["fe"].Value.Split(',');
								for (int k = 0; k < freeSpinIcons.Length; k++)
								{
									missionInfo.IconOutFreeSpin.Add(int.Parse(freeSpinIcons[k]));
								}
							}
						}
						// On an s node rs is a file size, unlike the rs URL prefix on root/base.
						if (slotNodes[j].Attributes["rs"] != null)
						{
							missionInfo.FileSize = long.Parse(slotNodes[j].Attributes["rs"].Value);
						}
						missionInfo.LastUseBet = long.Parse(slotNodes[j].Attributes["d"].Value);
						if (slotNodes[j].Attributes["lb"] != null)
						{
							missionInfo.ConstUseBet = long.Parse(slotNodes[j].Attributes["lb"].Value);
						}
						// io 0 means locked; any other value unlocks the mission and counts it.
						missionInfo.islcok = int.Parse(slotNodes[j].Attributes["io"].Value) == 0;
						if (!missionInfo.islcok)
						{
							UnLockMissionNum++;
						}
						missionInfo.isRace = int.Parse(slotNodes[j].Attributes["itm"].Value) == 1;
						// Parsed with the invariant culture, so a period decimal separator works
						// whatever the device locale.
						missionInfo.NeedVer = float.Parse(slotNodes[j].Attributes["sv"].Value, System.Globalization.CultureInfo.InvariantCulture);
						if (slotNodes[j].Attributes["mb"] != null)
						{
							missionInfo.MinBet = float.Parse(slotNodes[j].Attributes["mb"].Value, System.Globalization.CultureInfo.InvariantCulture);
						}
						else
						{
							missionInfo.MinBet = 0f;
						}
						if (slotNodes[j].Attributes["st"] != null)
						{
							missionInfo.SlotsType = new List<string>(slotNodes[j].Attributes["st"].Value.Split(','));
						}
						if (slotNodes[j].Attributes["sh"] != null)
						{
							// Flags 0 to 2 set IsQuickRoll, IsMovieBack and IsMovieFont, flag 3
							// holds underscore-separated EM_PlayMovieTrigger values or "0", and
							// flag 4 is optional; fewer than four flags throws.
							string[] showFlags = slotNodes[j].Attributes["sh"].Value.Split(',');
							missionInfo.IsQuickRoll = int.Parse(showFlags[0]) == 1;
							missionInfo.IsMovieBack = int.Parse(showFlags[1]) == 1;
							missionInfo.IsMovieFont = int.Parse(showFlags[2]) == 1;
							if (showFlags[3] != "0")
							{
								foreach (string triggerText in showFlags[3].Split('_'))
								{
									EM_PlayMovieTrigger trigger = (EM_PlayMovieTrigger)int.Parse(triggerText);
									missionInfo.requireMovie.Add(trigger);
								}
							}
							if (showFlags.Length > 4)
							{
								missionInfo.IsUseMiniGame = int.Parse(showFlags[4]) == 1;
							}
							else
							{
								missionInfo.IsUseMiniGame = false;
							}
						}
						// Race missions require all five tournament attributes.
						if (missionInfo.isRace)
						{
							missionInfo.AllTime = int.Parse(slotNodes[j].Attributes["tdt"].Value);
							missionInfo.CloseTime = int.Parse(slotNodes[j].Attributes["tt"].Value);
							missionInfo.RaceType = int.Parse(slotNodes[j].Attributes["tty"].Value);
							missionInfo.RacePool = slotNodes[j].Attributes["tp"].Value;
							missionInfo.popleNum = int.Parse(slotNodes[j].Attributes["tps"].Value);
						}
						if (slotNodes[j].Attributes["in"] != null)
						{
							missionInfo.isNew = int.Parse(slotNodes[j].Attributes["in"].Value);
						}
						else
						{
							missionInfo.isNew = 0;
						}
						if (slotNodes[j].Attributes["newgame"] != null)
						{
							missionInfo.NewGame = int.Parse(slotNodes[j].Attributes["newgame"].Value) == 1;
						}
						else
						{
							missionInfo.NewGame = false;
						}
						if (slotNodes[j].Attributes["ib"] != null)
						{
							// An empty ib sets IconBet to null rather than leaving an empty
							// dictionary.
							if (slotNodes[j].Attributes["ib"].Value == string.Empty)
							{
								missionInfo.IconBet = null;
							}
							else
							{
								string[] iconBetItems = slotNodes[j].Attributes["ib"].Value.Split(',');
								missionInfo.IconBet.Clear();
								for (int k = 0; k < iconBetItems.Length; k++)
								{
									string[] iconBetParts = iconBetItems[k].Split('_');
									missionInfo.IconBet.Add(float.Parse(iconBetParts[0], System.Globalization.CultureInfo.InvariantCulture), int.Parse(iconBetParts[1]));
								}
							}
						}
						else
						{
							missionInfo.IconBet = null;
						}
						if (slotNodes[j].Attributes["i_n"] != null)
						{
							missionInfo.IconNowNum = int.Parse(slotNodes[j].Attributes["i_n"].Value);
						}
						else
						{
							missionInfo.IconNowNum = 0;
						}
						if (slotNodes[j].Attributes["i_ns"] != null)
						{
							missionInfo.IconFullNum = int.Parse(slotNodes[j].Attributes["i_ns"].Value);
						}
						else
						{
							missionInfo.IconFullNum = 0;
						}
						// ic_b is parsed as an integer, so the attribute must hold a whole number
						// even though IconBonus is a float.
						if (slotNodes[j].Attributes["ic_b"] != null)
						{
							missionInfo.IconBonus = int.Parse(slotNodes[j].Attributes["ic_b"].Value);
						}
						else
						{
							missionInfo.IconBonus = 0f;
						}
						// Entries are separated by semicolons and each has the form id:payload.
						// The id is cast to EM_NewPlayType, and an id with no matching case is
						// ignored. Every entry needs a colon, because playParts[1] is read
						// unconditionally. An empty payload resets the play's fields in most
						// cases, but some cases leave them unchanged.
						if (slotNodes[j].Attributes["pl"] != null)
						{
							string[] plays = slotNodes[j].Attributes["pl"].Value.Split(';');
							foreach (string play in plays)
							{
								string[] playParts = play.Split(':');
								int playId = int.Parse(playParts[0]);
								EM_NewPlayType playType = (EM_NewPlayType)playId;
								switch (playType)
								{
								case EM_NewPlayType.MinersGoldTurntable:
								{
									// Payload: minor,major,grand amounts _ minor,major,grand bases
									// _ broken positions _ broken count _ turntable count; all
									// five parts are required.
									if (playParts[1] != string.Empty)
									{
										string[] turntableParts = playParts[1].Split('_');
										string[] onceValues = turntableParts[0].Split(',');
										missionInfo.OnceMinor = long.Parse(onceValues[0]);
										missionInfo.OnceMajor = long.Parse(onceValues[1]);
										missionInfo.OnceGrand = long.Parse(onceValues[2]);
										string[] baseValues = turntableParts[1].Split(',');
										missionInfo.OnceMinorBase = long.Parse(baseValues[0]);
										missionInfo.OnceMajorBase = long.Parse(baseValues[1]);
										missionInfo.OnceGrandBase = long.Parse(baseValues[2]);
										missionInfo.MinersBrokenPos = turntableParts[2].Split(',');
										missionInfo.MinersBrokenNum = turntableParts[3];
										missionInfo.MinersTurntableNum = turntableParts[4];
									}
									else
									{
										missionInfo.MinersBrokenPos = null;
										missionInfo.MinersBrokenNum = "0";
										missionInfo.MinersTurntableNum = "0";
										missionInfo.OnceMinor = 0L;
										missionInfo.OnceMajor = 0L;
										missionInfo.OnceGrand = 0L;
										missionInfo.OnceMinorBase = 0L;
										missionInfo.OnceMajorBase = 0L;
										missionInfo.OnceGrandBase = 0L;
									}
									break;
								}
								// The payload is kept as raw text.
								case EM_NewPlayType.UnicornMagicTurntable:
								{
									if (playParts[1] != string.Empty)
									{
										missionInfo.UnicornMagicFreeSpinNow = playParts[1];
									}
									else
									{
										missionInfo.UnicornMagicFreeSpinNow = null;
									}
									break;
								}
								// Payload: add list _ base list, each of any length; both lists
								// are rebuilt from scratch.
								case EM_NewPlayType.GloriousPlay:
								{
									if (playParts[1] != string.Empty)
									{
										string[] gloriousParts = playParts[1].Split('_');
										string[] addValues = gloriousParts[0].Split(',');
										missionInfo.JackPotFourAdd.Clear();
										for (int k = 0; k < addValues.Length; k++)
										{
											missionInfo.JackPotFourAdd.Add(long.Parse(addValues[k]));
										}
										string[] baseValues = gloriousParts[1].Split(',');
										missionInfo.JackPotFourBase.Clear();
										for (int k = 0; k < baseValues.Length; k++)
										{
											missionInfo.JackPotFourBase.Add(long.Parse(baseValues[k]));
										}
									}
									else
									{
										missionInfo.JackPotFourAdd.Clear();
										missionInfo.JackPotFourBase.Clear();
									}
									break;
								}
								// Payload: count _ comma list of locks; an empty payload leaves
								// the defaults as they are.
								case EM_NewPlayType.CollectThreeChangeWild:
								{
									if (playParts[1] != string.Empty)
									{
										string[] wildParts = playParts[1].Split('_');
										missionInfo.CollectThreeWildNum = int.Parse(wildParts[0]);
										missionInfo.CollectThreeWildLock = new List<string>(wildParts[1].Split(','));
									}
									break;
								}
								// The whole split is kept in CuddlyPlayAllDate; part 0 holds the
								// amounts, part 1 the bases and part 2 the old level, so at least
								// three parts are required.
								case EM_NewPlayType.CuddlyPlay:
								{
									if (playParts[1] != string.Empty)
									{
										missionInfo.CuddlyPlayAllDate = playParts[1].Split('_');
										missionInfo.CuddlyPlayOldLv = missionInfo.CuddlyPlayAllDate[2];
										missionInfo.OnceMinor = long.Parse(missionInfo.CuddlyPlayAllDate[0].Split(',')[0]);
										missionInfo.OnceMajor = long.Parse(missionInfo.CuddlyPlayAllDate[0].Split(',')[1]);
										missionInfo.OnceGrand = long.Parse(missionInfo.CuddlyPlayAllDate[0].Split(',')[2]);
										missionInfo.OnceMinorBase = long.Parse(missionInfo.CuddlyPlayAllDate[1].Split(',')[0]);
										missionInfo.OnceMajorBase = long.Parse(missionInfo.CuddlyPlayAllDate[1].Split(',')[1]);
										missionInfo.OnceGrandBase = long.Parse(missionInfo.CuddlyPlayAllDate[1].Split(',')[2]);
									}
									else
									{
										missionInfo.CuddlyPlayAllDate = null;
										missionInfo.OnceMinor = 0L;
										missionInfo.OnceMajor = 0L;
										missionInfo.OnceGrand = 0L;
										missionInfo.OnceMinorBase = 0L;
										missionInfo.OnceMajorBase = 0L;
										missionInfo.OnceGrandBase = 0L;
									}
									break;
								}
								// Payload: go _ all _ amount triple _ base triple; an empty
								// payload changes nothing.
								case EM_NewPlayType.OneJackPot2:
								{
									if (playParts[1] != string.Empty)
									{
										string[] jackpotParts = playParts[1].Split('_');
										missionInfo.OneJackPotGo = int.Parse(jackpotParts[0]);
										missionInfo.OneJackPotAll = int.Parse(jackpotParts[1]);
										string[] onceValues = jackpotParts[2].Split(',');
										missionInfo.OnceMinor = long.Parse(onceValues[0]);
										missionInfo.OnceMajor = long.Parse(onceValues[1]);
										missionInfo.OnceGrand = long.Parse(onceValues[2]);
										string[] baseValues = jackpotParts[3].Split(',');
										missionInfo.OnceMinorBase = long.Parse(baseValues[0]);
										missionInfo.OnceMajorBase = long.Parse(baseValues[1]);
										missionInfo.OnceGrandBase = long.Parse(baseValues[2]);
									}
									break;
								}
								// Payload: amounts _ bases, then optional now and all counts and
								// an optional comma info list; "1,2,3_4,5,6_2_5" gives
								// RespinSpinNumNow 2, RespinSpinNumAll 5 and m_IfNewRespin true.
								case EM_NewPlayType.ReSpinNew2:
								{
									if (playParts[1] != string.Empty)
									{
										string[] respinParts = playParts[1].Split('_');
										string[] onceValues = respinParts[0].Split(',');
										missionInfo.OnceMinor = long.Parse(onceValues[0]);
										missionInfo.OnceMajor = long.Parse(onceValues[1]);
										missionInfo.OnceGrand = long.Parse(onceValues[2]);
										string[] baseValues = respinParts[1].Split(',');
										missionInfo.OnceMinorBase = long.Parse(baseValues[0]);
										missionInfo.OnceMajorBase = long.Parse(baseValues[1]);
										missionInfo.OnceGrandBase = long.Parse(baseValues[2]);
										if (respinParts.Length >= 4)
										{
											missionInfo.RespinSpinNumAll = int.Parse(respinParts[3]);
											missionInfo.RespinSpinNumNow = int.Parse(respinParts[2]);
											if (missionInfo.RespinSpinNumNow > 0)
											{
												missionInfo.m_IfNewRespin = true;
											}
											else
											{
												missionInfo.m_IfNewRespin = false;
											}
										}
										else
										{
											missionInfo.RespinSpinNumAll = 0;
											missionInfo.RespinSpinNumNow = 0;
											missionInfo.m_IfNewRespin = false;
										}
										if (respinParts.Length >= 5)
										{
											missionInfo.RespinNewInfo = respinParts[4].Split(',');
										}
										else
										{
											missionInfo.RespinNewInfo = null;
										}
									}
									else
									{
										missionInfo.m_IfNewRespin = false;
										missionInfo.RespinBonus = 0L;
										missionInfo.RespinSpinNumAll = 0;
										missionInfo.RespinSpinNumNow = 0;
										missionInfo.OnceMinor = 0L;
										missionInfo.OnceMajor = 0L;
										missionInfo.OnceGrand = 0L;
										missionInfo.OnceMinorBase = 0L;
										missionInfo.OnceMajorBase = 0L;
										missionInfo.OnceGrandBase = 0L;
										missionInfo.RespinNewInfo = null;
									}
									break;
								}
								// Like ReSpinNew2 but without the base triple, so the now and all
								// counts sit at parts 1 and 2 and the info list at part 3.
								case EM_NewPlayType.ReSpinNew:
								{
									if (playParts[1] != string.Empty)
									{
										string[] respinParts = playParts[1].Split('_');
										string[] onceValues = respinParts[0].Split(',');
										missionInfo.OnceMinor = long.Parse(onceValues[0]);
										missionInfo.OnceMajor = long.Parse(onceValues[1]);
										missionInfo.OnceGrand = long.Parse(onceValues[2]);
										if (respinParts.Length >= 3)
										{
											missionInfo.RespinSpinNumAll = int.Parse(respinParts[2]);
											missionInfo.RespinSpinNumNow = int.Parse(respinParts[1]);
											if (missionInfo.RespinSpinNumNow > 0)
											{
												missionInfo.m_IfNewRespin = true;
											}
											else
											{
												missionInfo.m_IfNewRespin = false;
											}
										}
										else
										{
											missionInfo.RespinSpinNumAll = 0;
											missionInfo.RespinSpinNumNow = 0;
											missionInfo.m_IfNewRespin = false;
										}
										if (respinParts.Length >= 4)
										{
											missionInfo.RespinNewInfo = respinParts[3].Split(',');
										}
										else
										{
											missionInfo.RespinNewInfo = null;
										}
									}
									else
									{
										missionInfo.m_IfNewRespin = false;
										missionInfo.RespinBonus = 0L;
										missionInfo.RespinSpinNumAll = 0;
										missionInfo.RespinSpinNumNow = 0;
										missionInfo.OnceMinor = 0L;
										missionInfo.OnceMajor = 0L;
										missionInfo.OnceGrand = 0L;
										missionInfo.RespinNewInfo = null;
									}
									break;
								}
								// An empty payload clears only CollectWildSurplusNum;
								// CollectWildBet keeps its value, and CollectWildTwo writes the
								// same CollectWildBet field.
								case EM_NewPlayType.CollectWildSame:
								{
									if (playParts[1] != string.Empty)
									{
										string[] wildParts = playParts[1].Split('_');
										missionInfo.CollectWildSurplusNum = wildParts[0].Split(',');
										missionInfo.CollectWildBet = wildParts[1].Split(',');
									}
									else
									{
										missionInfo.CollectWildSurplusNum = null;
									}
									break;
								}
								case EM_NewPlayType.CollectWildTwo:
								{
									if (playParts[1] != string.Empty)
									{
										string[] wildParts = playParts[1].Split('_');
										missionInfo.CollectWildPos = wildParts[0].Split(',');
										missionInfo.CollectWildBet = wildParts[1].Split(',');
									}
									else
									{
										missionInfo.CollectWildPos = null;
									}
									break;
								}
								// The jackpot part is split on '|' and the bonus part on commas.
								case EM_NewPlayType.CollectIconJackPot:
								{
									if (playParts[1] != string.Empty)
									{
										string[] iconParts = playParts[1].Split('_');
										missionInfo.CollectIconJackPot = iconParts[0].Split('|');
										missionInfo.CollectIconBonus = iconParts[1].Split(',');
									}
									else
									{
										missionInfo.CollectIconBonus = null;
										missionInfo.CollectIconJackPot = null;
									}
									break;
								}
								// Only the first underscore part is read; the empty case also
								// clears OnceCollectPos and OnceRewardNum.
								case EM_NewPlayType.OnceJackPot:
								{
									if (playParts[1] != string.Empty)
									{
										string[] jackpotParts = playParts[1].Split('_');
										string[] onceValues = jackpotParts[0].Split(',');
										missionInfo.OnceMinor = long.Parse(onceValues[0]);
										missionInfo.OnceMajor = long.Parse(onceValues[1]);
										missionInfo.OnceGrand = long.Parse(onceValues[2]);
									}
									else
									{
										missionInfo.OnceMinor = 0L;
										missionInfo.OnceMajor = 0L;
										missionInfo.OnceGrand = 0L;
										missionInfo.OnceCollectPos = null;
										missionInfo.OnceRewardNum = 0L;
									}
									break;
								}
								// Payload: total _ current _ reward; both floats are parsed with
								// the invariant culture.
								case EM_NewPlayType.TopCollectMove:
								{
									if (playParts[1] != string.Empty)
									{
										string[] collectParts = playParts[1].Split('_');
										missionInfo.AllTopCollectNum = float.Parse(collectParts[0], System.Globalization.CultureInfo.InvariantCulture);
										missionInfo.NowTopCollectNum = float.Parse(collectParts[1], System.Globalization.CultureInfo.InvariantCulture);
										missionInfo.RewardTopCollectNum = int.Parse(collectParts[2]);
									}
									else
									{
										missionInfo.AllTopCollectNum = 0f;
										missionInfo.NowTopCollectNum = 0f;
										missionInfo.RewardTopCollectNum = 0;
									}
									break;
								}
								// The count is appended to m_SellectFreeSpinNumOne, which already
								// holds the sf counts when sf was present.
								case EM_NewPlayType.SMFreeSpin:
								{
									if (playParts[1] != string.Empty)
									{
										string[] smParts = playParts[1].Split('_');
										missionInfo.SmFreeSpinNum = int.Parse(smParts[0]);
										missionInfo.m_SellectFreeSpinNumOne.Add(missionInfo.SmFreeSpinNum);
										string[] multValues = smParts[1].Split(',');
										missionInfo.SmFreeSpinMultL = int.Parse(multValues[0]);
										missionInfo.SmFreeSpinMultR = int.Parse(multValues[1]);
									}
									else
									{
										missionInfo.SmFreeSpinNum = 0;
										missionInfo.SmFreeSpinMultL = 0;
										missionInfo.SmFreeSpinMultR = 0;
									}
									break;
								}
								// An empty payload keeps the "0" default.
								case EM_NewPlayType.CollectSprite:
								{
									if (playParts[1] != string.Empty)
									{
										missionInfo.CollectSprite9 = playParts[1];
									}
									break;
								}
								case EM_NewPlayType.CollectIconChIcon:
								{
									if (playParts[1] != string.Empty)
									{
										missionInfo.CollectSprite12 = playParts[1];
									}
									break;
								}
								// Same amounts _ bases format and same reset as
								// MinersGoldTurntable, without the miner parts.
								case EM_NewPlayType.VampireMoneyJackPot:
								{
									if (playParts[1] != string.Empty)
									{
										string[] jackpotParts = playParts[1].Split('_');
										string[] onceValues = jackpotParts[0].Split(',');
										missionInfo.OnceMinor = long.Parse(onceValues[0]);
										missionInfo.OnceMajor = long.Parse(onceValues[1]);
										missionInfo.OnceGrand = long.Parse(onceValues[2]);
										string[] baseValues = jackpotParts[1].Split(',');
										missionInfo.OnceMinorBase = long.Parse(baseValues[0]);
										missionInfo.OnceMajorBase = long.Parse(baseValues[1]);
										missionInfo.OnceGrandBase = long.Parse(baseValues[2]);
									}
									else
									{
										missionInfo.OnceMinor = 0L;
										missionInfo.OnceMajor = 0L;
										missionInfo.OnceGrand = 0L;
										missionInfo.OnceMinorBase = 0L;
										missionInfo.OnceMajorBase = 0L;
										missionInfo.OnceGrandBase = 0L;
									}
									break;
								}
								// Same format and reset as VampireMoneyJackPot.
								case EM_NewPlayType.WildRosePlayer:
								{
									if (playParts[1] != string.Empty)
									{
										string[] jackpotParts = playParts[1].Split('_');
										string[] onceValues = jackpotParts[0].Split(',');
										missionInfo.OnceMinor = long.Parse(onceValues[0]);
										missionInfo.OnceMajor = long.Parse(onceValues[1]);
										missionInfo.OnceGrand = long.Parse(onceValues[2]);
										string[] baseValues = jackpotParts[1].Split(',');
										missionInfo.OnceMinorBase = long.Parse(baseValues[0]);
										missionInfo.OnceMajorBase = long.Parse(baseValues[1]);
										missionInfo.OnceGrandBase = long.Parse(baseValues[2]);
									}
									else
									{
										missionInfo.OnceMinor = 0L;
										missionInfo.OnceMajor = 0L;
										missionInfo.OnceGrand = 0L;
										missionInfo.OnceMinorBase = 0L;
										missionInfo.OnceMajorBase = 0L;
										missionInfo.OnceGrandBase = 0L;
									}
									break;
								}
								// Payload: num _ all _ groups, where groups are '|'-separated
								// key-icons entries; "2_3_0-1,2|1-3" gives RespinNum 2, RespinAll
								// 3 and RespinAnim {0:[1,2], 1:[3]}. A repeated key throws.
								case EM_NewPlayType.Respin:
								{
									if (playParts[1] != string.Empty)
									{
										missionInfo.RespinAnim.Clear();
										string[] respinParts = playParts[1].Split('_');
										missionInfo.RespinNum = int.Parse(respinParts[0]);
										missionInfo.RespinAll = int.Parse(respinParts[1]);
										string[] animGroups = respinParts[2].Split('|');
										for (int k = 0; k < animGroups.Length; k++)
										{
											List<int> animIconList = new List<int>();
											string[] animParts = animGroups[k].Split('-');
											int key = int.Parse(animParts[0]);
											string[] animIcons = animParts[1].Split(',');
											for (int m = 0; m < animIcons.Length; m++)
											{
												animIconList.Add(int.Parse(animIcons[m]));
											}
											missionInfo.RespinAnim.Add(key, animIconList);
										}
										missionInfo.IfRespin = true;
									}
									else
									{
										missionInfo.IfRespin = false;
										missionInfo.RespinNum = -1;
										missionInfo.RespinAll = 0;
										missionInfo.RespinAnim.Clear();
									}
									break;
								}
								case EM_NewPlayType.DragonsBar:
								{
									if (playParts[1] != string.Empty)
									{
										missionInfo.Dragons = playParts[1];
									}
									else
									{
										missionInfo.Dragons = string.Empty;
									}
									break;
								}
								// Payload: poolId _ values, then optional bets; the mission Id is
								// added to m_MissionPool under poolId so that later pool updates
								// reach this mission.
								case EM_NewPlayType.IndiaAllJackPot:
								{
									if (playParts[1] != string.Empty)
									{
										string[] poolParts = playParts[1].Split('_');
										missionInfo.AllJackPotID = int.Parse(poolParts[0]);
										if (m_MissionPool.ContainsKey(missionInfo.AllJackPotID))
										{
											m_MissionPool[missionInfo.AllJackPotID].Add(missionInfo.Id);
										}
										else
										{
											List<int> poolMissions = new List<int>();
											poolMissions.Add(missionInfo.Id);
											m_MissionPool.Add(missionInfo.AllJackPotID, poolMissions);
										}
										string[] poolValues = poolParts[1].Split(',');
										missionInfo.AllJackPot.Clear();
										for (int k = 0; k < poolValues.Length; k++)
										{
											missionInfo.AllJackPot.Add(long.Parse(poolValues[k]));
										}
										// Four or more values give panel type 1, one value gives
										// 2, and two or three values give 0.
										if (poolValues.Length > 3)
										{
											missionInfo.AllJackPotPanelType = 1;
										}
										else if (poolValues.Length == 1)
										{
											missionInfo.AllJackPotPanelType = 2;
										}
										else
										{
											missionInfo.AllJackPotPanelType = 0;
										}
										if (poolParts.Length > 2)
										{
											poolValues = poolParts[2].Split(',');
											missionInfo.AllJackPotBet.Clear();
											for (int k = 0; k < poolValues.Length; k++)
											{
												missionInfo.AllJackPotBet.Add(float.Parse(poolValues[k], System.Globalization.CultureInfo.InvariantCulture));
											}
										}
									}
									break;
								}
								// A first part of "true" marks a pending respin; when more parts
								// follow, both the lock positions and the lock icon (parts 1 and
								// 2) are required.
								case EM_NewPlayType.MedusaRespin:
								{
									if (playParts[1] != string.Empty)
									{
										string[] respinParts = playParts[1].Split('_');
										if (respinParts[0] == "true")
										{
											missionInfo.HasMedusaRespin = true;
											missionInfo.RespinSpinNumNow = 1;
										}
										else
										{
											missionInfo.RespinSpinNumNow = 0;
											missionInfo.HasMedusaRespin = false;
										}
										if (respinParts.Length > 1)
										{
											missionInfo.MedusaRespinLockPos = respinParts[1].Split(',');
											missionInfo.MedusaRespinLockIcon = uint.Parse(respinParts[2]);
										}
										else
										{
											missionInfo.MedusaRespinLockPos = null;
											missionInfo.MedusaRespinLockIcon = 0u;
										}
									}
									else
									{
										missionInfo.HasMedusaRespin = false;
										missionInfo.MedusaRespinLockPos = null;
										missionInfo.MedusaRespinLockIcon = 0u;
									}
									break;
								}
								// Any non-empty list here later stops btc from being kept.
								case EM_NewPlayType.SaveRespinBar:
								{
									if (playParts[1] != string.Empty)
									{
										missionInfo.SaveRespinBet.Clear();
										foreach (string bet in playParts[1].Split(','))
										{
											missionInfo.SaveRespinBet.Add(bet);
										}
									}
									else
									{
										missionInfo.SaveRespinBet.Clear();
									}
									break;
								}
								// Payload: now _ full _ bonus, with the bonus parsed as an
								// invariant float; it overrides the i_n, i_ns and ic_b values.
								case EM_NewPlayType.WalletBar:
								{
									if (playParts[1] != string.Empty)
									{
										string[] walletParts = playParts[1].Split('_');
										missionInfo.IconNowNum = int.Parse(walletParts[0]);
										missionInfo.IconFullNum = int.Parse(walletParts[1]);
										missionInfo.IconBonus = float.Parse(walletParts[2], System.Globalization.CultureInfo.InvariantCulture);
									}
									else
									{
										missionInfo.IconNowNum = 0;
										missionInfo.IconFullNum = 0;
										missionInfo.IconBonus = 0f;
									}
									break;
								}
								case EM_NewPlayType.OneJackPot:
								{
									if (playParts[1] != string.Empty)
									{
										string[] jackpotParts = playParts[1].Split('_');
										missionInfo.OneJackPotGo = int.Parse(jackpotParts[0]);
										missionInfo.OneJackPotAll = int.Parse(jackpotParts[1]);
										string[] onceValues = jackpotParts[2].Split(',');
										missionInfo.OnceMinor = long.Parse(onceValues[0]);
										missionInfo.OnceMajor = long.Parse(onceValues[1]);
										missionInfo.OnceGrand = long.Parse(onceValues[2]);
									}
									break;
								}
								// Payload: now _ full; IconBonus and CollectMiniGame are always
								// reset.
								case EM_NewPlayType.GeniesCollect:
								{
									if (playParts[1] != string.Empty)
									{
										string[] collectParts = playParts[1].Split('_');
										missionInfo.IconNowNum = int.Parse(collectParts[0]);
										missionInfo.IconFullNum = int.Parse(collectParts[1]);
										missionInfo.IconBonus = 0f;
										missionInfo.CollectMiniGame = false;
									}
									else
									{
										missionInfo.IconNowNum = 0;
										missionInfo.IconFullNum = 0;
										missionInfo.IconBonus = 0f;
										missionInfo.CollectMiniGame = false;
									}
									break;
								}
								}
							}
						}
						else
						{
							// Without pl, only Dragons is reset; the other play fields keep their
							// defaults.
							missionInfo.Dragons = string.Empty;
						}
						if (slotNodes[j].Attributes["i_j"] != null)
						{
							missionInfo.JackPot = slotNodes[j].Attributes["i_j"].Value;
						}
						else
						{
							missionInfo.JackPot = string.Empty;
						}
						if (slotNodes[j].Attributes["bets"] != null)
						{
							missionInfo.NewBet = slotNodes[j].Attributes["bets"].Value;
						}
						if (slotNodes[j].Attributes["btc"] != null)
						{
							// Runs after pl so that respin flags set there count; btc is kept only
							// with no saved respin bets, no sf choice, FreeTime and MiniGame both
							// 0, and no respin of any kind.
							if (missionInfo.SaveRespinBet.Count == 0 && !missionInfo.IfFreeSel && missionInfo.FreeTime == 0 && missionInfo.MiniGame == 0 && !missionInfo.IfRespin && !missionInfo.m_IfNewRespin && !missionInfo.HasMedusaRespin)
							{
								missionInfo.btc = slotNodes[j].Attributes["btc"].Value;
							}
							else
							{
								missionInfo.btc = string.Empty;
							}
						}
						else
						{
							missionInfo.btc = string.Empty;
						}
						// Same duplicate rule as for coming-soon entries.
						if (IsDuplicateIndex(missionInfo.Index))
						{
							Debug.LogError("收到重复序号的关卡，关卡序号为:" + missionInfo.Index);
						}
						else
						{
							string mMissionType = m_MissionType;
							if (mMissionType != null)
							{
								if (!(mMissionType == "0"))
								{
									if (mMissionType == "1")
									{
										m_MissionDic1.Add(missionInfo.Index, missionInfo);
									}
									else if (mMissionType == "2")
									{
										m_MissionDic2.Add(missionInfo.Index, missionInfo);
									}
									else if (mMissionType == "3")
									{
										m_MissionDic3.Add(missionInfo.Index, missionInfo);
									}
								}
								else
								{
									m_MissionDic0.Add(missionInfo.Index, missionInfo);
								}
							}
						}
					}
				}
			}
			// Lays out each category from left to right. x starts at -735 (or -635 for type 3) and
			// each column adds 260. IconType 1 icons pair up: the first opens a column at y 120
			// and the next sits below it at y -120. IconType 2 takes a column at y 0, and any
			// other type adds 390, sits at y 0, then adds 130 more. Types 1, 1, 2, 3 give x -475,
			// -475, -215 and 175, leaving x at 305.
			float iconStep = 260f;
			float rowOffset = 120f;
			float Propagandaacross = -735f;
			float Propagandalength = 0f;
			// The loop index is used as a dictionary key, so a gap in a category's Index values
			// throws KeyNotFoundException here.
			for (int index = 0; index < m_ControlMgr.m_DBMgr.m_MissionDB.m_MissionDic0.Count; index++)
			{
				// A setting entry of 0 inserts an activity slot, keyed 0, before the first
				// mission.
				if (index == 0 && m_ControlMgr.m_DBMgr.m_SettingDB.PropagandaAfterIndex.Contains(0))
				{
					Propagandalength = 0f;
					Propagandaacross += iconStep;
					ActivityWindowInfo windowInfo = new ActivityWindowInfo
					{
						IconPosX = Propagandaacross,
						IconPosY = Propagandalength
					};
					ActivityWindowDic0.Add(0, windowInfo);
				}
				if (m_ControlMgr.m_DBMgr.m_MissionDB.m_MissionDic0[index].IconType == 1)
				{
					// Exact float comparison holds here because y is only ever assigned 0, 120 or
					// -120.
					if (Propagandalength == rowOffset)
					{
						Propagandalength = -rowOffset;
					}
					else
					{
						Propagandalength = rowOffset;
						Propagandaacross += iconStep;
					}
					m_ControlMgr.m_DBMgr.m_MissionDB.m_MissionDic0[index].IconPosX = Propagandaacross;
					m_ControlMgr.m_DBMgr.m_MissionDB.m_MissionDic0[index].IconPosY = Propagandalength;
				}
				else if (m_ControlMgr.m_DBMgr.m_MissionDB.m_MissionDic0[index].IconType == 2)
				{
					Propagandalength = 0f;
					Propagandaacross += iconStep;
					m_ControlMgr.m_DBMgr.m_MissionDB.m_MissionDic0[index].IconPosX = Propagandaacross;
					m_ControlMgr.m_DBMgr.m_MissionDB.m_MissionDic0[index].IconPosY = Propagandalength;
				}
				else
				{
					Propagandalength = 0f;
					Propagandaacross += iconStep / 2f * 3f;
					m_ControlMgr.m_DBMgr.m_MissionDB.m_MissionDic0[index].IconPosX = Propagandaacross;
					m_ControlMgr.m_DBMgr.m_MissionDB.m_MissionDic0[index].IconPosY = Propagandalength;
					Propagandaacross += iconStep / 2f;
				}
				int id = m_ControlMgr.m_DBMgr.m_MissionDB.m_MissionDic0[index].Id;
				// An activity slot, keyed by the mission Id, is inserted after each mission whose
				// Id is listed; it resets y to 0, so the next half-height icon opens a new column.
				if (m_ControlMgr.m_DBMgr.m_SettingDB.PropagandaAfterIndex.Contains(id))
				{
					if (ActivityWindowDic0.ContainsKey(id))
					{
						// A repeated key ends the whole method here, skipping the remaining
						// layout, the copy into m_MissionDic, the panel rebuild and the
						// PhoneHelper flags; this happens, for example, for a mission with Id 0
						// when 0 is also listed.
						return;
					}
					Propagandalength = 0f;
					Propagandaacross += iconStep;
					ActivityWindowInfo windowInfo = new ActivityWindowInfo
					{
						IconPosX = Propagandaacross,
						IconPosY = Propagandalength
					};
					ActivityWindowDic0.Add(id, windowInfo);
				}
			}
			// Types 1 and 2 follow the same rules but get no activity slots.
			Propagandaacross = -735f;
			Propagandalength = 0f;
			for (int index = 0; index < m_ControlMgr.m_DBMgr.m_MissionDB.m_MissionDic1.Count; index++)
			{
				if (m_ControlMgr.m_DBMgr.m_MissionDB.m_MissionDic1[index].IconType == 1)
				{
					if (Propagandalength == rowOffset)
					{
						Propagandalength = -rowOffset;
					}
					else
					{
						Propagandalength = rowOffset;
						Propagandaacross += iconStep;
					}
					m_ControlMgr.m_DBMgr.m_MissionDB.m_MissionDic1[index].IconPosX = Propagandaacross;
					m_ControlMgr.m_DBMgr.m_MissionDB.m_MissionDic1[index].IconPosY = Propagandalength;
				}
				else if (m_ControlMgr.m_DBMgr.m_MissionDB.m_MissionDic1[index].IconType == 2)
				{
					Propagandalength = 0f;
					Propagandaacross += iconStep;
					m_ControlMgr.m_DBMgr.m_MissionDB.m_MissionDic1[index].IconPosX = Propagandaacross;
					m_ControlMgr.m_DBMgr.m_MissionDB.m_MissionDic1[index].IconPosY = Propagandalength;
				}
				else
				{
					Propagandalength = 0f;
					Propagandaacross += iconStep / 2f * 3f;
					m_ControlMgr.m_DBMgr.m_MissionDB.m_MissionDic1[index].IconPosX = Propagandaacross;
					m_ControlMgr.m_DBMgr.m_MissionDB.m_MissionDic1[index].IconPosY = Propagandalength;
					Propagandaacross += iconStep / 2f;
				}
			}
			Propagandaacross = -735f;
			Propagandalength = 0f;
			for (int index = 0; index < m_ControlMgr.m_DBMgr.m_MissionDB.m_MissionDic2.Count; index++)
			{
				if (m_ControlMgr.m_DBMgr.m_MissionDB.m_MissionDic2[index].IconType == 1)
				{
					if (Propagandalength == rowOffset)
					{
						Propagandalength = -rowOffset;
					}
					else
					{
						Propagandalength = rowOffset;
						Propagandaacross += iconStep;
					}
					m_ControlMgr.m_DBMgr.m_MissionDB.m_MissionDic2[index].IconPosX = Propagandaacross;
					m_ControlMgr.m_DBMgr.m_MissionDB.m_MissionDic2[index].IconPosY = Propagandalength;
				}
				else if (m_ControlMgr.m_DBMgr.m_MissionDB.m_MissionDic2[index].IconType == 2)
				{
					Propagandalength = 0f;
					Propagandaacross += iconStep;
					m_ControlMgr.m_DBMgr.m_MissionDB.m_MissionDic2[index].IconPosX = Propagandaacross;
					m_ControlMgr.m_DBMgr.m_MissionDB.m_MissionDic2[index].IconPosY = Propagandalength;
				}
				else
				{
					Propagandalength = 0f;
					Propagandaacross += iconStep / 2f * 3f;
					m_ControlMgr.m_DBMgr.m_MissionDB.m_MissionDic2[index].IconPosX = Propagandaacross;
					m_ControlMgr.m_DBMgr.m_MissionDB.m_MissionDic2[index].IconPosY = Propagandalength;
					Propagandaacross += iconStep / 2f;
				}
			}
			// Type 3 starts 100 units further right than the other types.
			Propagandaacross = -635f;
			Propagandalength = 0f;
			for (int index = 0; index < m_ControlMgr.m_DBMgr.m_MissionDB.m_MissionDic3.Count; index++)
			{
				if (m_ControlMgr.m_DBMgr.m_MissionDB.m_MissionDic3[index].IconType == 1)
				{
					if (Propagandalength == rowOffset)
					{
						Propagandalength = -rowOffset;
					}
					else
					{
						Propagandalength = rowOffset;
						Propagandaacross += iconStep;
					}
					m_ControlMgr.m_DBMgr.m_MissionDB.m_MissionDic3[index].IconPosX = Propagandaacross;
					m_ControlMgr.m_DBMgr.m_MissionDB.m_MissionDic3[index].IconPosY = Propagandalength;
				}
				else if (m_ControlMgr.m_DBMgr.m_MissionDB.m_MissionDic3[index].IconType == 2)
				{
					Propagandalength = 0f;
					Propagandaacross += iconStep;
					m_ControlMgr.m_DBMgr.m_MissionDB.m_MissionDic3[index].IconPosX = Propagandaacross;
					m_ControlMgr.m_DBMgr.m_MissionDB.m_MissionDic3[index].IconPosY = Propagandalength;
				}
				else
				{
					Propagandalength = 0f;
					Propagandaacross += iconStep / 2f * 3f;
					m_ControlMgr.m_DBMgr.m_MissionDB.m_MissionDic3[index].IconPosX = Propagandaacross;
					m_ControlMgr.m_DBMgr.m_MissionDB.m_MissionDic3[index].IconPosY = Propagandalength;
					Propagandaacross += iconStep / 2f;
				}
			}
			// Copies the chosen category into the freshly cleared m_MissionDic; types 0 and 3 also
			// copy their activity slots, and any other value leaves both m_MissionDic and
			// ActivityWindowDic empty.
			string v_NeedMissionType = m_ControlMgr.m_DBMgr.m_MissionDB.V_NeedMissionType;
			if (v_NeedMissionType != null)
			{
				if (!(v_NeedMissionType == "0"))
				{
					if (v_NeedMissionType == "1")
					{
						foreach (int key in m_MissionDic1.Keys)
						{
							m_MissionDic.Add(key, m_MissionDic1[key]);
						}
					}
					else if (v_NeedMissionType == "2")
					{
						foreach (int key in m_MissionDic2.Keys)
						{
							m_MissionDic.Add(key, m_MissionDic2[key]);
						}
					}
					else if (v_NeedMissionType == "3")
					{
						foreach (int key in m_MissionDic3.Keys)
						{
							m_MissionDic.Add(key, m_MissionDic3[key]);
						}
						foreach (int key in ActivityWindowDic3.Keys)
						{
							ActivityWindowDic.Add(key, ActivityWindowDic3[key]);
						}
					}
				}
				else
				{
					foreach (int key in m_MissionDic0.Keys)
					{
						m_MissionDic.Add(key, m_MissionDic0[key]);
					}
					foreach (int key in ActivityWindowDic0.Keys)
					{
						ActivityWindowDic.Add(key, ActivityWindowDic0[key]);
					}
				}
			}
			// GameObject.Find only finds active objects, so the mission boxes are rebuilt only
			// while an active object with that name exists.
			if (GameObject.Find("ScencePanel") != null)
			{
				GameObject.Find("ScencePanel").GetComponent<SelScenceMgr>().InitAllMissionBox();
			}
			// Both flags are set only on a load that runs to this point.
			m_ControlMgr.m_PhoneHelper.HasMissionInfo = true;
			m_ControlMgr.m_PhoneHelper.HasCheckMission = true;
			Debug.LogError("关卡信息加载完成");
		}
	}

	/// <summary>
	/// Posts the getTourNotice request; the reply is handled by Race_CallBack.
	/// </summary>
	public void F_GetRaceInfo()
	{
		NetManager.RequestCallbackStringTable resultCallback = Race_CallBack;
		m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getTourNotice", null, resultCallback, false);
	}

	/// <summary>
	/// Each notice with a new id is added to m_ScenceTournament and queued, while known ids are
	/// skipped. Event "2" is sent whenever at least one notice node exists, even if none was new.
	/// The id, type, sid, name and bonus attributes are all required.
	/// </summary>
	public void Race_CallBack(string xml)
	{
		m_xmlDoc.LoadXml(xml);
		Debuger.Log("Jackpot日志："+xml);
		System.Xml.XmlNodeList xmlNodeList = m_xmlDoc.SelectNodes("root/notice");
		if (xmlNodeList != null)
		{
			if (xmlNodeList.Count == 0)
			{
				return;
			}
			for (int i = 0; i < xmlNodeList.Count; i++)
			{
				string value = xmlNodeList[i].Attributes["id"].Value;
				if (!m_ScenceTournament.ContainsKey(value))
				{
					ScenceJackPotInfo scenceJackPotInfo = new ScenceJackPotInfo();
					scenceJackPotInfo.id = value;
					scenceJackPotInfo.type = int.Parse(xmlNodeList[i].Attributes["type"].Value);
					scenceJackPotInfo.sid = int.Parse(xmlNodeList[i].Attributes["sid"].Value);
					scenceJackPotInfo.name = xmlNodeList[i].Attributes["name"].Value;
					scenceJackPotInfo.bonus = xmlNodeList[i].Attributes["bonus"].Value;
					m_ScenceTournament.Add(value, scenceJackPotInfo);
					m_ScenceTournamentIndex.Add(value);
				}
			}
			m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.JackPotMissonOk, "2", null);
		}
	}

	/// <summary>
	/// Posts the getJackpot request; the reply is handled by JackPot_CallBack.
	/// </summary>
	public void F_GetJackPotInfo()
	{
		NetManager.RequestCallbackStringTable resultCallback = JackPot_CallBack;
		m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getJackpot", null, resultCallback, false);
	}

	/// <summary>
	/// Applies pool values to every mission registered under the pool id, then records new jackpot
	/// notices. A reply without pool nodes returns before the notices are read, and a reply without
	/// notices returns after sending event "0".
	/// </summary>
	public void JackPot_CallBack(string xml)
	{
		m_xmlDoc.LoadXml(xml);
		Debuger.Log("Jackpot日志："+xml);
		System.Xml.XmlNodeList xmlNodeList = m_xmlDoc.SelectNodes("root/pool");
		if (xmlNodeList != null)
		{
			if (xmlNodeList.Count == 0)
			{
				return;
			}
			for (int i = 0; i < xmlNodeList.Count; i++)
			{
				// Values are written by position into AllJackPot, which must already hold at least
				// as many entries, e.g. from the IndiaAllJackPot entry parsed at load; extra
				// values throw ArgumentOutOfRangeException. Missions are found by Id in
				// m_MissionDic only, so pool members outside the selected category are skipped,
				// and each missed lookup logs an error.
				int key = int.Parse(xmlNodeList[i].Attributes["id"].Value);
				string[] array = xmlNodeList[i].Attributes["value"].Value.Split(',');
				if (m_MissionPool.ContainsKey(key))
				{
					foreach (int item in m_MissionPool[key])
					{
						for (int j = 0; j < array.Length; j++)
						{
							if (F_GetChapterInfoById(item) != null)
							{
								F_GetChapterInfoById(item).AllJackPot[j] = long.Parse(array[j]);
							}
						}
					}
				}
			}
			m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.JackPotMissonOk, "0", null);
		}
		// Notices follow the same rule as in Race_CallBack but fill the jackpot queue, and event
		// "1" is sent.
		xmlNodeList = m_xmlDoc.SelectNodes("root/notice");
		if (xmlNodeList != null)
		{
			if (xmlNodeList.Count == 0)
			{
				return;
			}
			for (int k = 0; k < xmlNodeList.Count; k++)
			{
				string value = xmlNodeList[k].Attributes["id"].Value;
				if (!m_ScenceJackPot.ContainsKey(value))
				{
					ScenceJackPotInfo scenceJackPotInfo = new ScenceJackPotInfo();
					scenceJackPotInfo.id = value;
					scenceJackPotInfo.type = int.Parse(xmlNodeList[k].Attributes["type"].Value);
					scenceJackPotInfo.sid = int.Parse(xmlNodeList[k].Attributes["sid"].Value);
					scenceJackPotInfo.name = xmlNodeList[k].Attributes["name"].Value;
					scenceJackPotInfo.bonus = xmlNodeList[k].Attributes["bonus"].Value;
					m_ScenceJackPot.Add(value, scenceJackPotInfo);
					m_ScenceJackPotIndex.Add(value);
				}
			}
			m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.JackPotMissonOk, "1", null);
		}
	}

	/// <summary>
	/// Same as JackPot_CallBack, except that pool nodes are read from root/pools/pool.
	/// </summary>
	public void JackPot_CallBack2(string xml)
	{
		m_xmlDoc.LoadXml(xml);
		Debuger.Log("Jackpot日志："+xml);
		System.Xml.XmlNodeList xmlNodeList = m_xmlDoc.SelectNodes("root/pools/pool");
		if (xmlNodeList != null)
		{
			if (xmlNodeList.Count == 0)
			{
				return;
			}
			for (int i = 0; i < xmlNodeList.Count; i++)
			{
				// Pool values are applied exactly as in JackPot_CallBack: by position, to missions
				// found by Id in the selected category only.
				int key = int.Parse(xmlNodeList[i].Attributes["id"].Value);
				string[] array = xmlNodeList[i].Attributes["value"].Value.Split(',');
				if (m_MissionPool.ContainsKey(key))
				{
					foreach (int item in m_MissionPool[key])
					{
						for (int j = 0; j < array.Length; j++)
						{
							if (F_GetChapterInfoById(item) != null)
							{
								F_GetChapterInfoById(item).AllJackPot[j] = long.Parse(array[j]);
							}
						}
					}
				}
			}
			m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.JackPotMissonOk, "0", null);
		}
		xmlNodeList = m_xmlDoc.SelectNodes("root/notice");
		if (xmlNodeList != null)
		{
			if (xmlNodeList.Count == 0)
			{
				return;
			}
			for (int k = 0; k < xmlNodeList.Count; k++)
			{
				string value = xmlNodeList[k].Attributes["id"].Value;
				if (!m_ScenceJackPot.ContainsKey(value))
				{
					ScenceJackPotInfo scenceJackPotInfo = new ScenceJackPotInfo();
					scenceJackPotInfo.id = value;
					scenceJackPotInfo.type = int.Parse(xmlNodeList[k].Attributes["type"].Value);
					scenceJackPotInfo.sid = int.Parse(xmlNodeList[k].Attributes["sid"].Value);
					scenceJackPotInfo.name = xmlNodeList[k].Attributes["name"].Value;
					scenceJackPotInfo.bonus = xmlNodeList[k].Attributes["bonus"].Value;
					m_ScenceJackPot.Add(value, scenceJackPotInfo);
					m_ScenceJackPotIndex.Add(value);
				}
			}
			m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.JackPotMissonOk, "1", null);
		}
	}
}
