/*
 * Runs a wheel-spin bonus popup with a main wheel and a gold wheel, using turntable settings held
 * in SettingDB. Awake fills the labels from those settings. A spin posts "winMultiplySpin" to the
 * server, and the reply picks the wheel and the stop slot. Update then animates the chosen wheel
 * to a stop, and StopSpinNow applies the result. Buying more spins goes through the phone helper,
 * and the CheckPay event reveals the bought slots. Closing pays out allWin and resets every
 * turntable setting, so the popup must be closed through OnClickCloseLate before it can be shown
 * again fresh.
 */
using UnityEngine;
using System.Collections;
using System.Xml;
using System.Collections.Generic;

public class SpinTurntable_pre : ViewBase,AlertHandler,EventHandler
{
	private MissionDB.MissionInfo m_myMission;
	
	private SlotsWinLineMgr slotsWinLineMgr;
	private SlotsRewardMgr slotsRewardMgr;

	public GameObject   BuyButton;
	public GameObject[] BuyTurntable;
	public GameObject   MainTurntable;
	public GameObject   GoldTurntable;
	public GameObject   Out ;
	public GameObject   Buy ;
	public GameObject[] TurntableObj;
	public UILabel[]    Turntable_value;
	public UILabel[]    Turntable_goldValue;
	public GameObject[] MiniGoldTurntable;
	public UILabel[]    MiniGoldTurntableLable;
	public UILabel      price;
	public UILabel      collect;
	public GameObject   HasSpinGold;
	public UILabel      TotalWin;
	public GameObject   CollectButtonObj;
	public GameObject   LoadingAdmin;
	public GameObject   LockButton;

	private string      tableString;
	private long        allWin;
	/// <summary>
	/// Stop angle in degrees for each wheel slot, indexed by the server's "index" attribute; values
	/// must lie in Unity's 0 to 360 Euler range for the stop check in Update to match.
	/// </summary>
	public  float[]     SetAngles;
	private int         StopIndex;

	private float       m_PlaySpeed;
	private float       m_NowRondY;
	private bool        Spining;
	private int         TurntableNum;

	public AudioClip    BgAudio;
	public AudioClip    BoomAudio;
	public AudioClip    m_Wheel;
	public AudioClip    m_WheelEnd;
	public AudioClip    BuyEnd;

	private AudioSource m_Source;
	private AudioSource m_SourceBg;
	private XmlDocument m_xmlDoc = new XmlDocument();
	/// <summary>
	/// Indices of bought spin slots already used, so a later CheckPay does not show their
	/// BuyTurntable objects again.
	/// </summary>
	private List<int> HasSpin = new List<int>();

	void Awake()
	{
		safeUseDB();
		RegisterEventHandle(EM_GAMEEVENT.EscCloseAlert, this);
		RegisterEventHandle(EM_GAMEEVENT.CheckPay     , this);
		RegisterEventHandle(EM_GAMEEVENT.PayOver      , this);
		m_myMission      = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission;
		slotsWinLineMgr  = GameObject.Find ("LinePanel").GetComponent<SlotsWinLineMgr>();
		slotsRewardMgr   = GameObject.Find ("RewardPanel").GetComponent<SlotsRewardMgr>();
		// Turntable_goldValue is filled from the same index, so it needs at least as many entries
		// as Turntable_value.
		for(int i=0;i<Turntable_value.Length;i++)
		{
			// The literal backslash-n is appended and then replaced with a real newline, so a
			// value of "5" shows as "5" above "X".
			tableString = m_ControlMgr.m_DBMgr.m_SettingDB.SpinTurntable_value[i]+"\\nX";
			Turntable_value[i].text = tableString.Replace("\\n","\n");

			tableString = m_ControlMgr.m_DBMgr.m_SettingDB.SpinTurntable_goldValue[i]+"\\nX";
			Turntable_goldValue[i].text = tableString.Replace("\\n","\n");

		}
		price.text = "$" + m_ControlMgr.m_DBMgr.m_SettingDB.SpinTurntable_price;
		// SpinTurntable_collect holds "collected_needed" as two numbers joined by an underscore,
		// shown here as "collected/needed"; a value without "_" makes Split('_')[1] throw.
		collect.text = m_ControlMgr.m_DBMgr.m_SettingDB.SpinTurntable_collect.Split('_')[0]+"/"+m_ControlMgr.m_DBMgr.m_SettingDB.SpinTurntable_collect.Split('_')[1];
		TotalWin.text = long.Parse(m_ControlMgr.m_DBMgr.m_SettingDB.SpinTurntable_base).ToString("n0");
		CollectButtonObj.SetActive(false);
		m_SourceBg = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(BgAudio,true);
		m_ControlMgr.m_PhoneHelper.F_InitShopItem(m_ControlMgr.m_DBMgr.m_SettingDB.SpinTurntable_pid);
	}

