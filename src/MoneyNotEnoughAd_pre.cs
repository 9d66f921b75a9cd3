/*
 * Shows a popup that offers a reward video, in one of two modes set by the parameter passed to
 * F_ShowAlert: 0 for the not-enough-money prompt and 1 for the collect prompt. Start reads that
 * mode, so F_ShowAlert must run first; otherwise m_Static is still 0 and the mode-0 setup runs.
 * Start copies rebate, ad type and tip text from the setting DB (mode 0) or the level DB (mode 1),
 * fills the labels, and either sends a video request or waits for a click. Progress then arrives
 * as MoneyNotEnoughAd events with a numeric status code in Parameter1, and HandleEventMsg switches
 * which child panels are visible for the current mode. Button handlers request the video, grant
 * the coins or close the popup, reporting a return value to the alert manager.
 */
using UnityEngine;
using System.Xml.Serialization;

public class MoneyNotEnoughAd_pre : ViewBase, AlertHandler, EventHandler
{
    /// <summary>
    /// Waiting panel. The video buttons turn it on, and most status codes turn it off once the
    /// request answers.
    /// </summary>
    public GameObject WaitAdmin;

	public GameObject MoneyNotEnough;//正常标题

    public GameObject MoneyNotEnoughMain;//合法状态

    public GameObject MoneyNotEnoughMains;

    public GameObject MoneyNotEnoughNoOffer;//无广告显示


    public GameObject MoneyNotEnoughNoError;//广告请求失败Data为空
    
	public GameObject MoneyNotEnoughSuccess;//奖励内容提示
    public UILabel SuccessTitle;
    


    /// <summary>
    /// Collect模式的菜单
    /// </summary>
    private int m_Static;
    /// <summary>
    /// Root of the mode-1 panels. Start activates it in mode 1, and status code 8 activates it in
    /// either mode.
    /// </summary>
    public GameObject CollectMoney;

    public GameObject CollectMoneyMain;//正常标题

    public GameObject CollectNoOffer;//无广告显示

    public GameObject CollectNoError;//广告请求失败Data为空

    public GameObject CollectSuccess;//奖励内容提示
    public UILabel CollectSuccessTitle;


    /// <summary>
    /// Activated only by status code 8, together with CollectMoney.
    /// </summary>
    public GameObject DailyAllChange;

    /// <summary>
    /// Tip panel for mode 1. It is shown only when the level DB has both a tip title and tip
    /// content, instead of playing the video at once.
    /// </summary>
    public GameObject StartFather;//父节点
    public UILabel StartFather1;//标题
    public UILabel StartFather2;//提示内容

    /// <summary>
    /// Mode-0 labels. They are filled either from string-table entries or from the setting DB's tip
    /// strings.
    /// </summary>
    public UILabel StartFather1NotE;//标题
    public UILabel StartFather2NotE;//提示内容

    /// <summary>
    /// 延时销毁
    /// </summary>
    private bool m_IfDelayDes;
    /// <summary>
    /// Seconds that Update has accumulated since OnClickCollect set m_IfDelayDes. It is compared
    /// against m_DelayDesTime.
    /// </summary>
    private float m_DelayDesGo;
    /// <summary>
    /// 延时销毁时间
    /// </summary>
    private float m_DelayDesTime = 4f;

    /// <summary>
    /// 提示类型。0表示没有钱，1表示收集灰烬奖励提示
    /// </summary>
    

    public void F_ShowAlert(string Parameter)
	{
        // Reloading is disabled while the popup is open. OnClickClose and status code 7 in mode 0
        // set it back to true.
        m_ControlMgr.m_PhoneHelper.canReLoad = false;
        safeUseDB();
        // int.Parse throws on a non-numeric Parameter. A value other than 0 or 1 sets AdPlayStatic
        // to false and makes Start and the status handlers skip every mode-specific branch.
        m_Static = int.Parse(Parameter);
        if(m_Static ==0)
        {
            m_ControlMgr.m_PhoneHelper.ClickAdType = "0";
            m_ControlMgr.m_DBMgr.m_SettingDB.AdPlayStatic= true;
        }
        else {
            m_ControlMgr.m_DBMgr.m_SettingDB.AdPlayStatic = false;
        }
	}
	
