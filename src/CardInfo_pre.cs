/*
 * Runs the card purchase alert through three panels: BeforeBuy lists up to three cards, AfterBuy
 * shows the owned card's coins and duration, and WaitAnim covers server round trips. Each request
 * goes out through LvDB.F_GetCard, and its answer comes back as a GetCardResultt event.
 * HandleEventMsg reads that answer according to m_IfAlertWait and m_IfBeforeBuy to choose the next
 * panel.
 */
using UnityEngine;
using System.Collections.Generic;

public class CardInfo_pre : ViewBase , AlertHandler,EventHandler {


	public GameObject WaitAnim;
	public GameObject NotEnoughDiam;
	public TweenScale NotEnoughDiamScale;
	public GameObject BeforeBuy;
	public GameObject AfterBuy;

	public UISprite Buy1001;
	public UISprite Buy1002;
	public UISprite Buy1003;

	public BoxCollider Box1001;
	public BoxCollider Box1002;
	public BoxCollider Box1003;

	public GameObject BuyEff1001;
	public GameObject BuyEff1002;
	public GameObject BuyEff1003;

	private int m_NowCard;
	private LevelDB.CardInfo m_NowCardInfo = new LevelDB.CardInfo();
	private List<int> m_CardList = new List<int>();
	public UISprite CollectCard;
	public UILabel CollectCoins;
	public UILabel CollectDay;
	public UISprite ButtonSprite;
	public BoxCollider BottinBox;
	public GameObject BottunEff;
	/// <summary>
	/// Tracks which panel is open, so a "0" result returns to the same one.
	/// </summary>
	private bool m_IfBeforeBuy;
	/// <summary>
	/// True only between the opening query and its first reply.
	/// </summary>
	private bool m_IfAlertWait;
	void Start(){
		safeUseDB ();
		RegisterEventHandle(EM_GAMEEVENT.EscCloseAlert,this);
		RegisterEventHandle(EM_GAMEEVENT.GetCardResultt,this);
	}
	void Update () {
	
	}
	public void HandleEventMsg (EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
	{
		//close set
		if(EventId==EM_GAMEEVENT.EscCloseAlert)
		{
			OnClickClose();
		}
		if(EventId==EM_GAMEEVENT.GetCardResultt)
		{
			// During the opening query, only "2" is accepted; it opens the purchase panel.
			if(m_IfAlertWait){
				if(Parameter1=="2"){
					m_IfAlertWait=false;
					m_IfBeforeBuy=true;
					WaitAnim.SetActive(false);
					InitBeforeBuy();
					BeforeBuy.SetActive(true);
				}
			}else{
				// "0" hides the wait animation and reopens whichever panel was last active.
				if(Parameter1=="0")
				{
					WaitAnim.SetActive(false);
					if(m_IfBeforeBuy){
						InitBeforeBuy();
						BeforeBuy.SetActive(true);
					}else{
						InitAfterBuy();
						AfterBuy.SetActive(true);
					}

				}
				if(Parameter1=="1"){
					OnClickClose();
				}
				// After a buy or collect, "2" shows the owned card. V_IfCanCollectCard decides
				// whether the collect button stays usable.
				if(Parameter1=="2"){
					if(m_ControlMgr.m_DBMgr.m_LvDB.V_IfCanCollectCard){
						m_IfBeforeBuy=false;
						InitAfterBuy();
						AfterBuy.SetActive(true);
					}else{
						m_IfBeforeBuy=false;
						InitAfterBuyNotCollect();
						AfterBuy.SetActive(true);
					}
					WaitAnim.SetActive(false);

				}
			}

		}
	}

	public void F_ShowAlert (string Parameter)
	{
		// "1" opens straight on the owned card. Any other value queries the server and waits in
		// HandleEventMsg.
		if (Parameter == "1") {
			WaitAnim.SetActive (false);
			m_IfBeforeBuy = false;
			InitAfterBuy ();
			AfterBuy.SetActive (true);
		} else {
			m_IfAlertWait=true;
			m_ControlMgr.m_DBMgr.m_LvDB.F_GetCard(3,1001);
		}
	}

	public void F_ClosedAlert ()
	{
	}
	void InitAfterBuy(){
		m_NowCard=m_ControlMgr.m_DBMgr.m_LvDB.V_BuyCardId;
		CollectCard.spriteName=m_NowCard.ToString();
		m_NowCardInfo=m_ControlMgr.m_DBMgr.m_LvDB.F_GetCardDic(m_NowCard);
		CollectCoins.text=m_NowCardInfo.Cardbonus.ToString("n0");
		CollectDay.text= string.Format( m_ControlMgr.m_DBMgr.F_GetStrById(10232),m_ControlMgr.m_DBMgr.m_LvDB.V_BuyCardDuration);
	}
	/// <summary>
	/// Same as InitAfterBuy, but greys out and disables the collect button.
	/// </summary>
	void InitAfterBuyNotCollect(){
		m_NowCard=m_ControlMgr.m_DBMgr.m_LvDB.V_BuyCardId;
		CollectCard.spriteName=m_NowCard.ToString();
		m_NowCardInfo=m_ControlMgr.m_DBMgr.m_LvDB.F_GetCardDic(m_NowCard);
		CollectCoins.text=m_NowCardInfo.Cardbonus.ToString("n0");
		CollectDay.text= string.Format( m_ControlMgr.m_DBMgr.F_GetStrById(10232),m_ControlMgr.m_DBMgr.m_LvDB.V_BuyCardDuration);
		ButtonSprite.spriteName="Collect2";
		BottinBox.enabled=false;
		BottunEff.SetActive(false);
	}
	/// <summary>
	/// Cards before the one owned are locked. For example, owning m_CardList[1] locks 1001 and
	/// leaves 1002 and 1003 buyable. Owning none (0) or the first card leaves all three open. An id
	/// matching none of the first three entries changes nothing. Needs at least three list entries
	/// once m_NowCard is nonzero.
	/// </summary>
	void InitBeforeBuy(){
		m_CardList=m_ControlMgr.m_DBMgr.m_LvDB.V_CardIndexList;
		m_NowCard=m_ControlMgr.m_DBMgr.m_LvDB.V_BuyCardId;
		if(m_NowCard==0||m_NowCard==m_CardList[0]){
			Buy1001.spriteName="Collect1";
			Buy1002.spriteName="Collect1";
			Buy1003.spriteName="Collect1";
			Box1001.enabled=true;
			Box1002.enabled=true;
			Box1003.enabled=true;
		}else if(m_NowCard==m_CardList[1]){
			Buy1001.spriteName="Collect2";
			BuyEff1001.SetActive(false);
			Buy1002.spriteName="Collect1";
			Buy1003.spriteName="Collect1";
			Box1001.enabled=false;
			Box1002.enabled=true;
			Box1003.enabled=true;
		}else if(m_NowCard==m_CardList[2]){
			Buy1001.spriteName="Collect2";
			BuyEff1001.SetActive(false);
			Buy1002.spriteName="Collect2";
			BuyEff1002.SetActive(false);
			Buy1003.spriteName="Collect1";
			Box1001.enabled=false;
			Box1002.enabled=false;
			Box1003.enabled=true;
		}
	}
	void OnClickClose(){
		UnregisterObjEvent(this);
		m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.forgo,string.Empty,string.Empty);
	}
	/// <summary>
	/// Buys only if diamonds cover CardDiam; otherwise the shortage popup replays its scale tween
	/// from the start.
	/// </summary>
	void OnClickBuy1(){
		m_NowCardInfo=m_ControlMgr.m_DBMgr.m_LvDB.F_GetCardDic(m_CardList[0]);
		if(m_ControlMgr.m_DBMgr.m_LvDB.V_GetNowDaim>=m_NowCardInfo.CardDiam){
			m_ControlMgr.m_DBMgr.m_LvDB.F_GetCard(0,m_CardList[0]);
			BeforeBuy.SetActive(false);
			WaitAnim.SetActive(true);
		}else{
			NotEnoughDiamScale.Reset();
			NotEnoughDiamScale.enabled=true;
			NotEnoughDiam.SetActive(true);

		}
	}
	void OnClickBuy2(){
		m_NowCardInfo=m_ControlMgr.m_DBMgr.m_LvDB.F_GetCardDic(m_CardList[1]);
		if(m_ControlMgr.m_DBMgr.m_LvDB.V_GetNowDaim>=m_NowCardInfo.CardDiam){
			m_ControlMgr.m_DBMgr.m_LvDB.F_GetCard(0,m_CardList[1]);
			BeforeBuy.SetActive(false);
			WaitAnim.SetActive(true);
		}else{
			NotEnoughDiamScale.Reset();
			NotEnoughDiamScale.enabled=true;
			NotEnoughDiam.SetActive(true);
			
		}
	}
	void OnClickBuy3(){
		m_NowCardInfo=m_ControlMgr.m_DBMgr.m_LvDB.F_GetCardDic(m_CardList[2]);
		if(m_ControlMgr.m_DBMgr.m_LvDB.V_GetNowDaim>=m_NowCardInfo.CardDiam){
			m_ControlMgr.m_DBMgr.m_LvDB.F_GetCard(0,m_CardList[2]);
			BeforeBuy.SetActive(false);
			WaitAnim.SetActive(true);
		}else{
			NotEnoughDiamScale.Reset();
			NotEnoughDiamScale.enabled=true;
			NotEnoughDiam.SetActive(true);
			
		}
	}
	void OnclickCloseBuyDiam(){
		NotEnoughDiam.SetActive(false);
	}
	/// <summary>
	/// Only closes this alert; the shop is not opened from here.
	/// </summary>
	void OnclickBuyDiam(){
		OnClickClose();
	}
	/// <summary>
	/// Sends a collect request for the current card and waits for the result event.
	/// </summary>
	void OnClickCollect(){
		m_ControlMgr.m_DBMgr.m_LvDB.F_GetCard(1,m_NowCard);
		AfterBuy.SetActive(false);
		WaitAnim.SetActive(true);
	}

}
