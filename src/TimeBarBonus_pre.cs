/*
 * Shows a time-bar bonus popup with three amounts read from slotsDB and a skin chosen by the
 * current mission. Start sends TimeBar "0", fills the labels and plays a sound. Closing hides the
 * popup and sends the coin event and TimeBar "2". About three seconds later Update zeroes
 * V_TimeBarBonusAll and returns the alert as forgone.
 */
using UnityEngine;

public class TimeBarBonus_pre : ViewBase , AlertHandler , EventHandler
{
	public UISprite MainBG;
	public GameObject main;
	public UILabel TimeBarC;
	public UILabel TimeBarI;
	public UILabel TimeBarI2;
	public UILabel TimeBarT;

	private bool m_IfDelay5 = false;
	private float m_DelayGo5 = 0;
	/// <summary>
	/// The delay length in seconds, 3 despite the field names.
	/// </summary>
	private float m_DelayTime5 = 3f;

	void Start () 
	{
		safeUseDB();
		m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.TimeBar,"0",null);

		RegisterEventHandle(EM_GAMEEVENT.EscCloseAlert, this);
		InitTimaBarBonus();
		PlaySoundEff();
	}

	void Update()
	{
		//3秒后自动关闭
		if(m_IfDelay5 == true)
		{
			m_DelayGo5 += Time.deltaTime;
			// The delay is counted in frame time, so the alert closes on the first frame after 3
			// seconds have passed.
			if(m_DelayGo5 > m_DelayTime5)
			{
				m_IfDelay5 = false;
				
				//反注册
				UnregisterObjEvent (this);
				// V_TimeBarBonusAll is only zeroed after the coin event in OnClickClose has sent
				// its value.
				m_ControlMgr.m_DBMgr.m_slotsDB.V_TimeBarBonusAll = 0;
				m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.forgo,"","");
			}
		}
	}

	void InitTimaBarBonus()
	{
		string _ResPack = "TimeBarBonus";
		
		string _missionName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
		Texture2D _MainTexture = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(_missionName,_ResPack);
		m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(MainBG,_ResPack,_MainTexture,"AllPngWH",string.Empty);
		MainBG.MakePixelPerfect();
		
		long _TimeBarBonusC = m_ControlMgr.m_DBMgr.m_slotsDB.V_TimeBarBonusC;
		long _TimeBarBonusT = m_ControlMgr.m_DBMgr.m_slotsDB.V_TimeBarBonusT;
		long _TimeBarBonusAll = m_ControlMgr.m_DBMgr.m_slotsDB.V_TimeBarBonusAll;
		TimeBarC.text = "$" + _TimeBarBonusC.ToString("n0");

		// TimeBarI2 is used when the C amount equals the total, and TimeBarI otherwise; only the
		// chosen label is enabled here.
		if(_TimeBarBonusC == _TimeBarBonusAll)
		{
			TimeBarI2.enabled = true;
			TimeBarI2.text = "$" + _TimeBarBonusT.ToString("n0");
		}	
		else
		{
			TimeBarI.enabled = true;
			TimeBarI.text = "$" + _TimeBarBonusT.ToString("n0");
		}
		TimeBarT.text = "$" + _TimeBarBonusAll.ToString("n0");
	}

	#region AlertHandler

	public void F_ShowAlert(string Parameter)
	{

	}

	public void F_ClosedAlert()
	{
		safeUseDB();
		OnClickClose();
	}

	void OnClickClose()
	{
		// Esc and alert close can both call this; only the first call sends the coin event.
		if(m_IfDelay5)
		{
			return;
		}
		m_IfDelay5 = true;
		//关闭背景
		main.SetActive(false);
		m_ControlMgr.m_AlertMgr.F_SetAlertBackAlpha(0.0f);
		
		m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.OnlyAddCoinAdmin,m_ControlMgr.m_DBMgr.m_slotsDB.V_TimeBarBonusAll.ToString() ,"true");
		m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.TimeBar,"2",null);
	}
	


	public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
	{
		if (EventId == EM_GAMEEVENT.EscCloseAlert) 
		{
			OnClickClose();
		} 
	}
	#endregion

	void PlaySoundEff()
	{
		string _missionName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
		// The clip is played only if the mission's resource pack has it and the effect setting is
		// not zero.
		if(m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(_missionName,"TimeBarWinEff") != null)
		{
			if(m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
			{
				m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(_missionName,"TimeBarWinEff"),false);
			}
		}
	}
}
