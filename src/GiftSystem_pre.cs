/*
 * Runs a gift and bag popup. Start registers for game events and asks BagDB for the bag list; when
 * the FB login flag is set, it also asks for send-gift data. Results come back through
 * HandleEventMsg, which switches panels and builds two scrolled lists: bag rows under BagListRoot
 * (special reward rows plus one FriendInfo_pre per bag index) and GiftsInfo_pre recipient rows
 * under GiftsListRoot. The recipient selection lives in m_FBIDRealGiftsList and m_nowSendNumGo;
 * the public OnAddGifts and OnRemoveGifts, select-all and ShowGiftsList change it, and
 * OnClickGifts sends it. OnClickClose unregisters events, releases atlas resources and destroys
 * both lists.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

/// <summary>
/// Acts as an alert (F_ShowAlert/F_ClosedAlert) and as an event listener (HandleEventMsg) on top of
/// ViewBase, which supplies m_ControlMgr and event registration.
/// </summary>
public class GiftSystem_pre:ViewBase,AlertHandler,EventHandler
{
	#region 变量引用开始
	public AudioClip CloseSound;
	public GameObject GiftWaitAnim;//赠送礼物时用来等待的动画
	public GameObject SendWaitAnim;
	public GameObject GiftAfterWaitAnim;
	public GameObject SendAfterWaitAnim;

	/// <summary>
	/// The enabled flags of HideCollect, HideSend and HideDailyBonus hold the current tab;
	/// CheckCollectOrSend reads them to decide which content panel is visible.
	/// </summary>
	public UISprite HideCollect;
	public UISprite HideSend;
	public UISprite HideDailyBonus;
	public BoxCollider BoxHideDailyBonus;
	public UISprite HideSendBtn;
	public BoxCollider BoxHideCollect;
	public BoxCollider BoxHideSend;
	public GameObject CollectPanel;//领取礼物
	public GameObject GiftPanel;//发送礼物
	public GameObject InBoxInfo;//好友信息

	public UIGrid BagListGrid;
	public Transform BagListRoot;
	public GameObject BagItemObj;

	public UIDraggablePanel BagDragPanel;

	public GameObject CollectFBPanel;
	public GameObject CollectNoFBPanel;

	public Transform GiftsListRoot;
	public GameObject GiftsItemObj;
	public UISprite GiftsSelectAll;
	public UIDraggablePanel GiftsDragPanel;
    public UILabel GiftStartMsg;

	public GameObject GiftStartBtn;
	public GameObject SendFBPanel;
	public GameObject SendFBNoFriendPanel;
	public GameObject SendNoFBNoFriendPanel;
	public GameObject RealSendFBPanel;
	public GameObject EndSendFBPanel;
	public GameObject NewSendGiftPanel;
	public GameObject CanNotSendMsg2;
	public GameObject CanNotSendMsg;
	public GameObject CanSendMsg;

	/// <summary>
	/// FBNum1 and FBNum2 are filled once in Start from V_fbShowBonus; FBNum3 is filled from
	/// V_InviteBonus when send-gift data arrives.
	/// </summary>
	public UILabel FBNum1;
	public UILabel FBNum2;
	public UILabel FBNum3;

    public GameObject FLBag;
    public GameObject FCBag;
    public GameObject RATEBag;
    public GameObject ADBag;
    public GameObject PayBag;
    public GameObject PlayBag;
    #endregion

    /// <summary>
    /// Holds only the indexed rows made by CreateOneBag; the special rows (PLAY, PAY, FC, FL, RATE,
    /// AD) are parented to the same root but never added, so OnDragStopBag and GetBouns reach only
    /// these.
    /// </summary>
    private List<FriendInfo_pre> m_BagInfoList = new List<FriendInfo_pre>();
    private Transform m_BagListRoot;
    private UIDraggablePanel m_BagDragPanel = null;
    private float m_BagListStartY = 145f;
    private float m_BagItemH = 100f;
    private int m_BagMaxnum = 4;

    private int m_GiftsMaxNum = 8;

    /// <summary>
    /// Today's sent count and daily cap, copied from BagDB on GetSendGiftsOK; ShowGiftsList turns
    /// them into m_nowSendNum.
    /// </summary>
    private int m_dayNowNum = 0;
    private int m_dayMaxNum = 0;
    /// <summary>
    /// Sends left today (cap minus sent, e.g. 5 - 2 = 3), while m_nowSendNumGo counts the
    /// recipients currently selected against that limit.
    /// </summary>
    public int m_nowSendNum;//可以发几个礼物
    public int m_nowSendNumGo;
    /// <summary>
    /// Taken from the first V_GiftsMsg entry and passed with the recipient IDs to
    /// F_SendGiftsFriend.
    /// </summary>
    private int m_giftID = 0;
    BagDB.GiftsMsg m_giftsMsg = null;
    BagDB.GiftsFriendsMsg m_giftFriendMsg = null;

    /// <summary>
    /// Set to 0 in Start without FB login, to 1 or 2 by ShowInviteFriendInfo; bagListOK and
    /// bagListNotOK pick the panel set from it.
    /// </summary>
    private int m_BagListType; // 0普通，1没有好友，2双倍

    /// <summary>
    /// GetBagOK only raises m_DelayGetBagOK; Update adds frame time to m_DelayGetBagGo until it
    /// passes m_DelayGetBagTime (0.2 s), then reloads the bag list once.
    /// </summary>
    private bool m_DelayGetBagOK = false;
    private float m_DelayGetBagGo = 0;
    private float m_DelayGetBagTime = 0.2f;

    private int m_GiftsRowIndex = 0;
    private int m_GiftsColIndex = 0;
    /// <summary>
    /// Running count of recipient rows, used for the Invite_n names and for row/column;
    /// CleanAllGiftsScr resets it to 0.
    /// </summary>
    private int m_Giftsindex = 0;
    private float m_GiftsListStartX = -207f;
    private float m_GiftsListStartY = 150f;
    private float m_GiftsItemW = 414f;
    private float m_GiftsItemH = 100f;
    private int m_GiftsRowMaxNum = 2;

    /// <summary>
    /// Every recipient PlayerID in creation order, in step with m_GiftsInfoScr; m_FBIDRealGiftsList
    /// holds the subset chosen for sending.
    /// </summary>
    private List<string> m_FBIDGiftsList = new List<string>();
    private List<string> m_FBIDRealGiftsList = new List<string>();

    private List<GiftsInfo_pre> m_GiftsInfoScr = new List<GiftsInfo_pre>();

	//相当于物体的start函数
    void Start()
    {
        // Runs before any m_DBMgr access below.
        safeUseDB();
		if (m_ControlMgr.m_DBMgr.m_LvDB.V_IFAd)
		{
			m_ControlMgr.m_PhoneHelper.F_MoneyNotEnoughVideoFisrtRequest(false);
		}


		// int.Parse throws if V_fbShowBonus is not a whole number; "n0" adds group separators and
		// no decimals, e.g. 12000 becomes "12,000" under an English culture.
		FBNum1.text = int.Parse (m_ControlMgr.m_DBMgr.m_LvDB.V_fbShowBonus).ToString ("n0");
		FBNum2.text = int.Parse (m_ControlMgr.m_DBMgr.m_LvDB.V_fbShowBonus).ToString ("n0");
		RegisterEventHandle(EM_GAMEEVENT.EscCloseAlert, this);
        RegisterEventHandle(EM_GAMEEVENT.FriendListSortOk,this);
        RegisterEventHandle(EM_GAMEEVENT.FriendListSortNotOk, this);
        RegisterEventHandle(EM_GAMEEVENT.SendGiftButtenOn, this);
		RegisterEventHandle(EM_GAMEEVENT.bagListOK, this);
		RegisterEventHandle(EM_GAMEEVENT.bagListNotOK, this);
        RegisterEventHandle(EM_GAMEEVENT.GetBagOK, this);
        RegisterEventHandle(EM_GAMEEVENT.CheckPay, this);

		// Only the logged-in path listens for send-gift replies and shows SendWaitAnim, which
		// ShowGiftsList hides after the list is built.
		if (m_ControlMgr.m_DBMgr.m_LvDB.V_IsFbLogin)
        {
            RegisterEventHandle(EM_GAMEEVENT.GetSendGiftsOK, this);
			RegisterEventHandle(EM_GAMEEVENT.GetSendGiftsNotOK, this);
			RegisterEventHandle(EM_GAMEEVENT.SendGiftsFriendOK, this);
			RegisterEventHandle(EM_GAMEEVENT.SendGiftsFriendNotOK, this);

            SendWaitAnim.SetActive(true);
            m_ControlMgr.m_DBMgr.m_BagDB.F_GetSendGiftsNew();
			m_ControlMgr.m_DBMgr.m_BagDB.F_GetALLGift();
        }
        else
        {
	        // Without login the list type is 0 and the no-FB panel stays on; the bag list is still
	        // requested, so bagListOK arrives on both paths.
	        m_BagListType = 0;
	        SendNoFBNoFriendPanel.SetActive(true);
	        m_ControlMgr.m_DBMgr.m_BagDB.F_GetALLGift();
        }

        if (m_ControlMgr.m_DBMgr.m_LvDB.F_CtrlsInfo(4)) { }
        
    }


      
    /// <summary>
    /// Sends the base view's generic click to the normal close path.
    /// </summary>
    public override void OnClickDoSomeThings()
    {
        OnClickClose();
    }

    #region interface AlertHandler
    /// <summary>
    /// 显示界面.
    /// </summary>
    public void F_ShowAlert(string Parameter)
    {
        // "1" opens the send tab; any other value, null included, opens the collect tab.
        if (Parameter == "1")
        {
            OnClickSendBG();
        }
        else
        {
            OnClickCollectBG();
        }
    }

    /// <summary>
    /// Closing from the alert manager follows the same teardown as the close button.
    /// </summary>
    public void F_ClosedAlert()
    {
        safeUseDB();
        OnClickClose();
    }
    #endregion


	
    #region EventHandler
    /// <summary>
    /// Ids without a case, and those with empty cases, are ignored; several handled ids are never
    /// registered in Start.
    /// </summary>
    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        switch (EventId)
        {	
            // A sorted friend list decides the bag list type in ShowInviteFriendInfo; a failed
            // sort just asks for the sort again.
            case EM_GAMEEVENT.FriendListSortOk:
                ShowInviteFriendInfo();
                break;
            case EM_GAMEEVENT.FriendListSortNotOk:
                m_ControlMgr.m_DBMgr.m_LvDB.F_GetFBFriendSort();
                break;

			case EM_GAMEEVENT.InviteSuccessOk:
				break;
			case EM_GAMEEVENT.InviteSuccessNotOk:
				break;
            // The label format (string 10100) gets the daily cap as {0} and the sent count as {1}.
            case EM_GAMEEVENT.GetSendGiftsOK:
                m_dayNowNum = m_ControlMgr.m_DBMgr.m_BagDB.V_DayNowSendGifts;
                m_dayMaxNum = m_ControlMgr.m_DBMgr.m_BagDB.V_DayMaxSendGifts;
				FBNum3.text = m_ControlMgr.m_DBMgr.m_BagDB.V_InviteBonus.ToString("n0");
                GiftStartMsg.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10100), m_dayMaxNum, m_dayNowNum);
                GiftWaitAnim.SetActive(false);
                GiftAfterWaitAnim.SetActive(true);
                // Indexes V_GiftsMsg[0], so the reply must carry at least one gift entry or this
                // throws.
                m_giftsMsg = m_ControlMgr.m_DBMgr.m_BagDB.V_GiftsMsg[0];
                m_giftID = m_giftsMsg.GiftsOnlyID;
                SendNoFBNoFriendPanel.SetActive(false);
                SendFBNoFriendPanel.SetActive(false);
                SendFBPanel.SetActive(true);
                RealSendFBPanel.SetActive(false);
                EndSendFBPanel.SetActive(false);

                ShowGiftsList();
                break;
			// A failed send-gift fetch falls back to F_GetSendGiftsBtn.
			case EM_GAMEEVENT.GetSendGiftsNotOK:
				m_ControlMgr.m_DBMgr.m_BagDB.F_GetSendGiftsBtn();
				break;
			// Success shows the end panel and logs a social tracking event.
			case EM_GAMEEVENT.SendGiftsFriendOK:
				m_ControlMgr.m_PhoneHelper.GetSocialTrack("fb", "Send Gift", "Send gift success");
				SendNoFBNoFriendPanel.SetActive(false);
				SendFBNoFriendPanel.SetActive(false);
				NewSendGiftPanel.SetActive(false);
				EndSendFBPanel.SetActive(true);
				break;
			// Failure returns to the starting send panel, switches to the collect tab (HideCollect
			// on), then asks again through F_GetSendGiftsBtn; InitCollectGift and InitSendGift
			// have empty bodies.
			case EM_GAMEEVENT.SendGiftsFriendNotOK:
				SendNoFBNoFriendPanel.SetActive(false);
				SendFBNoFriendPanel.SetActive(false);
				SendFBPanel.SetActive(true);
				RealSendFBPanel.SetActive(false);
				EndSendFBPanel.SetActive(false);

				HideDailyBonus.enabled=false;
				HideCollect.enabled=true;
				HideSend.enabled=false;
				InitCollectGift();
				InitSendGift();
				CheckCollectOrSend();

				SendAfterWaitAnim.SetActive(false);

				m_ControlMgr.m_DBMgr.m_BagDB.F_GetSendGiftsBtn();
				break;
			case EM_GAMEEVENT.bagListOK:
				// Type 0 leaves SendNoFBNoFriendPanel as Start set it; types 1 and 2 turn it off
				// and show their own panel.
				if (m_BagListType == 0)
                {
                    SendFBNoFriendPanel.SetActive(false);
                    SendFBPanel.SetActive(false);
                    RealSendFBPanel.SetActive(false);
                    EndSendFBPanel.SetActive(false);
                }
				else if (m_BagListType == 1)
                {
                    SendNoFBNoFriendPanel.SetActive(false);
                    SendFBNoFriendPanel.SetActive(true);
                    SendFBPanel.SetActive(false);
                    RealSendFBPanel.SetActive(false);
                    EndSendFBPanel.SetActive(false);
                }
				else if (m_BagListType == 2)
                {
                    SendNoFBNoFriendPanel.SetActive(false);
                    SendFBNoFriendPanel.SetActive(false);
                    SendFBPanel.SetActive(true);
                    RealSendFBPanel.SetActive(false);
                    EndSendFBPanel.SetActive(false);
                }

                m_BagListRoot = BagListRoot;
				// Destroy only takes effect at the end of the frame, so the children stay in place
				// and GetChild(i) stays valid while counting up.
				for (int i = 0; i < BagListRoot.childCount; i++)
				{
					GameObject.Destroy(BagListRoot.GetChild(i).gameObject);
				}
                // Both fields must be set before ShowCheckBagInfo, because the Create methods
                // parent rows to m_BagListRoot and OnDragStopBag reads m_BagDragPanel.
                m_BagDragPanel = BagDragPanel;

                ShowCheckBagInfo();
                BagListRoot.transform.localPosition = new Vector3(0, 0, -10);

                // NGUI clipRange is centre x, centre y, width, height: a 920 by 545 window centred
                // 220 units below the panel origin.
                BagListRoot.gameObject.GetComponent<UIPanel>().clipRange = new Vector4(0, -220, 920, 545);


				GiftWaitAnim.SetActive(false);
				GiftAfterWaitAnim.SetActive(true);
				break;
			// Same panel choice as bagListOK, but the old rows are kept and no list is built.
			case EM_GAMEEVENT.bagListNotOK:
				if (m_BagListType == 0)
				{
					SendFBNoFriendPanel.SetActive(false);
					SendFBPanel.SetActive(false);
					RealSendFBPanel.SetActive(false);
					EndSendFBPanel.SetActive(false);
				}
				else if (m_BagListType == 1)
				{
					SendNoFBNoFriendPanel.SetActive(false);
					SendFBNoFriendPanel.SetActive(true);
					SendFBPanel.SetActive(false);
					RealSendFBPanel.SetActive(false);
					EndSendFBPanel.SetActive(false);
				}
				else if (m_BagListType == 2)
				{
					SendNoFBNoFriendPanel.SetActive(false);
					SendFBNoFriendPanel.SetActive(false);
					SendFBPanel.SetActive(true);
					RealSendFBPanel.SetActive(false);
					EndSendFBPanel.SetActive(false);
				}
				GiftWaitAnim.SetActive(false);
				GiftAfterWaitAnim.SetActive(true);
				break;
			
            // The reload is left to Update so it happens 0.2 s later.
            case EM_GAMEEVENT.GetBagOK:
                m_DelayGetBagOK = true;
                break;
			case EM_GAMEEVENT.GetBagNotOK:
				break;

			case EM_GAMEEVENT.GetFBFriendOK:
				break;
			case EM_GAMEEVENT.GetFBFriendNotOK:
				break;

			// Turns select-all on and requests the recipient list, which comes back as
			// GetSendGiftsOK.
			case EM_GAMEEVENT.SendGiftButtenOn:
                GiftsSelectAll.enabled = true;
                m_ControlMgr.m_DBMgr.m_BagDB.F_GetSendGifts();
				break;
			

			case EM_GAMEEVENT.CheckPay:
				// Any value other than "False", null included, clears the stored first-purchase
				// product and remainder.
				if (Parameter1 != "False")
				{
					m_ControlMgr.m_DBMgr.m_SettingDB.FiristBuy_pid = string.Empty;
					m_ControlMgr.m_DBMgr.m_SettingDB.FirstBuy_remainder = 0;
				}
				break;
			case EM_GAMEEVENT.EscCloseAlert:
				OnClickClose();
				break;
            default:
                break;
        }
    }
    #endregion

	void Update()
    {
        if (m_DelayGetBagOK)
        {
			if (m_BagListRoot.GetComponentsInChildren<Transform>() == null) {
				return;
			}
            // At 60 fps, with deltaTime near 0.0167, it takes about 13 frames to pass 0.2 s.
            m_DelayGetBagGo += Time.deltaTime;
            if(m_DelayGetBagGo > m_DelayGetBagTime)
            {
                // Both are reset before the request, so each GetBagOK triggers exactly one reload.
                m_DelayGetBagGo = 0;
                m_DelayGetBagOK = false;
                m_ControlMgr.m_DBMgr.m_BagDB.F_GetALLGift();
                GiftWaitAnim.SetActive(true);
            }
        }
	}

    /// <summary>
    /// 初始化claim请求
    /// </summary>
    private void InitCollectGift()
    {
        
    }

    /// <summary>
    /// 初始化sending请求
    /// </summary>
    private void InitSendGift()
    {

    }

   
    /// <summary>
    /// 选择发送礼物的对象
    /// </summary>
    private void OnClickGiftsStart()
    {
        SendFBPanel.SetActive(false);
        RealSendFBPanel.SetActive(true);
    }

    
    /// <summary>
    /// 显示全部邀请好友
    /// </summary>
    private void ShowInviteFriendInfo()
    {
        safeUseDB();
        // With sorted friends, type 2 also asks for the send-gift button state; with none, type 1.
        // Both paths reload the bag list.
        if (m_ControlMgr.m_DBMgr.m_LvDB.V_FBFriendSortNum > 0)
        {
            m_BagListType = 2;
            m_ControlMgr.m_DBMgr.m_BagDB.F_GetSendGiftsBtn();
        }
        else
        {
            m_BagListType = 1;
        }
		m_ControlMgr.m_DBMgr.m_BagDB.F_GetALLGift();
    }

    public void OnClickPlay()
    {
        // V_BagPlayId is parsed as a chapter id; the chapter's Index picks a scene object named
        // MissionBox_<Index>, which must exist or GetComponent is called on null.
        int id = m_ControlMgr.m_DBMgr.m_MissionDB.F_GetChapterInfoById(int.Parse(m_ControlMgr.m_DBMgr.m_SettingDB.V_BagPlayId)).Index;
        MissionBox_pre missionBoxScr = GameObject.Find("MissionBox_" + id).GetComponent<MissionBox_pre>();
        // Set before OnClick so the mission box sees the one-time unlock.
        missionBoxScr.UnLockOnceTime = true;
        missionBoxScr.OnClick();
        OnClickClose();
    }

    public void OnClickPay()
    {
        // Shows the wait animation while the purchase for V_BagPid runs; the other arguments are
        // passed through as literals.
        GiftWaitAnim.SetActive(true);
        m_ControlMgr.m_PhoneHelper.F_BuyItem(m_ControlMgr.m_DBMgr.m_SettingDB.V_BagPid, 10001, "PRODUCT_SKU_AND_USER_ID_AND_DATE", 8);
    }

    public void OnClickAD()
    {
        // Needs a scene object named VideoCoins with a VideoCoins_pre component.
        GameObject.Find("VideoCoins").GetComponent<VideoCoins_pre>().OnClick();
        OnClickClose();
    }

    public void OnClickFL()
    {
        m_ControlMgr.m_PhoneHelper.F_LikeUs();
    }

    public void OnClickRate()
    {
        // canReLoad is cleared before the rate alert is shown, then the popup closes.
        m_ControlMgr.m_PhoneHelper.canReLoad = false;
        m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.GoToRate, "1", null, string.Empty, true);
        OnClickClose();
    }

    
    #region ButtonEvents

    public void OnClickInviteFriend()
    {
        // Logged in: close and open the default invite. Otherwise start FB login with no callback
        // and stay open.
        if (m_ControlMgr.m_DBMgr.m_LvDB.V_IsFbLogin)
        {
            OnClickClose();
            m_ControlMgr.m_PhoneHelper.F_FBInvitFriendDefault();

        }
        else
        {
            m_ControlMgr.m_FbHelper.FB_CallFBLogin(null);
        }

    }

    private void CheckCollectOrSend()
    {
        // Checked in order: collect first, then send; when neither flag is on, the inbox info
        // panel is shown.
        if (HideCollect.enabled)
        {
            CollectPanel.SetActive(true);
            GiftPanel.SetActive(false);
            InBoxInfo.SetActive(false);
        }
        else if (HideSend.enabled)
        {
            CollectPanel.SetActive(false);
            GiftPanel.SetActive(true);
            InBoxInfo.SetActive(false);
        }
        else
        {
            CollectPanel.SetActive(false);
            GiftPanel.SetActive(false);
            InBoxInfo.SetActive(true);
        }
    }

    private void OnClickGiftsOK()
    {
        // Closes, then reopens this alert after 0.2 s with "1", which F_ShowAlert maps to the send
        // tab.
        OnClickClose();
        m_ControlMgr.m_AlertMgr.F_WaitForShowAlert(EM_AlertStyle.GiftSystem, 0.2f, "1", null, string.Empty);
    }

    private void OnClickCollectBG()
    {
        // The flags change only when this tab is not already on, but CheckCollectOrSend always
        // runs.
        if (!HideCollect.enabled)
        {
            HideCollect.enabled = true;
            HideSend.enabled = false;
            HideDailyBonus.enabled=false;
        }
        CheckCollectOrSend();
    }

    private void OnClickSendBG()
    {
        if (!HideSend.enabled)
        {
            HideCollect.enabled = false;
            HideSend.enabled = true;
            HideDailyBonus.enabled = false;
        }
        CheckCollectOrSend();
    }

    private void OnClickInBoxInfo()
    {
        if (!HideDailyBonus.enabled)
        {
            HideCollect.enabled = false;
            HideSend.enabled = false;
            HideDailyBonus.enabled = true;
        }
        CheckCollectOrSend();
    }

    private void OnClickClose()
    {
        // V_Effect of 0 means no close sound.
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(CloseSound, false);
        }
        // Unregistering first stops replies that arrive during teardown from reaching destroyed
        // rows.
        UnregisterObjEvent(this);
        m_ControlMgr.m_AtlasMgr.F_DelResByTagetStr("FBHead", true);
        // Reports Cancel to the alert manager before the lists are destroyed.
        m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.Cancel, string.Empty, string.Empty);

        CleanAllGiftsScr();
        CleanAllObjAndRes();
        
    }
 
    


    
    private void OnClickGifts()
    {

		// With nothing selected the click does nothing and the selection panel stays open.
		if (m_FBIDRealGiftsList.Count > 0)
        {
            RealSendFBPanel.SetActive(false);
            string sendids = string.Empty;
            // Joins IDs with commas, e.g. ["a","b","c"] becomes "a,b,c".
            for (int i = 0; i < m_FBIDRealGiftsList.Count; i++)
            {
                sendids += m_FBIDRealGiftsList[i];
                if (i < m_FBIDRealGiftsList.Count - 1)
                {
                    sendids += ",";
                }
            }

            m_ControlMgr.m_DBMgr.m_BagDB.F_SendGiftsFriend(sendids, m_giftID);
            // The rows are cleared right after the request; the SendGiftsFriendOK or NotOK event
            // then sets the panels.
            CleanAllGiftsScr();
        }
        
    }

	private void OnClickGiftsSelectAll(){
		bool enabled = GiftsSelectAll.enabled;
		// If select-all is on, clicking turns it off, calls OnClickYes on every unsent row, then
		// empties the selection and counter directly so they end at zero.
		if (enabled)
		{
			GiftsSelectAll.enabled = false;
			for (int i = 0; i < m_GiftsInfoScr.Count; i++)
			{
				if (m_GiftsInfoScr[i].m_isSend == "true")
				{
					continue;
				}
				m_GiftsInfoScr[i].OnClickYes();
			}
			m_FBIDRealGiftsList.Clear();
			m_nowSendNumGo = 0;
		}
		else
		{
			GiftsSelectAll.enabled = true;

			m_FBIDRealGiftsList.Clear();

			// Cap is the smaller of sends left and friend count, e.g. 3 left and 5 friends gives
			// 3.
			int smalldd = m_nowSendNum >= m_FBIDGiftsList.Count ? m_FBIDGiftsList.Count : m_nowSendNum;
			m_nowSendNumGo = 0;
			// The loop ends when rows run out or m_nowSendNumGo reaches the cap; the counter rises
			// here only if OnClickAdd leads to OnAddGifts.
			for (int i = 0; i < m_GiftsInfoScr.Count && m_nowSendNumGo < smalldd; i++)
			{
				//满了或者已经发送过的
				if (m_GiftsInfoScr[i].m_isSend == "true")
				{
					continue;
				}
				m_GiftsInfoScr[i].OnClickAdd();
			}
		}
		
	}

	#endregion



    /// <summary>
    /// 请求领取
    /// </summary>
    /// <param name="bagID"></param>
    public void GetBouns(int bagID, int Single)
    {
		// Every indexed row is switched off before the claim request for bagID goes out; Single is
		// passed through unchanged.
		for (int i = 0, count = m_BagInfoList.Count; i < count; i++)
        {
            m_BagInfoList[i].F_SetOffBagInfo();
        }
        m_ControlMgr.m_DBMgr.m_BagDB.F_GetGiftById(bagID, Single);
    }

    //打开界面的时候检查显示格子内容
    private void ShowCheckBagInfo()
    {
        // Clears the previous indexed rows first, so a repeat call does not duplicate them.
        CleanAllObjAndRes();
        
        int newNum = m_ControlMgr.m_DBMgr.m_BagDB.V_BagInfoNum;

        // Rows are created in this order: FC (no login only), AD, PAY, RATE, PLAY, the indexed
        // bags, then FL, which is always added.
        if (!m_ControlMgr.m_DBMgr.m_LvDB.V_IsFbLogin)//没登陆过时
        {
			CreateFCBag(int.Parse(m_ControlMgr.m_DBMgr.m_LvDB.V_fbShowBonus).ToString("n0"));
        }

        // AD needs both the level flag and PhoneHelper's IsADMail string to equal "true".
        if (m_ControlMgr.m_DBMgr.m_LvDB.HasFirstNoOffersYesAD
            &&
            m_ControlMgr.m_PhoneHelper.IsADMail == "true"
            )
        {
			CreateADBag("Some Coins");
        }

        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_BagPid != null)
        {
            CreatePayBag();
        }

		if (m_ControlMgr.m_DBMgr.m_SettingDB.V_RateCoins != 0)
		{
			CreateRATEBag(m_ControlMgr.m_DBMgr.m_SettingDB.V_RateCoins.ToString("n0"));
		}

		if (m_ControlMgr.m_DBMgr.m_SettingDB.V_BagPlayId != null)
        {
            CreatePlayBag();
        }

		for (int i = 0; i < newNum; i++ )
        {
            CreateOneBag(i);
        }

		CreateFLBag (string.Empty);

        
        // Resets scrolling, hooks the drag handler and runs it once so the first visible rows load
        // icons before any drag.
        m_BagDragPanel.verticalScrollBar.scrollValue = 0;
        m_BagDragPanel.onDragFinished = OnDragStopBag;
        OnDragStopBag();
        BagListGrid.repositionNow = true;
    }


    
	private void CreatePlayBag()
	{
		GameObject go = (GameObject)Instantiate(PlayBag);
		go.name = "bag_PLAY";
		go.transform.parent = m_BagListRoot.transform;
		go.transform.localScale = new Vector3(1, 1, 1);
		go.transform.localPosition = new Vector3(0, 0, -10);
		PlayFriendInfo_pre giftBagScr = go.GetComponent<PlayFriendInfo_pre>();
		if (giftBagScr != null)
		{
			string name = m_ControlMgr.m_DBMgr.m_SettingDB.V_BagPlayName;
			string content = m_ControlMgr.m_DBMgr.m_SettingDB.V_BagPlayContent;
			string value = m_ControlMgr.m_DBMgr.m_SettingDB.V_BagLeftTime;
			giftBagScr.BagInfo(name, content, value, this.gameObject);
		}
	}

	private void CancelSendDesc2()
	{
		m_ControlMgr.m_PhoneHelper.CancelCloseShop();
	}

    private void CreatePayBag()
    {
		m_ControlMgr.m_PhoneHelper.SendDesc(8);
		// Invoke looks the method up by its name string, so renaming CancelSendDesc2 would
		// silently stop the call 5 seconds later.
		Invoke ("CancelSendDesc2", 5);
        // Each Create method follows this pattern: instantiate the prefab, give it a fixed name,
        // parent it under the bag root at unit scale and z -10, then pass data to its row script
        // if the script is present.
        GameObject go = (GameObject)Instantiate(PayBag);
		go.name = "bag_PAY";
		go.transform.parent = m_BagListRoot.transform;
        go.transform.localScale = new Vector3(1, 1, 1);
        go.transform.localPosition = new Vector3(0, 0, -10);
        PayFriendInfo_pre giftBagScr = go.GetComponent<PayFriendInfo_pre>();
        if (giftBagScr != null)
        {
            string content = m_ControlMgr.m_DBMgr.m_SettingDB.V_BagContent;
            string value = m_ControlMgr.m_DBMgr.m_SettingDB.V_BagValue;
            string price = m_ControlMgr.m_DBMgr.m_SettingDB.V_BagPrice;
			string point = m_ControlMgr.m_DBMgr.m_SettingDB.V_VpiPoint;
			giftBagScr.BagInfo(content, value, point, price, this.gameObject);
        }
    }

    private void CreateFCBag(string bonus)
    {
        GameObject go = (GameObject)Instantiate(FCBag);
		go.name = "bag_FC";
		go.transform.parent = m_BagListRoot.transform;
        go.transform.localScale = new Vector3(1, 1, 1);
        go.transform.localPosition = new Vector3(0, 0, -10);
        FCFriendInfo_pre giftBagScr = go.GetComponent<FCFriendInfo_pre>();
        if (giftBagScr != null)
        {
            giftBagScr.BagInfo(bonus, this.gameObject);
        }
    }

    private void CreateFLBag(string bonus)
    {
        GameObject go = Instantiate(FLBag) as GameObject;
		go.name = "bag_FL";
		go.transform.parent = m_BagListRoot.transform;
        go.transform.localScale = new Vector3(1, 1, 1);
        go.transform.localPosition = new Vector3(0, 0, -10);
        FLFriendInfo_pre giftBagScr = go.GetComponent<FLFriendInfo_pre>();
        if (giftBagScr != null)
        {
            giftBagScr.BagInfo(bonus, this.gameObject);
        }
    }


	private void CreateRATEBag(string bonus)
	{
		GameObject go = Instantiate(RATEBag) as GameObject;
		go.name = "bag_RATE";
		go.transform.parent = m_BagListRoot.transform;
		go.transform.localScale = new Vector3(1, 1, 1);
		go.transform.localPosition = new Vector3(0, 0, -10);
		RATEFriendInfo_pre giftBagScr = go.GetComponent<RATEFriendInfo_pre>();
		if (giftBagScr != null)
		{
			giftBagScr.BagInfo(bonus, this.gameObject);
		}
	}

    private void CreateADBag(string bonus)
    {
        GameObject go = Instantiate(ADBag) as GameObject;
		go.name = "bag_AD";
		go.transform.parent = m_BagListRoot.transform;
        go.transform.localScale = new Vector3(1, 1, 1);
        go.transform.localPosition = new Vector3(0, 0, -10);
        ADFriendInfo_pre giftBagScr = go.GetComponent<ADFriendInfo_pre>();
        if (giftBagScr != null)
        {
            giftBagScr.BagInfo(bonus, this.gameObject);
        }
    }


	//创建新的缩略图，并加入到队列
	private void CreateOneBag(int index)
	{
		GameObject go = (GameObject)Instantiate(BagItemObj);
		go.name = "bag_" + index;
		go.transform.parent = m_BagListRoot.transform;
		go.transform.localScale = new Vector3(1, 1, 1);
		go.transform.localPosition = new Vector3(0, 0, -10);
        FriendInfo_pre giftBagScr = go.GetComponent<FriendInfo_pre>();
        // Only rows with a FriendInfo_pre are tracked, so list positions can drift from bag
        // indexes if a prefab lacks it.
        if (giftBagScr != null)
        {
            giftBagScr.F_initBagInfo(index, this.gameObject);
            m_BagInfoList.Add(giftBagScr);
        }
	}

	//拖动后要检测当前显示的缩略图情况
	void OnDragStopBag()
	{
        // Loads icons for a window of 10 rows from the scroll position. With 25 rows and scroll
        // 0.5: ceil(12.5) = 13, within 15, so rows 13 to 22.
        int i = Mathf.CeilToInt(m_BagDragPanel.verticalScrollBar.scrollValue * m_BagInfoList.Count);
		if (i < 0) {
			i = 0;
		} else if (i > (m_BagInfoList.Count - 10)) {
			i = m_BagInfoList.Count - 10;
		}

		int j = i + 10;

		// Needed for lists under 10 rows: with 4 rows the clamp above gives -6, reset to 0, and j
		// is cut to 4.
		if (i < 0)
			i = 0;

		if (j >= m_BagInfoList.Count)
			j = m_BagInfoList.Count;
		
		for (int k = i; k < j; k++)
		{
			m_BagInfoList[k].F_StartGetIcon();
		}
	}



    //回收界面，释放资源
    private void CleanAllObjAndRes()
    {
		// m_BagDragPanel stays null until the first bagListOK, and this runs from ShowCheckBagInfo
		// and OnClickClose.
		if (m_BagDragPanel) {
			m_BagDragPanel.onDragFinished -= OnDragStopBag;
			m_BagDragPanel.verticalScrollBar.scrollValue = 0;
		}
        for (int i = 0, len = m_BagInfoList.Count; i < len; i++)
        {
            Destroy(m_BagInfoList[i].gameObject);
        }
        m_BagInfoList.Clear();
        // Releases the FriendInfo atlas resources after the rows that used them are destroyed.
        m_ControlMgr.m_AtlasMgr.F_DelResByTagetStr("FriendInfo", true);
    }


    #region sort

    //初始化邀请好友排名
    private void ShowGiftsList()
    {
        // Appends to the ID and row lists without clearing them; CleanAllGiftsScr is what empties
        // them.
        m_nowSendNum = m_dayMaxNum - m_dayNowNum;
        int newNum = m_ControlMgr.m_DBMgr.m_BagDB.V_GiftsFriendsMsgNum;

        
        for (int i = 0; i < newNum; i++)
        {
            m_giftFriendMsg = m_ControlMgr.m_DBMgr.m_BagDB.F_GetGiftsFriendByIndex(i);
            m_FBIDGiftsList.Add(m_giftFriendMsg.PlayerID);
            CreateGiftsInfo(m_giftFriendMsg.PlayerID, m_giftFriendMsg.PlayerFBID, m_giftFriendMsg.PlayerName, this.gameObject, m_giftFriendMsg.isSend);
        }

        // No sends left shows CanNotSendMsg. Sends left but no friends shows CanNotSendMsg2 and
        // CanSendMsg. Otherwise these messages are left untouched.
        if (m_nowSendNum == 0)
        {
            CanNotSendMsg2.SetActive(false);
            CanNotSendMsg.SetActive(true);
            CanSendMsg.SetActive(false);
        }
        else
        {
            if (newNum == 0)
            {
                CanNotSendMsg2.SetActive(true);
                CanNotSendMsg.SetActive(false);
                CanSendMsg.SetActive(true);
            }
        }

        // Preselects from the top of the list. With 3 sends left and 5 unsent friends, IDs 0, 1
        // and 2 go into m_FBIDRealGiftsList and m_nowSendNumGo ends at 3. A row already sent is
        // skipped but still counted, and each row is matched to an ID by position.
        int smalldd = m_nowSendNum >= m_FBIDGiftsList.Count ? m_FBIDGiftsList.Count : m_nowSendNum;
        m_nowSendNumGo = 0;
        while (m_nowSendNumGo < smalldd)
        {
            if (m_GiftsInfoScr[m_nowSendNumGo].m_isSend == "false")
            {
                m_FBIDRealGiftsList.Add(m_FBIDGiftsList[m_nowSendNumGo]);
            }
            m_nowSendNumGo++;
        }

		GiftsDragPanel.verticalScrollBar.scrollValue = 0;
        GiftsDragPanel.onDragFinished = OnDragStopGifts;
		OnDragStopGifts();
		SendWaitAnim.SetActive(false);
		NewSendGiftPanel.SetActive(true);
    }




	void CreateGiftsInfo(string PlayerID, string key, string name, GameObject parent, string isSend)
    {
        // Two per row: index 5 gives row 2, column 1. The position itself is fixed at the origin,
        // and only the Invite_n name uses the index.
        m_GiftsRowIndex = m_Giftsindex / m_GiftsRowMaxNum;
        m_GiftsColIndex = m_Giftsindex % m_GiftsRowMaxNum;

        GameObject go = (GameObject)Instantiate(GiftsItemObj);
		go.name = "Invite_" + m_Giftsindex;
        go.transform.parent = GiftsListRoot;
        go.transform.localPosition = new Vector3(0, 0, -1);
        go.transform.localScale = new Vector3(1, 1, 1);
        GiftsInfo_pre giftsInfoScr = go.GetComponent<GiftsInfo_pre>();
        if (giftsInfoScr != null)
        {
            // parent is this popup's GameObject, handed to the row script.
            giftsInfoScr.F_initGiftsInfo(PlayerID, key, name, parent, isSend);
            m_GiftsInfoScr.Add(giftsInfoScr);
        }
        else
        {
            Debug.LogError("没有找到sort脚本");
        }

        m_Giftsindex++;
    }

    void OnDragStopGifts()
    {
        // Same 10-row icon window as OnDragStopBag, applied to the recipient rows.
        int i = Mathf.CeilToInt(GiftsDragPanel.verticalScrollBar.scrollValue * m_GiftsInfoScr.Count);
		if (i < 0) {
			i = 0;
		} else if (i > (m_GiftsInfoScr.Count - 10)) {
			i = m_GiftsInfoScr.Count - 10;
		}

		int j = i + 10;

		if (i < 0)
			i = 0;

		if (j >= m_GiftsInfoScr.Count)
			j = m_GiftsInfoScr.Count;


		for (int k = i; k < j; k++)
		{
			m_GiftsInfoScr[k].F_StartGetIcon();
		}
        
    }

    //回收界面，释放资源
    void CleanAllGiftsScr()
    {
        // Resets the index so new rows restart at Invite_0, and empties both ID lists with the
        // rows.
        GiftsDragPanel.onDragFinished -= OnDragStopGifts;
        m_Giftsindex = 0;
        m_FBIDGiftsList.Clear();
        m_FBIDRealGiftsList.Clear();
        for (int i = 0, len = m_GiftsInfoScr.Count; i < len; i++)
		{
			Destroy(m_GiftsInfoScr[i].gameObject);
		}
        m_GiftsInfoScr.Clear();
    }

    public void OnRemoveGifts(string key)
    {
        // List.Remove drops only the first match; the counter goes down even when key was not in
        // the list.
        m_FBIDRealGiftsList.Remove(key);
        m_nowSendNumGo--;
    }

    public void OnAddGifts(string key)
    {
        // Adds without checking for duplicates or against m_nowSendNum.
        m_FBIDRealGiftsList.Add(key);
        m_nowSendNumGo++;
    }

    #endregion
}
