/*
 * Drives the Facebook SDK for init, login, feed sharing, like checks, the invitable-friend list
 * and the profile fetch, and writes the results into the database objects under m_ControlMgr or
 * raises game events. Init, nickname and friend requests each set a start flag and reset a
 * counter. Update then adds frame time to those counters, and once m_FBTimeOut is reached it
 * clears the flag and reports failure. The nickname and friend callbacks check their flag first,
 * so a reply that comes after the timeout is dropped. F_SendFeed stores m_IfFeedBonus and
 * m_ReturnType, and SendFeedCallback reads them back when the share returns.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;
using System;

public class FBHelper : ViewBase
{
	// 初始化成功标志
	public bool V_IsInitSuccess;
	/// <summary>
	/// Seconds since FB_GetUserFriend started. It only advances while m_StartFriend is set.
	/// </summary>
	private float m_FriendCount;       
    private bool m_StartInit;      //开始Init
	private bool m_StartNick;      //开始获取昵称
	private bool m_StartFriend;    //开始获取好友
	private float m_InitCount;
	private float m_NickCount;
	/// <summary>
	/// Timeout in seconds for init, nickname and friend requests; each is timed by its own
	/// counter (m_InitCount, m_NickCount, m_FriendCount).
	/// </summary>
	private float m_FBTimeOut=5;
	/// <summary>
	/// Called with an empty string both on completion, when V_IsInitSuccess is true, and on
	/// timeout, when it is false. The receiver must read V_IsInitSuccess to tell the two apart.
	/// </summary>
	private NetManager.RequestCallbackStringTable InitCompleteCallBack;

	//初始化,并启动其他SDK功能在此方法
	public void FB_CallFBInit(NetManager.RequestCallbackStringTable CompleteCallBack)
	{
		InitCompleteCallBack = CompleteCallBack;
		// The timer starts before Init, so a completion stops it whenever it arrives.
		m_InitCount = 0;
		m_StartInit=true;
		// Any exception from FB.Init is swallowed. m_StartInit stays set, so CheckInitIsTimeOut
		// still reports failure through the callback once m_FBTimeOut passes.
		try
		{
			if (!FB.IsInitialized)
			{
				FB.Init(this.OnInitComplete, this.OnHideUnity);
			}
			else
			{
				// When the SDK is already initialized, completion and the callback run
				// synchronously, before this method returns.
				OnInitComplete();
			}
		}
		catch
		{
			
		}
	}
	
	/// <summary>
	/// Unlike the nickname and friend callbacks, this one does not test its start flag, so it runs
	/// the callback even after the timeout has already done so.
	/// </summary>
	private void OnInitComplete()
	{
        Debug.Log("初始化fb完成,用户是否登录：" + FB.IsLoggedIn);
		m_StartInit=false;
		V_IsInitSuccess=true;
		if (InitCompleteCallBack != null)
		{
			InitCompleteCallBack(string.Empty);
		}
	}
	/// <summary>
	/// Clearing m_StartInit here stops the timeout check. No callback is made from this path and
	/// V_IsInitSuccess is left as it was.
	/// </summary>
	private void OnHideUnity(bool isGameShown)
	{
		//没也初始化成功
		m_StartInit=false;
	}
	// Update is called once per frame
	void Update () 
	{
		// Each check runs its own counter, so overlapping requests each get the full timeout.
		CheckInitIsTimeOut();
		CheckNickIsTimeOut();
		CheckFriendIsTimeOut();
	}
	//检查初始化是否超时
	private void CheckInitIsTimeOut()
	{
		if (m_StartInit)
		{
			 m_InitCount+=Time.deltaTime;
			 // With m_FBTimeOut at 5 and 60 frames per second, about 300 frames (5 / 0.0167) pass
			 // before this branch fires.
			 if(m_InitCount>=m_FBTimeOut)
			 {
				// The counter is also reset whenever a new init starts.
				m_InitCount = 0;
				m_StartInit=false;
				V_IsInitSuccess=false;
				if (InitCompleteCallBack != null)
				{
					InitCompleteCallBack(string.Empty);
				}
			 }
		}
	}
	
	//fb登录
	public void FB_CallFBLogin(NetManager.RequestCallbackStringTable CompleteCallBack = null)
	{
		// canReLoad is set false before the dialog opens, and nothing in this class sets it back.
		m_ControlMgr.m_PhoneHelper.canReLoad=false;
		// A null callback selects the account-binding path in IfIsLogin. A non-null callback only
		// receives an empty string.
		LoginCompleteCallBack=CompleteCallBack;
		FB.Login("email,publish_actions", this.LoginCallback);
	}

	private NetManager.RequestCallbackStringTable LoginCompleteCallBack;
	//登录回调
	void LoginCallback(FBResult result)
	{
		// Only result.Error is tested. A result without an error goes to IfIsLogin, which does
		// nothing unless FB.IsLoggedIn is true and UserId is non-empty.
		if (result.Error == null)
		{
			IfIsLogin();
		}
		else
		{
			Debug.Log("登录回调后错误，错误信息为："+result.Error +"\n");
		}
	}
	//判断是否登录
	private void IfIsLogin()
	{
		if (FB.IsLoggedIn && FB.UserId!=string.Empty)
		{
			Debug.Log("登录成功，获得玩家信息");
			// Without a callback, the code binds the Facebook id into the settings and level data,
			// resets the saved next level to "1", clears the loaded resource packs and switches to
			// the UserLogin scene. The data is stored before the scene change so that the new
			// scene sees it.
			if (LoginCompleteCallBack == null)
			{
				//绑定facebook账户,存档相关信息
				m_ControlMgr.m_DBMgr.m_SettingDB.F_FBUserLogin(true, FB.UserId);
				m_ControlMgr.m_DBMgr.m_LvDB.V_FBAccount = FB.UserId;
				m_ControlMgr.m_DBMgr.m_LvDB.V_IsFbLogin = true;
				//重置第一关的进度
				m_ControlMgr.m_DBMgr.m_SettingDB.F_SaveNextLevel ("1");
				m_ControlMgr.m_ResHelper.F_CleanAllLoadResPack();
				m_ControlMgr.m_DBMgr.F_ChangeScence("UserLogin", false, true, false, false);
				
			}
			else
			{
				LoginCompleteCallBack(string.Empty);
			}
		}
	}

	/// <summary>
	/// Sent with EndShare in SendFeedCallback. It is never reset, so a Same5 share or a LevelUp
	/// share from the shop reports whatever the previous share left, which is 0 on the first share.
	/// </summary>
	private int m_ReturnType;
	/// <summary>
	/// Read in SendFeedCallback: only a successful share with this flag set asks the web helper for
	/// the share bonus.
	/// </summary>
	private bool m_IfFeedBonus;
	// 调用fb发送信息
	public void F_SendFeed(EM_ShareStyle style,bool IfShop,bool ifFeedBonus)
	{
		m_ControlMgr.m_PhoneHelper.canReLoad=false;
		Debug.Log("F_SendFeed");
		m_IfFeedBonus=ifFeedBonus;
		string caption=string.Empty;
		string descript=string.Empty;
		string name=string.Empty;
		// The picture file name depends on FeedPicIndex: 0 selects feedicon.png and any other
		// value N selects feedicon N .png, so the default of 1 gives feedicon1.png.
		string link="http://cdn.example/fbimgs/" +m_ControlMgr.m_PhoneHelper.m_CheckVerId +"/feedicon.png";
		if (FeedPicIndex!=0) {
			link="http://cdn.example/fbimgs/" +m_ControlMgr.m_PhoneHelper.m_CheckVerId +"/feedicon"+FeedPicIndex.ToString()+".png";
		}
		// 初始化分享数据
		string UserName = m_ControlMgr.m_DBMgr.m_LvDB.V_UserNickName;
		string level = m_ControlMgr.m_DBMgr.m_LvDB.V_Level.ToString();
		// The "n0" format adds group separators and drops decimals, e.g. 1234567 becomes 1,234,567
		// under an en-US culture.
		string coins = m_ControlMgr.m_DBMgr.m_slotsDB.V_LastWin.ToString("n0");
		string raceReward = string.Empty;
		string raceRank=string.Empty;
		string gameName=m_ControlMgr.m_PhoneHelper.m_GameName;
		// Each case fills caption, descript and name from localized strings by id. A style with no
		// case leaves all three empty, but the feed is still posted.
		switch (style)
		{
		case EM_ShareStyle.LevelUp:
             caption = m_ControlMgr.m_DBMgr.F_GetStrById(40003);
			 // In the format strings, placeholder {0} is the user name, {1} is the level and {2}
			 // is the game name.
			 descript = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(40004),UserName,level,gameName);
			 name = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(40005),UserName,level,gameName);
			 if(!IfShop)
			 {
			 	m_ReturnType =1;
			 }
			break;

		case EM_ShareStyle.Same5:
			caption = m_ControlMgr.m_DBMgr.F_GetStrById(40000);
		    descript = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(40001),UserName,coins,gameName);
		    name = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(40002),UserName,gameName);
			break;

		case EM_ShareStyle.WinRace:
			raceReward = m_ControlMgr.m_DBMgr.m_RaceDB.V_GetRaceEndInfo.Reward;
		    raceRank =  m_ControlMgr.m_DBMgr.m_RaceDB.V_GetRaceEndInfo.Rank.ToString();
			caption = m_ControlMgr.m_DBMgr.F_GetStrById(40006);
		    descript = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(40007),UserName,raceReward,raceRank,gameName);
		    name = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(40008),UserName,raceReward,gameName);
			//分享比赛胜利
			if (IfShop) {
				m_ReturnType = 3;
			}
			else{
				m_ReturnType = 4;
			}
			break;
		}	
		// The tc parameter appends DateTime.Now.Ticks, so the shared address differs on each call.
		FB.Feed(string.Empty,m_ControlMgr.m_PhoneHelper.m_FeedAdd+"&tc="+System.DateTime.Now.Ticks, caption, descript, name, link, string.Empty, string.Empty, string.Empty, string.Empty, null, this.SendFeedCallback);
		// This is logged as soon as FB.Feed returns, before SendFeedCallback runs, so it does not
		// show that the share succeeded.
		Debuger.Log("FB分享分享成功~~~~"+link);
	
		
	}
	// 分享回调
	void SendFeedCallback(FBResult result)
	{
		if (result.Error == null)
		{
			// A result without Error is parsed as JSON. A cancelled key or an error key marks a
			// failed share, and anything else counts as success.
			LitJson.JsonData ss= LitJson.JsonMapper.ToObject(result.Text);
			if (ss.Keys.Contains("cancelled"))
			{
				Debug.Log("分享取消，错误信息为："+ss["cancelled"]+"\n");
			}
			else if (ss.Keys.Contains("error"))
			{
				Debug.Log("分享错误，错误信息为："+ss["error"]+"\n");
			}
			else
			{
				Debug.Log("feed 成功，返回id为"+result.Text);
				if(m_IfFeedBonus){
					NetManager.RequestCallbackStringTable callback = new NetManager.RequestCallbackStringTable(FbShare_CallBack);
					m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getFBShare", null, callback, false);
				}
			}
		}
		else
		{
			Debug.Log("分享错误，错误信息为："+result.Error +"\n");
		}
		// EndShare is sent on every path, including cancel and error, with m_ReturnType as its
		// string argument.
		m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.EndShare,m_ReturnType+"",null);
	}


	public class picture{
		public string is_silhouette;
		public string url;
	}
	
	public class invitable_friends{
		public string id;
		public string name;
		public picture data;
	}
	private XmlDocument m_xmlDoc = new XmlDocument();
	/// <summary>
	/// Expects a root/result element with a numeric flag attribute. Flag 1 means success and any
	/// other number means failure. A missing flag attribute or a non-numeric flag makes int.Parse
	/// throw.
	/// </summary>
	private void FbShare_CallBack(string xml)
	{
		// With XmlResolver null, LoadXml does not fetch external DTDs or entities.
		m_xmlDoc.XmlResolver = null;
		m_xmlDoc.LoadXml(xml);
		XmlNode node = m_xmlDoc.SelectSingleNode("root/result");
		if (node != null)
		{
			XmlAttributeCollection attrs = node.Attributes;
			int flag = int.Parse(attrs["flag"].Value);
			if (flag == 1)
			{
				Debug.Log("上传成就成功");
			}
			else
			{
				Debug.Log("上传成就失败");
			}
		}
		else
		{
			Debug.Log("上传成就失败");
		}
		
	}






	//--------------检查是否喜欢---------------
	public void F_CheckIsLike()
	{
		FB.API("me/likes", Facebook.HttpMethod.GET, SeachLikeCallback, null);		
		// The tracking call is sent right after the request starts, whatever the request's
		// outcome.
		m_ControlMgr.m_PhoneHelper.GetSocialTrack("fb","like","socil_invite");
	}
	//检查喜欢回调
	void SeachLikeCallback(FBResult result)
	{
		if (result.Error == null)
		{
			CheckIsLike(result.Text);
		}
		else
		{
			Debug.Log("登录回调后错误，错误信息为："+result.Error +"\n");
		}

	}
	//搜索喜欢的的游戏
	private void CheckIsLike(string json)
	{
		// Expects {data:[{name:...}]}. Each name has its spaces removed and is lowercased, e.g.
		// "My Game" becomes "mygame", then it is compared with m_GameName, which is only
		// lowercased. Every match calls F_GetUserFBLikeBonus, so repeated entries request the
		// bonus more than once. Without a data key the list stays empty and nothing is requested.
		Dictionary<string ,object> dic= (Dictionary<string, object>)Facebook.MiniJSON.Json.Deserialize(json);
	    object obj;
		List<object> list = new List<object>();
		if (dic.TryGetValue("data", out obj))
		{
			list=(List<object>)obj;
		}
        String tmpname=string.Empty;
        string mGameName = m_ControlMgr.m_PhoneHelper.m_GameName.ToLower();
        for (int i=0;i<list.Count;i++)
        {
            dic = (Dictionary<string, object>)list[i];
            tmpname = (string)dic["name"];
            tmpname = tmpname.Replace(" ", string.Empty);
            tmpname = tmpname.ToLower();
            if(tmpname==mGameName){
                Debug.Log("发现已经like,发送请求增加金币");
                m_ControlMgr.m_DBMgr.m_LvDB.F_GetUserFBLikeBonus();
            }
        }
	}
	#region 获取FB好友信息
	/// <summary>
	/// 获取好友信息
	/// </summary>
	private void Invite_Callback(FBResult result)
	{
		Debug.LogError ("Friend_Callback");
		// Once the timeout clears m_StartFriend and sends GetFBFriendNotOK, a late reply is
		// dropped here.
		if(m_StartFriend)
		{
			m_StartFriend=false;
			if (result.Error != null)
			{
				Debug.Log("收到好友信息返回错误信息："+result.Error);
				m_ControlMgr.m_DBMgr.m_LvDB.V_Friend = null;
				m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.GetFBFriendNotOK, null, null);
			}
			else
			{
				Debug.Log("收到好友信息返回信息："+result.Text);
				// An empty dictionary from InviteJson raises GetFBFriendNotOK, the same event as
				// an error.
				m_ControlMgr.m_DBMgr.m_LvDB.V_Friend = InviteJson(result.Text);
				Debug.Log("玩家好友数量为："+m_ControlMgr.m_DBMgr.m_LvDB.V_Friend.Count);
				//获取好友成功，向web传送好友信息
				if (m_ControlMgr.m_DBMgr.m_LvDB.V_Friend.Count>0 )
				{
					m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.GetFBFriendOK, null, null);
				}
				else
				{
					m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.GetFBFriendNotOK, null, null);
				}
			}
		}
	}
	/// <summary>
	/// Reads invitable_friends.data and maps each friend id to a two-item list: the name at index 0
	/// and picture.data.url at index 1. A missing key inside an entry throws KeyNotFoundException,
	/// and a repeated id throws from Dictionary.Add.
	/// </summary>
	private Dictionary<string,List<string>> InviteJson(string json)
	{
		Dictionary<string,List<string>> mDic = new Dictionary<string,List<string>>();
		string key = string.Empty;
		string val0 = string.Empty;
		string val1 = string.Empty;
		Dictionary<string ,object> dic;	
		dic= (Dictionary<string, object>)Facebook.MiniJSON.Json.Deserialize(json);
	    object obj;
		List<object> list = new List<object>();
		if (dic.TryGetValue("invitable_friends", out obj))
		{
			Debug.LogError("第一次输出：");
			list=(List<object>)((Dictionary<string, object>)obj)["data"];
		}
		Debug.LogError("NUM:"+list.Count);
		for(int i=0;i<list.Count;++i)
		{
			List<string> tmpList= new List<string>();
			dic =  (Dictionary<string, object>)list[i];
			key=(string)dic["id"];
			val0=(string)dic["name"];
			tmpList.Add(val0);
			dic = (Dictionary<string, object>)dic["picture"];
			dic = (Dictionary<string, object>)dic["data"];
			val1 = (string)dic["url"];
			tmpList.Add(val1);
			mDic.Add(key,tmpList);
		}
		return mDic;
	}
	#endregion

	#region 获取FB用户昵称
	/// <summary>
	/// 获取fb昵称
	/// </summary>
	/// <param name="CompleteCallBack"></param>
	public void FB_GetUserNickNameAndFriend(NetManager.RequestCallbackStringTable CompleteCallBack)
	{
		// The counter is reset so that each call gets the full m_FBTimeOut from the moment it is
		// made.
		m_NickCount = 0;
		m_StartNick=true;
		NickNameCompleteCallBack=CompleteCallBack;
		FB.API("me?fields=id,cover,name,first_name,last_name,age_range,link,gender,locale,picture,timezone,updated_time,verified,email", Facebook.HttpMethod.GET, JustMe_Callback, null);
	}
	
	public void FB_GetUserFriend()
	{
		Debug.LogError("FB_GetUserFriend");
		m_FriendCount = 0;
		m_StartFriend=true;
		FB.API("me?fields=invitable_friends", Facebook.HttpMethod.GET, Invite_Callback, null);
	}


	private NetManager.RequestCallbackStringTable NickNameCompleteCallBack;

	/// <summary>
	/// On error, the saved V_FBNickName is restored and the head image address is cleared. On
	/// success, the first word of the name is stored, or "0" when NickNameJSON returns null, and
	/// then saved back to settings.
	/// </summary>
	private void JustMe_Callback(FBResult result)
	{
		if(!m_StartNick)
		{
			return;
		}
		m_StartNick=false;
		if (result.Error != null)
		{
			Debug.Log("收到个人信息返回错误信息："+result.Error);
			m_ControlMgr.m_DBMgr.m_LvDB.V_UserNickName =  m_ControlMgr.m_DBMgr.m_SettingDB.V_FBNickName;
			m_ControlMgr.m_DBMgr.m_LvDB.V_FBHeadImgAddress=string.Empty;
		}
		else
		{
			Debug.Log("收到个人信息返回信息："+result.Text);
			Dictionary<string,string> newDic = NickNameJSON(result.Text);
			if(newDic!=null)
			{
				m_ControlMgr.m_DBMgr.m_LvDB.V_UserNickName = newDic["name"];
			}
			else
			{
				m_ControlMgr.m_DBMgr.m_LvDB.V_UserNickName = "0";
			}
             //保存昵称
             m_ControlMgr.m_DBMgr.m_SettingDB.V_FBNickName=m_ControlMgr.m_DBMgr.m_LvDB.V_UserNickName;
		    // V_FBHeadImgAddress receives the whole response text, not just a picture address.
		    m_ControlMgr.m_DBMgr.m_LvDB.V_FBHeadImgAddress= result.Text;
		}

		if(NickNameCompleteCallBack!=null)
		{
			// Called on success and on failure; replies that arrive after a timeout are ignored.
			NickNameCompleteCallBack(string.Empty);
		}
	}
	
	private void Friend_Callback(FBResult result)
	{
		Debug.LogError("Friend_Callback");
		if(m_StartFriend)
		{
			m_StartFriend=false;
			if (result.Error != null)
			{
				Debug.Log("收到好友信息返回错误信息："+result.Error);
				m_ControlMgr.m_DBMgr.m_LvDB.V_Friend = null;
				m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.GetFBFriendNotOK, null, null);
			}
			else
			{
				Debug.Log("收到好友信息返回信息："+result.Text);
				Debug.Log("玩家好友数量为："+m_ControlMgr.m_DBMgr.m_LvDB.V_Friend.Count);
				//获取好友成功，向web传送好友信息
				if (m_ControlMgr.m_DBMgr.m_LvDB.V_Friend.Count>0 )
				{
					m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.GetFBFriendOK, null, null);
				}
				else
				{
					m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.GetFBFriendNotOK, null, null);
				}
			}
		}
	}
	private Dictionary<string,string> FriendJson(string json)
	{
		Dictionary<string ,object> dic= (Dictionary<string, object>)Facebook.MiniJSON.Json.Deserialize(json);
	    object obj;
		List<object> list = new List<object>();
		if (dic.TryGetValue("friends", out obj))
		{
			list=(List<object>)((Dictionary<string, object>)obj)["data"];
		}
		Dictionary<string,string> mDic = new Dictionary<string,string>();
		string key = string.Empty;
		string val = string.Empty;
		for(int i=0;i<list.Count;++i)
		{
			dic = (Dictionary<string, object>)list[i];
			key=(string)dic["id"];
			val=(string)dic["first_name"];
			Debug.LogError(key);
			Debug.LogError(val);
			mDic.Add(key,val);
		}
		return mDic;
	}
	#endregion
	#region 获取头像
	// 获取FB用户头像
	public void FB_GetUserHeadPic(string FBId,int size,NetManager.RequestCallbackStringTable CompleteCallBack)
	{
		// size is used for both width and height. For example, id 42 and size 50 go through
		// GetPictureURL to give /42/picture?g&width=50&height=50.
		string requestAdd=GetPictureURL(FBId,size,size,null);
		FB.API(requestAdd, Facebook.HttpMethod.GET, this.Picture_Callback, null);
	}
	// 获取头像回调
	private void Picture_Callback(FBResult result)
	{
		if (result.Error != null)
		{
			Debug.LogError("头像获取失败，错误信息为："+result.Error);
		}
		else
		{
			Debug.Log("头像加载完成");
		}
	}
	/// <summary>
	/// /v2.0/{facebook-id}/picture?width={width-in-pixels}&height={height-in-pixels}&type={type}
	/// </summary>
	private string GetPictureURL(string facebookID, int? width = null, int? height = null, string type = null)
	{
		// Each non-null argument adds an &key=value pair. With no width, height or type the query
		// stays empty and the bare /{id}/picture path is returned.
		string url = string.Format("/{0}/picture", facebookID);	 
		string query = width != null ? "&width=" + width.ToString() : string.Empty;
		query += height != null ? "&height=" + height.ToString() : string.Empty;
		query += type != null ? "&type=" + type : string.Empty;
		if(query!=string.Empty)
		{
			url=url+"?g"+query;
		}
		return url;
	}
	#endregion
	#region json解析
	// 昵称解析
	private Dictionary<string ,string> NickNameJSON(string response)
	{
		// Returns a one-entry dictionary whose name key holds the first space-separated word of
		// the trimmed name, e.g. "  Ann Lee " gives "Ann". It returns null when name is missing or
		// empty after trimming.
		Dictionary<string,object> dict = Facebook.MiniJSON.Json.Deserialize(response) as Dictionary<string,object>;
		Dictionary<string,string> adfind = new Dictionary<string, string>();
		object name;
		if (dict.TryGetValue("name", out name))
		{
			string[] newStr = ((string)name).Trim().Split(' ');
			if(newStr[0]==string.Empty)
			{
				return null;
			}
			adfind["name"] = newStr[0];
			return adfind;
		}
		return null;
	}
	#endregion


	// 昵称-检查请求超时
	private void CheckNickIsTimeOut()
	{
		// On timeout the callback gets an empty string and V_UserNickName is left unchanged. The
		// error path in JustMe_Callback instead restores the saved nickname.
		if (m_StartNick)
		{
			m_NickCount+=Time.deltaTime;
			if(m_NickCount>=m_FBTimeOut)
			{
				m_NickCount = 0;
				m_StartNick=false;
				if(NickNameCompleteCallBack!=null)
				{
					NickNameCompleteCallBack("");
				}
			}
		}
	}
	// 好友-检查请求超时
	private void CheckFriendIsTimeOut()
	{
		// On timeout, GetFBFriendNotOK is raised and V_Friend is left as it was. The error path in
		// Invite_Callback instead sets V_Friend to null.
		if (m_StartFriend)
		{
			m_FriendCount+=Time.deltaTime;
			if(m_FriendCount>=m_FBTimeOut)
			{
				m_FriendCount = 0;				
				m_StartFriend=false;
				m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.GetFBFriendNotOK, null, null);
			}
		}
	}

	/// <summary>
	/// Read by F_SendFeed to pick the picture file. 0 selects the unnumbered file.
	/// </summary>
	public int FeedPicIndex = 1;
}
