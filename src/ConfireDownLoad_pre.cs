/*
 * Asks whether to download resources. F_ShowAlert stores the text inserted into the message, and
 * Start fills the labels from string ids. Yes answers OK; No, Escape and an outside close all
 * answer forgo.
 */
using UnityEngine;

public class ConfireDownLoad_pre : ViewBase,AlertHandler,EventHandler
{
	public UILabel TitleLab;
	public UILabel InfoLab;
	public UILabel YesBtnLab;
	public UILabel NoBtnLab;
	private string m_Info=string.Empty;
	private enum DownLoadInfo:int	
	{
		WantDownLoad = 1 ,
		DownLoadResOnlyOneByOne = 2,
		DownLoadResSpaceNotEnough = 3 ,
		DownLoadHowMuch = 4,
	}
	void Start () 
	{
		safeUseDB ();
		// Reads m_Info, so F_ShowAlert must have run before Start.
		ShowDownLoadConfirm ();
		RegisterEventHandle(EM_GAMEEVENT.EscCloseAlert,this);
	}
	void Update () {
	}
	public void HandleEventMsg (EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
	{
		if(EventId==EM_GAMEEVENT.EscCloseAlert){
			OnClickClose();
		}
	}

	public void F_ShowAlert (string Parameter)
	{
		m_Info = Parameter;
	}

	/// <summary>
	/// An external close counts as declining.
	/// </summary>
	public void F_ClosedAlert ()
	{
		safeUseDB ();
		OnClickClose ();
	}
	
	void OnClickYes(){
		UnregisterObjEvent(this);
		m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.OK,string.Empty,string.Empty);
	}
	void OnClickNo(){
		OnClickClose ();
	}
	void OnClickClose(){
		UnregisterObjEvent(this);
		m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.forgo,string.Empty,string.Empty);
	}
	void ShowDownLoadConfirm()
	{
		TitleLab.text = m_ControlMgr.m_DBMgr.F_GetStrById( 60026 );
		InfoLab.text = string.Format( m_ControlMgr.m_DBMgr.F_GetStrById( 10062 ) , m_Info );
		YesBtnLab.text = m_ControlMgr.m_DBMgr.F_GetStrById( 30013 );
		NoBtnLab.text = m_ControlMgr.m_DBMgr.F_GetStrById(30021);
	}
}
