/*
 * Sends the game's HTTP requests to the server and turns error replies into alerts.
 * F_PostInfoGetResult numbers each POST and queues it, and StartQueue starts the next one only
 * while PostQueueIdle is set, so queued requests run one at a time in call order. PostInfo frees
 * that flag and restarts the queue when a request ends. It posts the parameters as a form, waits
 * through IsNetTimeOut, checks the reply with checkErrXml and passes the text to the callback,
 * with "<root></root>" standing for failure. HandleErrInfo maps error ids to alerts, and the
 * not-enough-coins path reads its choices from SettingDB into fields that the alert callbacks use
 * later.
 */
using System;
using System.Collections;
using System.Xml;
using System.Collections.Generic;
using UnityEngine;

namespace NetManager
{
    public class WebHelper : ViewBase
    {
        #region 静态变量
        // 服务器地址
        private string m_ServerAdd = "http://game.example/slot/";
            
        // 超时时间
        private long m_TimeOutWait = 210 * 1000 * 1000;
        // 重新连接网络时间
        private long m_TimeOutReload = 500 * 1000 * 1000;

        // 超时计数器
        int m_TimeOutCount = 0;
        // 超时连接最大数量
        int m_TryMaxCount = 0;

        /// <summary>
        /// Replaces the base address. PostInfo's url is this value followed directly by the action
        /// name, so the base must end with '/' for a name such as "spin" to become the last path
        /// segment.
        /// </summary>
        public string V_WebUrl
        {
            set
            {
                m_ServerAdd = value;
            }
        }
        #endregion
        string m_SendCoinStr = string.Empty;
        public string V_SendCoinStr
        { 
            get 
            {
                return m_SendCoinStr;
            } 
            set
            {
                m_SendCoinStr = value;
            }
        }

        /// <summary>
        /// These are cached from SettingDB whenever a not-enough-coins reply (error 20001) or
        /// MoneyNotEnoughEvent arrives: the id passed to NotEnoughCoinsBox, the EM_NotEnoughType
        /// choice as an int, and whether an ad offer comes first. HandleErrInfo and the alert
        /// callbacks read them later.
        /// </summary>
        int m_notEnoughId;
        public int m_ifShop;
        bool m_IfAd;

        /// <summary>
        /// Write-only flag, cleared by RetryNetQuest once a request has run past the reload limit.
        /// </summary>
        public bool V_IfDisconnect
        {
            set
            {
                m_IfDisconnect = value;
            }
        }
        bool m_IfDisconnect = false;

        /// <summary>
        /// 添加到队列
        /// </summary>
        /// <param name="ActionName"></param>
        /// <param name="Parameter"></param>
        /// <param name="callBackFun"></param>
        /// <param name="NetLostAlert"></param>
        /// <param name="index">index</param>
        public void AddPostQueue(string ActionName, Hashtable Parameter, RequestCallbackStringTable callBackFun, bool NetLostAlert, int index)
        {
            // Wraps the request for ScanQueue to replay later. This only enqueues it, and
            // StartQueue must run for it to be sent.
            PostQueueInfo pqi = new PostQueueInfo();
            pqi.ActionName = ActionName;
            pqi.Parameter = Parameter;
            pqi.callBackFun = callBackFun;
            pqi.NetLostAlert = NetLostAlert;
            pqi.index = index;
            ListQueue.Enqueue(pqi);
        }

        /// <summary>
        /// FIFO of pending POSTs, served in call order.
        /// </summary>
        public Queue<PostQueueInfo> ListQueue = new Queue<PostQueueInfo>();
        /// <summary>
        /// False from the moment StartQueue hands a request to PostInfo until PostInfo finishes
        /// that request.
        /// </summary>
        private bool PostQueueIdle = true;

        private void ScanQueue()
        {
            // Callers check Count first, because Dequeue on an empty queue throws.
            PostQueueInfo pqi = ListQueue.Dequeue();
            F_PostInfoToUrlGetResult(m_ServerAdd, pqi.ActionName, pqi.Parameter, pqi.callBackFun, pqi.NetLostAlert, pqi.index);
        }

