/*
 * Keeps the shop catalogue and checks in-app purchases with the game server. ShopInfo_CallBack
 * turns one XML reply into pay items, diamond offers, prop lists, display settings and the monthly
 * offer. Each F_CheckBuy* method posts a Hashtable through m_ControlMgr.m_WebHelper and names the
 * callback that parses the reply. The first-attempt variants remember the pending purchase in
 * m_PidId, m_Json, m_Sign, m_Desc and m_Int, and count empty "<root></root>" replies in
 * ReConnectTime so they can resend once. On a result node the callbacks bring LvDB's coins,
 * diamonds and props in line with the server, pass any vip node to VipDB, log analytics and raise
 * EventMgr events such as CheckPay and PayOver. Every parse goes through the one m_xmlDoc, so each
 * callback must load its own reply before it queries anything.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
public class ShopDB : DataBase {
    /// <summary>
    /// One coin package built from a root/pay node. index is the key the server sends and is used
    /// as the key in m_ShopInfo. NeedMoney is the price text with "$" added in front. freeBet and
    /// AddVipExp keep the raw attribute strings without parsing.
    /// </summary>
    public class ShopItem {
        public int index;
        public string Pid;
        public long GoldNum;
        public string freeBet;
        public long GiveNum;
        public string NeedMoney;
        public int type;
        public string AddVipExp;
    }
    /// <summary>
    /// One diamond offer taken from a diams/diam node and kept in reply order. Only DiamNum is
    /// parsed, as an int. DiamPid and DiamPrice stay as text.
    /// </summary>
    public class DiamItem {
        public string DiamPid;
        public int DiamNum;
        public string DiamPrice;
    }
    /// <summary>
    /// One entry of a mall/item node. Every field goes through int.Parse, so one non-numeric
    /// attribute throws and stops the whole PropInfo_CallBack parse before the list is stored.
    /// </summary>
    public class PropItem {
        public int PropId;
        public int PropPid;
        public int PropNum;
        public int PropDiam;
    }

    /// <summary>
    /// 大额充值描述
    /// </summary>
    public string V_ShopDesc = string.Empty;
    /// <summary>
    /// 背景图片
    /// </summary>
    public string V_ShopBGPic = string.Empty;
    /// <summary>
    /// 购买按键图片
    /// </summary>
    public string V_ShopBuyPic = string.Empty;
    /// <summary>
    /// 关闭按键图片
    /// </summary>
    public string V_ShopClosePic = string.Empty;
    /// <summary>
    /// Monthly-offer state filled by ShopInfo_CallBack from root/monthly. The type and canGet flags
    /// are strings, and both read "false" when the last shop reply had no monthly node. With type
    /// "buy", pid, value, vippo and price are filled and coins is set to zero. With type "get",
    /// only canGet and coins are filled and the rest are zeroed.
    /// </summary>
    public string ShopMonthBuy_type="false";
    public string ShopMonthBuy_canGet="false";
    public string ShopMonthBuy_pid=string.Empty;
    public long ShopMonthBuy_value;
    public long ShopMonthBuy_vippo;
    public float ShopMonthBuy_price;
    public long ShopMonthBuy_coins;
    /// <summary>
    /// Written only when a payinfo node has an extra attribute, so it keeps its earlier value
    /// across shop replies that leave the attribute out.
    /// </summary>
    public float V_ShopInfoExtra;
    /// <summary>
    /// 记录当前配置的序号信息
    /// </summary>
    public string V_ShopInfoId = string.Empty;

    /// <summary>
    /// 商城信息
    /// </summary>
    private Dictionary<int, ShopItem> m_ShopInfo = new Dictionary<int, ShopItem>();
    /// <summary>
    /// Prop lists keyed by the prop attribute of a mall element. A key is filled once, and later
    /// replies for the same key are ignored.
    /// </summary>
    private Dictionary<int, List<PropItem>> m_PropInfo = new Dictionary<int, List<PropItem>>();
    /// <summary>
    /// Diamond offers in server order. The whole list is replaced only when a reply contains at
    /// least one diam node.
    /// </summary>
    private List<DiamItem> m_DiamInfo = new List<DiamItem>();

    /// <summary>
    /// xml载入
    /// </summary>
    private XmlDocument m_xmlDoc = new XmlDocument();
    /// <summary>
    /// Plain flag read and written through V_IfShopProp. No method in this class reads it.
    /// </summary>
    private bool m_IfShopProp;

    /// <summary>
    /// The special attribute of the last payinfo node. It is reset to empty whenever that attribute
    /// is missing, so it never keeps a stale effect across shop replies.
    /// </summary>
    public string V_BuyEffect;
    /// <summary>
    /// Gold amount taken from the last verification result that reached its gold attribute. The
    /// status-"1" callbacks set it back to 0 before raising their events.
    /// </summary>
    public long V_GetGold;
    /// <summary>
    /// These three are written only when a result has isSuc equal to 0. V_NorGold is V_GetGold
    /// minus V_FirstBuy when V_FirstBuy is positive, and otherwise V_GetGold minus V_VipBonus.
    /// </summary>
    public long V_VipBonus;
    public long V_FirstBuy;
    public long V_NorGold;
    /// <summary>
    /// Filled from the index attribute of a tournament verification result, and only when its isSuc
    /// is 0.
    /// </summary>
    public int V_RaceIndex;

    /// <summary>
    /// Pending-purchase fields. The first-attempt F_CheckBuyIsSuccess* methods write them after
    /// posting. Their callbacks read them back to resend and to fill the payment logs, then empty
    /// them once a result node arrives. The logs are built before the clearing, because they
    /// concatenate these same fields.
    /// </summary>
    private string m_PidId = string.Empty;
    private string m_Json = string.Empty;
    private string m_Sign = string.Empty;
    /// <summary>
    /// Numeric Desc from F_CheckBuyIsSuccess. A resend passes it back so the same callback and the
    /// same desc text are chosen again.
    /// </summary>
    private int m_Int;
    private string m_Desc = string.Empty;
    /// <summary>
    /// Counts empty replies for the current purchase. A first attempt (IfDisConnect true) resets it
    /// to 0, and so does a handled result. The coin, piggy, spin, tournament and wheel paths all
    /// share this one counter.
    /// </summary>
    private int ReConnectTime;
    /// <summary>
    /// The value attribute of root/freeCoins. It stays unchanged when a shop reply has no such
    /// node.
    /// </summary>
    public string V_ShopCoins = string.Empty;
    public string hasCollectCoins="false";

    public ShopDB()
    {
        // With no resolver, LoadXml does not fetch external DTDs or entities that a reply refers
        // to. Every parser in this class reuses the one document, so each LoadXml replaces
        // whatever the previous call left there.
        m_xmlDoc.XmlResolver = null;
    }

    /// <summary>
    /// These DataBase hooks are empty. Shop data comes only from the reply callbacks below, and
    /// F_ReSetData clears none of the dictionaries or fields.
    /// </summary>
    public override void F_InitData()
    {
 
    }

    protected override void CheckAllDataReal()
    {
    }

    public override void F_GetGameDataFromServer()
    {
    }

    public override void F_ReSetData()
    {
        
    }

    /// <summary>
    /// 总共的ShopItem数量
    /// </summary>
    public int V_ShopItemNum
    {
        get
        {
            // This counts entries, not the highest index. Pay indexes 1, 2 and 5 give 3 here, yet
            // F_GetItemByIndex(3) returns null.
            return m_ShopInfo.Count;
        }
    }

    /// <summary>
    /// 总共的DiamItem数量
    /// </summary>
    public int V_DiamItemNum
    {
        get
        {
            // The number of diam nodes from the last non-empty diamond reply. It is 0 until one
            // arrives.
            return m_DiamInfo.Count;
        }
    }


    /// <summary>
    /// 是否为商城打开道具
    /// </summary>
    public bool V_IfShopProp
    {
        // Plain pass-through to m_IfShopProp, with no side effects.
        get { return m_IfShopProp; }
        set { m_IfShopProp = value; }
    }

    /// <summary>
    /// 获取钻石商品信息
    /// </summary>
    public List<DiamItem> F_GetDiamItemByIndex()
    {
        // Returns the stored list itself, not a copy. Callers therefore see later refreshes, and
        // any change they make alters the shop data. An empty list is returned as null, so callers
        // must check for null.
        if (m_DiamInfo.Count > 0)
        {
            return m_DiamInfo;
        }
        return null;
    }


    /// <summary>
    /// Parses a diams root whose children are diam nodes. Clear runs only after at least one node
    /// is found, so a reply with no diam nodes keeps the previous offers. A missing diam, pid or
    /// price attribute makes .Value throw NullReferenceException, and a non-integer diam throws
    /// FormatException. Either one leaves the list holding only the items added before the failure,
    /// because Clear has already run.
    /// </summary>
    public void DiamInfo_CallBack(string xml)
    {
        Debuger.Log("收到DiamInfo返回值：" + xml);
        m_xmlDoc.LoadXml(xml);
        XmlNodeList nodes = m_xmlDoc.SelectNodes("diams/diam");
        if (nodes != null && nodes.Count > 0)
        {
            m_DiamInfo.Clear();
            for (int i = 0; i < nodes.Count; i++)
            {
                DiamItem temp = new DiamItem();
                temp.DiamNum = int.Parse(nodes[i].Attributes["diam"].Value);
                temp.DiamPid = nodes[i].Attributes["pid"].Value;
                temp.DiamPrice = nodes[i].Attributes["price"].Value;
                m_DiamInfo.Add(temp);
            }
        }
    }

    /// <summary>
    /// 传入道具索引获取道具信息
    /// </summary>
    public List<PropItem> F_GetPropItemByIndex(int index)
    {
        // Keys are the mall prop values stored by PropInfo_CallBack. An unknown index logs an
        // error and returns null. A found index returns the stored list instance.
        if (m_PropInfo.ContainsKey(index))
        {
            return m_PropInfo[index];
        }
        Debug.LogError("无法查到商品信息，序号为：" + index);
        return null;
    }

    /// <summary>
    /// Parses one mall element. Its prop attribute becomes the key, and each mall/item child
    /// becomes a PropItem. If the prop attribute is missing or the key already exists, nothing
    /// changes, so the first list received for a key is kept. A mall with no item children stores
    /// nothing, which leaves the key free for a later reply. Example: mall prop="2" with three
    /// items stores a three-item list under key 2.
    /// </summary>
    public void PropInfo_CallBack(string xml)
    {
        Debuger.Log("收到PropInfo返回值：" + xml);
        int index = 0;
        m_xmlDoc.LoadXml(xml);
        XmlNode Node = m_xmlDoc.SelectSingleNode("mall");
        if (Node != null)
        {
            if (Node.Attributes["prop"] != null)
            {
                // int.Parse throws on a non-integer prop value. When called from
                // ShopInfo_CallBack, that exception leaves the outer parse, which has no catch.
                index = int.Parse(Node.Attributes["prop"].Value);
                if (!m_PropInfo.ContainsKey(index))
                {
                    XmlNodeList nodes = m_xmlDoc.SelectNodes("mall/item");
                    List<PropItem> temp = new List<PropItem>();
                    if (nodes != null && nodes.Count > 0)
                    {
                        temp.Clear();
                        for (int i = 0; i < nodes.Count; i++)
                        {
                            PropItem tempChild = new PropItem();
                            tempChild.PropId = int.Parse(nodes[i].Attributes["id"].Value);
                            tempChild.PropPid = int.Parse(nodes[i].Attributes["pid"].Value);
                            tempChild.PropNum = int.Parse(nodes[i].Attributes["num"].Value);
                            tempChild.PropDiam = int.Parse(nodes[i].Attributes["diam"].Value);
                            temp.Add(tempChild);
                        }
                        // Dictionary.Add cannot throw for a duplicate here, because the
                        // ContainsKey check above already passed for this index.
                        m_PropInfo.Add(index, temp);
                    }
                }
            }
        }
    }


    /// <summary>
    /// 获取商城信息
    /// </summary>
	public void F_GetShopInfo()
    {
        // Posts the "mall" request with no parameters. ShopInfo_CallBack handles the reply and
        // raises ShopOk once the pay list is rebuilt.
        NetManager.RequestCallbackStringTable Callback = new NetManager.RequestCallbackStringTable(ShopInfo_CallBack);
        m_ControlMgr.m_WebHelper.F_PostInfoGetResult("mall", null, Callback);
    }

    /// <summary>
    /// 商城接口（获取商城信息）
    /// </summary>
    public void ShopInfo_CallBack(string xml)
    {
        // Parses the full shop reply in a fixed order: diamonds, each mall element, payinfo,
        // freeCoins, monthly, then pay. Nothing here is wrapped in try, so a missing required
        // attribute or a bad number throws and skips every stage after it, ShopOk included.
        Debuger.Log("收到商城返回值：" + xml);
        m_xmlDoc.LoadXml(xml);
        XmlNodeList nodes;
        
        // The diamond stage is optional. Without a root/diams node, m_DiamInfo keeps whatever it
        // held before.
        XmlNode Node2 = m_xmlDoc.SelectSingleNode("root/diams");
        if (Node2 != null)
        {
            // This passes the node XML to the diamond parser, which reloads the same shared
            // document, so the reply is loaded again after it and after the mall nodes.
            m_ControlMgr.m_DBMgr.m_ShopDB.DiamInfo_CallBack(Node2.OuterXml);
            m_xmlDoc.LoadXml(xml);
        }
        // Each root/mall element is passed as its own OuterXml, so PropInfo_CallBack sees a mall
        // root and can use its "mall" and "mall/item" paths unchanged.
        nodes = m_xmlDoc.SelectNodes("root/mall");
        if (nodes != null)
        {
            for (int i = 0; i < nodes.Count; i++)
            {
                m_ControlMgr.m_DBMgr.m_ShopDB.PropInfo_CallBack(nodes[i].OuterXml);
            }
        }
        // Without this reload, m_xmlDoc would still hold the last mall element passed above, and
        // the root/... queries below would match nothing.
        m_xmlDoc.LoadXml(xml);
        nodes = m_xmlDoc.SelectNodes("root/payinfo");
        if (nodes != null)
        {
            // Every payinfo node writes the same fields, so with several nodes the last one wins.
            // desc, bg and id are required. nbg, when present, replaces the bg value read just
            // before it.
            for (int i = 0; i < nodes.Count; i++)
            {
                V_ShopDesc = nodes[i].Attributes["desc"].Value;
                V_ShopBGPic = nodes[i].Attributes["bg"].Value;
                if (nodes[i].Attributes["nbg"] != null)
                {
                    V_ShopBGPic = nodes[i].Attributes["nbg"].Value;
                }
                V_ShopInfoId = nodes[i].Attributes["id"].Value;
                if (nodes[i].Attributes["special"] != null)
                {
                    V_BuyEffect = nodes[i].Attributes["special"].Value;
                }
                else
                {
                    V_BuyEffect = string.Empty;
                }
                if (nodes[i].Attributes["extra"] != null)
                {
                    V_ShopInfoExtra = float.Parse(nodes[i].Attributes["extra"].Value);
                }
            }
        }   
        XmlNode Node = m_xmlDoc.SelectSingleNode("root/freeCoins");
        if(Node != null)
        {
            // The value is stored as text, and a freeCoins node without a value attribute throws
            // here.
            V_ShopCoins = Node.Attributes["value"].Value;
        }
        Node = m_xmlDoc.SelectSingleNode("root/monthly");
        if (Node != null)
        {
            ShopMonthBuy_type = Node.Attributes["type"].Value;
            // A type that is neither "buy" nor "get" changes only ShopMonthBuy_type. The other
            // monthly fields then keep their previous values.
            if (ShopMonthBuy_type == "buy")
            {
                ShopMonthBuy_pid = Node.Attributes["pid"].Value;
                ShopMonthBuy_canGet = "false";
                ShopMonthBuy_value = long.Parse(Node.Attributes["value"].Value);
                ShopMonthBuy_vippo = long.Parse(Node.Attributes["vippo"].Value);
                ShopMonthBuy_price = float.Parse(Node.Attributes["price"].Value);
                ShopMonthBuy_coins = 0;
            }
            if (ShopMonthBuy_type == "get")
            {
                ShopMonthBuy_pid = string.Empty;
                ShopMonthBuy_canGet = Node.Attributes["canGet"].Value;
                ShopMonthBuy_value = 0;
                ShopMonthBuy_vippo = 0;
                ShopMonthBuy_price = 0;
                ShopMonthBuy_coins = long.Parse(Node.Attributes["coins"].Value);
            }
        }
        else
        {
            // With no monthly node, every monthly field goes back to its declared default: "false"
            // flags, empty pid and zero amounts.
            ShopMonthBuy_type = "false";
            ShopMonthBuy_canGet = "false";
            ShopMonthBuy_pid = string.Empty;
            ShopMonthBuy_value = 0;
            ShopMonthBuy_vippo = 0;
            ShopMonthBuy_price = 0;
            ShopMonthBuy_coins = 0;
        }
        nodes = m_xmlDoc.SelectNodes("root/pay");
        if (nodes != null)
        {
            // The dictionary is emptied before refilling, so pay items missing from this reply
            // disappear. A reply with no pay nodes still ends with an empty dictionary and a
            // ShopOk event.
            m_ShopInfo.Clear();
            for (int i = 0; i < nodes.Count; i++)
            {
                ShopItem temp = new ShopItem();
                temp.index = int.Parse(nodes[i].Attributes["index"].Value);
                temp.Pid = nodes[i].Attributes["pid"].Value;
                // The price attribute is kept as text with a dollar sign in front. price="4.99"
                // becomes "$4.99".
                temp.NeedMoney = "$" + nodes[i].Attributes["price"].Value;
                temp.GoldNum = long.Parse(nodes[i].Attributes["value"].Value);
                temp.freeBet = nodes[i].Attributes["free"].Value;
                temp.GiveNum = long.Parse(nodes[i].Attributes["pvalue"].Value);
                temp.AddVipExp = nodes[i].Attributes["vippo"].Value;

                // When two pay nodes share an index, the first one is kept. The later one is
                // logged and skipped, so the count reflects unique indexes only.
                if (m_ShopInfo.ContainsKey(temp.index))
                {
                    Debug.LogError("商城有重复序号的信息，序号为：" + temp.index);
                    continue;
                }
                m_ShopInfo.Add(temp.index, temp);
            }
            // ShopOk is raised only after the dictionary is fully rebuilt, so listeners that call
            // F_GetItemByIndex see the new items.
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.ShopOk, null, null);
        }
    }



    /// <summary>
    /// 传入序号获取商品信息
    /// </summary>
    public ShopItem F_GetItemByIndex(int index)
    {
        // The index is the pay node's index attribute, not a position in reply order. A missing
        // key logs an error and returns null.
        if (m_ShopInfo.ContainsKey(index))
        {
            return m_ShopInfo[index];
        }
        Debug.LogError("无法查到商品信息，序号为：" + index);
        return null;
    }

    /// <summary>
    /// 与当前已记录钱数对比验证 扣钱n本购买是否成功,失败
    /// </summary>
    public void F_CheckBuyIsSuccessPigFalse(string PidId, string Json, string sign = "", string Desc = "")
    {
        // Sends a status "1" report of the piggy purchase to getPiggyPay, passing the caller's
        // Desc as is. It makes a single post: nothing is retried, stored in the pending fields or
        // added to SettingDB.
        Debug.Log("发送购买验证,json为:" + Json);
        NetManager.RequestCallbackStringTable Callback = new NetManager.RequestCallbackStringTable(CheckBuyFalse_CallBackPig);

        Hashtable hash = new Hashtable();
        hash.Add("status", "1");
        hash.Add("str1", Json);
        hash.Add("str2", sign);
        hash.Add("pid", PidId);
        hash.Add("desc", Desc);

        m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getPiggyPay", hash, Callback);
        m_ControlMgr.m_PhoneHelper.GetEventTrack("false_call_belravex_0", "IAP_BUY", "IAP_BUY", 1);
    }

    /// <summary>
    /// Same status "1" report shape as the piggy version, sent to winMultiplyPay, but with no event
    /// tracking when sending.
    /// </summary>
    public void F_CheckBuyIsSuccessSpinTurntableFalse(string PidId, string Json, string sign = "", string Desc = "")
    {
        Debug.Log("发送购买验证,json为:" + Json);
        NetManager.RequestCallbackStringTable Callback = new NetManager.RequestCallbackStringTable(CheckBuyFalse_CallBackSpinTurntable);

        Hashtable hash = new Hashtable();
        hash.Add("status", "1");
        hash.Add("str1", Json);
        hash.Add("str2", sign);
        hash.Add("pid", PidId);
        hash.Add("desc", Desc);

        m_ControlMgr.m_WebHelper.F_PostInfoGetResult("winMultiplyPay", hash, Callback);
    }

    /// <summary>
    /// Whether or not a result node comes back, this resets V_GetGold, raises CheckPay and PayOver,
    /// and queues the ShopPayEnd alert with a 0.2 delay and "false". The result node only chooses
    /// the log text. A reply that fails to load throws from LoadXml before any of these run.
    /// </summary>
    private void CheckBuyFalse_CallBackPig(string xml)
    {
        m_ControlMgr.m_PhoneHelper.GetEventTrack("after_send_belravex_false", "GoogleBUY", "GoogleBUY", 1);
        m_xmlDoc.LoadXml(xml);

        XmlNode Node = m_xmlDoc.SelectSingleNode("root/vip");
        if (Node != null)
        {
            m_ControlMgr.m_DBMgr.m_VipDB.VipInfo_CallBack(Node.OuterXml);
        }
        Node = m_xmlDoc.SelectSingleNode("root/result");
        if (Node != null)
        {
            Debug.Log("成功");
        }
        else
        {
            Debug.Log("失败");
        }
        V_GetGold = 0;
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.CheckPay, null, null);
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.PayOver, null, null);
        m_ControlMgr.m_AlertMgr.F_WaitForShowAlert(EM_AlertStyle.ShopPayEnd, 0.2f, "false");
    }

    /// <summary>
    /// Like the piggy status "1" callback, but it raises only CheckPay. No PayOver event is sent
    /// and no alert is queued.
    /// </summary>
    private void CheckBuyFalse_CallBackSpinTurntable(string xml)
    {
        m_xmlDoc.LoadXml(xml);

        XmlNode Node = m_xmlDoc.SelectSingleNode("root/vip");
        if (Node != null)
        {
            m_ControlMgr.m_DBMgr.m_VipDB.VipInfo_CallBack(Node.OuterXml);
        }
        Node = m_xmlDoc.SelectSingleNode("root/result");
        if (Node != null)
        {
            Debug.Log("成功");
        }
        else
        {
            Debug.Log("失败");
        }
        V_GetGold = 0;
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.CheckPay, null, null);
    }

    /// <summary>
    /// First or repeated verification of a spin-multiplier purchase, with desc fixed to "MUL".
    /// Unlike the piggy, wheel and tournament paths, it adds no SettingDB purchase record. The
    /// pending fields are written after the post, so a resend from the callback can replay the same
    /// arguments.
    /// </summary>
    public void F_CheckBuyIsSuccessSpinTurntable(string PidId, string Json, string sign = "", bool IfDisConnect = true)
    {
        Debug.Log("发送购买验证,json为:" + Json);
        NetManager.RequestCallbackStringTable Callback = new NetManager.RequestCallbackStringTable(CheckBuy_CallBackSpinTurntable);

        Hashtable hash = new Hashtable();
        hash.Add("status", "0");
        hash.Add("str1", Json);
        hash.Add("str2", sign);
        hash.Add("pid", PidId);
        hash.Add("desc" ,"MUL");


        m_ControlMgr.m_WebHelper.F_PostInfoGetResult("winMultiplyPay", hash, Callback);

        // IfDisConnect true marks a caller's first attempt. The callback's resend passes false, so
        // ReConnectTime keeps counting and the start event is not tracked twice.
        if (IfDisConnect)
        {
            ReConnectTime = 0;
            m_ControlMgr.m_PhoneHelper.GetEventTrack("call_belravex_0", "IAP_BUY", "IAP_BUY", 1);
        }
        m_PidId = PidId;
        m_Json = Json;
        m_Sign = sign;
        m_Desc = "MUL";
    }

    /// <summary>
    /// 与当前已记录钱数对比验证 扣钱n本购买是否成功
    /// </summary>
    public void F_CheckBuyIsSuccessPig(string PidId, string Json, string sign = "", bool IfDisConnect = true)
    {
        // First or repeated verification of a piggy purchase, sent as status "0" with desc "PIGY".
        // On a first attempt it also hands SettingDB.AddPurchase a record with type 1, holding
        // Json, sign, PidId and "PIGY" in value slots 1 to 4.
        Debug.Log("发送购买验证,json为:" + Json);
        NetManager.RequestCallbackStringTable Callback = new NetManager.RequestCallbackStringTable(CheckBuy_CallBackPig);

        Hashtable hash = new Hashtable();
        hash.Add("status", "0");
        hash.Add("str1", Json);
        hash.Add("str2", sign);
        hash.Add("pid", PidId);
        hash.Add("desc", "PIGY");


        m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getPiggyPay", hash, Callback);

        if (IfDisConnect)
        {
            ReConnectTime = 0;
            m_ControlMgr.m_PhoneHelper.GetEventTrack("call_belravex_0", "IAP_BUY", "IAP_BUY", 1);
            SettingDB.PuchaseInfo info = new SettingDB.PuchaseInfo();
            info.PurchaseType = 1;
            info.PurchaseValue1 = Json;
            info.PurchaseValue2 = sign;
            info.PurchaseValue3 = PidId;
            info.PurchaseValue4 = "PIGY";
            // A resend passes IfDisConnect false and skips this block, so one purchase produces
            // one record however many times it is resent.
            m_ControlMgr.m_DBMgr.m_SettingDB.AddPurchase(info);
        }
        m_PidId = PidId;
        m_Json = Json;
        m_Sign = sign;
        m_Desc = "PIGY";
    }
    /// <summary>
    /// 再次验证！！
    /// </summary>
    public void F_CheckBuyIsSuccessPig2(string PidId, string Json, string sign = "")
    {
        // A second verification called with explicit arguments. It sets only m_Desc, so the
        // payment logs in its callback use whatever m_PidId, m_Json and m_Sign hold at that
        // moment. No counter is touched and no resend follows.
        Debug.Log("发送购买验证,json为:" + Json);
        NetManager.RequestCallbackStringTable Callback = new NetManager.RequestCallbackStringTable(CheckBuy_CallBackPig2);

        Hashtable hash = new Hashtable();
        hash.Add("status", "0");
        hash.Add("str1", Json);
        hash.Add("str2", sign);
        hash.Add("pid", PidId);
        hash.Add("desc", "PIGY");
        m_Desc = "PIGY";
        m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getPiggyPay", hash, Callback);
        m_ControlMgr.m_PhoneHelper.GetEventTrack("call_belravex_secondtime_0", "IAP_BUY", "IAP_BUY", 1);
    }

    /// <summary>
    /// Handles the reply to F_CheckBuyIsSuccessPig2. It has no empty-reply check and raises no
    /// CheckPay or PayOver. Any exception inside the try, such as a missing plg or gold attribute,
    /// is reduced to one tracked event.
    /// </summary>
    private void CheckBuy_CallBackPig2(string xml)
    {
        m_xmlDoc.LoadXml(xml);
        try
        {
            XmlNode Node = m_xmlDoc.SelectSingleNode("root/vip");
            if (Node != null)
            {
                m_ControlMgr.m_DBMgr.m_VipDB.VipInfo_CallBack(Node.OuterXml);
            }
            Debug.Log("购买回调：" + xml);
            Node = m_xmlDoc.SelectSingleNode("root/result");
            if (Node != null)
            {
                // gindex is the current mission id, or 0 when no mission is active. index is the
                // vip level, or 0 when the level is not positive. Both are used only in the
                // analytics strings.
                int gindex = 0;
                if (m_ControlMgr.m_DBMgr.m_slotsDB.m_NowMission != null)
                {
                    gindex = m_ControlMgr.m_DBMgr.m_slotsDB.m_NowMission.Id;
                }
                int index = 0;
                if (m_ControlMgr.m_DBMgr.m_VipDB.V_VipInfo.Lv > 0)
                {
                    index = m_ControlMgr.m_DBMgr.m_VipDB.V_VipInfo.Lv;
                }
                else
                {
                    index = 0;
                }
                // The payment is logged and reported before the repeat check, so a repeated
                // receipt is still logged here.
                m_ControlMgr.m_PhoneHelper.CallLogPayment(m_ControlMgr.m_DBMgr.m_LvDB.V_UserId, m_Json, m_Sign);
                //记录扣费
                m_ControlMgr.m_PhoneHelper.CallNormetiaAnalysislog("T0E", "U:" + m_ControlMgr.m_DBMgr.m_LvDB.V_UserId +
                    "|L:" + 0 + "|M:" + 0 + "|G:" + gindex + "|S:" + m_Desc + "|I:" + m_PidId + "|L:" + m_ControlMgr.m_DBMgr.m_LvDB.V_Level +
                    "|V:" + index + "|A:" + m_ControlMgr.m_DBMgr.m_LvDB.V_GetNowPoint + "|B:" + 0 + "|C:" + m_ControlMgr.m_DBMgr.m_MissionDB.UnLockMissionNum + "|D:" + 0);
                string price = "0";
                if (Node.Attributes["price"] != null)
                {
                    price = Node.Attributes["price"].Value;
                }
                m_ControlMgr.m_PhoneHelper.CallafPurchase(price, m_PidId);
                // Called for every result node, repeats included, before the early return below.
                m_ControlMgr.m_DBMgr.m_SettingDB.DeleteLastPurchase();

                // A repeat attribute ends handling here. No gold is added, no events are raised
                // and no achievements are checked.
                if (Node.Attributes["repeat"]!=null)
                {
                    m_ControlMgr.m_PhoneHelper.GetEventTrack("PurchaseErrrepeat", "IAP_BUY", "IAP_BUY", 1);
                    return;
                }
                m_ControlMgr.m_PhoneHelper.GetEventTrack("PurchaseErrresult", "PurchaseErr", "PurchaseErr", 1);
                long nowMoney = long.Parse(Node.Attributes["plg"].Value);
                V_GetGold = long.Parse(Node.Attributes["gold"].Value);
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.OnlyAddCoinAdmin, V_GetGold.ToString(), "true");
                // Gold is added only when the local point total differs from the server's plg. If
                // local is 4,000 and plg is 9,000, the call is given V_GetGold. If both already
                // read 9,000, nothing is added and only the false event is tracked.
                if (m_ControlMgr.m_DBMgr.m_LvDB.V_GetNowPoint != nowMoney)
                {
                    m_ControlMgr.m_PhoneHelper.GetEventTrack("alert_secondtime_success", "IAP_BUY", "IAP_BUY", 1);
                    m_ControlMgr.m_DBMgr.m_LvDB.F_ChangePlayerPointOnly(V_GetGold);
                    if (m_ControlMgr.m_DBMgr.m_slotsDB.m_NowMission != null)
                    {
                        gindex = m_ControlMgr.m_DBMgr.m_slotsDB.m_NowMission.Id;
                    }
                    m_ControlMgr.m_PhoneHelper.CallNormetiaAnalysislog("T0G",
                            "U:" + m_ControlMgr.m_DBMgr.m_LvDB.V_UserId + "|M:" + 0 + "|G:" + gindex + "|E:3|I:" + 0 +
                            "|C:" + V_GetGold + "|A:" + nowMoney + "|O:" + 0);
                }
                else
                {
                    m_ControlMgr.m_PhoneHelper.GetEventTrack("alert_secondtime_false", "IAP_BUY", "IAP_BUY", 1);
                }


                // Both checks run independently, so a vip level of 12 unlocks the level-1 and
                // level-10 achievements in the same reply.
                if (m_ControlMgr.m_DBMgr.m_VipDB.V_VipInfo.Lv >= 1)
                {
                    m_ControlMgr.m_GoogleServerHelper.F_UnlockAchievement(GoogleServerHelper.EM_AchievementsId.VipLevel1);
                }
                if (m_ControlMgr.m_DBMgr.m_VipDB.V_VipInfo.Lv >= 10)
                {
                    m_ControlMgr.m_GoogleServerHelper.F_UnlockAchievement(GoogleServerHelper.EM_AchievementsId.VipLevel10);
                }
            }
        }
        catch
        {
            // The catch has no type filter, so parse and null errors alike end up as this one
            // tracked event.
            m_ControlMgr.m_PhoneHelper.GetEventTrack("handle_response_secondtime_false", "IAP_BUY", "IAP_BUY", 1);
        } 
    }

    /// <summary>
    /// Empty-reply trace: after a first attempt ReConnectTime is 0. The first
    /// "&lt;root&gt;&lt;/root&gt;" makes it 1 and resends with IfDisConnect false. The second makes
    /// it 2 and raises PayOver. Any further empty reply only raises the count.
    /// </summary>
    private void CheckBuy_CallBackSpinTurntable(string xml)
    {
        if (xml == "<root></root>")
        {
            ReConnectTime++;
            if (ReConnectTime < 2)
            {
                F_CheckBuyIsSuccessSpinTurntable(m_PidId, m_Json, m_Sign, false);
            }
            else if (ReConnectTime == 2)
            {
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.PayOver, null, null);
            }
            return;
        }
        // SettingDB.SpinTurntable receives the raw reply before it is parsed, so it sees replies
        // that later fail inside the try.
        m_ControlMgr.m_DBMgr.m_SettingDB.SpinTurntable(xml);
        m_xmlDoc.LoadXml(xml);
        try
        {
            XmlNode Node = m_xmlDoc.SelectSingleNode("root/vip");
            if (Node != null)
            {
                m_ControlMgr.m_DBMgr.m_VipDB.VipInfo_CallBack(Node.OuterXml);
            }
            Debug.Log("购买回调：" + xml);
            Node = m_xmlDoc.SelectSingleNode("root/result");
            if (Node != null)
            {
                m_ControlMgr.m_PhoneHelper.F_SendChartboost(m_PidId, m_Json, m_Sign);
                ReConnectTime = 0;
                m_PidId = string.Empty;
                m_Json = string.Empty;
                m_Sign = string.Empty;
                m_Desc = string.Empty;
                // The pending fields are emptied before the gold attributes are parsed. A parse
                // failure after this point therefore leaves nothing to resend.
                long curMoney = long.Parse(Node.Attributes["plg"].Value);
                V_GetGold = long.Parse(Node.Attributes["gold"].Value);
                if (m_ControlMgr.m_DBMgr.m_LvDB.V_GetNowPoint != curMoney)
                {
                    m_ControlMgr.m_DBMgr.m_LvDB.F_ChangePlayerPointOnly(V_GetGold);
                }
                // isSuc reuses the curMoney variable after the plg comparison is done. Only 0
                // counts as success for tracking.
                curMoney = int.Parse(Node.Attributes["isSuc"].Value);
                if (curMoney == 0)
                {
                    m_ControlMgr.m_PhoneHelper.GetEventTrack("alert_success", "IAP_BUY", "IAP_BUY", 1);
                }
                else
                {
                    m_ControlMgr.m_PhoneHelper.GetEventTrack("alert_false", "IAP_BUY", "IAP_BUY", 1);
                }
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.CheckPay, null, null);
            }
            // PayOver is raised whether or not a result node was found, but not when the try
            // throws, because the empty catch swallows the error without raising events.
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.PayOver, null, null);
        }
        catch
        {
        }
    }

    /// <summary>
    /// Handles the first-path piggy reply. Empty replies retry once as in the spin callback,
    /// tracking the attempt number, and the second empty reply tracks a failure and raises PayOver.
    /// Any other reply leads to DeleteEndPurchase before parsing.
    /// </summary>
    private void CheckBuy_CallBackPig(string xml)
    {
        if (xml == "<root></root>")//会连接2次
        {
            ReConnectTime++;
            if (ReConnectTime < 2)
            {
                m_ControlMgr.m_PhoneHelper.GetEventTrack("call_belravex_again" + ReConnectTime , "IAP_BUY", "IAP_BUY", 1);
                F_CheckBuyIsSuccessPig(m_PidId, m_Json, m_Sign, false);
            }
            else if (ReConnectTime == 2)
            {
                m_ControlMgr.m_PhoneHelper.GetEventTrack("call_belravex_false", "IAP_BUY", "IAP_BUY", 1);
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.PayOver, null, null);
            }
            return;
        }
        m_ControlMgr.m_PhoneHelper.GetEventTrack("call_belravex_1", "IAP_BUY", "IAP_BUY", 1);
        // This runs before LoadXml, so a non-empty reply that then fails to parse has still led to
        // DeleteEndPurchase.
        m_ControlMgr.m_DBMgr.m_SettingDB.DeleteEndPurchase();
        m_xmlDoc.LoadXml(xml);
        try
        {
            XmlNode Node = m_xmlDoc.SelectSingleNode("root/vip");
            if (Node != null)
            {
                m_ControlMgr.m_DBMgr.m_VipDB.VipInfo_CallBack(Node.OuterXml);
            }
            Debug.Log("购买回调：" + xml);
            Node = m_xmlDoc.SelectSingleNode("root/result");
            if (Node != null)
            {
                int gindex = 0;
                if (m_ControlMgr.m_DBMgr.m_slotsDB.m_NowMission != null)
                {
                    gindex = m_ControlMgr.m_DBMgr.m_slotsDB.m_NowMission.Id;
                }
                int index = 0;
                if (m_ControlMgr.m_DBMgr.m_VipDB.V_VipInfo.Lv > 0)
                {
                    index = m_ControlMgr.m_DBMgr.m_VipDB.V_VipInfo.Lv;
                }
                else
                {
                    index = 0;
                }
                m_ControlMgr.m_PhoneHelper.CallLogPayment(m_ControlMgr.m_DBMgr.m_LvDB.V_UserId, m_Json, m_Sign);
                //记录扣费
                m_ControlMgr.m_PhoneHelper.CallNormetiaAnalysislog("T0E", "U:" + m_ControlMgr.m_DBMgr.m_LvDB.V_UserId +
                    "|L:" + 0 + "|M:" + 0 + "|G:" + gindex + "|S:" + m_Desc + "|I:" + m_PidId + "|L:" + m_ControlMgr.m_DBMgr.m_LvDB.V_Level +
                    "|V:" + index + "|A:" + m_ControlMgr.m_DBMgr.m_LvDB.V_GetNowPoint + "|B:" + 0 + "|C:" + m_ControlMgr.m_DBMgr.m_MissionDB.UnLockMissionNum + "|D:" + 0);
                string price = "0";
                if (Node.Attributes["price"] != null)
                {
                    price = Node.Attributes["price"].Value;
                }
                m_ControlMgr.m_PhoneHelper.CallafPurchase(price, m_PidId);

                // The pending fields are cleared only after the payment logs and reports above
                // have read them.
                m_ControlMgr.m_PhoneHelper.F_SendChartboost(m_PidId, m_Json, m_Sign);
                ReConnectTime = 0;
                m_PidId = string.Empty;
                m_Json = string.Empty;
                m_Sign = string.Empty;
                m_Desc = string.Empty;
                // The plg attribute is the server's point total, and it is compared with LvDB's
                // total to decide whether to add V_GetGold. A missing plg throws into the catch,
                // which skips PayOver.
                long nowMoney = long.Parse(Node.Attributes["plg"].Value);
                V_GetGold = long.Parse(Node.Attributes["gold"].Value);
                if (m_ControlMgr.m_DBMgr.m_LvDB.V_GetNowPoint != nowMoney)
                {
                    m_ControlMgr.m_PhoneHelper.GetEventTrack("alert_success", "IAP_BUY", "IAP_BUY", 1);
                    m_ControlMgr.m_DBMgr.m_LvDB.F_ChangePlayerPointOnly(V_GetGold);
                    if (m_ControlMgr.m_DBMgr.m_slotsDB.m_NowMission != null)
                    {
                        gindex = m_ControlMgr.m_DBMgr.m_slotsDB.m_NowMission.Id;
                    }
                    m_ControlMgr.m_PhoneHelper.CallNormetiaAnalysislog("T0G",
                            "U:" + m_ControlMgr.m_DBMgr.m_LvDB.V_UserId + "|M:" + 0 + "|G:" + gindex + "|E:3|I:" + 0 +
                            "|C:" + V_GetGold + "|A:" + nowMoney + "|O:" + 0);
                }
                else
                {
                    m_ControlMgr.m_PhoneHelper.GetEventTrack("alert_false", "IAP_BUY", "IAP_BUY", 1);
                }
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.CheckPay, null, null);


                if (m_ControlMgr.m_DBMgr.m_VipDB.V_VipInfo.Lv >= 1)
                {
                    m_ControlMgr.m_GoogleServerHelper.F_UnlockAchievement(GoogleServerHelper.EM_AchievementsId.VipLevel1);
                }
                if (m_ControlMgr.m_DBMgr.m_VipDB.V_VipInfo.Lv >= 10)
                {
                    m_ControlMgr.m_GoogleServerHelper.F_UnlockAchievement(GoogleServerHelper.EM_AchievementsId.VipLevel10);
                }
            }
            // Raised after the result handling, and also when there is no result node. It is not
            // raised when the try throws.
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.PayOver, null, null);
        }
        catch
        {
            m_ControlMgr.m_PhoneHelper.GetEventTrack("handle_response_false", "IAP_BUY", "IAP_BUY", 1);
        }
    }

    /// <summary>
    /// Sends a status "1" report for a tournament spin purchase. It also sends tourId, read from
    /// RaceDB's end info at call time. It makes one post and stores no pending state.
    /// </summary>
    public void F_CheckBuyIsSuccessRaceFalse(string PidId, string Json, string sign = "", string Desc = "")
    {
        Debug.Log("发送购买验证,json为:" + Json);
        NetManager.RequestCallbackStringTable Callback = new NetManager.RequestCallbackStringTable(CheckBuyRaceFalse_CallBack);

        Hashtable hash = new Hashtable();
        hash.Add("status", "1");
        hash.Add("str1", Json);
        hash.Add("str2", sign);
        hash.Add("pid", PidId);
        hash.Add("desc", Desc);
        hash.Add("tourId", m_ControlMgr.m_DBMgr.m_RaceDB.V_GetRaceEndInfo.TurntableId);

        m_ControlMgr.m_WebHelper.F_PostInfoGetResult("tourSpinPay", hash, Callback);
        m_ControlMgr.m_PhoneHelper.GetEventTrack("false_call_belravex_0", "IAP_BUY", "IAP_BUY", 1);
    }

    /// <summary>
    /// Forwards any vip node, tracks success or failure from the result node, then always resets
    /// V_GetGold and raises CheckPay. No PayOver event is sent.
    /// </summary>
    private void CheckBuyRaceFalse_CallBack(string xml)
    {
        m_xmlDoc.LoadXml(xml);

        XmlNode Node = m_xmlDoc.SelectSingleNode("root/vip");
        if (Node != null)
        {
            m_ControlMgr.m_DBMgr.m_VipDB.VipInfo_CallBack(Node.OuterXml);
        }
        Node = m_xmlDoc.SelectSingleNode("root/result");
        if (Node != null)
        {
            m_ControlMgr.m_PhoneHelper.GetEventTrack("false_call_success", "IAP_BUY", "IAP_BUY", 1);
            Debug.Log("成功");
        }
        else 
        {
            m_ControlMgr.m_PhoneHelper.GetEventTrack("false_call_false", "IAP_BUY", "IAP_BUY", 1);
            Debug.Log("失败");
        }
        V_GetGold = 0;
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.CheckPay, null, null);
    }

    /// <summary>
    /// 与当前已记录钱数对比验证 扣钱n本购买是否成功
    /// </summary>
    public void F_CheckBuyIsSuccessRace(string PidId, string Json, string sign = "", bool IfDisConnect = true)
    {
        // First or repeated verification of a tournament purchase, with desc "TOUR_MEGA" and the
        // current tour id. On a first attempt it records the purchase with SettingDB, choosing the
        // record type by platform.
        Debuger.Log("发送购买验证,json为:" + Json);
        NetManager.RequestCallbackStringTable Callback = new NetManager.RequestCallbackStringTable(CheckBuy_CallBackRace);

        Hashtable hash = new Hashtable();
        hash.Add("status", "0");
        hash.Add("str1", Json);
        hash.Add("str2", sign);
        hash.Add("pid", PidId);
        hash.Add("desc", "TOUR_MEGA");
        hash.Add("tourId", m_ControlMgr.m_DBMgr.m_RaceDB.V_GetRaceEndInfo.TurntableId);

        m_ControlMgr.m_WebHelper.F_PostInfoGetResult("tourSpinPay", hash, Callback);

        if (IfDisConnect)
        {
            ReConnectTime = 0;
            m_ControlMgr.m_PhoneHelper.GetEventTrack("call_belravex_0", "IAP_BUY", "IAP_BUY", 1);
            SettingDB.PuchaseInfo info = new SettingDB.PuchaseInfo();
            // Amazon gives type 5 and Google gives type 4. On any other platform this switch
            // leaves PurchaseType as the record's own default.
            switch(m_ControlMgr.PlatformType)
            {
                case EM_PlatformType.Amazon:
                    info.PurchaseType = 5;
                    break;
                case EM_PlatformType.Google:
                    info.PurchaseType = 4;
                    break;
            }
            info.PurchaseValue1 = Json;
            info.PurchaseValue2 = sign;
            info.PurchaseValue3 = PidId;
            // Slot 4 holds the tour id here, where the piggy and wheel records hold their desc
            // text.
            info.PurchaseValue4 = m_ControlMgr.m_DBMgr.m_RaceDB.V_GetRaceEndInfo.TurntableId;
            m_ControlMgr.m_DBMgr.m_SettingDB.AddPurchase(info);
        }
        m_PidId = PidId;
        m_Json = Json;
        m_Sign = sign;
        m_Desc = "TOUR_MEGA";
    }


    /// <summary>
    /// 再次验证
    /// </summary>
    public void F_CheckBuyIsSuccessRace2(string PidId, string Json, string sign = "", string tourid = "")
    {
        // A second tournament verification that takes the tour id as an argument instead of
        // reading RaceDB. It sets only m_Desc among the pending fields.
        Debuger.Log("发送购买验证,json为:" + Json);
        NetManager.RequestCallbackStringTable Callback = new NetManager.RequestCallbackStringTable(CheckBuy_CallBackRace2);

        Hashtable hash = new Hashtable();
        hash.Add("status", "0");
        hash.Add("str1", Json);
        hash.Add("str2", sign);
        hash.Add("pid", PidId);
        hash.Add("desc", "TOUR_MEGA");
        hash.Add("tourId", tourid);
        m_Desc = "TOUR_MEGA";
        m_ControlMgr.m_WebHelper.F_PostInfoGetResult("tourSpinPay", hash, Callback);
        m_ControlMgr.m_PhoneHelper.GetEventTrack("call_belravex_secondtime_0", "IAP_BUY", "IAP_BUY", 1);
    }
    /// <summary>
    /// Same outline as the piggy second-verification callback. The analytics line is sent whether
    /// or not the point totals match, and V_RaceIndex is set when isSuc is 0. A repeat attribute
    /// returns before any gold is added.
    /// </summary>
    private void CheckBuy_CallBackRace2(string xml)
    {
        m_xmlDoc.LoadXml(xml);
        try
        {
            XmlNode Node = m_xmlDoc.SelectSingleNode("root/vip");
            if (Node != null)
            {
                m_ControlMgr.m_DBMgr.m_VipDB.VipInfo_CallBack(Node.OuterXml);
            }
            Debug.Log("购买回调：" + xml);
            Node = m_xmlDoc.SelectSingleNode("root/result");
            if (Node != null)
            {
                int gindex =  0;
                if (m_ControlMgr.m_DBMgr.m_slotsDB.m_NowMission != null)
                {
                    gindex = m_ControlMgr.m_DBMgr.m_slotsDB.m_NowMission.Id;
                }
                int index = 0;
                if (m_ControlMgr.m_DBMgr.m_VipDB.V_VipInfo.Lv > 0)
                {
                    index = m_ControlMgr.m_DBMgr.m_VipDB.V_VipInfo.Lv;
                }
                else
                {
                    index = 0;
                }
                m_ControlMgr.m_PhoneHelper.CallLogPayment(m_ControlMgr.m_DBMgr.m_LvDB.V_UserId, m_Json, m_Sign);
                //记录扣费
                m_ControlMgr.m_PhoneHelper.CallNormetiaAnalysislog("T0E", "U:" + m_ControlMgr.m_DBMgr.m_LvDB.V_UserId +
                    "|L:" + 0 + "|M:" + 0 + "|G:" + gindex + "|S:" + m_Desc + "|I:" + m_PidId + "|L:" + m_ControlMgr.m_DBMgr.m_LvDB.V_Level +
                    "|V:" + index + "|A:" + m_ControlMgr.m_DBMgr.m_LvDB.V_GetNowPoint + "|B:" + 0 + "|C:" + m_ControlMgr.m_DBMgr.m_MissionDB.UnLockMissionNum + "|D:" + 0);
                string price = "0";
                if (Node.Attributes["price"] != null)
                {
                    price = Node.Attributes["price"].Value;
                }
                m_ControlMgr.m_PhoneHelper.CallafPurchase(price, m_PidId);
                m_ControlMgr.m_DBMgr.m_SettingDB.DeleteLastPurchase();

                if (Node.Attributes["repeat"] != null)
                {
                    m_ControlMgr.m_PhoneHelper.GetEventTrack("PurchaseErrrepeat", "IAP_BUY", "IAP_BUY", 1);
                    return;
                }
                m_ControlMgr.m_PhoneHelper.GetEventTrack("PurchaseErrresult", "PurchaseErr", "PurchaseErr", 1);
                long curMoney = long.Parse(Node.Attributes["plg"].Value);
                V_GetGold = int.Parse(Node.Attributes["gold"].Value);
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.OnlyAddCoinAdmin, V_GetGold.ToString(), "true");
                if (m_ControlMgr.m_DBMgr.m_LvDB.V_GetNowPoint != curMoney)
                {
                    m_ControlMgr.m_DBMgr.m_LvDB.F_ChangePlayerPointOnly(V_GetGold);
                }
                gindex = 0;
                if (m_ControlMgr.m_DBMgr.m_slotsDB.m_NowMission != null)
                {
                    gindex = m_ControlMgr.m_DBMgr.m_slotsDB.m_NowMission.Id;
                }
                // This line logs the plg value read above, even after a local point change.
                m_ControlMgr.m_PhoneHelper.CallNormetiaAnalysislog("T0G", "U:" + m_ControlMgr.m_DBMgr.m_LvDB.V_UserId + 
                    "|M:" + 0 + "|G:" + gindex + "|E:2|I:" + 0 + "|C:" + V_GetGold + "|A:" + curMoney + "|O:" + 0);
                curMoney = int.Parse(Node.Attributes["isSuc"].Value);
                if (curMoney == 0)
                {
                    // Only a successful result carries an index that is read. A missing index
                    // attribute throws into the catch.
                    V_RaceIndex = int.Parse(Node.Attributes["index"].Value);
                    m_ControlMgr.m_PhoneHelper.GetEventTrack("alert_secondtime_success", "IAP_BUY", "IAP_BUY", 1);
                }
                else
                {
                    m_ControlMgr.m_PhoneHelper.GetEventTrack("alert_secondtime_false", "IAP_BUY", "IAP_BUY", 1);   
                }


                if (m_ControlMgr.m_DBMgr.m_VipDB.V_VipInfo.Lv >= 1)
                {
                    m_ControlMgr.m_GoogleServerHelper.F_UnlockAchievement(GoogleServerHelper.EM_AchievementsId.VipLevel1);
                }
                if (m_ControlMgr.m_DBMgr.m_VipDB.V_VipInfo.Lv >= 10)
                {
                    m_ControlMgr.m_GoogleServerHelper.F_UnlockAchievement(GoogleServerHelper.EM_AchievementsId.VipLevel10);
                }
            }
        }
        catch
        {
            m_ControlMgr.m_PhoneHelper.GetEventTrack("handle_response_secondtime_false", "IAP_BUY", "IAP_BUY", 1);
        } 
    }

    /// <summary>
    /// Handles the first-path tournament reply. The empty-reply retry matches the piggy callback
    /// and resends through F_CheckBuyIsSuccessRace with IfDisConnect false. A result updates points
    /// when plg differs, records V_RaceIndex on success and raises CheckPay and PayOver.
    /// </summary>
    private void CheckBuy_CallBackRace(string xml)
    {
        if (xml == "<root></root>")//会连接2次
        {
            ReConnectTime++;
            if (ReConnectTime < 2)
            {
                m_ControlMgr.m_PhoneHelper.GetEventTrack("call_belravex_again" + ReConnectTime, "IAP_BUY", "IAP_BUY", 1);
                F_CheckBuyIsSuccessRace(m_PidId, m_Json, m_Sign, false);
            }
            else if (ReConnectTime == 2)
            {
                m_ControlMgr.m_PhoneHelper.GetEventTrack("call_belravex_false", "IAP_BUY", "IAP_BUY", 1);
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.PayOver, null, null);
            }
            return;
        }
        m_ControlMgr.m_PhoneHelper.GetEventTrack("call_belravex_1", "IAP_BUY", "IAP_BUY", 1);
        m_ControlMgr.m_DBMgr.m_SettingDB.DeleteEndPurchase();
        m_xmlDoc.LoadXml(xml);
        try
        {
            XmlNode Node = m_xmlDoc.SelectSingleNode("root/vip");
            if (Node != null)
            {
                m_ControlMgr.m_DBMgr.m_VipDB.VipInfo_CallBack(Node.OuterXml);
            }
            Debug.Log("购买回调：" + xml);
            Node = m_xmlDoc.SelectSingleNode("root/result");
            if (Node != null)
            {
                int gindex =  0;
                if (m_ControlMgr.m_DBMgr.m_slotsDB.m_NowMission != null)
                {
                    gindex = m_ControlMgr.m_DBMgr.m_slotsDB.m_NowMission.Id;
                }
                int index = 0;
                if (m_ControlMgr.m_DBMgr.m_VipDB.V_VipInfo.Lv > 0)
                {
                    index = m_ControlMgr.m_DBMgr.m_VipDB.V_VipInfo.Lv;
                }
                else
                {
                    index = 0;
                }
                m_ControlMgr.m_PhoneHelper.CallLogPayment(m_ControlMgr.m_DBMgr.m_LvDB.V_UserId, m_Json, m_Sign);
                //记录扣费
                m_ControlMgr.m_PhoneHelper.CallNormetiaAnalysislog("T0E", "U:" + m_ControlMgr.m_DBMgr.m_LvDB.V_UserId +
                    "|L:" + 0 + "|M:" + 0 + "|G:" + gindex + "|S:" + m_Desc + "|I:" + m_PidId + "|L:" + m_ControlMgr.m_DBMgr.m_LvDB.V_Level +
                    "|V:" + index + "|A:" + m_ControlMgr.m_DBMgr.m_LvDB.V_GetNowPoint + "|B:" + 0 + "|C:" + m_ControlMgr.m_DBMgr.m_MissionDB.UnLockMissionNum + "|D:" + 0);
                string price = "0";
                if (Node.Attributes["price"] != null)
                {
                    price = Node.Attributes["price"].Value;
                }
                m_ControlMgr.m_PhoneHelper.CallafPurchase(price, m_PidId);
                m_ControlMgr.m_PhoneHelper.F_SendChartboost(m_PidId, m_Json, m_Sign);
                // Resetting the counter here means a later purchase starts its own two-try budget
                // even if it skips the first-attempt reset.
                ReConnectTime = 0;
                m_PidId = string.Empty;
                m_Json = string.Empty;
                m_Sign = string.Empty;
                m_Desc = string.Empty;
                long curMoney = long.Parse(Node.Attributes["plg"].Value);
                V_GetGold = long.Parse(Node.Attributes["gold"].Value);
                if (m_ControlMgr.m_DBMgr.m_LvDB.V_GetNowPoint != curMoney)
                {
                    m_ControlMgr.m_DBMgr.m_LvDB.F_ChangePlayerPointOnly(V_GetGold);
                }
                gindex = 0;
                if (m_ControlMgr.m_DBMgr.m_slotsDB.m_NowMission != null)
                {
                    gindex = m_ControlMgr.m_DBMgr.m_slotsDB.m_NowMission.Id;
                }
                m_ControlMgr.m_PhoneHelper.CallNormetiaAnalysislog("T0G", "U:" + m_ControlMgr.m_DBMgr.m_LvDB.V_UserId +
                    "|M:" + 0 + "|G:" + gindex + "|E:2|I:" + 0 + "|C:" + V_GetGold + "|A:" + curMoney + "|O:" + 0);
                curMoney = int.Parse(Node.Attributes["isSuc"].Value);
                if (curMoney == 0)
                {
                    V_RaceIndex = int.Parse(Node.Attributes["index"].Value);
                    m_ControlMgr.m_PhoneHelper.GetEventTrack("alert_success", "IAP_BUY", "IAP_BUY", 1);
                }
                else
                {
                    m_ControlMgr.m_PhoneHelper.GetEventTrack("alert_false", "IAP_BUY", "IAP_BUY", 1);   
                }
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.CheckPay, null, null);


                if (m_ControlMgr.m_DBMgr.m_VipDB.V_VipInfo.Lv >= 1)
                {
                    m_ControlMgr.m_GoogleServerHelper.F_UnlockAchievement(GoogleServerHelper.EM_AchievementsId.VipLevel1);
                }
                if (m_ControlMgr.m_DBMgr.m_VipDB.V_VipInfo.Lv >= 10)
                {
                    m_ControlMgr.m_GoogleServerHelper.F_UnlockAchievement(GoogleServerHelper.EM_AchievementsId.VipLevel10);
                }
            }
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.PayOver, null, null);
        }
        catch
        {
            m_ControlMgr.m_PhoneHelper.GetEventTrack("handle_response_false", "IAP_BUY", "IAP_BUY", 1);
        }
    }

    /// <summary>
    /// Status "1" report for a wheel purchase to getMegaSpinPay, with the caller's Desc. It makes
    /// one post, with no retry and no pending state.
    /// </summary>
    public void F_CheckBuyIsSuccessWheelFalse(string PidId, string Json, string sign = "", string Desc = "")
    {
        Debug.Log("发送购买验证,json为:" + Json);
        NetManager.RequestCallbackStringTable Callback = new NetManager.RequestCallbackStringTable(CheckBuyWheelFalse_CallBack);

        Hashtable hash = new Hashtable();
        hash.Add("status", "1");
        hash.Add("str1", Json);
        hash.Add("str2", sign);
        hash.Add("pid", PidId);
        hash.Add("desc", Desc);

        m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getMegaSpinPay", hash, Callback);
        m_ControlMgr.m_PhoneHelper.GetEventTrack("false_call_belravex_0", "IAP_BUY", "IAP_BUY", 1);
    }

    /// <summary>
    /// Always resets V_GetGold, raises CheckPay and PayOver, and queues the ShopPayEnd alert after
    /// 0.2 with "false". The result node only chooses which event is tracked.
    /// </summary>
    private void CheckBuyWheelFalse_CallBack(string xml)
    {
        m_xmlDoc.LoadXml(xml);

        XmlNode Node = m_xmlDoc.SelectSingleNode("root/vip");
        if (Node != null)
        {
            m_ControlMgr.m_DBMgr.m_VipDB.VipInfo_CallBack(Node.OuterXml);
        }
        Node = m_xmlDoc.SelectSingleNode("root/result");
        if (Node != null)
        {
            Debug.Log("成功");
            m_ControlMgr.m_PhoneHelper.GetEventTrack("false_call_success", "IAP_BUY", "IAP_BUY", 1);
        }
        else
        {
            Debug.Log("失败");
            m_ControlMgr.m_PhoneHelper.GetEventTrack("false_call_false", "IAP_BUY", "IAP_BUY", 1);
        }
        V_GetGold = 0;
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.CheckPay, null, null);
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.PayOver, null, null);
        m_ControlMgr.m_AlertMgr.F_WaitForShowAlert(EM_AlertStyle.ShopPayEnd, 0.2f, "false");
    }

    /// <summary>
    /// 与当前已记录钱数对比验证 扣钱n本购买是否成功
    /// </summary>
    public void F_CheckBuyIsSuccessWheel(string PidId, string Json, string sign = "", bool IfDisConnect = true)
    {
        // First or repeated verification of a wheel purchase with desc "MEGA". On a first attempt
        // it records a type 2 purchase holding Json, sign, PidId and "MEGA".
        Debuger.Log("发送购买验证,json为:" + Json);
        NetManager.RequestCallbackStringTable Callback = new NetManager.RequestCallbackStringTable(CheckBuy_CallBackWheel);

        Hashtable hash = new Hashtable();
        hash.Add("status", "0");
        hash.Add("str1", Json);
        hash.Add("str2", sign);
        hash.Add("pid", PidId);
        hash.Add("desc", "MEGA");

        m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getMegaSpinPay", hash, Callback);

        if (IfDisConnect)
        {
            ReConnectTime = 0;
            m_ControlMgr.m_PhoneHelper.GetEventTrack("call_belravex_0", "IAP_BUY", "IAP_BUY", 1);
            SettingDB.PuchaseInfo info = new SettingDB.PuchaseInfo();
            info.PurchaseType = 2;
            info.PurchaseValue1 = Json;
            info.PurchaseValue2 = sign;
            info.PurchaseValue3 = PidId;
            info.PurchaseValue4 = "MEGA";
            m_ControlMgr.m_DBMgr.m_SettingDB.AddPurchase(info);
        }
        m_PidId = PidId;
        m_Json = Json;
        m_Sign = sign;
        m_Desc = "MEGA";
    }


    /// <summary>
    /// 再次验证
    /// </summary>
    public void F_CheckBuyIsSuccessWheel2(string PidId, string Json, string sign = "")
    {
        // A second wheel verification with explicit arguments. Only m_Desc is set among the
        // pending fields, and there is no retry.
        Debuger.Log("发送购买验证,json为:" + Json);
        NetManager.RequestCallbackStringTable Callback = new NetManager.RequestCallbackStringTable(CheckBuy_CallBackWheel2);

        Hashtable hash = new Hashtable();
        hash.Add("status", "0");
        hash.Add("str1", Json);
        hash.Add("str2", sign);
        hash.Add("pid", PidId);
        hash.Add("desc", "MEGA");
        m_Desc = "MEGA";
        m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getMegaSpinPay", hash, Callback);
        m_ControlMgr.m_PhoneHelper.GetEventTrack("call_belravex_secondtime_0", "IAP_BUY", "IAP_BUY", 1);
    }

    /// <summary>
    /// Same outline as the other second-verification callbacks. It also fills V_VipBonus,
    /// V_FirstBuy and V_NorGold on success, and it raises no CheckPay or PayOver.
    /// </summary>
    private void CheckBuy_CallBackWheel2(string xml)
    {
        m_xmlDoc.LoadXml(xml);
        try
        {
            XmlNode Node = m_xmlDoc.SelectSingleNode("root/vip");
            if (Node != null)
            {
                m_ControlMgr.m_DBMgr.m_VipDB.VipInfo_CallBack(Node.OuterXml);
            }
            Debug.Log("购买回调：" + xml);
            Node = m_xmlDoc.SelectSingleNode("root/result");
            if (Node != null)
            {
                int gindex =  0;
                if (m_ControlMgr.m_DBMgr.m_slotsDB.m_NowMission != null)
                {
                    gindex = m_ControlMgr.m_DBMgr.m_slotsDB.m_NowMission.Id;
                }
                int index = 0;
                if (m_ControlMgr.m_DBMgr.m_VipDB.V_VipInfo.Lv > 0)
                {
                    index = m_ControlMgr.m_DBMgr.m_VipDB.V_VipInfo.Lv;
                }
                else
                {
                    index = 0;
                }
                m_ControlMgr.m_PhoneHelper.CallLogPayment(m_ControlMgr.m_DBMgr.m_LvDB.V_UserId, m_Json, m_Sign);
                //记录扣费
                m_ControlMgr.m_PhoneHelper.CallNormetiaAnalysislog("T0E", "U:" + m_ControlMgr.m_DBMgr.m_LvDB.V_UserId +
                    "|L:" + 0 + "|M:" + 0 + "|G:" + gindex + "|S:" + m_Desc + "|I:" + m_PidId + "|L:" + m_ControlMgr.m_DBMgr.m_LvDB.V_Level +
                    "|V:" + index + "|A:" + m_ControlMgr.m_DBMgr.m_LvDB.V_GetNowPoint + "|B:" + 0 + "|C:" + m_ControlMgr.m_DBMgr.m_MissionDB.UnLockMissionNum + "|D:" + 0);
                string price = "0";
                if (Node.Attributes["price"] != null)
                {
                    price = Node.Attributes["price"].Value;
                }
                m_ControlMgr.m_PhoneHelper.CallafPurchase(price, m_PidId);
                m_ControlMgr.m_DBMgr.m_SettingDB.DeleteLastPurchase();

                if (Node.Attributes["repeat"] != null)
                {
                    m_ControlMgr.m_PhoneHelper.GetEventTrack("PurchaseErrrepeat", "IAP_BUY", "IAP_BUY", 1);
                    return;
                }
                m_ControlMgr.m_PhoneHelper.GetEventTrack("PurchaseErrresult", "PurchaseErr", "PurchaseErr", 1);
                long curMoney = long.Parse(Node.Attributes["plg"].Value);
                V_GetGold = long.Parse(Node.Attributes["gold"].Value);
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.OnlyAddCoinAdmin, V_GetGold.ToString(), "true");
                if (m_ControlMgr.m_DBMgr.m_LvDB.V_GetNowPoint != curMoney)
                {
                    m_ControlMgr.m_DBMgr.m_LvDB.F_ChangePlayerPointOnly(V_GetGold);
                }
                gindex = 0;
                if (m_ControlMgr.m_DBMgr.m_slotsDB.m_NowMission != null)
                {
                    gindex = m_ControlMgr.m_DBMgr.m_slotsDB.m_NowMission.Id;
                }
                m_ControlMgr.m_PhoneHelper.CallNormetiaAnalysislog("T0G", "U:" + m_ControlMgr.m_DBMgr.m_LvDB.V_UserId +
                    "|M:" + 0 + "|G:" + gindex + "|E:1|I:" + 0 + "|C:" + V_GetGold + "|A:" + curMoney + "|O:" + 0);
                curMoney = int.Parse(Node.Attributes["isSuc"].Value);
                if (curMoney == 0)
                {
                    // Example: gold 12,000 with isFirst 2,000 gives V_NorGold 10,000. With isFirst
                    // 0 and vipbonus 1,500 it gives 10,500. A missing vipbonus or isFirst
                    // attribute throws into the catch.
                    V_VipBonus = long.Parse(Node.Attributes["vipbonus"].Value);
                    V_FirstBuy = long.Parse(Node.Attributes["isFirst"].Value);
                    if (V_FirstBuy > 0)
                    {
                        V_NorGold = V_GetGold - V_FirstBuy; 
                    }
                    else
                    {
                        V_NorGold = V_GetGold - V_VipBonus;
                    }
                    m_ControlMgr.m_PhoneHelper.GetEventTrack("alert_secondtime_success", "IAP_BUY", "IAP_BUY", 1);
                }
                else
                {
                    m_ControlMgr.m_PhoneHelper.GetEventTrack("alert_secondtime_false", "IAP_BUY", "IAP_BUY", 1);   
                }

                if (m_ControlMgr.m_DBMgr.m_VipDB.V_VipInfo.Lv >= 1)
                {
                    m_ControlMgr.m_GoogleServerHelper.F_UnlockAchievement(GoogleServerHelper.EM_AchievementsId.VipLevel1);
                }
                if (m_ControlMgr.m_DBMgr.m_VipDB.V_VipInfo.Lv >= 10)
                {
                    m_ControlMgr.m_GoogleServerHelper.F_UnlockAchievement(GoogleServerHelper.EM_AchievementsId.VipLevel10);
                }
            }
        }
        catch
        {
            m_ControlMgr.m_PhoneHelper.GetEventTrack("handle_response_secondtime_false", "IAP_BUY", "IAP_BUY", 1);
        }
    }


    /// <summary>
    /// Handles the first-path wheel reply. The empty-reply retry resends once and raises PayOver on
    /// the second empty reply. A result updates points, fills the bonus fields on success, raises
    /// CheckPay, checks achievements and then raises PayOver.
    /// </summary>
    private void CheckBuy_CallBackWheel(string xml)
    {
        if (xml == "<root></root>")//会连接2次
        {
            ReConnectTime++;
            if (ReConnectTime < 2)
            {
                m_ControlMgr.m_PhoneHelper.GetEventTrack("call_belravex_again" + ReConnectTime, "IAP_BUY", "IAP_BUY", 1);
                F_CheckBuyIsSuccessWheel(m_PidId, m_Json, m_Sign, false);
            }
            else if (ReConnectTime == 2)
            {
                m_ControlMgr.m_PhoneHelper.GetEventTrack("call_belravex_false", "IAP_BUY", "IAP_BUY", 1);
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.PayOver, null, null);
            }
            return;
        }
        m_ControlMgr.m_PhoneHelper.GetEventTrack("call_belravex_1", "IAP_BUY", "IAP_BUY", 1);
        m_ControlMgr.m_DBMgr.m_SettingDB.DeleteEndPurchase();
        m_xmlDoc.LoadXml(xml);

        try
        {
            XmlNode Node = m_xmlDoc.SelectSingleNode("root/vip");
            if (Node != null)
            {
                m_ControlMgr.m_DBMgr.m_VipDB.VipInfo_CallBack(Node.OuterXml);
            }
            Debug.Log("购买回调：" + xml);
            Node = m_xmlDoc.SelectSingleNode("root/result");
            if (Node != null)
            {
                int gindex = 0;
                if (m_ControlMgr.m_DBMgr.m_slotsDB.m_NowMission != null)
                {
                    gindex = m_ControlMgr.m_DBMgr.m_slotsDB.m_NowMission.Id;
                }
                int index = 0;
                if (m_ControlMgr.m_DBMgr.m_VipDB.V_VipInfo.Lv > 0)
                {
                    index = m_ControlMgr.m_DBMgr.m_VipDB.V_VipInfo.Lv;
                }
                else
                {
                    index = 0;
                }
                m_ControlMgr.m_PhoneHelper.CallLogPayment(m_ControlMgr.m_DBMgr.m_LvDB.V_UserId, m_Json, m_Sign);
                //记录扣费
                m_ControlMgr.m_PhoneHelper.CallNormetiaAnalysislog("T0E", "U:" + m_ControlMgr.m_DBMgr.m_LvDB.V_UserId +
                    "|L:" + 0 + "|M:" + 0 + "|G:" + gindex + "|S:" + m_Desc + "|I:" + m_PidId + "|L:" + m_ControlMgr.m_DBMgr.m_LvDB.V_Level +
                    "|V:" + index + "|A:" + m_ControlMgr.m_DBMgr.m_LvDB.V_GetNowPoint + "|B:" + 0 + "|C:" + m_ControlMgr.m_DBMgr.m_MissionDB.UnLockMissionNum + "|D:" + 0);
                string price = "0";
                if (Node.Attributes["price"] != null)
                {
                    price = Node.Attributes["price"].Value;
                }
                m_ControlMgr.m_PhoneHelper.CallafPurchase(price, m_PidId);
                m_ControlMgr.m_PhoneHelper.F_SendChartboost(m_PidId, m_Json, m_Sign);
                ReConnectTime = 0;
                m_PidId = string.Empty;
                m_Json = string.Empty;
                m_Sign = string.Empty;
                m_Desc = string.Empty;
                long curMoney = long.Parse(Node.Attributes["plg"].Value);
                V_GetGold = long.Parse(Node.Attributes["gold"].Value);
                if (m_ControlMgr.m_DBMgr.m_LvDB.V_GetNowPoint != curMoney)
                {
                    m_ControlMgr.m_DBMgr.m_LvDB.F_ChangePlayerPointOnly(V_GetGold);
                }
                gindex = 0;
                if (m_ControlMgr.m_DBMgr.m_slotsDB.m_NowMission != null)
                {
                    gindex = m_ControlMgr.m_DBMgr.m_slotsDB.m_NowMission.Id;
                }
                m_ControlMgr.m_PhoneHelper.CallNormetiaAnalysislog("T0G", "U:" + m_ControlMgr.m_DBMgr.m_LvDB.V_UserId +
                    "|M:" + 0 + "|G:" + gindex + "|E:1|I:" + 0 + "|C:" + V_GetGold + "|A:" + curMoney + "|O:" + 0);
                curMoney = int.Parse(Node.Attributes["isSuc"].Value);
                if (curMoney == 0)
                {
                    V_VipBonus = long.Parse(Node.Attributes["vipbonus"].Value);
                    V_FirstBuy = long.Parse(Node.Attributes["isFirst"].Value);
                    if (V_FirstBuy > 0)
                    {
                        V_NorGold = V_GetGold - V_FirstBuy; 
                    }
                    else
                    {
                        V_NorGold = V_GetGold - V_VipBonus;
                    }
                    m_ControlMgr.m_PhoneHelper.GetEventTrack("alert_success", "IAP_BUY", "IAP_BUY", 1);
                }
                else
                {
                    m_ControlMgr.m_PhoneHelper.GetEventTrack("alert_false", "IAP_BUY", "IAP_BUY", 1);   
                }
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.CheckPay, null, null);


                if (m_ControlMgr.m_DBMgr.m_VipDB.V_VipInfo.Lv >= 1)
                {
                    m_ControlMgr.m_GoogleServerHelper.F_UnlockAchievement(GoogleServerHelper.EM_AchievementsId.VipLevel1);
                }
                if (m_ControlMgr.m_DBMgr.m_VipDB.V_VipInfo.Lv >= 10)
                {
                    m_ControlMgr.m_GoogleServerHelper.F_UnlockAchievement(GoogleServerHelper.EM_AchievementsId.VipLevel10);
                }
            }
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.PayOver, null, null);
        }
        catch
        {
            m_ControlMgr.m_PhoneHelper.GetEventTrack("handle_response_false", "IAP_BUY", "IAP_BUY", 1);
        }
    }

    /// <summary>
    /// Status "1" report for a general purchase to getPayVerify. Unlike the other reports, it uses
    /// pay and sign as keys instead of str1 and str2. It stores the desc in m_Desc but nothing
    /// else.
    /// </summary>
    public void F_CheckBuyFalse(string PidId, string Json, string sign = "", string Desc = "")
    {
        Debug.Log("发送购买验证,json为:" + Json);
        NetManager.RequestCallbackStringTable Callback = new NetManager.RequestCallbackStringTable(CheckBuyFalse_CallBack);

        Hashtable hash = new Hashtable();
        hash.Add("status", "1");
        hash.Add("pay", Json);
        hash.Add("sign", sign);
        hash.Add("desc", Desc);
        hash.Add("pid", PidId);
        m_Desc = Desc;
        m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getPayVerify", hash, Callback);

        m_ControlMgr.m_PhoneHelper.GetEventTrack("false_call_belravex_0", "IAP_BUY", "IAP_BUY", 1);
    }

    /// <summary>
    /// Only forwards any vip node and tracks whether a result node came back. It raises no events
    /// and does not touch V_GetGold.
    /// </summary>
    private void CheckBuyFalse_CallBack(string xml)
    {
        m_xmlDoc.LoadXml(xml);

        XmlNode Node = m_xmlDoc.SelectSingleNode("root/vip");
        if (Node != null)
        {
            m_ControlMgr.m_DBMgr.m_VipDB.VipInfo_CallBack(Node.OuterXml);
        }
        Node = m_xmlDoc.SelectSingleNode("root/result");
        if (Node != null)
        {
            m_ControlMgr.m_PhoneHelper.GetEventTrack("false_call_success", "IAP_BUY", "IAP_BUY", 1);
        }
        else
        {
            m_ControlMgr.m_PhoneHelper.GetEventTrack("false_call_false", "IAP_BUY", "IAP_BUY", 1);
        }
    }

    /// <summary>
    /// 与当前已记录钱数对比验证 扣钱n本购买是否成功
    /// </summary>
    public void F_CheckBuyIsSuccess(string PidId, string Json, string sign = "", int Desc = 0, bool IfDisConnect = true)
    {
        // Maps the numeric Desc to text in order: 1 gives FIRST, 8 gives GIFT, 4 gives EVENT, 5
        // gives SHOP, 33 gives MONTHLY, and any other value above 3 gives "ACTI" plus the number,
        // so 6 becomes "ACTI6". Values 0, 2 and 3 leave the text empty.
        string Descb = string.Empty;
        if (Desc == 1)
        {
            Descb = "FIRST";
        }
        else if (Desc == 8)
        {
            Descb = "GIFT";
        }
        else if (Desc == 4)
        {
            Descb = "EVENT";
        }
        else if (Desc == 5)
        {
            Descb = "SHOP";
        }
        else if (Desc == 33) Descb = "MONTHLY";
        else if (Desc > 3) Descb = "ACTI" + Desc.ToString("n0");
        Debug.Log("发送购买验证,json为:" + Json);
        NetManager.RequestCallbackStringTable Callback;
        // Desc 6 or 7 sends the reply to the diamond handler, which updates diamonds and props
        // instead of gold. Every other value goes to the coin handler.
        if (Desc == 6 || Desc == 7)//dia
        {
            Callback = new NetManager.RequestCallbackStringTable(CheckBuyDiam_CallBack);
        }
        else
        {
            Callback = new NetManager.RequestCallbackStringTable(CheckBuy_CallBack);
        }

        Hashtable hash = new Hashtable();
        hash.Add("status", "0");
        hash.Add("pay", Json);
        hash.Add("sign", sign);
        hash.Add("desc", Descb);
        hash.Add("pid", PidId);
        m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getPayVerify", hash, Callback);

        // The type 3 record stores the desc text in slot 3 and the product id in slot 4. This is
        // the reverse of the piggy and wheel records.
        if (IfDisConnect)
        {
            ReConnectTime = 0;
            m_ControlMgr.m_PhoneHelper.GetEventTrack("before_send_belravex_success", "GoogleBUY", "GoogleBUY", 1);
            SettingDB.PuchaseInfo info = new SettingDB.PuchaseInfo();
            info.PurchaseType = 3;
            info.PurchaseValue1 = Json;
            info.PurchaseValue2 = sign;
            info.PurchaseValue3 = Descb;
            info.PurchaseValue4 = PidId;
            m_ControlMgr.m_DBMgr.m_SettingDB.AddPurchase(info);
        }
        m_PidId = PidId;
        m_Json = Json;
        m_Sign = sign;
        // Stored as a number so a resend from either callback can call this method again and get
        // the same text mapping and the same callback choice.
        m_Int = Desc;
        m_Desc = Descb;
    }

    /// <summary>
    /// 再次验证
    /// </summary>
    public void F_CheckBuyIsSuccess2(string PidId, string Json, string sign = "", string Desc = "")
    {
        // A second verification that takes the desc as text. "ACTI6" and "ACTI7", the text
        // F_CheckBuyIsSuccess makes for 6 and 7, choose the second diamond handler. Any other text
        // chooses the second coin handler. There is no retry counter.
        Debug.Log("发送购买验证,json为:" + Json);
        NetManager.RequestCallbackStringTable Callback;
        if (Desc == "ACTI6" || Desc == "ACTI7")//dia
        {
            Callback = new NetManager.RequestCallbackStringTable(CheckBuyDiam_CallBack2);
        }
        else
        {
            Callback = new NetManager.RequestCallbackStringTable(CheckBuy_CallBack2);
        }

        Hashtable hash = new Hashtable();
        hash.Add("status", "0");
        hash.Add("pay", Json);
        hash.Add("sign", sign);
        hash.Add("desc", Desc);
        hash.Add("pid", PidId);
        m_Desc = Desc;
        m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getPayVerify", hash, Callback);
    }


    /// <summary>
    /// Handles the diamond second verification. It has no try, so a missing plg or diam attribute
    /// throws out of the callback. A repeat attribute returns after DeleteLastPurchase, before any
    /// balance change.
    /// </summary>
    private void CheckBuyDiam_CallBack2(string xml)
    {
        m_xmlDoc.LoadXml(xml);

        XmlNode Node = m_xmlDoc.SelectSingleNode("root/vip");
        if (Node != null)
        {
            m_ControlMgr.m_DBMgr.m_VipDB.VipInfo_CallBack(Node.OuterXml);
        }
        Debug.Log("购买回调：" + xml);
        Node = m_xmlDoc.SelectSingleNode("root/result");
        if (Node != null)
        {
            m_ControlMgr.m_DBMgr.m_SettingDB.DeleteLastPurchase();
            if (Node.Attributes["repeat"] != null)
            {
                m_ControlMgr.m_PhoneHelper.GetEventTrack("PurchaseErrrepeat", "PurchaseErr", "PurchaseErr", 1);
                return;
            }

            m_ControlMgr.m_PhoneHelper.GetEventTrack("PurchaseErrresult", "PurchaseErr", "PurchaseErr", 1);
            long nowMoney = long.Parse(Node.Attributes["plg"].Value);
            if (m_ControlMgr.m_DBMgr.m_LvDB.V_GetNowPoint != nowMoney)
            {
                // The difference is passed, not the server total. Local 4,200 with plg 5,000
                // passes 800.
                m_ControlMgr.m_DBMgr.m_LvDB.F_ChangePlayerPointOnly(nowMoney - m_ControlMgr.m_DBMgr.m_LvDB.V_GetNowPoint);
            }
            // Diamonds are set to the server total, not adjusted by a difference. The
            // PropCoinDiamEff event with "3" is raised only when the count actually changed.
            int curDiam = int.Parse(Node.Attributes["diam"].Value);
            if (m_ControlMgr.m_DBMgr.m_LvDB.V_GetNowDaim != curDiam)
            {
                m_ControlMgr.m_DBMgr.m_LvDB.F_SetPlayerDiam(curDiam);
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.PropCoinDiamEff, "3", null);
            }
            if (Node.Attributes["props"] != null)
            {
                if (Node.Attributes["props"].Value != string.Empty)
                {
                    // The props attribute is a comma list of id*count pairs. "7*2,9*5" calls
                    // F_SetmPropNum(7, 2) and then F_SetmPropNum(9, 5). A pair without "*" throws
                    // IndexOutOfRangeException on t[1].
                    foreach (string s in Node.Attributes["props"].Value.Split(','))
                    {
                        string[] t = s.Split('*');
                        m_ControlMgr.m_DBMgr.m_LvDB.F_SetmPropNum(int.Parse(t[0]), int.Parse(t[1]));
                    }
                }
            }
        }
    }

    /// <summary>
    /// Handles the coin second verification, with no try around it. It logs payments before the
    /// repeat check, adds gold when the point totals differ, and shows the ShopPayEnd alert on both
    /// isSuc outcomes. After that it checks achievements and raises PayOver. A repeat returns
    /// before the gold handling and without PayOver.
    /// </summary>
    private void CheckBuy_CallBack2(string xml)
    {
        m_xmlDoc.LoadXml(xml);

        XmlNode Node = m_xmlDoc.SelectSingleNode("root/vip");
        if (Node != null)
        {
            m_ControlMgr.m_DBMgr.m_VipDB.VipInfo_CallBack(Node.OuterXml);
        }
        Debug.Log("购买回调：" + xml);
        Node = m_xmlDoc.SelectSingleNode("root/result");
        if (Node != null)
        {
            int gindex = 0;
            if (m_ControlMgr.m_DBMgr.m_slotsDB.m_NowMission != null)
            {
                gindex = m_ControlMgr.m_DBMgr.m_slotsDB.m_NowMission.Id;
            }
            int index = 0;
            if (m_ControlMgr.m_DBMgr.m_VipDB.V_VipInfo.Lv > 0)
            {
                index = m_ControlMgr.m_DBMgr.m_VipDB.V_VipInfo.Lv;
            }
            else
            {
                index = 0;
            }
            m_ControlMgr.m_PhoneHelper.CallLogPayment(m_ControlMgr.m_DBMgr.m_LvDB.V_UserId, m_Json, m_Sign);
            //记录扣费
            m_ControlMgr.m_PhoneHelper.CallNormetiaAnalysislog("T0E", "U:" + m_ControlMgr.m_DBMgr.m_LvDB.V_UserId +
                "|L:" + 0 + "|M:" + 0 + "|G:" + gindex + "|S:" + m_Desc + "|I:" + m_PidId + "|L:" + m_ControlMgr.m_DBMgr.m_LvDB.V_Level +
                "|V:" + index + "|A:" + m_ControlMgr.m_DBMgr.m_LvDB.V_GetNowPoint + "|B:" + 0 + "|C:" + m_ControlMgr.m_DBMgr.m_MissionDB.UnLockMissionNum + "|D:" + 0);
            string price = "0";
            if (Node.Attributes["price"] != null)
            {
                price = Node.Attributes["price"].Value;
            }
            m_ControlMgr.m_PhoneHelper.CallafPurchase(price, m_PidId);

            m_ControlMgr.m_DBMgr.m_SettingDB.DeleteLastPurchase();
            if (Node.Attributes["repeat"] != null)
            {
                m_ControlMgr.m_PhoneHelper.GetEventTrack("PurchaseErrrepeat", "IAP_BUY", "IAP_BUY", 1);
                return;
            }

            // gold is parsed before plg. A reply missing plg still throws before any point change,
            // because both parses come before the comparison.
            V_GetGold = long.Parse(Node.Attributes["gold"].Value);
            long nowMoney = long.Parse(Node.Attributes["plg"].Value);
            if (m_ControlMgr.m_DBMgr.m_LvDB.V_GetNowPoint != nowMoney)
            {
                m_ControlMgr.m_DBMgr.m_LvDB.F_ChangePlayerPointOnly(V_GetGold);
            }
            gindex = 0;
            if (m_ControlMgr.m_DBMgr.m_slotsDB.m_NowMission != null)
            {
                gindex = m_ControlMgr.m_DBMgr.m_slotsDB.m_NowMission.Id;
            }
            m_ControlMgr.m_PhoneHelper.CallNormetiaAnalysislog("T0G", "U:" + m_ControlMgr.m_DBMgr.m_LvDB.V_UserId +
                "|M:" + 0 + "|G:" + gindex + "|E:0|I:" + 0 + "|C:" + V_GetGold + "|A:" + nowMoney + "|O:" + 0);
            nowMoney = int.Parse(Node.Attributes["isSuc"].Value);
            Debuger.Log("OnlyAddCoinAdmin1");
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.OnlyAddCoinAdmin, V_GetGold.ToString(), "true");
            // isSuc decides only whether the bonus fields are filled. The alert is shown in both
            // branches.
            if (nowMoney == 0)
            {
                V_VipBonus = long.Parse(Node.Attributes["vipbonus"].Value);
                V_FirstBuy = long.Parse(Node.Attributes["isFirst"].Value);
                if (V_FirstBuy > 0)
                {
                    V_NorGold = V_GetGold - V_FirstBuy; 
                }
                else
                {
                    V_NorGold = V_GetGold - V_VipBonus;
                }
                m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.ShopPayEnd);
            }
            else
            {
                m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.ShopPayEnd);
            }
            if (m_ControlMgr.m_DBMgr.m_VipDB.V_VipInfo.Lv >= 1)
            {
                m_ControlMgr.m_GoogleServerHelper.F_UnlockAchievement(GoogleServerHelper.EM_AchievementsId.VipLevel1);
            }
            if (m_ControlMgr.m_DBMgr.m_VipDB.V_VipInfo.Lv >= 10)
            {
                m_ControlMgr.m_GoogleServerHelper.F_UnlockAchievement(GoogleServerHelper.EM_AchievementsId.VipLevel10);
            }


            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.PayOver, null, null);
        }
    }

    /// <summary>
    /// 购买钻石接口
    /// </summary>
    private void CheckBuyDiam_CallBack(string xml)
    {
        // Handles the first-path diamond reply. The first empty reply resends through
        // F_CheckBuyIsSuccess with m_Int and tracks an exception. The second rebuilds the desc
        // text from m_Int and records a type 3 purchase. With m_Int 6, the checks for 1, 4, 5 and
        // 33 fail and the result is "ACTI6".
        if (xml == "<root></root>")//无法连接服务器
        {
            ReConnectTime++;
            if (ReConnectTime < 2)
            {
                F_CheckBuyIsSuccess(m_PidId, m_Json, m_Sign, m_Int, false);
                // The resend runs before this tracking call, and being a resend it passes
                // IfDisConnect false, so it adds no record of its own.
                m_ControlMgr.m_PhoneHelper.GetExceptionTrack("error_buy", false);
            }
            else if (ReConnectTime == 2)
            {
                string Desc = string.Empty;
                if (m_Int == 1)
                {
                    Desc = "FIRST";
                }
                else if (m_Int == 4)
                {
                    Desc = "EVENT";
                }
                else if (m_Int == 5)
                {
                    Desc = "SHOP";
                }
                else if (m_Int == 33) Desc = "MONTHLY";
                else if (m_Int > 3) Desc = "ACTI" + m_Int.ToString("n0");
                SettingDB.PuchaseInfo info = new SettingDB.PuchaseInfo();
                info.PurchaseType = 3;
                info.PurchaseValue1 = m_Json;
                info.PurchaseValue2 = m_Sign;
                info.PurchaseValue3 = Desc;
                info.PurchaseValue4 = m_PidId;
                m_ControlMgr.m_DBMgr.m_SettingDB.AddPurchase(info);
            }
            return;
        }
        // No try wraps the parse below, so a malformed reply or a missing plg or diam attribute
        // throws out of the callback after this event is tracked.
        m_ControlMgr.m_PhoneHelper.GetEventTrack("after_send_belravex_success", "GoogleBUY", "GoogleBUY", 1);
        m_xmlDoc.LoadXml(xml);
        XmlNode Node = m_xmlDoc.SelectSingleNode("root/vip");
        if (Node != null)
        {
            m_ControlMgr.m_DBMgr.m_VipDB.VipInfo_CallBack(Node.OuterXml);
        }
        Debug.Log("购买回调：" + xml);
        Node = m_xmlDoc.SelectSingleNode("root/result");
        if (Node != null)
        {
            // The pending fields, m_Int included, are cleared as soon as a result node is seen,
            // before the balances are updated.
            m_ControlMgr.m_PhoneHelper.F_SendChartboost(m_PidId, m_Json, m_Sign);
            ReConnectTime = 0;
            m_PidId = string.Empty;
            m_Json = string.Empty;
            m_Sign = string.Empty;
            m_Int = 0;
            m_Desc = string.Empty;
            long nowMoney = long.Parse(Node.Attributes["plg"].Value);
            if (m_ControlMgr.m_DBMgr.m_LvDB.V_GetNowPoint != nowMoney)
            {
                m_ControlMgr.m_DBMgr.m_LvDB.F_ChangePlayerPointOnly(nowMoney - m_ControlMgr.m_DBMgr.m_LvDB.V_GetNowPoint);
            }
            int curDiam = int.Parse(Node.Attributes["diam"].Value);
            if (m_ControlMgr.m_DBMgr.m_LvDB.V_GetNowDaim != curDiam)
            {
                m_ControlMgr.m_DBMgr.m_LvDB.F_SetPlayerDiam(curDiam);
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.PropCoinDiamEff, "3", null);
            }
            if (Node.Attributes["props"] != null)
            {
                if (Node.Attributes["props"].Value != string.Empty)
                {
                    foreach (string s in Node.Attributes["props"].Value.Split(','))
                    {
                        string[] t = s.Split('*');
                        m_ControlMgr.m_DBMgr.m_LvDB.F_SetmPropNum(int.Parse(t[0]), int.Parse(t[1]));
                    }
                }
            }
        }
    }


    /// <summary>
    /// 购买金币接口
    /// </summary>
    private void CheckBuy_CallBack(string xml)
    {
        // Handles coin verification replies for F_CheckBuyIsSuccess and for the Amazon and iOS
        // requests. On an empty reply it retries through F_CheckBuyIsSuccess using the stored
        // pending fields, and the second empty reply raises PayOver. Any other reply leads to
        // DeleteEndPurchase and is then parsed inside a try.
        if (xml == "<root></root>")//会连接2次
        {
            ReConnectTime++;
            if (ReConnectTime < 2)
            {
                F_CheckBuyIsSuccess(m_PidId, m_Json, m_Sign, m_Int, false);
                m_ControlMgr.m_PhoneHelper.GetEventTrack("call_belravex_again" + ReConnectTime, "IAP_BUY", "IAP_BUY", 1);
            }
            else if (ReConnectTime == 2)
            {
                m_ControlMgr.m_PhoneHelper.GetEventTrack("call_belravex_false", "IAP_BUY", "IAP_BUY", 1);
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.PayOver, null, null);
            }
            return;
        }
        m_ControlMgr.m_PhoneHelper.GetEventTrack("call_belravex_1", "IAP_BUY", "IAP_BUY", 1);
        m_ControlMgr.m_DBMgr.m_SettingDB.DeleteEndPurchase();
        m_xmlDoc.LoadXml(xml);
        try
        {
            XmlNode Node = m_xmlDoc.SelectSingleNode("root/vip");
            if (Node != null)
            {
                m_ControlMgr.m_DBMgr.m_VipDB.VipInfo_CallBack(Node.OuterXml);
            }
            Debug.Log("购买回调：" + xml);
            Node = m_xmlDoc.SelectSingleNode("root/result");
            if (Node != null)
            {
                int gindex = 0;
                if (m_ControlMgr.m_DBMgr.m_slotsDB.m_NowMission != null)
                {
                    gindex = m_ControlMgr.m_DBMgr.m_slotsDB.m_NowMission.Id;
                }
                int index = 0;
                if (m_ControlMgr.m_DBMgr.m_VipDB.V_VipInfo.Lv > 0)
                {
                    index = m_ControlMgr.m_DBMgr.m_VipDB.V_VipInfo.Lv;
                }
                else
                {
                    index = 0;
                }
                m_ControlMgr.m_PhoneHelper.CallLogPayment(m_ControlMgr.m_DBMgr.m_LvDB.V_UserId, m_Json, m_Sign);
                //记录扣费
                m_ControlMgr.m_PhoneHelper.CallNormetiaAnalysislog("T0E", "U:" + m_ControlMgr.m_DBMgr.m_LvDB.V_UserId +
                    "|L:" + 0 + "|M:" + 0 + "|G:" + gindex + "|S:" + m_Desc + "|I:" + m_PidId + "|L:" + m_ControlMgr.m_DBMgr.m_LvDB.V_Level +
                    "|V:" + index + "|A:" + m_ControlMgr.m_DBMgr.m_LvDB.V_GetNowPoint + "|B:" + 0 + "|C:" + m_ControlMgr.m_DBMgr.m_MissionDB.UnLockMissionNum + "|D:" + 0);
                string price = "0";
                if (Node.Attributes["price"] != null)
                {
                    price = Node.Attributes["price"].Value;
                }
                m_ControlMgr.m_PhoneHelper.CallafPurchase(price, m_PidId);
                m_ControlMgr.m_PhoneHelper.F_SendChartboost(m_PidId, m_Json, m_Sign);
                ReConnectTime = 0;
                m_PidId = string.Empty;
                m_Json = string.Empty;
                m_Sign = string.Empty;
                m_Int = 0;
                m_Desc = string.Empty;
                // gold is read before the pending fields matter again. They were already cleared
                // above, so a parse failure here cannot be retried.
                V_GetGold = long.Parse(Node.Attributes["gold"].Value);
                long nowMoney = long.Parse(Node.Attributes["plg"].Value);
                if (m_ControlMgr.m_DBMgr.m_LvDB.V_GetNowPoint != nowMoney)
                {
                    m_ControlMgr.m_DBMgr.m_LvDB.F_ChangePlayerPointOnly(V_GetGold);
                }
                Debuger.Log("OnlyAddCoinAdmin1");
                // OnlyAddCoinAdmin carries the gold amount as text with "true". It is raised
                // whether or not the local point total was changed just before.
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.OnlyAddCoinAdmin, V_GetGold.ToString(), "true");
                gindex = 0;
                if (m_ControlMgr.m_DBMgr.m_slotsDB.m_NowMission != null)
                {
                    gindex = m_ControlMgr.m_DBMgr.m_slotsDB.m_NowMission.Id;
                }
                m_ControlMgr.m_PhoneHelper.CallNormetiaAnalysislog("T0G", "U:" + m_ControlMgr.m_DBMgr.m_LvDB.V_UserId +
                    "|M:" + 0 + "|G:" + gindex + "|E:0|I:" + 0 + "|C:" + V_GetGold + "|A:" + nowMoney + "|O:" + 0);
                nowMoney = int.Parse(Node.Attributes["isSuc"].Value);
                if (nowMoney == 0)
                {
                    V_VipBonus = long.Parse(Node.Attributes["vipbonus"].Value);
                    V_FirstBuy = long.Parse(Node.Attributes["isFirst"].Value);
                    if (V_FirstBuy > 0)
                    {
                        V_NorGold = V_GetGold - V_FirstBuy; 
                    }
                    else
                    {
                        V_NorGold = V_GetGold - V_VipBonus;
                    }
                    // This is the only callback that passes "Success" or "False" with CheckPay.
                    // The others pass null.
                    m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.CheckPay, "Success", null);
                    m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.ShopPayEnd);
                    m_ControlMgr.m_PhoneHelper.GetEventTrack("alert_success", "IAP_BUY", "IAP_BUY", 1);
                }
                else
                {
                    m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.CheckPay, "False", null);
                    m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.ShopPayEnd);
                    m_ControlMgr.m_PhoneHelper.GetEventTrack("alert_false", "IAP_BUY", "IAP_BUY", 1);
                }



                if (m_ControlMgr.m_DBMgr.m_VipDB.V_VipInfo.Lv >= 1)
                {
                    m_ControlMgr.m_GoogleServerHelper.F_UnlockAchievement(GoogleServerHelper.EM_AchievementsId.VipLevel1);
                }
                if (m_ControlMgr.m_DBMgr.m_VipDB.V_VipInfo.Lv >= 10)
                {
                    m_ControlMgr.m_GoogleServerHelper.F_UnlockAchievement(GoogleServerHelper.EM_AchievementsId.VipLevel10);
                }
            }
            // Raised after a result is handled and also when none was found. A throw inside the
            // try skips it.
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.PayOver, null, null);
        }
        catch
        {
            m_ControlMgr.m_PhoneHelper.GetEventTrack("handle_response_false", "IAP_BUY", "IAP_BUY", 1);
        }
    }

    /// <summary>
    /// 亚马逊向支付服务器验证
    /// </summary>
    public void F_CheckBuyAmazonIsSuccess(string token, string userid, string sku)
    {
        // An exception from the FB.AppEvents call is swallowed, so the verification post below
        // still goes out.
        try { FB.AppEvents.LogEvent("purchase_success"); }
        catch (System.Exception) { }
        // Amazon replies go to the same coin handler as F_CheckBuyIsSuccess. This method does not
        // set the pending fields or reset ReConnectTime.
        NetManager.RequestCallbackStringTable Callback = new NetManager.RequestCallbackStringTable(CheckBuy_CallBack);

        Hashtable hash = new Hashtable();
        hash.Add("token", token);
        hash.Add("userid", userid);
        hash.Add("pid", sku);
        // payid is V_ShopInfoId, the id from the last payinfo node. It is empty until a shop reply
        // has been parsed.
        hash.Add("payid", V_ShopInfoId);
        m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getAmazonPayVerify", hash, Callback);
    }

    /// <summary>
    /// IOS向支付服务器验证
    /// </summary>
    public void F_CheckBuyIosIsSuccess(string token, string pid)
    {
        // Sends the receipt and product id with the same payid as the Amazon path, and uses the
        // shared coin handler.
        NetManager.RequestCallbackStringTable Callback = new NetManager.RequestCallbackStringTable(CheckBuy_CallBack);

        Hashtable hash = new Hashtable();
        hash.Add("receipt", token);
        hash.Add("pid", pid);
        hash.Add("payid", V_ShopInfoId);
        m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getIOSPayVerify", hash, Callback);
    }

    /// <summary>
    /// 砖石购买道具
    /// </summary>
    public void F_CheckBuyProp(int pid ,int id)
    {
        // Asks the server to spend diamonds on a prop. pid goes out under the prop key and id
        // under the item key, and the reply goes to CheckBuyProp_CallBack.
        NetManager.RequestCallbackStringTable Callback = new NetManager.RequestCallbackStringTable(CheckBuyProp_CallBack);

        Hashtable hash = new Hashtable();
        hash.Add("prop", pid.ToString());
        hash.Add("item",id.ToString());
        m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getDiamPurchase", hash, Callback);
    }

    /// <summary>
    /// On a result node, sets diamonds to the server total, raises an effect event for prop ids
    /// 1001 and 1002 only, stores the prop count and raises GetBuyPropResult with "0". Without a
    /// result node it raises GetBuyPropResult with "1". There is no try, so a missing attribute
    /// throws.
    /// </summary>
    private void CheckBuyProp_CallBack(string xml)
    {
        m_xmlDoc.LoadXml(xml);
        XmlNode Node = m_xmlDoc.SelectSingleNode("root/result");
        if (Node != null)
        {
            Debuger.Log("成功");
            int curDiam = int.Parse(Node.Attributes["diam"].Value);
            if (curDiam != m_ControlMgr.m_DBMgr.m_LvDB.V_GetNowDaim)
            {
                m_ControlMgr.m_DBMgr.m_LvDB.F_SetPlayerDiam(curDiam);
            }
            int propid = int.Parse(Node.Attributes["prop"].Value);
            if (propid == 1001)
            {
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.PropCoinDiamEff, "5", null);
            }
            else if (propid == 1002)
            {
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.PropCoinDiamEff, "4", null);
            }
            int num = int.Parse(Node.Attributes["num"].Value);
            // The server's num is passed straight to F_SetmPropNum. Compare the props list in the
            // diamond callbacks, which passes each pair's count the same way.
            m_ControlMgr.m_DBMgr.m_LvDB.F_SetmPropNum(propid, num);
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.GetBuyPropResult, "0", null);
        }
        else
        {
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.GetBuyPropResult, "1", null);
        }
    }

}
