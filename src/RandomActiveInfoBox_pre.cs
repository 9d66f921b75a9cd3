/*
 * Shows a random activity pop-up whose layout, images and button action come from
 * SettingDB.m_RActiveInfo. Start registers for CheckPay, ActiveOk2 and escape, and clears the
 * labels. On ActiveOk2 the activity is copied, and ShowActiveInfo places colliders and labels and
 * fetches two images, either from the local pack or by two downloads. Both routes report to
 * DownFinsh_CallBack through the shared m_FinshNum counter, and Update reveals RactObj once both
 * images are in. OnClickGoto dispatches on the activity type, and both close paths clear the
 * random-activity type and free "active"-tagged atlas resources.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

public class RandomActiveInfoBox_pre : ViewBase, AlertHandler, EventHandler
{
	public UILabel Coins;

	public UILabel Price;

	public BoxCollider BtnBox;

	public BoxCollider CloseBox;

	public UISprite BtnImg;

	public UISprite backImg;

	public GameObject RactObj;

	public GameObject loadingAnim;

	/// <summary>
	/// Set only when ActiveOk2 arrives; the type, ids, image URLs and layout rectangles are all
	/// read from this copy.
	/// </summary>
	private SettingDB.ActivityInfo2 m_activeInfo;

	private int m_ActiveIndex;

	private XmlDocument m_xmlDoc = new XmlDocument();

	/// <summary>
	/// A value of 2 or more means both images are ready. The cached path sets it to 2 and the
	/// callback then raises it to 3, which is why every check uses &gt;=.
	/// </summary>
	private int m_FinshNum;

	private string m_BackImg = string.Empty;

	private string m_GoToImg = string.Empty;

	private List<string> m_ItemPid = new List<string>();

	/// <summary>
	/// Debounce for OnClickGoto: while HasClickOnce is set, further taps are ignored until Update
	/// has added up ClickTime (1 second) of frame time here.
	/// </summary>
	private float ClickTimeGo;

	private float ClickTime = 1f;

	private bool HasClickOnce;

	/// <summary>
	/// Cleared when the action button is pressed, after which escape no longer closes the box;
	/// nothing in this class sets it back.
	/// </summary>
	private bool CanClickColse = true;

	private void Start()
	{
		this.safeUseDB();
		base.RegisterEventHandle(EM_GAMEEVENT.CheckPay, this);
		base.RegisterEventHandle(EM_GAMEEVENT.ActiveOk2, this);
		base.RegisterEventHandle(EM_GAMEEVENT.EscCloseAlert, this);
		ViewBase.m_ControlMgr.m_PhoneHelper.GetEventTrackActiviesNum();
		this.Coins.text = string.Empty;
		this.Price.text = string.Empty;
	}

	private void CancelSendDesc2()
	{
		ViewBase.m_ControlMgr.m_PhoneHelper.CancelCloseShop();
	}

	private void Update()
	{
		// Once both images are loaded, RactObj is set active again on every frame.
		if (this.m_FinshNum >= 2)
		{
			this.RactObj.SetActive(true);
		}
		if (this.HasClickOnce)
		{
			// For example, at 60 frames per second about 60 frames pass before another tap on the
			// action button is accepted.
			this.ClickTimeGo += Time.deltaTime;
			if (this.ClickTimeGo >= this.ClickTime)
			{
				this.ClickTimeGo = 0f;
				this.HasClickOnce = false;
			}
		}
	}

	public override void OnClickDoSomeThings()
	{
		this.OnClickClose();
	}

	public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
	{
		if (EventId == EM_GAMEEVENT.CheckPay)
		{
			// Any reply other than the exact string "False" counts as a payment and clears the
			// stored first-purchase product id and remainder.
			if (Parameter1 != "False")
			{
				ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.FiristBuy_pid = string.Empty;
				ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.FirstBuy_remainder = 0L;
			}
		}
		else if (EventId == EM_GAMEEVENT.EscCloseAlert)
		{
			if (this.CanClickColse)
			{
				this.OnClickClose();
			}
		}
		else if (EventId == EM_GAMEEVENT.ActiveOk2)
		{
			// Lays out the pushed activity, reports its id and schedules CancelSendDesc2 for 5
			// seconds later. int.Parse throws if Id is not a whole number. For type 1 the shop
			// item is prepared for its product id, so a purchase can follow.
			this.m_activeInfo = SettingDB.m_RActiveInfo;
			this.ShowActiveInfo();
			ViewBase.m_ControlMgr.m_PhoneHelper.SendDesc(int.Parse(this.m_activeInfo.Id));
			base.Invoke("CancelSendDesc2", 5f);
			if (this.m_activeInfo.type == 1)
			{
				ViewBase.m_ControlMgr.m_PhoneHelper.F_InitShopItem(this.m_activeInfo.Pid);
			}
		}
	}

	public void F_ShowAlert(string Parameter)
	{
	}

	/// <summary>
	/// Skips what OnClickClose adds, namely the type reset, the user-collect call and
	/// StopRandomCallBack. It reports both forgo and Cancel to the alert manager.
	/// </summary>
	public void F_ClosedAlert()
	{
		ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.RandomActivityOnce = true;
		this.safeUseDB();
		ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.M_RandomActivityType = string.Empty;
		ViewBase.m_ControlMgr.m_DBMgr.m_RaceDB.M_RandomActivityType = string.Empty;
		base.UnregisterObjEvent(this);
		ViewBase.m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.forgo, string.Empty, string.Empty);
		ViewBase.m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.Cancel, string.Empty, string.Empty);
		ViewBase.m_ControlMgr.m_AtlasMgr.F_DelResByTagetStr("active", true);
	}

	private void OnClickClose()
	{
		// Marks the random activity as used, sets the shared activity type to 0 and raises
		// StopRandomCallBack, then does the same teardown as F_ClosedAlert.
		ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.RandomActivityOnce = true;
		SettingDB.m_RActiveInfo.type = 0;
		ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.F_GetUserCollect(0);
		ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.StopRandomCallBack = true;
		ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.M_RandomActivityType = string.Empty;
		ViewBase.m_ControlMgr.m_DBMgr.m_RaceDB.M_RandomActivityType = string.Empty;
		base.UnregisterObjEvent(this);
		ViewBase.m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.forgo, string.Empty, string.Empty);
		ViewBase.m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.Cancel, string.Empty, string.Empty);
		ViewBase.m_ControlMgr.m_AtlasMgr.F_DelResByTagetStr("active", true);
	}

	private void OnClickGoto()
	{
		if (this.HasClickOnce)
		{
			return;
		}
		this.HasClickOnce = true;
		this.CanClickColse = false;
		// Type 1 buys the product and type 2 opens the PigCoins alert. Type 3 opens the daily
		// bonus alert, type 4 requests a bonus from the server, and type 5 does both of the last
		// two with the alert delayed 2.5 seconds. Any other type only locks the clicks and leaves
		// the box open.
		switch (this.m_activeInfo.type)
		{
		case 1:
		{
			// In the editor no spinner is shown. On a device, DisableLoading hides it after 30
			// seconds, and the CancelInvoke first keeps only one pending timer.
			if (Application.platform != RuntimePlatform.WindowsEditor && Application.platform != RuntimePlatform.OSXEditor)
			{
				this.loadingAnim.SetActive(true);
				base.CancelInvoke("DisableLoading");
				base.Invoke("DisableLoading", 30f);
			}
			ViewBase.m_ControlMgr.m_PhoneHelper.F_BuyItem(this.m_activeInfo.Pid, 10001, "PRODUCT_SKU_AND_USER_ID_AND_DATE", int.Parse(this.m_activeInfo.Id));
			ViewBase.m_ControlMgr.m_PhoneHelper.GetEventTrack("buy_activies", "CLICK", "BUY", 1L);
			break;
		}
		case 2:
		{
			// The box is released before the next alert is requested.
			this.F_ClosedAlert();
			ViewBase.m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.PigCoins, string.Empty, null, string.Empty, true);
			ViewBase.m_ControlMgr.m_PhoneHelper.GetEventTrack("click_pig", "CLICK", "UI", 1L);
			break;
		}
		case 3:
			this.F_ClosedAlert();
			ViewBase.m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.DayBonusNew8, string.Empty, base.gameObject, string.Empty, true);
			break;
		case 4:
			this.F_ClosedAlert();
			ViewBase.m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getRb", null, new NetManager.RequestCallbackStringTable(this.GetBonus_CallBackEff), false);
			break;
		case 5:
			this.F_ClosedAlert();
			ViewBase.m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getRb", null, new NetManager.RequestCallbackStringTable(this.GetBonus_CallBackEff), false);
			ViewBase.m_ControlMgr.m_AlertMgr.F_WaitForShowAlert(EM_AlertStyle.DayBonusNew8, 2.5f, string.Empty, null, string.Empty);
			break;
		}
	}

	/// <summary>
	/// Expects a reply with a root/result node carrying suc, gold and plg attributes; a missing
	/// attribute or a non-numeric value throws. Example: gold="1000" and plg="25000". Where the
	/// Camera object has a GameView, 25000 goes to F_SetPlayerPoint. Anywhere else, 1000 is
	/// announced as an added-coin event and passed to F_ChangePlayerPointOnly.
	/// </summary>
	private void GetBonus_CallBackEff(string xml)
	{
		Debug.Log("点击金币StartFacebookBonus_CallBackEff:" + xml);
		this.m_xmlDoc.LoadXml(xml);
		XmlNode xmlNode = ((XmlDocument)this.m_xmlDoc).SelectSingleNode("root/result");
		if (xmlNode != null && xmlNode.Attributes["suc"].Value == "true")
		{
			long num = long.Parse(xmlNode.Attributes["gold"].Value);
			long l = long.Parse(xmlNode.Attributes["plg"].Value);
			if (GameObject.Find("Camera").GetComponent<GameView>() != null)
			{
				Debug.Log("当前是游戏场景");
				ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.F_SetPlayerPoint(l);
			}
			else
			{
				ViewBase.m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.OnlyAddCoinAdmin, num.ToString(), "true");
				ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.F_ChangePlayerPointOnly(num);
			}
		}
	}

	private void OnclickBuyDiam()
	{
		this.OnClickClose();
		ViewBase.m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.ShopNew2, "2", null, string.Empty, true);
	}

	private void ShowActiveInfo()
	{
		// Images are stored under "active/" plus a hash of their URL, so the same URL always maps
		// to the same local file.
		this.m_BackImg = "active/" + ViewBase.m_ControlMgr.m_PhoneHelper.CalculateMD5Hash(this.m_activeInfo.ActiveImgAdd);
		this.m_GoToImg = "active/" + ViewBase.m_ControlMgr.m_PhoneHelper.CalculateMD5Hash(this.m_activeInfo.GotoImgAdd);
		// The download is skipped only when both files are already present. If either is missing,
		// both are downloaded again, and each finished download calls DownFinsh_CallBack once.
		if (ViewBase.m_ControlMgr.m_ResHelper.F_IsExitsFileInRes(this.m_BackImg) && ViewBase.m_ControlMgr.m_ResHelper.F_IsExitsFileInRes(this.m_GoToImg))
		{
			this.m_FinshNum = 2;
			this.DownFinsh_CallBack(string.Empty);
			Debuger.Log("文件都存在直接显示：" + this.m_BackImg);
		}
		else
		{
			ViewBase.m_ControlMgr.m_ResHelper.F_DownLoadFile(this.m_activeInfo.ActiveImgAdd, this.m_BackImg, new NetManager.RequestCallbackStringTable(this.DownFinsh_CallBack));
			ViewBase.m_ControlMgr.m_ResHelper.F_DownLoadFile(this.m_activeInfo.GotoImgAdd, this.m_GoToImg, new NetManager.RequestCallbackStringTable(this.DownFinsh_CallBack));
		}
		// The action collider is always 2000 by 2000, and only its position comes from GotoInfo.
		// The close collider takes its size from CloseInfo.z/w and its position from x/y.
		this.BtnBox.size = new Vector3(2000f, 2000f, 1f);
		this.BtnBox.transform.localPosition = new Vector3(this.m_activeInfo.GotoInfo.x, this.m_activeInfo.GotoInfo.y, -1f);
		this.CloseBox.size = new Vector3(this.m_activeInfo.CloseInfo.z, this.m_activeInfo.CloseInfo.w, 1f);
		this.CloseBox.transform.localPosition = new Vector3(this.m_activeInfo.CloseInfo.x, this.m_activeInfo.CloseInfo.y, -3f);
		// Types 1 and 2 show coins and price, types 4 and 5 show only coins, and type 3 shows
		// neither. CoinsInfo and PriceInfo hold the position in x/y and the scale in z/w. Example:
		// Coins "1500000" shows as 1,500,000, with separators set by the current culture.
		// int.Parse throws above 2147483647.
		if (this.m_activeInfo.type == 1 || this.m_activeInfo.type == 2)
		{
			this.Coins.transform.localScale = new Vector3(this.m_activeInfo.CoinsInfo.z, this.m_activeInfo.CoinsInfo.w, 1f);
			this.Coins.transform.localPosition = new Vector3(this.m_activeInfo.CoinsInfo.x, this.m_activeInfo.CoinsInfo.y, -2f);
			this.Price.transform.localScale = new Vector3(this.m_activeInfo.PriceInfo.z, this.m_activeInfo.PriceInfo.w, 1f);
			this.Price.transform.localPosition = new Vector3(this.m_activeInfo.PriceInfo.x, this.m_activeInfo.PriceInfo.y, -2f);
			this.Coins.text = int.Parse(this.m_activeInfo.Coins).ToString("n0");
			this.Price.text = "$ " + this.m_activeInfo.Price;
		}
		if (this.m_activeInfo.type == 4 || this.m_activeInfo.type == 5)
		{
			this.Coins.transform.localScale = new Vector3(this.m_activeInfo.CoinsInfo.z, this.m_activeInfo.CoinsInfo.w, 1f);
			this.Coins.transform.localPosition = new Vector3(this.m_activeInfo.CoinsInfo.x, this.m_activeInfo.CoinsInfo.y, -2f);
			this.Coins.text = int.Parse(this.m_activeInfo.Coins).ToString("n0");
		}
	}

	private void DownFinsh_CallBack(string xml)
	{
		// The images are applied only once the count reaches 2. If loadingAnim is null, the method
		// returns before the two sprites are enabled.
		this.m_FinshNum++;
		if (this.m_FinshNum >= 2)
		{
			Texture2D mainTexture = null;
			mainTexture = ViewBase.m_ControlMgr.m_ResHelper.F_LoadImgFromResFile(this.m_BackImg);
			ViewBase.m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(this.backImg, this.m_BackImg, mainTexture, "AllPngWH", "active");
			mainTexture = ViewBase.m_ControlMgr.m_ResHelper.F_LoadImgFromResFile(this.m_GoToImg);
			ViewBase.m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(this.BtnImg, this.m_GoToImg, mainTexture, "AllPngWH", "active");
			if (this.loadingAnim != null)
			{
				this.loadingAnim.SetActive(false);
			}
			else
			{
				return;
			}
			this.backImg.enabled = true;
			this.BtnImg.enabled = true;
		}
	}

	/// <summary>
	/// This is the 30-second timeout set by the purchase path in OnClickGoto.
	/// </summary>
	private void DisableLoading()
	{
		base.CancelInvoke("DisableLoading");
		this.loadingAnim.SetActive(false);
	}
}