        private void StartQueue()
        {
            // While a request is running the flag stays false, so a new call only queues; the
            // finished request restarts the queue itself.
            if (!PostQueueIdle) return;
            if (ListQueue.Count > 0)
            {
                try
                {
                    // Cleared before ScanQueue, so no other StartQueue call can dequeue while this
                    // request runs.
                    PostQueueIdle = false;
                    ScanQueue();
                }
                catch (System.Exception err)
                {
                    UnityEngine.Debug.LogError("执行队列出错了：" + err.Message);
                }           
            }
        }

        public void F_PostInfoGetResultFirst(string ActionName, Hashtable Parameter, RequestCallbackStringTable callBackFun, bool NetLostAlert = false)
        {
            // Skips the queue: the request runs at once, next to any queued one, with index 0 so
            // it never touches PostQueueIdle. ActionName is passed as the whole url, without the
            // base address.
            StartCoroutine(PostInfo(ActionName, Parameter, callBackFun, NetLostAlert));
        }

        /// <summary>
        /// A running sequence number given to each queued request, used in log lines to match sends
        /// with replies. PostInfo frees the queue only for these; index 0 is a request sent past it.
        /// </summary>
        int i = 0;
        public void F_PostInfoGetResult(string ActionName, Hashtable Parameter, RequestCallbackStringTable callBackFun, bool NetLostAlert = false)
        {
            // While a request is pending, this only writes a log line for two action names; the
            // request is still queued below.
            if (ListQueue.Count > 0 || !PostQueueIdle)
            {
                if (!NetLostAlert)
                {
                    if (ActionName == "spinr" || ActionName == "getSlotDynamicInfo")
                    {
                        UnityEngine.Debug.LogError("************队列中还有链接,跳过本接口：" + ActionName + "**************");
                    }
                }
            }
            // Numbering starts at 1, so every queued request has index > 0 and frees the queue
            // when done.
            i++;
            AddPostQueue(ActionName, Parameter, callBackFun, NetLostAlert, i);
            StartQueue();
        }

        public void F_PostInfoToUrlGetResult(string url, string ActionName, Hashtable Parameter, RequestCallbackStringTable callBackFun, bool NetLostAlert,int index)
        {
            // Builds the address as m_ServerAdd + ActionName and runs PostInfo with the queue
            // index.
            StartCoroutine(PostInfo(m_ServerAdd + ActionName, Parameter, callBackFun, NetLostAlert,index));
        }

