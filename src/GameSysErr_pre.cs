/*
 * A modal error and notice popup that turns an integer error code into title, message and button
 * text, and runs a follow-up action when it is closed. F_ShowAlert parses the code into
 * m_IsErrType, and SetInfoValue fills three string fields, mostly from the string table by numeric
 * id. Start copies those fields into the labels once, so F_ShowAlert must run before Start for its
 * text to appear. Closing through F_ClosedAlert, the EscCloseAlert event or OnClickClose resyncs
 * on network errors, plays a sound, unregisters, runs the type's action and reports Cancel to the
 * alert manager.
 */
using UnityEngine;

public class GameSysErr_pre : ViewBase ,AlertHandler,EventHandler
{
	public UILabel TitleLab;
	public UILabel InfoLab;
	public UILabel BtnLab;
	public AudioClip CloseSound;
	
	/// <summary>
	/// Set only by F_ShowAlert; SetInfoValue, CheckMisInfoAgain, ErrOnClose and ErrOnCloseSpc all
	/// branch on it.
	/// </summary>
	private EM_ErrType m_IsErrType;
	/// <summary>
	/// Starts empty, and stays empty when the chosen case never assigns it: MaintainNetWork,
	/// HadGetReward, StartGameBag and StartGameGcm set no title, and BagBonus or an unmatched value
	/// sets none of the three strings.
	/// </summary>
	private string m_titleStr = string.Empty;
	private string m_InfoStr = string.Empty;
	private string m_BtnStr = string.Empty;
	
	
	
	// Use this for initialization
	void Start () {
		
		safeUseDB();
		
		// Lets the Esc broadcast reach HandleEventMsg; OnClickClose removes this registration
		// again.
		RegisterEventHandle(EM_GAMEEVENT.EscCloseAlert,this);
		
		// The labels are written only here, so strings changed by a later F_ShowAlert call are not
		// shown.
		TitleLab.text = m_titleStr;
		InfoLab.text = m_InfoStr;
		BtnLab.text = m_BtnStr;
	}
	
	
	
	//////////////////////////////////////////////////////////////////////////////////
	//
	//	AlertHandler implement
	//
	/////////////////////////////////////////////////////////////////////////////////
	public void F_ShowAlert(string Parameter)
	{
		safeUseDB();
		
		// int.Parse throws FormatException on non-numeric text; "3" becomes the enum member with
		// value 3, and an integer with no matching member is cast without error and falls through
		// every switch case.
		m_IsErrType = (EM_ErrType)int.Parse(Parameter);
		
		SetInfoValue();
	}
	
	public void F_ClosedAlert()
	{
		safeUseDB();
		
		// Runs the same close path as the Esc event, so the resync, sound and Cancel result all
		// happen here too.
		OnClickClose();
	}
	
	//////////////////////////////////////////////////////////////////////////////////
	//
	//	EventHandler implement
	//
	/////////////////////////////////////////////////////////////////////////////////
	
	public void HandleEventMsg(EM_GAMEEVENT EventId,string Parameter1 ,string Parameter2)
	{
		// Any other event id is ignored.
		if(EventId == EM_GAMEEVENT.EscCloseAlert)
		{
			OnClickClose();
		}
		
		
	}	
	//////////////////////////////////////////////////////////////////////////////////
	//
	//	Button Event
	//
	/////////////////////////////////////////////////////////////////////////////////
	
