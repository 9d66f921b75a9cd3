/*
 * Piggy-bank purchase popup. Start requests pig data, and a GetPigCoins reply of 0 fills prices,
 * coins and multiplier, shows the content and prepares the store item; a reply of 1 closes. The
 * first pig tap plays an effect and locks both buttons, and 4 s later Update unlocks them and
 * calls OnClickBuy; later taps buy at once. A CheckPay with gold above zero swaps to the after-buy
 * view; 6 s later Update credits the gold, logs it and closes. PayOver hides the purchase loader.
 */
using UnityEngine;

public class PigCoins_pre : ViewBase,AlertHandler,EventHandler {

	public GameObject MultObj;
	public UILabel MultLable;
	public GameObject All;
	public GameObject LoadingAdmin;

	public BoxCollider BoxBuy;
	public BoxCollider BoxPig;

	public GameObject BeforeBuy;
	public GameObject AfterBuy;

	public GameObject BtnPig;
	public GameObject BtnPigEff;

	public GameObject CloseObj;

	public UILabel PigCoins;
	public UILabel PigPid;

	public UILabel PigX2;
	private LevelDB.PigInfo m_myPig;

	private bool m_IfPigEff;

	private bool m_IfDelayBuy;
	private float m_DelayBuyGo;
	/// <summary>
	/// Seconds from the first pig tap to the automatic purchase call.
	/// </summary>
	private float m_DelayBuyTime=4.0f;

	private bool m_IfDelayBuyEnd;
	private float m_DelayBuyEndGo;
	/// <summary>
	/// Seconds from a paid CheckPay to crediting the coins and closing.
	/// </summary>
	private float m_DelayBuyEndTime=6.0f;
	/// <summary>
	/// 手机端正在处理购买的进度
	/// </summary>
	private bool m_NoClose=false;

