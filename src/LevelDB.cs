/*
 * Holds the player's profile state for a slots game client: coins, diamonds, level and experience,
 * the bet ladder, friends, daily bonus, salary claims, funds, cards, ads and promotion offers. The
 * public F_ methods post a named request through m_ControlMgr.m_WebHelper with a Hashtable of
 * parameters and a callback. The callbacks load the XML reply into the single shared m_xmlDoc,
 * copy attributes into fields or the nested data classes, and announce the change through
 * m_ControlMgr.m_EventMgr so views can re-read the V_ properties. Coin and diamond setters fire
 * PlayerInfoChange, while the Only variants change the value silently. Because m_xmlDoc is reused,
 * a callback copies a node's OuterXml before handing it to another parser that reloads the
 * document.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

public class LevelDB : DataBase
{
	/// <summary>
	/// One row of the coin tracker list, built by CoinsTrack_CallBackFirst from a tracker node's
	/// title and coins attributes.
	/// </summary>
	public class CoinsTrack
	{
		public int m_CoinsTrackValue;

		public string m_CoinsTrackTitle = string.Empty;
	}

	/// <summary>
	/// One collectable icon and its reward, built by GetCollectMission_CallBack from an icon node's
	/// id and bonus attributes.
	/// </summary>
	public class CollectMisBonus
	{
		public int m_SpriteBonus;

		public string m_SpriteName = string.Empty;
	}

	/// <summary>
	/// One level entry of the collect mission, built from a level node; m_IfCollect is true only
	/// when the iscollect attribute is exactly "1".
	/// </summary>
	public class CollectMis
	{
		public bool m_IfCollect;

		public int m_ExtraBonus;

		public string m_LV = string.Empty;
	}

	/// <summary>
	/// Offer for another game, filled by Video777_CallBack from the first listed game whose package
	/// is not installed; m_If777 tells whether any such game was found.
	/// </summary>
	public class Video777
	{
		public bool m_If777;

		public string m_Url777 = string.Empty;

		public string m_Id777 = string.Empty;

		public string m_777Coins = string.Empty;

		public string m_777Img = string.Empty;
	}

	/// <summary>
	/// Salary claim state, overwritten by UserCollect_CallBack and UserCollect_CallBack22 from the
	/// playerclaim node; m_PayNum is also set by CanLevelUp_CallBack from the pay attribute.
	/// </summary>
	public class PlayerPay
	{
		public int m_coolPayTime;

		public int m_PassTime;

		public int m_PayInterval;

		public int m_PayNum;

		public float m_PartPay;

		public long m_GetPay;

		public bool m_stu;

		public float m_Progress;

		public bool IfAd;

		public int IfBet;
	}

	/// <summary>
	/// Friend ranking entry built by FBFriend_CallBack; instances are ordered by List.Sort through
	/// CompareTo.
	/// </summary>
	public class FBFriendSort : IComparable
	{
		public int Index;

		public int vipLv;

		public string FBID;

		public int LV;

		public string exp;

		public string nick;

		/// <summary>
		/// Orders friends by LV alone, ascending: a lower level returns -1, a higher one 1, and
		/// equal levels 0. Since List.Sort is not stable, friends with the same level may come out
		/// in any order relative to each other.
		/// </summary>
		public int CompareTo(object obj)
		{
			try
			{
				FBFriendSort fBFriendSort = obj as FBFriendSort;
				int result;
				if (LV > fBFriendSort.LV)
				{
					result = 1;
				}
				else if (LV < fBFriendSort.LV)
				{
					result = -1;
				}
				else
				{
					result = 0;
				}
				return result;
			}
			catch (Exception ex)
			{
				throw new Exception(ex.Message);
			}
		}
	}

	/// <summary>
	/// One day of the sign-in calendar parsed by DayBonusNew_CallBack. BagItemList and
	/// BagItemListValue are parallel lists (item kind, display text) and BagItemType counts how
	/// many entries were added; the Vip lists follow the same scheme for the VIP reward.
	/// </summary>
	public class DayBonusData
	{
		/// <summary>
		/// Prop ids used as defaults; DayBonusNew_CallBack writes 1001 and 1002 back into these and
		/// the Vip counterparts on every parse, so only the values change.
		/// </summary>
		public int DayPropType = 1001;

		public int DayPropType2 = 1002;

		public int ThisMonth;

		public int DayLab;

		public int DayBonusType;

		public int BonusValue;

		public int DayVipType;

		public int VipValue;

		public int DayDiam;

		public int DayPropValue;

		public int DayPropValue2;

		public int VipDayDiam;

		public int VipDayPropType = 1001;

		public int VipDayPropType2 = 1002;

		public int VipDayPropValue;

		public int VipDayPropValue2;

		public bool IfYes;

		public bool IfCollectYes;

		public bool IfVipYes;

		public int BagItemType;

		public List<int> BagItemList = new List<int>();

		public List<string> BagItemListValue = new List<string>();

		public int VipBagItemType;

		public List<int> VipBagItemList = new List<int>();

		public List<string> VipBagItemListValue = new List<string>();
	}

	/// <summary>
	/// Daily bonus and sign-in state shared by the claim, turntable and sign-in callbacks; several
	/// callbacks write Bonus, gold, VipBonus and the dayBonus lists, so the last reply received
	/// wins.
	/// </summary>
	public class DayBonusPay
	{
		public int day;

		public long Bonus;

		public float VipBonus;

		public long LastTicks;

		public long gold;

		public bool sign;

		public int DayBonusYear;

		public int DayBonusMonth;

		public int DayBonusDay;

		public bool DayBonusVipsign;

		public int DayBonusVip;

		public bool DayBonusRightsign;

		public int DayBonusRightday;

		public int DayBonusRightdays;

		public int DayBonusRightBonusType;

		public int DayBonusRightBonus;

		public bool DayBonussign;

		public int DayBonusSignDay;

		public int DayBonusSignProgress;

		public int DayBonusSignAll;

		public int DayBonusSignData1;

		public int DayBonusSignBet1;

		public int DayBonusSignData2;

		public int DayBonusSignBet2;

		public int DayBonusSignData3;

		public int DayBonusSignBet3;

		public int NextDayTime;

		public string Title = string.Empty;

		public List<string> dayBonus = new List<string>();

		/// <summary>
		/// Minimum gap between automatic sign-in refreshes in DateTime ticks of 100 ns:
		/// 18,000,000,000 ticks is 1,800 seconds, i.e. 30 minutes, checked by F_GetUserDayBonusNew
		/// against LastTicks.
		/// </summary>
		public long differTicks = 18000000000L;

		/// <summary>
		/// Rebuilt from scratch on each parse of the day attribute, one entry per comma-separated
		/// day record.
		/// </summary>
		public List<DayBonusData> DayBonusData = new List<DayBonusData>();

		public List<string> dayBonus2 = new List<string>();

		public string Pid2 = string.Empty;

		public string Price2 = string.Empty;

		public string Rate2 = string.Empty;
	}

	/// <summary>
	/// Data for the level-up screen; CanLevelUp_CallBack fills the Next* strings already formatted
	/// for display, with values of one million or more shortened to a whole number of millions plus
	/// "M".
	/// </summary>
	public class LevelUpLog
	{
		public int MyLevel;

		public int LeftLevel;

		public string LeftName;

		public int RightLevel;

		public string RightName;

		public string NextLevelExp = "0";

		public string NextLevelBonus = "0";

		public string NextLevelBet = "0";
	}

	/// <summary>
	/// Piggy bank offer; GetPiggyInfo_CallBack overwrites all four strings for each piggy node, so
	/// the last node in the reply wins.
	/// </summary>
	public class PigInfo
	{
		public string PigPrice;

		public string PigCoins;

		public string PigRate;

		public string PigPid = string.Empty;
	}

	/// <summary>
	/// One day of a fund plan; FundWild and FundDouble come from the first and second id*count
	/// pairs of the day's props attribute, by position.
	/// </summary>
	public class FundInfo
	{
		public int FundIndex;

		public int FundCoin;

		public int FundDiam;

		public int FundWild;

		public int FundDouble;
	}

	/// <summary>
	/// One purchasable card, keyed by CardIndex in m_CardDic.
	/// </summary>
	public class CardInfo
	{
		public int CardIndex;

		public int Cardbonus;

		public int CardDiam;

		public int Cardduration;
	}

	public class CtrlsInfo
	{
		public int Claim;

		public int RookieGift;

		public int Vip;

		public int Signin;

		public int LevelGift;

		public int Tournament;

		public int Activity;

		public int Prop;
	}

	/// <summary>
	/// Reward of a level gift. BagItemList holds item kinds and BagItemListValue the matching
	/// counts as text at the same index, while BagItemType counts the entries; an item is listed
	/// only when its amount is above zero.
	/// </summary>
	public class LevelBonusInfo
	{
		public int Title;

		public int Diam;

		public int Wild;

		public int Double;

		public long Coin;

		public int BagItemType;

		public List<int> BagItemList = new List<int>();

		public List<string> BagItemListValue = new List<string>();
	}

	private string m_IfRate;

	private string m_userId;

	private string m_userName;

	private string m_userHeadPic;

	private string m_fbId;

	private string m_fbShowBonus;

	private long m_fbGetBonus;

	private bool m_IfFirstPay;

	private bool m_IfFirstPayScence;

	private bool m_isFBLogin;

	private bool m_IsLvUped;

	private bool m_GetLvUpBonue;

	private bool m_IsGetFriendSort;

	private bool m_NotGetFriendSort;

	private bool m_IsFirstFBLogin;

	private bool m_IsFBLiked;

	/// <summary>
	/// VIP wheel labels from the megaVip attribute, keyed by the label text before the colon.
	/// </summary>
	private Dictionary<string, string> m_VipWheel;

	/// <summary>
	/// Same keys as m_VipWheel, each mapped to the VIP level numbers parsed out of the label.
	/// </summary>
	private Dictionary<string, List<int>> m_VipWheel2;

	private List<CoinsTrack> m_CoinsTrackList;

	/// <summary>
	/// Set to 0 when a player or nextlvlGift node is parsed and to 2 when a lvlGift node is parsed;
	/// lvlGift is read last, so a reply holding it ends with 2.
	/// </summary>
	private int m_LevelType;

	private LevelBonusInfo m_NowInfo;

	private LevelBonusInfo m_NextInfo;

	private long m_NowPoint;

	private int m_NowDaim;

	private int m_level;

	private string m_FbShare;

	private long m_exp;

	private long m_allExp;

	private bool m_isNew;

	private long m_needExp;

	private long m_NowNeedExp;

	private long m_LvUpBouns;

	private float m_NewBetCanUse;

	private string m_LvUpOpenMission;

	private List<string> m_NextOpenMission;

	/// <summary>
	/// Index into m_Multiple of the bet in use; wrapped or reset by the bet methods so it points
	/// inside the list.
	/// </summary>
	private int m_selMultIndex;

	/// <summary>
	/// Bet ladder in use, kept in ascending order: CanLevelUp_CallBack loads it from the server and
	/// AddBet inserts extra values at their sorted place.
	/// </summary>
	public List<long> m_Multiple;

	/// <summary>
	/// Server bet list without the values added by AddBet; BetOld copies it back into m_Multiple.
	/// </summary>
	public List<long> m_MultipleOld;

	/// <summary>
	/// Bet list from the player node of UserInfo_CallBack, filled separately from m_Multiple.
	/// </summary>
	public List<long> m_Multiple2;

	public List<long> m_MultipleOld2;

	private Dictionary<string, List<string>> m_friend;

	/// <summary>
	/// Friends in ascending level order, one entry per distinct FBID.
	/// </summary>
	private List<FBFriendSort> m_FriendSort;

	public string[] interstitialArr;

	/// <summary>
	/// FBID to nickname for the same friends as m_FriendSort; also used to drop repeated FBIDs
	/// while parsing.
	/// </summary>
	private Dictionary<string, string> m_FBFriend;

	public PlayerPay m_PlayerPayInfo;

	private DayBonusPay m_PlayerDayBonus;

	/// <summary>
	/// Single XML document reused by the callbacks; each LoadXml replaces its whole content, so
	/// nodes from an earlier load are not read after another load. With XmlResolver set to null,
	/// external resources referenced by a reply are not fetched.
	/// </summary>
	private XmlDocument m_xmlDoc;

	private int m_bagNum;

	private LevelUpLog m_LevelLog;

	private PigInfo m_PigInfo;

	/// <summary>
	/// Fund plans offered before purchase, keyed by fund id, each a list of its days;
	/// F_GetBeforeBuyFundDic returns null for an id not in it.
	/// </summary>
	private Dictionary<int, List<FundInfo>> BeforeBuyFundDic;

	private List<int> BeforeFundId;

	private List<int> BeforeFundDiam;

	private List<FundInfo> BuyFundList;

	/// <summary>
	/// Stays -1 until a fund info node has been parsed.
	/// </summary>
	private int m_BuyFundCollectMax;

	private List<int> m_BuyFundCollect;

	private int m_BuyFundId;

	private int m_BuyFundDiam;

	/// <summary>
	/// Set true when the reply describes a bought fund and false when it lists fund offers instead.
	/// </summary>
	private bool m_IfBufFund;

	private Dictionary<int, int> m_propList;

	private Dictionary<int, CardInfo> m_CardDic;

	private List<int> m_CardIndexList;

	private int m_BuyCardId;

	private int m_BuyCardDuration;

	private bool m_IfCanCollectCard;

	private bool m_IFNoviceShow;

	private string m_NoviceGold;

	private string m_NoviceDiam;

	private string m_NovicePropWild;

	private string m_NovicePropDouble;

	/// <summary>
	/// Feature switches from Ctrls_CallBack, keyed by control id; F_CtrlsInfo reads them.
	/// </summary>
	private Dictionary<int, bool> m_CtrlsInfo;

	/// <summary>
	/// Level values from the same detail entries as m_CtrlsInfo; it is not cleared between replies.
	/// </summary>
	private Dictionary<int, int> m_CtrlsLevelInfo;

	public int M_LeaveADRate;

	private bool m_IFAd;

	private string m_AdType;

	private string m_AdCoins;

	private string m_tipsTitle;

	private List<string> m_advertiser;

	private string m_tipsContent;

	private string m_ifRebate;

	private Video777 m_Video777;

	private List<CollectMis> m_CollectMission;

	private List<CollectMisBonus> m_CollectMissionBonus;

	private long m_CollectBoxBonus;

	private bool m_IfCanCollectMis;

	private List<string> m_DailyTurntable;

	private long m_DailyTurntableBonus;

	private float m_DailyTurntableVip;

	private bool m_ActivityOne;

	public string InformationStartDate;

	public string InformationCoins;

	public string InformationSpins;

	public string InformationWins;

	public string InformationGw;

	public string InformationHtw;

	public string InformationFBID;

	public string InfoAvatar;

	public bool HasFirstNoOffersYesAD;

	public bool V_ActivityOne
	{
		get
		{
			return m_ActivityOne;
		}
		set
		{
			m_ActivityOne = value;
		}
	}

	public float V_DailyTurntableVip
	{
		get
		{
			return m_DailyTurntableVip;
		}
		set
		{
			m_DailyTurntableVip = value;
		}
	}

	public long V_DailyTurntableBonus
	{
		get
		{
			return m_DailyTurntableBonus;
		}
		set
		{
			m_DailyTurntableBonus = value;
		}
	}

	public List<string> V_DailyTurntable
	{
		get
		{
			return m_DailyTurntable;
		}
		set
		{
			m_DailyTurntable = value;
		}
	}

	public List<CollectMisBonus> V_CollectMissionBonus => m_CollectMissionBonus;

	public List<CollectMis> V_CollectMission => m_CollectMission;

	public Video777 V_Video777 => m_Video777;

	public long V_CollectBoxBonus => m_CollectBoxBonus;

	public int V_LevelType => m_LevelType;

	public LevelBonusInfo V_NowInfo => m_NowInfo;

	public LevelBonusInfo V_NextInfo => m_NextInfo;

	public long V_GetNowPoint => m_NowPoint;

	public int V_GetNowDaim => m_NowDaim;

	public int V_Level => m_level;

	public string V_FbShare => m_FbShare;

	public bool V_isNew
	{
		get
		{
			return m_isNew;
		}
		set
		{
			m_isNew = value;
		}
	}

	public bool V_IfCanCollectMis
	{
		get
		{
			return m_IfCanCollectMis;
		}
		set
		{
			m_IfCanCollectMis = value;
		}
	}

	public long V_ExpNum => m_allExp;

	public long V_CutExpNum => m_exp;

	/// <summary>
	/// Clamps the index with a modulo before reading, so an index left past the end after the
	/// ladder shrank wraps back in: index 4 with three bets becomes 1. An empty ladder throws on
	/// the modulo.
	/// </summary>
	public float V_UseBet
	{
		get
		{
			m_selMultIndex %= m_Multiple.Count;
			return m_Multiple[m_selMultIndex];
		}
	}

	/// <summary>
	/// Relies on m_Multiple being ascending, so the first entry is the lowest bet and the last the
	/// highest.
	/// </summary>
	public float V_MinBet => m_Multiple[0];

	public float V_MaxBet => m_Multiple[m_Multiple.Count - 1];

	public long V_NeedExpNum => m_needExp;

	public long V_NowNeedExpNum => m_NowNeedExp;

	public string V_IfRate
	{
		get
		{
			return m_IfRate;
		}
		set
		{
			m_IfRate = value;
		}
	}

	public string V_UserId
	{
		get
		{
			return m_userId;
		}
		set
		{
			m_userId = value;
		}
	}

	public string V_fbShowBonus => m_fbShowBonus;

	public bool V_IfFirstPay => m_IfFirstPay;

	public bool V_IfFirstPayScence
	{
		get
		{
			return m_IfFirstPayScence;
		}
		set
		{
			m_IfFirstPayScence = value;
		}
	}

	public long V_fbGetBonus => m_fbGetBonus;

	public PlayerPay V_PlayerPay => m_PlayerPayInfo;

	public int V_BagNum
	{
		get
		{
			return m_bagNum;
		}
		set
		{
			m_bagNum = value;
		}
	}

	public string V_UserNickName
	{
		get
		{
			return m_userName;
		}
		set
		{
			m_userName = value;
		}
	}

	public Dictionary<string, List<string>> V_Friend
	{
		get
		{
			return m_friend;
		}
		set
		{
			m_friend = value;
		}
	}

	public bool V_IsLvUped
	{
		get
		{
			return m_IsLvUped;
		}
		set
		{
			m_IsLvUped = value;
		}
	}

	public bool V_GetLvUpBonue
	{
		get
		{
			return m_GetLvUpBonue;
		}
		set
		{
			m_GetLvUpBonue = value;
		}
	}

	public long V_LvUpGetBonus => m_LvUpBouns;

	public float V_NewBet => m_NewBetCanUse;

	public string V_LvUpOpenMission => m_LvUpOpenMission;

	public List<string> V_NextOpenMission
	{
		get
		{
			return m_NextOpenMission;
		}
		set
		{
			m_NextOpenMission = value;
		}
	}

	public bool V_IsFbLogin
	{
		get
		{
			return m_isFBLogin;
		}
		set
		{
			m_isFBLogin = value;
		}
	}

	public string V_FBAccount
	{
		get
		{
			return m_fbId;
		}
		set
		{
			m_fbId = value;
		}
	}

	public string V_NoviceGold
	{
		get
		{
			return m_NoviceGold;
		}
		set
		{
			m_NoviceGold = value;
		}
	}

	public string V_tipsTitle
	{
		get
		{
			return m_tipsTitle;
		}
		set
		{
			m_tipsTitle = value;
		}
	}

	public string V_AdCoins
	{
		get
		{
			return m_AdCoins;
		}
		set
		{
			m_AdCoins = value;
		}
	}

	public string V_AdType
	{
		get
		{
			return m_AdType;
		}
		set
		{
			m_AdType = value;
		}
	}

	public bool V_IFAd
	{
		get
		{
			return m_IFAd;
		}
		set
		{
			m_IFAd = value;
		}
	}

	public string V_tipsContent
	{
		get
		{
			return m_tipsContent;
		}
		set
		{
			m_tipsContent = value;
		}
	}

	public string V_ifRebate
	{
		get
		{
			return m_ifRebate;
		}
		set
		{
			m_ifRebate = value;
		}
	}

	public bool V_IFNoviceShow
	{
		get
		{
			return m_IFNoviceShow;
		}
		set
		{
			m_IFNoviceShow = value;
		}
	}

	public string V_NoviceDiam
	{
		get
		{
			return m_NoviceDiam;
		}
		set
		{
			m_NoviceDiam = value;
		}
	}

	public string V_NovicePropWild
	{
		get
		{
			return m_NovicePropWild;
		}
		set
		{
			m_NovicePropWild = value;
		}
	}

	public string V_NovicePropDouble
	{
		get
		{
			return m_NovicePropDouble;
		}
		set
		{
			m_NovicePropDouble = value;
		}
	}

	public string V_FBHeadImgAddress
	{
		get
		{
			return m_userHeadPic;
		}
		set
		{
			m_userHeadPic = value;
		}
	}

	public int V_FBFriendSortNum => m_FriendSort.Count;

	public Dictionary<string, string> V_FBFriend => m_FBFriend;

	public bool V_IsGetFriendSort
	{
		get
		{
			return m_IsGetFriendSort;
		}
		set
		{
			m_IsGetFriendSort = value;
		}
	}

	public bool V_NotGetFriendSort
	{
		get
		{
			return m_NotGetFriendSort;
		}
		set
		{
			m_NotGetFriendSort = value;
		}
	}

	/// <summary>
	/// Read-once flag: the first read after UserInfo_CallBack set it returns true and clears it, so
	/// only one caller sees the first Facebook login.
	/// </summary>
	public bool V_IsFBFirstLogin
	{
		get
		{
			if (m_IsFirstFBLogin)
			{
				m_IsFirstFBLogin = false;
				return true;
			}
			return false;
		}
	}

	public bool V_IsFBLiked => m_IsFBLiked;

	public Dictionary<string, string> V_VipWheel => m_VipWheel;

	public Dictionary<string, List<int>> V_VipWheel2 => m_VipWheel2;

	public List<CoinsTrack> V_CoinsTrackList => m_CoinsTrackList;

	public DayBonusPay V_PlayerDayPayBonus => m_PlayerDayBonus;

	public LevelUpLog V_LevelLog => m_LevelLog;

	public PigInfo V_PigInfo => m_PigInfo;

	public bool V_IfBufFund => m_IfBufFund;

	public int V_BuyFundId => m_BuyFundId;

	public int V_BuyFundDiam => m_BuyFundDiam;

	public List<int> V_BuyFundCollect => m_BuyFundCollect;

	public int V_BuyFundCollectMax => m_BuyFundCollectMax;

	public List<int> V_BeforeFundId => BeforeFundId;

	public List<int> V_BeforeFundDiam => BeforeFundDiam;

	public List<FundInfo> V_BuyFundList => BuyFundList;

	public int V_BuyCardId => m_BuyCardId;

	public int V_BuyCardDuration => m_BuyCardDuration;

	public bool V_IfCanCollectCard => m_IfCanCollectCard;

	public List<int> V_CardIndexList => m_CardIndexList;

	/// <summary>
	/// Starts every list and dictionary empty and strings empty or "0", so the getters return
	/// usable values before any server reply.
	/// </summary>
	public LevelDB()
	{
		m_IfRate = "0";
		m_userId = "0";
		m_userName = string.Empty;
		m_userHeadPic = string.Empty;
		m_fbId = string.Empty;
		m_fbShowBonus = string.Empty;
		// Facebook login bonus used until a reply says otherwise; UserInfo_CallBack falls back to
		// the same 5000 when fbBonus is absent.
		m_fbGetBonus = 5000L;
		m_VipWheel = new Dictionary<string, string>();
		m_VipWheel2 = new Dictionary<string, List<int>>();
		m_CoinsTrackList = new List<CoinsTrack>();
		m_NowInfo = new LevelBonusInfo();
		m_NextInfo = new LevelBonusInfo();
		// -1 until a level-up reply supplies the new bet.
		m_NewBetCanUse = -1f;
		m_LvUpOpenMission = string.Empty;
		m_NextOpenMission = new List<string>();
		// Default ladders of 10, 100 and 1000, used until CanLevelUp_CallBack or UserInfo_CallBack
		// loads the server lists.
		m_Multiple = new List<long>
		{
			10L,
			100L,
			1000L
		};
		m_MultipleOld = new List<long>
		{
			10L,
			100L,
			1000L
		};
		m_Multiple2 = new List<long>
		{
			10L,
			100L,
			1000L
		};
		m_MultipleOld2 = new List<long>
		{
			10L,
			100L,
			1000L
		};
		m_FriendSort = new List<FBFriendSort>();
		m_FBFriend = new Dictionary<string, string>();
		m_PlayerPayInfo = new PlayerPay();
		m_PlayerDayBonus = new DayBonusPay();
		m_xmlDoc = new XmlDocument();
		m_xmlDoc.XmlResolver = null;
		m_LevelLog = new LevelUpLog();
		m_PigInfo = new PigInfo();
		BeforeBuyFundDic = new Dictionary<int, List<FundInfo>>();
		BeforeFundId = new List<int>();
		BeforeFundDiam = new List<int>();
		BuyFundList = new List<FundInfo>();
		m_BuyFundCollectMax = -1;
		m_BuyFundCollect = new List<int>();
		m_propList = new Dictionary<int, int>();
		m_CardDic = new Dictionary<int, CardInfo>();
		m_CardIndexList = new List<int>();
		m_NoviceGold = string.Empty;
		m_NoviceDiam = string.Empty;
		m_NovicePropWild = string.Empty;
		m_NovicePropDouble = string.Empty;
		m_CtrlsInfo = new Dictionary<int, bool>();
		m_CtrlsLevelInfo = new Dictionary<int, int>();
		m_AdType = string.Empty;
		m_AdCoins = string.Empty;
		m_tipsTitle = string.Empty;
		m_advertiser = new List<string>();
		m_tipsContent = string.Empty;
		m_ifRebate = string.Empty;
		m_Video777 = new Video777();
		m_CollectMission = new List<CollectMis>();
		m_CollectMissionBonus = new List<CollectMisBonus>();
		m_DailyTurntable = new List<string>();
		m_ActivityOne = true;
		InformationStartDate = string.Empty;
		InformationCoins = string.Empty;
		InformationSpins = string.Empty;
		InformationWins = string.Empty;
		InformationGw = string.Empty;
		InformationHtw = string.Empty;
		InformationFBID = "0";
		InfoAvatar = "0";
	}

	public override void F_InitData()
	{
	}

	protected override void CheckAllDataReal()
	{
	}

	public override void F_GetGameDataFromServer()
	{
	}

	/// <summary>
	/// Clears only the friend sort flag; all other state is kept.
	/// </summary>
	public override void F_ReSetData()
	{
		m_IsGetFriendSort = false;
	}

	/// <summary>
	/// Puts the mission at the front of the list; a mission already present is neither added again
	/// nor moved.
	/// </summary>
	public void F_Insert(string temp)
	{
		if (!m_NextOpenMission.Contains(temp))
		{
			m_NextOpenMission.Insert(0, temp);
		}
	}

	public List<FundInfo> F_GetBeforeBuyFundDic(int index)
	{
		if (BeforeBuyFundDic.ContainsKey(index))
		{
			return BeforeBuyFundDic[index];
		}
		return null;
	}

	public int F_GetmPropNum(int index)
	{
		return 0;
	}

	/// <summary>
	/// An id never received from Ctrls_CallBack counts as enabled, so features default to on.
	/// </summary>
	public bool F_CtrlsInfo(int Index)
	{
		if (m_CtrlsInfo.ContainsKey(Index))
		{
			return m_CtrlsInfo[Index];
		}
		return true;
	}

	/// <summary>
	/// An id never received from Ctrls_CallBack gives level 0.
	/// </summary>
	public int F_CtrlsLevelInfo(int Index)
	{
		if (m_CtrlsLevelInfo.ContainsKey(Index))
		{
			return m_CtrlsLevelInfo[Index];
		}
		return 0;
	}

	public CardInfo F_GetCardDic(int index)
	{
		if (m_CardDic.ContainsKey(index))
		{
			return m_CardDic[index];
		}
		return null;
	}

	public void F_SetmPropNum(int index, int num)
	{
	}

	/// <summary>
	/// Applies the change only if the result stays above zero: with 5 diamonds, a change of -5
	/// gives 0 and is ignored, and nothing is sent to listeners either way.
	/// </summary>
	public void F_ChangePlayerDiamOnly(int changeNum)
	{
		if (m_NowDaim + changeNum > 0)
		{
			m_NowDaim += changeNum;
		}
	}

	/// <summary>
	/// Same above-zero rule as F_ChangePlayerDiamOnly, but the new total goes through
	/// F_SetPlayerDiam, which fires PlayerInfoChange.
	/// </summary>
	public void F_ChangePlayerDiam(int changeNum)
	{
		if (m_NowDaim + changeNum > 0)
		{
			F_SetPlayerDiam(m_NowDaim + changeNum);
		}
	}

	public void F_SetPlayerDiam(int NowDiam)
	{
		m_NowDaim = NowDiam;
		m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.PlayerInfoChange);
	}

	/// <summary>
	/// Silent coin change, applied only if the result stays above zero; callers that want views
	/// refreshed send their own event afterwards.
	/// </summary>
	public void F_ChangePlayerPointOnly(long changeNum)
	{
		if (m_NowPoint + changeNum > 0)
		{
			m_NowPoint += changeNum;
			Debuger.Log(m_NowPoint + "_" + changeNum);
		}
	}

	/// <summary>
	/// Coin change that goes through F_SetPlayerPoint so PlayerInfoChange fires; a change that
	/// would leave zero or less coins is dropped.
	/// </summary>
	public void F_ChangePlayerPoint(long changeNum)
	{
		if (m_NowPoint + changeNum > 0)
		{
			F_SetPlayerPoint(m_NowPoint + changeNum);
		}
	}

	public void F_SetPlayerPoint(long NowNum)
	{
		m_NowPoint = NowNum;
		m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.PlayerInfoChange);
	}

	/// <summary>
	/// True when the balance covers the cost exactly or more: 100 coins cover a cost of 100.
	/// </summary>
	public bool F_IsEnoughPoint(long costPoint)
	{
		if (m_NowPoint >= costPoint)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Adds to both counters, then caps only m_allExp at m_needExp: with m_allExp 900, m_needExp
	/// 1000 and a gain of 300, m_allExp becomes 1000 while m_exp still grows by the full 300.
	/// </summary>
	public void F_AddPlayerExp(long changeNum)
	{
		m_allExp += changeNum;
		m_exp += changeNum;
		if (m_allExp > m_needExp)
		{
			m_allExp = m_needExp;
		}
		m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.PlayerInfoChange);
	}

	/// <summary>
	/// Updates only when the total differs from the stored one; if AllExp is unchanged, NowExp is
	/// ignored and no event fires.
	/// </summary>
	public void F_SetPlayerExp(long AllExp, long NowExp)
	{
		if (m_allExp != AllExp)
		{
			m_allExp = AllExp;
			m_exp = NowExp;
			m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.PlayerInfoChange);
		}
	}

	/// <summary>
	/// Steps the bet up or down one place in the ladder, wrapping at either end, then saves and
	/// returns the new bet.
	/// </summary>
	public long F_ChangeBet(bool isAdd)
	{
		// When the current mission sets a minimum bet, entries below it are skipped by the
		// do-while loops.
		float minBet = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.MinBet;
		if (minBet > 0f)
		{
			// Example with ladder 10, 100, 1000 and minimum 100: from index 0, stepping up lands
			// on 100; from index 1, stepping down passes 10 and wraps to 1000.
			if (isAdd)
			{
				do
				{
					m_selMultIndex++;
					m_selMultIndex %= m_Multiple.Count;
				}
				while (m_Multiple[m_selMultIndex] < minBet);
			}
			else
			{
				do
				{
					m_selMultIndex--;
					if (m_selMultIndex < 0)
					{
						m_selMultIndex = m_Multiple.Count - 1;
					}
				}
				while (m_Multiple[m_selMultIndex] < minBet);
			}
		}
		else if (isAdd)
		{
			// Without a minimum, one step with wraparound: from the last index, stepping up
			// returns to 0.
			m_selMultIndex++;
			m_selMultIndex %= m_Multiple.Count;
		}
		else
		{
			m_selMultIndex--;
			if (m_selMultIndex < 0)
			{
				m_selMultIndex = m_Multiple.Count - 1;
			}
		}
		// Saved on every change so the chosen bet is remembered for the current mission.
		SaveMissionUseBet();
		return m_Multiple[m_selMultIndex];
	}

	/// <summary>
	/// Selects the last, i.e. largest, bet of the ascending ladder.
	/// </summary>
	public long F_SetMaxBet()
	{
		m_selMultIndex = m_Multiple.Count - 1;
		SaveMissionUseBet();
		return m_Multiple[m_selMultIndex];
	}

	public float F_GetCanUseMaxBet()
	{
		int index = m_Multiple.Count - 1;
		return m_Multiple[index];
	}

	/// <summary>
	/// Selects the given bet only if it is in the ladder exactly; otherwise the index and the saved
	/// bet stay as they were.
	/// </summary>
	public void F_SetPlayUseBet(long UseBet)
	{
		for (int i = 0; i < m_Multiple.Count; i++)
		{
			if (m_Multiple[i] == UseBet)
			{
				m_selMultIndex = i;
				SaveMissionUseBet();
				break;
			}
		}
	}

	/// <summary>
	/// Picks the largest bet whose cost for SlotsLineNum lines the balance can pay, scanning from
	/// the top: with 20 lines, 5000 coins and ladder 10, 100, 1000, 1000 costs 20000 and is
	/// skipped, 100 costs 2000 and is chosen.
	/// </summary>
	public long F_FindCanUseBet(long SlotsLineNum)
	{
		for (int num = m_Multiple.Count - 1; num >= 0; num--)
		{
			long num2 = SlotsLineNum * m_Multiple[num];
			if (m_NowPoint >= num2)
			{
				m_selMultIndex = num;
				SaveMissionUseBet();
				return m_Multiple[m_selMultIndex];
			}
		}
		// When even the lowest bet is too costly, falls back to the lowest one anyway.
		m_selMultIndex = 0;
		SaveMissionUseBet();
		return m_Multiple[0];
	}

	/// <summary>
	/// Restores the server ladder, dropping any values AddBet inserted since the last level-up
	/// reply.
	/// </summary>
	public void BetOld()
	{
		m_Multiple.Clear();
		foreach (long item in m_MultipleOld)
		{
			m_Multiple.Add(item);
		}
	}

	/// <summary>
	/// Inserts a bet into the ascending ladder at its place: adding 50 to 10, 100, 1000 gives 10,
	/// 50, 100, 1000. A value already present is ignored.
	/// </summary>
	public void AddBet(long betResult)
	{
		if (m_Multiple.Contains(betResult))
		{
			return;
		}
		if (m_Multiple.Count > 0)
		{
			if (betResult < m_Multiple[0])
			{
				m_Multiple.Insert(0, betResult);
				return;
			}
			if (betResult > m_Multiple[m_Multiple.Count - 1])
			{
				m_Multiple.Add(betResult);
				return;
			}
			// Middle case: the value lies strictly between two neighbours, found by scanning
			// adjacent pairs.
			for (int i = 0; i < m_Multiple.Count - 1; i++)
			{
				if (betResult > m_Multiple[i] && betResult < m_Multiple[i + 1])
				{
					m_Multiple.Insert(i + 1, betResult);
					break;
				}
			}
		}
		else
		{
			m_Multiple.Add(betResult);
		}
	}

	/// <summary>
	/// Remembers the selected bet either on the current mission, when that mission has a non-empty
	/// NewBet, or through SettingDB under index 0.
	/// </summary>
	private void SaveMissionUseBet()
	{
		if (m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.NewBet != string.Empty)
		{
			m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.LastUseBet2 = m_Multiple[m_selMultIndex];
			return;
		}
		int index = 0;
		m_ControlMgr.m_DBMgr.m_SettingDB.F_SaveMissionUseBet(index, m_Multiple[m_selMultIndex]);
	}

	/// <summary>
	/// Loads the initial profile reply. An account node with flag 1 only raises an alert; the
	/// player node, if present, sets identity, balances, level, experience, Facebook flags, the VIP
	/// wheel and the second bet list, then fires playerInfoOk.
	/// </summary>
	public void UserInfo_CallBack(string xml)
	{
		m_xmlDoc.LoadXml(xml);
		XmlNode xmlNode = m_xmlDoc.SelectSingleNode("account");
		if (xmlNode != null)
		{
			// The alert code is passed as text to the alert manager; the method goes on to read
			// the player node either way.
			int num = int.Parse(xmlNode.Attributes["flag"].Value);
			if (num == 1)
			{
				m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.GameSysErr, "30003");
			}
		}
		// Without a player node nothing else is updated and playerInfoOk is not sent.
		xmlNode = m_xmlDoc.SelectSingleNode("player");
		if (xmlNode == null)
		{
			return;
		}
		// The second bet lists are cleared before parsing, so the reply replaces them rather than
		// adding to them.
		m_Multiple2.Clear();
		m_MultipleOld2.Clear();
		m_userId = xmlNode.Attributes["id"].Value;
		m_NowPoint = long.Parse(xmlNode.Attributes["gold"].Value);
		m_IfRate = xmlNode.Attributes["isRate"].Value;
		if (xmlNode.Attributes["diam"] != null)
		{
			F_SetPlayerDiam(int.Parse(xmlNode.Attributes["diam"].Value));
		}
		m_level = int.Parse(xmlNode.Attributes["lv"].Value);
		m_exp = long.Parse(xmlNode.Attributes["cutexp"].Value);
		m_allExp = long.Parse(xmlNode.Attributes["exp"].Value);
		if (xmlNode.Attributes["isnew"] != null)
		{
			m_isNew = xmlNode.Attributes["isnew"].Value == "1";
		}
		else
		{
			m_isNew = false;
		}
		m_needExp = long.Parse(xmlNode.Attributes["expup"].Value);
		m_NowNeedExp = long.Parse(xmlNode.Attributes["cutexpup"].Value);
		// Stored for V_IsFBFirstLogin, which reports it once.
		m_IsFirstFBLogin = (int.Parse(xmlNode.Attributes["isfb"].Value) == 1);
		m_IsFBLiked = (int.Parse(xmlNode.Attributes["isfblike"].Value) == 1);
		if (xmlNode.Attributes["fbBonus"] != null)
		{
			m_fbGetBonus = long.Parse(xmlNode.Attributes["fbBonus"].Value);
		}
		else
		{
			m_fbGetBonus = 5000L;
		}
		if (xmlNode.Attributes["fblogincoin"] != null)
		{
			m_fbShowBonus = xmlNode.Attributes["fblogincoin"].Value;
		}
		else
		{
			m_fbShowBonus = "5000";
		}
		if (xmlNode.Attributes["firstCharge"] != null)
		{
			m_IfFirstPay = (int.Parse(xmlNode.Attributes["firstCharge"].Value) == 1);
		}
		else
		{
			m_IfFirstPay = false;
		}
		m_VipWheel.Clear();
		m_VipWheel2.Clear();
		// megaVip is a semicolon list of label:value pairs; the label is the key of both VIP wheel
		// dictionaries, and a repeated label makes Dictionary.Add throw.
		if (xmlNode.Attributes["megaVip"] != null)
		{
			string[] array = xmlNode.Attributes["megaVip"].Value.Split(';');
			foreach (string text in array)
			{
				string[] array2 = text.Split(':');
				m_VipWheel.Add(array2[0], array2[1]);
				List<int> list = new List<int>();
				// After removing "VIP ", a range label such as "VIP 3-7" splits on '-' into levels
				// 3 and 7.
				string[] array3 = array2[0].Replace("VIP ", string.Empty).Split('-');
				// A label without '-' splits on '+' and keeps only non-empty parts: "VIP 10+"
				// gives "10" and "", so the list holds just 10.
				if (array3.Length == 1)
				{
					string[] array4 = array3[0].Split('+');
					foreach (string text2 in array4)
					{
						if (text2 != string.Empty)
						{
							list.Add(int.Parse(text2));
						}
					}
				}
				else
				{
					foreach (string text3 in array3)
					{
						list.Add(int.Parse(text3));
					}
				}
				m_VipWheel2.Add(array2[0], list);
			}
		}
		// The comma list of bets fills m_Multiple2 and m_MultipleOld2, not the ladder that the bet
		// methods use.
		string[] array7 = xmlNode.Attributes["bet"].Value.Split(',');
		for (int k = 0; k < array7.Length; k++)
		{
			m_Multiple2.Add(long.Parse(array7[k]));
			m_MultipleOld2.Add(long.Parse(array7[k]));
		}
		m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.playerInfoOk);
	}

	/// <summary>
	/// Asks the server whether the player levels up in the current mission; CanLevelUp_CallBack
	/// handles the reply.
	/// </summary>
	public void F_GetUserCanLevelUp()
	{
		NetManager.RequestCallbackStringTable requestCallback = CanLevelUp_CallBack;
		Hashtable hashtable = new Hashtable();
		hashtable.Add("type", m_ControlMgr.m_DBMgr.m_MissionDB.V_NeedMissionType);
		hashtable.Add("levelId", m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.Id);
		m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getSlotLvlUp", hashtable, requestCallback);
	}

	/// <summary>
	/// Handles the level-up reply: hands the raw XML to SettingDB for daily tasks and first
	/// purchase first, then reads player, gift, slot and achievement nodes and finally fires
	/// slotsInfoChange with "levelup".
	/// </summary>
	private void CanLevelUp_CallBack(string xml)
	{
		// Called before m_xmlDoc is loaded here, so these parsers see the full reply text.
		m_ControlMgr.m_DBMgr.m_SettingDB.DailyTasks_CallBack(xml);
		Debuger.Log("玩家升级：" + xml);
		m_ControlMgr.m_DBMgr.m_SettingDB.FirstPurch_CallBack(xml);
		m_xmlDoc.LoadXml(xml);
		XmlNode xmlNode = m_xmlDoc.SelectSingleNode("root/player");
		if (xmlNode != null)
		{
			m_LevelType = 0;
			// An unchanged level returns at once, which also skips the gift, slot and achievement
			// nodes and the final slotsInfoChange event.
			if (m_level == int.Parse(xmlNode.Attributes["lv"].Value))
			{
				return;
			}
			m_level = int.Parse(xmlNode.Attributes["lv"].Value);
			// Only every tenth level (10, 20, 30...) logs level_achieved to Facebook App Events.
			if (m_level % 10 == 0)
			{
				Dictionary<string, object> dictionary = new Dictionary<string, object>();
				dictionary["level_achieved_value"] = m_level;
				FB.AppEvents.LogEvent("level_achieved", null, dictionary);
			}
			m_exp = long.Parse(xmlNode.Attributes["cutexp"].Value);
			m_allExp = long.Parse(xmlNode.Attributes["exp"].Value);
			m_needExp = long.Parse(xmlNode.Attributes["expup"].Value);
			m_NowNeedExp = long.Parse(xmlNode.Attributes["cutexpup"].Value);
			m_PlayerPayInfo.m_PayNum = int.Parse(xmlNode.Attributes["pay"].Value);
			if (xmlNode.Attributes["shareBonus"] != null)
			{
				m_FbShare = xmlNode.Attributes["shareBonus"].Value;
			}
			else
			{
				m_FbShare = "0";
			}
			m_LvUpBouns = int.Parse(xmlNode.Attributes["lvbonus"].Value);
			m_LvUpOpenMission = xmlNode.Attributes["openLevel"].Value;
			if (m_LvUpOpenMission != string.Empty)
			{
				m_ControlMgr.m_DBMgr.m_MissionDB.CheckIsMissionIsOpen(m_level);
			}
			m_ControlMgr.m_DBMgr.m_MissionDB.F_GetMissionDownload(m_level);
			if (m_LvUpOpenMission != string.Empty)
			{
				m_ControlMgr.m_DBMgr.m_SettingDB.F_SaveNextLevel(m_LvUpOpenMission);
			}
			// Display formatting: 12,000,000 becomes 12 and then "12M"; 45,000 stays as "45,000"
			// with the culture's group separator.
			float num = m_NowNeedExp;
			if (num >= 1000000f)
			{
				num /= 1000000f;
				m_LevelLog.NextLevelExp = num.ToString("n0") + "M";
			}
			else
			{
				m_LevelLog.NextLevelExp = num.ToString("n0");
			}
			num = float.Parse(xmlNode.Attributes["ntlvlbonus"].Value);
			if (num >= 1000000f)
			{
				num /= 1000000f;
				m_LevelLog.NextLevelBonus = num.ToString("n0") + "M";
			}
			else
			{
				m_LevelLog.NextLevelBonus = num.ToString("n0");
			}
			m_LevelLog.NextLevelBet = xmlNode.Attributes["ntlvlbet"].Value;
			// level holds "mine;left,leftName;right,rightName", e.g. "12;11,x;13,y" gives MyLevel
			// 12, LeftLevel 11 and RightLevel 13.
			if (xmlNode.Attributes["level"] != null)
			{
				string[] array = xmlNode.Attributes["level"].Value.Split(';');
				m_LevelLog.MyLevel = int.Parse(array[0]);
				string[] array2 = array[1].Split(',');
				m_LevelLog.LeftLevel = int.Parse(array2[0]);
				m_LevelLog.LeftName = array2[1];
				array2 = array[2].Split(',');
				m_LevelLog.RightLevel = int.Parse(array2[0]);
				m_LevelLog.RightName = array2[1];
			}
			// m_NewBetCanUse takes the last value of the server bet list, read before the ladder
			// is replaced.
			string[] array3 = xmlNode.Attributes["bet"].Value.Split(',');
			float num2 = m_Multiple[m_Multiple.Count - 1];
			float num3 = float.Parse(array3[array3.Length - 1]);
			if (num3 > num2)
			{
				m_NewBetCanUse = float.Parse(array3[array3.Length - 1]);
			}
			else
			{
				m_NewBetCanUse = float.Parse(array3[array3.Length - 1]);
			}
			// The ladder and its saved copy are replaced by the server list; both must be refilled
			// together so BetOld later restores the same values.
			m_Multiple.Clear();
			m_MultipleOld.Clear();
			for (int i = 0; i < array3.Length; i++)
			{
				m_Multiple.Add(long.Parse(array3[i]));
				m_MultipleOld.Add(long.Parse(array3[i]));
			}
			// Jackpot bets of the current mission are merged into the ladder only, through AddBet,
			// which keeps it sorted and skips values already in it.
			if (m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.JackpotBet.Count > 0)
			{
				foreach (long item in m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.JackpotBet)
				{
					AddBet(item);
				}
			}
			m_ControlMgr.m_GoogleServerHelper.F_SetLeaderBoardsValue(GoogleServerHelper.EM_AchievementsId.HighestLevel, m_level);
			if (m_ControlMgr.m_DBMgr.m_VipDB.V_VipInfo.Lv >= 1)
			{
				m_ControlMgr.m_GoogleServerHelper.F_UnlockAchievement(GoogleServerHelper.EM_AchievementsId.VipLevel1);
			}
			if (m_ControlMgr.m_DBMgr.m_VipDB.V_VipInfo.Lv >= 10)
			{
				m_ControlMgr.m_GoogleServerHelper.F_UnlockAchievement(GoogleServerHelper.EM_AchievementsId.VipLevel10);
			}
			// Both flags are raised for the level-up views; only their setters clear them.
			m_IsLvUped = true;
			m_GetLvUpBonue = true;
			int num4 = 0;
			if (m_ControlMgr.m_DBMgr.m_slotsDB.m_NowMission != null)
			{
				num4 = m_ControlMgr.m_DBMgr.m_slotsDB.m_NowMission.Id;
			}
			// Analytics line in the form U:userId|M:0|G:missionId|A:level, with missionId 0 when
			// there is no current mission.
			m_ControlMgr.m_PhoneHelper.CallNormetiaAnalysislog("T0Q", "U:" + m_ControlMgr.m_DBMgr.m_LvDB.V_UserId + "|M:" + 0 + "|G:" + num4 + "|A:" + m_level);
			if (m_ControlMgr.PlatformType == EM_PlatformType.Amazon)
			{
				m_ControlMgr.m_AmazonHelper.F_SetLeaderBoardsValue(AmazonHelper.EM_LeaderBoardsId.levelLeader, m_level);
			}
		}
		// Gift for the next level. Bag lists are reset first so a reply never adds to the previous
		// one; an item is listed only if its amount is above zero.
		xmlNode = m_xmlDoc.SelectSingleNode("root/nextlvlGift");
		if (xmlNode != null)
		{
			m_NextInfo.BagItemType = 0;
			m_NextInfo.BagItemList.Clear();
			m_NextInfo.BagItemListValue.Clear();
			m_LevelType = 0;
			Debuger.Log("nextlvlGift：" + xmlNode.OuterXml);
			m_NextInfo.Title = int.Parse(xmlNode.Attributes["lvl"].Value);
			if (xmlNode.Attributes["gold"] != null)
			{
				m_NextInfo.Coin = int.Parse(xmlNode.Attributes["gold"].Value);
			}
			else
			{
				m_NextInfo.Coin = 0L;
			}
			if (m_NextInfo.Coin > 0)
			{
				m_NextInfo.BagItemType++;
				m_NextInfo.BagItemList.Add((int)EM_BagItemType.Coin);
				m_NextInfo.BagItemListValue.Add(m_NextInfo.Coin.ToString());
			}
			if (xmlNode.Attributes["diam"] != null)
			{
				m_NextInfo.Diam = int.Parse(xmlNode.Attributes["diam"].Value);
			}
			else
			{
				m_NextInfo.Diam = 0;
			}
			if (m_NextInfo.Diam > 0)
			{
				m_NextInfo.BagItemType++;
				m_NextInfo.BagItemList.Add((int)EM_BagItemType.Diam);
				m_NextInfo.BagItemListValue.Add(m_NextInfo.Diam.ToString());
			}
			// props is a comma list of id*count pairs; id 1001 is stored as Wild and 1002 as
			// Double, other ids are ignored. For gold 5000, no diam and "1001*2,1002*0",
			// BagItemType ends at 2 with Coin "5000" and Wild "2".
			if (xmlNode.Attributes["props"] != null && xmlNode.Attributes["props"].Value != string.Empty)
			{
				m_NextInfo.Wild = 0;
				m_NextInfo.Double = 0;
				string[] array4 = xmlNode.Attributes["props"].Value.Split(',');
				foreach (string text in array4)
				{
					string[] array6 = text.Split('*');
					if (int.Parse(array6[0]) == 1001)
					{
						m_NextInfo.Wild = int.Parse(array6[1]);
						if (m_NextInfo.Wild > 0)
						{
							m_NextInfo.BagItemType++;
							m_NextInfo.BagItemList.Add((int)EM_BagItemType.Wild);
							m_NextInfo.BagItemListValue.Add(m_NextInfo.Wild.ToString());
						}
					}
					else if (int.Parse(array6[0]) == 1002)
					{
						m_NextInfo.Double = int.Parse(array6[1]);
						if (m_NextInfo.Double > 0)
						{
							m_NextInfo.BagItemType++;
							m_NextInfo.BagItemList.Add((int)EM_BagItemType.Double);
							m_NextInfo.BagItemListValue.Add(m_NextInfo.Double.ToString());
						}
					}
				}
			}
			else
			{
				m_NextInfo.Wild = 0;
				m_NextInfo.Double = 0;
			}
		}
		// Gift for the level just reached, parsed the same way as nextlvlGift into m_NowInfo;
		// reading it sets m_LevelType to 2.
		xmlNode = m_xmlDoc.SelectSingleNode("root/lvlGift");
		if (xmlNode != null)
		{
			m_NowInfo.BagItemType = 0;
			m_NowInfo.BagItemList.Clear();
			m_NowInfo.BagItemListValue.Clear();
			m_LevelType = 2;
			Debuger.Log("lvlGift：" + xmlNode.OuterXml);
			m_NowInfo.Title = int.Parse(xmlNode.Attributes["lvl"].Value);
			if (xmlNode.Attributes["gold"] != null)
			{
				m_NowInfo.Coin = int.Parse(xmlNode.Attributes["gold"].Value);
			}
			else
			{
				m_NowInfo.Coin = 0L;
			}
			if (m_NowInfo.Coin > 0)
			{
				m_NowInfo.BagItemType++;
				m_NowInfo.BagItemList.Add((int)EM_BagItemType.Coin);
				m_NowInfo.BagItemListValue.Add(m_NowInfo.Coin.ToString());
			}
			if (xmlNode.Attributes["diam"] != null)
			{
				m_NowInfo.Diam = int.Parse(xmlNode.Attributes["diam"].Value);
			}
			else
			{
				m_NowInfo.Diam = 0;
			}
			if (m_NowInfo.Diam > 0)
			{
				m_NowInfo.BagItemType++;
				m_NowInfo.BagItemList.Add((int)EM_BagItemType.Diam);
				m_NowInfo.BagItemListValue.Add(m_NowInfo.Diam.ToString());
			}
			if (xmlNode.Attributes["props"] != null && xmlNode.Attributes["props"].Value != string.Empty)
			{
				m_NowInfo.Wild = 0;
				m_NowInfo.Double = 0;
				string[] array7 = xmlNode.Attributes["props"].Value.Split(',');
				foreach (string text2 in array7)
				{
					string[] array9 = text2.Split('*');
					if (int.Parse(array9[0]) == 1001)
					{
						m_NowInfo.Wild = int.Parse(array9[1]);
						if (m_NowInfo.Wild > 0)
						{
							m_NowInfo.BagItemType++;
							m_NowInfo.BagItemList.Add((int)EM_BagItemType.Wild);
							m_NowInfo.BagItemListValue.Add(m_NowInfo.Wild.ToString());
						}
					}
					else if (int.Parse(array9[0]) == 1002)
					{
						m_NowInfo.Double = int.Parse(array9[1]);
						if (m_NowInfo.Double > 0)
						{
							m_NowInfo.BagItemType++;
							m_NowInfo.BagItemList.Add((int)EM_BagItemType.Double);
							m_NowInfo.BagItemListValue.Add(m_NowInfo.Double.ToString());
						}
					}
				}
			}
			else
			{
				m_NowInfo.Wild = 0;
				m_NowInfo.Double = 0;
			}
		}
		// Slot nodes update the icon bets of known missions; nodes without iconbet or with an
		// unknown mission id are skipped.
		XmlNodeList xmlNodeList = m_xmlDoc.SelectNodes("root/slot");
		if (xmlNodeList != null && xmlNodeList.Count > 0)
		{
			for (int k = 0; k < xmlNodeList.Count; k++)
			{
				if (xmlNodeList[k].Attributes["iconbet"] == null)
				{
					continue;
				}
				MissionDB.MissionInfo missionInfo = m_ControlMgr.m_DBMgr.m_MissionDB.F_GetChapterInfoById(int.Parse(xmlNodeList[k].Attributes["id"].Value));
				if (missionInfo == null)
				{
					continue;
				}
				missionInfo.IconBet.Clear();
				string[] array10 = xmlNodeList[k].Attributes["iconbet"].Value.Split(',');
				foreach (string text3 in array10)
				{
					string[] array12 = text3.Split('_');
					// Each iconbet entry is value_count: the value is parsed with the invariant
					// culture so a decimal point reads the same on any device locale.
					missionInfo.IconBet.Add(float.Parse(array12[0], System.Globalization.CultureInfo.InvariantCulture), int.Parse(array12[1]));
				}
			}
		}
		// An achievement of type "1" sets the top-level flag; isFirst "true" raises V_IfFirstTop
		// to 2 only while it is still 0, so later replies do not overwrite it.
		XmlNodeList xmlNodeList2 = m_xmlDoc.SelectNodes("root/achieves/achieve");
		if (xmlNodeList2 != null)
		{
			for (int l = 0; l < xmlNodeList2.Count; l++)
			{
				if (xmlNodeList2[l].Attributes["type"].Value == "1")
				{
					m_ControlMgr.m_DBMgr.m_slotsDB.V_IfTopLevel = true;
				}
				if (xmlNodeList2[l].Attributes["isFirst"] != null && xmlNodeList2[l].Attributes["isFirst"].Value == "true" && m_ControlMgr.m_DBMgr.m_slotsDB.V_IfFirstTop == 0)
				{
					m_ControlMgr.m_DBMgr.m_slotsDB.V_IfFirstTop = 2;
				}
			}
		}
		m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.slotsInfoChange, "levelup");
	}

	public void F_SendCoin()
	{
		NetManager.RequestCallbackStringTable requestCallback = SendCoin_CallBack;
		Hashtable hashtable = new Hashtable();
		hashtable.Add("type", "1");
		m_ControlMgr.m_WebHelper.F_PostInfoGetResult("sendCoin", hashtable, requestCallback);
	}

	/// <summary>
	/// Takes the coin total in plg and stores it directly, without firing any event.
	/// </summary>
	public void SendCoin_CallBack(string xml)
	{
		m_xmlDoc.LoadXml(xml);
		XmlNode xmlNode = m_xmlDoc.SelectSingleNode("root/result");
		if (xmlNode != null)
		{
			long num = long.Parse(xmlNode.Attributes["plg"].Value);
			if (m_NowPoint != num)
			{
				m_NowPoint = num;
			}
		}
	}

	/// <summary>
	/// Requests a salary claim or status with stu set to isCollect; the reply goes to
	/// UserCollect_CallBack22, which reports through the CollectOk2 and CollectNotOk2 events.
	/// </summary>
	public void F_GetUserCollect2(int isCollect = 0)
	{
		NetManager.RequestCallbackStringTable requestCallback = UserCollect_CallBack22;
		Hashtable hashtable = new Hashtable();
		hashtable.Add("stu", isCollect);
		hashtable.Add("isnew", "1");
		m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getSlotClaim", hashtable, requestCallback);
	}

	/// <summary>
	/// Parses the salary reply for the F_GetUserCollect2 flow; apart from its events, it differs
	/// from UserCollect_CallBack in taking m_GetPay straight from bonus, in resetting m_GetPay
	/// afterwards and in the random activity box at the end.
	/// </summary>
	public void UserCollect_CallBack22(string xml)
	{
		Debug.Log("工资领取回调:" + xml);
		m_xmlDoc.LoadXml(xml);
		XmlNode xmlNode = m_xmlDoc.SelectSingleNode("root/box");
		if (xmlNode != null)
		{
			// The box node sets the collect-mission flag before and independently of the claim
			// node.
			m_IfCanCollectMis = (xmlNode.Attributes["canCollect"].Value == "1");
		}
		xmlNode = m_xmlDoc.SelectSingleNode("root/playerclaim");
		if (xmlNode != null)
		{
			Debuger.Log("工资领取回调:" + xmlNode.OuterXml);
			m_PlayerPayInfo.m_coolPayTime = int.Parse(xmlNode.Attributes["claimtime"].Value);
			m_PlayerPayInfo.m_PassTime = int.Parse(xmlNode.Attributes["lasttime"].Value);
			m_PlayerPayInfo.m_PayInterval = int.Parse(xmlNode.Attributes["onetime"].Value);
			m_PlayerPayInfo.m_PayNum = int.Parse(xmlNode.Attributes["claimgold"].Value);
			m_PlayerPayInfo.m_PartPay = float.Parse(xmlNode.Attributes["onegold"].Value);
			m_PlayerPayInfo.m_GetPay = long.Parse(xmlNode.Attributes["bonus"].Value);
			m_PlayerPayInfo.m_stu = (int.Parse(xmlNode.Attributes["stu"].Value) == 1);
			if (xmlNode.Attributes["rate"] != null)
			{
				m_PlayerPayInfo.IfBet = int.Parse(xmlNode.Attributes["rate"].Value);
			}
			else
			{
				m_PlayerPayInfo.IfBet = 0;
			}
			if (xmlNode.Attributes["progress"] != null)
			{
				m_PlayerPayInfo.m_Progress = float.Parse(xmlNode.Attributes["progress"].Value);
			}
			else
			{
				m_PlayerPayInfo.m_Progress = 0f;
			}
			if (xmlNode.Attributes["bagnum"] != null)
			{
				m_bagNum = int.Parse(xmlNode.Attributes["bagnum"].Value);
			}
			if (xmlNode.Attributes["isAd"] != null)
			{
				m_PlayerPayInfo.IfAd = (xmlNode.Attributes["isAd"].Value == "1");
			}
			else
			{
				m_PlayerPayInfo.IfAd = false;
			}
			if (xmlNode.Attributes["megagold"] != null)
			{
				m_PlayerDayBonus.dayBonus.Clear();
				string[] array = xmlNode.Attributes["megagold"].Value.Split(',');
				for (int i = 0; i < array.Length; i++)
				{
					m_PlayerDayBonus.dayBonus.Add(array[i]);
				}
			}
			// Bonus is updated only when the reply's bonus is not "0", so a zero reply keeps the
			// last value.
			if (xmlNode.Attributes["bonus"].Value != "0")
			{
				m_PlayerDayBonus.Bonus = long.Parse(xmlNode.Attributes["bonus"].Value);
			}
			// A missing or zero vipBonus becomes 1, so the multiplier is never 0.
			if (xmlNode.Attributes["vipBonus"] != null)
			{
				m_PlayerDayBonus.VipBonus = float.Parse(xmlNode.Attributes["vipBonus"].Value);
				if (m_PlayerDayBonus.VipBonus == 0f)
				{
					m_PlayerDayBonus.VipBonus = 1f;
				}
			}
			else
			{
				m_PlayerDayBonus.VipBonus = 1f;
			}
			m_PlayerDayBonus.gold = long.Parse(xmlNode.Attributes["gold"].Value);
			long num = long.Parse(xmlNode.Attributes["gold"].Value);
			if (m_NowPoint < num)
			{
				Debuger.Log(m_NowPoint + "工资");
			}
			if (xmlNode.Attributes["extragold"] != null)
			{
				m_PlayerDayBonus.dayBonus2.Clear();
				string[] array2 = xmlNode.Attributes["extragold"].Value.Split(',');
				for (int j = 0; j < array2.Length; j++)
				{
					m_PlayerDayBonus.dayBonus2.Add(array2[j]);
				}
			}
			if (xmlNode.Attributes["extraprice"] != null)
			{
				string[] array3 = xmlNode.Attributes["extraprice"].Value.Split('_');
				m_PlayerDayBonus.Pid2 = array3[0];
				m_PlayerDayBonus.Price2 = array3[1];
				m_PlayerDayBonus.Rate2 = array3[2];
			}
			// stu 1 with no payout means the claim failed: an alert is shown and CollectNotOk2
			// fires.
			if (m_PlayerPayInfo.m_stu && m_PlayerPayInfo.m_GetPay <= 0)
			{
				m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.GameSysErr, "30004");
				m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.CollectNotOk2);
			}
			else
			{
				// The event argument encodes the case: "1" when not claimed but extragold is
				// offered, "2" when claimed with extragold, "0" otherwise.
				if (!m_PlayerPayInfo.m_stu && xmlNode.Attributes["extragold"] != null)
				{
					m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.CollectOk2, "1");
				}
				else if (m_PlayerPayInfo.m_stu && xmlNode.Attributes["extragold"] != null)
				{
					m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.CollectOk2, "2");
				}
				else
				{
					m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.CollectOk2, "0");
				}
				if (m_PlayerPayInfo.m_GetPay > 0)
				{
					m_ControlMgr.m_PhoneHelper.F_LocalGcm(m_PlayerPayInfo.m_coolPayTime);
				}
			}
		}
		else
		{
			m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.CollectNotOk2);
		}
		// The payout is zeroed after the events, so it only carries its value while listeners run.
		m_ControlMgr.m_DBMgr.m_LvDB.m_PlayerPayInfo.m_GetPay = 0L;
		// A ract node with a type asks the phone helper to show a random activity box, passing the
		// type and from set to 1.
		xmlNode = m_xmlDoc.SelectSingleNode("root/ract");
		if (xmlNode != null && xmlNode.Attributes["type"] != null)
		{
			Hashtable hashtable = new Hashtable();
			hashtable.Add("type", xmlNode.Attributes["type"].Value);
			hashtable.Add("from", 1);
			m_ControlMgr.m_PhoneHelper.WaitForRandomActiveInfoBox(hashtable);
		}
	}

	/// <summary>
	/// Routes by SettingDB's random activity type: types 3 and 5 go to getRw with no parameters and
	/// UserCollect_CallBack2, every other type to getSlotClaim and UserCollect_CallBack.
	/// </summary>
	public void F_GetUserCollect(int isCollect = 0)
	{
		Hashtable hashtable = new Hashtable();
		hashtable.Add("stu", isCollect);
		hashtable.Add("isnew", "1");
		if (SettingDB.m_RActiveInfo.type == 3 || SettingDB.m_RActiveInfo.type == 5)
		{
			NetManager.RequestCallbackStringTable requestCallback = UserCollect_CallBack2;
			m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getRw", null, requestCallback);
		}
		else
		{
			NetManager.RequestCallbackStringTable requestCallback = UserCollect_CallBack;
			m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getSlotClaim", hashtable, requestCallback);
		}
	}

	/// <summary>
	/// Same parsing as UserCollect_CallBack22, but reports through CollectOk and CollectNotOk and
	/// leaves m_GetPay set.
	/// </summary>
	public void UserCollect_CallBack(string xml)
	{
		Debuger.Log("工资领取回调:" + xml);
		m_xmlDoc.LoadXml(xml);
		XmlNode xmlNode = m_xmlDoc.SelectSingleNode("root/box");
		if (xmlNode != null)
		{
			m_IfCanCollectMis = (xmlNode.Attributes["canCollect"].Value == "1");
		}
		xmlNode = m_xmlDoc.SelectSingleNode("root/playerclaim");
		if (xmlNode != null)
		{
			Debuger.Log("工资领取回调:" + xmlNode.OuterXml);
			m_PlayerPayInfo.m_coolPayTime = int.Parse(xmlNode.Attributes["claimtime"].Value);
			m_PlayerPayInfo.m_PassTime = int.Parse(xmlNode.Attributes["lasttime"].Value);
			m_PlayerPayInfo.m_PayInterval = int.Parse(xmlNode.Attributes["onetime"].Value);
			m_PlayerPayInfo.m_PayNum = int.Parse(xmlNode.Attributes["claimgold"].Value);
			m_PlayerPayInfo.m_PartPay = float.Parse(xmlNode.Attributes["onegold"].Value);
			// A bonus of "0" sets the payout to 0, so the failure check below sees it.
			if (xmlNode.Attributes["bonus"].Value != "0")
			{
				m_PlayerPayInfo.m_GetPay = long.Parse(xmlNode.Attributes["bonus"].Value);
			}
			else
			{
				m_PlayerPayInfo.m_GetPay = 0L;
			}
			m_PlayerPayInfo.m_stu = (int.Parse(xmlNode.Attributes["stu"].Value) == 1);
			if (xmlNode.Attributes["rate"] != null)
			{
				m_PlayerPayInfo.IfBet = int.Parse(xmlNode.Attributes["rate"].Value);
			}
			else
			{
				m_PlayerPayInfo.IfBet = 0;
			}
			if (xmlNode.Attributes["progress"] != null)
			{
				m_PlayerPayInfo.m_Progress = float.Parse(xmlNode.Attributes["progress"].Value);
			}
			else
			{
				m_PlayerPayInfo.m_Progress = 0f;
			}
			if (xmlNode.Attributes["bagnum"] != null)
			{
				m_bagNum = int.Parse(xmlNode.Attributes["bagnum"].Value);
			}
			if (xmlNode.Attributes["isAd"] != null)
			{
				m_PlayerPayInfo.IfAd = (xmlNode.Attributes["isAd"].Value == "1");
			}
			else
			{
				m_PlayerPayInfo.IfAd = false;
			}
			if (xmlNode.Attributes["megagold"] != null)
			{
				m_PlayerDayBonus.dayBonus.Clear();
				string[] array = xmlNode.Attributes["megagold"].Value.Split(',');
				for (int i = 0; i < array.Length; i++)
				{
					m_PlayerDayBonus.dayBonus.Add(array[i]);
				}
			}
			if (xmlNode.Attributes["bonus"].Value != "0")
			{
				m_PlayerDayBonus.Bonus = long.Parse(xmlNode.Attributes["bonus"].Value);
			}
			if (xmlNode.Attributes["vipBonus"] != null)
			{
				m_PlayerDayBonus.VipBonus = float.Parse(xmlNode.Attributes["vipBonus"].Value);
				if (m_PlayerDayBonus.VipBonus == 0f)
				{
					m_PlayerDayBonus.VipBonus = 1f;
				}
			}
			else
			{
				m_PlayerDayBonus.VipBonus = 1f;
			}
			m_PlayerDayBonus.gold = long.Parse(xmlNode.Attributes["gold"].Value);
			long num = long.Parse(xmlNode.Attributes["gold"].Value);
			if (m_NowPoint < num)
			{
				Debuger.Log(m_NowPoint + "工资");
			}
			if (xmlNode.Attributes["extragold"] != null)
			{
				m_PlayerDayBonus.dayBonus2.Clear();
				string[] array2 = xmlNode.Attributes["extragold"].Value.Split(',');
				for (int j = 0; j < array2.Length; j++)
				{
					m_PlayerDayBonus.dayBonus2.Add(array2[j]);
				}
			}
			if (xmlNode.Attributes["extraprice"] != null)
			{
				string[] array3 = xmlNode.Attributes["extraprice"].Value.Split('_');
				m_PlayerDayBonus.Pid2 = array3[0];
				m_PlayerDayBonus.Price2 = array3[1];
				m_PlayerDayBonus.Rate2 = array3[2];
			}
			if (m_PlayerPayInfo.m_stu && m_PlayerPayInfo.m_GetPay <= 0)
			{
				m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.GameSysErr, "30004");
				m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.CollectNotOk);
			}
			else
			{
				if (!m_PlayerPayInfo.m_stu && xmlNode.Attributes["extragold"] != null)
				{
					m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.CollectOk, "1");
				}
				else if (m_PlayerPayInfo.m_stu && xmlNode.Attributes["extragold"] != null)
				{
					m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.CollectOk, "2");
				}
				else
				{
					m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.CollectOk, "0");
				}
				if (m_PlayerPayInfo.m_GetPay > 0)
				{
					m_ControlMgr.m_PhoneHelper.F_LocalGcm(m_PlayerPayInfo.m_coolPayTime);
				}
			}
		}
		else
		{
			m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.CollectNotOk);
		}
	}

	/// <summary>
	/// Reply to getRw: a result node marks the mission collectable and sets the bonus lists and
	/// prices; without a result node CollectNotOk fires.
	/// </summary>
	public void UserCollect_CallBack2(string xml)
	{
		m_xmlDoc.LoadXml(xml);
		XmlNode xmlNode = m_xmlDoc.SelectSingleNode("root/result");
		if (xmlNode != null)
		{
			m_IfCanCollectMis = true;
			if (xmlNode.Attributes["megagold"] != null)
			{
				m_PlayerDayBonus.dayBonus.Clear();
				string[] array = xmlNode.Attributes["megagold"].Value.Split(',');
				for (int i = 0; i < array.Length; i++)
				{
					m_PlayerDayBonus.dayBonus.Add(array[i]);
				}
			}
			if (xmlNode.Attributes["vipBonus"] != null)
			{
				m_PlayerDayBonus.VipBonus = float.Parse(xmlNode.Attributes["vipBonus"].Value);
				if (m_PlayerDayBonus.VipBonus == 0f)
				{
					m_PlayerDayBonus.VipBonus = 1f;
				}
			}
			else
			{
				m_PlayerDayBonus.VipBonus = 1f;
			}
			// Bonus is replaced by gold here, parsed as an int.
			m_PlayerDayBonus.Bonus = int.Parse(xmlNode.Attributes["gold"].Value);
			if (xmlNode.Attributes["extragold"] != null)
			{
				m_PlayerDayBonus.dayBonus2.Clear();
				string[] array2 = xmlNode.Attributes["extragold"].Value.Split(',');
				for (int j = 0; j < array2.Length; j++)
				{
					m_PlayerDayBonus.dayBonus2.Add(array2[j]);
				}
			}
			if (xmlNode.Attributes["extraprice"] != null)
			{
				string[] array3 = xmlNode.Attributes["extraprice"].Value.Split('_');
				m_PlayerDayBonus.Pid2 = array3[0];
				m_PlayerDayBonus.Price2 = array3[1];
				m_PlayerDayBonus.Rate2 = array3[2];
			}
			// Only with extragold does CollectOk "2" fire and the activity type return to 0, so
			// the next F_GetUserCollect takes the getSlotClaim route; a result without extragold
			// sends no event.
			if (xmlNode.Attributes["extragold"] != null)
			{
				m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.CollectOk, "2");
				SettingDB.m_RActiveInfo.type = 0;
			}
		}
		else
		{
			m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.CollectNotOk);
		}
	}

	public void F_GetFBFriendSort()
	{
		NetManager.RequestCallbackStringTable requestCallback = FBFriend_CallBack;
		m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getFriendsList", null, requestCallback);
	}

	/// <summary>
	/// Rebuilds the friend list from player nodes, then sorts by level and fires FriendListSortOk;
	/// the event is also sent when no list is returned.
	/// </summary>
	private void FBFriend_CallBack(string xml)
	{
		Debuger.Log("getFriendsList:" + xml);
		m_xmlDoc.LoadXml(xml);
		XmlNodeList xmlNodeList = m_xmlDoc.SelectNodes("root/player");
		if (xmlNodeList != null)
		{
			m_FriendSort.Clear();
			m_FBFriend.Clear();
			for (int i = 0; i < xmlNodeList.Count; i++)
			{
				FBFriendSort fBFriendSort = new FBFriendSort();
				fBFriendSort.Index = int.Parse(xmlNodeList[i].Attributes["sort"].Value);
				fBFriendSort.vipLv = int.Parse(xmlNodeList[i].Attributes["vipid"].Value);
				fBFriendSort.FBID = xmlNodeList[i].Attributes["aid"].Value;
				fBFriendSort.LV = int.Parse(xmlNodeList[i].Attributes["lvl"].Value);
				fBFriendSort.exp = xmlNodeList[i].Attributes["exp"].Value;
				fBFriendSort.nick = xmlNodeList[i].Attributes["acc"].Value;
				// The first entry for an FBID wins; later nodes with the same FBID are skipped in
				// both collections.
				if (!m_FBFriend.ContainsKey(fBFriendSort.FBID))
				{
					m_FBFriend.Add(fBFriendSort.FBID, fBFriendSort.nick);
					m_FriendSort.Add(fBFriendSort);
				}
			}
			// Sorted ascending by level through FBFriendSort.CompareTo: levels 5, 12 and 3 come
			// out as 3, 5, 12.
			m_FriendSort.Sort();
			m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.FriendListSortOk);
		}
		else
		{
			m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.FriendListSortOk);
		}
	}

	/// <summary>
	/// Reads by position in the level-sorted list; the index must lie within V_FBFriendSortNum,
	/// since List indexing throws outside that range.
	/// </summary>
	public FBFriendSort F_GetFriendSortByIndex(int index)
	{
		if (m_FriendSort[index] != null)
		{
			return m_FriendSort[index];
		}
		Debug.LogError("没有在好友排名中找到序号：" + index);
		return null;
	}

	public void F_GetPiggyInfo()
	{
		NetManager.RequestCallbackStringTable requestCallback = GetPiggyInfo_CallBack;
		m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getPiggyInfo", null, requestCallback);
	}

	/// <summary>
	/// Every piggy node overwrites m_PigInfo, so the last one is kept; event argument "0" reports a
	/// list, "1" none.
	/// </summary>
	private void GetPiggyInfo_CallBack(string xml)
	{
		m_xmlDoc.LoadXml(xml);
		XmlNodeList xmlNodeList = m_xmlDoc.SelectNodes("root/piggy");
		if (xmlNodeList != null)
		{
			for (int i = 0; i < xmlNodeList.Count; i++)
			{
				m_PigInfo.PigPid = xmlNodeList[i].Attributes["pid"].Value;
				m_PigInfo.PigPrice = xmlNodeList[i].Attributes["price"].Value;
				m_PigInfo.PigCoins = xmlNodeList[i].Attributes["coins"].Value;
				m_PigInfo.PigRate = xmlNodeList[i].Attributes["multiply"].Value;
			}
			m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.GetPigCoins, "0");
		}
		else
		{
			m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.GetPigCoins, "1");
		}
	}

	public void F_GetCollectMissionBonus(string lv)
	{
		NetManager.RequestCallbackStringTable requestCallback = collectBox_CallBack;
		Hashtable hashtable = new Hashtable();
		hashtable.Add("level", lv);
		m_ControlMgr.m_WebHelper.F_PostInfoGetResult("collectBox", hashtable, requestCallback);
	}

	/// <summary>
	/// The bonus of the last result node is kept; CollectMission fires with "3" when there was a
	/// result and "4" when not.
	/// </summary>
	private void collectBox_CallBack(string xml)
	{
		m_xmlDoc.LoadXml(xml);
		XmlNodeList xmlNodeList = m_xmlDoc.SelectNodes("root/result");
		if (xmlNodeList != null && xmlNodeList.Count > 0)
		{
			for (int i = 0; i < xmlNodeList.Count; i++)
			{
				m_CollectBoxBonus = int.Parse(xmlNodeList[i].Attributes["bonus"].Value);
			}
			m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.CollectMission, "3");
		}
		else
		{
			m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.CollectMission, "4");
		}
	}

	public void F_GetCollectMission()
	{
		NetManager.RequestCallbackStringTable requestCallback = GetCollectMission_CallBack;
		m_ControlMgr.m_WebHelper.F_PostInfoGetResult("box", null, requestCallback);
	}

	/// <summary>
	/// Icons and levels are replaced only when their nodes exist, so an empty section keeps the
	/// previous list.
	/// </summary>
	private void GetCollectMission_CallBack(string xml)
	{
		m_xmlDoc.LoadXml(xml);
		XmlNodeList xmlNodeList = m_xmlDoc.SelectNodes("root/icons/icon");
		if (xmlNodeList != null && xmlNodeList.Count > 0)
		{
			m_CollectMissionBonus.Clear();
			for (int i = 0; i < xmlNodeList.Count; i++)
			{
				CollectMisBonus collectMisBonus = new CollectMisBonus();
				collectMisBonus.m_SpriteName = xmlNodeList[i].Attributes["id"].Value;
				collectMisBonus.m_SpriteBonus = int.Parse(xmlNodeList[i].Attributes["bonus"].Value);
				m_CollectMissionBonus.Add(collectMisBonus);
			}
		}
		// The event depends on the levels section alone: "0" when levels were read, "1" when none
		// came back.
		xmlNodeList = m_xmlDoc.SelectNodes("root/levels/level");
		if (xmlNodeList != null && xmlNodeList.Count > 0)
		{
			m_CollectMission.Clear();
			for (int j = 0; j < xmlNodeList.Count; j++)
			{
				CollectMis collectMis = new CollectMis();
				collectMis.m_LV = xmlNodeList[j].Attributes["id"].Value;
				collectMis.m_IfCollect = (xmlNodeList[j].Attributes["iscollect"].Value == "1");
				collectMis.m_ExtraBonus = int.Parse(xmlNodeList[j].Attributes["extrabonus"].Value);
				m_CollectMission.Add(collectMis);
			}
			m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.CollectMission, "0");
		}
		else
		{
			m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.CollectMission, "1");
		}
	}

	public void F_GetDailyTruetable()
	{
	}

	/// <summary>
	/// Reads the turntable bonus and VIP multiplier from signMega; the DailyTurntable event gets
	/// "1" when found and "0" when not.
	/// </summary>
	private void GetDailyTruetable_CallBackFirst(string xml)
	{
		Debuger.Log("GetDailyTruetable_CallBackFirst" + xml);
		m_xmlDoc.LoadXml(xml);
		XmlNode xmlNode = m_xmlDoc.SelectSingleNode("root/signMega");
		if (xmlNode != null)
		{
			m_DailyTurntableBonus = int.Parse(xmlNode.Attributes["bonus"].Value);
			m_DailyTurntableVip = float.Parse(xmlNode.Attributes["vipBonus"].Value);
			m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.DailyTurntable, "1");
		}
		else
		{
			m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.DailyTurntable, "0");
		}
	}

	/// <summary>
	/// With isCollect the claim is always sent with stu 1 and an optional type, and true is
	/// returned. Otherwise a status request with stu 0 is sent only when 30 minutes have passed
	/// since LastTicks, and false is returned whether or not it was sent.
	/// </summary>
	public bool F_GetUserDayBonusNew(bool isCollect, int CollectBonus = 0)
	{
		Hashtable hashtable = new Hashtable();
		hashtable.Add("isnew", "1");
		if (isCollect)
		{
			if (CollectBonus != 0)
			{
				hashtable.Add("type", CollectBonus.ToString());
			}
			hashtable.Add("stu", "1");
			m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getPlayerDaily", hashtable, DayBonusNew_CallBackFirst);
		}
		else
		{
			hashtable.Add("stu", "0");
			// LastTicks is set by DayBonusNew_CallBack after each successful parse, so repeated
			// calls within the gap send nothing.
			if (DateTime.Now.Ticks - m_PlayerDayBonus.LastTicks >= m_PlayerDayBonus.differTicks)
			{
				m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getPlayerDaily", hashtable, DayBonusNew_CallBackFirst);
				return false;
			}
			return false;
		}
		return true;
	}

	public void F_GetUserDayBonusNew2()
	{
		Hashtable hashtable = new Hashtable();
		hashtable.Add("isnew", "1");
		hashtable.Add("stu", "0");
		m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getPlayerDaily", hashtable, DayBonusNew_CallBackFirst);
	}

	/// <summary>
	/// Pulls the playersignin node out of the full reply and passes its OuterXml on, because
	/// DayBonusNew_CallBack reloads m_xmlDoc and expects that node at the root.
	/// </summary>
	private void DayBonusNew_CallBackFirst(string xml)
	{
		m_xmlDoc.LoadXml(xml);
		XmlNode xmlNode = m_xmlDoc.SelectSingleNode("root/playersignin");
		if (xmlNode != null)
		{
			DayBonusNew_CallBack(xmlNode.OuterXml);
		}
	}

	/// <summary>
	/// Parses a playersignin node: the calendar, sign-in progress and collect flags, then bonus,
	/// gold, diamonds and props. CheckDayBonus fires with "1" if the diamond count changed, "0"
	/// otherwise, and "2" when the node is missing.
	/// </summary>
	public void DayBonusNew_CallBack(string xml)
	{
		m_xmlDoc.LoadXml(xml);
		XmlNode xmlNode = m_xmlDoc.SelectSingleNode("playersignin");
		if (xmlNode != null)
		{
			if (xmlNode.Attributes["lvl"] != null)
			{
				m_PlayerDayBonus.Title = xmlNode.Attributes["lvl"].Value;
			}
			if (xmlNode.Attributes["date"] != null)
			{
				// date is eight digits read by position: the first four are the year, the next two
				// the month and the last two the day.
				m_PlayerDayBonus.DayBonusYear = int.Parse(xmlNode.Attributes["date"].Value.Substring(0, 4));
				m_PlayerDayBonus.DayBonusMonth = int.Parse(xmlNode.Attributes["date"].Value.Substring(4, 2));
				m_PlayerDayBonus.DayBonusDay = int.Parse(xmlNode.Attributes["date"].Value.Substring(6, 2));
				m_PlayerDayBonus.NextDayTime = int.Parse(xmlNode.Attributes["time"].Value);
				m_PlayerDayBonus.DayBonusData.Clear();
				// Each day record splits on '_' into 13 fields: month, day label, done flag, bonus
				// type, coins, VIP type, VIP coins, diamonds, props, VIP diamonds, VIP props,
				// collected flag and VIP flag.
				string[] array = xmlNode.Attributes["day"].Value.Split(',');
				string[] array2 = null;
				foreach (string text in array)
				{
					DayBonusData dayBonusData = new DayBonusData();
					array2 = text.Split('_');
					dayBonusData.ThisMonth = int.Parse(array2[0]);
					dayBonusData.DayLab = int.Parse(array2[1]);
					dayBonusData.IfYes = (array2[2] == "1");
					dayBonusData.DayBonusType = int.Parse(array2[3]);
					dayBonusData.BonusValue = int.Parse(array2[4]);
					if (dayBonusData.BonusValue > 0)
					{
						dayBonusData.BagItemType++;
						dayBonusData.BagItemList.Add((int)EM_BagItemType.Coin);
						dayBonusData.BagItemListValue.Add(dayBonusData.BonusValue.ToString());
					}
					dayBonusData.DayVipType = int.Parse(array2[5]);
					dayBonusData.VipValue = int.Parse(array2[6]);
					if (dayBonusData.VipValue > 0)
					{
						dayBonusData.VipBagItemType++;
						dayBonusData.VipBagItemList.Add((int)EM_BagItemType.Coin);
						dayBonusData.VipBagItemListValue.Add(dayBonusData.VipValue.ToString());
					}
					dayBonusData.DayDiam = int.Parse(array2[7]);
					if (dayBonusData.DayDiam > 0)
					{
						dayBonusData.BagItemType++;
						dayBonusData.BagItemList.Add((int)EM_BagItemType.Diam);
						// Diamond and prop values are shown with an "x" suffix, e.g. 3 diamonds
						// give "3x", while coin values stay plain numbers.
						dayBonusData.BagItemListValue.Add(dayBonusData.DayDiam + "x");
					}
					// An empty or "0" props field leaves both prop counts at 0; otherwise id*count
					// pairs set them, with 1001 as Wild and 1002 as Double.
					if (array2[8] == string.Empty || array2[8] == "0")
					{
						dayBonusData.DayPropType = 1001;
						dayBonusData.DayPropValue = 0;
						dayBonusData.DayPropType2 = 1002;
						dayBonusData.DayPropValue2 = 0;
					}
					else
					{
						dayBonusData.DayPropType = 1001;
						dayBonusData.DayPropValue = 0;
						dayBonusData.DayPropType2 = 1002;
						dayBonusData.DayPropValue2 = 0;
						string[] array4 = array2[8].Split(',');
						foreach (string text2 in array4)
						{
							string[] array6 = text2.Split('*');
							if (int.Parse(array6[0]) == 1001)
							{
								dayBonusData.DayPropValue = int.Parse(array6[1]);
								if (dayBonusData.DayPropValue > 0)
								{
									dayBonusData.BagItemType++;
									dayBonusData.BagItemList.Add((int)EM_BagItemType.Wild);
									dayBonusData.BagItemListValue.Add(dayBonusData.DayPropValue + "x");
								}
							}
							else if (int.Parse(array6[0]) == 1002)
							{
								dayBonusData.DayPropValue2 = int.Parse(array6[1]);
								if (dayBonusData.DayPropValue2 > 0)
								{
									dayBonusData.BagItemType++;
									dayBonusData.BagItemList.Add((int)EM_BagItemType.Double);
									dayBonusData.BagItemListValue.Add(dayBonusData.DayPropValue2 + "x");
								}
							}
						}
					}
					dayBonusData.VipDayDiam = int.Parse(array2[9]);
					if (dayBonusData.VipDayDiam > 0)
					{
						dayBonusData.VipBagItemType++;
						dayBonusData.VipBagItemList.Add((int)EM_BagItemType.Diam);
						dayBonusData.VipBagItemListValue.Add(dayBonusData.VipDayDiam + "x");
					}
					if (array2[10] == string.Empty || array2[10] == "0")
					{
						dayBonusData.VipDayPropType = 1001;
						dayBonusData.VipDayPropValue = 0;
						dayBonusData.VipDayPropType2 = 1002;
						dayBonusData.VipDayPropValue2 = 0;
					}
					else
					{
						dayBonusData.VipDayPropType = 1001;
						dayBonusData.VipDayPropValue = 0;
						dayBonusData.VipDayPropType2 = 1002;
						dayBonusData.VipDayPropValue2 = 0;
						string[] array7 = array2[10].Split(',');
						foreach (string text3 in array7)
						{
							string[] array9 = text3.Split('*');
							if (int.Parse(array9[0]) == 1001)
							{
								dayBonusData.VipDayPropValue = int.Parse(array9[1]);
								if (dayBonusData.VipDayPropValue > 0)
								{
									dayBonusData.VipBagItemType++;
									dayBonusData.VipBagItemList.Add((int)EM_BagItemType.Wild);
									dayBonusData.VipBagItemListValue.Add(dayBonusData.VipDayPropValue + "x");
								}
							}
							else if (int.Parse(array9[0]) == 1002)
							{
								dayBonusData.VipDayPropValue2 = int.Parse(array9[1]);
								if (dayBonusData.VipDayPropValue2 > 0)
								{
									dayBonusData.VipBagItemType++;
									dayBonusData.VipBagItemList.Add((int)EM_BagItemType.Double);
									dayBonusData.VipBagItemListValue.Add(dayBonusData.VipDayPropValue2 + "x");
								}
							}
						}
					}
					// Only the text "1" counts as true for the two flags.
					dayBonusData.IfCollectYes = (array2[11] == "1");
					dayBonusData.IfVipYes = (array2[12] == "1");
					m_PlayerDayBonus.DayBonusData.Add(dayBonusData);
				}
				// signin holds five numbers: sign day, right day, right days, right bonus type and
				// right bonus.
				array2 = xmlNode.Attributes["signin"].Value.Split('_');
				m_PlayerDayBonus.DayBonusSignDay = int.Parse(array2[0]);
				m_PlayerDayBonus.DayBonusRightday = int.Parse(array2[1]);
				m_PlayerDayBonus.DayBonusRightdays = int.Parse(array2[2]);
				m_PlayerDayBonus.DayBonusRightBonusType = int.Parse(array2[3]);
				m_PlayerDayBonus.DayBonusRightBonus = int.Parse(array2[4]);
				// Each of the three flags is true when its value is "0", the reverse of the "1"
				// test used for the day flags.
				array2 = xmlNode.Attributes["isCollect"].Value.Split(',');
				m_PlayerDayBonus.DayBonussign = (array2[0] == "0");
				m_PlayerDayBonus.DayBonusVipsign = (array2[1] == "0");
				m_PlayerDayBonus.DayBonusRightsign = (array2[2] == "0");
				// progress is progress_total followed by three data*bet pairs, e.g.
				// "2_7_1*10_3*20_7*50".
				array2 = xmlNode.Attributes["progress"].Value.Split('_');
				m_PlayerDayBonus.DayBonusSignProgress = int.Parse(array2[0]);
				m_PlayerDayBonus.DayBonusSignAll = int.Parse(array2[1]);
				string[] array10 = array2[2].Split('*');
				m_PlayerDayBonus.DayBonusSignData1 = int.Parse(array10[0]);
				m_PlayerDayBonus.DayBonusSignBet1 = int.Parse(array10[1]);
				array10 = array2[3].Split('*');
				m_PlayerDayBonus.DayBonusSignData2 = int.Parse(array10[0]);
				m_PlayerDayBonus.DayBonusSignBet2 = int.Parse(array10[1]);
				array10 = array2[4].Split('*');
				m_PlayerDayBonus.DayBonusSignData3 = int.Parse(array10[0]);
				m_PlayerDayBonus.DayBonusSignBet3 = int.Parse(array10[1]);
				// sign is true when any one of the three collect flags is true.
				if (m_PlayerDayBonus.DayBonussign || m_PlayerDayBonus.DayBonusVipsign || m_PlayerDayBonus.DayBonusRightsign)
				{
					m_PlayerDayBonus.sign = true;
				}
				else
				{
					m_PlayerDayBonus.sign = false;
				}
			}
			if (xmlNode.Attributes["bonus"] != null && xmlNode.Attributes["bonus"].Value != "0")
			{
				m_PlayerDayBonus.Bonus = long.Parse(xmlNode.Attributes["bonus"].Value);
			}
			if (xmlNode.Attributes["gold"] != null)
			{
				m_PlayerDayBonus.gold = long.Parse(xmlNode.Attributes["gold"].Value);
			}
			bool flag = false;
			// The diamond count is applied only when it differs, and that difference is what the
			// event argument reports.
			if (xmlNode.Attributes["diam"] != null && xmlNode.Attributes["diam"].Value != string.Empty)
			{
				int num = int.Parse(xmlNode.Attributes["diam"].Value);
				if (m_ControlMgr.m_DBMgr.m_LvDB.V_GetNowDaim != num)
				{
					m_ControlMgr.m_DBMgr.m_LvDB.F_SetPlayerDiam(num);
					flag = true;
				}
			}
			if (xmlNode.Attributes["props"] != null && xmlNode.Attributes["props"].Value != string.Empty)
			{
				string[] array11 = xmlNode.Attributes["props"].Value.Split(',');
				foreach (string text4 in array11)
				{
					string[] array13 = text4.Split('*');
					F_SetmPropNum(int.Parse(array13[0]), int.Parse(array13[1]));
				}
			}
			if (!flag)
			{
				m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.CheckDayBonus, "0");
			}
			else
			{
				m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.CheckDayBonus, "1");
			}
			// Stamped only after a node was parsed, so a failed reply does not delay the next
			// automatic refresh.
			m_PlayerDayBonus.LastTicks = DateTime.Now.Ticks;
		}
		else
		{
			m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.CheckDayBonus, "2");
		}
	}

	/// <summary>
	/// Reports the Facebook like; FBLikeBonus_CallBack handles the reply.
	/// </summary>
	public void F_GetUserFBLikeBonus()
	{
		Hashtable hashtable = new Hashtable();
		hashtable.Add("like", "1");
		m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getPlayerFBLike", hashtable, FBLikeBonus_CallBack);
	}

	/// <summary>
	/// Marks the page as liked before reading the reply, so the flag is set even when no player
	/// node comes back.
	/// </summary>
	private void FBLikeBonus_CallBack(string xml)
	{
		m_IsFBLiked = true;
		m_xmlDoc.LoadXml(xml);
		XmlNode xmlNode = m_xmlDoc.SelectSingleNode("player");
		if (xmlNode != null)
		{
			int num = int.Parse(xmlNode.Attributes["bonus"].Value);
			if (num > 0)
			{
				m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.GameSysErr, ((int)EM_ErrType.FBUserLike).ToString());
			}
			long num2 = long.Parse(xmlNode.Attributes["gold"].Value);
			// A gold total different from the local balance only fires CheckPay; m_NowPoint itself
			// is not changed here.
			if (m_NowPoint != num2)
			{
				m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.CheckPay);
			}
		}
	}

	/// <summary>
	/// Copies the profile statistics as text; a missing fbid resets InformationFBID to "0", while a
	/// missing avatar keeps the old value.
	/// </summary>
	public void Information_CallBack(string xml)
	{
		m_xmlDoc.LoadXml(xml);
		XmlNode xmlNode = m_xmlDoc.SelectSingleNode("root/profile");
		if (xmlNode != null)
		{
			InformationStartDate = xmlNode.Attributes["startDate"].Value;
			InformationCoins = xmlNode.Attributes["coins"].Value;
			InformationSpins = xmlNode.Attributes["spins"].Value;
			InformationWins = xmlNode.Attributes["wins"].Value;
			InformationGw = xmlNode.Attributes["gw"].Value;
			InformationHtw = xmlNode.Attributes["htw"].Value;
			if (xmlNode.Attributes["avatar"] != null)
			{
				InfoAvatar = xmlNode.Attributes["avatar"].Value;
			}
			if (xmlNode.Attributes["fbid"] != null)
			{
				InformationFBID = xmlNode.Attributes["fbid"].Value;
			}
			else
			{
				InformationFBID = "0";
			}
		}
	}

	public void PropsInfo_CallBack(string xml)
	{
		Debuger.Log("收到道具返回值：" + xml);
		m_xmlDoc.LoadXml(xml);
		XmlNodeList xmlNodeList = m_xmlDoc.SelectNodes("props/prop");
		if (xmlNodeList != null && xmlNodeList.Count > 0)
		{
			m_propList.Clear();
			for (int i = 0; i < xmlNodeList.Count; i++)
			{
				int key = int.Parse(xmlNodeList[i].Attributes["id"].Value);
				int value = int.Parse(xmlNodeList[i].Attributes["num"].Value);
			}
		}
		else
		{
			m_propList.Clear();
		}
	}

	/// <summary>
	/// Action 3 (the default) asks for the fund state with no parameters and goes to
	/// FundInfo_CallBackFalse; any other action sends action and fund and goes through
	/// FundInfo_CallBackFirst.
	/// </summary>
	public void F_GetFund(int Action = 3, int Fund = 1001)
	{
		if (Action != 3)
		{
			NetManager.RequestCallbackStringTable requestCallback = FundInfo_CallBackFirst;
			Hashtable hashtable = new Hashtable();
			hashtable.Add("action", Action.ToString());
			hashtable.Add("fund", Fund.ToString());
			m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getFund", hashtable, requestCallback);
		}
		else
		{
			NetManager.RequestCallbackStringTable requestCallback = FundInfo_CallBackFalse;
			m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getFund", null, requestCallback);
		}
	}

	/// <summary>
	/// Extracts the fund node and passes its OuterXml to FundInfo_CallBackTrue, which reloads
	/// m_xmlDoc; without it, GetFundResultt fires with "0".
	/// </summary>
	public void FundInfo_CallBackFirst(string xml)
	{
		m_xmlDoc.LoadXml(xml);
		XmlNode xmlNode = m_xmlDoc.SelectSingleNode("root/fund");
		if (xmlNode != null)
		{
			FundInfo_CallBackTrue(xmlNode.OuterXml);
		}
		else
		{
			m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.GetFundResultt, "0");
		}
	}

	/// <summary>
	/// Parses a fund node after an action. With rewards it fires "1" and syncs gold, diamonds and
	/// props; without rewards, flag is set so that, once the item is read, the fund is marked
	/// bought and "2" fires before "3".
	/// </summary>
	public void FundInfo_CallBackTrue(string xml)
	{
		Debuger.Log("收到Fund返回值：" + xml);
		m_xmlDoc.LoadXml(xml);
		XmlNode xmlNode = m_xmlDoc.SelectSingleNode("fund/rewards");
		bool flag = false;
		if (xmlNode != null)
		{
			// Sent before the balances are synced, so listeners on "1" still see the old coin and
			// diamond values.
			m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.GetFundResultt, "1");
			long num = long.Parse(xmlNode.Attributes["gold"].Value);
			if (num != m_NowPoint)
			{
				F_SetPlayerPoint(num);
				m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.PropCoinDiamEff, "0");
			}
			if (xmlNode.Attributes["diam"] != null && xmlNode.Attributes["diam"].Value != string.Empty)
			{
				int num2 = int.Parse(xmlNode.Attributes["diam"].Value);
				if (num2 != m_NowDaim)
				{
					F_SetPlayerDiam(num2);
				}
			}
			if (xmlNode.Attributes["props"] != null && xmlNode.Attributes["props"].Value != string.Empty)
			{
				string[] array = xmlNode.Attributes["props"].Value.Split(',');
				foreach (string text in array)
				{
					string[] array3 = text.Split('*');
					F_SetmPropNum(int.Parse(array3[0]), int.Parse(array3[1]));
				}
			}
		}
		else
		{
			flag = true;
		}
		xmlNode = m_xmlDoc.SelectSingleNode("fund/info");
		if (xmlNode != null)
		{
			// collects is a comma list of collected indexes; an empty string leaves the list
			// empty, e.g. "1,2" gives 1 and 2.
			m_BuyFundCollectMax = int.Parse(xmlNode.Attributes["max_collect"].Value);
			m_BuyFundCollect.Clear();
			if (xmlNode.Attributes["collects"].Value != string.Empty)
			{
				string[] array4 = xmlNode.Attributes["collects"].Value.Split(',');
				foreach (string s in array4)
				{
					m_BuyFundCollect.Add(int.Parse(s));
				}
			}
		}
		xmlNode = m_xmlDoc.SelectSingleNode("fund/item");
		if (xmlNode != null)
		{
			m_BuyFundId = int.Parse(xmlNode.Attributes["id"].Value);
			m_BuyFundDiam = int.Parse(xmlNode.Attributes["diam"].Value);
			XmlNodeList xmlNodeList = xmlNode.SelectNodes("day");
			if (xmlNodeList != null)
			{
				BuyFundList.Clear();
				for (int j = 0; j < xmlNodeList.Count; j++)
				{
					FundInfo fundInfo = new FundInfo();
					fundInfo.FundIndex = int.Parse(xmlNodeList[j].Attributes["index"].Value);
					fundInfo.FundCoin = int.Parse(xmlNodeList[j].Attributes["coin"].Value);
					fundInfo.FundDiam = int.Parse(xmlNodeList[j].Attributes["diam"].Value);
					// props is read by position: "1001*3,1002*1" gives FundWild 3 and FundDouble 1
					// from the first and second pairs.
					string[] array6 = xmlNodeList[j].Attributes["props"].Value.Split(',');
					string[] array7 = array6[0].Split('*');
					fundInfo.FundWild = int.Parse(array7[1]);
					array7 = array6[1].Split('*');
					fundInfo.FundDouble = int.Parse(array7[1]);
					BuyFundList.Add(fundInfo);
				}
			}
			// GetFundResultt "3" fires only when an item node was present.
			if (flag)
			{
				m_IfBufFund = true;
				m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.GetFundResultt, "2");
			}
			m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.GetFundResultt, "3");
		}
	}

	/// <summary>
	/// Handles the fund state. An info node means a fund is owned: its collects and item days are
	/// read and no event is sent. Otherwise each item node is a fund on offer, stored by id in
	/// BeforeBuyFundDic with its diamond price, and "3" fires.
	/// </summary>
	public void FundInfo_CallBackFalse(string xml)
	{
		Debuger.Log("收到Fund返回值：" + xml);
		m_xmlDoc.LoadXml(xml);
		XmlNode xmlNode = m_xmlDoc.SelectSingleNode("fund/info");
		if (xmlNode != null)
		{
			m_IfBufFund = true;
			m_BuyFundCollectMax = int.Parse(xmlNode.Attributes["max_collect"].Value);
			m_BuyFundCollect.Clear();
			if (xmlNode.Attributes["collects"].Value != string.Empty)
			{
				string[] array = xmlNode.Attributes["collects"].Value.Split(',');
				foreach (string s in array)
				{
					m_BuyFundCollect.Add(int.Parse(s));
				}
			}
			xmlNode = m_xmlDoc.SelectSingleNode("fund/item");
			if (xmlNode != null)
			{
				m_BuyFundId = int.Parse(xmlNode.Attributes["id"].Value);
				m_BuyFundDiam = int.Parse(xmlNode.Attributes["diam"].Value);
				XmlNodeList xmlNodeList = xmlNode.SelectNodes("day");
				if (xmlNodeList != null)
				{
					// The day list is replaced only when the reply has at least one day, so an
					// empty item keeps the earlier days.
					if (xmlNodeList.Count > 0)
					{
						BuyFundList.Clear();
					}
					for (int i = 0; i < xmlNodeList.Count; i++)
					{
						FundInfo fundInfo = new FundInfo();
						fundInfo.FundIndex = int.Parse(xmlNodeList[i].Attributes["index"].Value);
						fundInfo.FundCoin = int.Parse(xmlNodeList[i].Attributes["coin"].Value);
						fundInfo.FundDiam = int.Parse(xmlNodeList[i].Attributes["diam"].Value);
						string[] array3 = xmlNodeList[i].Attributes["props"].Value.Split(',');
						string[] array4 = array3[0].Split('*');
						fundInfo.FundWild = int.Parse(array4[1]);
						array4 = array3[1].Split('*');
						fundInfo.FundDouble = int.Parse(array4[1]);
						BuyFundList.Add(fundInfo);
					}
				}
			}
		}
		else
		{
			// Clearing happens only when offers exist, so a reply with no items keeps the previous
			// offers.
			XmlNodeList xmlNodeList2 = m_xmlDoc.SelectNodes("fund/item");
			if (xmlNodeList2 != null)
			{
				m_IfBufFund = false;
				if (xmlNodeList2.Count > 0)
				{
					BeforeBuyFundDic.Clear();
					BeforeFundId.Clear();
					BeforeFundDiam.Clear();
				}
				for (int k = 0; k < xmlNodeList2.Count; k++)
				{
					int num = int.Parse(xmlNodeList2[k].Attributes["id"].Value);
					BeforeFundId.Add(num);
					BeforeFundDiam.Add(int.Parse(xmlNodeList2[k].Attributes["diam"].Value));
					// m_xmlDoc is reloaded with the single item so that item/day selects that
					// fund's days alone.
					m_xmlDoc.LoadXml(xmlNodeList2[k].OuterXml);
					List<FundInfo> list = new List<FundInfo>();
					XmlNodeList xmlNodeList3 = m_xmlDoc.SelectNodes("item/day");
					if (xmlNodeList3 != null && xmlNodeList3.Count > 0)
					{
						for (int l = 0; l < xmlNodeList3.Count; l++)
						{
							FundInfo fundInfo2 = new FundInfo();
							fundInfo2.FundIndex = int.Parse(xmlNodeList3[l].Attributes["index"].Value);
							fundInfo2.FundCoin = int.Parse(xmlNodeList3[l].Attributes["coin"].Value);
							fundInfo2.FundDiam = int.Parse(xmlNodeList3[l].Attributes["diam"].Value);
							string[] array5 = xmlNodeList3[l].Attributes["props"].Value.Split(',');
							string[] array6 = array5[0].Split('*');
							fundInfo2.FundWild = int.Parse(array6[1]);
							array6 = array5[1].Split('*');
							fundInfo2.FundDouble = int.Parse(array6[1]);
							list.Add(fundInfo2);
						}
					}
					BeforeBuyFundDic.Add(num, list);
				}
			}
			m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.GetFundResultt, "3");
		}
	}

	/// <summary>
	/// A gift node turns the novice offer on and stores its gold as text; without the node the
	/// earlier state stays.
	/// </summary>
	public void Novice_CallBack(string xml)
	{
		Debuger.Log("新手礼包返回值：" + xml);
		m_xmlDoc.LoadXml(xml);
		XmlNode xmlNode = m_xmlDoc.SelectSingleNode("gift");
		if (xmlNode != null)
		{
			m_IFNoviceShow = true;
			m_NoviceGold = xmlNode.Attributes["gold"].Value;
		}
	}

	/// <summary>
	/// detail is a comma list of id:enabled_level entries: "3:1_15" sets control 3 to enabled with
	/// level 15, and an enabled value other than "1" means disabled.
	/// </summary>
	public void Ctrls_CallBack(string xml, bool IfLoading = true)
	{
		m_xmlDoc.LoadXml(xml);
		XmlNode xmlNode = m_xmlDoc.SelectSingleNode("ctrls");
		if (xmlNode != null)
		{
			string[] array = xmlNode.Attributes["detail"].Value.Split(',');
			// Switches are cleared first, so an id missing from this reply falls back to the
			// default of true in F_CtrlsInfo.
			m_CtrlsInfo.Clear();
			foreach (string text in array)
			{
				string[] array3 = text.Split(':');
				string[] array4 = array3[1].Split('_');
				if (m_CtrlsInfo.ContainsKey(int.Parse(array3[0])))
				{
					m_CtrlsInfo[int.Parse(array3[0])] = (array4[0] == "1");
				}
				else
				{
					m_CtrlsInfo.Add(int.Parse(array3[0]), array4[0] == "1");
				}
				if (m_CtrlsLevelInfo.ContainsKey(int.Parse(array3[0])))
				{
					m_CtrlsLevelInfo[int.Parse(array3[0])] = int.Parse(array4[1]);
				}
				else
				{
					m_CtrlsLevelInfo.Add(int.Parse(array3[0]), int.Parse(array4[1]));
				}
			}
		}
	}

	public void F_GetPlayData(int Type)
	{
		NetManager.RequestCallbackStringTable requestCallback = PlayData_CallBackFirst;
		new Hashtable().Add("play", Type.ToString());
	}

	public void PlayData_CallBackFirst(string xml)
	{
		Debuger.Log("数据捕获：" + xml);
		int num = -1;
		m_xmlDoc.LoadXml(xml);
		XmlNode xmlNode = m_xmlDoc.SelectSingleNode("root/ctrl");
		if (xmlNode != null)
		{
			num = int.Parse(xmlNode.Attributes["id"].Value);
		}
		if (num != -1 && num == 12)
		{
		}
	}

	/// <summary>
	/// Requests the coin tracker; CoinsTrack_CallBackFirst replaces the list and fires CoinsTrack.
	/// </summary>
	public void F_GetCoinsTrack()
	{
		NetManager.RequestCallbackStringTable requestCallback = CoinsTrack_CallBackFirst;
		m_ControlMgr.m_WebHelper.F_PostInfoGetResult("coinsTracker", null, requestCallback);
	}

	public void CoinsTrack_CallBackFirst(string xml)
	{
		Debuger.Log("CoinsTrack：" + xml);
		m_xmlDoc.LoadXml(xml);
		XmlNodeList xmlNodeList = m_xmlDoc.SelectNodes("root/trackers/tracker");
		// An empty tracker list keeps the previous rows and sends no event.
		if (xmlNodeList.Count > 0 && xmlNodeList != null)
		{
			m_CoinsTrackList.Clear();
			for (int i = 0; i < xmlNodeList.Count; i++)
			{
				CoinsTrack coinsTrack = new CoinsTrack();
				coinsTrack.m_CoinsTrackTitle = xmlNodeList[i].Attributes["title"].Value;
				coinsTrack.m_CoinsTrackValue = int.Parse(xmlNodeList[i].Attributes["coins"].Value);
				m_CoinsTrackList.Add(coinsTrack);
			}
			m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.CoinsTrack);
		}
	}

	/// <summary>
	/// Action 3 (the default) sends an empty parameter table to read card state; another action
	/// also sends action and card. Both replies go to CardInfo_CallBackFirst.
	/// </summary>
	public void F_GetCard(int Action = 3, int Card = 1001)
	{
		NetManager.RequestCallbackStringTable requestCallback = CardInfo_CallBackFirst;
		Hashtable hashtable = new Hashtable();
		if (Action != 3)
		{
			hashtable.Add("action", Action.ToString());
			hashtable.Add("card", Card.ToString());
		}
		m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getCard", hashtable, requestCallback);
	}

	/// <summary>
	/// Syncs diamonds and coins from the player node, then hands the cards node to
	/// CardInfo_CallBack; without cards, GetCardResultt fires with "0".
	/// </summary>
	public void CardInfo_CallBackFirst(string xml)
	{
		bool IfGetCard = false;
		m_xmlDoc.LoadXml(xml);
		XmlNode xmlNode = m_xmlDoc.SelectSingleNode("root/player");
		if (xmlNode != null)
		{
			int num = int.Parse(xmlNode.Attributes["diam"].Value);
			if (num != m_NowDaim)
			{
				F_SetPlayerDiam(num);
			}
			// A bonus above zero means a card payout was received; it is passed on to decide which
			// result event fires.
			long num2 = long.Parse(xmlNode.Attributes["bonus"].Value);
			if (num2 > 0)
			{
				IfGetCard = true;
			}
			long num3 = long.Parse(xmlNode.Attributes["gold"].Value);
			// When the server coin total differs, the bonus is added to the local balance rather
			// than replacing it with the server total, and OnlyAddCoinAdmin announces the added
			// amount.
			if (num3 != m_NowPoint)
			{
				F_ChangePlayerPointOnly(num2);
				m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.OnlyAddCoinAdmin, num2.ToString(), "true");
			}
		}
		xmlNode = m_xmlDoc.SelectSingleNode("root/cards");
		if (xmlNode != null)
		{
			// Passed as true for the second parameter, so the event below always fires on this
			// path: "1" if a bonus was paid, "2" if not.
			CardInfo_CallBack(xmlNode.OuterXml, true, IfGetCard);
		}
		else
		{
			m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.GetCardResultt, "0");
		}
	}

	/// <summary>
	/// Reads the owned card and the catalogue; with its default arguments no result event is sent.
	/// </summary>
	public void CardInfo_CallBack(string xml, bool IfGetCard = false, bool IfCollect = false)
	{
		Debuger.Log("收到Card返回值：" + xml);
		m_xmlDoc.LoadXml(xml);
		XmlNode xmlNode = m_xmlDoc.SelectSingleNode("cards/info");
		if (xmlNode != null)
		{
			m_BuyCardId = int.Parse(xmlNode.Attributes["card"].Value);
			m_BuyCardDuration = int.Parse(xmlNode.Attributes["duration"].Value);
			// collect "0" means the card can be collected; a missing info node also clears this
			// flag.
			m_IfCanCollectCard = (xmlNode.Attributes["collect"].Value == "0");
		}
		else
		{
			m_IfCanCollectCard = false;
		}
		XmlNodeList xmlNodeList = m_xmlDoc.SelectNodes("cards/card");
		if (xmlNodeList != null)
		{
			// The catalogue is replaced only when the reply lists cards; ids are keys of
			// m_CardDic, so a repeated id would make Add throw.
			if (xmlNodeList.Count > 0)
			{
				m_CardDic.Clear();
				m_CardIndexList.Clear();
			}
			for (int i = 0; i < xmlNodeList.Count; i++)
			{
				CardInfo cardInfo = new CardInfo();
				cardInfo.CardIndex = int.Parse(xmlNodeList[i].Attributes["id"].Value);
				cardInfo.Cardbonus = int.Parse(xmlNodeList[i].Attributes["bonus"].Value);
				cardInfo.CardDiam = int.Parse(xmlNodeList[i].Attributes["diam"].Value);
				cardInfo.Cardduration = int.Parse(xmlNodeList[i].Attributes["duration"].Value);
				m_CardIndexList.Add(cardInfo.CardIndex);
				m_CardDic.Add(cardInfo.CardIndex, cardInfo);
			}
		}
		if (IfGetCard)
		{
			if (IfCollect)
			{
				m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.GetCardResultt, "1");
			}
			else
			{
				m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.GetCardResultt, "2");
			}
		}
	}

	/// <summary>
	/// Buys a prop by id; PropPurchaseInfo_CallBack syncs coins, diamonds and props.
	/// </summary>
	public void F_GetPropPurchase(int PropPurchase)
	{
		NetManager.RequestCallbackStringTable requestCallback = PropPurchaseInfo_CallBack;
		Hashtable hashtable = new Hashtable();
		hashtable.Add("prop", PropPurchase.ToString());
		m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getPropPurchase", hashtable, requestCallback);
	}

	private void PropPurchaseInfo_CallBack(string xml)
	{
		m_xmlDoc.LoadXml(xml);
		XmlNode xmlNode = m_xmlDoc.SelectSingleNode("root/result");
		if (xmlNode != null)
		{
			// num selects the outcome: 1 when only the coin total changed, 2 when the last prop
			// entry is id 1001, 3 for another id, 4 when the reply lists more than one prop. Later
			// cases override earlier ones.
			int num = 0;
			long num2 = long.Parse(xmlNode.Attributes["plg"].Value);
			if (num2 != m_NowPoint)
			{
				num = 1;
			}
			if (xmlNode.Attributes["diam"] != null && xmlNode.Attributes["diam"].Value != string.Empty)
			{
				int num3 = int.Parse(xmlNode.Attributes["diam"].Value);
				if (num3 != m_NowDaim)
				{
					F_SetPlayerDiam(num3);
				}
			}
			// Each prop entry is id*count; the count goes through F_SetmPropNum.
			if (xmlNode.Attributes["prop"] != null && xmlNode.Attributes["prop"].Value != string.Empty)
			{
				string[] array = xmlNode.Attributes["prop"].Value.Split(',');
				foreach (string text in array)
				{
					string[] array3 = text.Split('*');
					F_SetmPropNum(int.Parse(array3[0]), int.Parse(array3[1]));
					if (int.Parse(array3[0]) == 1001)
					{
						num = 2;
					}
					else
					{
						num = 3;
					}
				}
				if (array.Length > 1)
				{
					num = 4;
				}
			}
			switch (num)
			{
			// Coins only: the difference is added, e.g. server 12000 against local 10000 adds
			// 2000; F_ChangePlayerPointOnly skips it if the result would not stay above zero.
			case 1:
				long num4 = num2 - m_NowPoint;
				F_ChangePlayerPointOnly((int)num4);
				m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.OnlyAddCoinAdmin, num4.ToString(), "true");
				break;
			case 2:
				F_SetPlayerPoint(num2);
				m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.PropCoinDiamEff, "5");
				break;
			case 3:
				F_SetPlayerPoint(num2);
				m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.PropCoinDiamEff, "4");
				break;
			case 4:
				F_SetPlayerPoint(num2);
				m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.PropCoinDiamEff, "0");
				break;
			}
		}
	}

	public void F_GetGoogleBag(string PackId)
	{
		NetManager.RequestCallbackStringTable requestCallback = GoogleBag_CallBack;
		Hashtable hashtable = new Hashtable();
		hashtable.Add("downloadId", PackId);
		m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getPromotionBag", hashtable, requestCallback);
	}

	private void GoogleBag_CallBack(string xml)
	{
	}

	/// <summary>
	/// Claims the promotion bonus for a download id; GoogleCoins_CallBack shows the bonus in an
	/// alert.
	/// </summary>
	public void F_GetGoogleCoins(string PackId)
	{
		NetManager.RequestCallbackStringTable requestCallback = GoogleCoins_CallBack;
		Hashtable hashtable = new Hashtable();
		hashtable.Add("downloadId", PackId);
		m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getPromotionBonus", hashtable, requestCallback);
	}

	private void GoogleCoins_CallBack(string xml)
	{
		m_xmlDoc.LoadXml(xml);
		XmlNode xmlNode = m_xmlDoc.SelectSingleNode("root/result");
		if (xmlNode != null)
		{
			m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.GoogleAd, xmlNode.Attributes["bonus"].Value);
		}
	}

	public void F_GetVideo777Bag(string PackId)
	{
		NetManager.RequestCallbackStringTable requestCallback = Video777Bag_CallBack;
		Hashtable hashtable = new Hashtable();
		hashtable.Add("downloadId", PackId);
		m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getDownloadBonus", hashtable, requestCallback);
	}

	private void Video777Bag_CallBack(string xml)
	{
	}

	/// <summary>
	/// Requests ad and promotion settings, sending random 1 and the game version; Video777_CallBack
	/// handles the reply.
	/// </summary>
	public void F_GetVideo777Info()
	{
		Hashtable hashtable = new Hashtable();
		hashtable.Add("random", "1");
		hashtable.Add("v", m_ControlMgr.m_PhoneHelper.V_GameVer);
		NetManager.RequestCallbackStringTable requestCallback = Video777_CallBack;
		m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getAds", hashtable, requestCallback);
	}

	/// <summary>
	/// Reads ad settings from sceneChangeAd and video, then looks for a promoted game to offer;
	/// ReceiveVideo777 fires with "0" when a game was found and "1" when not.
	/// </summary>
	public void Video777_CallBack(string xml)
	{
		string text = string.Empty;
		// Reset first so that, if every listed game is already installed, no stale offer remains.
		m_Video777.m_If777 = false;
		m_xmlDoc.LoadXml(xml);
		XmlNode xmlNode = m_xmlDoc.SelectSingleNode("root/sceneChangeAd");
		if (xmlNode != null)
		{
			if (xmlNode.Attributes["advertiser"] != null)
			{
				m_advertiser.Clear();
				// advertiser is name_key split on '_': the first part names the network and the
				// second is passed to InitVungle when the name is "vungle".
				string[] array = xmlNode.Attributes["advertiser"].Value.Split('_');
				for (int i = 0; i < array.Length; i++)
				{
					m_advertiser.Add(array[i]);
				}
				if (!m_ControlMgr.m_PhoneHelper.IFInitAd)
				{
					if (m_advertiser[0] == "unity")
					{
					}
					else if (m_advertiser[0] == "vungle")
					{
						m_ControlMgr.m_PhoneHelper.InitVungle(m_advertiser[1]);
					}
					// Set whatever the network name, so ads are initialised at most once even when
					// the video node lists an advertiser again.
					m_ControlMgr.m_PhoneHelper.IFInitAd = true;
				}
			}
			if (xmlNode.Attributes["rate"] != null)
			{
				M_LeaveADRate = int.Parse(xmlNode.Attributes["rate"].Value);
			}
			else
			{
				M_LeaveADRate = 0;
			}
		}
		xmlNode = m_xmlDoc.SelectSingleNode("root/video");
		if (xmlNode != null)
		{
			if (xmlNode.Attributes["interstitial"] != null)
			{
				interstitialArr = xmlNode.Attributes["interstitial"].Value.Split('_');
			}
			else
			{
				interstitialArr = null;
			}
			if (xmlNode.Attributes["rebate"] != null)
			{
				m_ifRebate = xmlNode.Attributes["rebate"].Value;
			}
			else
			{
				m_ifRebate = string.Empty;
			}
			if (xmlNode.Attributes["isAd"] != null)
			{
				m_IFAd = (xmlNode.Attributes["isAd"].Value == "1");
			}
			else
			{
				m_IFAd = false;
			}
			if (xmlNode.Attributes["game"] != null)
			{
				m_ControlMgr.m_PhoneHelper.IsADgame = xmlNode.Attributes["game"].Value;
			}
			else
			{
				m_ControlMgr.m_PhoneHelper.IsADgame = "false";
			}
			if (xmlNode.Attributes["mall"] != null)
			{
				m_ControlMgr.m_PhoneHelper.IsADMall = xmlNode.Attributes["mall"].Value;
			}
			else
			{
				m_ControlMgr.m_PhoneHelper.IsADMall = "false";
			}
			if (xmlNode.Attributes["mail"] != null)
			{
				m_ControlMgr.m_PhoneHelper.IsADMail = xmlNode.Attributes["mail"].Value;
			}
			else
			{
				m_ControlMgr.m_PhoneHelper.IsADMail = "false";
			}
			if (xmlNode.Attributes["lvlup"] != null)
			{
				m_ControlMgr.m_PhoneHelper.IsADlvlup = xmlNode.Attributes["lvlup"].Value;
			}
			else
			{
				m_ControlMgr.m_PhoneHelper.IsADlvlup = "false";
			}
			if (xmlNode.Attributes["type"] != null)
			{
				m_AdType = xmlNode.Attributes["type"].Value;
			}
			else
			{
				m_AdType = string.Empty;
			}
			// Unlike the other video attributes, a missing bonus keeps the previous ad coins.
			if (xmlNode.Attributes["bonus"] != null)
			{
				m_AdCoins = xmlNode.Attributes["bonus"].Value;
			}
			if (xmlNode.Attributes["tipsTitle"] != null)
			{
				m_tipsTitle = xmlNode.Attributes["tipsTitle"].Value;
			}
			else
			{
				m_tipsTitle = string.Empty;
			}
			if (xmlNode.Attributes["advertiser"] != null)
			{
				m_advertiser.Clear();
				string[] array2 = xmlNode.Attributes["advertiser"].Value.Split('_');
				for (int j = 0; j < array2.Length; j++)
				{
					m_advertiser.Add(array2[j]);
				}
				if (!m_ControlMgr.m_PhoneHelper.IFInitAd)
				{
					if (m_advertiser[0] == "unity")
					{
					}
					else if (m_advertiser[0] == "vungle")
					{
						m_ControlMgr.m_PhoneHelper.InitVungle(m_advertiser[1]);
					}
					m_ControlMgr.m_PhoneHelper.IFInitAd = true;
				}
			}
			if (xmlNode.Attributes["tipsContent"] != null)
			{
				m_tipsContent = xmlNode.Attributes["tipsContent"].Value;
			}
			else
			{
				m_tipsContent = string.Empty;
			}
		}
		XmlNodeList xmlNodeList = m_xmlDoc.SelectNodes("root/moregames/game");
		if (xmlNodeList.Count > 0 && xmlNodeList != null)
		{
			for (int k = 0; k < xmlNodeList.Count; k++)
			{
				text = xmlNodeList[k].Attributes["packageName"].Value;
				// Installed packages are skipped; the first game not installed fills m_Video777
				// and ends the loop.
				if (m_ControlMgr.m_PhoneHelper.F_IsAppInstalled(text))
				{
					continue;
				}
				m_Video777.m_If777 = true;
				m_Video777.m_Url777 = xmlNodeList[k].Attributes["downloadUrl"].Value;
				m_Video777.m_Id777 = xmlNodeList[k].Attributes["downloadId"].Value;
				m_Video777.m_777Coins = xmlNodeList[k].Attributes["bonus"].Value;
				if (xmlNodeList[k].Attributes["imUrl"] != null)
				{
					m_Video777.m_777Img = xmlNodeList[k].Attributes["imUrl"].Value;
				}
				break;
			}
		}
		if (m_Video777.m_If777)
		{
			m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.ReceiveVideo777, "0");
		}
		else
		{
			m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.ReceiveVideo777, "1");
		}
	}
}
