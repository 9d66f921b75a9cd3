/*
 * Shows one promotional activity, or the first-purchase offer when the alert parameter is -1, and
 * runs its button. Start loads the activity for m_ActiveIndex from settings, so a field never set
 * by F_ShowAlert stays 0 and is read as activity 0. Start then begins tracking and product setup
 * and calls ShowActiveInfo, which picks either built-in first-pay panels or two downloaded images.
 * DownFinsh_CallBack counts loads and applies both images at the second, while Update redraws the
 * countdown each frame. OnClickGoto branches on the activity type to buy, open a link, log in or
 * open other alerts, with a loading cover on device.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using System.IO.Compression;

public class ActiveInfoBox_pre : ViewBase, AlertHandler, EventHandler
{
    public GameObject loading;
    public UILabel TimeCoins;
    public UILabel TimePrice;
    public BoxCollider BtnBox;
    public BoxCollider CloseBox;
    public UISprite BtnImg;
    public UISprite backImg;
    public GameObject loadingAnim;
    public UILabel CloseTime;
    public GameObject FirstPay30000;
    public GameObject FirstPay60000;
    public GameObject FirstPay90000;
    /// <summary>
    /// Activity record for m_ActiveIndex. It stays null on the first-purchase path or when the
    /// lookup fails, and it is reloaded on ActiveOk.
    /// </summary>
    private SettingDB.ActivityInfo m_activeInfo;
    /// <summary>
    /// -1 selects the first-purchase offer; any other value is passed to F_GetActiveByIndex.
    /// </summary>
    private int m_ActiveIndex;
    /// <summary>
    /// Both image paths are "active/" plus the MD5 hash of the image address; ShowActiveInfo builds
    /// them and DownFinsh_CallBack reads them back.
    /// </summary>
    private string m_BackImg = string.Empty;
    private string m_GoToImg = string.Empty;
    /// <summary>
    /// Counts finished image loads; the images are applied once it reaches 2, so presetting it to 2
    /// makes a single callback enough.
    /// </summary>
    private int m_FinshNum = 0;

    #region 初次购买窗口
    public GameObject FirstBuyObj;
    public GameObject OtherObj;
    public GameObject NotEnoughObj;
    /// <summary>
    /// Product ids from Config/FirstPay, indexed by GetFirstBackGround(), the same value that picks
    /// one of the three first-pay panels.
    /// </summary>
    List<string> m_ItemPid = new List<string>();
    public class FirstBuuyInfo
    {
        public string gold;
        public string productId;
    }
    #endregion

    void Start()
    {
        safeUseDB();
        RegisterEventHandle(EM_GAMEEVENT.CheckPay, this);
        RegisterEventHandle(EM_GAMEEVENT.ActiveOk, this);
        RegisterEventHandle(EM_GAMEEVENT.EscCloseAlert, this);
        RegisterEventHandle(EM_GAMEEVENT.PayOver, this);

        m_ControlMgr.m_PhoneHelper.GetEventTrackActiviesNum();

        // First-purchase path: it is tracked as activity "0" and its product id comes from the
        // config list rather than an activity record.
        if (m_ActiveIndex == -1)
        {
            m_ControlMgr.m_PhoneHelper.SendDesc(1);
            // CancelSendDesc2 runs five seconds later and calls CancelCloseShop.
            Invoke("CancelSendDesc2", 5f);
            ShowActiveInfo();
            m_ControlMgr.m_PhoneHelper.GetEventTrackActiviesShowIndex("0");
            TextAsset Firstbuy = (TextAsset)Resources.Load("Config/FirstPay", typeof(TextAsset));
            // Splits on commas, e.g. a file "a,b,c" gives three ids and GetFirstBackGround() == 1
            // selects "b"; an index past the list throws.
            string[] firstbuystr = Firstbuy.text.Split(',');
            m_ItemPid.Clear();
            for (int i = 0; i < firstbuystr.Length; i++)
            {
                m_ItemPid.Add(firstbuystr[i]);
            }
            m_ControlMgr.m_PhoneHelper.F_InitShopItem(m_ItemPid[m_ControlMgr.m_DBMgr.m_SettingDB.GetFirstBackGround()]);
        }
        else
        {
            m_activeInfo = m_ControlMgr.m_DBMgr.m_SettingDB.F_GetActiveByIndex(m_ActiveIndex);
            // A null record skips all setup, including ShowActiveInfo.
            if (m_activeInfo != null)
            {
                m_ControlMgr.m_PhoneHelper.SendDesc(int.Parse(m_activeInfo.Id));
                Invoke("CancelSendDesc2", 5f);
                m_ControlMgr.m_PhoneHelper.GetEventTrackActiviesShowIndex(m_activeInfo.Id);
                // When the first ActType is 7, the ShopNew2 alert is also opened; the Count check
                // keeps an empty list from throwing.
                if (m_activeInfo.ActType.Count > 0 && m_activeInfo.ActType[0] == 7)
                {
                    m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.ShopNew2, "0", null, string.Empty, true);
                }
                ShowActiveInfo();
                // Types 3, 8, 9 and 12 buy the product named by info, so it is prepared here;
                // BtnType 1 prepares Pid instead.
                if (m_activeInfo.type == 3 || m_activeInfo.type == 8 ||
                m_activeInfo.type == 9 || m_activeInfo.type == 12)
                {
                    m_ControlMgr.m_PhoneHelper.F_InitShopItem(m_activeInfo.info);
                }
                if (m_activeInfo.BtnType == 1)
                {
                    m_ControlMgr.m_PhoneHelper.F_InitShopItem(m_activeInfo.Pid);
                }
                // TimeCoins is parsed as a long and shown with group separators, e.g. "1500000"
                // becomes 1,500,000 in a comma-separator culture; a non-numeric value throws.
                if (m_activeInfo.type == 3 && m_activeInfo.TimeCoins != string.Empty &&
                m_activeInfo.TimePrice != string.Empty)
                {
                    TimeCoins.enabled = true;
                    TimePrice.enabled = true;
                    TimeCoins.text = long.Parse(m_activeInfo.TimeCoins).ToString("n0");
                    TimePrice.text ="$ "+ m_activeInfo.TimePrice;
                }
            }
        }
    }

    private void CancelSendDesc2()
    {
        m_ControlMgr.m_PhoneHelper.CancelCloseShop();
    }

    void Update()
    {
        // m_activeInfo is only read when an activity index is set and the activity was found.
        if (m_ActiveIndex != -1 && m_activeInfo != null)
        {
            // (99999, 99999) in TimePos marks an activity without a countdown.
            if (m_activeInfo.TimePos != new Vector2(99999, 99999))
            {
                // CountTime is read as seconds and days are folded into hours, e.g. 90061 seconds
                // is 1 day 1:01:01 and shows as 25:01:01.
                var tc = new TimeSpan(0, 0, m_activeInfo.CountTime);
                if (tc.Days > 0)
                {
                    CloseTime.text = string.Format("{0:00}:{1:00}:{2:00}", tc.Days * 24 + tc.Hours, tc.Minutes, tc.Seconds);
                }
                else
                {
                    CloseTime.text = string.Format("{0:00}:{1:00}:{2:00}", tc.Hours, tc.Minutes, tc.Seconds);
                }
            }
        }
    }

    // 默认点击BACK按钮
    public override void OnClickDoSomeThings()
    {
        OnClickClose();
    }

    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        switch (EventId)
        {
            case EM_GAMEEVENT.CheckPay:
                {
                    // Any value other than "False" clears the stored first-purchase product and
                    // remainder.
                    if (Parameter1 != "False")
                    {
                        m_ControlMgr.m_DBMgr.m_SettingDB.FiristBuy_pid = string.Empty;
                        m_ControlMgr.m_DBMgr.m_SettingDB.FirstBuy_remainder = 0;
                    }
                }
                break;
            case EM_GAMEEVENT.EscCloseAlert:
                {
                    // Esc is ignored while the loading cover is shown, so the view stays open
                    // during a pending purchase.
                    if (!loading.activeSelf)
                        OnClickClose();
                }
                break;
            case EM_GAMEEVENT.ActiveOk:
                {
                    // On the first-purchase path there is no record to reload.
                    if (m_ActiveIndex != -1)
                    {
                        m_activeInfo = m_ControlMgr.m_DBMgr.m_SettingDB.F_GetActiveByIndex(m_ActiveIndex);
                    }
                }
                break;
            case EM_GAMEEVENT.PayOver:
                {
                    DisableLoading();
                }
                break;
        }
    }

    public void F_ShowAlert(string Parameter)
    {
        // int.Parse throws on a non-numeric parameter.
        m_ActiveIndex = int.Parse(Parameter);
    }

    public void F_ClosedAlert()
    {
        safeUseDB();

        OnClickClose();
    }

    // 控件响应消息
    void OnClickClose()
    {
        UnregisterObjEvent(this);

        m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.Cancel, string.Empty, string.Empty);
        // Frees the atlas entries tagged "active", the tag under which DownFinsh_CallBack put the
        // downloaded images.
        m_ControlMgr.m_AtlasMgr.F_DelResByTagetStr("active", true);
        if (m_ActiveIndex != -1 && m_activeInfo != null)
        {
            // Closing a type 2 activity has the Facebook helper check the like state.
            if (m_activeInfo.type == 2)
            {
                m_ControlMgr.m_FbHelper.F_CheckIsLike();
            }
        }
    }

    void OnClickGoto()
    {
        m_ControlMgr.m_PhoneHelper.GetEventTrackActiviesClickNum();
        if (m_ActiveIndex == -1)
        {
            // The cover is shown only outside the editors, and DisableLoading is rescheduled so
            // repeated clicks keep a single 30-second timeout.
            if (Application.platform != RuntimePlatform.WindowsEditor
            && Application.platform != RuntimePlatform.OSXEditor)
            {
                loading.SetActive(true);
                loadingAnim.SetActive(true);
                CancelInvoke("DisableLoading");
                Invoke("DisableLoading", 30f);
            }
            m_ControlMgr.m_PhoneHelper.GetEventTrackActiviesClickIndex("0");
            // Buys the same first-purchase product that Start prepared, passing 1 as the last
            // argument.
            m_ControlMgr.m_PhoneHelper.F_BuyItem(m_ItemPid[m_ControlMgr.m_DBMgr.m_SettingDB.GetFirstBackGround()], 10001, "PRODUCT_SKU_AND_USER_ID_AND_DATE", 1);
            return;
        }
        m_ControlMgr.m_PhoneHelper.GetEventTrackActiviesClickIndex(m_activeInfo.Id);
        // Types with no case here, such as 6 or 11, do nothing past the click tracking.
        switch (m_activeInfo.type)
        {
            case 0:
                {
                    // Type 0 with BtnType 1 buys Pid; otherwise the view closes and the store
                    // payment flow opens.
                    if (m_activeInfo.BtnType == 1)
                    {
                        if (Application.platform != RuntimePlatform.WindowsEditor
                        && Application.platform != RuntimePlatform.OSXEditor)
                        {
                            loading.SetActive(true);
                            loadingAnim.SetActive(true);
                            CancelInvoke("DisableLoading");
                            Invoke("DisableLoading", 30f);
                        }
                        m_ControlMgr.m_PhoneHelper.F_BuyItem(m_activeInfo.Pid, 10001, "PRODUCT_SKU_AND_USER_ID_AND_DATE", int.Parse(m_activeInfo.Id));
                    }
                    else
                    {
                        OnClickClose();
                        m_ControlMgr.m_PhoneHelper.F_GooglePlayPay();
                    }
                    break;
                }
            case 1:
                {
                    OnClickClose();
                    m_ControlMgr.m_PhoneHelper.F_GotoPlayLike();
                    break;
                }
            case 2:
                {
                    // Types 2 and 4 need a Facebook login; without one the click starts the login
                    // and the view stays open.
                    if (m_ControlMgr.m_DBMgr.m_LvDB.V_IsFbLogin)
                    {
                        m_ControlMgr.m_PhoneHelper.F_LikeUs();
                    }
                    else
                    {
                        m_ControlMgr.m_FbHelper.FB_CallFBLogin(null);
                    }
                    break;
                }
            case 3:
                {
                    if (Application.platform != RuntimePlatform.WindowsEditor
                        && Application.platform != RuntimePlatform.OSXEditor)
                    {
                        loading.SetActive(true);
                        loadingAnim.SetActive(true);
                        CancelInvoke("DisableLoading");
                        Invoke("DisableLoading", 30f);
                    }
                    m_ControlMgr.m_PhoneHelper.GetEventTrack("buy_activies","CLICK","BUY",1);
                    // Type 3 buys the product id returned by F_GetActiveEffString(3).
                    m_ControlMgr.m_PhoneHelper.F_BuyItem(m_ControlMgr.m_DBMgr.m_SettingDB.F_GetActiveEffString(3), 10001,
                        "PRODUCT_SKU_AND_USER_ID_AND_DATE", int.Parse(m_activeInfo.Id));
                    break;
                }
            case 4:
                {
                    if (m_ControlMgr.m_DBMgr.m_LvDB.V_IsFbLogin)
                    {
                        OnClickClose();
                        m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.InviteSystem, string.Empty, null, string.Empty, true);
                    }
                    else
                    {
                        m_ControlMgr.m_FbHelper.FB_CallFBLogin(null);
                    }
                    break;
                }
            case 5:
                {
                    OnClickClose();
                    // Type 5 clears canReLoad before opening GotoUrl in the browser.
                    m_ControlMgr.m_PhoneHelper.canReLoad = false;
                    Application.OpenURL(m_activeInfo.GotoUrl);
                    break;
                }
            case 7:
                {
                    OnClickClose();
                    m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.PigCoins, string.Empty, null, string.Empty, true);
                    break;
                }
            case 8:
                {
                    if (Application.platform != RuntimePlatform.WindowsEditor
                        && Application.platform != RuntimePlatform.OSXEditor)
                    {
                        loading.SetActive(true);
                        loadingAnim.SetActive(true);
                        CancelInvoke("DisableLoading");
                        Invoke("DisableLoading", 30f);
                    }
                    m_ControlMgr.m_PhoneHelper.F_BuyItem(m_activeInfo.info, 10001,
                    "PRODUCT_SKU_AND_USER_ID_AND_DATE", int.Parse(m_activeInfo.Id));
                    m_ControlMgr.m_PhoneHelper.GetEventTrack("buy_activies","CLICK","BUY",1);
                    break;
                }
            case 9:
                {
                    if (Application.platform != RuntimePlatform.WindowsEditor
                        && Application.platform != RuntimePlatform.OSXEditor)
                    {
                        loading.SetActive(true);
                        loadingAnim.SetActive(true);
                        CancelInvoke("DisableLoading");
                        Invoke("DisableLoading", 30f);
                    }
                    // Types 9 and 12 pass the fixed values 7 and 33 where other types pass the
                    // activity id.
                    m_ControlMgr.m_PhoneHelper.F_BuyItem(m_activeInfo.info, 10001,
                        "PRODUCT_SKU_AND_USER_ID_AND_DATE", 7);
                    m_ControlMgr.m_PhoneHelper.GetEventTrack("buy_activies","CLICK","BUY",1);
                    break;
                }
            case 10:
                {
                    // Type 10 reads a "t1,t2" pair from setting 20, e.g. "5,100" needs
                    // V_GetNowDaim of at least 100 and then passes 5 to F_GetPropPurchase; fewer
                    // than two parts throws.
                    string[] tArr = m_ControlMgr.m_DBMgr.m_SettingDB.F_GetActiveEffString(20).Split(',');
                    int t1 = int.Parse(tArr[0]);
                    int t2 = int.Parse(tArr[1]);
                    if (m_ControlMgr.m_DBMgr.m_LvDB.V_GetNowDaim >= t2)
                    {
                        m_ControlMgr.m_DBMgr.m_LvDB.F_GetPropPurchase(t1);
                        m_ControlMgr.m_PhoneHelper.GetEventTrack("buy_activies","CLICK","BUY",1);
                        OnClickClose();
                    }
                    else
                    {
                        // If the player has too little, only OtherObj is hidden and the view stays
                        // open.
                        OtherObj.SetActive(false);
                    }
                    break;
                }
            case 12:
                {
                    // Type 12 does nothing when info is null.
                    if (m_activeInfo.info != null)
                    {
                        if (Application.platform != RuntimePlatform.WindowsEditor
                       && Application.platform != RuntimePlatform.OSXEditor)
                        {
                            loading.SetActive(true);
                            loadingAnim.SetActive(true);
                            CancelInvoke("DisableLoading");
                            Invoke("DisableLoading", 30f);
                        }
                        m_ControlMgr.m_PhoneHelper.F_BuyItem(m_activeInfo.info, 10001,
                        "PRODUCT_SKU_AND_USER_ID_AND_DATE", 33);
                    }
                    break;
                }
        }
    }

    void DisableLoading()
    {
        // Cancels any pending timeout, so an early PayOver leaves no later call queued;
        // loadingAnim is left as it is.
        CancelInvoke("DisableLoading");
        loading.SetActive(false);
    }

    void OnclickBuyDiam()
    {
        OnClickClose();
    }

    // 初始化界面活动显示内容
    void ShowActiveInfo()
    {
        // On the first-purchase path, GetFirstBackGround() of 0, 1 or 2 shows the matching panel,
        // and any other value shows none.
        if (m_ActiveIndex == -1)
        {
            OtherObj.SetActive(false);
            FirstBuyObj.SetActive(true);
            if (m_ControlMgr.m_DBMgr.m_SettingDB.GetFirstBackGround() == 0)
            {
                FirstPay30000.SetActive(true);
            }
            else if (m_ControlMgr.m_DBMgr.m_SettingDB.GetFirstBackGround() == 1)
            {
                FirstPay60000.SetActive(true);
            }
            else if (m_ControlMgr.m_DBMgr.m_SettingDB.GetFirstBackGround() == 2)
            {
                FirstPay90000.SetActive(true);
            }
            if (loadingAnim != null)
                loadingAnim.SetActive(false);
            return;
        }
        // Any BtnType other than -1 uses the built-in panels and skips the downloads.
        if (m_activeInfo.BtnType != -1)
        {
            OtherObj.SetActive(false);
            FirstBuyObj.SetActive(true);
            if (m_activeInfo.BtnType == 0)
            {
                // Random.Range with int arguments excludes the upper bound, so tCoins is 1, 2 or
                // 3.
                int tCoins = UnityEngine.Random.Range(1, 4);
                if (tCoins == 1)
                {
                    FirstPay30000.SetActive(true);
                }
                else
                if (tCoins == 2)
                {
                    FirstPay60000.SetActive(true);
                }
                else if (tCoins == 3)
                {
                    FirstPay90000.SetActive(true);
                }
            }
            else if (m_activeInfo.BtnType == 1)
            {
                // Gold "45000" and "60000" both show the 60000 panel; any other value shows none.
                if (m_activeInfo.Gold == "30000")
                {
                    FirstPay30000.SetActive(true);
                }
                else
                if (m_activeInfo.Gold == "45000")
                {
                    FirstPay60000.SetActive(true);
                }
                else
                if (m_activeInfo.Gold == "60000")
                {
                    FirstPay60000.SetActive(true);
                }
                else if (m_activeInfo.Gold == "90000")
                {
                    FirstPay90000.SetActive(true);
                }
            }
            if (m_activeInfo.TimePos != new Vector2(99999, 99999))
            {
                CloseTime.enabled = true;
            }
            m_FinshNum = 2;
            if (loadingAnim != null)
                loadingAnim.SetActive(false);
            return;
        }
        // Files are named by the hash of their address, so the same address always maps to the
        // same file.
        m_BackImg = "active/" + m_ControlMgr.m_PhoneHelper.CalculateMD5Hash
            (m_activeInfo.ActiveImgAdd);
        m_GoToImg = "active/" + m_ControlMgr.m_PhoneHelper.CalculateMD5Hash
            (m_activeInfo.GotoImgAdd);
        // Only the background file is checked; when it exists, the count is preset to 2 so the
        // direct call applies both images at once.
        if (m_ControlMgr.m_ResHelper.F_IsExitsFileInRes(m_BackImg))
        {
            m_FinshNum = 2;
            DownFinsh_CallBack(string.Empty);
        }
        else
        {
            // Otherwise both files are requested, each finished download calls DownFinsh_CallBack,
            // and OnClickClose is called right after the requests start.
            m_ControlMgr.m_ResHelper.F_DownLoadFile
                (m_activeInfo.ActiveImgAdd, m_BackImg, DownFinsh_CallBack);
            m_ControlMgr.m_ResHelper.F_DownLoadFile
                (m_activeInfo.GotoImgAdd, m_GoToImg, DownFinsh_CallBack);
            OnClickClose();
        }
        // The button collider is made 2000 by 2000 and placed at GotoInfo x,y; the close collider
        // takes its position from CloseInfo x,y and its size from CloseInfo z,w.
        BtnBox.size = new Vector3(2000, 2000, 1f);
        BtnBox.transform.localPosition = new Vector3
            (m_activeInfo.GotoInfo.x, m_activeInfo.GotoInfo.y, -1);
        CloseBox.size = new Vector3
            (m_activeInfo.CloseInfo.z, m_activeInfo.CloseInfo.w, 1f);
        CloseBox.transform.localPosition = new Vector3
            (m_activeInfo.CloseInfo.x, m_activeInfo.CloseInfo.y, -3);
        if (m_activeInfo.TimePos != new Vector2(99999, 99999))
        {
            CloseTime.transform.localPosition = new Vector3
                (m_activeInfo.TimePos.x, m_activeInfo.TimePos.y, -2);
        }
    }

    void DownFinsh_CallBack(string xml)
    {
        // Each call adds one, and the images are applied from a count of 2, i.e. after both
        // downloads, or on the first call when the file was already present.
        m_FinshNum++;
        if (m_FinshNum >= 2)
        {
            Texture2D tShow = null;
            tShow = m_ControlMgr.m_ResHelper.F_LoadImgFromResFile(
                m_BackImg);
            m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(
                backImg, m_BackImg, tShow, "AllPngWH", "active");
            tShow = m_ControlMgr.m_ResHelper.F_LoadImgFromResFile(
                m_GoToImg);
            m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(
                BtnImg, m_GoToImg, tShow, "AllPngWH", "active");
            // If the loading object is null, the method returns before the sprites and timer are
            // enabled.
            if (loading != null)
                loading.SetActive(false);
            else
                return;
            backImg.enabled = true;
            BtnImg.enabled = true;
            if (m_activeInfo.TimePos != new Vector2(99999, 99999))
            {
                CloseTime.enabled = true;
            }
        }
    }
}