	//---
	public void F_ShowAlert (string Parameter)
	{
		safeUseDB ();

		// All four handlers are registered on show, not in Start.
		RegisterEventHandle(EM_GAMEEVENT.EscCloseAlert,this);
		RegisterEventHandle(EM_GAMEEVENT.CheckPay,this);
		RegisterEventHandle(EM_GAMEEVENT.GetPigCoins,this);
		RegisterEventHandle(EM_GAMEEVENT.PayOver,this);

	}
	public void F_ClosedAlert(){
	}
	public override void OnClickDoSomeThings(){
		OnClickClose();
	}
	public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
	{
		// Esc is registered but this branch does nothing, so Esc leaves the popup open.
		if(EventId==EM_GAMEEVENT.EscCloseAlert)
		{
		}else if(EventId==EM_GAMEEVENT.CheckPay)
		{
			// Any reply except the exact text "False" clears the stored first-buy product id and
			// remainder.
			if(Parameter1!="False"){
				m_ControlMgr.m_DBMgr.m_SettingDB.FiristBuy_pid=string.Empty;
				m_ControlMgr.m_DBMgr.m_SettingDB.FirstBuy_remainder=0;
			}
			
			// Gold above zero means the purchase succeeded. The after-buy view shows, and the
			// coins are credited 6 seconds later. With no gold the screen stays for the receipt
			// (ShopPayEnd) that follows, which hides it and closes it on handing back.
			if(m_ControlMgr.m_DBMgr.m_ShopDB.V_GetGold>0){
				
				BoxBuy.enabled=false;
				BoxPig.enabled=false;

				m_IfDelayBuyEnd=true;

				BeforeBuy.SetActive(false);
				AfterBuy.SetActive(true);
				
			}
			
		}else if(EventId ==EM_GAMEEVENT.GetPigCoins){

			//-非法状态 -拉取猪仔数据失败
			if(int.Parse(Parameter1)==0){

				// The view's data comes from LvDB, not from the event; other reply values change
				// nothing.
				m_myPig=m_ControlMgr.m_DBMgr.m_LvDB.V_PigInfo;
				
				// Coins arrive as a string; e.g. "1234567" shows as 1,234,567.
				PigCoins.text=long.Parse(m_myPig.PigCoins).ToString("n0");
				PigPid.text=string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10205))+m_myPig.PigPrice;//-价格需要汇率转换
				
				// A rate above 0 shows both multiplier badges; e.g. rate "2" gives "X 2" and "X2".
				if(float.Parse(m_myPig.PigRate)>0){
					MultLable.text="X "+m_myPig.PigRate;
					MultObj.SetActive(true);
					
					PigX2.text="X"+m_myPig.PigRate;
					PigX2.enabled=true;
					
				}
				
				All.SetActive(true);
				LoadingAdmin.SetActive(false);

				m_ControlMgr.m_PhoneHelper.F_InitShopItem(m_myPig.PigPid);
			}else if(int.Parse(Parameter1)==1){

				OnClickClose();

			}

		}
		else if(EventId ==EM_GAMEEVENT.PayOver){
			DisableLoading();
		}


	}

	void Start(){
		// Requests pig data; the GetPigCoins reply fills the view.
		m_ControlMgr.m_DBMgr.m_LvDB.F_GetPiggyInfo();
		m_ControlMgr.m_PhoneHelper.SendDesc (30);
		base.Invoke ("CancelSendDesc2",5.0f);
	}

	void CancelSendDesc2(){
		m_ControlMgr.m_PhoneHelper.CancelCloseShop();
	}

	void Update(){

		if(m_IfDelayBuy){
			m_DelayBuyGo+=Time.deltaTime;
			if(m_DelayBuyGo>m_DelayBuyTime){
				m_IfDelayBuy=false;
				m_DelayBuyGo=0;

				// Buttons come back; m_IfPigEff stays true, so the next pig tap buys directly.
				BoxBuy.enabled=true;
				BoxPig.enabled=true;

				OnClickBuy();
			}
		}

		if(m_IfDelayBuyEnd){
			m_DelayBuyEndGo+=Time.deltaTime;
			if(m_DelayBuyEndGo>m_DelayBuyEndTime){

				m_IfDelayBuyEnd=false;
				m_DelayBuyEndGo=0;
				// Credits the purchased gold, then logs a pipe-separated record using mission id 0
				// when no mission is set.
				m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.OnlyAddCoinAdmin,m_ControlMgr.m_DBMgr.m_ShopDB.V_GetGold.ToString(),"true");

				int NowMissionNum=0;
				if(m_ControlMgr.m_DBMgr.m_slotsDB.m_NowMission!=null) NowMissionNum=m_ControlMgr.m_DBMgr.m_slotsDB.m_NowMission.Id;

				m_ControlMgr.m_PhoneHelper.CallNormetiaAnalysislog("T0G","U:"+m_ControlMgr.m_DBMgr.m_LvDB.V_UserId
				                                               +"|M:"+0+"|G:"+NowMissionNum+"|E:"+3+"|I:"+0+"|C:"+m_ControlMgr.m_DBMgr.m_ShopDB.V_GetGold+"|A:"+m_ControlMgr.m_DBMgr.m_LvDB.V_GetNowPoint+"|O:"+0
				                                               );

				OnClickClose();

			}
		}

	}


	void OnClickBuy(){
		// m_myPig is only set by a GetPigCoins reply of 0.
		m_ControlMgr.m_PhoneHelper.F_BuyItem(m_myPig.PigPid, 10001, "PRODUCT_SKU_AND_USER_ID_AND_DATE",30);


		//非编辑器平台显示加载，超时自动关闭
		if(Application.platform!=RuntimePlatform.WindowsEditor && Application.platform!=RuntimePlatform.OSXEditor){
			// Outside the editor the loader shows and hides itself after 30 s unless
			// DisableLoading runs earlier; cancelling first leaves one pending timeout.
			LoadingAdmin.SetActive(true);

			CancelInvoke("DisableLoading");
			base.Invoke("DisableLoading",30);
		}

		
	}

	private void DisableLoading(){
		
		// Cancelling here also drops the pending 30 s timeout when PayOver hides the loader first.
		CancelInvoke("DisableLoading");
		LoadingAdmin.SetActive(false);
	}

	void OnClickPig(){
		// The first tap only plays the effect; the purchase follows in Update after m_DelayBuyTime
		// (4 s).
		if(!m_IfPigEff){

			BoxBuy.enabled=false;
			BoxPig.enabled=false;

			m_IfPigEff=true;
			m_IfDelayBuy=true;
			
			MultObj.SetActive(false);
			
			BtnPig.SetActive(false);
			BtnPigEff.SetActive(true);
			
		}else{
			OnClickBuy();
		}
	}



	void OnClickClose(){

		// Unregisters the handlers before handing back the alert.
		UnregisterObjEvent(this);
		m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.forgo,string.Empty,string.Empty);
	}

}
