/*
 * Coin shop popup. Start registers its events, requests shop data and shows a spinner; the ShopOk
 * event then fills the free-coin panel, month-card panel, title, background and price labels from
 * ShopDB. Buying an item or the month card passes a product id to the phone helper; off Windows,
 * an overlay stays up until PayOver or a 30-second timeout. Collecting free or monthly coins posts
 * to the web helper and credits gold from the XML reply. m_IsEnough, set from the alert parameter,
 * changes the title and what closing shows.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Security.Cryptography;
using UnityEngine;
using System;
using System.Net.NetworkInformation;
using DG.Tweening;

public class ShopNew2_pre : ViewBase, AlertHandler,EventHandler
{
    /// <summary>月卡Panel</summary>
    public GameObject MonthPlane;
    /// <summary>月卡词</summary>
    public UILabel MonthLabel;
    /// <summary>月卡按钮词</summary>
    public UILabel MonthButtomLabel;
    /// <summary>月卡已收集</summary>
    public GameObject NoMonthButtom;

    /// <summary>收集金币词</summary>
    public UILabel CollectGoldLabel;
    /// <summary>收集金币Panel</summary>
    public GameObject CollectPlane;

    /// <summary>商店标题</summary>
    public UILabel ShopTitle;
    /// <summary>父物体</summary>
    public GameObject ShopFather;
    /// <summary>加载中图片</summary>
    public GameObject CoinsLoading;
    /// <summary>加载月卡，收集按钮图片</summary>
    public GameObject CoinsLoading2;

    /// <summary>后台</summary>
    public GameObject backgroundObject;

    /// <summary>总量文字</summary>
    public UILabel[] CoinsAll;
    /// <summary>价格文字</summary>
    public UILabel[] CoinsPrice;
    /// <summary>VIP增加文字</summary>
    public UILabel[] CoinsVip;
    /// <summary>老</summary>
    public UILabel[] CoinsAllOld;
    /// <summary>多的文字</summary>
    public UILabel[] CoinsExtra;
    /// <summary>等级</summary>
    public UILabel LevelValue2;
    /// <summary>等级</summary>
    public UILabel LevelValue;
    /// <summary>等级</summary>
    public UISprite Level;
    /// <summary>道具1</summary>
    public ShopItem_pre Item1;
    /// <summary>道具2</summary>
    public ShopItem_pre Item2;
    /// <summary>道具3</summary>
    public ShopItem_pre Item3;
    /// <summary>道具4</summary>
    public ShopItem_pre Item4;
    /// <summary>道具5</summary>
    public ShopItem_pre Item5;
    /// <summary>道具6</summary>
    public ShopItem_pre Item6;
 
    /// <summary>背景图片</summary>
    public UISprite ShopBackImg;
    /// <summary>当前道具信息</summary>
    ShopDB.ShopItem m_ItemInfo;
    /// <summary>
    /// Shared by both reward callbacks; each LoadXml replaces the previous content.
    /// </summary>
    XmlDocument m_xmlDoc = new XmlDocument();
    /// <summary>金额足够否</summary>
    bool m_IsEnough = true;
    List<string> m_ItemPid = new List<string>();
    List<ShopDB.DiamItem> m_DiamInfo = new List<ShopDB.DiamItem>();
    /// <summary>
    /// Resource key of the cached background, built in IsShopImgExit and read again by ShowShopImg,
    /// possibly after a download.
    /// </summary>
    string m_BackImg = string.Empty;
    void Start()
    {
        safeUseDB();
        RegisterEventHandle(EM_GAMEEVENT.CheckPay, this);
        RegisterEventHandle(EM_GAMEEVENT.EscCloseAlert, this);
        RegisterEventHandle(EM_GAMEEVENT.GetBuyPropResult, this);
        RegisterEventHandle(EM_GAMEEVENT.ShopOk, this);
        RegisterEventHandle(EM_GAMEEVENT.PayOver, this);
        if (m_ControlMgr.m_DBMgr.m_LvDB.V_IFAd)
        {
            m_ControlMgr.m_PhoneHelper.F_MoneyNotEnoughVideoFisrtRequest(false);
        }
        
        // Nothing is rendered until ShopOk arrives; that handler activates ShopFather and hides
        // CoinsLoading.
        m_ControlMgr.m_DBMgr.m_ShopDB.F_GetShopInfo();
        CoinsLoading.SetActive(true);
        backgroundObject.SetActive(false);
        m_ControlMgr.m_PhoneHelper.SendDesc(5);
        // CancelSendDesc2 runs five seconds later and calls CancelCloseShop on the phone helper.
        Invoke("CancelSendDesc2", 5f);
    }
    void CancelSendDesc2()
    {
        m_ControlMgr.m_PhoneHelper.CancelCloseShop();
    }
    /// <summary>
    /// 重写Alert接口
    /// </summary>
    public void F_ShowAlert(string Parameter)
    {
        // Only the parameter "0" changes anything. The shop then opens as a not-enough-coins shop,
        // titled with ShopDesc or text 60067 instead of 60062, and closing it may show an
        // ActiveInfoBox alert.
        if (Parameter == "0")
        {
            m_IsEnough = false;
        }
    }
    public void F_ClosedAlert()
    {
        OnClickClose();
    }
    /// <summary>
    /// Called when another view hands control back to this one, as ShopPayEnd_pre does after a
    /// payment result. It closes with forgo instead of Cancel.
    /// </summary>
    public override void OnClickDoSomeThings()
    {
        OnClickClose2();
    }

    /// <summary>
    /// 重写接受事件
    /// </summary>
    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        if (EventId != EM_GAMEEVENT.EscCloseAlert)
        {
            if (EventId == EM_GAMEEVENT.CheckPay)
            {
                // Only the exact string "False" counts as failure; any other value clears the
                // first-buy product id and remainder.
                if (Parameter1 != "False") //支付成功
                {
                    m_ControlMgr.m_DBMgr.m_SettingDB.FiristBuy_pid = string.Empty;
                    m_ControlMgr.m_DBMgr.m_SettingDB.FirstBuy_remainder = 0;
                }
            }
            else if (EventId == EM_GAMEEVENT.ShopOk)
            {
  
                    // The free-coin amount arrives as a string. A non-empty value is parsed as a
                    // long and shown with group separators; one that is not a whole number makes
                    // long.Parse throw, which stops the rest of this handler.
                    if (!string.IsNullOrEmpty(m_ControlMgr.m_DBMgr.m_ShopDB.V_ShopCoins))
                    {
                        CollectPlane.SetActive(true);
                        CollectGoldLabel.text = long.Parse(m_ControlMgr.m_DBMgr.m_ShopDB.V_ShopCoins).ToString("n0");
                    }
                    else
                    {
                        CollectPlane.SetActive(false);
                    }
                    // "buy" shows the daily value and price. "get" shows the daily coins with
                    // COLLECT, and NoMonthButtom covers the button unless canGet is the string
                    // "true". Any other type hides the panel.
                    if (m_ControlMgr.m_DBMgr.m_ShopDB.ShopMonthBuy_type == "buy")
                    {
                        MonthPlane.SetActive(true);
                        MonthLabel.text = string.Format("Receive "+"{0}"+" every day for 30 days", m_ControlMgr.m_DBMgr.m_ShopDB.ShopMonthBuy_value.ToString("n0"));
                        MonthButtomLabel.text = "$" + m_ControlMgr.m_DBMgr.m_ShopDB.ShopMonthBuy_price;
                    }
                    else if (m_ControlMgr.m_DBMgr.m_ShopDB.ShopMonthBuy_type == "get")
                    {
                        MonthPlane.SetActive(true);
                        if (m_ControlMgr.m_DBMgr.m_ShopDB.ShopMonthBuy_canGet == "true")
                        {
                            NoMonthButtom.SetActive(false);
                            MonthLabel.text = string.Format("Receive "+"{0}"+" every day for 30 days", m_ControlMgr.m_DBMgr.m_ShopDB.ShopMonthBuy_coins.ToString("n0"));
                            MonthButtomLabel.text = "COLLECT";
                        }
                        else
                        {
                            NoMonthButtom.SetActive(true);
                            MonthLabel.text = string.Format("Receive " + "{0}" + " every day for 30 days", m_ControlMgr.m_DBMgr.m_ShopDB.ShopMonthBuy_coins.ToString("n0"));
                            MonthButtomLabel.text = "COLLECT";
                    }

                    }
                    else
                    {
                        MonthPlane.SetActive(false);
                    }




                    // A non-zero extra rate picks the ShopBG2 background; otherwise ShopBG is
                    // used, with a title chosen by m_IsEnough.
                    if (m_ControlMgr.m_DBMgr.m_ShopDB.V_ShopInfoExtra != 0)
                    {
                        ShopBackImg.spriteName = "ShopBG2";
                    }
                    else
                    {
                        ShopTitle.enabled = true;
                        ShopBackImg.spriteName = "ShopBG";
                        if (m_IsEnough)
                        {
                            ShopTitle.text = m_ControlMgr.m_DBMgr.F_GetStrById(60062);
                        }
                        else if (m_ControlMgr.m_DBMgr.m_ShopDB.V_ShopDesc != string.Empty)
                        {
                            ShopTitle.text = m_ControlMgr.m_DBMgr.m_ShopDB.V_ShopDesc;
                        }
                        else
                        {
                            ShopTitle.text = m_ControlMgr.m_DBMgr.F_GetStrById(60067);
                        }
                    }

                    ShopFather.SetActive(true);
                    CoinsLoading.SetActive(false);
                    LevelValue.text = (m_ControlMgr.m_DBMgr.m_LvDB.V_Level).ToString("n0");
                    LevelValue.enabled = true;
                    LevelValue2.enabled = true;
                    Level.enabled = true;
                    string pidsForIOS = string.Empty;

                
                InitShopValue();
                IsShopImgExit();
                SetPopIsSelect();


                // Builds one comma-separated id list. Each DiamInfo id is followed by a comma,
                // then items 1..V_ShopItemNum are joined with commas, none after the last index.
                // DiamInfo ids a, b and item ids x, y give "a,b,x,y".
                for (int i = 0; i < m_DiamInfo.Count; i++)
                    {
                        pidsForIOS += m_DiamInfo[i].DiamPid;
                        pidsForIOS += ",";
                    }
                    for (int i = 1; i <= m_ControlMgr.m_DBMgr.m_ShopDB.V_ShopItemNum; i++)
                    {
                        m_ItemInfo = m_ControlMgr.m_DBMgr.m_ShopDB.F_GetItemByIndex(i);
                        if (m_ItemInfo != null)
                        {
                            pidsForIOS += m_ItemInfo.Pid;
                            if (i < m_ControlMgr.m_DBMgr.m_ShopDB.V_ShopItemNum)
                                pidsForIOS += ",";
                        }
                    }
                    m_ControlMgr.m_PhoneHelper.F_InitShopItem(pidsForIOS);

            }
            else if (EventId == EM_GAMEEVENT.PayOver)
            {
                DisableLoading();
            }
        }

    }
    /// <summary>
    /// 点击月卡领取奖励
    /// </summary>
    void OnClickMonth()
    {
        // For "get", getMonthlyCoins is posted, and the button is covered and the small spinner
        // shown right away, before any reply.
        if (m_ControlMgr.m_DBMgr.m_ShopDB.ShopMonthBuy_type == "buy")
        {
            Debug.LogError("买月卡买买买");
            BuyMonthBonus();
        }
        else if (m_ControlMgr.m_DBMgr.m_ShopDB.ShopMonthBuy_type == "get")
        {
            m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getMonthlyCoins", null, GetMonthBonus_CallBackEff);
            NoMonthButtom.SetActive(true);
            CoinsLoading2.SetActive(true);
        }
    }

    /// <summary>
    /// 买月卡
    /// </summary>
    void BuyMonthBonus()
    {
        if (m_ControlMgr.m_DBMgr.m_ShopDB.ShopMonthBuy_pid != null)
        {
            // On platforms other than the Windows editor or player, the full overlay is shown.
            // CancelInvoke first leaves only one pending DisableLoading, which fires after 30
            // seconds unless PayOver calls it sooner.
            if (Application.platform != RuntimePlatform.WindowsEditor && Application.platform != RuntimePlatform.WindowsPlayer)
            {
                CoinsLoading.SetActive(true);
                backgroundObject.SetActive(true);
                CancelInvoke("DisableLoading");
                Invoke("DisableLoading", 30);
            }
            m_ControlMgr.m_PhoneHelper.F_BuyItem(m_ControlMgr.m_DBMgr.m_ShopDB.ShopMonthBuy_pid, 10001, "PRODUCT_SKU_AND_USER_ID_AND_DATE", 33);
        }
    }

    /// <summary>
    /// 链接领月卡
    /// </summary>
    void GetMonthBonus_CallBackEff(string xml)
    {
        Debuger.Log("点击金币StartFacebookBonus_CallBackEff:" + xml);
        // The resolver is cleared before loading, so external references in the reply are not
        // resolved.
        m_xmlDoc.XmlResolver = null;
        m_xmlDoc.LoadXml(xml);
        XmlNode xmlResultNode = m_xmlDoc.SelectSingleNode("root/result");
        // A reply counts only when root/result exists with suc="true". Gold is then parsed and
        // credited through both the OnlyAddCoinAdmin event and F_ChangePlayerPointOnly, the same
        // in either branch.
        if (xmlResultNode != null && xmlResultNode.Attributes["suc"].Value == "true")
        {
            long gold = long.Parse(xmlResultNode.Attributes["gold"].Value);
            long vipPoints = long.Parse(xmlResultNode.Attributes["plg"].Value);
            if ( GameObject.Find("Camera").GetComponent<GameView>() != null)
            {
                Debug.Log("当前是游戏场景");
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.OnlyAddCoinAdmin, gold.ToString(),"true");
                m_ControlMgr.m_DBMgr.m_LvDB.F_ChangePlayerPointOnly(gold);

            }
            else
            {
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.OnlyAddCoinAdmin, gold.ToString(), "true");
                m_ControlMgr.m_DBMgr.m_LvDB.F_ChangePlayerPointOnly(gold);
            }
        }
        // The spinner is hidden after any reply that parses, whether or not it credited gold.
        CoinsLoading2.SetActive(false);
    }



    /// <summary>
    /// 点击金币领取奖励
    /// </summary>
    void OnClickCollect()
    {
        // The local free-coin state is cleared and the panel hidden as soon as the request is
        // sent, not when the reply arrives.
        m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getMallFreeCoins", null, GetBonus_CallBackEff);
        m_ControlMgr.m_DBMgr.m_ShopDB.V_ShopCoins = null;
        CollectPlane.SetActive(false);
        m_ControlMgr.m_DBMgr.m_ShopDB.hasCollectCoins = "false";
        CoinsLoading2.SetActive(true);
    }

    /// <summary>
    /// 链接领取奖励成功
    /// </summary>
    void GetBonus_CallBackEff(string xml)
    {
        Debuger.Log("点击金币StartFacebookBonus_CallBackEff:" + xml);
        m_xmlDoc.XmlResolver = null;
        m_xmlDoc.LoadXml(xml);
        XmlNode xmlResultNode = m_xmlDoc.SelectSingleNode("root/result");
        if (xmlResultNode != null && xmlResultNode.Attributes["suc"].Value == "true")
        {
            long gold = long.Parse(xmlResultNode.Attributes["gold"].Value);
            long vipPoints = long.Parse(xmlResultNode.Attributes["plg"].Value);
            if (GameObject.Find("Camera").GetComponent<GameView>() != null)
            {
                Debug.Log("当前是游戏场景");
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.OnlyAddCoinAdmin, gold.ToString(), "true");
                m_ControlMgr.m_DBMgr.m_LvDB.F_ChangePlayerPointOnly(gold);
                int m = 0;
                if (m_ControlMgr.m_DBMgr.m_slotsDB.m_NowMission != null)
                {
                    m = m_ControlMgr.m_DBMgr.m_slotsDB.m_NowMission.Id;
                }
                // Analytics line for the credit. User 42 with no current mission and 5000 gold
                // gives "U:42|M:0|G:0|E:12|I:0|C:5000|A:", followed by the current point total and
                // "|O:0".
                m_ControlMgr.m_PhoneHelper.CallHolaAnalysislog("T0G", "U:" + m_ControlMgr.m_DBMgr.m_LvDB.V_UserId + "|M:" + 0 + "|G:" + m + "|E:" + 12 + "|I:" + 0 + "|C:" + gold + "|A:" + m_ControlMgr.m_DBMgr.m_LvDB.V_GetNowPoint + "|O:" + 0);
                
            }
            else
            {
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.OnlyAddCoinAdmin, gold.ToString(), "true");
                m_ControlMgr.m_DBMgr.m_LvDB.F_ChangePlayerPointOnly(gold);
                int n = 0;
                if (m_ControlMgr.m_DBMgr.m_slotsDB.m_NowMission != null)
                {
                    n = m_ControlMgr.m_DBMgr.m_slotsDB.m_NowMission.Id;
                }
                m_ControlMgr.m_PhoneHelper.CallHolaAnalysislog("T0G", "U:" + m_ControlMgr.m_DBMgr.m_LvDB.V_UserId + "|M:" + 0 + "|G:" + n + "|E:" + 12 + "|I:" + 0 + "|C:" + gold + "|A:" + m_ControlMgr.m_DBMgr.m_LvDB.V_GetNowPoint + "|O:" + 0);
            }
        }
        CoinsLoading2.SetActive(false);
    }

    /// <summary>
    /// 点击按钮关闭
    /// </summary>
    void OnClickClose()
    {
        // Unregisters first and releases resources tagged "shop". For a not-enough-coins shop it
        // shows the ActiveInfoBox for index 3 when F_IsDouble(3) holds, then returns Cancel.
        UnregisterObjEvent(this);
        m_ControlMgr.m_AtlasMgr.F_DelResByTagetStr("shop", true);


        if (!m_IsEnough)
        {
            if (m_ControlMgr.m_DBMgr.m_SettingDB.F_IsDouble(3))
            {
                m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.ActiveInfoBox, m_ControlMgr.m_DBMgr.m_SettingDB.F_GetDoubleIndex(3));
            }
        }
        m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.Cancel);
        // A value of 1 is used up here: it is reset to 0 and the NotEnoughCoinsBox alert is shown.
        if (m_ControlMgr.m_WebHelper.m_ifShop == 1)
        {
            m_ControlMgr.m_WebHelper.m_ifShop = 0;
            m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.NotEnoughCoinsBox);
        }
    }

    /// <summary>
    /// Same cleanup as OnClickClose, but it returns forgo with two empty strings and skips the
    /// ActiveInfoBox check.
    /// </summary>
    void OnClickClose2()
    {
        UnregisterObjEvent(this);
        m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.forgo, string.Empty, string.Empty);

        m_ControlMgr.m_AtlasMgr.F_DelResByTagetStr("shop", true);
        if (m_ControlMgr.m_WebHelper.m_ifShop == 1)
        {
            m_ControlMgr.m_WebHelper.m_ifShop = 0;
            m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.NotEnoughCoinsBox);
        }

    }
    void InitShopValue()
    {
    }
    /// <summary>
    /// 购买指定序号的道具
    /// </summary>
    void OnSelItem(int index)
    {
        // Indexes are 1-based, matching the loops over V_ShopItemNum; an index with no item does
        // nothing.
        m_ItemInfo = m_ControlMgr.m_DBMgr.m_ShopDB.F_GetItemByIndex(index);
        if (m_ItemInfo != null)
        {
            if (Application.platform != RuntimePlatform.WindowsEditor && Application.platform != RuntimePlatform.WindowsPlayer)
            {
                CoinsLoading.SetActive(true);
                backgroundObject.SetActive(true);
                CancelInvoke("DisableLoading");
                Invoke("DisableLoading", 30);
            }
            m_ControlMgr.m_PhoneHelper.F_BuyItem(m_ItemInfo.Pid, 10001, "PRODUCT_SKU_AND_USER_ID_AND_DATE", 5);
            m_ControlMgr.m_PhoneHelper.GetEventTrack("buy_shop", "CLICK", "BUY", 1);
        }




    }

    /// <summary>
    /// Cancels any pending timeout first, so an early call from PayOver is not followed by a second
    /// run 30 seconds later.
    /// </summary>
    void DisableLoading()
    {
        CancelInvoke("DisableLoading");
        CoinsLoading.SetActive(false);
        backgroundObject.SetActive(false);
    }

    void SetPopIsSelect()
    {

        // Item i writes to slot i-1 of each label array, so the arrays need at least V_ShopItemNum
        // entries. With a non-zero extra rate, the old amount, the boosted amount
        // GiveNum*(1+extra) and the percentage are shown; an extra of 1 turns 1,000 into 2,000 and
        // "100%".
        for (int i = 1; i <= m_ControlMgr.m_DBMgr.m_ShopDB.V_ShopItemNum; i++)
        {
            m_ItemInfo = m_ControlMgr.m_DBMgr.m_ShopDB.F_GetItemByIndex(i);
            if (m_ItemInfo != null)
            {
                CoinsPrice[i - 1].text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10328), m_ItemInfo.NeedMoney);
                CoinsVip[i - 1].text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10329), m_ItemInfo.AddVipExp.ToString());
                if (m_ControlMgr.m_DBMgr.m_ShopDB.V_ShopInfoExtra != 0)
                {
                    CoinsAllOld[i - 1].text = m_ItemInfo.GiveNum.ToString("n0");
                    CoinsAll[i - 1].text = (m_ItemInfo.GiveNum * (1 + m_ControlMgr.m_DBMgr.m_ShopDB.V_ShopInfoExtra)).ToString("n0");
                    CoinsExtra[i - 1].text = (m_ControlMgr.m_DBMgr.m_ShopDB.V_ShopInfoExtra * 100).ToString() + "%";
                    CoinsExtra[i - 1].enabled = true;
                    CoinsAllOld[i - 1].enabled = true;
                    CoinsAll[i - 1].transform.localScale = new Vector3(47.0f, 47.0f, 1);

                }
                else
                {
                    CoinsAll[i - 1].text = m_ItemInfo.GiveNum.ToString("n0");
                    CoinsAll[i - 1].transform.localPosition = new Vector3(-282, 7f, -2f);
                }
            }
        }
    }


    void IsShopImgExit()
    {
        string url = m_ControlMgr.m_DBMgr.m_ShopDB.V_ShopBGPic;

        // The cache key is "shopNew/" plus the MD5 hash of the background URL, so each URL gets
        // its own key. On a miss, the whole shop folder under V_ResPath is emptied before the file
        // is downloaded.
        m_BackImg = "shopNew/" + m_ControlMgr.m_PhoneHelper.CalculateMD5Hash(url);

        if (m_ControlMgr.m_ResHelper.F_IsExitsFileInRes(m_BackImg))
        {
            ShowShopImg();
        }
        else
        {
            string path = Path.Combine(m_ControlMgr.m_DBMgr.V_ResPath, "shop");
            m_ControlMgr.m_ResHelper.F_DelPathAllFile(path);
            m_ControlMgr.m_ResHelper.F_DownLoadFile(url, m_BackImg, DownFinsh_CallBack);
        }
    }
    /// <summary>
    /// Ignores its argument and shows the image stored under m_BackImg.
    /// </summary>
    void DownFinsh_CallBack(string xml)
    {
        ShowShopImg();
    }

    void ShowShopImg()
    {
       
        Texture2D ImgTexture = null;


        // Loads the cached file into a texture and swaps it into ShopBackImg under the "shop" tag,
        // which the close paths release.
        ImgTexture = m_ControlMgr.m_ResHelper.F_LoadImgFromResFile(m_BackImg);
        m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(ShopBackImg, m_BackImg, ImgTexture, "AllPngWH", "shop");
        if (ShopBackImg != null)
        {
            ShopBackImg.transform.localPosition = new Vector3(0f,10f,-1.1f);
        }
    }

}
