/*
 * Drives a timed collect-bonus button: server results arrive as game events through
 * HandleEventMsg, and Update then counts claim time up once per second on the player's pay record.
 * Each tick goes through ShowDayImg, which counts the displayed cooldown down and redraws the
 * button through CheckCanGetInfo or CheckCanGetInfoEnd, chosen by m_IfEngBonus. A click either
 * starts a claim or shows a not-ready alert. While a claim is pending, m_notBtn pauses the
 * per-second redraw and GetBonus disables the collider. Start must run before any event, because
 * the redraw code reads m_PayInfo.
 */
using System;
using System.Collections;
using UnityEngine;
using System.Security.Cryptography;


public class CollectBox_pre : ViewBase, EventHandler
{
	public GameObject Eff1;
	public GameObject Eff2;
	public GameObject Eff3;
	public GameObject Eff4;
	public GameObject CollectBet;
	public UILabel CollectBetLab;
	public GameObject TimeObjs1;

	public UISprite Collect;
	public UILabel ContionNum;
	public UILabel ContionNumNew;

	public AudioClip GetCollectAudioClip;

	private string m_CoolStr=string.Empty;
	private bool m_IfCollect=false;
	private string m_Collect="collect";
	private string m_NotCollect="NotCollect";
	
	public BoxCollider GetBonus;
	
	private bool m_ifNoviceTipsScr=false;
	
	private LevelDB.PlayerPay m_PayInfo;
	private int m_CanGetGold;
	private int m_NextGetGold;
	private int m_NextPassTime;
	private int m_GetPart;
	private int m_AllPart;
	/// <summary>
	/// Fraction of a second carried between frames; Update takes whole seconds out of it.
	/// </summary>
	private float m_PassTime=0f;
	private float m_TimeSlider=0f;
	/// <summary>
	/// Stays false until the first CollectOk or CollectOk2, so clicks and ticks do nothing before
	/// the server has answered.
	/// </summary>
	private bool m_IsRecvInfo=false;
	/// <summary>
	/// True while a claim request is in flight; it stops Update from redrawing the button until an
	/// event or CloseDayBonus clears it.
	/// </summary>
	private bool m_notBtn=false;
	private bool m_IfEngBonus=false;
	private bool m_CollectServer=false;
	
	void Start()
	{
		RegisterEventHandle(EM_GAMEEVENT.CollectOk,this);
		RegisterEventHandle(EM_GAMEEVENT.CollectNotOk,this);
		RegisterEventHandle(EM_GAMEEVENT.CollectOk2,this);
		RegisterEventHandle(EM_GAMEEVENT.CollectNotOk2,this);
		
		RegisterEventHandle(EM_GAMEEVENT.CheckDayBonus,this);
				
		m_PayInfo=m_ControlMgr.m_DBMgr.m_LvDB.V_PlayerPay;
	}
	
	/// <summary>
	/// 与新手不符合的小提示 
	/// </summary>
	public void F_NoviceError()
	{
		if(!m_ControlMgr.m_DBMgr.m_LvDB.V_isNew)
            return;
		
		if(!m_IfCollect)
			return;
		
		if(m_ControlMgr.m_DBMgr.m_LvDB.V_PlayerPay.m_Progress == 0.8)
        {
             return;
        }
	}

	
	void  Update()
	{
		if(m_IsRecvInfo && m_PayInfo!=null)
		{
			// Subtracting 1 instead of zeroing keeps the leftover. For example, 0.98 + 0.05 = 1.03
			// adds one second to m_PayInfo.m_PassTime and carries 0.03.
			m_PassTime += Time.deltaTime;
			if (m_PassTime >= 1)
			{	
				m_PassTime--;
				m_PayInfo.m_PassTime++;
				if(!m_notBtn)
					ShowDayImg(true);
			}
		}
	}
	
	public void  HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
	{
		if(EventId == EM_GAMEEVENT.CollectOk)
		{
			// 获取收集第一步成功 即拥有可领取物品
			if(Parameter1=="1"||Parameter1=="2")
			{
				// Restarts the sub-second accumulator so the first tick after the server answer is
				// a full second away.
				m_PassTime=0f;
				
				m_IfEngBonus = true;
				// 首次登陆领取当日奖励时间置0
			}
			else if(Parameter1=="0")
				m_IfEngBonus = false;
			
			m_IsRecvInfo = true;
			ShowDayImg();
			m_notBtn=false;
			
            if(m_ControlMgr.m_DBMgr.m_LvDB.V_PlayerPay.m_Progress == 0.8f)
            {            
				Eff4.SetActive(true);
			}
			else{
				Eff4.SetActive(false);
			}		
		}
		else if(EventId == EM_GAMEEVENT.CollectOk2)
		{
			// 领取成功
			m_NextPassTime= m_PayInfo.m_PayInterval;
			m_PassTime=0f;
			GetBonus.enabled=true;
			
			if(m_ControlMgr.m_DBMgr.m_LvDB.V_PlayerPay.IfBet!=0)
			{
				CollectBet.gameObject.SetActive(true);
				CollectBetLab.text=string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10143),m_ControlMgr.m_DBMgr.m_LvDB.V_PlayerPay.IfBet.ToString()); 
			}
			else
			{
				CollectBet.gameObject.SetActive(false);
			}
			