	void Update()
	{
		if(Spining)
		{
			m_NowRondY += m_PlaySpeed * Time.deltaTime;
			TurntableObj[TurntableNum].transform.localEulerAngles = new Vector3 (0,0,m_NowRondY);
			// Unity reports localEulerAngles.z as 0 to 360 whatever m_NowRondY is, so this checks
			// for a window of plus or minus 5 degrees around the target slot's angle.
			if(TurntableObj[TurntableNum].transform.localEulerAngles.z<SetAngles[StopIndex]+5 && TurntableObj[TurntableNum].transform.localEulerAngles.z>SetAngles[StopIndex]-5)
			{
				// The wheel only stops in the window once it has slowed past -81; at full speed it
				// passes through the window and keeps turning.
				if(m_PlaySpeed>-81)
				{
					Spining = false;
					TurntableObj[TurntableNum].transform.localEulerAngles = new Vector3 (0,0,SetAngles[StopIndex]);
					StopDiamondStartEff();
					m_Source = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_WheelEnd,false);
					Invoke("StopSpinNow",1);
				}
			}
			else
			{
				// Starting from -600, adding 100 per second takes about 5.2 seconds to reach -80.
				// After that the wheel coasts at about -80 degrees per second until it enters the
				// window.
				if(m_PlaySpeed<=-80)
				{
					m_PlaySpeed += Time.deltaTime*100;
				}
			}
		}
	}

	public override void OnClickDoSomeThings()
	{
		OnClickClose();
	}

	public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
	{
		if (EventId == EM_GAMEEVENT.EscCloseAlert) 
		{
			
		} 
		else if(EventId == EM_GAMEEVENT.CheckPay) 
		{
			// Any result except the exact string "False" clears the first-buy offer.
			if(Parameter1!="False")
			{
				m_ControlMgr.m_DBMgr.m_SettingDB.FiristBuy_pid = string.Empty;
				m_ControlMgr.m_DBMgr.m_SettingDB.FirstBuy_remainder = 0;
			}
			// buyCount is the number of spin slots bought. At 10 no more can be bought, and
			// BuyTurntable needs at least buyCount entries.
			if(int.Parse(m_ControlMgr.m_DBMgr.m_SettingDB.SpinTurntable_buyCount)>0)
			{
				if(int.Parse(m_ControlMgr.m_DBMgr.m_SettingDB.SpinTurntable_buyCount)==10)
				{
					BuyButton.SetActive(false);
				}
				for(int i=0;i<int.Parse(m_ControlMgr.m_DBMgr.m_SettingDB.SpinTurntable_buyCount);i++)
				{
					if(!HasSpin.Contains(i))
					{
						BuyTurntable[i].SetActive(true);
					}
				}
				m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(BuyEnd,false);
			}
		}
		else if(EventId == EM_GAMEEVENT.PayOver) 
		{
			DisableLoading();
		}
	}

	public void F_ShowAlert(string Parameter)
	{

	}

	void StopSpinNow()
	{
		if(TurntableNum==0)
		{
			// The number of mini gold wheels shown equals the collected count from the
			// server-updated collect string. Only newly shown ones take the label of the slot just
			// won, so earlier ones keep their values.
			for(int i=0;i<int.Parse(m_ControlMgr.m_DBMgr.m_SettingDB.SpinTurntable_collect.Split('_')[0]);i++)
			{
				if(!MiniGoldTurntable[i].activeSelf)
				{
					MiniGoldTurntable[i].SetActive(true);
					MiniGoldTurntableLable[i].text = m_ControlMgr.m_DBMgr.m_SettingDB.SpinTurntable_value[StopIndex];
				}
			}
			// Slots 0 to spinCount-1 count as used and are hidden, which keeps CheckPay from
			// showing them again.
			for(int i=0;i<int.Parse(m_ControlMgr.m_DBMgr.m_SettingDB.SpinTurntable_spinCount);i++)
			{
				HasSpin.Add(i);
				BuyTurntable[i].SetActive(false);
			}
			LockButton.SetActive(false);
		}
		else
		{
			// Gold-wheel result: the mini wheels are cleared and the popup returns to the main
			// view after 2 seconds.
			for(int i=0;i<MiniGoldTurntableLable.Length;i++)
			{
				MiniGoldTurntableLable[i].text = string.Empty;
			}
			HasSpinGold.SetActive(true);
			collect.gameObject.SetActive(false);
			Invoke("OnCloseI",2);
		}
		collect.text = m_ControlMgr.m_DBMgr.m_SettingDB.SpinTurntable_collect.Split('_')[0]+"/"+m_ControlMgr.m_DBMgr.m_SettingDB.SpinTurntable_collect.Split('_')[1];
		// The payout is base times multiplier, worked out in float and cut down to a whole number;
		// for example base "2000" and m "3" give 6000, shown as "6,000".
		allWin = (long)(float.Parse(m_ControlMgr.m_DBMgr.m_SettingDB.SpinTurntable_base)*float.Parse(m_ControlMgr.m_DBMgr.m_SettingDB.SpinTurntable_m));
		TotalWin.text = allWin.ToString("n0");
		CollectButtonObj.SetActive(true);
	}

	void OnClickSpin()
	{
		// Spins left are buyCount minus spinCount; with none left the buy panel opens instead of a
		// spin.
		if(int.Parse(m_ControlMgr.m_DBMgr.m_SettingDB.SpinTurntable_buyCount)-int.Parse(m_ControlMgr.m_DBMgr.m_SettingDB.SpinTurntable_spinCount)>0)
		{
			Spin("0");
		}
		else
		{
			OnClickI();
		}
    }

	/// <summary>
	/// index "0" asks for the main wheel and "1" for the gold wheel. If no reply clears the loading
	/// overlay, it is hidden after 30 seconds.
	/// </summary>
	void Spin(string index)
	{
		LockButton.SetActive(true);
		CancelInvoke("DisableLoading");
		Invoke("DisableLoading",30);
		NetManager.RequestCallbackStringTable callBack = new NetManager.RequestCallbackStringTable(OnClickSpinCallBack);
		Hashtable mySendLogonMsg = new Hashtable();
		{
			mySendLogonMsg.Add("type",index.ToString());
		}
		m_ControlMgr.m_WebHelper.F_PostInfoGetResult("winMultiplySpin", mySendLogonMsg,callBack,false);
	}
	void OnClickSpinCallBack(string xml)
	{
		// An empty root element ends here, without starting a spin and without clearing the lock
		// or the loading overlay.
		if(xml=="<root></root>")
		{
			return;
		}
		else
		{
			// The settings are updated from the reply before the local parse, so StopSpinNow later
			// reads the new counts, collect string and multiplier.
			m_ControlMgr.m_DBMgr.m_SettingDB.SpinTurntable(xml);
			
			m_xmlDoc.LoadXml(xml);
			
			XmlNode node = m_xmlDoc.SelectSingleNode("root/result");
			
			if(node!=null)
			{
				// A missing attribute keeps the value from the previous spin.
				if(node.Attributes["type"] != null)
				{
					TurntableNum = int.Parse(node.Attributes["type"].Value);
				}
				
				if(node.Attributes["index"] != null)
				{
					StopIndex = int.Parse(node.Attributes["index"].Value);
				}
				// Negative speed turns the wheel with decreasing Z; Update slows it toward -80.
				m_PlaySpeed = -600;
				Spining = true;

				StopDiamondStartEff();
				m_Source = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_Wheel,false);
			}
			else
			{
				TurntableNum = 0;
				StopIndex = 0;
			}
			DisableLoading();
		}
	}

	void OnClickI()
	{
		MainTurntable.SetActive(false);
		GoldTurntable.SetActive(false);
		Out.SetActive(false);
		Buy.SetActive(true);
	}

	void OnCloseI()
	{
		CancelInvoke("OnCloseI");
		LockButton.SetActive(false);
		MainTurntable.SetActive(true);
		GoldTurntable.SetActive(false);
		Out.SetActive(false);
		Buy.SetActive(false);
	}

	void OnClickGold()
	{
		// The gold wheel opens only when it has not been spun yet and the collect count is full,
		// as in "3_3"; the "0_0" reset state is excluded.
		if(m_ControlMgr.m_DBMgr.m_SettingDB.SpinTurntable_goldSpinCount=="0" && m_ControlMgr.m_DBMgr.m_SettingDB.SpinTurntable_collect.Split('_')[0]==m_ControlMgr.m_DBMgr.m_SettingDB.SpinTurntable_collect.Split('_')[1] && m_ControlMgr.m_DBMgr.m_SettingDB.SpinTurntable_collect!="0_0")
		{	
			MainTurntable.SetActive(false);
			GoldTurntable.SetActive(true);
			Out.SetActive(false);
			Buy.SetActive(false);
			StopDiamondStartEff();
			m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(BoomAudio,false);
		}
	}

	void OnClickSpinGold()
	{
		Spin("1");
	}

	void OnClickCollect()
	{
		// The exit panel is shown while the gold wheel is ready, or while main spins remain and
		// the gold wheel is unused; otherwise collecting closes the popup.
		if(m_ControlMgr.m_DBMgr.m_SettingDB.SpinTurntable_goldSpinCount=="0" && m_ControlMgr.m_DBMgr.m_SettingDB.SpinTurntable_collect.Split('_')[0]==m_ControlMgr.m_DBMgr.m_SettingDB.SpinTurntable_collect.Split('_')[1])
		{				
			MainTurntable.SetActive(false);
			GoldTurntable.SetActive(false);
			Out.SetActive(true);
			Buy.SetActive(false);
		}
		else if(int.Parse(m_ControlMgr.m_DBMgr.m_SettingDB.SpinTurntable_buyCount)-int.Parse(m_ControlMgr.m_DBMgr.m_SettingDB.SpinTurntable_spinCount)>0 && m_ControlMgr.m_DBMgr.m_SettingDB.SpinTurntable_goldSpinCount=="0")
		{
			MainTurntable.SetActive(false);
			GoldTurntable.SetActive(false);
			Out.SetActive(true);
			Buy.SetActive(false);
		}
		else
		{
			OnClickClose();
		}
	}

	void OnClickClose()
	{
		StopDiamondBgEff();
		LockButton.SetActive(true);
		MainTurntable.SetActive(false);
		GoldTurntable.SetActive(false);
		Out.SetActive(false);
		Buy.SetActive(false);
		// A multiplier of "1" means nothing was won, so the server payout and coin event are
		// skipped. Otherwise the balance takes the win the server pays (its reply is not read)
		// and the close waits 5 seconds for the coin animation.
		if(m_ControlMgr.m_DBMgr.m_SettingDB.SpinTurntable_m!="1")
		{
			m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getWinMultiplyBonus", null,null,false);
			m_ControlMgr.m_DBMgr.m_LvDB.F_ChangePlayerPointOnly(allWin);
			m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.OnlyAddCoinAdmin, allWin.ToString(),"true");
			Invoke("OnClickCloseLate",5f);
		}
		else
		{
			OnClickCloseLate();
		}
	}
	void OnClickCloseLate()
	{
		CancelInvoke("OnClickCloseLate");
		// The CanSpin event is sent only when StartRewardTopCollectNum is zero; otherwise an error
		// is logged and no event is sent.
		if(m_ControlMgr.m_DBMgr.m_slotsDB.StartRewardTopCollectNum==0)
		{
			m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.CanSpin,null,null);
		}
		else
		{
			Debuger.LogError("无法Spin："+m_ControlMgr.m_DBMgr.m_slotsDB.StartRewardTopCollectNum);
		}
		// Every turntable setting returns to its empty state, with m set to "1" so a later close
		// pays nothing until the server sends new values.
		m_ControlMgr.m_DBMgr.m_SettingDB.SpinTurntable_base = "0";
		m_ControlMgr.m_DBMgr.m_SettingDB.SpinTurntable_value = null;
		m_ControlMgr.m_DBMgr.m_SettingDB.SpinTurntable_pid = null;
		m_ControlMgr.m_DBMgr.m_SettingDB.SpinTurntable_price = "0";
		m_ControlMgr.m_DBMgr.m_SettingDB.SpinTurntable_collect = "0_0";
		m_ControlMgr.m_DBMgr.m_SettingDB.SpinTurntable_maxCount = "0";
		m_ControlMgr.m_DBMgr.m_SettingDB.SpinTurntable_buyCount = "0";
		m_ControlMgr.m_DBMgr.m_SettingDB.SpinTurntable_spinCount = "0";
		m_ControlMgr.m_DBMgr.m_SettingDB.SpinTurntable_goldValue = null;
		m_ControlMgr.m_DBMgr.m_SettingDB.SpinTurntable_goldSpinCount = "0";
		m_ControlMgr.m_DBMgr.m_SettingDB.SpinTurntable_m = "1";
		UnregisterObjEvent (this);
		m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.forgo,string.Empty,string.Empty);
	}
	
	void OnClickBuy()
	{
		m_ControlMgr.m_PhoneHelper.F_BuyItem(m_ControlMgr.m_DBMgr.m_SettingDB.SpinTurntable_pid,10001,"PRODUCT_SKU_AND_USER_ID_AND_DATE",30);
		// In the Windows and macOS editors no loading overlay is shown. On devices it shows until
		// PayOver arrives or 30 seconds pass.
		if(Application.platform != RuntimePlatform.WindowsEditor && Application.platform != RuntimePlatform.OSXEditor)
		{
			LoadingAdmin.SetActive(true);
			CancelInvoke("DisableLoading");
			Invoke("DisableLoading",30);
		}
	}

	void DisableLoading()
	{
		// Cancelling first makes it harmless to call this both from the timeout and from a reply.
		CancelInvoke("DisableLoading");
		LoadingAdmin.SetActive(false);
	}

	void StopDiamondBgEff()
	{
		if(m_SourceBg!=null && m_SourceBg.isPlaying == true)
		{
			m_SourceBg.Stop();
		}
	}

	void StopDiamondStartEff()
	{
		if(m_Source!=null && m_Source.isPlaying == true)
		{
			m_Source.Stop();
		}
	}
}
