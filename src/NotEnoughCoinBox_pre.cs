/*
 * Presents the coin-shop offer shown when the player runs short of coins. Start logs the opening
 * and loads the offer data from SettingDB. It fills three rows of points, coins and prices and
 * passes the comma-joined product ids to PhoneHelper. It closes the box at once if the Camera
 * object carries a ScenceView. Each buy button starts a purchase and shows a loading cover, which
 * PayOver or a 30-second timeout hides. Closing unregisters events, sets the alert result and
 * frees resources tagged active.
 */
using UnityEngine;

public class NotEnoughCoinBox_pre : ViewBase, AlertHandler, EventHandler
{
    public UILabel[] PointsList;
    public UILabel[] CoinsList;
    public UILabel[] PricesList;
    public GameObject FirstShopView;
    public GameObject ShopView;
    public BoxCollider[] BtnBox;
    public BoxCollider CloseBox;
    public UISprite[] BtnImg;
    public UISprite CloseImg;
    public UISprite backImg;
    public GameObject loadingAnim;
    public GameObject loading;
    SettingDB.NotEnoughCoinsInfo m_notEnoughInfo;
    int m_BtnCount = 0;
    string m_AmaZonPid = string.Empty;
    /// <summary>
    /// This field is assigned only here, so Start always shows FirstShopView.
    /// </summary>
    bool m_IfFirstShop = true;

    void Start()
    {
        this.safeUseDB();
        this.RegisterEventHandle(EM_GAMEEVENT.CheckPay, this);
        this.RegisterEventHandle(EM_GAMEEVENT.EscCloseAlert, this);
        this.RegisterEventHandle(EM_GAMEEVENT.PayOver, this);

        // The log entry carries the user id, a fixed 0, the mission id and the current point
        // value.
        m_ControlMgr.m_PhoneHelper.CallHolaAnalysislog("T0B", "U:" + m_ControlMgr.m_DBMgr.m_LvDB.V_UserId + "|M:" + 0 + "|G:" + m_ControlMgr.m_DBMgr.m_slotsDB.m_NowMission.Id + "|C:" + m_ControlMgr.m_DBMgr.m_LvDB.V_GetNowPoint);

        m_notEnoughInfo = m_ControlMgr.m_DBMgr.m_SettingDB.F_GetNotEnoughCoinsByIndex();
        m_BtnCount = m_notEnoughInfo.info.Count;
        if (m_notEnoughInfo != null)
        {
            ShowNotEnoughCoinsInfo();
        }

        if (m_IfFirstShop)
        {
            if (loadingAnim)
            {
                loadingAnim.SetActive(false);
            }
            FirstShopView.SetActive(true);
            ShopView.SetActive(false);
            PointsList[0].text = "+ " + m_notEnoughInfo.points[0];
            PointsList[1].text = "+ " + m_notEnoughInfo.points[1];
            PointsList[2].text = "+ " + m_notEnoughInfo.points[2];
            // The coins entries must be numeric strings: "1500000" is shown as 1,500,000, and
            // long.Parse throws on anything else.
            CoinsList[0].text = long.Parse(m_notEnoughInfo.coins[0]).ToString("n0");
            CoinsList[1].text = long.Parse(m_notEnoughInfo.coins[1]).ToString("n0");
            CoinsList[2].text = long.Parse(m_notEnoughInfo.coins[2]).ToString("n0");
            PricesList[0].text = "$ " + m_notEnoughInfo.prices[0];
            PricesList[1].text = "$ " + m_notEnoughInfo.prices[1];
            PricesList[2].text = "$ " + m_notEnoughInfo.prices[2];
        }
        else
        {
            FirstShopView.SetActive(false);
            ShopView.SetActive(true);
        }

        // When the ScenceView camera is present, the box closes itself as soon as it opens.
        if (GameObject.Find("Camera").GetComponent<ScenceView>())
        {
                F_ClosedAlert();
        }

        m_ControlMgr.m_PhoneHelper.SendDesc(4);

        // SendDesc(4) is followed five seconds later by CancelCloseShop.
        Invoke("CancelSendDesc2", 5);

        string _buy_info = string.Empty;
        if (m_notEnoughInfo != null)
        {
            // Joins the product ids with commas and no trailing separator, so ids a, b and c
            // become "a,b,c".
            for (int i = 0; i < m_BtnCount; i++)
            {
                _buy_info = _buy_info + m_notEnoughInfo.info[i];
                if (i < m_BtnCount - 1)
                {
                    _buy_info = _buy_info + ",";
                }
            }
            m_ControlMgr.m_PhoneHelper.F_InitShopItem(_buy_info);
        }
        DisableLoading();
    }