		/// <summary>
		/// For these action names the callback still gets replies that carry an error, and network
		/// failures end without an alert.
		/// </summary>
		static string[] ignoreArray = new string[]{
			"getAmazonPayVerify",
			"getPiggyPay",
			"tourSpinPay",
			"getMegaSpinPay",
			"getPayVerify",
			"spin"
		};
		/// <summary>
		/// Set from ignoreArray at the start of each PostInfo run.
		/// </summary>
		bool enableIgnore;
        /// <summary>
        /// The queue's worker coroutine. Every path that finishes a queued request must set
        /// PostQueueIdle and call StartQueue, or the queue stalls.
        /// </summary>
        private IEnumerator PostInfo(string url, Hashtable Parameter, RequestCallbackStringTable callBackFun, bool NetLostAlert, int index=0)
        {
			enableIgnore = false;
			// Compares the text after the last '/'. A url ending in "/getPayVerify" gives
			// "getPayVerify". A bare action name with no '/' is compared whole, because
			// LastIndexOf returns -1.
			if(Array.IndexOf(ignoreArray, url.Substring(url.LastIndexOf('/') + 1)) >= 0) {
				enableIgnore = true;
			}
            WWWForm Form = new WWWForm();
            if (Parameter != null)
            {
                foreach (DictionaryEntry entry in Parameter)
                {
                    // Each key and value is sent as its ToString text.
                    Form.AddField(entry.Key.ToString(), entry.Value.ToString());
                }
            }

            WWW GetUrl = new WWW(url, Form);
            // DateTime ticks are 100 ns, so elapsed ticks / 10000 in the logs are milliseconds.
            long starttime = System.DateTime.Now.Ticks;
            Debuger.LogWarning(url + " 参数 = "+ Parameter + "Url=" + GetUrl.url + " index = " + index);
            // Waits until the request finishes or the timeout fires. On timeout the callback
            // receives "<root></root>" and is dropped, so the later reply does not reach it again.
            yield return StartCoroutine(IsNetTimeOut(GetUrl, starttime, callBackFun == null ? null : (RequestCallbackStringTable)(xml => { callBackFun.Invoke(xml); callBackFun = null; }), NetLostAlert));

            if (GetUrl.error == null)
            {
                string str = GetUrl.text;

				Debuger.Log(index + "Ticks=" + (System.DateTime.Now.Ticks - starttime) / 10000 + "Url=" + url + "Received = " + str);

                // checkErrXml has already handled an error node or unreadable XML. Listed actions
                // go on to pass the reply to the callback; others stop here after freeing the
                // queue.
                if (checkErrXml(str,url, NetLostAlert))
                {
                	if (index > 0) PostQueueIdle = true;
                	StartQueue();
					if (!enableIgnore) {
						yield break;
					}
                }
                // Exceptions from the callback are swallowed so the queue still advances. If the
                // timeout wrapper already cleared callBackFun, the Invoke on null is caught here
                // as well.
                try
                {
                    callBackFun.Invoke(str);
                }
                catch { }
                callBackFun = null;

                // Only queued requests (index > 0) own the idle flag. Index 0 requests from
                // F_PostInfoGetResultFirst leave it alone.
                if (index > 0) PostQueueIdle = true;
                StartQueue();
            }
            else
            {
                // Listed actions only log the failure and end here, with no alert and no callback.
                if (enableIgnore) {
					UnityEngine.Debug.LogWarning(index + "Ticks=" + (System.DateTime.Now.Ticks - starttime) / 10000 + "===网络请求被拦截，url为：" + GetUrl.url + "\n错误信息为：" + GetUrl.error);
					yield break;
				}
                // The empty val lets HandleErrInfo raise the lost-connection alert. The callback
                // then gets the empty root that stands for failure.
                HandleErrInfo((int)EM_ErrType.NetConnectLost, string.Empty);
                try
                {
                callBackFun.Invoke("<root></root>");
                }catch{}
                callBackFun = null;

                if (index > 0) PostQueueIdle = true;
                StartQueue();
            }
        }

        public void F_PostInfoGetResultByUrl(string Url, Hashtable Parameter, RequestCallbackStringTable callBackFun)
        {
            // Builds a GET query: the first entry adds '?' and each later one '&'. For example
            // {a=1, b=2} gives Url?a=1&b=2, in the Hashtable's enumeration order, with keys and
            // values as their ToString text.
            if (Parameter != null)
            {
                bool bFirst = true;
                foreach (DictionaryEntry entry in Parameter)
                {
                    if (bFirst)
                    {
                        bFirst = false;
                        Url += "?";
                    }
                    else
                    {
                        Url += "&";

                    }
                    Url += entry.Key.ToString() + "=" + entry.Value.ToString();
                }
            }
            Debuger.Log(Url);
            StartCoroutine(GetInfo(Url, callBackFun));

        }

        private IEnumerator GetInfo(string url, RequestCallbackStringTable callBackFun)
        {

            WWW GetUrl = new WWW(url);
            long starttime = System.DateTime.Now.Ticks;

            // The callback is passed in directly, so after a timeout IsNetTimeOut has already
            // given it "<root></root>" before the code below runs.
            yield return StartCoroutine(IsNetTimeOut(GetUrl, starttime, callBackFun));

            if (GetUrl.error == null)
            {
                callBackFun.Invoke(GetUrl.text);
            }
            else
            {
                Debuger.LogError("请求发生网络错误，url为：" + url + "\n错误信息为：" + GetUrl.error);
                HandleErrInfo((int)EM_ErrType.NetConnectLost, string.Empty);
                if (callBackFun != null)
                {
                    callBackFun.Invoke("<root></root>");
                }
            }
        }