	void Start () 
	{
		// Registration lets HandleEventMsg receive Esc, ad-status and video-end events.
		// OnClickClose, OnClickBuyCoins and status code 7 unregister again.
		RegisterEventHandle(EM_GAMEEVENT.EscCloseAlert,this);
        RegisterEventHandle(EM_GAMEEVENT.MoneyNotEnoughAd, this);
        RegisterEventHandle(EM_GAMEEVENT.AdVideoEndAddCoin,this);
        if (m_Static == 0)
        {
            // Mode 0 takes its rebate and ad type from the setting DB and clears the scene rebate.
            // Mode 1 below does the reverse from the level DB, and otherwise follows the same
            // steps.
            m_ControlMgr.m_DBMgr.m_SettingDB.V_ScenceRebate = string.Empty;
            m_ControlMgr.m_DBMgr.m_SettingDB.V_Rebate = m_ControlMgr.m_DBMgr.m_SettingDB.V_ifRebate;
            m_ControlMgr.m_DBMgr.m_SettingDB.V_AppIfNotEnough = 1;
            m_ControlMgr.m_DBMgr.m_BagDB.V_AdType = m_ControlMgr.m_DBMgr.m_SettingDB.V_AdType;
            // Snapshot of the app count and the internal-file count. Status code 3 compares them
            // again to see whether either has grown since the popup opened.
            m_ControlMgr.m_PhoneHelper.AppNum = m_ControlMgr.m_PhoneHelper.GetAppNum();
            m_ControlMgr.m_PhoneHelper.AppFileNum = m_ControlMgr.m_PhoneHelper.F_GetInternalFiles();
            // Both tip strings must be non-empty to take the tip path (IfAdDownCoins true). If
            // either is empty, the plain path is used.
            if (m_ControlMgr.m_DBMgr.m_SettingDB.V_tipsTitle != string.Empty && m_ControlMgr.m_DBMgr.m_SettingDB.V_tipsContent != string.Empty)
            {
                m_ControlMgr.m_PhoneHelper.IfAdDownCoins = true;
                m_ControlMgr.m_PhoneHelper.GetEventTrack("vidoe_not_enough_Alert","AD","AD",1L);
            }
            else {
                m_ControlMgr.m_PhoneHelper.IfAdDownCoins = false;
                m_ControlMgr.m_PhoneHelper.GetEventTrack("vidoe_not_enough_Show", "AD", "AD", 1L);
            }
            if (!m_ControlMgr.m_PhoneHelper.IfAdDownCoins)
            {
                StartFather1NotE.text = m_ControlMgr.m_DBMgr.F_GetStrById(10305);
                // V_AdCoins is parsed as int and formatted with group separators. For example,
                // "25000" becomes 25,000 in an English culture before it is inserted into string
                // 10306.
                StartFather2NotE.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10306), int.Parse(m_ControlMgr.m_DBMgr.m_SettingDB.V_AdCoins).ToString("n0"));
            }
            else {
                StartFather1NotE.text = m_ControlMgr.m_DBMgr.m_SettingDB.V_tipsTitle;
                StartFather2NotE.text = m_ControlMgr.m_DBMgr.m_SettingDB.V_tipsContent;
            }
			MoneyNotEnough.SetActive(true);
            // Mode 0 sends its first video request right away, while the title panel is visible.
            m_ControlMgr.m_PhoneHelper.F_MoneyNotEnoughVideoFisrtRequest(true);
        }
        else if (m_Static ==1)
        {
            m_ControlMgr.m_DBMgr.m_SettingDB.V_Rebate = string.Empty;
            m_ControlMgr.m_DBMgr.m_SettingDB.V_ScenceRebate = m_ControlMgr.m_DBMgr.m_LvDB.V_ifRebate;
            m_ControlMgr.m_DBMgr.m_SettingDB.V_AppIfNotEnough = 0;
            m_ControlMgr.m_DBMgr.m_BagDB.V_AdType = m_ControlMgr.m_DBMgr.m_LvDB.V_AdType;
            m_ControlMgr.m_PhoneHelper.AppNum = m_ControlMgr.m_PhoneHelper.GetAppNum();
            m_ControlMgr.m_PhoneHelper.AppFileNum = m_ControlMgr.m_PhoneHelper.F_GetInternalFiles();
            if (m_ControlMgr.m_DBMgr.m_LvDB.V_tipsTitle != string.Empty && m_ControlMgr.m_DBMgr.m_LvDB.V_tipsContent != string.Empty)
            {
                m_ControlMgr.m_PhoneHelper.IfAdDownCoins = true;
                m_ControlMgr.m_PhoneHelper.GetEventTrack("vidoe_Alert", "AD", "AD", 1L);
            }
            else {
                m_ControlMgr.m_PhoneHelper.IfAdDownCoins = false;
                m_ControlMgr.m_PhoneHelper.GetEventTrack("vidoe_Show", "AD", "AD", 1L);
            }
            // Mode 1 hides the waiting panel and shows the collect panel. It then either starts
            // the video request at once (no tips) or shows the tip panel and waits for a click.
            WaitAdmin.SetActive(false);
            CollectMoney.SetActive(true);
            CollectMoneyMain.SetActive(true);
            if (!m_ControlMgr.m_PhoneHelper.IfAdDownCoins)
            {
                OnClickGetFreeCoinsCollect();//如果没有下载App则直接播放视频。
            }
            else {
                StartFather.SetActive(true);
                StartFather1.text = m_ControlMgr.m_DBMgr.m_LvDB.V_tipsTitle;
                StartFather2.text = m_ControlMgr.m_DBMgr.m_LvDB.V_tipsContent;
            }
        }
	}


    void Update()
    {
        // The countdown only runs after OnClickCollect. The flag is cleared before closing, so
        // once more than 4 seconds (the default) have passed, OnClickClose runs a single time.
        if (m_IfDelayDes)
        {
            m_DelayDesGo+=Time.deltaTime;
            if (m_DelayDesGo > m_DelayDesTime)
            {
                m_IfDelayDes = false;
                OnClickClose();//自动结束界面
            }
        }
    }


	/// <summary>
	/// Status codes are compared as strings; 1.ToString() yields "1". Codes 1, 2, 3, 4, 6, 7, 8 and
	/// 40 are handled, and any other code is ignored.
	/// </summary>
	public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
	{
		switch(EventId)
		{
		case EM_GAMEEVENT.EscCloseAlert:
			OnClickClose();
			break;
		case EM_GAMEEVENT.MoneyNotEnoughAd:
			//开启视频时，无论如何都会收到如下消息
            if (Parameter1 == 1.ToString())
            {
                // Code 1 only hides the waiting panel, in both modes.
                if (m_Static == 0)
                {
                    WaitAdmin.SetActive(false);
                }
                else if (m_Static == 1)
                {
                    WaitAdmin.SetActive(false);
                }
            }
            else if (Parameter1 == 2.ToString())
            {
                //广告数据请求失败,切换NoError界面
                if (m_Static == 0)
                {
                    // Code 2 replaces the waiting panel with the mode's error panel.
                    WaitAdmin.SetActive(false);
                    MoneyNotEnoughNoError.SetActive(true);
                }
                else if (m_Static == 1)
                {
                    WaitAdmin.SetActive(false);
                    CollectNoError.SetActive(true);
                }
            }
            else if (Parameter1 == 3.ToString())
            {
                //广告完成，可以切换成奖励领取
                if (m_Static == 0)
                {
                    // On the tip path, the stored app counts are reset. The reward panel appears
                    // only if either count grew since Start; for example, AppNum 40 against a
                    // current 41 qualifies. Otherwise, if a video was started from this popup, the
                    // coins are granted directly and the popup closes.
                    if (m_ControlMgr.m_PhoneHelper.IfAdDownCoins)
                    {
                        m_ControlMgr.m_DBMgr.m_SettingDB.V_AppNum = 0;
                        m_ControlMgr.m_DBMgr.m_SettingDB.V_AppFileNum = 0;
                        if (m_ControlMgr.m_PhoneHelper.AppNum < m_ControlMgr.m_PhoneHelper.GetAppNum() || m_ControlMgr.m_PhoneHelper.AppFileNum < m_ControlMgr.m_PhoneHelper.F_GetInternalFiles())
                        {
                            MoneyNotEnoughSuccess.SetActive(true);
                            SuccessTitle.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10131), int.Parse(m_ControlMgr.m_DBMgr.m_SettingDB.V_AdCoins).ToString("n0"));
                        }
                        else
                        {
                            if (m_ControlMgr.m_PhoneHelper.IfADBag)
                            {
                                // The flag is cleared before granting, so a second code 3 in this
                                // handler finds it false and grants nothing.
                                m_ControlMgr.m_PhoneHelper.IfADBag = false;
                                Debuger.Log("F_GetADCoins2_True_NotEnough");
                                m_ControlMgr.m_DBMgr.m_BagDB.F_GetADCoins2(true, string.Empty, true);
                                OnClickClose();
                            }
                        }
                    }
                    else
                    {
                        // Without tips, V_NoAlertCoins goes back to "0" (the video button set it
                        // to "1"). The reward panel shows the mode's amount, and OnClickCollect
                        // grants the coins later.
                        m_ControlMgr.m_DBMgr.m_SettingDB.V_NoAlertCoins = "0";
                        MoneyNotEnoughSuccess.SetActive(true);
                        SuccessTitle.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10131), int.Parse(m_ControlMgr.m_DBMgr.m_SettingDB.V_AdCoins).ToString("n0"));
                    }
                   
                    
                }
                else if (m_Static == 1)
                {
                    if (m_ControlMgr.m_PhoneHelper.IfAdDownCoins)
                    {
                        m_ControlMgr.m_DBMgr.m_SettingDB.V_AppNum = 0;
                        m_ControlMgr.m_DBMgr.m_SettingDB.V_AppFileNum = 0;
                        if (m_ControlMgr.m_PhoneHelper.AppNum < m_ControlMgr.m_PhoneHelper.GetAppNum() || m_ControlMgr.m_PhoneHelper.AppFileNum < m_ControlMgr.m_PhoneHelper.F_GetInternalFiles())
                        {
                            CollectSuccess.SetActive(true);
                            // Mode 1 reads the amount from the level DB rather than the setting
                            // DB.
                            CollectSuccessTitle.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10131), int.Parse(m_ControlMgr.m_DBMgr.m_LvDB.V_AdCoins).ToString("n0"));
                        }
                        else
                        {
                            if (m_ControlMgr.m_PhoneHelper.IfADBag)
                            {
                                m_ControlMgr.m_PhoneHelper.IfADBag = false;
                                Debuger.Log("F_GetADCoins2_True_NotEnough");
                                // Same grant as mode 0 except for the last argument, which is
                                // false here.
                                m_ControlMgr.m_DBMgr.m_BagDB.F_GetADCoins2(true, string.Empty, false);
                                OnClickClose();
                            }
                        }
                    }
                    else
                    {
                        m_ControlMgr.m_DBMgr.m_SettingDB.V_NoAlertCoins = "0";
                        CollectSuccess.SetActive(true);
                        CollectSuccessTitle.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10131), int.Parse(m_ControlMgr.m_DBMgr.m_LvDB.V_AdCoins).ToString("n0"));
                    }
                   
                }
            }
            else if (Parameter1 == 4.ToString())
            {
                //广告未找到,更换界面
                if (m_Static == 0)
                {
                    // Code 4 shows the no-offer panel and leaves WaitAdmin as it is.
                    MoneyNotEnoughNoOffer.SetActive(true);
                }
                else if (m_Static == 1)
                {
                    CollectNoOffer.SetActive(true);
                }
            }
            else if (Parameter1 == "8")
            {
                // Code 8 acts on the collect panels whatever the mode is.
                WaitAdmin.SetActive(false);
                CollectSuccess.SetActive(false);
                CollectMoney.SetActive(true);
                DailyAllChange.SetActive(true);
            }
                
            else if (Parameter1 == "40")//关闭窗口
            {
                OnClickClose();
            }
            else if (Parameter1 == 7.ToString())//关闭窗口
            {
                if (m_Static == 0)
                {
                    // Code 7 in mode 0 reports Cancel instead of forgo. Mode 1 takes no action on
                    // it.
                    WaitAdmin.SetActive(false);
                    // canReLoad is restored before Cancel is reported, as OnClickClose does.
                    m_ControlMgr.m_PhoneHelper.canReLoad = true;
                    UnregisterObjEvent(this);
                    m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.Cancel, string.Empty, string.Empty);
                }
                else if (m_Static == 1)
                {

                }      
            }
            else if (Parameter1 == 6.ToString())
            {
                if (m_Static == 0)
                {
                    WaitAdmin.SetActive(false);
                    // Code 6 in mode 0 brings back the main panel. Mode 1 takes no action on it.
                    MoneyNotEnoughMain.SetActive(true);
                }
                else if (m_Static == 1)
                {
                    
                }
            }
            break;
        case EM_GAMEEVENT.AdVideoEndAddCoin:

            break;
		}
	}

	/// <summary>
	/// Shared exit, reporting forgo. It is reached from Esc, code 40, the code-3 direct grant, the
	/// Update timer and OnClickDailyChange.
	/// </summary>
	private void OnClickClose()
	{
        m_ControlMgr.m_PhoneHelper.canReLoad = true;
		UnregisterObjEvent(this);
		m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.forgo, string.Empty, string.Empty);
	}

    /// <summary>
    /// DailyChange
    /// </summary>
    private void OnClickDailyChange()
    {
        // Closes first, so this popup's result is reported before the daily tasks alert opens.
        OnClickClose();
        m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.DailyTasks, string.Empty, null, string.Empty, true);
    }

    private void OnClickCollect()
    {
        // Dims the alert background and grants the coins, but keeps the popup open. Update closes
        // it about 4 seconds later.
        m_ControlMgr.m_AlertMgr.F_SetAlertBackAlpha(0.2f);
        // F_GetADCoins runs only if a video was started from this popup. The flag is cleared so
        // the grant happens once.
        if (m_ControlMgr.m_PhoneHelper.IfADBag)
        {
            m_ControlMgr.m_PhoneHelper.IfADBag = false;
            Debug.Log("清理BAG");
            if (m_Static == 0)
            {
                m_ControlMgr.m_DBMgr.m_BagDB.F_GetADCoins(true);
            }
            else if (m_Static == 1)
            {
                m_ControlMgr.m_DBMgr.m_BagDB.F_GetADCoins(false);
            }
            
        }
        m_IfDelayDes = true;
        if (m_Static == 0)
        {
            MoneyNotEnoughSuccess.SetActive(false);
        }
        else if (m_Static == 1)
        {
            CollectSuccess.SetActive(false);
        }

        if (m_Static == 0)
        {
            // The coin amount comes from the setting DB in mode 0 and from the level DB in mode 1.
            // OnlyAddCoinAdmin broadcasts the same amount. long.Parse throws if the string is
            // empty or not numeric.
            m_ControlMgr.m_DBMgr.m_LvDB.F_ChangePlayerPointOnly(long.Parse(m_ControlMgr.m_DBMgr.m_SettingDB.V_AdCoins));
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.OnlyAddCoinAdmin, m_ControlMgr.m_DBMgr.m_SettingDB.V_AdCoins, "true");
            int SlotMissionId = 0;
            if (m_ControlMgr.m_DBMgr.m_slotsDB.m_NowMission != null)
            {
                SlotMissionId = m_ControlMgr.m_DBMgr.m_slotsDB.m_NowMission.Id;
            }
            // The log line joins fixed fields with "|". G falls back to 0 when there is no current
            // mission.
            m_ControlMgr.m_PhoneHelper.CallNormetiaAnalysislog("T0G", "U:" + m_ControlMgr.m_DBMgr.m_LvDB.V_UserId + "|M:" + 0 + "|G:" + SlotMissionId + "|E:" + 7 + "|I:" + 0 + "|C:" + m_ControlMgr.m_DBMgr.m_LvDB.V_AdCoins + "|A:" + m_ControlMgr.m_DBMgr.m_LvDB.V_GetNowPoint + "|O:" + 0);
        }
        else if (m_Static == 1)
        {
            m_ControlMgr.m_DBMgr.m_LvDB.F_ChangePlayerPointOnly(long.Parse(m_ControlMgr.m_DBMgr.m_LvDB.V_AdCoins));
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.OnlyAddCoinAdmin, m_ControlMgr.m_DBMgr.m_LvDB.V_AdCoins, "true");

            int SlotMissionId = 0;
            if (m_ControlMgr.m_DBMgr.m_slotsDB.m_NowMission != null)
            {
                SlotMissionId = m_ControlMgr.m_DBMgr.m_slotsDB.m_NowMission.Id;
            }
            m_ControlMgr.m_PhoneHelper.CallNormetiaAnalysislog("T0G", "U:" + m_ControlMgr.m_DBMgr.m_LvDB.V_UserId + "|M:" + 0 + "|G:" + SlotMissionId + "|E:" + 7 + "|I:" + 0 + "|C:" + m_ControlMgr.m_DBMgr.m_LvDB.V_AdCoins + "|A:" + m_ControlMgr.m_DBMgr.m_LvDB.V_GetNowPoint + "|O:" + 0);
        }
    }
    /// <summary>
    /// Buy Add Money
    /// </summary>
    private void OnClickBuyCoins()
    {
        // Reports Cancel rather than forgo, and leaves canReLoad as F_ShowAlert set it.
        UnregisterObjEvent(this);
        m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.Cancel, string.Empty, string.Empty);
    }
    private void OnClickBuyCoinsCollect()
    {
        UnregisterObjEvent(this);
        m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.Cancel, string.Empty, string.Empty);
        // After cancelling, the collect variant also opens the ShopNew2 alert with parameter "1".
        m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.ShopNew2, "1", null, string.Empty, true);

    }

    /// <summary>
    /// Mode-0 video button. It marks that a video came from this popup (IfADBag), records the state
    /// that status code 3 checks, then shows the waiting panel and sends the request.
    /// </summary>
    private void OnClickGetFreeCoins()
    {
        Debug.Log("Bag记录");
        m_ControlMgr.m_PhoneHelper.IfADBag = true;
        
        if (!m_ControlMgr.m_PhoneHelper.IfAdDownCoins)
        {
            m_ControlMgr.m_DBMgr.m_SettingDB.V_NoAlertCoins = "1";
            m_ControlMgr.m_PhoneHelper.GetEventTrack("click_vidoe_not_enough_None", "AD", "AD", 1L);
        }
        else
        {
            // On the tip path, the Start snapshot and the ad type are stored in the setting DB.
            // Status code 3 resets both counts to 0.
            m_ControlMgr.m_DBMgr.m_SettingDB.V_AppNum = m_ControlMgr.m_PhoneHelper.AppNum;
            m_ControlMgr.m_DBMgr.m_SettingDB.V_AppFileNum = m_ControlMgr.m_PhoneHelper.AppFileNum;
            m_ControlMgr.m_DBMgr.m_SettingDB.V_AppNumType = m_ControlMgr.m_DBMgr.m_SettingDB.V_AdType;
            m_ControlMgr.m_PhoneHelper.GetEventTrack("click_vidoe_not_enough_Alert", "AD", "AD", 1L);
        }
        
        WaitAdmin.SetActive(true);
        MoneyNotEnoughMain.SetActive(false);
        MoneyNotEnoughNoOffer.SetActive(false);
        MoneyNotEnoughNoError.SetActive(false);
        //非常关键（请求状态，失败时不予加载）
        m_ControlMgr.m_PhoneHelper.F_MoneyNotEnoughVideoRequest();
    }
    /// <summary>
    /// Mode-1 counterpart, which Start calls directly when there are no tips. It first clears the
    /// level DB's V_IFAd and takes the ad type from the level DB.
    /// </summary>
    private void OnClickGetFreeCoinsCollect()
    {
        m_ControlMgr.m_DBMgr.m_LvDB.V_IFAd = false;
        Debug.Log("Bag记录");
        m_ControlMgr.m_PhoneHelper.IfADBag = true;

        if (!m_ControlMgr.m_PhoneHelper.IfAdDownCoins)
        {
            m_ControlMgr.m_DBMgr.m_SettingDB.V_NoAlertCoins = "1";
            m_ControlMgr.m_PhoneHelper.GetEventTrack("click_vidoe_Scence_None", "AD", "AD", 1L);
        }
        else
        {
            m_ControlMgr.m_DBMgr.m_SettingDB.V_AppNum = m_ControlMgr.m_PhoneHelper.AppNum;
            m_ControlMgr.m_DBMgr.m_SettingDB.V_AppFileNum = m_ControlMgr.m_PhoneHelper.AppFileNum;
            m_ControlMgr.m_DBMgr.m_SettingDB.V_AppNumType = m_ControlMgr.m_DBMgr.m_LvDB.V_AdType;
            m_ControlMgr.m_PhoneHelper.GetEventTrack("click_vidoe_Scence_Alert", "AD", "AD", 1L);
        }

        WaitAdmin.SetActive(true);
        CollectMoneyMain.SetActive(false);
        CollectNoOffer.SetActive(false);
        CollectNoError.SetActive(false);
        //非常关键（请求状态，失败时不予加载）
        m_ControlMgr.m_PhoneHelper.F_MoneyNotEnoughVideoRequest();
    }
}