    void CancelSendDesc2()
    {
        m_ControlMgr.m_PhoneHelper.CancelCloseShop();
    }

    /// <summary>
    /// The ViewBase hook routes to OnClickClose, so it reports Cancel.
    /// </summary>
    public override void OnClickDoSomeThings()
    {
        OnClickClose();
    }

    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        if (EventId == EM_GAMEEVENT.CheckPay)
        {
            // Any CheckPay answer other than the exact text False clears the stored first-buy
            // product id and remainder.
            if (!(Parameter1 == "False"))
            {
                m_ControlMgr.m_DBMgr.m_SettingDB.FiristBuy_pid = string.Empty;
                m_ControlMgr.m_DBMgr.m_SettingDB.FirstBuy_remainder = 0;
            }
        }
        else
            if (EventId == EM_GAMEEVENT.EscCloseAlert)
            {
            }
            else if (EventId == EM_GAMEEVENT.PayOver)
            {
                // A finished payment hides the loading cover before its 30-second timeout.
                DisableLoading();
            }
    }

    public void F_ShowAlert(string Parameter)
    {
    }

    public void F_ClosedAlert()
    {
        this.safeUseDB();
        OnClickClose();
    }

    private void OnClickClose()
    {
        UnregisterObjEvent(this);
        // OnClickClose reports Cancel and OnClickClose2 reports OK; both unregister first and drop
        // resources tagged active.
        m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.Cancel);
        m_ControlMgr.m_AtlasMgr.F_DelResByTagetStr("active", true);
    }

    private void OnClickClose2()
    {
        UnregisterObjEvent(this);
        m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.OK);
        m_ControlMgr.m_AtlasMgr.F_DelResByTagetStr("active", true);
    }

    void OnClickGoto1()
    {
        // OnClickGoto1 to OnClickGoto5 differ only in which info entry they buy. Cancelling before
        // Invoke restarts the 30-second loading timeout, so repeated clicks keep one pending timer
        // instead of stacking several.
        m_ControlMgr.m_PhoneHelper.F_BuyItem(m_notEnoughInfo.info[0], 10001, "PRODUCT_SKU_AND_USER_ID_AND_DATE", 4);
        m_ControlMgr.m_PhoneHelper.GetEventTrack("buy_event", "CLICK", "BUY", 1);
        loading.SetActive(true);
        CancelInvoke("DisableLoading");
        Invoke("DisableLoading", 30);
    }

    void OnClickGoto2()
    {
        m_ControlMgr.m_PhoneHelper.F_BuyItem(m_notEnoughInfo.info[1], 10001, "PRODUCT_SKU_AND_USER_ID_AND_DATE", 4);
        m_ControlMgr.m_PhoneHelper.GetEventTrack("buy_event", "CLICK", "BUY", 1);
        loading.SetActive(true);
        CancelInvoke("DisableLoading");
        Invoke("DisableLoading", 30);
    }

    void OnClickGoto3()
    {
        m_ControlMgr.m_PhoneHelper.F_BuyItem(m_notEnoughInfo.info[2], 10001, "PRODUCT_SKU_AND_USER_ID_AND_DATE", 4);
        m_ControlMgr.m_PhoneHelper.GetEventTrack("buy_event", "CLICK", "BUY", 1);
        loading.SetActive(true);
        CancelInvoke("DisableLoading");
        Invoke("DisableLoading", 30);
    }

    void OnClickGoto4()
    {
        m_ControlMgr.m_PhoneHelper.F_BuyItem(m_notEnoughInfo.info[3], 10001, "PRODUCT_SKU_AND_USER_ID_AND_DATE", 4);
        m_ControlMgr.m_PhoneHelper.GetEventTrack("buy_event", "CLICK", "BUY", 1);
        loading.SetActive(true);
        CancelInvoke("DisableLoading");
        Invoke("DisableLoading", 30);
    }

    void OnClickGoto5()
    {
        m_ControlMgr.m_PhoneHelper.F_BuyItem(m_notEnoughInfo.info[4], 10001, "PRODUCT_SKU_AND_USER_ID_AND_DATE", 4);
        m_ControlMgr.m_PhoneHelper.GetEventTrack("buy_event", "CLICK", "BUY", 1);
        loading.SetActive(true);
        CancelInvoke("DisableLoading");
        Invoke("DisableLoading", 30);
    }

    void DisableLoading()
    {
        // Also cancels any pending timeout, so a hide triggered by PayOver leaves no timer
        // running.
        CancelInvoke("DisableLoading");
        loading.SetActive(false);
    }

    void ShowNotEnoughCoinsInfo()
    {
    }
}