	private void OnClickCloseForSpc()
	{
		// Unlike OnClickClose, this path skips the network resync, the close sound and
		// unregistering, and its type actions leave out the GameIsPlayed scene change.
		ErrOnCloseSpc();
	
		ViewBase.m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.Cancel , string.Empty ,string.Empty );
	}
	
	private void OnClickClose()
	{
		
		// Runs first, while m_IsErrType still holds the code of the popup being closed.
		CheckMisInfoAgain();
		
		// The close sound plays only when the effects setting is nonzero.
		if(ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
		{
			ViewBase.m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(CloseSound,false);
		}
		
		UnregisterObjEvent(this);
		
		ErrOnClose();
		
		// The alert manager always gets Cancel with empty strings, whatever the error type.
		ViewBase.m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.Cancel , string.Empty ,string.Empty );
	}
	
	
	
	//////////////////////////////////////////////////////////////////////////////////
	//
	//	Fun
	//
	/////////////////////////////////////////////////////////////////////////////////
	private void CheckMisInfoAgain()
	{
		// Mission and pay data are resynced only after a network loss or reconnect, and only when
		// the object named "Camera" carries a ScenceView component.
		if(m_IsErrType == EM_ErrType.NetConnectLost || m_IsErrType == EM_ErrType.NetConnectAgain)
		{
			if(GameObject.Find("Camera").GetComponent<ScenceView>()) {
				GameObject.Find("Camera").GetComponent<ScenceView>().SyncMissionAndPay();
			}
		}
	}
	
	private void SetInfoValue()
	{
		
		// Each case picks string-table ids or ready-made text for one error type; nothing here
		// touches the labels.
		switch(m_IsErrType)
		{
		case EM_ErrType.GameIsNotComp:

			m_titleStr = ViewBase.m_ControlMgr.m_DBMgr.F_GetStrById(30009);

			m_InfoStr = ViewBase.m_ControlMgr.m_DBMgr.F_GetStrById(30010);				
				

			m_BtnStr = ViewBase.m_ControlMgr.m_DBMgr.F_GetStrById(30016);


			break;
			
		case EM_ErrType.DownLoadResErr:
			
			m_titleStr = ViewBase.m_ControlMgr.m_DBMgr.F_GetStrById(60026);
			
			m_InfoStr = ViewBase.m_ControlMgr.m_DBMgr.F_GetStrById(30012);				
				 
			m_BtnStr = ViewBase.m_ControlMgr.m_DBMgr.F_GetStrById(30013);	
		
			break;
			
		case EM_ErrType.FreeSpaceNotEnough:
			
			
			m_titleStr = ViewBase.m_ControlMgr.m_DBMgr.F_GetStrById(60026);
			
			m_InfoStr =ViewBase.m_ControlMgr.m_DBMgr.F_GetStrById(10063);
			
			
			m_BtnStr = ViewBase.m_ControlMgr.m_DBMgr.F_GetStrById(30013);	
			
			break;
	
		case EM_ErrType.NetConnectLost:

			m_titleStr = ViewBase.m_ControlMgr.m_DBMgr.F_GetStrById(30040);

			m_InfoStr = ViewBase.m_ControlMgr.m_DBMgr.F_GetStrById(30041);				
			
			m_BtnStr = ViewBase.m_ControlMgr.m_DBMgr.F_GetStrById(30042);	
			break;
			
		// Shows exactly the same title, message and button strings as NetConnectLost.
		case EM_ErrType.NetConnectAgain:
			
			m_titleStr = ViewBase.m_ControlMgr.m_DBMgr.F_GetStrById(30040);
			
 
			m_InfoStr = ViewBase.m_ControlMgr.m_DBMgr.F_GetStrById(30041);				
			
				
			m_BtnStr = ViewBase.m_ControlMgr.m_DBMgr.F_GetStrById(30042);	
			break;
		case EM_ErrType.accountErr:

			m_titleStr = ViewBase.m_ControlMgr.m_DBMgr.F_GetStrById(10079);
			
			
			m_InfoStr = ViewBase.m_ControlMgr.m_DBMgr.F_GetStrById(10078);
			
			m_BtnStr = ViewBase.m_ControlMgr.m_DBMgr.F_GetStrById(10018);
			break;
			
		case EM_ErrType.FBUserFirstLogin:
			
			m_titleStr = ViewBase.m_ControlMgr.m_DBMgr.F_GetStrById(10032);
			
			
			// The "n0" format adds digit grouping with no decimals, so a bonus of 5000 appears as
			// "5,000" under an English culture; the game name fills the second placeholder.
			m_InfoStr =string.Format(ViewBase.m_ControlMgr.m_DBMgr.F_GetStrById(10029),
									ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.V_fbGetBonus.ToString("n0"),
									ViewBase.m_ControlMgr.m_PhoneHelper.m_GameName);	
			m_BtnStr = ViewBase.m_ControlMgr.m_DBMgr.F_GetStrById(30013);
			break;
		case EM_ErrType.FBInitTimeOut:
			
			m_titleStr = ViewBase.m_ControlMgr.m_DBMgr.F_GetStrById(30011);
			
			
			m_InfoStr = ViewBase.m_ControlMgr.m_DBMgr.F_GetStrById(30012);				
			
			
			m_BtnStr = ViewBase.m_ControlMgr.m_DBMgr.F_GetStrById(30013);	
			break;

		case EM_ErrType.FBUserLike:
			
			m_titleStr = ViewBase.m_ControlMgr.m_DBMgr.F_GetStrById(10041);
			
			
			m_InfoStr =string.Format(ViewBase.m_ControlMgr.m_DBMgr.F_GetStrById(10040),
									ViewBase.m_ControlMgr.m_PhoneHelper.m_GameName);	
			m_BtnStr = ViewBase.m_ControlMgr.m_DBMgr.F_GetStrById(30013);
			break;	
		case EM_ErrType.BonusErr:
			
			m_titleStr = ViewBase.m_ControlMgr.m_DBMgr.F_GetStrById(60030);
			
			
			m_InfoStr =ViewBase.m_ControlMgr.m_DBMgr.F_GetStrById(60031);

			m_BtnStr = ViewBase.m_ControlMgr.m_DBMgr.F_GetStrById(30013);
			break;		
		case EM_ErrType.GameIsPlayed:
			
			m_titleStr = ViewBase.m_ControlMgr.m_DBMgr.F_GetStrById(30017);
			
			
			m_InfoStr =ViewBase.m_ControlMgr.m_DBMgr.F_GetStrById(30018);
			

			m_BtnStr = ViewBase.m_ControlMgr.m_DBMgr.F_GetStrById(30014);

			break;
			
		case EM_ErrType.LevelBetErr:
			
			// The high-roller amount from the current mission is formatted into the title rather
			// than into the message.
			m_titleStr = string.Format(ViewBase.m_ControlMgr.m_DBMgr.F_GetStrById(60033),
									ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.HighRoller.ToString("n0"));
			
			
			m_InfoStr =ViewBase.m_ControlMgr.m_DBMgr.F_GetStrById(60034);
			

			m_BtnStr = ViewBase.m_ControlMgr.m_DBMgr.F_GetStrById(30013);

			break;
		case EM_ErrType.MaintainNetWork:
			
			
			
			// The maintenance text and button come from the phone helper instead of the string
			// table, and the title keeps whatever value it held before.
			m_InfoStr = ViewBase.m_ControlMgr.m_PhoneHelper.V_MaintainText;
			

			m_BtnStr = ViewBase.m_ControlMgr.m_PhoneHelper.V_ManitainBtn;

			break;		

		case EM_ErrType.HadGetReward:
			
			
			m_InfoStr =ViewBase.m_ControlMgr.m_DBMgr.F_GetStrById(10084);
			

			m_BtnStr = ViewBase.m_ControlMgr.m_DBMgr.F_GetStrById(30013);

			break;		
		case EM_ErrType.LevelUnlock:
			
			m_titleStr = ViewBase.m_ControlMgr.m_DBMgr.F_GetStrById(10312);
			
			
			m_InfoStr =string.Format(
									ViewBase.m_ControlMgr.m_DBMgr.F_GetStrById(10005),
									ViewBase.m_ControlMgr.m_DBMgr.m_MissionDB.V_UnlockValue);
			

			m_BtnStr = ViewBase.m_ControlMgr.m_DBMgr.F_GetStrById(30013);

			break;	
		
		case EM_ErrType.FacebookUnlock:
			
			m_titleStr = ViewBase.m_ControlMgr.m_DBMgr.F_GetStrById(10312);
			
			
			m_InfoStr =ViewBase.m_ControlMgr.m_DBMgr.F_GetStrById(10007);
			

			m_BtnStr = ViewBase.m_ControlMgr.m_DBMgr.F_GetStrById(30013);
			
			break;	
		case EM_ErrType.VipUnlock:
			
			m_titleStr = ViewBase.m_ControlMgr.m_DBMgr.F_GetStrById(10312);
			
			
			m_InfoStr =string.Format(
									ViewBase.m_ControlMgr.m_DBMgr.F_GetStrById(60035),
									ViewBase.m_ControlMgr.m_DBMgr.m_MissionDB.V_UnlockValue);
			

			m_BtnStr = ViewBase.m_ControlMgr.m_DBMgr.F_GetStrById(30013);
			
			break;				
		// Assigns nothing, so the popup shows whatever strings the fields already hold.
		case EM_ErrType.BagBonus:

			break;		
		case EM_ErrType.FBInvite:
				
				m_titleStr = ViewBase.m_ControlMgr.m_DBMgr.F_GetStrById(10082);
				
			
				// Fills two placeholders, the number of invited friends and the bonus, in that
				// order.
				m_InfoStr = string.Format(ViewBase.m_ControlMgr.m_DBMgr.F_GetStrById(10083),
					ViewBase.m_ControlMgr.m_DBMgr.m_FriendGiftDB.V_FBFriendInvitedNum,
					ViewBase.m_ControlMgr.m_DBMgr.m_FriendGiftDB.V_FBFriendInvitedBonus);
			

				m_BtnStr = ViewBase.m_ControlMgr.m_DBMgr.F_GetStrById(30013);

				// Looks up a bag gift by the invite gift id; the returned value is not stored.
				ViewBase.m_ControlMgr.m_DBMgr.m_BagDB.F_GetGiftById(ViewBase.m_ControlMgr.m_DBMgr.m_FriendGiftDB.V_FBFriendInvitedID);
				
			
			break;	
		case EM_ErrType.StartGameBag:
			
			// Message and button text come straight from BagDB fields, and no title is set.
			m_InfoStr = ViewBase.m_ControlMgr.m_DBMgr.m_BagDB.V_StartGameBagMsg;

			m_BtnStr = ViewBase.m_ControlMgr.m_DBMgr.m_BagDB.V_StartGameBagBtn;
			
			break;	
		case EM_ErrType.StartGameGcm:
			
			m_InfoStr = ViewBase.m_ControlMgr.m_DBMgr.m_BagDB.V_gcmBagTex;

			m_BtnStr = ViewBase.m_ControlMgr.m_DBMgr.m_BagDB.V_m_gcmBagBtn;
			
			break;	

			
		}
			
		
		
	}
	
	
	/// <summary>
	/// Only four types are handled: GameIsPlayed changes to the "Game" scene, FBInitTimeOut changes
	/// to "Quit", accountErr opens an email, and NetConnectLost does nothing.
	/// </summary>
	private void ErrOnClose()
	{
		
		if(m_IsErrType == EM_ErrType.GameIsPlayed) {
			
				ViewBase.m_ControlMgr.m_DBMgr.F_ChangeScence("Game",false,false,true,false);
		}
		else if(m_IsErrType == EM_ErrType.NetConnectLost) {
		}
		else if(m_IsErrType == EM_ErrType.FBInitTimeOut) {
			
			ViewBase.m_ControlMgr.m_DBMgr.F_ChangeScence("Quit",false,true);
		}
		else if(m_IsErrType == EM_ErrType.accountErr) {
			
			ViewBase.m_ControlMgr.m_PhoneHelper.F_SendEmail();
			
		}
		
		
	}
	
	/// <summary>
	/// Same actions as ErrOnClose except for GameIsPlayed, which here produces no scene change.
	/// </summary>
	private void ErrOnCloseSpc()
	{
		
		if(m_IsErrType == EM_ErrType.NetConnectLost) {
		}
		else if(m_IsErrType == EM_ErrType.FBInitTimeOut) {
			
			ViewBase.m_ControlMgr.m_DBMgr.F_ChangeScence("Quit",false,true);
		}
		else if(m_IsErrType == EM_ErrType.accountErr) {
			
			ViewBase.m_ControlMgr.m_PhoneHelper.F_SendEmail();
		}
		
	}
	
}
