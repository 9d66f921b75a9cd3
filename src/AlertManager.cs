/*
 * Queues modal alert popups and shows single tip popups, drawing them under a popup panel that is
 * parented to the scene object named "Camera". Callers add an alert request with F_ShowAlert,
 * either by enum style (the prefab is loaded from Resources under "AllAlert/") or by prefab, or
 * delay one with F_WaitForShowAlert. Update shows the head of the queue only when no alert is open
 * and no delayed request is pending. A button press comes back through F_SetAlertRetVal, which
 * either forwards a named message to the head's callback object or calls F_AfterSetAlertRetVal at
 * once; F_AfterSetAlertRetVal sends the head's AlertFun with the result, dequeues the head and
 * unblocks the queue. Each scene load rebuilds the panel and discards everything queued.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AlertManager : ViewBase, EventHandler {
    /// <summary>
    /// 弹出询问框的预制件
    /// </summary>
    public GameObject Alert_PopPanel;
    /// <summary>
    /// 会使用到的框都在这里做一个引用，最直接的访问方法
    /// </summary>
    public GameObject[] Alert_OftenUse;
    /// <summary>
    /// Alert_OftenUse is indexed by the EM_AlertStyle value and Tips_OftenUse by the EM_TipsStyle
    /// value, so each array must have a slot for every enum value used.
    /// </summary>
    public GameObject[] Tips_OftenUse;

    #region AlertInfomation
    /// <summary>
    /// One queued alert request; entry 0 of m_ShowAlertList is the alert on screen, or the next one
    /// to show.
    /// </summary>
    class AlertInfo {
        /// <summary>
        /// 弹窗预制件
        /// </summary>
        public GameObject AlertObj;
        /// <summary>
        /// 调用该弹窗的物体对象，主要用户获取按下按钮以后的回调
        /// </summary>
        public GameObject AlertCallBack;
        /// <summary>
        /// 传入的参数，根据每个窗口不同需求说明文件中对应说明
        /// </summary>
        public string AlertParame = string.Empty;
        /// <summary>
        /// 弹窗所对应的各个回调函数，主要是区分按下按钮之后不同的处理
        /// </summary>
        public string AlertFun = string.Empty;
        /// <summary>
        /// 弹窗是否有背景
        /// </summary>
        public bool IfBackGround = true;
    }
    /// <summary>
    /// Style of the latest F_ShowAlert(style) call rather than of the alert on screen; the prefab
    /// overload uses it to pick which cache slot to clear.
    /// </summary>
    private EM_AlertStyle m_ShowAlertStyle;
    private EM_AlertRetVal m_ReturnVal;
    private string m_alertRetStr;
    #endregion

    #region tips
    /// <summary>
    /// Set by F_ShowPopTipsWindow and consumed on the next Update, so several calls in one frame
    /// build only the last tip.
    /// </summary>
    private bool m_IsShowTips;
    private EM_TipsStyle m_TipsStyleTmp;
    private int m_tipsPosXTmp;
    private int m_tipsPosYTmp;
    private int m_TipsPosZTmp;
    private string m_tipsParTmp = string.Empty;
    #endregion

    #region PlayChangeAnim
    public GameObject Pre_ChangeScenceAnim;
    #endregion




    /// <summary>
    /// True while an alert view is up; while it is set, Update shows no further queued alert.
    /// </summary>
    private bool m_IsShowAlert;
    /// <summary>
    /// Lets F_SetAlertRetVal forward a named callback only once until F_AfterSetAlertRetVal resets
    /// it.
    /// </summary>
    private bool m_IsLevelUpOrRace;

    private GameObject m_ScenceRoot;
    private List<AlertInfo> m_ShowAlertList = new List<AlertInfo>();//显示特殊弹窗信息的队列，当弹窗信息被使用之后，将会从队列中移除
    private GameObject m_AlertCamera;
    private GameObject m_alertView;
    private UISprite m_AlertBtnImg;
    private GameObject m_TipView;
    /// <summary>
    /// True from F_WaitForShowAlert until the delayed request is submitted; the whole queue is held
    /// while it is set.
    /// </summary>
    private bool HasWaitAlert = false;


    void Start () {
        FindUIRootGameObj();
    }

    void Update () {
        if (m_ShowAlertList.Count > 0 && !m_IsShowAlert && !HasWaitAlert) {
            ShowAlertInUpdate();
        }
        if (m_IsShowTips) {
            // Cleared before building, so each request builds one tip.
            m_IsShowTips = false;
            ShowTipsInUpdate();
        }
    }

    #region EventHandler IMPLEMENT
    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2) {
        
    }
    #endregion


    /// <summary>
    /// A new scene needs a new panel, and no queued alert or pending web request from the previous
    /// scene is carried over.
    /// </summary>
    void OnLevelWasLoaded(int level) {
        FindUIRootGameObj();
        m_IsShowAlert = false;
        m_ShowAlertList.Clear();
        HasWaitAlert = false;
        m_ControlMgr.m_WebHelper.ListQueue.Clear();
    }
    //寻找当前场景根节点，并创建显示窗口预制件
    private void FindUIRootGameObj() {
        // The root is looked up by name; if it is missing, no panel is created.
        m_ScenceRoot = GameObject.Find("Camera"); 
        if (m_ScenceRoot) {
            CreatCamera();
        } else {
            Debug.LogError("没有找到当前场景的根Camera，无法创建弹出框预制件");
        }
    }

    private void CreatCamera() {
        // The panel sits under the scene root at local z -300 and stays inactive until an alert is
        // shown.
        m_AlertCamera = (GameObject)Instantiate(Alert_PopPanel);
        m_AlertCamera.name = "alertCamera";
        m_AlertCamera.transform.parent = m_ScenceRoot.transform;
        m_AlertCamera.transform.localPosition = new Vector3(0, 0, -300);
        m_AlertCamera.transform.localScale = new Vector3(1, 1, 1);
        // The first UISprite in the panel's children becomes the background image whose alpha is
        // tweened.
        m_AlertBtnImg = m_AlertCamera.GetComponentInChildren<UISprite>();//根据alertPanel中的孩子节点名称来获取
        if (m_AlertBtnImg == null) {
            Debug.LogError("无法获取到弹出窗口的按钮底图对象~");
        }
        m_AlertCamera.transform.gameObject.SetActive(false);
    }


    #region ShowAlert Part

    public bool F_IsHasAlert() {
        return m_IsShowAlert;
    }
    /// <summary>
    /// 显示弹窗
    /// </summary>
    /// <param name="style">弹窗名字</param>
    /// <param name="alertParameter">加载弹窗显示上的内容</param>
    /// <param name="CallBackObj">按下“YES”按钮的处理脚本</param>
    /// <param name="CallBackFunName">按下弹窗按钮以后的回掉函数</param>
    /// <param name="BackGround">弹窗背景是否变灰</param>
    public bool F_ShowAlert(EM_AlertStyle style, string alertParameter = "", GameObject CallBackObj = null, string CallBackFunName = "", bool BackGround = true) {
        Debug.LogError("弹窗名字：" + style);
        m_ShowAlertStyle = style;
        // The enum name at the style's ordinal is the resource name, e.g. style X loads
        // "AllAlert/X"; this needs the enum values to run from 0 without gaps.
        string[] temAlert = System.Enum.GetNames(typeof(EM_AlertStyle));
        string resourceName = temAlert[(int)style];
        // ShopPayEnd skips the queue: a fresh instance goes straight under the panel at z -50 and
        // receives the current m_alertView. The method returns false whether or not it was shown.
        if (style == EM_AlertStyle.ShopPayEnd) {
            if (Alert_OftenUse[(int)style] == null && Resources.Load("AllAlert/" + resourceName)) {
                GameObject TempObj = Instantiate(Resources.Load("AllAlert/" + resourceName))as GameObject;
                TempObj.transform.SetParent(m_AlertCamera.transform);
                TempObj.transform.localPosition = new Vector3(0, 0, -50);
                TempObj.transform.localScale = Vector3.one;
                TempObj.GetComponent<ShopPayEnd_pre>().F_ShowAlert(alertParameter, m_alertView);
            }
            return false;
        }
        // Loads the prefab into its cache slot only when the slot is empty and the resource
        // exists.
        if (Alert_OftenUse[(int)style] == null && Resources.Load("AllAlert/" + resourceName)) {
            Alert_OftenUse[(int)style] = Resources.Load("AllAlert/" + resourceName) as GameObject;
        }


        if ( Alert_OftenUse[(int)style] != null) {
            // The overload clears this slot again (except for EndHasBonus), so the next call for
            // this style reloads it.
            return F_ShowAlert(Alert_OftenUse[(int)style], alertParameter, CallBackObj, CallBackFunName , BackGround);
        } else {
            Debug.LogError("没有预制件的引用，警告框类型为：" + style);
            return false;
        }
    }

    /// <summary>
    /// Queues a prefab. It returns true for any non-null prefab, even when the request is merged
    /// into an existing entry instead of being added.
    /// </summary>
    public bool F_ShowAlert(GameObject PreAlertObj, string alertParameter, GameObject CallBackObj = null, string CallBackFunName = "", bool BackGround = true) {
        if (PreAlertObj != null) {
            // The slot cleared follows m_ShowAlertStyle, so a direct prefab call clears the slot
            // of the last style-based call.
            if (m_ShowAlertStyle != EM_AlertStyle.EndHasBonus) {//最终奖励请求在点了后面几次领取奖励后调用，此时的Yes回调不用销毁
                Alert_OftenUse[(int)m_ShowAlertStyle] = null;
            }
            if (IsCanAddNewAlert(PreAlertObj, alertParameter, CallBackObj, CallBackFunName)) {
                AlertInfo TempLine = new AlertInfo();
                TempLine.AlertObj = PreAlertObj;
                TempLine.AlertCallBack = CallBackObj;
                TempLine.AlertParame = alertParameter;
                TempLine.AlertFun = CallBackFunName;
                // IfBackGround defaults to true, so only an explicit false changes it.
                if (!BackGround) {
                    TempLine.IfBackGround = false;
                }
                m_ShowAlertList.Add(TempLine);
            }
            return true;
        } else {
            Debug.LogError("需要显示弹窗对象为空");
            return false;
        }
    }
    #endregion

    /// <summary>
    /// Setting HasWaitAlert first holds the queue until the delayed request is submitted.
    /// </summary>
    public void F_WaitForShowAlert(EM_AlertStyle style, float waitForTime, string alertParameter = "", GameObject CallBackObj = null, string CallBackFunName = "") {
        HasWaitAlert = true;
        StartCoroutine(WaitForShowAlert(style, alertParameter, waitForTime, CallBackObj, CallBackFunName));
        Debug.Log("waitForTime秒延迟弹窗");
    }

    /// <summary>
    /// After each wait, if an alert is still open (and the style is not ShopPayEnd), it waits the
    /// same time again in a nested coroutine. Example: with waitForTime 2 and an alert closing at 3
    /// s, the request is submitted at 4 s.
    /// </summary>
    public IEnumerator WaitForShowAlert(EM_AlertStyle style, string alertParameter, float waitForTime, GameObject CallBackObj = null, string CallBackFunName = "") {
        yield return new WaitForSeconds(waitForTime);
        if (m_IsShowAlert && style!=EM_AlertStyle.ShopPayEnd) {
            yield return StartCoroutine(WaitForShowAlert(style, alertParameter, waitForTime, CallBackObj, CallBackFunName));
        } else {
            HasWaitAlert = false;
            yield return F_ShowAlert(style, alertParameter, CallBackObj, CallBackFunName);
        }

    }

    #region Alert RetVal Function
    /// <summary>
    /// Called when an alert button is pressed: it destroys the view and sets the background tween
    /// target to 0.2. With no CallBackFunName it finishes at once. Otherwise it sends
    /// CallBackFunName, with no argument, to the head's callback object, and the queue stays
    /// blocked until F_AfterSetAlertRetVal runs.
    /// </summary>
    public void F_SetAlertRetVal(EM_AlertRetVal val, string CallBackFunName = "", string retStr = "") {
        m_alertRetStr = retStr;
        F_SetAlertBackAlpha(0.2f);
        m_AlertBtnImg.enabled = true;
        if (m_alertView != null) {
            Destroy(m_alertView);
            m_alertView = null;
        }
        if (CallBackFunName == string.Empty) {
            F_AfterSetAlertRetVal(val);
        } else if (CallBackFunName != string.Empty && m_ShowAlertList.Count > 0 && !m_IsLevelUpOrRace && m_ShowAlertList[0].AlertCallBack != null) {
            m_IsLevelUpOrRace = true;
            m_ShowAlertList[0].AlertCallBack.SendMessage(CallBackFunName,SendMessageOptions.DontRequireReceiver);
        } 
    }

    /// <summary>
    /// Hides the panel, sets the tween target back to 0.8, notifies the head's caller with the
    /// return value, removes the head and clears both flags, so the next Update can show the next
    /// entry.
    /// </summary>
    public void F_AfterSetAlertRetVal(EM_AlertRetVal val) {
        m_ReturnVal = val;
        m_AlertCamera.transform.gameObject.SetActive(false);
        F_SetAlertBackAlpha(0.8f);
        m_AlertBtnImg.enabled = true;
        if (m_ShowAlertList.Count > 0) {
            if (m_ShowAlertList[0].AlertCallBack != null) {
                m_ShowAlertList[0].AlertCallBack.SendMessage(m_ShowAlertList[0].AlertFun, m_ReturnVal, SendMessageOptions.DontRequireReceiver);
                m_ShowAlertList[0].AlertCallBack = null;
            }
            m_ShowAlertList.RemoveAt(0);
        }
        m_IsShowAlert = false;
        m_IsLevelUpOrRace = false;
    }
    #endregion

    /// <summary>
    /// 为防止玩家重复点击过分弹出重复提示框，在这里先做判断
    /// </summary>
    private bool IsCanAddNewAlert(GameObject PreAlertObj, string alertParameter, GameObject CallBackObj, string CallBackFunName) {
        // The EndHasBonus alert is never merged with duplicates, so every request of that kind is queued.
        if (PreAlertObj == Alert_OftenUse[(int)EM_AlertStyle.EndHasBonus]) {
            return true;
        }
        // An entry with the same prefab and parameter absorbs the request when its callback is
        // null or the same object and its function is empty or the same; the new callback and
        // function overwrite the entry's. Example: queued (A, "x", null, "") and then (A, "x",
        // obj, "OnYes") leave one entry holding obj and "OnYes", and the result is false.
        for (int i = 0; i < m_ShowAlertList.Count; i++) {
            if (m_ShowAlertList[i].AlertObj == PreAlertObj && m_ShowAlertList[i].AlertParame == alertParameter) {
                if (m_ShowAlertList[i].AlertCallBack == null || m_ShowAlertList[i].AlertCallBack == CallBackObj) {
                    if (m_ShowAlertList[i].AlertFun == string.Empty || m_ShowAlertList[i].AlertFun == CallBackFunName) {
                        m_ShowAlertList[i].AlertCallBack = CallBackObj;
                        m_ShowAlertList[i].AlertFun = CallBackFunName;
                        return false;
                    }
                }
            }
        }
        return true;
    }

    /// <summary>
    /// 获取最近一次选择弹出的返回值
    /// </summary>
    public EM_AlertRetVal V_getLastAlertRetVal {
        get { return m_ReturnVal; }
    }
    /// <summary>
    /// 获取最近一次返回值所对应弹窗的类型
    /// </summary>
    public EM_AlertStyle V_getLastAlertStyle {
        get { return m_ShowAlertStyle; }
    }
    /// <summary>
    /// 获取我填补最新一次返回的字符串值，用于充值Rent部分，SHOP有一个专门的获取接口
    /// WEb请求返回值的处理回调，主要用于需求不是YES，NO;之类，需要填写返回值的部分
    /// </summary>
    public string V_getLastAlertRetString {
        get { return m_alertRetStr; }
    }

    #region Alert Operator
    /// <summary>
    /// Clamps the target to [0, 1], tweens from 0 to it and zeroes the sprite's alpha so the fade
    /// starts from transparent. Example: 1.5 becomes 1.
    /// </summary>
    public void F_SetAlertBackAlpha(float Alpha) {
        if (Alpha > 1) {
            Alpha = 1;
        } else if (Alpha < 0) {
            Alpha = 0;
        }
        m_AlertBtnImg.GetComponent<TweenAlpha>().from = 0;
        m_AlertBtnImg.GetComponent<TweenAlpha>().to = Alpha;
        if (m_AlertBtnImg != null) {
            m_AlertBtnImg.color = new Color(m_AlertBtnImg.color.r, m_AlertBtnImg.color.g, m_AlertBtnImg.color.b, 0);
        }
    }

    /// <summary>
    /// If the prefab or its handler is missing, the entry stays at the head and m_IsShowAlert stays
    /// false, so Update repeats the attempt every frame.
    /// </summary>
    private void ShowAlertInUpdate() {
        if (m_ShowAlertList[0].AlertObj != null) {
            m_alertView = (GameObject)Instantiate(m_ShowAlertList[0].AlertObj);
            AlertHandler alertMgr = (AlertHandler)m_alertView.GetComponent<ViewBase>();

            if (alertMgr != null) {
                if (!m_ShowAlertList[0].IfBackGround) {
                    // An alert with no background fades only to 0.2 instead of the current target.
                    F_SetAlertBackAlpha(0.2f);
                }
                // The tween is reset before the panel is activated and then played, so every alert
                // fades in from the start.
                m_AlertBtnImg.GetComponent<TweenAlpha>().Reset();
                m_AlertCamera.transform.gameObject.SetActive(true);
                m_AlertBtnImg.GetComponent<TweenAlpha>().Play(true);
                alertMgr.F_ShowAlert(m_ShowAlertList[0].AlertParame);
                // The view is attached after F_ShowAlert fills it, at local z -1 in front of the
                // panel background.
                m_alertView.transform.parent = m_AlertCamera.transform;
                m_alertView.transform.localPosition = new Vector3(0, 0, -1);
                m_alertView.transform.localScale = new Vector3(1, 1, 1);
                m_alertView.SetActive(true);
                m_IsShowAlert = true;

            } else {
                Debug.LogWarning("弹出框创建了对象，但是无法拿到调用接口");
            }
        } else {
            Debug.LogWarning("弹出框的预制件对象未找到");
        }
    }
    #endregion



    #region Tips Old
    /// <summary>
    /// 显示提示框
    /// </summary>
    /// <param name="style">预制件Enum名字定义</param>
    /// <param name="alertParameter">显示提示文字</param>
    /// <param name="PosX">坐标点</param>
    /// <param name="PosY">坐标点</param>
    public void F_ShowPopTipsWindow(EM_TipsStyle style, string alertParameter, int PosX, int PosY, int PosZ = -205) {
        // Only stores the request; the tip is built on the next Update.
        m_TipsStyleTmp = style;
        m_tipsParTmp = alertParameter;
        m_tipsPosXTmp = PosX;
        m_tipsPosYTmp = PosY;
        m_TipsPosZTmp = PosZ;
        m_IsShowTips = true;
      } 

    /// <summary>
    /// Only one tip exists at a time; the previous one is destroyed. Its position is local to the
    /// scene root, with z defaulting to -205.
    /// </summary>
    private void ShowTipsInUpdate() {
        if (m_TipView != null) {
            Destroy(m_TipView);
        }
        m_TipView = (GameObject)Instantiate(Tips_OftenUse[(int)m_TipsStyleTmp]);
        if (m_TipView != null) {
            TipsHandler alertMgr = (TipsHandler)m_TipView.GetComponent<ViewBase>();
            if (alertMgr != null) {
                alertMgr.F_ShowTip(m_tipsParTmp);
                m_TipView.transform.parent = m_ScenceRoot.transform;
                m_TipView.transform.localPosition = new Vector3(m_tipsPosXTmp, m_tipsPosYTmp, m_TipsPosZTmp);
                m_TipView.transform.localScale = new Vector3(1, 1, 1);
                m_TipView.SetActive(true);
            }
        }
    }
    #endregion



    #region ChangeScence
    /// <summary>
    /// Does nothing without a scene root. The animation is placed at local z -500, scaled
    /// 2000×2000, and receives the caller object.
    /// </summary>
    public void F_PlayChangeAnim(bool isChange, GameObject ChangeScenceCallObj) {
        if (m_ScenceRoot != null) {
            GameObject objAnim = (GameObject)Instantiate(Pre_ChangeScenceAnim);
            objAnim.name = "ChangeAnim";
            objAnim.transform.parent = m_ScenceRoot.transform;
            objAnim.transform.localPosition = new Vector3(0, 0, -500);
            objAnim.transform.localScale = new Vector3(2000, 2000, 1);
            ChangeScence_pre objChangeAnim = objAnim.GetComponentInChildren<ChangeScence_pre>();
            if (objChangeAnim != null) {
                objChangeAnim.CallObj = ChangeScenceCallObj;
                objChangeAnim.F_ShowAAnim(isChange);
            }
        }
    }
    #endregion


}