			if(Parameter1=="1"||Parameter1=="2")
			{
				m_IfEngBonus = true;
				// Only sends the coin event here, while the "0" branch below also credits the
				// points locally and plays the collect sound, and only when m_GetPay is positive.
				m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.OnlyAddCoinAdmin,m_ControlMgr.m_DBMgr.m_LvDB.V_PlayerPay.m_GetPay.ToString(),"true");
			}
			else if(Parameter1=="0")
			{
				if(m_ControlMgr.m_DBMgr.m_LvDB.V_PlayerPay.m_GetPay>0)
				{
				Debuger.Log("OnlyAddCoinAdmin4");
				m_ControlMgr.m_DBMgr.m_LvDB.F_ChangePlayerPointOnly(m_ControlMgr.m_DBMgr.m_LvDB.V_PlayerPay.m_GetPay);
				m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.OnlyAddCoinAdmin,m_ControlMgr.m_DBMgr.m_LvDB.V_PlayerPay.m_GetPay.ToString(),"true");
                GetCollectPayAudio();
				}
				
				
				m_IfEngBonus = false;
			}
			
			m_IsRecvInfo = true;
			ShowDayImg();
            
			m_notBtn=false;
		}
		else if(EventId == EM_GAMEEVENT.CollectNotOk)
		{
			if(m_ControlMgr.m_DBMgr.m_LvDB.V_PlayerPay.IfBet!=0)
			{
				CollectBet.gameObject.SetActive(true);
				CollectBetLab.text=string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10143),m_ControlMgr.m_DBMgr.m_LvDB.V_PlayerPay.IfBet.ToString()); 
			}
			else
			{
				CollectBet.gameObject.SetActive(false);
			}
			
			m_notBtn=false;
			GetBonus.enabled=true;
		}
		else if(EventId == EM_GAMEEVENT.CollectNotOk2)
		{
			if(m_ControlMgr.m_DBMgr.m_LvDB.V_PlayerPay.IfBet!=0)
			{
				CollectBet.gameObject.SetActive(true);
				CollectBetLab.text=string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10143),m_ControlMgr.m_DBMgr.m_LvDB.V_PlayerPay.IfBet.ToString()); 
			}
			else
			{
				CollectBet.gameObject.SetActive(false);
			}
			
			GetBonus.enabled=true;
			
			m_notBtn=false;
			
			// The first claim could not complete, so the button is forced back to its collectable
			// sprite.
			m_IfCollect=true;
				Collect.spriteName=m_Collect;// 无法完成首次领取 强制允许
		}
	}
	
	void AlphaEnd()
	{
	}
	
	void OnClick()
	{
		m_ControlMgr.m_PhoneHelper.CallHolaAnalysislog("T06","04");
		if(m_IsRecvInfo)
		{	
			// m_GetPart comes from the last redraw, so a click shows the not-ready alert until a
			// whole interval has passed.
			if(m_GetPart <1)
			{
				// 领取时间不到
				m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.ShopNew2,"0");
			}
			else if(m_ControlMgr.m_DBMgr.m_LvDB.V_PlayerPay.m_Progress == 0.8f)
			{
				GetBonus.enabled=false;
				m_IfCollect=false;
				Collect.spriteName=m_NotCollect;
				m_notBtn=true;
				
				// The reward reaches CanOpenDayBonus through this web request rather than through
				// F_GetUserCollect2.
				NetManager.RequestCallbackStringTable reqCB = CanOpenDayBonus;
				Hashtable ht = new Hashtable();
				ht.Add("stu", 0);
				ht.Add("isnew", "1");
				m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getSlotClaim", ht, reqCB, false);
				
				if(m_ControlMgr.m_DBMgr.m_SettingDB.V_IfNoviceTipsThird==0)
				{
					m_ifNoviceTipsScr=true;
				}
			}else{
				GetBonus.enabled=false;
				m_IfCollect = false;
				Collect.spriteName=m_NotCollect;
				
				if(m_ControlMgr.m_DBMgr.m_SettingDB.V_IfNoviceTipsThird == 0)
				{//新手引导
					m_ifNoviceTipsScr = true;
				}
				
				m_notBtn = true;
				m_ControlMgr.m_DBMgr.m_LvDB.F_GetUserCollect2(1);
			}
		}
		m_ControlMgr.m_PhoneHelper.GetEventTrack("click_bonus", "CLICK", "UI", 1L);
	}

	/// <summary>
	/// Lets the level database take in the server reply first, then recomputes whole intervals from
	/// m_PayInfo. The alert appears only when at least one interval is ready, and the name passed
	/// to it must match CloseDayBonus.
	/// </summary>
	public void CanOpenDayBonus(string xml){
		m_ControlMgr.m_DBMgr.m_LvDB.UserCollect_CallBack22(xml);
		// Integer division: with a 3600-second interval, 3599 seconds gives 0 and 3600 gives 1. An
		// interval of 0 throws DivideByZeroException.
		m_GetPart= m_PayInfo.m_PassTime/m_PayInfo.m_PayInterval;
		if(m_GetPart >=1)
		{
			m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.DayBonusNew8,string.Empty,gameObject,"CloseDayBonus");
		}
	}

	private void CloseDayBonus()
	{
		GetBonus.enabled=true;
		// Cancel restores the timer display. Any other result re-arms the button, and the collect
		// sprite is shown only outside the final stage.
		if(m_ControlMgr.m_AlertMgr.V_getLastAlertRetVal == EM_AlertRetVal.Cancel)
		{
			m_IsRecvInfo = true;
			ShowDayImg();
			m_notBtn=false;
		}
		else
		{
			m_IfCollect=true;
			if(!m_IfEngBonus)
				Collect.spriteName=m_Collect;
			
			m_notBtn=false;
		}
	}

	/// <summary>
	/// Shows the day image.
	/// </summary>
	private void ShowDayImg(bool m_IfEngBonus2 = false)
	{
		// Counts the displayed cooldown down by one before formatting it. For example, 600 becomes
		// 599, which is "00:09:59". Only the hours component of the TimeSpan is shown, so a
		// cooldown of a day or more drops its days.
		if(m_NextPassTime > 0)
		{
			m_NextPassTime--;
			
			TimeSpan ts=new TimeSpan(0, 0, m_NextPassTime);
			m_CoolStr=string.Format("{0:00}:{1:00}:{2:00}",ts.Hours,ts.Minutes,ts.Seconds);
		}
		
		if(m_IfEngBonus)
		{
			CheckCanGetInfoEnd();
		}
		else
		{
			CheckCanGetInfo();
		}
	}
	/// <summary>
	/// Checks the can get info.最后一个部分
	/// </summary>
	private void CheckCanGetInfoEnd()
	{//3部分
		TimeObjs1.SetActive(true);
		ContionNum.enabled=true;
		ContionNumNew.enabled=true;
		
		// Both part counts use integer division by the same interval, so the same zero-interval
		// rule holds here.
		m_GetPart= m_PayInfo.m_PassTime/m_PayInfo.m_PayInterval;
		m_AllPart= m_PayInfo.m_coolPayTime/m_PayInfo.m_PayInterval;
		
		if(m_GetPart >=1)
		{
			ContionNum.enabled=false;
			if(m_ControlMgr.m_DBMgr.m_LvDB.V_PlayerPay.m_Progress == 0.8f)
            { 
				ContionNumNew.text="SPIN";
				Eff3.SetActive(false);
			}
			else
			{
				ContionNumNew.text="COLLECT";
				Eff3.SetActive(true);
			}
			
			Eff1.SetActive(false);
			Eff2.SetActive(true);
			
			// When ready, the result is zero or negative, so ShowDayImg stops counting down. When
			// waiting, the result is the seconds left, which the next tick decrements and formats.
			m_NextPassTime=m_PayInfo.m_PayInterval - m_PayInfo.m_PassTime;
			m_TimeSlider=0;
		}
		else
		{
			ContionNum.text=string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10033),m_CoolStr);
			ContionNumNew.enabled=false;
			
			Eff1.SetActive(true);
			Eff2.SetActive(false);
			
			m_NextPassTime=m_PayInfo.m_PayInterval - m_PayInfo.m_PassTime;
			m_TimeSlider=0;
		}
	}
	
	private void CheckCanGetInfo()
	{//1 2部分
		ContionNum.enabled=true;
		ContionNumNew.enabled=true;
		
		m_GetPart= m_PayInfo.m_PassTime/m_PayInfo.m_PayInterval;
		m_AllPart= m_PayInfo.m_coolPayTime/m_PayInfo.m_PayInterval;
		
		if(m_GetPart >=1)
		{
			// The total payout covers every part of the cool period. For example, 10800 / 3600 = 3
			// parts at 100 each gives 300.
			m_CanGetGold=(int)(m_AllPart *m_PayInfo.m_PartPay);
			
			if(m_ControlMgr.m_DBMgr.m_LvDB.V_PlayerPay.m_Progress == 0.8f)
            { 
				ContionNumNew.text="SPIN";
				Eff3.SetActive(false);
			}
			else
			{
				ContionNumNew.text="COLLECT";
				Eff3.SetActive(true);
			}
			
			Eff1.SetActive(false);
			Eff2.SetActive(true);
			
			// Unlike CheckCanGetInfoEnd, the ready state here leaves m_NextPassTime unchanged.
			ContionNum.enabled=false;
		}
		else
		{
			ContionNum.text=string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10033),m_CoolStr);
			ContionNumNew.enabled=false;
			Eff1.SetActive(true);
			Eff2.SetActive(false);
			
			m_NextPassTime=m_PayInfo.m_PayInterval - m_PayInfo.m_PassTime;
			
			m_TimeSlider=0;
		}
	}

	private void GetCollectPayAudio()
	{
		m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(GetCollectAudioClip, false);
	}

}