        /// <summary>
        /// 检查网络消息是否错误
        /// </summary>
        /// <param name="xml"></param>
        /// <param name="NetLostAlert"></param>
        /// <returns></returns>
        private bool checkErrXml(string xml, string url, bool NetLostAlert)
        {
            // Returns true when the reply holds a root/error node or cannot be handled, and false
            // only for a readable reply without one. PostInfo uses true to stop before the
            // callback.
            XmlDocument NetXml = new XmlDocument();
            // With no resolver, LoadXml fetches no external DTDs or entities.
            NetXml.XmlResolver = null;
            try
            {
                NetXml.LoadXml(xml);
                XmlNode ErrXml = NetXml.SelectSingleNode("root/error");

                if (ErrXml != null)
                {
                    // A missing id attribute or non-numeric id throws and lands in the catch, as
                    // does any exception from HandleErrInfo below.
                    int Errid = int.Parse(ErrXml.Attributes["id"].Value);

                    string ErrMsg = string.Empty;
                    if (ErrXml.Attributes["msg"] != null)
                    {
                        ErrMsg = ErrXml.Attributes["msg"].Value;
                    }

                    // For error 20001 the whole reply goes to SettingDB, and the results are
                    // cached before HandleErrInfo reads them.
                    if (Errid == (int)EM_ErrType.MontyNotEnought)
                    {
                        m_ControlMgr.m_DBMgr.m_SettingDB.NotEnoughCoinsInfo_CallBack(xml);
                        m_notEnoughId = m_ControlMgr.m_DBMgr.m_SettingDB.V_NotEnoughCoinId;
                        m_ifShop = m_ControlMgr.m_DBMgr.m_SettingDB.V_IfShopFirst;
                        m_IfAd = m_ControlMgr.m_DBMgr.m_SettingDB.V_IfAd;
                    }

                    HandleErrInfo(Errid, ErrMsg);

                    return true;
                }
              
            }
            catch (Exception err)
            {
                // Unparsable text from the hard-coded loading url becomes NetConnectAgain; from
                // any other url it becomes NetConnectLost. Either happens only when NetLostAlert
                // is set. The loading case is also sent as a tracking event with the message and
                // the raw text.
                if (url == "http://203.0.113.10/slot/loading2")
                {
                     if (NetLostAlert)
                         HandleErrInfo((int)EM_ErrType.NetConnectAgain, string.Empty);
                }
                else if(NetLostAlert)
				     HandleErrInfo((int)EM_ErrType.NetConnectLost, string.Empty);

                if (url == "http://203.0.113.10/slot/loading2")
                {                    
                    m_ControlMgr.m_PhoneHelper.GetEventTrack(err.Message + ":" + xml, "XmlBug", "LoadErr", 1);
                }

				UnityEngine.Debug.LogError("网络解析发生错误，错误信息为：" + err.Message +
                                "收到网络消息，内容是：" + xml);
                // Unreadable replies count as errors, so PostInfo treats them like an error node.
                return true;
            }
            return false;
        }

