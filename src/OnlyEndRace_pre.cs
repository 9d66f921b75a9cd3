/*
 * Race-end popup that closes itself after three seconds, on Esc, or from its buttons. A checkbox
 * sprite starts from the race DB's send-result flag, is toggled by OnClickSend, and is written
 * back on every close. OnClickOther also clears loaded resource packs and changes scene.
 */
using UnityEngine;

public class OnlyEndRace_pre : ViewBase, AlertHandler,EventHandler {

	public UISprite YesSellect;

	public AudioClip SoundEff;
	private AudioSource m_EffSource;


	private bool m_IfDestory=true;
	/// <summary>
	/// Countdown in seconds; Update subtracts frame time and closes at zero.
	/// </summary>
	private float m_DestoryTimeGo=3.0f;

	void Start () {
		safeUseDB();
		RegisterEventHandle(EM_GAMEEVENT.EscCloseAlert,this);

		if(m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect!=0) {
			m_EffSource=m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(SoundEff,false);
		}

		setInfo();

		//-服务器本身默认不回传排位赛结算信息
		if(m_ControlMgr.m_DBMgr.m_RaceDB.V_IfSendMeResule){
			YesSellect.enabled=true;
		}else{
			YesSellect.enabled=false;
		}
	}
	
	void Update(){

		//-超时自动退出
		if(m_IfDestory){
			m_DestoryTimeGo-=Time.deltaTime;
			if(m_DestoryTimeGo<=0){
				m_IfDestory=false;
				OnClickClose();
			}
		}
	}

	public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
	{
		if(EventId==EM_GAMEEVENT.EscCloseAlert)
		{
			OnClickClose();
		}
	}
	/// <summary>
	/// 需要展示的文字信息
	/// </summary>
	void setInfo() {
	}
	public void F_ShowAlert(string Parameter){
		
	}
	public void F_ClosedAlert(){
		safeUseDB();

		OnClickClose();

	}

	void OnClickBackGame(){

		OnClickClose();

	}
	void OnClickClose(){

		// Writing the checkbox back lets Start show the same choice the next time this popup
		// opens.
		if(YesSellect.enabled){
			m_ControlMgr.m_DBMgr.m_RaceDB.V_IfSendMeResule=true;
		}else{
			m_ControlMgr.m_DBMgr.m_RaceDB.V_IfSendMeResule=false;
		}


		if(m_EffSource!=null)		m_EffSource.Stop();
		UnregisterObjEvent(this);
		m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.forgo,string.Empty,string.Empty);

	}
	/// <summary>
	/// 退出到其他页面
	/// </summary>
	void OnClickOther(){

		OnClickClose();

		// Close runs first so the alert is handed back before packs are cleared and the scene
		// changes.
		m_ControlMgr.m_ResHelper.F_CleanAllLoadResPack();
		m_ControlMgr.m_DBMgr. F_ChangeScence("Scence", false, true, false, false);//第三个参数，指示是否保留背景音乐
		
	}

	/// <summary>
	/// 变更自己是否选中召开发送请求
	/// </summary>
	void OnClickSend(){
		if(YesSellect.enabled) {
			YesSellect.enabled=false;
		}
		
		else {
			YesSellect.enabled=true;
		}
	}
}
