/*
 * Builds a carousel of promotional panels for one level-window id, fades from one panel to the
 * next on a timer, and handles a click on the shown panel according to that entry's type.
 * InitWindows goes through the settings database's propaganda entries and creates a panel and an
 * indicator dot for each entry whose afterLevelId matches. It then calls ActiveOk, which links
 * each type-0 entry to an activity record. Update drives the five-second rotation, counts down
 * those records, and after a URL click waits two seconds before checking whether an app is
 * installed.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Xml.XPath;
public class ActivityWindow_pre : ViewBase,EventHandler
{
    public GameObject loading;
    public GameObject ActivityPre;
    public Transform ActivityRoot;
    public Transform PointFt;
    public GameObject PointObj;
    /// <summary>
    /// Counts panel objects created since the last ClearAllPanel; InitWindows uses it to shift the
    /// dot row left by 10 units per panel.
    /// </summary>
    int m_ActivityWindowNum=0;
    List<Vector2 > m_MovePointList=new  List<Vector2 > ();
    UnityEngine.GameObject m_MovePoint;

    List<ActivityPanel_pre > m_ActivityPanelList=new List<ActivityPanel_pre>();
    List<GameObject > PointList=new  List<GameObject > ();
    /// <summary>
    /// Position in m_ActivityPanelList of the panel the next rotation will show; it wraps back to 0
    /// after the last one.
    /// </summary>
    int m_NowIndex=0;
    List<SettingDB.ActivityInfo > m_activeInfo=new  List<SettingDB.ActivityInfo > ();
    /// <summary>
    /// Propaganda indices of type-0 entries, in the order InitWindows met them; m_Dic maps each
    /// such index back to its position here, and ActiveOk fills m_ActiveIndex_List and m_activeInfo
    /// at the same positions.
    /// </summary>
    List<int > m_current_intList=new  List<int > ();
    List<int > m_ActiveIndex_List=new  List<int > ();
    Dictionary<int,int > m_Dic=new Dictionary<int,int>();
    SettingDB.PropagandaInfo m_PropagandaInfo;
    SettingDB.PropagandaInfo m_PropagandaInfo2;
    /// <summary>
    /// Seconds Update waits after a type-9 click before it checks whether the app is installed.
    /// </summary>
    float m_UrlTime=2f;
    float[] m_PassTime;

    bool m_IfStartUrl=false;
    float m_UrlGo=0;
    string m_AmaZonPid=string.Empty;
    int m_AmaZonType=0;
   
    bool m_StartBuy=false;
    /// <summary>
    /// Seconds between automatic panel changes; ChangeTimeGo adds up frame time toward this.
    /// </summary>
    float ChangeTime=5f;
    float ChangeTimeGo;

   
    /// <summary>
    /// Propaganda index, not list position, of the panel currently shown; OnClick reads this
    /// entry's type and value.
    /// </summary>
    int NowClickNum;
    /// <summary>
    /// Invoke calls CancelSendDesc2 by its name two seconds after startup, so renaming that method
    /// stops the call.
    /// </summary>
    void Start()
    {
        safeUseDB();
        RegisterEventHandle(EM_GAMEEVENT.ActiveOk,(EventHandler)this);
        RegisterEventHandle(EM_GAMEEVENT.PayOver,(EventHandler)this);
        if(m_ControlMgr.m_DBMgr.m_SettingDB.v_IfChangePropaganda)
        {
            m_ControlMgr.m_DBMgr.m_SettingDB.v_IfChangePropaganda=false;
        }
        DisableLoading();
        m_ControlMgr.m_PhoneHelper.SendDesc(888888);
        Invoke("CancelSendDesc2",2f);
    }
    
    void CancelSendDesc2()
    {
        m_ControlMgr.m_PhoneHelper.CancelCloseShop();
    }
    
    /// <summary>
    /// Rebuilds both parallel lists from scratch. An entry with an empty PropagandaValue gets -1
    /// and null. Otherwise the value is parsed as an int and looked up to an activity index, and
    /// the record is fetched at that index minus one. When there are no type-0 entries, the old
    /// lists are left as they were.
    /// </summary>
    public void ActiveOk()
    {
        if (m_current_intList.Count > 0)
        {
            m_activeInfo.Clear();
            m_ActiveIndex_List.Clear();
            for (int i = 0; i < m_current_intList.Count; i++)
            {
                // int.Parse throws here if a non-empty value is not a number.
                if (m_ControlMgr.m_DBMgr.m_SettingDB.F_GetPropagandaByIndex(m_current_intList[i]).PropagandaValue == string.Empty)
                {
                    m_ActiveIndex_List.Add(-1);
                    m_activeInfo.Add(null);
                }
                else
                {
                    m_ActiveIndex_List.Add(m_ControlMgr.m_DBMgr.m_SettingDB.F_GetActiveByEidIndex(
                        int.Parse(m_ControlMgr.m_DBMgr.m_SettingDB.F_GetPropagandaByIndex(m_current_intList[i]).PropagandaValue)));
                    m_activeInfo.Add(m_ControlMgr.m_DBMgr.m_SettingDB.F_GetActiveByIndex(m_ActiveIndex_List[i] - 1));
                }
               
            }
        }
    }
    
    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        if (EventId == EM_GAMEEVENT.ActiveOk)
        {
            ActiveOk();
        }
        else if (EventId==EM_GAMEEVENT.PayOver)
        {
            DisableLoading();
        }
    }
    void Update()
    {
        if (m_ActivityPanelList.Count > 0)
        {
            ChangeTimeGo += Time.deltaTime;
            if (ChangeTimeGo > ChangeTime)
            {
                ChangeTimeGo = 0;
                ChangeActivityPanel();
            }
        }
        // PassTime collects frame time, and each time it passes one second it loses one and
        // CountTime drops by one, so the remainder carries over. For example, 0.9 plus 0.15 gives
        // 1.05, which becomes 0.05. Only records with CountTime above zero tick.
        for (int i = 0; i < m_activeInfo.Count; i++)
            if (m_activeInfo[i] != null && m_activeInfo[i].CountTime > 0)
            {
                m_activeInfo[i].PassTime += Time.deltaTime;
                if (m_activeInfo[i].PassTime > 1)
                {
                    m_activeInfo[i].PassTime--;
                    m_activeInfo[i].CountTime--;
                }
            }
        // Runs once per type-9 click. It clears the stored app fields and grants coins only if the
        // app is installed and IfGoogleBag is still set. Clearing IfGoogleBag limits the grant to
        // one per click.
        if (m_IfStartUrl)
        {
            m_UrlGo += Time.deltaTime;
            //检测googlebag是否安装-----------------------------------------------
            if (m_UrlGo >= m_UrlTime)
            {
                m_IfStartUrl = false;
                m_UrlGo = 0;
                m_ControlMgr.m_DBMgr.m_SettingDB.V_GoogleNum = string.Empty;
                m_ControlMgr.m_DBMgr.m_SettingDB.V_GoogleFileNum = string.Empty;
                if (m_ControlMgr.m_PhoneHelper.F_IsAppInstalled(m_ControlMgr.m_PhoneHelper.GoogleNum) && m_ControlMgr.m_PhoneHelper.IfGoogleBag)
                {
                    m_ControlMgr.m_PhoneHelper.IfGoogleBag = false;
                    m_ControlMgr.m_DBMgr.m_LvDB.F_GetGoogleCoins(m_ControlMgr.m_PhoneHelper.GoogleFileNum);

                }
            }
        }
    }

    
    /// <summary>
    /// Destroys the old panels and places the window at the icon position given by
    /// ActivityWindowDic[AfterId], which throws if AfterId has no entry. It then builds the new
    /// panels and refreshes the activity links.
    /// </summary>
    public void InitWindows(int AfterId)
    {
        ClearAllPanel();
        transform.localPosition = new Vector3(m_ControlMgr.m_DBMgr.m_MissionDB.ActivityWindowDic[AfterId].IconPosX,
            m_ControlMgr.m_DBMgr.m_MissionDB.ActivityWindowDic[AfterId].IconPosY, -1);
        transform.localScale = Vector3.one;
        m_current_intList.Clear();
        m_Dic.Clear();
        for (int i = 0; i < m_ControlMgr.m_DBMgr.m_SettingDB.V_PropagandaInfoNum; i++)
        {
            m_PropagandaInfo = m_ControlMgr.m_DBMgr.m_SettingDB.F_GetPropagandaByIndex(i);
            if (m_PropagandaInfo.afterLevelId != AfterId) continue;
            CreatActivityPanel(i, m_PropagandaInfo.Id, m_PropagandaInfo.type, m_PropagandaInfo.PropagandaImg);
            // Only type-0 entries are indexed for activity lookup. A type-9 value is split on '_':
            // its first part becomes the panel label, and OnClick later reads the second part as
            // an app id and the third as a URL.
            if (m_PropagandaInfo.type == 0)
            {
                m_current_intList.Add(i);
                m_Dic.Add(i, m_current_intList.Count - 1);
            }
            else if (m_PropagandaInfo.type == 9)
            {
                string[] Temp2 = m_PropagandaInfo.PropagandaValue.Split('_');
                m_ActivityPanelList[m_ActivityPanelList.Count - 1].InitLab(Temp2[0]);
            }
        }
        // Centers the dot row by panel count; three panels put it at x = 10 - 30 = -20.
        PointFt.transform.localPosition = new Vector3(10 - m_ActivityWindowNum * 10, -230, -50);
        PointList[0].GetComponent<UISprite>().spriteName = "dianOn";
        ActiveOk();
    }

   
    /// <summary>
    /// Acts on the entry named by NowClickNum, so a click always refers to the panel most recently
    /// shown.
    /// </summary>
    void OnClick()
    {
        int type=m_ControlMgr.m_DBMgr.m_SettingDB.F_GetPropagandaByIndex(NowClickNum).type;
        switch (type)
        {
            case 0:
                // m_Dic throws if the index was not a type-0 entry at init, and the list index
                // throws if ActiveOk left the lists short; either case is caught and logged. An
                // index of -1 means no linked activity, and no alert is shown.
                try
                {
                    if (m_ActiveIndex_List[m_Dic[NowClickNum]]!=-1 )
                        m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.ActiveInfoBox, (m_ActiveIndex_List[m_Dic[NowClickNum]] - 1).ToString(), null, string.Empty, true);
                }
                catch
                {
                    UnityEngine.Debug.LogError("活动不存在,请检查");
                }
                break;
            case 1:
                m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.VipShowInfo, string.Empty, null, string.Empty, true);
                break;
            case 2:
                break;
            case 3:
                m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.CardInfo, "0", null, string.Empty, true);
                break;
            case 4:
                m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.FirstPurch, string.Empty, null, string.Empty, true);
                break;
            case 5:
                m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.FundInfo, "0", null, string.Empty, true);
                break;
            case 6:
                m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.ShopNew2, "0", null, string.Empty, true);
                break;
            case 7:
                // On a device the loading overlay is shown for at most 30 seconds, and a PayOver
                // event hides it sooner. Cancelling first keeps only one timer pending.
                if (Application.platform != RuntimePlatform.OSXEditor && Application.platform != RuntimePlatform.WindowsEditor)
                {
                    loading.SetActive(true);
                    CancelInvoke("DisableLoading");
                    Invoke("DisableLoading", 30);
                }
                m_ControlMgr.m_PhoneHelper.F_BuyItem(m_ControlMgr.m_DBMgr.m_SettingDB.F_GetPropagandaByIndex(NowClickNum).PropagandaValue, 10001, "PRODUCT_SKU_AND_USER_ID_AND_DATE",888888);
                m_ControlMgr.m_PhoneHelper.GetEventTrack("buy_activies", "CLICK", "BUY", 1);
                break;
            case 8:
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.OnClickMissionInWindow, m_ControlMgr.m_DBMgr.m_SettingDB.F_GetPropagandaByIndex(NowClickNum).PropagandaValue, null);
                break;
            case 9:
                // Marks a pending check for Update, stores the app id in both the phone helper and
                // the database, and opens the third part as a URL.
                string[] Temp2;  
                Temp2 = m_ControlMgr.m_DBMgr.m_SettingDB.F_GetPropagandaByIndex(NowClickNum).PropagandaValue.Split('_');

                m_IfStartUrl = true;
                m_UrlGo = 0;
                m_ControlMgr.m_PhoneHelper.IfGoogleBag = true;
                m_ControlMgr.m_PhoneHelper.canReLoad = false;
                m_ControlMgr.m_PhoneHelper.GoogleNum =Temp2[1];
                m_ControlMgr.m_PhoneHelper.GoogleFileNum = m_ControlMgr.m_DBMgr.m_SettingDB.F_GetPropagandaByIndex(NowClickNum).Id;
                m_ControlMgr.m_DBMgr.m_SettingDB.V_GoogleNum = m_ControlMgr.m_PhoneHelper.GoogleNum;
                m_ControlMgr.m_DBMgr.m_SettingDB.V_GoogleFileNum = m_ControlMgr.m_PhoneHelper.GoogleFileNum;
                Application.OpenURL(Temp2[2]);
                break;
            case 10:
                m_ControlMgr.m_PhoneHelper.canReLoad = false;
                Application.OpenURL(m_ControlMgr.m_DBMgr.m_SettingDB.F_GetPropagandaByIndex(NowClickNum).PropagandaValue);
                break;
            case 11:
                m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.InviteSystem, string.Empty, null, string.Empty, true);
                m_ControlMgr.m_PhoneHelper.GetEventTrack("click_facebook", "CLICK", "UI", 1);
                break;
        }
    }
    
    /// <summary>
    /// Cancels any pending timed call, so an earlier 30-second timer cannot fire after the overlay
    /// is already hidden.
    /// </summary>
    void DisableLoading()
    {
        CancelInvoke("DisableLoading");
        loading.SetActive(false);
    }
    
    /// <summary>
    /// The object name "ActivityPre_" plus the index stores the propaganda index, and
    /// ChangeActivityPanel parses it back. Buttons are retargeted so clicks reach this window. A
    /// dot is made only when the panel component exists, but m_ActivityWindowNum counts every
    /// object. Every panel starts inactive except the first, which also sets NowClickNum.
    /// </summary>
    void CreatActivityPanel(int index, string id, int type,string image)
    {
        GameObject Now = null;
        Now =
            (GameObject)Instantiate(ActivityPre);
        Now.name = "ActivityPre_" + index;
        Now.transform.parent = ActivityRoot;
        Now.transform.localPosition = Vector3.zero;
        Now.transform.localScale = Vector3.one;
        UIButtonMessage[] m_buttonList = Now.GetComponents<UIButtonMessage>();
        foreach (UIButtonMessage m_button in m_buttonList)
        {
            m_button.target = gameObject;
        }
        ActivityPanel_pre m_ActivityPanel = Now.GetComponent<ActivityPanel_pre>();
        if (m_ActivityPanel != null)
        {
            m_ActivityPanel.InitActivityPanel(index, id, type, image);
            m_ActivityPanelList.Add(m_ActivityPanel);
            GameObject PointNow = Instantiate(PointObj) as UnityEngine.GameObject;
            PointNow.transform.SetParent(PointFt.transform);
            PointNow.transform.localScale = new Vector3(15, 15, 1);
            PointList.Add(PointNow);
        }
        m_ActivityWindowNum++; //物件建立个数计算
        Now.SetActive(false);
        if (m_ActivityPanelList.Count == 1)
        {
            m_ActivityPanelList[0].gameObject.SetActive(true);
            NowClickNum = index;
        }
    }
    
    /// <summary>
    /// Resets all positions and dots, fades out the previous panel, and fades in the current one at
    /// z -2 so it sits in front. It then advances the index and, one second later, hides the rest.
    /// For example, with three panels and m_NowIndex 0, panel 2 fades out, panel 0 appears and the
    /// index becomes 1.
    /// </summary>
    void ChangeActivityPanel()
    {
        if (m_ActivityPanelList.Count == 1)
        {
            return;
        }
        for (int i = 0; i < m_ActivityPanelList.Count; i++)
        {
            m_ActivityPanelList[i].gameObject.transform.localPosition = Vector3.zero;
            PointList[i].GetComponent<UISprite>().spriteName = "dianOff";
        }
        if(m_NowIndex>=m_ActivityPanelList.Count)
        {
            m_NowIndex=0;
        }
        PointList[m_NowIndex].GetComponent<UISprite>().spriteName = "dianOn";
        if (m_NowIndex != 0)
            m_ActivityPanelList[m_NowIndex - 1].gameObject.GetComponent<TweenAlpha>().Play(false);
        else
            m_ActivityPanelList[m_ActivityPanelList.Count-1].gameObject.GetComponent<TweenAlpha>().Play(false);
        m_ActivityPanelList[m_NowIndex].gameObject.SetActive(true);
        m_ActivityPanelList[m_NowIndex].gameObject.GetComponent<TweenAlpha>().Play(true);
        // Reads the propaganda index back from the part of the object name after '_'.
        NowClickNum = int.Parse(m_ActivityPanelList[m_NowIndex].gameObject.name.Split('_')[1]);


        m_ActivityPanelList[m_NowIndex].gameObject.transform.localPosition = new Vector3( 0, 0, -2);
        m_NowIndex++;
        if (m_NowIndex >= m_ActivityPanelList.Count)
        {
            m_NowIndex = 0;
        }
        Invoke("CloseOtherActivity",1f);
    }
    
    /// <summary>
    /// m_NowIndex has already advanced, so the panel left active is at m_NowIndex - 1, or the last
    /// panel when the index wrapped to 0. For example, after the third of three is shown, only
    /// index 2 stays active.
    /// </summary>
    void CloseOtherActivity()
    {
        for (int i = 0; i < m_ActivityPanelList.Count; i++)
        {
            if (m_NowIndex == 0)
            {
                if (i != m_ActivityPanelList.Count - 1)
                {
                    m_ActivityPanelList[i].gameObject.SetActive(false);
                }
            }
            else
            {
                if (i != m_NowIndex - 1)
                {
                    m_ActivityPanelList[i].gameObject.SetActive(false);
                }
                            
            }
        }
    }
    
    /// <summary>
    /// Resets the object count and destroys every panel object before the list is cleared.
    /// </summary>
    void ClearAllPanel()
    {
        m_ActivityWindowNum = 0; //物件建立个数计算
        if (m_ActivityPanelList.Count > 0)
        {
            for (int i = 0; i < m_ActivityPanelList.Count; i++)
            {
                Destroy(m_ActivityPanelList[i].gameObject);
            }
            m_ActivityPanelList.Clear();
        }
    }
    
    /// <summary>
    /// Unregisters from both events so a destroyed window receives no further events.
    /// </summary>
    void OnDestroy()
    {
        UnregisterObjEvent((EventHandler)this);
    }
}