        /// <summary>
        /// 处理错误消息
        /// </summary>
        /// <param name="errId"></param>
        /// <param name="val"></param>
        private void HandleErrInfo(int errId, string val)
        {
            // val is the error's msg text. Ids not listed here show nothing.
            switch (errId)
            {
                case (int)EM_ErrType.MontyNotEnought:                    
                    // For 20001, msg holds the player's coin total, parsed as long and stored. A
                    // non-numeric msg throws back into checkErrXml's catch.
                    long nowNum = long.Parse(val);
                    m_ControlMgr.m_DBMgr.m_LvDB.F_SetPlayerPoint(nowNum);

                    // The ad route needs both the cached flag and CheckAd(true). With a rebate
                    // string set it shows the ad text box; otherwise it shows the coins box, whose
                    // callback CallBack_GoldNotEnoughAD2 offers the ad box after Cancel.
                    if (m_IfAd && m_ControlMgr.m_PhoneHelper.CheckAd(true))                    
                    {
                     
                        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_ifRebate != string.Empty)
                        {
                            m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.MoneyNotEnoughAd, "0");
                        }                        
                        else
                            m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.NotEnoughCoinsBox, m_notEnoughId.ToString(),gameObject, "CallBack_GoldNotEnoughAD2");
                    }
                    else
                    {
                        // Values of m_ifShop outside 0-2 match no case, and nothing is shown.
                        switch ((EM_NotEnoughType)m_ifShop)
                        {
                            case EM_NotEnoughType.ShopAndActive:
                                m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.ShopNew2, "1", gameObject, string.Empty);
                                break;
                            case EM_NotEnoughType.OnlyActive:
                                m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.NotEnoughCoinsBox, m_notEnoughId.ToString());
                                break;
                            case EM_NotEnoughType.OnlyShop:
                                m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.ShopNew2, "1");
                                break;
                        }
                    }                    
                    break;
                // Both ids show the generic error alert with the id as its parameter.
                case (int)EM_ErrType.GameIsPlayed:
                    m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.GameSysErr, errId.ToString());
                    break;
                case (int)EM_ErrType.HadGetReward:
                    m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.GameSysErr, errId.ToString());
                    break;
                case (int)EM_ErrType.NetConnectLost:
                    // With m_TryMaxCount at 0, the first lost connection already meets the limit,
                    // so each one with an empty val shows the alert. A non-empty val is only
                    // counted.
                    m_TimeOutCount++;

                    if (m_TimeOutCount >= m_TryMaxCount && val == string.Empty)
                    {
                        m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.GameSysErr, errId.ToString());
                    }
                    break;
                case (int)EM_ErrType.NetConnectAgain:
                    // Shown only for an empty val, which is what checkErrXml passes.
                    if (val == string.Empty)
                    {
                        m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.GameSysErr, errId.ToString());
                    }
                    break;
            }
        }

        /// <summary>
        /// 重新连接
        /// </summary>
        private void RetryNetQuest()
        {
            // Only clears the disconnect flag; the request is not sent again.
            if (m_IfDisconnect)
            {
                m_IfDisconnect = false;
            }
        }

        /// <summary>
        /// 是否超时
        /// </summary>
        /// <param name="NetRequest"></param>
        /// <param name="startTime"></param>
        /// <param name="callBackFun"></param>
        /// <returns></returns>
        private IEnumerator IsNetTimeOut2(WWW NetRequest, long startTime, RequestCallbackStringTable callBackFun, bool NetLostAlert = true)
        {
            // Like IsNetTimeOut, but it polls once a second and, on timeout, ends with yield break
            // without waiting for the request. Setting callBackFun to null clears only its own
            // copy.
            while (!NetRequest.isDone)
            {
                yield return new WaitForSeconds(1);

                if (System.DateTime.Now.Ticks - startTime >= m_TimeOutWait)
                {
                    if (System.DateTime.Now.Ticks - startTime < m_TimeOutReload)
                    {
                        if (NetLostAlert)
                            HandleErrInfo((int)EM_ErrType.NetConnectLost, string.Empty);
                        if (callBackFun != null)
                        {
                            callBackFun.Invoke("<root></root>");
                            callBackFun = null;
                        }

                        yield break;
                    }
                }
                if (System.DateTime.Now.Ticks - startTime >= m_TimeOutReload)
                {
                    RetryNetQuest();
                }
            }
            yield return NetRequest;
        }

        private IEnumerator IsNetTimeOut(WWW NetRequest, long startTime, RequestCallbackStringTable callBackFun, bool NetLostAlert = true)
        {
            while (!NetRequest.isDone)
            {
				yield return new WaitForSeconds(0.5f);

                // m_TimeOutWait is 210,000,000 ticks (21 s) and m_TimeOutReload is 500,000,000
                // ticks (50 s). The timeout fires at the first 0.5 s poll that finds 21 s passed
                // but not yet 50 s.
                if (System.DateTime.Now.Ticks - startTime >= m_TimeOutWait)
                {
                    if (System.DateTime.Now.Ticks - startTime < m_TimeOutReload)
                    {
                        if (NetLostAlert)
                            HandleErrInfo((int)EM_ErrType.NetConnectLost, string.Empty);
                        UnityEngine.Debug.LogError("网络超时" + NetRequest.url);
                        if (callBackFun != null)
                        {
                            // PostInfo's callback drops itself here, so the real or failure reply
                            // that comes later does not reach it a second time.
                            callBackFun.Invoke("<root></root>");
                        }
                        // break leaves only the loop. The yield on the WWW below still waits for
                        // the request to finish, so PostInfo resumes only then and the queue stays
                        // busy until that point.
                        break;
                    }
                }
                // Reached only when no poll landed between the two limits, meaning elapsed time
                // jumped past 50 s.
                if (System.DateTime.Now.Ticks - startTime >= m_TimeOutReload)
                {
                    RetryNetQuest();
                }
            }
            yield return NetRequest;
        }

        public void MoneyNotEnoughEvent(string xml)
        {
            // Entry point for a not-enough-coins event outside the error path. It caches the same
            // values as checkErrXml, then calls EndMoneyNotEnoughEvent.
            m_ControlMgr.m_DBMgr.m_SettingDB.NotEnoughCoinsInfo_CallBack(xml);
            m_notEnoughId = m_ControlMgr.m_DBMgr.m_SettingDB.V_NotEnoughCoinId;
            m_ifShop = m_ControlMgr.m_DBMgr.m_SettingDB.V_IfShopFirst;
            m_IfAd = m_ControlMgr.m_DBMgr.m_SettingDB.V_IfAd;
            EndMoneyNotEnoughEvent();
        }

        void EndMoneyNotEnoughEvent()
        {
            // Here the cached ad flag alone decides, without CheckAd. After Cancel, the ad box's
            // callback falls back to the shop choice.
            if (m_IfAd)
            {
                m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.MoneyNotEnoughAd, "0", gameObject, "CallBack_GoldNotEnoughAD");
            }
            else
            {
                switch ((EM_NotEnoughType)m_ifShop)
                {
                    case EM_NotEnoughType.ShopAndActive:
                        // ShopAndActive opens the shop first and, through CallBack_GoldNotEnough,
                        // the coins box after it.
                        m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.ShopNew2, "1", gameObject, "CallBack_GoldNotEnough");
                        break;
                    case EM_NotEnoughType.OnlyActive:
                        m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.NotEnoughCoinsBox, m_notEnoughId.ToString());
                        break;
                    case EM_NotEnoughType.OnlyShop:
                        m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.ShopNew2, "1");
                        break;
                }
            }
        }

        void CallBack_GoldNotEnough()
        {
            // Shows the coins box whatever the shop alert returned.
            m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.NotEnoughCoinsBox, m_notEnoughId.ToString());
        }

        void CallBack_GoldNotEnoughAD2()
        {
            // Cancel (EM_AlertRetVal 1) on the coins box leads to the ad box; any other result
            // ends the chain.
            if (m_ControlMgr.m_AlertMgr.V_getLastAlertRetVal == EM_AlertRetVal.Cancel)
            {
                m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.MoneyNotEnoughAd, "0");
            }
        }

        void CallBack_GoldNotEnoughAD()
        {
            // After the ad box is cancelled, falls back to the same m_ifShop choice as
            // EndMoneyNotEnoughEvent's non-ad branch.
            if (m_ControlMgr.m_AlertMgr.V_getLastAlertRetVal == EM_AlertRetVal.Cancel)
            {
                switch ((EM_NotEnoughType)m_ifShop)
                {
                    case EM_NotEnoughType.ShopAndActive:
                        m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.ShopNew2, "1", gameObject, "CallBack_GoldNotEnough");
                        break;
                    case EM_NotEnoughType.OnlyActive:
                        m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.NotEnoughCoinsBox, m_notEnoughId.ToString());
                        break;
                    case EM_NotEnoughType.OnlyShop:
                        m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.ShopNew2, "1");
                        break;
                }
            }
        }
    }
}
