/*
 * Keeps the player's gift bag, start-game rewards, friend gift-sending data and ad-reward coins,
 * filled from XML replies to web requests. Each request method puts its parameters in a Hashtable
 * and posts a named action through m_WebHelper with a callback. Most callbacks load the reply into
 * the shared m_xmlDoc, copy node attributes into lists or fields, and raise a game event through
 * m_EventMgr. Listeners then read the results through the V_ properties. Some callbacks also write
 * into other stores under m_DBMgr, namely SettingDB and LvDB, so one reply can update several
 * parts of the game state.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Xml;
using System.Collections.Generic;

public class BagDB : DataBase {
	/// <summary>
	/// One bag entry, built from a root/bag node in BagInfo_CallBack. Msg2, Btn2, Rate and Value
	/// come from the optional coins, btn2, double and bonus attributes, and each is set to an empty
	/// string when its attribute is absent.
	/// </summary>
	public class BagBonus {
		public string NumID;
		public int Id;
		public int Type;
		public string SendName;
		public string FBId;
		public int Valuetype;
		public string Msg;
		public string Msg2 = string.Empty;
		public string Time;
		public string Btn;
		public string Btn2;
		public string Rate;
		public string Value;
        /// <summary>
        /// Stays null when the bag node has no bg attribute, unlike the optional fields above,
        /// which fall back to an empty string.
        /// </summary>
        public string BagBG;
	}
	/// <summary>
	/// One start-game reward, built by StartGameBagInfo_CallBack from the bid, b_msg, b_btn, b_aid,
	/// b_type and b_dt attributes of a win node.
	/// </summary>
	public class StartGameBag{
		public int StartGameBagID;
		public string StartGameBagMsg;
		public string StartGameBagBtn;
		public string StartGameBagAid;
		public int StartGameBagType;
		public string StartGameBagDT;
	}
	
	/// <summary>
	/// One sendable gift from a root/gift node in SendGifts_CallBack. GiftsType is cast straight
	/// from the gtype integer, so a number with no matching EM_BonusValueStyle member is still
	/// stored as that number.
	/// </summary>
	public class GiftsMsg{
		public int GiftsID;
		public int GiftsOnlyID;
		public  EM_BonusValueStyle GiftsType;
		public string GiftsValue;
	}
	
	/// <summary>
	/// One friend entry from a root/friends/player node in SendGifts_CallBack.
	/// </summary>
	public class GiftsFriendsMsg{
		public string PlayerID;
		public string PlayerFBID;
		public string PlayerName;
		public int PlayerLevel;
		public int PlayerVipLevel;
		public int PlayerSort;
		/// <summary>
		/// SendGifts_CallBack overwrites this default with the raw isSend attribute text, so it
		/// holds whatever string the server sent, not a parsed bool.
		/// </summary>
		public string isSend = "false";
	}
	
	/// <summary>
	/// Rebuilt from scratch on every BagInfo_CallBack. V_BagBonusList returns this same instance,
	/// so changes made through either name are shared.
	/// </summary>
	public List<BagBonus> m_BonusList=new List<BagBonus>();
	/// <summary>
	/// The V_StartGameBag property getters read index 0 of this list, so they throw
	/// ArgumentOutOfRangeException while it is empty.
	/// </summary>
	public List<StartGameBag> m_StartGameRewardList = new List<StartGameBag>();
	
	/// <summary>
	/// Set only when RecvGift_CallBack gets a successful reply; a failed collect leaves the amount
	/// from the previous one.
	/// </summary>
	private long m_getBonus;
	private int m_getStartGameBagID;
	private string m_getStartGameBagMsg;
	private string m_getStartGameBagBtn;
	private int m_getStartGameBagType;
	private string m_getStartGameBagAid;
	private string m_getStartGameBagDT;
	/// <summary>
	/// Shared by every parsing callback. LoadXml replaces the whole content each time and throws
	/// XmlException on a malformed reply, before any event for that reply is raised.
	/// </summary>
	private XmlDocument m_xmlDoc=new XmlDocument();
	private int m_gcmBagId=-1;
	private string m_gcmBagText=string.Empty;
	private string m_gcmBagBtn=string.Empty;
	
	private bool m_bagListOK=false;
	private bool m_getBagOK=false;
	
	/// <summary>
	/// Daily send limit and the count already sent, from the all and has attributes of
	/// root/friends. Both keep their old values when a reply has no friends node.
	/// </summary>
	private int m_dayMaxSendGifts=0;
	private int m_dayNowSendGifts=0;
    /// <summary>
    /// Replaced only when a reply holds at least one gift node; otherwise the previous list stays.
    /// </summary>
    private List<GiftsMsg> m_GiftsMsg = new List<GiftsMsg>();	
	private List<GiftsFriendsMsg> m_GiftsFriendsMsg=new List<GiftsFriendsMsg>();
	private bool m_getSendGiftsOK=false;
	private bool m_getSendGiftsNotOK=false;
	private bool m_SendGiftsFriendSuccess=false;
	private bool m_SendGiftsFriendUnsuccess=false;
	/// <summary>
	/// Filled from the inviteBonus attribute. It is parsed as int, so a value outside int range
	/// throws OverflowException even though the field is long.
	/// </summary>
	public long V_InviteBonus;

	/// <summary>
	/// An empty string means no ad type. F_GetADCoins and F_GetADCoins2 add a "type" parameter only
	/// when this is non-empty, so set it before calling them.
	/// </summary>
	private string m_AdType=string.Empty;
    /// <summary>
    /// Set from the bonus attribute of the first root/ad node in GetADCoins_CallBack.
    /// </summary>
    private int m_AdCoins;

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
	
	public int V_BagInfoNum
	{
		get{
			return m_BonusList.Count;
		}
	}
	/// <summary>
	/// Returns the live list, not a copy.
	/// </summary>
	public List<BagBonus> V_BagBonusList{
		get{
			return m_BonusList;
		}
	}
	

	public int V_StartGameBagNum
	{
		get{
			return m_StartGameRewardList.Count;
		}
	}
    public List<StartGameBag> V_StartGameBagList
    {
        get
        {
            return m_StartGameRewardList;
        }
    }
    public long V_BagBonus
	{
		get{
			return m_getBonus;
		}
	}

    public int V_AdCoins
    {
        get
        {
            return m_AdCoins;
        }
    }
	
	/// <summary>
	/// Reads the first start-game reward, as do the five getters after it. Check V_StartGameBagNum
	/// first, because an empty list makes the indexer throw.
	/// </summary>
	public int V_StartGameBagID
	{
		get{
			return m_StartGameRewardList[0].StartGameBagID;
		}
	}
	public string V_StartGameBagMsg
	{
		get{
			return m_StartGameRewardList[0].StartGameBagMsg;
		}
	}
	public string V_StartGameBagBtn
	{
		get{
			return m_StartGameRewardList[0].StartGameBagBtn;
		}
	}

	public string V_AdType
	{
		get{
			return m_AdType;
		}
		set{ 
			m_AdType = value;
		}
	}

	public int V_StartGameBagType
	{
		get{
			return m_StartGameRewardList[0].StartGameBagType;
		}
	}
	public string V_StartGameBagAid
	{
		get{
			return m_StartGameRewardList[0].StartGameBagAid;
		}
	}
	public string V_tartGameBagDT
	{
		get{
			return m_StartGameRewardList[0].StartGameBagDT;
		}
	}
	
	
	public int V_gcmBagId
	{
		get{
			return m_gcmBagId;
		}
	}
	public string V_gcmBagTex
	{
		get{
			return m_gcmBagText;
		}
	}
	public string V_m_gcmBagBtn
	{
		get{
			return m_gcmBagBtn;
		}
	}
	
	
	public bool V_bagListOK
	{
		get{
			return m_bagListOK;
		}
		set{
			m_bagListOK=value;
		}
	}
	
	public bool V_GetBagOK
	{
		get{
			return m_getBagOK;
		}
		set{
			m_getBagOK=value;
		}
	}
	public bool V_GetSendGiftsOK
	{
		get{
			return m_getSendGiftsOK;
		}
		set{
			m_getSendGiftsOK=value;
		}
	}
	public bool V_GetSendGiftsNotOK
	{
		get{
			return m_getSendGiftsNotOK;
		}
		set{
			m_getSendGiftsNotOK=value;
		}
	}
	
	public int V_DayMaxSendGifts{
		get{
			return m_dayMaxSendGifts;
		}
	}
	
	public int V_DayNowSendGifts{
		get{
			return m_dayNowSendGifts;
		}
	}
	
	public List<GiftsMsg> V_GiftsMsg{
		get{
			return m_GiftsMsg;
		}
	}
	
	
	public List<GiftsFriendsMsg> V_GiftsFriendsMsg{
		get{
			return m_GiftsFriendsMsg;
		}
	}
	
	public int V_GiftsFriendsMsgNum{
		get{
			return m_GiftsFriendsMsg.Count;
		}
	}
	
	public bool V_SendGiftsFriendSuccess
	{
		get{
			return m_SendGiftsFriendSuccess;
		}
		set{
			m_SendGiftsFriendSuccess=value;
		}
	}
	public bool V_SendGiftsFriendUnsuccess
	{
		get{
			return m_SendGiftsFriendUnsuccess;
		}
		set{
			m_SendGiftsFriendUnsuccess=value;
		}
	}
	
	/// <summary>
	/// Posts getSendGift with the friend id and the gift id as text. The reply goes to
	/// SendGiftsFriend_callBack.
	/// </summary>
	public void F_SendGiftsFriend(string friendID,int giftID)
	{
		NetManager.RequestCallbackStringTable rb = new NetManager.RequestCallbackStringTable (SendGiftsFriend_callBack); 
		Hashtable rht = new Hashtable ();	
		rht.Add ("friend", friendID);
		rht.Add ("gid", giftID.ToString());
		m_ControlMgr.m_WebHelper.F_PostInfoGetResult ("getSendGift",rht,rb,false);

	}
	
	
	//赠送礼物接口返回
	public  void   SendGiftsFriend_callBack(string xml)
	{
		m_xmlDoc.LoadXml(xml);
		Debug.LogError("getSendGift_CallBack:"+xml);
		// Only the first result node is read.
		XmlNodeList resultNodes=m_xmlDoc.SelectNodes("root/result");
		if(resultNodes !=null)
		{
			if(resultNodes.Count>0)
			{	
				// Here a suc of 1 means success, while RecvGift_CallBack treats a suc of "0" as
				// success. A missing suc attribute throws NullReferenceException, and non-numeric
				// text throws FormatException; in both cases neither event is raised.
				if(int.Parse(resultNodes[0].Attributes["suc"].Value)==1)
				{
					m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.SendGiftsFriendOK,null,null);
				}
				else
				{
					m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.SendGiftsFriendNotOK,null,null);
				}
			}	
			else
			{
				// An empty result set counts as a failure, so the UI still gets an answer.
				m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.SendGiftsFriendNotOK,null,null);
			}	
		}
		else
		{
			m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.SendGiftsFriendNotOK,null,null);
		}
	}
	
	/// <summary>
	/// Posts isSendGift but parses the reply with SendGifts_CallBack, the same callback
	/// F_GetSendGiftsNew uses for the friends action.
	/// </summary>
	public void F_GetSendGifts()
	{
		NetManager.RequestCallbackStringTable rb = new NetManager.RequestCallbackStringTable (SendGifts_CallBack); 
		m_ControlMgr.m_WebHelper.F_PostInfoGetResult ("isSendGift", null, rb,false);
	}


    /// <summary>
    /// Same isSendGift action as F_GetSendGifts, routed to SendGiftsBtn_CallBack instead.
    /// </summary>
    public void F_GetSendGiftsBtn()
    {
        NetManager.RequestCallbackStringTable rb = new NetManager.RequestCallbackStringTable(SendGiftsBtn_CallBack);
        m_ControlMgr.m_WebHelper.F_PostInfoGetResult("isSendGift", null, rb,false);
    }

    public void SendGiftsBtn_CallBack(string xml)
    {
        Debuger.Log("isSendGift:" + xml);
        int isOpen = 0;
        // Checks whether root/result, root/gift and root/player are present, one after another.
        m_xmlDoc.LoadXml(xml);
        XmlNodeList resultNodes = m_xmlDoc.SelectNodes("root/result");
        if (resultNodes != null)
        {
            if (resultNodes.Count > 0)
            {
                isOpen++;
            }
        }
        resultNodes = m_xmlDoc.SelectNodes("root/gift");
        if (resultNodes != null && resultNodes.Count > 0)
        {
            isOpen++;
        }
        resultNodes = m_xmlDoc.SelectNodes("root/player");
        if (resultNodes != null && resultNodes.Count > 0)
        {
            isOpen++;
        }
        // Raised for every reply that parses as XML, with no event arguments.
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.SendGiftButtenOn, null, null);
    }

	/// <summary>
	/// Posts friends. The reply fills the counters, gift list and friend list in
	/// SendGifts_CallBack.
	/// </summary>
	public void F_GetSendGiftsNew()
	{
		NetManager.RequestCallbackStringTable rb = new NetManager.RequestCallbackStringTable (SendGifts_CallBack); 
		m_ControlMgr.m_WebHelper.F_PostInfoGetResult ("friends", null, rb,false);
	}
	
	//赠送礼物接口返回
	public  void   SendGifts_CallBack(string xml)
	{
		// Parses three parts of the reply independently: counters from the first root/friends
		// node, gifts from root/gift, and friends from root/friends/player. GetSendGiftsOK is
		// raised at the end whenever parsing reaches that point.
		Debug.LogError("SendGifts_CallBack:"+xml);
		m_xmlDoc.LoadXml(xml);
		XmlNodeList resultNodes=m_xmlDoc.SelectNodes("root/friends");
		if(resultNodes !=null)
		{
			if(resultNodes.Count>0)
			{	
				// Only the first friends node counts. For all="10" has="3" the limit becomes 10
				// and the sent count 3. A missing attribute throws before the event is raised.
				m_dayMaxSendGifts=int.Parse(resultNodes[0].Attributes["all"].Value);
				m_dayNowSendGifts=int.Parse(resultNodes[0].Attributes["has"].Value);
                V_InviteBonus = int.Parse(resultNodes[0].Attributes["inviteBonus"].Value);
			}
		}
		resultNodes=m_xmlDoc.SelectNodes("root/gift");
		if(resultNodes !=null)
		{
			if(resultNodes.Count>0)
			{	
				// Cleared only after at least one gift node is found, so a reply without gifts
				// leaves the old list intact rather than emptying it.
				m_GiftsMsg.Clear();
				for(int i=0;i<resultNodes.Count;i++)
				{
					
					GiftsMsg gm=new GiftsMsg();
					// Every attribute read here is required; a missing one throws
					// NullReferenceException partway through, leaving the list holding only the
					// gifts added so far.
					gm.GiftsID=int.Parse(resultNodes[i].Attributes["i"].Value);
					gm.GiftsOnlyID=int.Parse(resultNodes[i].Attributes["gid"].Value);
					gm.GiftsType=(EM_BonusValueStyle)int.Parse(resultNodes[i].Attributes["gtype"].Value);
					gm.GiftsValue=resultNodes[i].Attributes["gvalue"].Value;
					m_GiftsMsg.Add(gm);
					
				}
				
			}	
			
		}
		
		resultNodes=m_xmlDoc.SelectNodes("root/friends/player");
		if(resultNodes !=null)
		{
			if(resultNodes.Count>0)
			{	
				// As with gifts, the old friend list is replaced only when the reply has at least
				// one player node.
				m_GiftsFriendsMsg.Clear();
				for(int i=0;i<resultNodes.Count;i++)
				{
					GiftsFriendsMsg gfm=new GiftsFriendsMsg();
					// The attributes id, aid, acc, lvl, vipid, sort and isSend are all required.
					// lvl, vipid and sort must parse as int.
					gfm.PlayerID=resultNodes[i].Attributes["id"].Value;
					gfm.PlayerFBID=resultNodes[i].Attributes["aid"].Value;
					gfm.PlayerName=resultNodes[i].Attributes["acc"].Value;
					gfm.PlayerLevel=int.Parse(resultNodes[i].Attributes["lvl"].Value);
					gfm.PlayerVipLevel=int.Parse(resultNodes[i].Attributes["vipid"].Value);
					gfm.PlayerSort=int.Parse(resultNodes[i].Attributes["sort"].Value);
					gfm.isSend=resultNodes[i].Attributes["isSend"].Value;

					m_GiftsFriendsMsg.Add(gfm);
				}
				
				
			}	
		}
		else
		{
			// Runs only when SelectNodes returns null. A reply with zero player nodes takes the
			// inner branch instead and keeps the previous friend list.
			m_GiftsFriendsMsg.Clear();
		}
		
		// Raised after all three parts are stored, so listeners see the updated values.
		m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.GetSendGiftsOK,null,null);
	}
	
	
	/// <summary>
	/// Returns null, with a warning, when the index is at or past the end. The index must not be
	/// negative, because only the upper bound is checked before the list indexer.
	/// </summary>
	public GiftsFriendsMsg F_GetGiftsFriendByIndex(int index)
    {
        if (index < m_GiftsFriendsMsg.Count)
        {
            return m_GiftsFriendsMsg[index];
        }
       
		Debug.LogWarning("背包信息不存在："+index);
        return null;
		
		
	}
	
	
	/// <summary>
	/// Posts getGiftList; BagInfo_CallBack parses the reply.
	/// </summary>
	public void F_GetALLGift()
	{
		NetManager.RequestCallbackStringTable rb = new NetManager.RequestCallbackStringTable (BagInfo_CallBack); 
		m_ControlMgr.m_WebHelper.F_PostInfoGetResult ("getGiftList", null,rb,false);

	}
	
	
	
	public void BagInfo_CallBack(string xml)
	{
		
		// Refreshes the bag list and also pushes rate, slot and pay data into SettingDB. It then
		// raises bagListOK, or bagListNotOK if the node query yields null.
		Debuger.LogError("getGiftList"+xml);
		m_xmlDoc.LoadXml(xml);
		// Cleared before any parsing. If a later attribute read throws, the list holds only the
		// entries added up to that point.
		m_BonusList.Clear();

        // Takes the bonus of the first root/rate node as long. Without that node the rate is reset
        // to 0, so an older value does not carry over.
        XmlNode m_node = m_xmlDoc.SelectSingleNode("root/rate");
        if (m_node != null)
        {
            m_ControlMgr.m_DBMgr.m_SettingDB.V_RateCoins = long.Parse(m_node.Attributes["bonus"].Value);
        }
        else
        {
            m_ControlMgr.m_DBMgr.m_SettingDB.V_RateCoins = 0;
        }

        // The four slot values are set to null when root/slot is absent, so values from an earlier
        // reply are not kept.
        XmlNode m_node1 = m_xmlDoc.SelectSingleNode("root/slot");
        if (m_node1 != null)
        {
            m_ControlMgr.m_DBMgr.m_SettingDB.V_BagPlayId = m_node1.Attributes["id"].Value;
            m_ControlMgr.m_DBMgr.m_SettingDB.V_BagPlayName = m_node1.Attributes["name"].Value;
            m_ControlMgr.m_DBMgr.m_SettingDB.V_BagPlayContent = m_node1.Attributes["content"].Value;
            m_ControlMgr.m_DBMgr.m_SettingDB.V_BagLeftTime = m_node1.Attributes["leftTime"].Value;
        }
        else
        {
            m_ControlMgr.m_DBMgr.m_SettingDB.V_BagPlayId = null;
            m_ControlMgr.m_DBMgr.m_SettingDB.V_BagPlayName = null;
            m_ControlMgr.m_DBMgr.m_SettingDB.V_BagPlayContent = null;
            m_ControlMgr.m_DBMgr.m_SettingDB.V_BagLeftTime = null;
        }

        // Same reset rule for the five pay values when root/pay is absent.
        XmlNode m_node2 = m_xmlDoc.SelectSingleNode("root/pay");
        if (m_node2 != null)
        {
            m_ControlMgr.m_DBMgr.m_SettingDB.V_BagPid = m_node2.Attributes["pid"].Value;
            m_ControlMgr.m_DBMgr.m_SettingDB.V_BagValue = m_node2.Attributes["value"].Value;
            m_ControlMgr.m_DBMgr.m_SettingDB.V_BagPrice = m_node2.Attributes["price"].Value;
            m_ControlMgr.m_DBMgr.m_SettingDB.V_BagContent = m_node2.Attributes["content"].Value;
            m_ControlMgr.m_DBMgr.m_SettingDB.V_VpiPoint = m_node2.Attributes["vippo"].Value;
        }
        else
        {
            m_ControlMgr.m_DBMgr.m_SettingDB.V_BagPid = null;
            m_ControlMgr.m_DBMgr.m_SettingDB.V_BagValue =null;
            m_ControlMgr.m_DBMgr.m_SettingDB.V_BagPrice =null;
            m_ControlMgr.m_DBMgr.m_SettingDB.V_BagContent =null;
            m_ControlMgr.m_DBMgr.m_SettingDB.V_VpiPoint = null;
        }

		
		XmlNodeList resultNodes=m_xmlDoc.SelectNodes("root/bag");
		if(resultNodes !=null)
		{
			if(resultNodes.Count>0)
			{	
				
				for(int i=0;i<resultNodes.Count;i++)
				{
					
					BagBonus bb=new BagBonus();
					// The attributes i, bid, type, from, aid, btype, msg, dt and btn are required.
					// bid, type and btype must parse as int; any failure throws and stops the
					// loop.
					bb.NumID=resultNodes[i].Attributes["i"].Value;
					bb.Id=int.Parse(resultNodes[i].Attributes["bid"].Value);
					bb.Type=int.Parse(resultNodes[i].Attributes["type"].Value);
					bb.SendName=resultNodes[i].Attributes["from"].Value;
					bb.FBId=resultNodes[i].Attributes["aid"].Value;
					bb.Valuetype=int.Parse(resultNodes[i].Attributes["btype"].Value);
					bb.Msg=resultNodes[i].Attributes["msg"].Value;
					// The optional attributes coins, btn2, double and bonus go into Msg2, Btn2,
					// Rate and Value, each falling back to an empty string.
					if(resultNodes[i].Attributes["coins"] !=null)
					{
						bb.Msg2=resultNodes[i].Attributes["coins"].Value;
					}
					else
					{
						bb.Msg2=string.Empty;
					}
					
					bb.Time=resultNodes[i].Attributes["dt"].Value;
					if(resultNodes[i].Attributes["bg"] !=null)
					{
						bb.BagBG= resultNodes[i].Attributes["bg"].Value;
					}
					bb.Btn=resultNodes[i].Attributes["btn"].Value;
					if(resultNodes[i].Attributes["btn2"] !=null)
					{
						bb.Btn2=resultNodes[i].Attributes["btn2"].Value;
					}
					else
					{
						bb.Btn2=string.Empty;
					}
					
					if(resultNodes[i].Attributes["double"] !=null)
					{
						bb.Rate=resultNodes[i].Attributes["double"].Value;
					}
					else
					{
						bb.Rate=string.Empty;
					}
					if(resultNodes[i].Attributes["bonus"] !=null)
					{
						bb.Value=resultNodes[i].Attributes["bonus"].Value;
					}
					else
					{
						bb.Value=string.Empty;
					}
					
					
					m_BonusList.Add(bb);
					
				}
				// A non-empty reply and a reply with zero bag nodes both report success; only the
				// event, not the list size, tells listeners the refresh finished.
				m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.bagListOK,null,null);
				
			}
			else
			{
				m_BonusList.Clear();
				m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.bagListOK,null,null);
			}	
		}
		else
		{
			m_BonusList.Clear();			
			// Reached only when SelectNodes returns null, and then the list is left empty.
			m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.bagListNotOK,null,null);			
		}
	
	}
	
	
	/// <summary>
	/// Returns the bag entry at the index, or null with a warning when the index is at or past the
	/// end. Only the upper bound is checked, so the index must not be negative.
	/// </summary>
	public BagBonus F_GetRankByIndex(int index)
	{
		if(index<V_BagBonusList.Count)
		{
			return V_BagBonusList[index];
		}
		else
		{
			Debug.LogWarning("背包信息不存在："+index);
			return null;
		}
		
		
	}

	/// <summary>
	/// Posts getCollectGift with bid set to the index argument and op set to Single, both as text;
	/// Single defaults to 0. The reply goes to RecvGift_CallBack.
	/// </summary>
	public void F_GetGiftById(int index,int Single=0)
	{
		Hashtable rht = new Hashtable();
		rht.Add("bid", System.Convert.ToString( index));
		rht.Add("op", System.Convert.ToString(Single));
		NetManager.RequestCallbackStringTable rb=new NetManager.RequestCallbackStringTable(RecvGift_CallBack);
		m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getCollectGift",rht,rb,false);

	}
	
	private void  RecvGift_CallBack(string xml)
	{
		// On a successful reply this callback credits the bonus, logs an analytics line, updates
		// diamonds and props, and lowers the bag count. GetBagOK is raised either way.
		m_xmlDoc.LoadXml(xml);
		XmlNodeList resultNodes=m_xmlDoc.SelectNodes("root/result");
		if(resultNodes !=null)
		{
			// Success is the text "0" in suc. The && checks Count first, so an empty result never
			// reaches the attribute read.
			if(resultNodes.Count>0&&resultNodes[0].Attributes["suc"].Value=="0")
			{	
				m_getBonus=long.Parse(resultNodes[0].Attributes["bonus"].Value);
				// The credited amount is also sent with OnlyAddCoinAdmin as text, together with
				// "true".
				m_ControlMgr.m_DBMgr.m_LvDB.F_ChangePlayerPointOnly(m_getBonus);
				Debuger.Log("OnlyAddCoinAdmin2");
				m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.OnlyAddCoinAdmin,m_getBonus.ToString(),"true");

				// Defaults to "0" when plg is absent, so the analytics field is never null.
				string plug = "0";
				if(resultNodes[0].Attributes["plg"] != null)
				{
					plug = resultNodes[0].Attributes["plg"].Value;
				}
				
				// Uses 0 when no mission is current.
				int  missionID=0;
				if(m_ControlMgr.m_DBMgr.m_slotsDB.m_NowMission!=null)
				{
					missionID=m_ControlMgr.m_DBMgr.m_slotsDB.m_NowMission.Id;
				}
				
				// For user 42, mission 7, bonus 500 and no plg attribute, the line sent is
				// "U:42|M:0|G:7|E:4|I:0|C:500|A:0|O:0".
				m_ControlMgr.m_PhoneHelper.CallNormetiaAnalysislog("T0G","U:"+m_ControlMgr.m_DBMgr.m_LvDB.V_UserId+"|M:"+0+"|G:"+missionID+"|E:"+4+"|I:"+0+"|C:"+m_getBonus+"|A:"+plug+"|O:"+0);
				
				
				// Set only when the diamond count below actually changes.
				bool xx=false;
					// The diam attribute must be present and non-empty. The player's diamonds are
					// set only if the value differs, so a repeat of the same count raises no
					// effect.
					if(resultNodes[0].Attributes["diam"]!=null&&resultNodes[0].Attributes["diam"].Value!=string.Empty)
				{
					int temp=int.Parse(resultNodes[0].Attributes["diam"].Value);
					 if(m_ControlMgr.m_DBMgr.m_LvDB.V_GetNowDaim!=temp)
					{
						m_ControlMgr.m_DBMgr.m_LvDB.F_SetPlayerDiam(temp);
						xx=true;
					}
				}
				if(resultNodes[0].Attributes["props"]!=null&&resultNodes[0].Attributes["props"].Value!=string.Empty)
				{
					// The props attribute is a comma list of id*count pairs: "3*2,5*1" calls
					// F_SetmPropNum(3,2) and then F_SetmPropNum(5,1). A pair without '*' or with
					// non-numeric parts throws.
					string[] tempStr=resultNodes[0].Attributes["props"].Value.Split(',');
					foreach(string str in tempStr)
					{
						string[] ss=str.Split('*');
						m_ControlMgr.m_DBMgr.m_LvDB.F_SetmPropNum(int.Parse(ss[0]),int.Parse(ss[1]));
					}
				}
						
					// The effect event depends only on the diamond change; prop updates alone do
					// not raise it.
					if(xx)
					{
						m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.PropCoinDiamEff,"3",null);
					}
				
				// Lowered by one for each successful collect.
				m_ControlMgr.m_DBMgr.m_LvDB.V_BagNum-=1;
				
			}	
		}	
		// Raised on failure too, so listeners cannot tell the outcome from this event alone, and
		// V_BagBonus then still holds the previous amount.
		m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.GetBagOK,null,null);
	}
	
	
	
	public void StartGameBagInfo_CallBack(string xml)
	{
		m_xmlDoc.LoadXml(xml);
		// The path is relative to the document node, so it matches only a root element named win.
		// That gives zero or one entry.
		XmlNodeList resultNodes=m_xmlDoc.SelectNodes("win");
		if(resultNodes !=null)
		{
			if(resultNodes.Count>0)
			{	
				// Cleared and refilled in place. This callback raises no event, so callers read
				// the V_StartGameBag getters after it returns.
				m_StartGameRewardList.Clear();
				{
					for(int i=0;i<resultNodes.Count;i++)
					{
						StartGameBag sgb = new StartGameBag();
					sgb.StartGameBagID=int.Parse(resultNodes[i].Attributes["bid"].Value);
					sgb.StartGameBagMsg=resultNodes[i].Attributes["b_msg"].Value;
						sgb.StartGameBagBtn=resultNodes[i].Attributes["b_btn"].Value;
						sgb.StartGameBagAid=resultNodes[i].Attributes["b_aid"].Value;
						sgb.StartGameBagType=int.Parse(resultNodes[i].Attributes["b_type"].Value);
						sgb.StartGameBagDT=resultNodes[i].Attributes["b_dt"].Value;

						m_StartGameRewardList.Add(sgb);
					}
				}

				
			}	
			else
			{
				m_StartGameRewardList.Clear();
			}
		}
		else
		{
			m_StartGameRewardList.Clear();
		}
	}




    /// <summary>
    /// Posts getAdBonus. When m_AdType is set, the request carries type, complete and source.
    /// Otherwise it carries source and complete, sends tracking events, and adds a rebate when one
    /// is stored. Source starts as "spin" when IfNotEnough is true and "chapter" otherwise. In
    /// every branch a ClickAdType of "1" to "4" then overrides it with chapter, scene, lvlup or
    /// task; for example, IfNotEnough true with ClickAdType "3" sends "lvlup".
    /// </summary>
    public void F_GetADCoins(bool IfNotEnough = false)
    {
        Hashtable rht = new Hashtable();
        NetManager.RequestCallbackStringTable rb = new NetManager.RequestCallbackStringTable(GetADCoins_CallBack);
        if (m_AdType != string.Empty)
        {
            rht.Add("type", m_AdType);
            // The complete value is passed through from SettingDB.AdPlayIsComplete as stored.
            rht.Add("complete", m_ControlMgr.m_DBMgr.m_SettingDB.AdPlayIsComplete);
            if (IfNotEnough)
            {
                rht.Add("source", "spin");
            }
            else
            {
                rht.Add("source", "chapter");
            }
            // These checks replace the key, not add it, so at most one source value is sent; any
            // other ClickAdType keeps the default.
            if (m_ControlMgr.m_PhoneHelper.ClickAdType == "1")
            {
                rht["source"] = "chapter";
            }
            if (m_ControlMgr.m_PhoneHelper.ClickAdType == "2")
            {
                rht["source"] = "scene";
            }
            if (m_ControlMgr.m_PhoneHelper.ClickAdType == "3")
            {
                rht["source"] = "lvlup";
            }
            if (m_ControlMgr.m_PhoneHelper.ClickAdType == "4")
            {
                rht["source"] = "task";
            }

            m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getAdBonus", rht, rb, false);
        }
        else
        {
            if (IfNotEnough)
            {
				rht.Add("source", "spin");
                rht.Add("complete", m_ControlMgr.m_DBMgr.m_SettingDB.AdPlayIsComplete);
                // The tracking events are sent only in the branch without an ad type.
                m_ControlMgr.m_PhoneHelper.GetEventTrack("vidoe_Coin_Scence_NoAlert_NotEn", "AD", "AD", 1);
                // The second tracking event fires only when AppNum is below GetAppNum().
                if (m_ControlMgr.m_PhoneHelper.AppNum < m_ControlMgr.m_PhoneHelper.GetAppNum())
                {
                    m_ControlMgr.m_PhoneHelper.GetEventTrack("vidoe_Down_Scence_NoAlert_NotEn", "AD", "AD", 1);
                }
				// The spin path uses V_Rebate and adds it only when non-empty; both sub-branches
				// then post the same action.
				if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Rebate != string.Empty)
				{
					rht.Add("rebate", m_ControlMgr.m_DBMgr.m_SettingDB.V_Rebate);

                    if (m_ControlMgr.m_PhoneHelper.ClickAdType == "1")
                    {
                        rht["source"] = "chapter";
                    }
                    if (m_ControlMgr.m_PhoneHelper.ClickAdType == "2")
                    {
                        rht["source"] = "scene";
                    }
                    if (m_ControlMgr.m_PhoneHelper.ClickAdType == "3")
                    {
                        rht["source"] = "lvlup";
                    }
                    if (m_ControlMgr.m_PhoneHelper.ClickAdType == "4")
                    {
                        rht["source"] = "task";
                    }

					m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getAdBonus", rht, rb, false);
				}
				else
				{
                    if (m_ControlMgr.m_PhoneHelper.ClickAdType == "1")
                    {
                        rht["source"] = "chapter";
                    }
                    if (m_ControlMgr.m_PhoneHelper.ClickAdType == "2")
                    {
                        rht["source"] = "scene";
                    }
                    if (m_ControlMgr.m_PhoneHelper.ClickAdType == "3")
                    {
                        rht["source"] = "lvlup";
                    }
                    if (m_ControlMgr.m_PhoneHelper.ClickAdType == "4")
                    {
                        rht["source"] = "task";
                    }
					m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getAdBonus", rht, rb, false);
				}
                
            }
            else
            {
                rht.Add("source", "chapter");
                rht.Add("complete", m_ControlMgr.m_DBMgr.m_SettingDB.AdPlayIsComplete);
                m_ControlMgr.m_PhoneHelper.GetEventTrack("vidoe_Coin_Scence_NoAlert_Scence", "AD", "AD", 1);
                if (m_ControlMgr.m_PhoneHelper.AppNum < m_ControlMgr.m_PhoneHelper.GetAppNum())
                {
                    m_ControlMgr.m_PhoneHelper.GetEventTrack("vidoe_Down_Scence_NoAlert_Scence", "AD", "AD", 1);
                }
                // The non-spin path uses V_ScenceRebate instead, under the same non-empty rule.
                if (m_ControlMgr.m_DBMgr.m_SettingDB.V_ScenceRebate != string.Empty)
                {
                    rht.Add("rebate", m_ControlMgr.m_DBMgr.m_SettingDB.V_ScenceRebate);
                    if (m_ControlMgr.m_PhoneHelper.ClickAdType == "1")
                    {
                        rht["source"] = "chapter";
                    }
                    if (m_ControlMgr.m_PhoneHelper.ClickAdType == "2")
                    {
                        rht["source"] = "scene";
                    }
                    if (m_ControlMgr.m_PhoneHelper.ClickAdType == "3")
                    {
                        rht["source"] = "lvlup";
                    }
                    if (m_ControlMgr.m_PhoneHelper.ClickAdType == "4")
                    {
                        rht["source"] = "task";
                    }
                    m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getAdBonus", rht, rb, false);
                }
                else
                {
                    if (m_ControlMgr.m_PhoneHelper.ClickAdType == "1")
                    {
                        rht["source"] = "chapter";
                    }
                    if (m_ControlMgr.m_PhoneHelper.ClickAdType == "2")
                    {
                        rht["source"] = "scene";
                    }
                    if (m_ControlMgr.m_PhoneHelper.ClickAdType == "3")
                    {
                        rht["source"] = "lvlup";
                    }
                    if (m_ControlMgr.m_PhoneHelper.ClickAdType == "4")
                    {
                        rht["source"] = "task";
                    }
                    m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getAdBonus", rht, rb, false);
                }
                
            }       
        }

    }
    /// <summary>
    /// The AdVideoEndAddCoin event is raised even when the reply has no root/ad node, and in that
    /// case m_AdCoins keeps its previous value.
    /// </summary>
    private void GetADCoins_CallBack(string xml)
    {
        Debuger.LogError("getAdBonus:" + xml);
        m_xmlDoc.LoadXml(xml);
        XmlNodeList resultNodes = m_xmlDoc.SelectNodes("root/ad");
        if (resultNodes != null)
        {
            if (resultNodes.Count > 0)
            {
                m_AdCoins = int.Parse(resultNodes[0].Attributes["bonus"].Value); 
            }
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.AdVideoEndAddCoin, null, null);
        }
    }





    /// <summary>
    /// Posts getAdBonusBag. With OnliShow the request sends action "0" and no type. Otherwise the
    /// type comes from adType, or from m_AdType when adType is empty, or is left out when both are
    /// empty. The rebate is V_Rebate for spin and V_ScenceRebate for chapter, added only when
    /// non-empty. ClickAdType overrides source exactly as in F_GetADCoins.
    /// </summary>
    public void F_GetADCoins2(bool OnliShow=false, string adType="",bool IfNotEnough=false)
    {
        Hashtable rht = new Hashtable();
        NetManager.RequestCallbackStringTable rb = new NetManager.RequestCallbackStringTable(GetADCoins_CallBack2);
        if (OnliShow)
        {
            if (IfNotEnough)
            {
                rht.Add("source", "spin");
                if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Rebate != string.Empty)
                {
                    rht.Add("rebate", m_ControlMgr.m_DBMgr.m_SettingDB.V_Rebate);
                }
            }
            else
            {
                rht.Add("source", "chapter");
                if (m_ControlMgr.m_DBMgr.m_SettingDB.V_ScenceRebate != string.Empty)
                {
                    rht.Add("rebate", m_ControlMgr.m_DBMgr.m_SettingDB.V_ScenceRebate);
                }
            }
            // Only the OnliShow path sends an action parameter.
            rht.Add("action", "0");
            if (m_ControlMgr.m_PhoneHelper.ClickAdType == "1")
            {
                rht["source"] = "chapter";
            }
            if (m_ControlMgr.m_PhoneHelper.ClickAdType == "2")
            {
                rht["source"] = "scene";
            }
            if (m_ControlMgr.m_PhoneHelper.ClickAdType == "3")
            {
                rht["source"] = "lvlup";
            }
            if (m_ControlMgr.m_PhoneHelper.ClickAdType == "4")
            {
                rht["source"] = "task";
            }
            m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getAdBonusBag", rht, rb, false);
            m_ControlMgr.m_PhoneHelper.GetEventTrack("vidoe_Coin_Bag_None_Alert", "AD", "AD", 1);
        }
        else
        {
            // An explicit adType argument takes precedence over the stored m_AdType.
            if (adType != string.Empty)
            {
                rht.Add("type", adType);
                if (IfNotEnough)
                {
                    rht.Add("source", "spin");
                    // Each typed path sends its own tracking event name, split by whether the spin
                    // or chapter source was chosen.
                    m_ControlMgr.m_PhoneHelper.GetEventTrack("vidoe_Coin_Bag_Kill_Alert_NotEn", "AD", "AD", 1);

                    if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Rebate != string.Empty)
                    {
                        rht.Add("rebate", m_ControlMgr.m_DBMgr.m_SettingDB.V_Rebate);
                    }

                }
                else
                {
                    rht.Add("source", "chapter");
                    if (m_ControlMgr.m_DBMgr.m_SettingDB.V_ScenceRebate != string.Empty)
                    {
                        rht.Add("rebate", m_ControlMgr.m_DBMgr.m_SettingDB.V_ScenceRebate);
                    }
                    m_ControlMgr.m_PhoneHelper.GetEventTrack("vidoe_Coin_Bag_Kill_Alert_Scence", "AD", "AD", 1);
                }
                if (m_ControlMgr.m_PhoneHelper.ClickAdType == "1")
                {
                    rht["source"] = "chapter";
                }
                if (m_ControlMgr.m_PhoneHelper.ClickAdType == "2")
                {
                    rht["source"] = "scene";
                }
                if (m_ControlMgr.m_PhoneHelper.ClickAdType == "3")
                {
                    rht["source"] = "lvlup";
                }
                if (m_ControlMgr.m_PhoneHelper.ClickAdType == "4")
                {
                    rht["source"] = "task";
                }
                m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getAdBonusBag", rht, rb, false);
            }
            else
            {
                if (m_AdType != string.Empty)
                {
                    rht.Add("type", m_AdType);
                    if (IfNotEnough)
                    {
                        rht.Add("source", "spin");
                        m_ControlMgr.m_PhoneHelper.GetEventTrack("vidoe_Coin_Bag_OneMin_Alert_NotEn", "AD", "AD", 1);
                        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Rebate != string.Empty)
                        {
                            rht.Add("rebate", m_ControlMgr.m_DBMgr.m_SettingDB.V_Rebate);
                        }
                    }
                    else
                    {
                        rht.Add("source", "chapter");
                        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_ScenceRebate != string.Empty)
                        {
                            rht.Add("rebate", m_ControlMgr.m_DBMgr.m_SettingDB.V_ScenceRebate);
                        }
                        m_ControlMgr.m_PhoneHelper.GetEventTrack("vidoe_Coin_Bag_OneMin_Alert_Scence", "AD", "AD", 1);
                    }
                    if (m_ControlMgr.m_PhoneHelper.ClickAdType == "1")
                    {
                        rht["source"] = "chapter";
                    }
                    if (m_ControlMgr.m_PhoneHelper.ClickAdType == "2")
                    {
                        rht["source"] = "scene";
                    }
                    if (m_ControlMgr.m_PhoneHelper.ClickAdType == "3")
                    {
                        rht["source"] = "lvlup";
                    }
                    if (m_ControlMgr.m_PhoneHelper.ClickAdType == "4")
                    {
                        rht["source"] = "task";
                    }
                    m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getAdBonusBag", rht, rb, false);
                }
                else
                {
                    // With no type from either source, no tracking event is sent, and only the
                    // rebate and source parameters vary.
                    if (IfNotEnough)
                    {
                        rht.Add("source", "spin");
                        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Rebate != string.Empty)
                        {
                            rht.Add("rebate", m_ControlMgr.m_DBMgr.m_SettingDB.V_Rebate);
                            if (m_ControlMgr.m_PhoneHelper.ClickAdType == "1")
                            {
                                rht["source"] = "chapter";
                            }
                            if (m_ControlMgr.m_PhoneHelper.ClickAdType == "2")
                            {
                                rht["source"] = "scene";
                            }
                            if (m_ControlMgr.m_PhoneHelper.ClickAdType == "3")
                            {
                                rht["source"] = "lvlup";
                            }
                            if (m_ControlMgr.m_PhoneHelper.ClickAdType == "4")
                            {
                                rht["source"] = "task";
                            }
                            m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getAdBonusBag", rht, rb, false);
                        }
                        else
                        {
                            if (m_ControlMgr.m_PhoneHelper.ClickAdType == "1")
                            {
                                rht["source"] = "chapter";
                            }
                            if (m_ControlMgr.m_PhoneHelper.ClickAdType == "2")
                            {
                                rht["source"] = "scene";
                            }
                            if (m_ControlMgr.m_PhoneHelper.ClickAdType == "3")
                            {
                                rht["source"] = "lvlup";
                            }
                            if (m_ControlMgr.m_PhoneHelper.ClickAdType == "4")
                            {
                                rht["source"] = "task";
                            }
                            m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getAdBonusBag", rht, rb, false);
                        }  
                    }
                    else
                    {
                        rht.Add("source", "chapter");
                        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_ScenceRebate != string.Empty)
                        {
                            rht.Add("rebate", m_ControlMgr.m_DBMgr.m_SettingDB.V_ScenceRebate);
                            if (m_ControlMgr.m_PhoneHelper.ClickAdType == "1")
                            {
                                rht["source"] = "chapter";
                            }
                            if (m_ControlMgr.m_PhoneHelper.ClickAdType == "2")
                            {
                                rht["source"] = "scene";
                            }
                            if (m_ControlMgr.m_PhoneHelper.ClickAdType == "3")
                            {
                                rht["source"] = "lvlup";
                            }
                            if (m_ControlMgr.m_PhoneHelper.ClickAdType == "4")
                            {
                                rht["source"] = "task";
                            }
                            m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getAdBonusBag", rht, rb, false);
                        }
                        else
                        {
                            if (m_ControlMgr.m_PhoneHelper.ClickAdType == "1")
                            {
                                rht["source"] = "chapter";
                            }
                            if (m_ControlMgr.m_PhoneHelper.ClickAdType == "2")
                            {
                                rht["source"] = "scene";
                            }
                            if (m_ControlMgr.m_PhoneHelper.ClickAdType == "3")
                            {
                                rht["source"] = "lvlup";
                            }
                            if (m_ControlMgr.m_PhoneHelper.ClickAdType == "4")
                            {
                                rht["source"] = "task";
                            }
                            m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getAdBonusBag", rht, rb, false);
                        }
                    }
                }
            }         
        }
    }
    private void GetADCoins_CallBack2(string xml)
    {
    }
}
