/*
 * Connects the slot game's Unity side to native Android classes, the Facebook SDK, Unity Ads and
 * the game server. Start reads class names, the billing key and version numbers from the string
 * table in m_ControlMgr.m_DBMgr. The Java wrappers are built lazily from those names, so Start has
 * to run before any native call. F_CheckNewVersion posts the start-up request, and
 * NewVersion_CallBack parses the XML reply: it may redirect, sets the server URLs and passes each
 * section to the matching DB object. BuyItemInfo_CallBack reads a JSON purchase result and matches
 * it against the pid and type that F_BuyItem stored, while a one-second coroutine and Update drive
 * the timers and the periodic reload, gated by canReLoad.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using System;
using System.Text;
using Facebook;
using Facebook.MiniJSON;
using LitJson;
using System.Security.Cryptography;
using System.IO;
using System.Globalization;
using UnityEngine.Advertisements;

/// <summary>
/// m_ControlMgr is not declared here, so it comes from ViewBase. Every manager, DB and alert
/// reached below goes through that reference.
/// </summary>
public class PhoneHelper : ViewBase {
	/// <summary>
	/// GoogleAnalytics类
	/// </summary>
	private AndroidJavaClass m_javaGoogleAnaly;
	/// <summary>
	/// 控制各Slot所属的类
	/// </summary>
	private AndroidJavaClass m_javaC;
	/// <summary>
	/// 支付Unity
	/// </summary>
	private AndroidJavaObject m_PayJaveObj;

	/// <summary>
	/// 支付新类，初始化时为空
	/// </summary>
	private AndroidJavaClass m_NewJaveObj;

	/// <summary>
	/// Prefab for a waiting indicator. F_SendEmail instantiates it under this object while the
	/// debug log is sent, and SendEmailJar destroys it.
	/// </summary>
	public GameObject WaitForObj;

	public string AdminTestValue;

	public bool m_IsCheckFrist = true;
	public bool m_IsCheckFrist2 = true;

	/// <summary>
	/// Update sets this to true when a periodic reload fires. From then on, each frame with a
	/// ScenceView present runs an activity check; nothing in this class sets it back to false.
	/// </summary>
	public bool reLoadOK;

	/// <summary>
	/// Both defaults are overwritten in Start from string ids 50009 and 50012. m_gameVer is
	/// compared with the server's version number, and both values appear in the support email
	/// title.
	/// </summary>
	private float m_gameVer = 1.2f;
	private float m_gameVerSetting = 1.2f;
	private string m_gamePlatform = "Google";
	///游戏更新安装地址
	private string m_serverUrl = string.Empty;
	///设备UUID
	private string m_UUID = string.Empty;
	///手机底层Class
	private string AndroidSlotUitlsClass = string.Empty;
	///支付底层class
	private string AndroidBillingClass = string.Empty;
	///GooglePlayClass
	private string AndroidGoogleAnalyClass=string.Empty;

	/// <summary>
	/// Class name behind findJavaNewClass, read in Start from string id 50015.
	/// </summary>
	private string AndroidGNewClass=string.Empty;

	public string m_FeedAdd = string.Empty;
	public string m_GooglePlayAdd = string.Empty;
	public string m_FBHomeAdd = string.Empty;
	public string m_FBLikeAdd = string.Empty;

	public string m_GameName=string.Empty;
	public string m_UpdateMsg = string.Empty;
	public string m_UpdateUrl = string.Empty;
	public string m_Desc = string.Empty;

	private string m_EmailAdd = "support@slots.example";

    /// <summary>
    /// vungle广告
    /// </summary>
	public string VungleAppID = string.Empty;

	/// <summary>
	/// Stored under the PlayerPrefs key "HasPlayAd" just before StartADPlay shows a native ad.
	/// </summary>
	public string ClickAdType="0";

	//unity

	public String gameId="YOUR_UNITY_ADS_GAME_ID";

	/// <summary>
	/// Zone that Advertisement.IsReady and Advertisement.Show use when m_IfVungle is 0.
	/// </summary>
	public String zoneId="rewardedVideo";

	/// <summary>
	/// Passed to the native "show" call. The value "daily" makes onAdEnd_CallBack report
	/// CLOSE_DAILYFINISHED, and both ad-end callbacks reset it to "poor".
	/// </summary>
	public string PlacementId = "poor";

	public string IsADMall = "false";
	public string IsADMail = "false";
	public string IsADlvlup = "false";
	public string IsADgame = "false";

	///检查更新地址
	private string m_CheckVerAdd = "http://game.example/slot/loading2";
	/// <summary>
	/// Start replaces this with string id 50000, and a redirect in NewVersion_CallBack replaces it
	/// with the server's gameid. F_GetUUID puts it in front of the device id.
	/// </summary>
	public string m_CheckVerId = "21345";
	///支付公共密钥
	private string m_PublicKey = string.Empty;
	/// <summary>
	/// 维护文字
	/// </summary>
	private string m_maintainText = string.Empty;
	/// <summary>
	/// 维护标题
	/// </summary>
	private string m_manitainBtn = string.Empty;


	///现有的商品42ID
	private string m_NowPidId = string.Empty;

	public string GoogleNum = string.Empty;
	public string GoogleFileNum = string.Empty;
	public int m_Theme=0;
	
	
	public bool OnlyClickMission=false;
	public bool AutoCheckMission = true;
	public bool HasMissionInfo=false;
	public bool HasCheckMission=false;
	public bool HasCheckActivity=false;
	public bool HasCheckAd = false;
	

	/// <summary>
	/// Filled from the second, third and fourth '_'-separated parts of the advertiser attribute in
	/// NewVersion_CallBack.
	/// </summary>
	public string[] VunglePlacements;


	private bool m_enableTestMode;


	/// <summary>
	/// Time stamp for the reload check in Update. Update resets it on every frame, and
	/// BuyItemInfo_CallBack resets it as well.
	/// </summary>
	private DateTime m_TimeOutReloadGo = new DateTime();
	/// <summary>
	/// Update reloads only while this is true. Opening a URL, buying and the native show calls set
	/// it to false, and OnApplicationPause sets it to true again when the app resumes.
	/// </summary>
	public bool canReLoad=true;
	/// <summary>
	/// Picks the ad path in CheckAd and StartADPlay: 0 uses Unity Ads, 1 uses the native class, 2
	/// has no readiness check. InitUnity, InitVungle and InitApplovin set it.
	/// </summary>
	private int m_IfVungle=0;

	/// <summary>
	/// Saved by CheckAd so that onAdUnavailable_CallBack can choose its tracking label.
	/// </summary>
	public bool m_IfNotEnough=false;

	public float MissionBoxSliderValue=0;
	public int HasEnterGame=0;
	public string CheckVerAdd=string.Empty;

	private int m_DescType=0;

	public string FacebookBonusBid=string.Empty;

	public bool IfFacebookBonus;

	public float AllPlayTime=0;
	public int AllSpinNum=0;
	public long AllSpinWin=0;
	public long AllSpinBet=0;

	/// <summary>
	/// Parameters kept between WaitForRandomActiveInfoBox and the delayed StartRandomActiveInfoBox,
	/// which sets it to null afterwards.
	/// </summary>
	private Hashtable waitPar = new Hashtable();

	/// <summary>
	/// Start time in DateTime ticks (100 ns each), set in Start and used by GetTimingTrackQuit.
	/// </summary>
	private long m_StartTime=0;//记录开始玩的时间


	/// <summary>
	/// Start stamps in ticks for the three loading timers. Each report method measures from its
	/// stamp and then resets the stamp to 0.
	/// </summary>
	public long m_StartTimeLoading=0;
	public long m_StartTimeLelLoading=0;
	public long m_StartTimeLelDownload=0;



	/// <summary>
	/// Set to true in Start when the check address matches a fixed debug address. It turns Debuger
	/// logging on.
	/// </summary>
	public bool IfDebug=false;

	public bool IfADBag=false;
	public bool IFInitAd = false;
	public bool AmazonInit=false;
	public bool IfAdDownCoins=false;
	public int AppNum = 0;
	public int AppFileNum = 0;

	public bool IfGoogleBag = false;

	public int RateBonus = 0;

	public int IfNewServer = 0;

	public bool IfTouchSpin = false;

	public bool IfBigNum = false;

	/// <summary>
	/// Seconds since Start, counted by CountDownLeftTime and capped at 600. OutApp and
	/// OnApplicationPause send it as the T02 log value.
	/// </summary>
	private int GoTime=0;

	/// <summary>
	/// GoTime value at the last resume log. OnApplicationPause logs again only once GoTime is more
	/// than 5 past it.
	/// </summary>
	private int LastSendPauseTime;

	/// <summary>
	/// F_GetVersion sets this to true. GetVersion_CallBackFirst clears it, but only when the reply
	/// has a root/game node.
	/// </summary>
	public bool CheckingVersion = false;

	/// <summary>
	/// Subject and body of the support email. They are kept as fields so that SendEmailJar can
	/// still read them after OutLog has finished sending the log.
	/// </summary>
	private string title;
	private string info;

	/// <summary>
	/// Purchase-source label used by SendDesc and CloseShop. F_BuyItem uses its own local of the
	/// same name and does not touch this field.
	/// </summary>
	private string DescString = string.Empty;

	private void Awake()
    {
		// Runs before Start, so CheckVerAdd keeps the address set in the inspector. A later
		// redirect changes m_CheckVerAdd but not this copy.
		CheckVerAdd = m_CheckVerAdd;
    }

	void Start () {
		// Debug mode depends only on whether the check address equals one of two fixed development
		// addresses.
		if (m_CheckVerAdd == "http://203.0.113.10:8080/slot/loading2" || m_CheckVerAdd == "http://192.168.0.134:8080/slot/loading2") {
			IfDebug = true;
		}
		// IfBigNum comes from string id 50016 here. NewVersion_CallBack can also set it after a
		// redirect.
		if (m_ControlMgr.m_DBMgr.F_GetStrById(50016) == "BigNum") {
			IfBigNum = true;
		}

		if (IfDebug) {
			Debuger.EnableLog=true;
			switch (m_ControlMgr.PlatformType) {
			case EM_PlatformType.Google:
				m_enableTestMode = true;
			F_GetTotalMem();
			F_GetAvailMem();
				break;
	
			}
		} else {
			Debuger.EnableLog=false;
			switch (m_ControlMgr.PlatformType) {
			case EM_PlatformType.Google:
				m_enableTestMode = false;
				break;
			}
		}
		if (Application.platform == RuntimePlatform.Android) {
		
		}
		// The string-table reads below run in order. The native class names and m_PublicKey must
		// be set before any find* property is first used.
		safeUseDB ();
		m_CheckVerId = m_ControlMgr.m_DBMgr.F_GetStrById(50000);
		m_GameName=m_ControlMgr.m_DBMgr.F_GetStrById(50001);
		m_FBHomeAdd = m_ControlMgr.m_DBMgr.F_GetStrById(50003);
		m_FBLikeAdd = m_ControlMgr.m_DBMgr.F_GetStrById(50004);
		
		AndroidGNewClass=m_ControlMgr.m_DBMgr.F_GetStrById(50015);
		

		m_EmailAdd = m_ControlMgr.m_DBMgr.F_GetStrById(50005);
		AndroidSlotUitlsClass = m_ControlMgr.m_DBMgr.F_GetStrById(50006);
		AndroidBillingClass = m_ControlMgr.m_DBMgr.F_GetStrById(50007);
		m_PublicKey = m_ControlMgr.m_DBMgr.F_GetStrById(50008);
		// InvariantCulture makes "1.2" parse as 1.2 whatever the device locale. A non-numeric
		// string throws, which stops the rest of Start, including the countdown coroutine.
		m_gameVer = float.Parse (m_ControlMgr.m_DBMgr.F_GetStrById (50009), CultureInfo.InvariantCulture);

		AndroidGoogleAnalyClass = m_ControlMgr.m_DBMgr.F_GetStrById (50011);
		m_gameVerSetting = float.Parse (m_ControlMgr.m_DBMgr.F_GetStrById (50012), CultureInfo.InvariantCulture);

		m_gamePlatform = m_ControlMgr.m_DBMgr.F_GetStrById (50013);
		m_StartTime=System.DateTime.Now.Ticks;
		// Gives the reload check in Update its first reference time.
		m_TimeOutReloadGo = DateTime.Now;

		// Touch-to-spin is on only when the saved preference is exactly "open". A missing key
		// gives an empty string, so it stays off.
		if (PlayerPrefs.GetString ("TouchSpin") == "open") {
			m_ControlMgr.m_PhoneHelper.IfTouchSpin = true;
		} else {
			m_ControlMgr.m_PhoneHelper.IfTouchSpin = false;
		}
		Input.multiTouchEnabled = false;

		// The coroutine runs for as long as this component is enabled.
		StartCoroutine (CountDownLeftTime());
	}

	/// <summary>
	/// About once a second, lowers two countdowns in m_SettingDB by 1 and clamps them at 0, so a
	/// value of 3 reads 2, 1, 0, 0 and so on. GoTime counts up to 600.
	/// </summary>
	IEnumerator CountDownLeftTime()
	{
		while(true)
		{
			m_ControlMgr.m_DBMgr.m_SettingDB.LeftTimeAllTasks -= 1;
			if(m_ControlMgr.m_DBMgr.m_SettingDB.LeftTimeAllTasks <= 0)
			{
				m_ControlMgr.m_DBMgr.m_SettingDB.LeftTimeAllTasks = 0; 
			}

			m_ControlMgr.m_DBMgr.m_SettingDB.FirstBuy_remainder -= 1;
			if(m_ControlMgr.m_DBMgr.m_SettingDB.FirstBuy_remainder <= 0)
			{
				m_ControlMgr.m_DBMgr.m_SettingDB.FirstBuy_remainder = 0; 
			}
			if (GoTime < 600) {
				GoTime++;
			}

			yield return new WaitForSeconds(1);
		}
	}

	void Update()
	{
		// While reLoadOK is true, V_ActivityOne is raised only around CheckNeedShowOtherWin, so
		// the flag is true just for that call.
		if (reLoadOK) {
			if(GameObject.Find ("Camera").GetComponent<ScenceView>()){
				m_ControlMgr.m_DBMgr.m_LvDB.V_ActivityOne=true;
				GameObject.Find ("Camera").GetComponent<ScenceView>().m_ifCheckActive=true;
				GameObject.Find ("Camera").GetComponent<ScenceView>().CheckNeedShowOtherWin();
				m_ControlMgr.m_DBMgr.m_LvDB.V_ActivityOne=false;
			}
		}

		// The else branch resets the stamp on every frame where this test fails, so the test
		// passes only when more than 300 seconds separate two frames, for example after the app
		// was suspended, and only while canReLoad is true. A 10-minute pause makes the first frame
		// after resume see about 600 seconds.
		if((DateTime.Now.Subtract(m_TimeOutReloadGo).TotalSeconds>300)&&(canReLoad))//暂定5分钟刷一次接口
		{
			if(GameObject.Find ("Camera").GetComponent<ScenceView>()){
				// Pending web and resource requests are dropped first. Then the version, missions
				// and payments are requested again, and the active-event sequence restarts at
				// index 0.
				m_ControlMgr.m_WebHelper.ListQueue.Clear ();
				m_ControlMgr.m_ResHelper.ListQueue.Clear ();
				reLoadOK=true;

				F_GetVersion();
				
				m_ControlMgr.m_PhoneHelper.HasCheckMission=false;
				GameObject.Find ("Camera").GetComponent<ScenceView>().SyncMissionAndPay();
				
				//开始发送
				m_ControlMgr.m_DBMgr.m_SettingDB.V_ShowActiveIndex=0;
				m_ControlMgr.m_EventMgr.SendEvent (EM_GAMEEVENT.ActiveOk, null, null);
			}
			
			// Reset whether or not a ScenceView was found, so a missed reload waits for the next
			// long gap.
			m_TimeOutReloadGo=DateTime.Now;
		}
		else
		{
			m_TimeOutReloadGo=DateTime.Now;
		}
	}

	/// <summary>
	/// Creates the Java class wrapper for AndroidGNewClass on first access and reuses it
	/// afterwards.
	/// </summary>
	private AndroidJavaClass findJavaNewClass{
		get{
			if(m_NewJaveObj == null)
			{
				m_NewJaveObj  = new AndroidJavaClass(AndroidGNewClass);
				if (m_NewJaveObj == null)
				{
					throw new MissingReferenceException(string.Format("BelravexSlotUtils failed to load {0} class", AndroidGNewClass));
				}
			}
			return m_NewJaveObj;
		}
	}

	/// <summary>
	/// Cached wrapper for AndroidSlotUitlsClass. UUID, email, notifications, native ads and exit
	/// all go through it.
	/// </summary>
	private AndroidJavaClass findJavaClass{ 
		get{
			if(m_javaC == null)
			{
				m_javaC = new AndroidJavaClass(AndroidSlotUitlsClass);
				if (m_javaC == null)
				{
					throw new MissingReferenceException(string.Format("BelravexSlotUtils failed to load {0} class", AndroidSlotUitlsClass));
				}
				
			}
			return m_javaC;
		}
	}

	/// <summary>
	/// On first use, creates the billing object with m_PublicKey and "DataMgr". If F_InitShopItem
	/// has already stored an instance, that instance is returned instead.
	/// </summary>
	private AndroidJavaObject findJavaBillingClass{ 
		get{
			if(m_PayJaveObj == null)
			{
				m_PayJaveObj = new AndroidJavaObject(AndroidBillingClass,m_PublicKey,"DataMgr");
			}
			return m_PayJaveObj;
		}
	}

	public void CheckAppNum(){
		// The rate bonus flag is used up: "1" marks V_IfRate, clears RateBonus to empty and
		// fetches the rate result, so the next call skips this part.
		if (m_ControlMgr.m_DBMgr.m_SettingDB.RateBonus == "1") {
			if(m_ControlMgr.m_DBMgr.m_LvDB.V_IfRate!="1"){
				m_ControlMgr.m_DBMgr.m_LvDB.V_IfRate="1";
			}
			m_ControlMgr.m_DBMgr.m_SettingDB.RateBonus=string.Empty;
			Debuger.Log("F_GetRateUsResult2kill");
			m_ControlMgr.m_DBMgr.m_SettingDB.F_GetRateUsResult2 ();
		}

		// A non-zero V_AppNum means an ad reward is pending. Here GetAppNum() and
		// F_GetInternalFiles() return 0, so a positive stored count leads to the else branch,
		// which calls F_GetADCoins2 with true as its first argument.
		if (m_ControlMgr.m_DBMgr.m_SettingDB.V_AppNum != 0) {
			Debuger.Log ("V_AppNum:" + m_ControlMgr.m_DBMgr.m_SettingDB.V_AppNum + "GetAppNum():" + GetAppNum ()+"V_AppNumType:"+m_ControlMgr.m_DBMgr.m_SettingDB.V_AppNumType);
			if ((m_ControlMgr.m_DBMgr.m_SettingDB.V_AppNum < GetAppNum ())||(m_ControlMgr.m_DBMgr.m_SettingDB.V_AppFileNum < F_GetInternalFiles())) {
				// The reward type is passed on only when V_AppNumType is set, and V_AppIfNotEnough
				// == 1 selects the third argument.
				if (m_ControlMgr.m_DBMgr.m_SettingDB.V_AppNumType != string.Empty) {
					if(m_ControlMgr.m_DBMgr.m_SettingDB.V_AppIfNotEnough==1){
						m_ControlMgr.m_DBMgr.m_BagDB.F_GetADCoins2 (false, m_ControlMgr.m_DBMgr.m_SettingDB.V_AppNumType,true);
					}else{
						m_ControlMgr.m_DBMgr.m_BagDB.F_GetADCoins2 (false, m_ControlMgr.m_DBMgr.m_SettingDB.V_AppNumType,false);
					}
					
				} else {
					m_ControlMgr.m_DBMgr.m_BagDB.F_GetADCoins2 (false,string.Empty,false);
				}
				Debuger.Log ("F_GetADCoins2");
			} else {
				if(m_ControlMgr.m_DBMgr.m_SettingDB.V_AppIfNotEnough==1){
					m_ControlMgr.m_DBMgr.m_BagDB.F_GetADCoins2 (true, string.Empty,true);
				}else{
					m_ControlMgr.m_DBMgr.m_BagDB.F_GetADCoins2 (true, string.Empty,false);
				}
				
				Debuger.Log ("F_GetADCoins2-True");
			}
			// Both counts are reset after paying, so each stored value is settled once.
			m_ControlMgr.m_DBMgr.m_SettingDB.V_AppNum = 0;
			m_ControlMgr.m_DBMgr.m_SettingDB.V_AppFileNum = 0;
		}



		// V_GoogleNum is checked with F_IsAppInstalled, which returns false as written. Both
		// Google fields are cleared in either case.
		if (m_ControlMgr.m_DBMgr.m_SettingDB.V_GoogleNum != string.Empty) {
			Debuger.Log ("V_AppNum:" + m_ControlMgr.m_DBMgr.m_SettingDB.V_GoogleNum + "GetAppNum():" + GetAppNum ());
			if (F_IsAppInstalled (m_ControlMgr.m_DBMgr.m_SettingDB.V_GoogleNum)) {
				m_ControlMgr.m_DBMgr.m_LvDB.F_GetGoogleBag (m_ControlMgr.m_DBMgr.m_SettingDB.V_GoogleFileNum);
			}
			m_ControlMgr.m_DBMgr.m_SettingDB.V_GoogleNum = string.Empty;
			m_ControlMgr.m_DBMgr.m_SettingDB.V_GoogleFileNum = string.Empty;
		}

		if (m_ControlMgr.m_DBMgr.m_SettingDB.V_NoAlertCoins == "1") {
			// The flag is reset to "0" before paying, so a repeated call does not pay twice.
			// Tracking labels then split on V_AppIfNotEnough.
			m_ControlMgr.m_DBMgr.m_SettingDB.V_NoAlertCoins="0";
			if(m_ControlMgr.m_DBMgr.m_SettingDB.V_AppIfNotEnough==1){
				m_ControlMgr.m_PhoneHelper.GetEventTrack ("vidoe_Coin_Bag_Kill_NoAlert_NotEn", "AD", "AD",1);
				if((AppNum < GetAppNum ())||(AppFileNum < F_GetInternalFiles())){
					m_ControlMgr.m_PhoneHelper.GetEventTrack ("vidoe_Down_Scence_NoAlert_NotEn", "AD", "AD",1);
				}
			}else{
				m_ControlMgr.m_PhoneHelper.GetEventTrack ("vidoe_Coin_Bag_Kill_NoAlert_Scence", "AD", "AD",1);
				if((AppNum < GetAppNum ())||(AppFileNum < F_GetInternalFiles())){
					m_ControlMgr.m_PhoneHelper.GetEventTrack ("vidoe_Down_Scence_NoAlert_Scence", "AD", "AD",1);
				}
			}
			if (m_ControlMgr.m_DBMgr.m_SettingDB.V_AppIfNotEnough == 1) {
				m_ControlMgr.m_DBMgr.m_BagDB.F_GetADCoins2 (false, string.Empty, true);
			} else {
				m_ControlMgr.m_DBMgr.m_BagDB.F_GetADCoins2 (false, string.Empty,false);
			}
		}
	}
	
	/// <summary>
	/// 打开google支付
	/// </summary>
	public void F_GooglePlayPay()
	{
		// Resets the alert result to forgo before showing the ShopNew2 shop, so an earlier choice
		// does not carry over.
		m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.forgo,string.Empty,string.Empty);
		m_ControlMgr.m_AlertMgr.F_ShowAlert (EM_AlertStyle.ShopNew2, "0",null,string.Empty,true);
		m_ControlMgr.m_PhoneHelper.GetEventTrack ("click_shop","CLICK","UI",1);
	}

	/// <summary>
	/// 去google商店评分
	/// </summary>
	public void F_GotoNewPlayLike()
	{
		// canReLoad stays false until OnApplicationPause reports a resume.
		m_ControlMgr.m_PhoneHelper.canReLoad=false;
		Application.OpenURL(m_UpdateUrl);
	}
	
	//专门用于初始化购买商品
	public void F_InitShopItem(string BuyId)
	{
		//google play方式
		if (Application.platform == RuntimePlatform.Android) {
			try
			{
				// Replaces any cached billing object with one built for BuyId, so later purchase
				// and consume calls go through it. If the constructor throws, the assignment does
				// not happen and the old object stays in place.
				m_PayJaveObj = new AndroidJavaObject(AndroidBillingClass,m_PublicKey,"DataMgr",BuyId);
				if (m_PayJaveObj == null)
				{
					Debug.LogError("初始化支付信息出错！");
				}
				
			}
			catch 
			{
				
			}	
			
		} 
	}
	
	//用于购买指定的商品
	public void F_BuyItem(string pid,int reqCode=1,string payload="",int type=0)
	{
		// Does nothing on other platforms, and m_NowPidId keeps its previous value there.
		if (Application.platform == RuntimePlatform.Android) {
			m_ControlMgr.m_PhoneHelper.canReLoad=false;
			try{
				// A native failure is ignored; the analytics log and the pid bookkeeping below
				// still run.
				findJavaBillingClass.Call("purchase",pid,reqCode.ToString(),payload);
			}catch{
				
			}
			// Maps type to a label. For example, 7 gives "ACTI7", and 2 or 3 give an empty label.
			// Types 30 to 32 reset type to 0, so the callback's general shop path receives 0,
			// while 33 and 34 keep their value. "n0" adds the culture's group separator from 1000
			// upward, for example "ACTI1,200".
			string DescString=string.Empty;
			if(type==1){
				DescString="FIRST";
			}else if(type==8){
				DescString="GIFT";
			}else if(type==4){
				DescString="EVENT";
			}else if(type==5){
				DescString="SHOP";
			}else if(type==30){
				DescString="PIGY";
				type=0;
			}else if(type==31){
				DescString="MEGA";
				type=0;
			}else if(type==32){
				DescString="TOUR_MEGA";
				type=0;
			}else if(type==33){
				DescString="MONTHLY";
			}else if(type==34){
				DescString="MUL";
			}else if(type>3){
				DescString="ACTI"+type.ToString("n0");
			}
			int MissionId=0;
			if(m_ControlMgr.m_DBMgr.m_slotsDB.m_NowMission!=null){
				MissionId=m_ControlMgr.m_DBMgr.m_slotsDB.m_NowMission.Id;
			}
			
			// Log value layout: mission 12, type 5 and pid p1 give "M:0|G:12|S:SHOP|I:p1".
			m_ControlMgr.m_PhoneHelper.CallHolaAnalysislog("T0D","M:"+0+"|G:"+MissionId+"|S:"+DescString+"|I:"+pid);
			// BuyItemInfo_CallBack reads these two fields. Starting another purchase before a
			// result arrives overwrites them.
			m_NowPidId=pid;
			
			m_DescType=type;
		}
	}
	/// <summary>
	/// 消耗指定的商品
	/// </summary>
	/// <param name="pid">Pid.</param>
	/// <param name="sign">Sign.</param>
	public void F_BuyItemUnSuccess(string pid,string sign){
		//google play方式
		if (Application.platform == RuntimePlatform.Android) 
		{
			// Consumes the item by passing "inapp", the pid and its signature to the native
			// billing object.
			findJavaBillingClass.Call("consume","inapp",pid,sign);
		}
	}
	
	private void BuyItemInfo_CallBack(string msg)
	{
		m_ControlMgr.m_PhoneHelper.GetEventTrack("google_callback","IAP_BUY","IAP_BUY",1);
		m_TimeOutReloadGo = DateTime.Now;
		try
		{
			// msg must be a JSON object with "ret", "desc" and "sign", and with "msg" on failure.
			// A missing key throws in LitJson's indexer, which the catch below logs, and no shop
			// handler runs.
			JsonData jsonTable = JsonMapper.ToObject(msg);
			Hashtable newPar =new Hashtable();
			newPar.Add("msg",msg);
			
			// The raw result is posted to payTrack before ret is checked, so every result is
			// reported.
			m_ControlMgr.m_WebHelper.F_PostInfoGetResult("payTrack",newPar,null);
			string ret= jsonTable["ret"].ToString();
			// Success requires ret to read exactly "true". Any other text takes the failure
			// branch.
			if(ret=="true"){
				try {
					// A Facebook logging failure is ignored so that it cannot block the shop
					// handlers.
					FB.AppEvents.LogEvent("purchase_success");
				} catch (Exception) {
				}
				m_ControlMgr.m_PhoneHelper.GetEventTrack("google_callback_success","IAP_BUY","IAP_BUY",1);
				string desc= jsonTable["desc"].ToString();
				string sign= jsonTable["sign"].ToString();
				// The first pid that matches wins: daily pay bonus, pig, race-end turntable (only
				// when race info exists), spin turntable, then the general shop with m_DescType.
				// If two sources share a pid, the earlier one handles it.
				if(m_NowPidId==m_ControlMgr.m_DBMgr.m_LvDB.V_PlayerDayPayBonus.Pid2){
					m_ControlMgr.m_DBMgr.m_ShopDB.F_CheckBuyIsSuccessWheel(m_NowPidId,desc,sign);
				}else if(m_NowPidId==m_ControlMgr.m_DBMgr.m_LvDB.V_PigInfo.PigPid){
					m_ControlMgr.m_DBMgr.m_ShopDB.F_CheckBuyIsSuccessPig(m_NowPidId,desc,sign);
				}else if(m_ControlMgr.m_DBMgr.m_RaceDB.V_GetRaceEndInfo!=null&&(m_NowPidId==m_ControlMgr.m_DBMgr.m_RaceDB.V_GetRaceEndInfo.TurntablePid)){
					Debug.Log("PayTurntablePid");
					m_ControlMgr.m_DBMgr.m_ShopDB.F_CheckBuyIsSuccessRace(m_NowPidId,desc,sign);
				}else if(m_NowPidId==m_ControlMgr.m_DBMgr.m_SettingDB.SpinTurntable_pid){
					m_ControlMgr.m_DBMgr.m_ShopDB.F_CheckBuyIsSuccessSpinTurntable(m_NowPidId,desc,sign);
				}else{
					Debug.Log("PayShop");
					m_ControlMgr.m_DBMgr.m_ShopDB.F_CheckBuyIsSuccess(m_NowPidId,desc,sign,m_DescType);
				}
			}else{
				m_ControlMgr.m_PhoneHelper.GetEventTrack("google_callback_false","IAP_BUY","IAP_BUY",1);
				GetEventTrack("after_buy_faild","GoogleBUY","GoogleBUY",1);
				
				string desc= jsonTable["desc"].ToString();
				string sign= jsonTable["sign"].ToString();
				string msgInfo= jsonTable["msg"].ToString();
				// On failure the order differs: the spin turntable is checked before the race
				// turntable. Each failure path except the daily bonus and the pig sends PayOver.
				if(m_NowPidId==m_ControlMgr.m_DBMgr.m_LvDB.V_PlayerDayPayBonus.Pid2){
					m_ControlMgr.m_DBMgr.m_ShopDB.F_CheckBuyIsSuccessWheelFalse(m_NowPidId,desc,sign,msgInfo);
				}else if(m_NowPidId==m_ControlMgr.m_DBMgr.m_LvDB.V_PigInfo.PigPid){
					m_ControlMgr.m_DBMgr.m_ShopDB.F_CheckBuyIsSuccessPigFalse(m_NowPidId,desc,sign,msgInfo);
				}else if(m_NowPidId==m_ControlMgr.m_DBMgr.m_SettingDB.SpinTurntable_pid){
					m_ControlMgr.m_DBMgr.m_ShopDB.F_CheckBuyIsSuccessSpinTurntableFalse(m_NowPidId,desc,sign,msgInfo);
					m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.PayOver,null,null);
				}else if(m_ControlMgr.m_DBMgr.m_RaceDB.V_GetRaceEndInfo!=null&&(m_NowPidId==m_ControlMgr.m_DBMgr.m_RaceDB.V_GetRaceEndInfo.TurntablePid)){
					m_ControlMgr.m_DBMgr.m_ShopDB.F_CheckBuyIsSuccessRaceFalse(m_NowPidId,desc,sign,msgInfo);
					m_ControlMgr.m_AlertMgr.F_WaitForShowAlert(EM_AlertStyle.ShopPayEnd,0.2f,"false",null,string.Empty);
					m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.PayOver,null,null);
				}else{
					m_ControlMgr.m_DBMgr.m_ShopDB.F_CheckBuyFalse(m_NowPidId,desc,sign,msgInfo);
					
					// The general shop failure also triggers a payment recheck and, after 0.2
					// seconds, the ShopPayEnd alert with "false".
					m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.CheckPay,null,null);
					m_ControlMgr.m_AlertMgr.F_WaitForShowAlert(EM_AlertStyle.ShopPayEnd,0.2f,"false",null,string.Empty);
					m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.PayOver,null,null);
				}
				
			}
		}
		catch(Exception a)
		{
			Debuger.Log("Buy_error"+a.Message);
			GetExceptionTrack("error_buy_callBack",false);
		}
	}
	/// <summary>
	/// 获得内存总数
	/// </summary>
	public void F_GetTotalMem()
	{
	}
	
	/// <summary>
	/// 获得内存使用
	/// </summary>
	public void F_GetAvailMem()
	{
	}
	
	/// <summary>
	/// 获得自定义内存使用
	/// </summary>
	public void F_GetMyMem()
	{
	}
	
	/// <summary>
	/// 获得UUID
	/// </summary>
	/// <returns>The user I.</returns>
	public string F_GetUUID()
	{
		//如果是安卓获得Deviceid
		if (Application.platform == RuntimePlatform.Android) {
			// Built once, from the game id current at that moment. If a later redirect changes
			// m_CheckVerId, the cached value does not change. Game id G and device id D give
			// "G_D".
			if(m_UUID==string.Empty){
				m_UUID = m_CheckVerId +"_"+ findJavaClass.CallStatic<string> ("getUUID");
			}
			Debuger.Log("获得uuid为："+m_UUID);
			return m_UUID;
		}else{
			// Off Android a fixed UUID is returned, so all editor sessions share one identity.
			return "8000_ffffffff-882223111768";
		}
	}
	
	/// <summary>
	/// 去Google商店.
	/// </summary>
	public void F_GotoGolgleShop(string GooglePlay) {
		m_ControlMgr.m_PhoneHelper.canReLoad=false;
		Application.OpenURL(GooglePlay);
	}
	/// <summary>
	/// 去Google商店评分
	/// </summary>
	public void F_GotoPlayLike() {
		m_ControlMgr.m_PhoneHelper.canReLoad=false;
		Application.OpenURL(m_GooglePlayAdd);
	}
	/// <summary>
	/// 去FB首页
	/// </summary>
	public void F_GotoFBHome() {
		m_ControlMgr.m_PhoneHelper.canReLoad=false;
		Application.OpenURL(m_FBHomeAdd);
	}
	
	GameObject waitForSend;
	/// <summary>
	/// 发送邮件
	/// </summary>
	public void F_SendEmail() {
		string UserIdString=string.Empty;
		string Platform=string.Empty;

		// A user id of "0" falls back to V_UsedUserId.
		if (m_ControlMgr.m_DBMgr.m_LvDB.V_UserId == "0") {
			UserIdString=m_ControlMgr.m_DBMgr.m_SettingDB.V_UsedUserId;
		} else {
			UserIdString=m_ControlMgr.m_DBMgr.m_LvDB.V_UserId;
		}
		// Maps the two recognized values of string id 50013 to short tags and leaves any other
		// value empty.
		if (m_ControlMgr.m_DBMgr.F_GetStrById (50013) == "Google") {
			Platform="GP";
		} else if (m_ControlMgr.m_DBMgr.F_GetStrById (50013) == "Amazon") {
			Platform="Amz";
		}

		
		// Example title: prefix P, user 77, level 5, tag GP, name N, id G and both versions 1.2
		// give "P 77_5_GP_N_G_v1.2_1.2". The floats are formatted with the current culture.
		title = m_ControlMgr.m_DBMgr.F_GetStrById (30019)+" "+UserIdString+"_"+m_ControlMgr.m_DBMgr.m_LvDB.V_Level+"_"+Platform+"_"+m_ControlMgr.m_DBMgr.F_GetStrById(50001)+"_"+m_ControlMgr.m_DBMgr.F_GetStrById(50000)+"_v"+m_gameVerSetting+"_"+m_gameVer;
		info = "Details:\n";
		
		
		// When OutLog is active, a waiting indicator is shown and OutLog sends its log first,
		// calling SendEmailJar when done. Otherwise the email opens at once.
		if (m_ControlMgr.m_DBMgr.OutLogOpen && OutLog.Instance != null) 
		{			
			waitForSend = Instantiate(WaitForObj) as GameObject;
			waitForSend.transform.parent = transform;
			waitForSend.transform.localPosition = new Vector3(0.0f, 0.0f, -0.84f);
			waitForSend.transform.localScale = new Vector3(0.003f, 0.003f, 0.003f);
			OutLog.Instance.SendDebugBefore(true,SendEmailJar);
			
		}
		else
		{
			SendEmailJar();
		}
	} 
	
	private void SendEmailJar()
	{
		if(Application.platform == RuntimePlatform.Android) {
			// Passes the address, body and subject to the native SendEmail method in that order.
			findJavaClass.CallStatic ("SendEmail",m_EmailAdd,info,title);
		}
		
		if(waitForSend != null)
		{
			Destroy(waitForSend);
		}
	}
	
	
	/// <summary>
	/// 例行支持用户
	/// </summary>
	public void F_SupportUser(){
		m_ControlMgr.m_PhoneHelper.canReLoad=false;
		Application.OpenURL("http://support.example");
	}
	/// <summary>
	/// 去Fb粉丝
	/// </summary>
	public void F_LikeUs() {
		m_ControlMgr.m_PhoneHelper.canReLoad=false;
		Application.OpenURL(m_FBLikeAdd);
	}
	
	
	/// <summary>
	/// 设置本地通知
	/// </summary>
	public void F_LocalGcm(int time)
	{
		if(Application.platform == RuntimePlatform.Android) {
			// The time value is passed unchanged to the native getClaimAlarm.
			findJavaClass.CallStatic ("getClaimAlarm",time);
		}
	}
	/// <summary>
	/// 初始化Gcm
	/// </summary>
	/// <param name="UserId">User identifier.</param>
	public void F_InitGcm(string UserId)
	{
		if(Application.platform == RuntimePlatform.Android) {
			// m_serverUrl is empty until NewVersion_CallBack sets it, and that callback calls this
			// method only afterwards.
			switch (m_ControlMgr.PlatformType) {
			case EM_PlatformType.Amazon:
				
				findJavaClass.CallStatic ("register",UserId,m_serverUrl,m_CheckVerId);
				
				Debug.Log ("F_InitGcmF_InitGcmF_InitGcm");
				break;
				
			case EM_PlatformType.Google:
				findJavaClass.CallStatic("GcmMethod",UserId,m_serverUrl,m_CheckVerId);
				break;
				
				
			}
		}
	}
	
	void AndroidDebug_CallBack(string msg)
	{
		UnityEngine.Debug.Log("AndroidDebug_CallBack:"+msg);
	}
	
	
	/// <summary>
	/// 获得gcm状态
	/// </summary>
	/// <returns><c>true</c>, if gcm state was fed, <c>false</c> otherwise.</returns>
	public bool F_GetGcmState()
	{
		if(Application.platform == RuntimePlatform.Android) {
			int GcmState=0;
			// The native side reports 1 for on. Any other value, and every non-Android platform,
			// gives false.
			GcmState=findJavaClass.CallStatic<int> ("getGcmOpenStatus");
			if(GcmState==1){
				return true;
			}else{
				return false;
			}
		}else{
			return false;
		}
	}
	/// <summary>
	/// 设置gcm状态
	/// </summary>
	/// <param name="IsOpen">If set to <c>true</c> is open.</param>
	public void F_SetGcmState(bool isOpen)
	{
		if(Application.platform == RuntimePlatform.Android) {		
			int GcmState=0;
			if(isOpen){
				GcmState=1;
			}
			// The bool is sent as 1 or 0.
			findJavaClass.CallStatic ("setGcmOpenStatus",GcmState);
		}
	}
	
	/// <summary>
	///F B邀请好友(采用默认的ID方式但由于fb现有机制无法实现白名单邀请，故而暂时废弃)
	/// </summary>
	public void F_FBInvitFriendDefault()
	{
		// Templates 40009 (message) and 40010 (title) are filled with the game name from 50001.
		string InvitString=string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(40009),m_ControlMgr.m_DBMgr.F_GetStrById(50001));
		string InvitString2=string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(40010),m_ControlMgr.m_DBMgr.F_GetStrById(50001));
		
		string title;
		title = InvitString2;
		
		List<object> filters = new List<object>();
		filters.Add("None (default)");
		
		string data = "{}";
		//user defined data about the request
		string exList = string.Empty;
		//comma separated fb id's to exclude from suggestions
		string MaxRecStr = string.Empty;
		//maximum number of recipients.  if omitted, any number of people can be selected  
		int? MaxRec=null;
		// MaxRecStr and exList are empty, so MaxRec and exArray stay null and the request has no
		// recipient limit and no exclusions.
		if(MaxRecStr!=string.Empty){
			try{
				MaxRec=int.Parse(MaxRecStr);
			}catch(Exception e){
				Debug.LogError("上限数目出错："+e.Message);
			}
		}
		
		string[] exArray;
		if(exList!=string.Empty){
			exArray = exList.Split(',');
		}else{
			exArray=null;
		}
		// No recipients or filters are passed, so the SDK's own friend selector decides who can be
		// picked.
		FB.AppRequest(
			title,
			null,
			null,
			exArray,
			MaxRec,
			data,
			InvitString,
			InvitFriend_Callback
			);
	}
	/// <summary>
	/// F B邀请好友(采用白名单机制)
	/// </summary>
	/// <param name="FBIDInvite">FB ID invite.</param>
	public void F_FBInvitFriend(string[] FBIDInvite=null)
	{
		
		string InvitString=string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(40009),m_ControlMgr.m_DBMgr.F_GetStrById(50001));
		string InvitString2=string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(40010),m_ControlMgr.m_DBMgr.F_GetStrById(50001));

		string title;
		title = InvitString2;
		
		List<object> filters = new List<object>();
		filters.Add("app_non_users");
		//fb filter.  only used if "to" is left blank.

		string data = "{}";
		//user defined data about the request
		string exList = string.Empty;
		//comma separated fb id's to exclude from suggestions
		string MaxRecStr = string.Empty;
		int? MaxRec=null;
		if(MaxRecStr!=string.Empty){
			try{
				MaxRec=int.Parse(MaxRecStr);
			}catch(Exception e){
				Debug.LogError("上限数目出错："+e.Message);
			}
		}
		
		string[] exArray;
		if(exList!=string.Empty){
			exArray = exList.Split (',');
		}else{
			exArray=null;
		}
		
		// Unlike the default variant, this passes the given ids and the app_non_users filter.
		FB.AppRequest(
			title,
			FBIDInvite,
			filters,
			exArray,
			MaxRec,
			data,
			InvitString,
			InvitFriend_Callback
			);
		
	}
	
	
	void InvitFriend_Callback(FBResult result)
	{
		// On success the result JSON needs "request" and "to"; without them, or without any ids,
		// InviteSuccessNotOk is sent.
		if (result.Error != null) {
			Debug.LogError ("邀请好友出错：" + result.Error);
		} else {	
			Debug.LogWarning ("选择好友成功：" + result.Text+"AccessToken="+FB.AccessToken);
			string fbFriendIDsTo = string.Empty;
			string fbFriendIDsToWithState = string.Empty;

			List<object> skip;
			string json = result.Text;
			Dictionary<string, object> dict = Json.Deserialize(json) as Dictionary<string, object>;
			
			string requestSmall=string.Empty;
			
			if(dict.ContainsKey("request")){
				requestSmall= (string)dict["request"];
			}else{
				m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.InviteSuccessNotOk,null,null);
				return;
			}
			if(dict.ContainsKey("to")){
				skip=(List<object>)dict["to"];
				bool IsFirst=true;
				int TopFriend=skip.Count;
				// Request r and ids a and b give fbFriendIDsTo "r_a,r_b" and
				// fbFriendIDsToWithState "a,b". Only the second list is sent to the server.
				for(int i=0;i<TopFriend;i++){
					if(IsFirst){
						IsFirst=false;
					}else{
						fbFriendIDsTo+=",";
						fbFriendIDsToWithState+=",";
					}
					fbFriendIDsTo=fbFriendIDsTo+requestSmall+"_"+(string)skip[i];
					fbFriendIDsToWithState+=(string)skip[i];
				}
				
				Debug.Log("收到好友信息"+fbFriendIDsTo);
				Debug.Log("收到invitFriend好友信息"+fbFriendIDsToWithState);
				
				if(fbFriendIDsToWithState!=string.Empty){
					m_ControlMgr.m_DBMgr.m_FriendGiftDB.F_FBInviteFriend(fbFriendIDsToWithState);
				
				}else{
					m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.InviteSuccessNotOk,null,null);
				}
			}else{
				m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.InviteSuccessNotOk,null,null);
			}

		}
	}
	
	
	
	/// <summary>
	/// 给指定好友送出礼物
	/// </summary>
	public void F_FBSendGift() {
	}
	
	/// <summary>
	/// 向指定好友发礼物返回值
	/// </summary>
	/// <param name="result">Result.</param>
	void SendGift_Callback(FBResult result)
	{
		if (result.Error != null) {
			Debug.LogError("送礼物出错："+result.Error);
		} else {
			Debug.LogError ("送礼物成功："+result.Text);
			string fbFriendIDsTo=string.Empty;
			
			List<object> skip;
			
			
			string json = result.Text;
			Dictionary<string, object> dict = Json.Deserialize(json) as Dictionary<string, object>;
			
			// Without "to", F_SendFriendGift still runs, with an empty id list.
			if(dict.ContainsKey("to")){
				skip=(List<object>)dict["to"];
				bool IsFirst=true;
				int TopFriend=skip.Count;
				for(int i=0;i<TopFriend;i++){
					if(IsFirst){
						IsFirst=false;
					}else{
						fbFriendIDsTo+=",";
					}
					fbFriendIDsTo+=(string)skip[i];
				}
			}
			m_ControlMgr.m_DBMgr.m_FriendGiftDB.F_SendFriendGift(fbFriendIDsTo);
		}
	}
	
	/// <summary>
	/// 发送邀请信息
	/// </summary>
	/// <param name="InfoTitle">Info title.</param>
	/// <param name="msg">Message.</param>
	/// <param name="toWho">To who.</param>
	private void Request_Send(string InfoTitle,string msg,string toWho)
	{
		
		// toWho is a comma-separated list of ids. An empty value only logs a warning and sends
		// nothing.
		if (toWho != string.Empty) {

			FacebookDelegate callback = Send_CallBack;
			FB.AppRequest(msg, 
			              toWho.Split(','), null, null, null, "", "",
			              callback);
		} else {
			Debug.LogWarning("玩家没有选择好友");
		}
	}
	
	/// <summary>
	/// 发送信息内容返回值处理要直接抄下面的不要乱改
	/// </summary>
	/// <param name="result">Result.</param>
	private void Send_CallBack(FBResult result)
	{
		if (result.Error != null) {
			Debug.LogError ("确认信息发送出错："+result.Error);
		} else {
			Debug.LogError ("确认信息发送成功："+result.Text);
		}
	}
	

	/// <summary>
	/// 获得游戏版本号
	/// </summary>
	/// <value>The v game ver.</value>
	public float V_GameVer{ 
		get{ return m_gameVer;}
	}
	
	/// <summary>
	/// 获得现在显示的游戏号.
	/// </summary>
	/// <value>The v game version setting.</value>
	public float V_gameVerSetting{
		get{ return m_gameVerSetting;}
	}
	
	/// <summary>
	/// 获得游戏号
	/// </summary>
	/// <value>The v game identifier.</value>
	public string V_GameId{ 
		get{ return m_CheckVerId;}
	}
	
	/// <summary>
	/// MAINTAIN 维护文字
	/// </summary>
	/// <value>The v maintain text.</value>
	public string V_MaintainText{ 
		get{ return m_maintainText;}
	}
	
	/// <summary>
	/// MAINTAIN Title 维护标题
	/// </summary>
	/// <value>The v manitain button.</value>
	public string V_ManitainBtn{ 
		get{ return m_manitainBtn;}
	}
	
	/// <summary>
	/// 请求最新版本号
	/// </summary>
	public void F_GetVersion() {
		// CheckingVersion is set right after the post. GetVersion_CallBackFirst clears it when the
		// reply has a game node.
		m_ControlMgr.m_WebHelper.F_PostInfoGetResult ("getVersion", null, new NetManager.RequestCallbackStringTable (GetVersion_CallBackFirst));
		CheckingVersion = true;
	}

	private void GetVersion_CallBackFirst(string xml){

		XmlDocument xmlDocument = new XmlDocument();  
		xmlDocument.LoadXml(xml);  
		
		XmlNode root=xmlDocument.SelectSingleNode("root/game");
		if(root!=null){
			float NewGameVer=0;
			// A missing or unparsable version leaves NewGameVer at 0, so no update prompt appears.
			if(root.Attributes["version"]!=null){
				float.TryParse (root.Attributes["version"].Value,NumberStyles.Float,CultureInfo.InvariantCulture,out NewGameVer);
			}
			if(root.Attributes["release"]!=null){
				// The literal two-character sequence backslash-n in the attribute becomes a real
				// line break.
				m_UpdateMsg = root.Attributes["release"].Value.Replace("\\n","\n");
			}
			if(root.Attributes["newurl"]!=null){
				m_UpdateUrl = root.Attributes["newurl"].Value;
			}
			if (NewGameVer > m_gameVer) {
				m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.NeedUpdateVer,"0",null,string.Empty,true);
				CheckingVersion=false;
			} else {
				CheckingVersion=false;
			}
		}
	}


	/// <summary>
	/// 获得连胜传送门信息
	/// </summary>
	public void F_GetDailyTruetable() {
	}


	/// <summary>
	/// 获得Facebook相关信息，fb相关
	/// </summary>
	public void GetFBInfo(){
		m_ControlMgr.m_FbHelper.FB_GetUserNickNameAndFriend (GetFBInfo_Callback);
	}

	/// <summary>
	/// The json argument is not read. The start-up parameters are posted again to the current check
	/// address, with no callback.
	/// </summary>
	private void GetFBInfo_Callback(string json){
		Hashtable newPar=new Hashtable();
		newPar.Add("id", m_ControlMgr.m_DBMgr.m_SettingDB.V_UsedUserId);
		newPar.Add("uuid",m_ControlMgr.m_PhoneHelper.F_GetUUID());
		newPar.Add("v",m_gameVer);
		newPar.Add("gameId",m_ControlMgr.m_PhoneHelper.V_GameId);
		newPar.Add("acc", m_ControlMgr.m_DBMgr.m_SettingDB.V_FBNickName);
		newPar.Add("accType", (int)m_ControlMgr.m_DBMgr.m_SettingDB.V_FBState);
		newPar.Add("aid", m_ControlMgr.m_DBMgr.m_SettingDB.V_UsedFBId);
		newPar.Add("icon",m_ControlMgr.m_DBMgr.m_LvDB.V_FBHeadImgAddress);
		Debug.LogError("测试获取用户FB信息： "+m_ControlMgr.m_DBMgr.m_LvDB.V_FBHeadImgAddress);
		
		newPar.Add("dailyTask","true");
		newPar.Add("signMega","true");
		Debuger.Log ("m_CheckVerAdd");
		
		m_ControlMgr.m_WebHelper.F_PostInfoGetResultFirst (m_CheckVerAdd, newPar, null,false);
	}

	/// <summary>
	/// Sends the same parameter set as GetFBInfo_Callback. accType is sent as an int, and both
	/// flags are fixed to "true".
	/// </summary>
	public void F_CheckNewVersion() {
		Debuger.Log ("F_CheckNewVersion()()()");
		NetManager.RequestCallbackStringTable callBack = new NetManager.RequestCallbackStringTable(NewVersion_CallBack);
		Hashtable newPar=new Hashtable();
		newPar.Add("id",m_ControlMgr.m_DBMgr.m_SettingDB.V_UsedUserId);
		newPar.Add("uuid",m_ControlMgr.m_PhoneHelper.F_GetUUID());
		newPar.Add("v",m_gameVer);
		newPar.Add("gameId",m_ControlMgr.m_PhoneHelper.V_GameId);
		newPar.Add("acc", m_ControlMgr.m_DBMgr.m_SettingDB.V_FBNickName);
		newPar.Add("accType", (int)m_ControlMgr.m_DBMgr.m_SettingDB.V_FBState);
		newPar.Add("aid", m_ControlMgr.m_DBMgr.m_SettingDB.V_UsedFBId);
		newPar.Add("icon",m_ControlMgr.m_DBMgr.m_LvDB.V_FBHeadImgAddress);
		
		newPar.Add("dailyTask","true");
		newPar.Add("signMega","true");
		m_ControlMgr.m_WebHelper.F_PostInfoGetResultFirst (m_CheckVerAdd, newPar, callBack,false);
	}

	public void NewVersion_CallBack(string xml) {
		// Facebook initialisation is started on InitPanel before the reply is parsed, so it runs
		// even when parsing fails.
		if (GameObject.Find ("InitPanel") != null) {
			GameObject.Find ("InitPanel").GetComponent<UserInitMgr> ().CallFBInit ();
		}

		Debuger.LogError ("检查版本号内容返回"+xml);

		try {
			XmlDocument xmlDocument = new XmlDocument();  
			xmlDocument.LoadXml(xml);  

			XmlNode root=xmlDocument.SelectSingleNode("root/redirct");
			// A redirect switches the address and game id, requests again and returns before every
			// other section and before newInfo_CallBack. A missing gameid throws into the catch
			// below.
			if(root!=null&&root.Attributes["server"]!=null){
				IfNewServer=1;
				m_ControlMgr.m_DBMgr.m_SettingDB.LoadMissionInfo2();
				m_CheckVerAdd="http://"+root.Attributes["server"].Value+"/slot/loading2";
				m_CheckVerId=root.Attributes["gameid"].Value;
				F_CheckNewVersion();
				if(root.Attributes["server"].Value=="203.0.113.20"||root.Attributes["server"].Value=="game.example"||m_ControlMgr.m_DBMgr.F_GetStrById(50016) == "BigNum"){
					IfBigNum=true;
				}
				return;
			}

			root=xmlDocument.SelectSingleNode("root/debug");
			if(root!=null&&root.Attributes["open"]!=null){
				// open="0" stops OutLog, deletes its text file and removes the component, so
				// F_SendEmail then skips the log step.
				if(root.Attributes["open"].Value=="0"){
					m_ControlMgr.m_DBMgr.OutLogOpen=false;	
					if(OutLog.Instance!=null){
						OutLog.Instance.RemoveLogCallback();
						OutLog.Instance.DeleteOutLogTxt();
						OutLog.Instance=null;
					}

					if(m_ControlMgr.m_DBMgr.GetComponent<OutLog>()){
						Destroy(m_ControlMgr.m_DBMgr.GetComponent<OutLog>());
					}
				}
			}

			root=xmlDocument.SelectSingleNode("root/advertiser");
			if(root!=null&&root.Attributes["vungle"]!=null){
				// The value needs at least four '_'-separated parts: the app id, then three
				// placements. Fewer parts throw IndexOutOfRangeException, which skips the rest of
				// the reply.
				VungleAppID=root.Attributes["vungle"].Value.Split('_')[0];
				VunglePlacements=new string[]{root.Attributes["vungle"].Value.Split('_')[1],root.Attributes["vungle"].Value.Split('_')[2],root.Attributes["vungle"].Value.Split('_')[3]};
				Debuger.LogError(root.Attributes["vungle"].Value);
			}

			root=xmlDocument.SelectSingleNode("root/game");
			// root/error is tried when root/game is missing, and both shapes are handled by the
			// same branch.
			if(root==null){
				root=xmlDocument.SelectSingleNode("root/error");			
			}
			float NewGameVer=0;				
			if(root!=null){

				if(root.Attributes["shareurl"]!=null){				
						m_FeedAdd=root.Attributes["shareurl"].Value;						
					}

				// An id attribute marks a maintenance reply. msg and btn must be present, and the
				// alert receives this object and "F_CheckNewVersion" as its retry target.
				if(root.Attributes["id"]!=null){
					Debuger.Log ("F_CheckNewVersionF_CheckNewVersion");
					int ManitainNum=0;
					int.TryParse(root.Attributes["id"].Value,out ManitainNum);
					ManitainNum = 99994;
					//处理广播消息
						m_maintainText = root.Attributes["msg"].Value;
						m_manitainBtn = root.Attributes["btn"].Value;
						m_ControlMgr.m_AlertMgr.F_ShowAlert (EM_AlertStyle.GameSysErr, ManitainNum.ToString (),gameObject,"F_CheckNewVersion",true);
						m_ControlMgr.m_PhoneHelper.GetEventTrack("LoadConnectSecond","LoadConnect","LoadConnect",1);
						m_ControlMgr.m_PhoneHelper.GetExceptionTrack("error_network_start",false);
						if(m_CheckVerAdd=="http://192.168.1.134:8080/slot/loading2"){
							m_CheckVerAdd="http://203.0.113.10:8080/slot/loading2";
						}
				}else{
				// This path requires the version, server, fbapp and fbfans attributes; a missing
				// one throws into the catch. The server value is wrapped in the http scheme and
				// the /slot/ path.
				float.TryParse(root.Attributes["version"].Value,NumberStyles.Float,CultureInfo.InvariantCulture,out NewGameVer);	
				m_serverUrl="http://"+root.Attributes["server"].Value+"/slot/";	

				if(root.Attributes["rate"]!=null){
					m_GooglePlayAdd=root.Attributes["rate"].Value;
				}
				m_FBHomeAdd=root.Attributes["fbapp"].Value;
				m_FBLikeAdd=root.Attributes["fbfans"].Value;	
				if(root.Attributes["release"]!=null){
					m_UpdateMsg = root.Attributes["release"].Value.Replace("\\n","\n");
				}
				if(root.Attributes["newurl"]!=null){
					m_UpdateUrl = root.Attributes["newurl"].Value;
				}
				if(root.Attributes["theme"]!=null){
					// int.Parse throws on a non-integer theme, and the rest of the reply is then
					// skipped.
					m_Theme=int.Parse(root.Attributes["theme"].Value);
				}else{
					m_Theme=0;
				}

				//本次启动游戏更新后是否显示新手教程
				if(root.Attributes["guide"]!=null){
					if (int.Parse(root.Attributes["guide"].Value) == 1) {
						m_ControlMgr.m_DBMgr.m_SettingDB.V_NoviceTips = 1;
					} else {
						m_ControlMgr.m_DBMgr.m_SettingDB.V_NoviceTips = 1;
					}
				}

				if (root.Attributes ["desc"] != null) {
					m_Desc =root.Attributes ["desc"].Value;
					m_ControlMgr.m_DBMgr.m_SettingDB.F_SaveWel (m_Desc);
				}

				
				
					// The web URL is switched before the update check, so later requests go to the
					// server this reply names.
					m_ControlMgr.m_WebHelper.V_WebUrl=m_serverUrl;

					// A newer server version shows the update alert; otherwise CheckVerOk lets
					// start-up continue.
					if (NewGameVer > m_gameVer) {
						m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.NeedUpdateVer,"0",null,string.Empty,true);
					} else {
						m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.CheckVerOk,null,null);
						
					}

				// The account section is applied before the player section, and both go to
				// UserInfo_CallBack.
				root=xmlDocument.SelectSingleNode("root/account");
				if(root!=null){
					m_ControlMgr.m_DBMgr.m_LvDB.UserInfo_CallBack(root.OuterXml);
				}
				
				//生成LvDB
				root=xmlDocument.SelectSingleNode("root/player");
				if(root!=null){
					m_ControlMgr.m_DBMgr.m_LvDB.UserInfo_CallBack(root.OuterXml);

				}
				//购买IP信息
				root=xmlDocument.SelectSingleNode("root/diams");
				if(root!=null){
					m_ControlMgr.m_DBMgr.m_ShopDB.DiamInfo_CallBack(root.OuterXml);
				}
				
				// FirstPurch_CallBack receives the whole reply, not a single node.
				m_ControlMgr.m_DBMgr.m_SettingDB.FirstPurch_CallBack(xml);
				

				//vip信息
				root=xmlDocument.SelectSingleNode("root/vip");
				if(root!=null){
					m_ControlMgr.m_DBMgr.m_VipDB.VipInfo_CallBack(root.OuterXml);
				}
				
				//奖励背包信息
				root=xmlDocument.SelectSingleNode("root/win");
				if(root!=null){
					m_ControlMgr.m_DBMgr.m_BagDB.StartGameBagInfo_CallBack(root.OuterXml);
				}
				//公会信息
				root=xmlDocument.SelectSingleNode("root/fund");
				if(root!=null){
					m_ControlMgr.m_DBMgr.m_LvDB.FundInfo_CallBackFalse(root.OuterXml);
				}
				
				root=xmlDocument.SelectSingleNode("root/cards");
				if(root!=null){
					m_ControlMgr.m_DBMgr.m_LvDB.CardInfo_CallBack(root.OuterXml,false,false);
				}
				root=xmlDocument.SelectSingleNode("root/gift");
				if(root!=null){
					m_ControlMgr.m_DBMgr.m_LvDB.Novice_CallBack(root.OuterXml);
				}
				//ctrl输出
				root=xmlDocument.SelectSingleNode("root/ctrls");
				if(root!=null){
					m_ControlMgr.m_DBMgr.m_LvDB.Ctrls_CallBack(root.OuterXml,true);
				}
				
				//task输出
				root=xmlDocument.SelectSingleNode("root/task");
				// Without a task node, the daily bar is still initialised with an empty string.
				if(root!=null){
					m_ControlMgr.m_DBMgr.m_slotsDB.DailyBarFirst(root.OuterXml);
				}else{
					m_ControlMgr.m_DBMgr.m_slotsDB.DailyBar_CallBack(string.Empty);
				}
				// A failure while registering notifications is ignored so that login tracking
				// continues.
				try {
					m_ControlMgr.m_PhoneHelper.F_InitGcm (m_ControlMgr.m_DBMgr.m_SettingDB.V_UsedUserId);
				} catch {
				}
				
				
					m_ControlMgr.m_PhoneHelper.GetUserSignIn (m_ControlMgr.m_DBMgr.m_SettingDB.V_UsedUserId, "user_login", "user_login");
					
					if(m_ControlMgr.m_DBMgr.m_LvDB.V_Level == 1){
						// Tutorial login is tracked once, while V_TestInfo is "0" and V_TestSttep2
						// is still true. Level 1 and higher levels use different labels.
						if (m_ControlMgr.m_DBMgr.m_SettingDB.V_TestInfo == "0"&&m_ControlMgr.m_DBMgr.m_SettingDB.V_TestSttep2) {
							m_ControlMgr.m_DBMgr.m_SettingDB.V_TestSttep2=false;
							m_ControlMgr.m_PhoneHelper.GetEventTrack ("1_UserLogin_N", "TutorialStep", "Tutorial",1);
						}

					}else if(m_ControlMgr.m_DBMgr.m_LvDB.V_Level > 1){
						if (m_ControlMgr.m_DBMgr.m_SettingDB.V_TestInfo == "0"&&m_ControlMgr.m_DBMgr.m_SettingDB.V_TestSttep2) {
							m_ControlMgr.m_DBMgr.m_SettingDB.V_TestSttep2=false;
							m_ControlMgr.m_PhoneHelper.GetEventTrack ("1_UserLogin_N", "TutorialStep", "Tutorial_Old",1);
						}
					}
					if (m_ControlMgr.m_DBMgr.m_SettingDB.V_NewNoviceTips == 0&&m_ControlMgr.m_DBMgr.m_SettingDB.V_NewIfNoviceTips_3 == 0) {
						m_ControlMgr.m_DBMgr.m_SettingDB.V_NewIfNoviceTips_3=1;
						m_ControlMgr.m_PhoneHelper.GetEventTrack ("3_SecondServer", "TutorialStepNew", "TutorialNew", 1);
					}
				
				
				
				}
				
				m_ControlMgr.m_PhoneHelper.GetEventTrack("LoadConnectSuccess","LoadConnect","LoadConnect",1);
			} else {
				// A reply with neither a game nor an error node is treated like a network error.
				m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.GameSysErr, 99994.ToString(),gameObject,"F_CheckNewVersion",true);
				m_ControlMgr.m_PhoneHelper.GetEventTrack("LoadConnectSecond","LoadConnect","LoadConnect",1);
				m_ControlMgr.m_PhoneHelper.GetExceptionTrack("error_network_start",false);
				if(m_CheckVerAdd=="http://192.168.1.134:8080/slot/loading2"){
					m_CheckVerAdd="http://203.0.113.10:8080/slot/loading2";
				}
			}
			// Receives the whole reply after any pass that neither redirects nor throws.
			m_ControlMgr.m_DBMgr.m_SettingDB.newInfo_CallBack(xml);
		} catch (Exception e) {
			// Any parse error shows the error alert only on the Google platform type, and the
			// exception message is tracked as the event name.
			switch (m_ControlMgr.PlatformType) {
			case EM_PlatformType.Google:
				m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.GameSysErr, 99994.ToString(),gameObject,"F_CheckNewVersion",true);
				break;
				
			}
			m_ControlMgr.m_PhoneHelper.GetEventTrack (e.Message, "PhoneHelpBug", "LoadErr",1);
		}
	}
	
	/// <summary>
	/// 获得SD卡剩余空间空间.
	/// </summary>
	/// <returns>The can use space.</returns>
	public long F_GetCanUseSpace()
	{
		long TotalSpace=0;
		if(Application.platform == RuntimePlatform.Android) {
			TotalSpace=31457280;
		}else{
			TotalSpace=31457280;
		}
		return TotalSpace;
	}
	
	/// <summary>
	/// 游戏退出时返回时间
	/// </summary>
	public void GetTimingTrackQuit()
	{
		// The interval is in ticks, so 90 seconds of play gives 900,000,000.
		GetTimingTrack ("game_time", System.DateTime.Now.Ticks - m_StartTime, "play game time", "time");
		
	}


	
	public void GetTimingTrackLoadingStart()
	{
		m_StartTimeLoading=System.DateTime.Now.Ticks;
	}
	/// <summary>
	/// 获得初始场景记载
	/// </summary>
	public void GetTimingTrackLoading()
	{
		// Reporting without the matching start call measures from 0, which gives the full
		// DateTime.Now.Ticks.
		GetTimingTrack ("first_loading", System.DateTime.Now.Ticks - m_StartTimeLoading, "first loading", "time");
		m_StartTimeLoading = 0;
	}

	public void GetTimingTrackLelLoadingStart()
	{
		m_StartTimeLelLoading=System.DateTime.Now.Ticks;
	}
	/// <summary>
	/// 获得游戏内场景载入时间
	/// </summary>
	public void GetTimingTrackLelLoading()
	{
		GetTimingTrack ("level_loading", System.DateTime.Now.Ticks - m_StartTimeLelLoading, "level loading", "times");
		m_StartTimeLelLoading = 0;
	}

	public void GetTimingTrackLelDownloadStart()
	{
		m_StartTimeLelDownload=System.DateTime.Now.Ticks;
	}
	/// <summary>
	/// 获得游戏内场景初始化时间
	/// </summary>
	public void GetTimingTrackLelDownload()
	{
		GetTimingTrack ("level_download", System.DateTime.Now.Ticks - m_StartTimeLelDownload, "level download", "timess");
		m_StartTimeLelDownload = 0;
	}
	
	/// <summary>
	/// 报错用的
	/// </summary>
	/// <param name="description">Description.</param>
	/// <param name="fatal">If set to <c>true</c> fatal.</param>
	public void GetExceptionTrack(string description,bool fatal)
	{
		switch(m_ControlMgr.PlatformType)
		{
		case EM_PlatformType.Google:
			
			break;
			
			
		}
		
	}
	/// <summary>
	/// 跟踪社交的
	/// </summary>
	/// <param name="network">Network.</param>
	/// <param name="action">Action.</param>
	/// <param name="target">Target.</param>
	public void GetSocialTrack(string network,string action,string target)
	{
		switch(m_ControlMgr.PlatformType)
		{
		case EM_PlatformType.Google:
			
			
			break;
			
			
		}
		
	}
	
	/// <summary>
	/// 跟踪sign in的
	/// </summary>
	/// <param name="userId">User identifier.</param>
	/// <param name="category">Category.</param>
	/// <param name="action">Action.</param>
	public void GetUserSignIn(string userId,string category, string action){
		switch(m_ControlMgr.PlatformType)
		{
		case EM_PlatformType.Google:
			
			
			break;
		}
	}
	
	/// <summary>
	/// 计时记录
	/// </summary>
	/// <param name="category">Category.</param>
	/// <param name="timingInterval">Timing interval.</param>
	/// <param name="variable">Variable.</param>
	/// <param name="timingLabel">Timing label.</param>
	public void GetTimingTrack(string category, long timingInterval, string variable, string timingLabel)
	{
		switch(m_ControlMgr.PlatformType)
		{
		case EM_PlatformType.Google:
			break;
		}
	}
	/// <summary>
	/// 活动里边的看过几个优惠，一次性上传看几次
	/// </summary>
	public void GetEventTrackActiviesNum(){
		switch(m_ControlMgr.PlatformType)
		{
		case EM_PlatformType.Google:
			break;
		}
	}
	
	/// <summary>
	/// 记录活动某ID点击信息
	/// </summary>
	/// <param name="index">Index.</param>
	public void GetEventTrackActiviesClickIndex(string index){
		// Index "5" gives the event name "activies_click_5".
		string IndexString="activies_click_"+index;
		m_ControlMgr.m_PhoneHelper.GetEventTrack(IndexString,"CLICK","ACTIVITIES",1);
		
	}
	/// <summary>
	/// 记录活动某ID显示信息
	/// </summary>
	/// <param name="index">Index.</param>
	public void GetEventTrackActiviesShowIndex(string index){
		string IndexString="activies_show_"+index;
		m_ControlMgr.m_PhoneHelper.GetEventTrack(IndexString,"SHOW","ACTIVITIES",1);
	}
	/// <summary>
	/// 记录活动点击总数
	/// </summary>
	public void GetEventTrackActiviesClickNum(){
		switch(m_ControlMgr.PlatformType)
		{
		case EM_PlatformType.Google:
			break;
		}
	}
	
	/// <summary>
	/// 生成一次记录事项
	/// </summary>
	/// <param name="category">Category.</param>
	/// <param name="action">Action.</param>
	/// <param name="label">Label.</param>
	/// <param name="value">Value.</param>
	public void GetEventTrack(string category, string action, string label, long value = 1)
	{
		switch(m_ControlMgr.PlatformType)
		{
		case EM_PlatformType.Google:
			break;

		}

	}

	

	public int GetAppNum(){
		return 0;
	}
	
	public void InitUnity(string getid,string zon){
		m_IfVungle=0;
	}
	
	public void InitVungle(string getid){
		m_IfVungle=1;
	}
	public void InitApplovin(){
		m_IfVungle=2;
	}
	
	/// <summary>
	/// Off Android the result is always false. m_IfVungle == 2 also returns false.
	/// </summary>
	public bool CheckAd(bool IfNotEnough){
		if (Application.platform == RuntimePlatform.Android) {
			m_IfNotEnough=IfNotEnough;
			bool CanPlayVideo=false;			
			
			if(m_IfVungle==1){
				if (Application.platform == RuntimePlatform.Android) {
					Debug.LogError("去看了一眼是否存在广告");
					CanPlayVideo=findJavaClass.CallStatic<bool> ("isReady");
				}
			}else if(m_IfVungle==0){
				CanPlayVideo=Advertisement.IsReady(zoneId);
			}else if(m_IfVungle==2){
			}
			return CanPlayVideo;
		} 
		return false;
	}
	
	/// <summary>
	/// 去播放视频
	/// </summary>
	public void StartADPlay(){
		if (Application.platform == RuntimePlatform.Android) {
			if(m_IfVungle==1){
				// The key is saved before the native show. Both ad-end callbacks delete it, so it
				// remains set if neither callback arrives.
				PlayerPrefs.SetString ("HasPlayAd", ClickAdType);
				PlayerPrefs.Save ();
				Debuger.Log("Vungle_Video_Start");
				if (Application.platform == RuntimePlatform.Android) {
					findJavaClass.CallStatic ("show", PlacementId);
				}
			}else if(m_IfVungle==0){
				Debuger.Log("Unity_Video_Start");
				ShowOptions options = new ShowOptions();
				options.resultCallback = HandleShowResult;
				Advertisement.Show(zoneId,options);
			}else if(m_IfVungle==2){
				Debuger.Log("AppLovin_Video_Start");
			}
		}
	}
	/// <summary>
	/// Finished reports CLOSE_FINISHED. Skipped and Failed both report an error with a reason text.
	/// </summary>
	private void HandleShowResult (ShowResult result) 
	{
		switch (result)
		{
		case ShowResult.Finished:
			GetEventTrack ("Unity_Play_Success","AD","AD",1);

			m_ControlMgr.OnMBEResultReceived ("CLOSE_FINISHED");
			break;
		case ShowResult.Skipped:
			GetEventTrack ("Unity_Play_Faild","AD","AD",1);
			m_ControlMgr.OnSPBrandEngageErrorReceived ("Video was skipped.");
			break;
		case ShowResult.Failed:
			GetEventTrack ("Unity_Play_Faild","AD","AD",1);
			m_ControlMgr.OnSPBrandEngageErrorReceived ("Video failed to show.");
			break;
		}
	}


	void onAppLovinEventReceived(string ev) 
	{
		// The substring tests run in order. Only an approved reward and a failed load lead to
		// action.
		if (ev.Contains("REWARDAPPROVEDINFO")){
			GetEventTrack ("AppLovin_Play_Success","AD","AD",1);
			m_ControlMgr.OnMBEResultReceived("CLOSE_FINISHED");
		}else
		if (ev.Contains("LOADEDREWARDED")){
			
		}else
		if (ev.Contains("LOADREWARDEDFAILED")){
			GetEventTrack ("Unity_Play_Faild","AD","AD",1);
			m_ControlMgr.OnSPBrandEngageErrorReceived ("Video was LOADREWARDEDFAILED.");
		}else
		if (ev.Contains("HIDDENREWARDED")){
		}
	}

	void onVideoView_CallBack(){
		UnityEngine.Debug.Log("正在播放");
	}
	
	void onAdStart_CallBack(){
		UnityEngine.Debug.Log("开始播放");

	}
	
	void onAdPlayableChanged_CallBack(string isAdPlayable){
		if (isAdPlayable == "true") {
			UnityEngine.Debug.Log("onAdPlayableChanged_CallBack,true");
		}else{
			UnityEngine.Debug.Log("onAdPlayableChanged_CallBack,false");
		}
	}
	
	
	void onAdUnavailable_CallBack(string reason){
		// The label follows the IfNotEnough value from the last CheckAd call.
		if(m_IfNotEnough){
			GetEventTrack ("Vungle_Play_Faild_NotEn","AD","AD",1);
		}else{
			GetEventTrack ("Vungle_Play_Faild_Scence","AD","AD",1);
		}
		m_ControlMgr.OnSPBrandEngageErrorReceived(reason);
	}
	
	/// <summary>
	/// 没钱啦看视频
	/// </summary>
	public void F_MoneyNotEnoughVideoRequest(){
		m_ControlMgr.StartAd ();
	}

	public void F_MoneyNotEnoughVideoFisrtRequest(bool IfNotEnough=false){
		m_ControlMgr.StartAdFirst (IfNotEnough);
	}
	
	public void F_MoneyNotEnoughVideo()
	{
		m_ControlMgr.StartBrandEngage ();
	}
	
	/// <summary>
	/// 发送给AppsFlyer
	/// </summary>
	/// <param name="PurchaseValue">Purchase value.</param>
	public void F_SendAppsFlyer(string PurchaseValue) 
	{
		if (Application.platform == RuntimePlatform.Android) {
			
		}
	}

	public void F_SendChartboost(string sku,string Data,string token){
	}
	
	/// <summary>
	/// 清除本地通知
	/// </summary>
	public void F_GcmCleam()
	{
		if (Application.platform == RuntimePlatform.Android) {
			Debuger.Log("F_GcmCleamStart");
			findJavaClass.CallStatic("clearNf");
			Debuger.Log("F_GcmCleam");
		}
	}

	/// <summary>
	/// 判断另一个应用是否是存在
	/// </summary>
	/// <returns><c>true</c>, if app installed was fed, <c>false</c> otherwise.</returns>
	/// <param name="packageName">Package name.</param>
	public bool F_IsAppInstalled(string packageName)
	{
		
		Debuger.Log ("Before F_IsAppInstalled");

		return false;
	}

	public int F_GetInternalFiles(){
		int files=0;	
		return files;
	}

	/// <summary>
	/// Stores msg as the bonus bid, sets the flag and sends FacebookBonusEvent with "-1".
	/// </summary>
	void FacebookBonus_CallBack(string msg){
		print("PhoneHelperFb:"+msg);
		this.IfFacebookBonus = true;
		m_ControlMgr.m_EventMgr.SendEvent (EM_GAMEEVENT.FacebookBonusEvent, "-1", null);

		FacebookBonusBid = msg;
	}
	
	/// <summary>
	/// Ends the game.
	/// </summary>
	public void OutApp(){

		// Logs GoTime, capped at 600, before asking the native class to exit.
		m_ControlMgr.m_PhoneHelper.CallHolaAnalysislog("T02",GoTime.ToString());
		findJavaClass.CallStatic ("exit");
	}

	public void StopSpinLate(){
		CheckBigAnimAndPlaySound();
	}
	
	private void StopSpining(){
		// slotsResultOk goes out first. The two fly-end events follow only when their positions
		// exist and the matching bar object is in the scene.
		m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.slotsResultOk, null, null);
		if(m_ControlMgr.m_DBMgr.m_slotsDB.AlightIconPos.Count!=0){
			if(GameObject.Find("AlightBar")){
				m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.AlightFlyEnd, null, null);
			}
		}
		if(m_ControlMgr.m_DBMgr.m_slotsDB.BigIconFlyPos.Count!=0){
			if(GameObject.Find("BigIconFlyBar")){
				m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.BigIconFlyEnd, null, null);
			}
		}
	}


	public void WaitForRandomActiveInfoBox(Hashtable par){
		Debuger.Log ("时间宝箱位置的随机广告要来了");
		// A second call within 3 seconds overwrites the parameters. The first delayed run then
		// uses the new ones, and the second finds null.
		waitPar = par;
		Invoke ("StartRandomActiveInfoBox", 3);
	}
	
	private void StartRandomActiveInfoBox(){
		// Shows the box only while a ScenceView is present. waitPar is cleared either way.
		if(GameObject.Find ("Camera").GetComponent<ScenceView>()){
			m_ControlMgr.m_AlertMgr.F_ShowAlert (EM_AlertStyle.RandomActiveInfoBox, string.Empty);
			m_ControlMgr.m_DBMgr.m_SettingDB.F_GetRandomAct(waitPar);
			
			m_ControlMgr.m_DBMgr.m_SettingDB.StopRandomCallBack = false;
		}
		waitPar = null;
	}


	public bool CheckBigAnimAndPlaySound(){
		// When any fly or jump-wild animation is pending, the end of the spin is delayed;
		// otherwise StopSpining runs at once. The return value tells the caller which path was
		// taken.
		if(m_ControlMgr.m_DBMgr.m_slotsDB.BigIconFlyPos.Count!=0||m_ControlMgr.m_DBMgr.m_slotsDB.AlightIconPos.Count!=0||(m_ControlMgr.m_DBMgr.m_slotsDB.V_JumpWild=="JumpWild"&&m_ControlMgr.m_DBMgr.m_slotsDB.JumpWildIconPos.Count!=0)){
			PlayBigAnim();
			return true;
		}else{
			StopSpining();
			return false;
		}
	}

	private void PlayBigAnim(){
		// All pending animation events fire together, and a single StopSpinTime delay covers them
		// before StopSpining.
		if(m_ControlMgr.m_DBMgr.m_slotsDB.BigIconFlyPos.Count!=0){
			m_ControlMgr.m_EventMgr.SendEvent (EM_GAMEEVENT.hasBigIconFly,null,null);
		}
		if(m_ControlMgr.m_DBMgr.m_slotsDB.AlightIconPos.Count!=0){
			m_ControlMgr.m_EventMgr.SendEvent (EM_GAMEEVENT.hasAlightFly,null,null);
		}
		if(m_ControlMgr.m_DBMgr.m_slotsDB.V_JumpWild=="JumpWild"&&m_ControlMgr.m_DBMgr.m_slotsDB.JumpWildIconPos.Count!=0){
			m_ControlMgr.m_EventMgr.SendEvent (EM_GAMEEVENT.hasJumpWild,null,null);
		}
		Invoke ("StopSpining", m_ControlMgr.m_DBMgr.m_slotsDB.StopSpinTime);
	}
	
	
	
	//新ADJust方式
	public void CallHolaAnalysislog(string Key){
		if(Application.platform == RuntimePlatform.Android) {
		}
	}
	public void CallHolaAnalysislog(string Key,string value){
		if(Application.platform == RuntimePlatform.Android) {
		}
	}
	// Another name for the same analysis log: callers use both names with the same tags.
	public void CallNormetiaAnalysislog(string Key){ CallHolaAnalysislog(Key); }
	public void CallNormetiaAnalysislog(string Key,string value){ CallHolaAnalysislog(Key,value); }
	
	public void CallLogPayment(string playerId,string iabPurchaseOriginalJson,string iabPurchaseSignature){
		if(Application.platform == RuntimePlatform.Android) {
		}
	}
	
	public void CallGuestLogin(string playerId){
		if(Application.platform == RuntimePlatform.Android) {
		}
	}
	
	public void CallFacebookLogin(string playerId,string openId,string openToken){
		if(Application.platform == RuntimePlatform.Android) {
		}
	}
	
	public void CallafPurchase(string revenue,string purchaseId){
		if(Application.platform == RuntimePlatform.Android) {
		}
	}

	public void CallstopShow(){
		Debug.LogError ("记录一下:stopShow");
		if (UnityEngine.Application.platform == RuntimePlatform.Android) {
			m_ControlMgr.m_PhoneHelper.canReLoad=false;
		}
	}

	public void CallwakeUpShow(){
		Debug.LogError ("记录一下:wakeUpShow");
		if (UnityEngine.Application.platform == RuntimePlatform.Android) {
			m_ControlMgr.m_PhoneHelper.canReLoad=false;
		}
	}

	public void CallbackToHomePageShow(){
		Debug.LogError ("记录一下:backToHomePageShow");
		if (UnityEngine.Application.platform == RuntimePlatform.Android) {
			m_ControlMgr.m_PhoneHelper.canReLoad=false;
		}
	}

	void onStopAdEnd_CallBack(){
		F_ShowIntestitialSuccess ("stop");
	}

	void onWakeUpAdEnd_CallBack(){
		F_ShowIntestitialSuccess ("wakeup");
	}

	void onBackHomeAdEnd_CallBack(){
		F_ShowIntestitialSuccess ("backhome");
	}

	public void F_ShowIntestitialSuccess(string PidId){
		Hashtable newPar=new Hashtable();
		// The placement name, such as "stop", "wakeup" or "backhome", is posted as the type.
		newPar.Add("type",PidId);
		m_ControlMgr.m_WebHelper.F_PostInfoGetResult ("showIntestitial", newPar, null);
	}


	public void SendDesc(int type){
		// Same mapping as F_BuyItem, except that 34 falls to "ACTI34". Types 2 and 3 leave the
		// label from the previous call in the field.
		if(type==1){
			DescString="FIRST";
		}else if(type==8){
			DescString="GIFT";
		}else if(type==4){
			DescString="EVENT";
		}else if(type==5){
			DescString="SHOP";
		}else if(type==30){
			DescString="PIGY";
		}else if(type==31){
			DescString="MEGA";
		}else if(type==32){
			DescString="TOUR_MEGA";
			type=0;
		}else if(type==33){
			DescString="MONTHLY";
		}else if(type>3){
			DescString="ACTI"+type.ToString("n0");
		}
		int MissionId = 0;
		if (m_ControlMgr.m_DBMgr.m_slotsDB.m_NowMission != null) {
			MissionId = m_ControlMgr.m_DBMgr.m_slotsDB.m_NowMission.Id;
		}
		m_ControlMgr.m_PhoneHelper.CallHolaAnalysislog ("T0C","M:"+0+"|G:"+MissionId+"|S:"+DescString);
		// CloseShop runs after 5.5 seconds unless CancelCloseShop is called first.
		Invoke ("CloseShop", 5.5f);
	}

	public void CloseShop(){
		int MissionId = 0;
		if (m_ControlMgr.m_DBMgr.m_slotsDB.m_NowMission != null) {
			MissionId = m_ControlMgr.m_DBMgr.m_slotsDB.m_NowMission.Id;
		}
		// Same layout as the T0C log, with "|T:5" added.
		m_ControlMgr.m_PhoneHelper.CallHolaAnalysislog ("T0C1","M:"+0+"|G:"+MissionId+"|S:"+DescString+"|T:"+5);
	}

	public void CancelCloseShop(){
		CancelInvoke ("CloseShop");
	}

	/// <summary>
	/// MD5加密方式
	/// </summary>
	/// <returns>The M d5 hash.</returns>
	/// <param name="input">Input.</param>
	public string CalculateMD5Hash(string input)
	{
		// step 1, calculate MD5 hash from input
		MD5 md5 = System.Security.Cryptography.MD5.Create();
		// The input is UTF-8 encoded. The 16-byte hash becomes 32 uppercase hex characters, two
		// per byte.
		byte[] inputBytes = System.Text.Encoding.UTF8.GetBytes(input);
		byte[] hash = md5.ComputeHash(inputBytes);
		
		// step 2, convert byte array to hex string
		StringBuilder sb = new StringBuilder();
		for (int i = 0; i < hash.Length; i++)
		{
			sb.Append(hash[i].ToString("X2"));
		}
		return sb.ToString();
	}
	
	
	public void onAdEnd_CallBack(){
		Debug.LogError("播放成功结束:");
		// The marker key is removed only if present, so a missing key causes no extra save.
		if (PlayerPrefs.GetString ("HasPlayAd", "false") != "false") {
			PlayerPrefs.DeleteKey("HasPlayAd");
			PlayerPrefs.Save ();
		}
		// Pending ad reward state is cleared before the result is reported, so CheckAppNum will
		// not pay the same ad again.
		m_ControlMgr.m_PhoneHelper.IfADBag = false;
		m_ControlMgr.m_DBMgr.m_SettingDB.V_AppNum=0;
		m_ControlMgr.m_DBMgr.m_SettingDB.V_AppFileNum=0;
		m_ControlMgr.m_DBMgr.m_SettingDB.V_NoAlertCoins="0";
		m_ControlMgr.m_DBMgr.m_SettingDB.AdPlayIsComplete = "true";
		// A daily placement reports its own close code. PlacementId goes back to "poor" at the
		// end.
		if (PlacementId == "daily") {
			m_ControlMgr.OnMBEResultReceived ("CLOSE_DAILYFINISHED");	
		}else{
			m_ControlMgr.OnMBEResultReceived ("CLOSE_FINISHED");	
		}
		
		m_ControlMgr.m_DBMgr.m_BagDB.F_GetADCoins (true);
		m_ControlMgr.m_DBMgr.m_LvDB.F_GetVideo777Info();
		PlacementId = "poor";
	}
	
	public void onAdEndNotFinished_CallBack(){
		Debug.LogError("播放提前结束:");
		if (PlayerPrefs.GetString ("HasPlayAd", "false") != "false") {
			PlayerPrefs.DeleteKey("HasPlayAd");
			PlayerPrefs.Save ();
		}
		m_ControlMgr.m_PhoneHelper.IfADBag = false;
		m_ControlMgr.m_DBMgr.m_SettingDB.V_AppNum=0;
		m_ControlMgr.m_DBMgr.m_SettingDB.V_AppFileNum=0;
		m_ControlMgr.m_DBMgr.m_SettingDB.V_NoAlertCoins="0";
		// Marks the ad as incomplete and reports CLOSE_NOTFINISHED, without paying coins.
		m_ControlMgr.m_DBMgr.m_SettingDB.AdPlayIsComplete = "false";
		m_ControlMgr.OnMBEResultReceived ("CLOSE_NOTFINISHED");
		m_ControlMgr.m_DBMgr.m_LvDB.F_GetVideo777Info();
		PlacementId = "poor";
	}

	void OnApplicationPause(bool isFocus){
		// Unity passes true when the app is paused and false when it resumes.
		if (isFocus) {
			Debug.LogError("程序切换到后台");
		} else {
			Debug.LogError("程序切换到前台");
			// Resume logs are limited by GoTime: 120 then 123 logs only at 120. Once GoTime
			// reaches 600, it never exceeds LastSendPauseTime + 5 again.
			if (GoTime > LastSendPauseTime + 5) {
				LastSendPauseTime = GoTime;
				m_ControlMgr.m_PhoneHelper.CallHolaAnalysislog("T02",GoTime.ToString());
			}
			// The wakeup interstitial is shown at most once per entry in InterstitialAD, and only
			// while canReLoad is still true.
			if(canReLoad&&(m_ControlMgr.m_DBMgr.m_SettingDB.InterstitialAD.Contains("wakeup"))){
				m_ControlMgr.m_DBMgr.m_SettingDB.InterstitialAD.Remove("wakeup");
				m_ControlMgr.m_PhoneHelper.CallwakeUpShow();
			}
			m_ControlMgr.m_PhoneHelper.canReLoad=true;
		}
	}
}
