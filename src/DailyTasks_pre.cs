/*
 * Daily task popup that loads the task list through the settings store and shows either one row
 * per task or a finished view, with a countdown to the tasks' end. Start shows the loading view
 * and requests the list. The callback stores the XML, and 0.2 seconds later InitDailyTasks picks
 * the view and builds the rows. Each row claim or the total claim pays coins, logs analytics and
 * then calls CheckCollect, which switches to the finished view once the total and every task are
 * collected.
 */
using UnityEngine;

public class DailyTasks_pre : ViewBase, AlertHandler, EventHandler
{
    public GameObject Adobj1;
    public GameObject Adobj2;
    public GameObject Adobj3;
    public GameObject Adobj4;
    public GameObject FinshedObj;
    public GameObject TasksObj;
    public GameObject DailyMission;
    public UILabel lastTimeLable1;
    public UILabel lastTimeLable2;

    //存放子节点的位置
    public Transform ChildRoot;

    private string lastTime = "00:00:00";

    public UILabel TotalBonus;

    public GameObject CollectTotal;
    public GameObject NotCollectTotal;

    /// <summary>
    /// Remaining time for all tasks, rebuilt every frame from the settings store.
    /// </summary>
    private System.TimeSpan ts;

    public GameObject LoadingObj;

    void Start()
    {
        safeUseDB();
        //监听事件
        RegisterEventHandle(EM_GAMEEVENT.EscCloseAlert, this);


        LoadingObj.SetActive(true);

        ActiveTaskList();
    }

    public void ActiveTaskList()
    {
        m_ControlMgr.m_DBMgr.m_SettingDB.F_InfoDailyTasks(ActiveDailyTasks_CallBack);
    }

    void ActiveDailyTasks_CallBack(string xml)
    {
        Debuger.LogError("taskList:"+xml);
        m_ControlMgr.m_DBMgr.m_SettingDB.DailyTasks_CallBack(xml);
        // The loading view stays up until InitDailyTasks runs 0.2 seconds after the data is
        // stored.
        Invoke("InitDailyTasks", 0.2f);
    }

    void Update()
    {
        InitTime();

        // Hours come from TotalHours so spans over a day do not wrap; for example, 90061 seconds
        // shows as 25:01:01.
        lastTime = ((int)(ts.TotalHours)).ToString().PadLeft(2, '0') + ":" + ts.Minutes.ToString().PadLeft(2, '0') + ":" + ts.Seconds.ToString().PadLeft(2, '0');
        lastTimeLable1.text = lastTime;
        lastTimeLable2.text = "End in: " + lastTime;
    }

    void InitTime()
    {
        // LeftTimeAllTasks is read as seconds via its string form; a value that does not fit an
        // int throws, and this runs every frame.
        ts = new System.TimeSpan(0, 0, int.Parse(m_ControlMgr.m_DBMgr.m_SettingDB.LeftTimeAllTasks.ToString()));
    }

    public void OnClickAd()
    {
        // This popup is closed first, and the ad context is set on the phone helper before the ad
        // alert is shown.
        OnClickClose();

        m_ControlMgr.m_PhoneHelper.ClickAdType = "4";
        m_ControlMgr.m_PhoneHelper.PlacementId = "daily";
        m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.MoneyNotEnoughAd, "1");
    }

    void InitDailyTasks()
    {
              

        // The first ad pair needs both the settings ad flag and the level flag; the second pair
        // follows TaskReset alone.
        if (m_ControlMgr.m_DBMgr.m_SettingDB.IsAd == "1" && m_ControlMgr.m_DBMgr.m_LvDB.HasFirstNoOffersYesAD)
        {
            Adobj1.SetActive(true);
            Adobj2.SetActive(true);
        }
        else
        {
            Adobj1.SetActive(false);
            Adobj2.SetActive(false);
        }

        if (m_ControlMgr.m_DBMgr.m_SettingDB.TaskReset == "true")
        {
            Adobj3.SetActive(true);
            Adobj4.SetActive(true);
        }
        else
        {
            Adobj3.SetActive(false);
            Adobj4.SetActive(false);
        }

        m_ControlMgr.m_DBMgr.m_SettingDB.pop = "false";
         

        //第二次进
        if (m_ControlMgr.m_DBMgr.m_SettingDB.IsCollectAllTasks == "false")
        {
            InitMission();
            return;
        }

        foreach (int i in m_ControlMgr.m_DBMgr.m_SettingDB.DailyTasksDic.Keys)
        {
            if (m_ControlMgr.m_DBMgr.m_SettingDB.DailyTasksDic[i].isCollectTask == "false")
            {
                InitMission();
                return;
            }
        }
        InitFinshed();
    }

    void OnClickResh()
    {
        // The reset request carries no parameters, and its callback ignores the response, closes
        // this popup and opens the DailyTasks alert again.
        m_ControlMgr.m_WebHelper.F_PostInfoGetResult("resetTaskList",null,GetResh_CallBackEff);
        LoadingObj.SetActive(true);
    }

    void GetResh_CallBackEff(string xml)
    {
        OnClickClose();
        m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.DailyTasks);
    }

    void CheckCollect()
    {
        // Applies the same rule as InitDailyTasks, but when something is still uncollected it
        // leaves the current view unchanged.
        if (m_ControlMgr.m_DBMgr.m_SettingDB.IsCollectAllTasks == "false")
        {
            return;
        }

        foreach (int i in m_ControlMgr.m_DBMgr.m_SettingDB.DailyTasksDic.Keys)
        {
            if (m_ControlMgr.m_DBMgr.m_SettingDB.DailyTasksDic[i].isCollectTask == "false")
            {
                return;
            }
        }
        InitFinshed();
    }

    /// <summary>
    /// 初始化完成的
    /// </summary>
    void InitFinshed()
    {
        FinshedObj.SetActive(true);
        TasksObj.SetActive(false);
        LoadingObj.SetActive(false);
    }

    /// <summary>
    /// 初始化任务
    /// </summary>
    void InitMission()
    {
        FinshedObj.SetActive(false);
        TasksObj.SetActive(true);
        LoadingObj.SetActive(false);

        // The claim-total button appears only when no tasks are left and the total is unclaimed;
        // LeftAllTasks 0 with IsCollectAllTasks "false" shows it, and any other combination shows
        // NotCollectTotal.
        if (m_ControlMgr.m_DBMgr.m_SettingDB.LeftAllTasks == 0 && m_ControlMgr.m_DBMgr.m_SettingDB.IsCollectAllTasks == "false")
        {
            CollectTotal.SetActive(true);
            NotCollectTotal.SetActive(false);
        }
        else
        {
            NotCollectTotal.SetActive(true);
            CollectTotal.SetActive(false);
        }

        

        TotalBonus.text = "$ " + m_ControlMgr.m_DBMgr.m_SettingDB.BonusAllTasks.ToString("n0");

        // One row is created per task key.
        foreach (int i in m_ControlMgr.m_DBMgr.m_SettingDB.DailyTasksDic.Keys)
        {
            CreatMission(i);
        }
    }

    /// <summary>
    /// 创建任务
    /// </summary>
    void CreatMission(int index)
    {
        GameObject go = Instantiate(DailyMission) as GameObject;

        go.transform.parent = ChildRoot;

        DailyMission_pre pre = go.GetComponent<DailyMission_pre>();

        // The row gets its task key and this popup's GameObject; OnClickCollect takes that same
        // key.
        pre.F_InitDailyMission(index,gameObject);

        go.name = "MissionTask_" + index;
        
    }

    public void F_ShowAlert(string Parameter)
    {

    }

    public void F_ClosedAlert()
    {
        OnClickClose();
    }

    void OnClickClose()
    {
        UnregisterObjEvent(this);
        m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.forgo, string.Empty, string.Empty);
    }

    /// <summary>
    /// 单个领取
    /// </summary>
    public void OnClickCollect(int index)
    {
        // The task is marked collected in the shared store before the later CheckCollect reads it.
        m_ControlMgr.m_DBMgr.m_SettingDB.DailyTasksDic[index].isCollectTask="true";

        m_ControlMgr.m_DBMgr.m_SettingDB.F_GetDailyTasks(index);

        long point = m_ControlMgr.m_DBMgr.m_SettingDB.DailyTasksDic[index].bonusTask;

        Debug.Log("当前是游戏场景");

        // The reward is both announced through OnlyAddCoinAdmin and applied with
        // F_ChangePlayerPointOnly.
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.OnlyAddCoinAdmin, point.ToString(), "true");
        
        m_ControlMgr.m_DBMgr.m_LvDB.F_ChangePlayerPointOnly(point);

        int missionId=0;
        if (m_ControlMgr.m_DBMgr.m_slotsDB.m_NowMission != null)
        {
            missionId = m_ControlMgr.m_DBMgr.m_slotsDB.m_NowMission.Id;
        } 

        // missionId stays 0 when there is no current mission; the A field reads the points after
        // the change above.
        m_ControlMgr.m_PhoneHelper.CallHolaAnalysislog("T0G", "U:" + m_ControlMgr.m_DBMgr.m_LvDB.V_UserId + "|M:" + 0 + "|G:" + missionId + "|E:" + 8 + "|I:" + 0 + "|C:" + point + "|A:" + m_ControlMgr.m_DBMgr.m_LvDB.V_GetNowPoint + "|O:" + 0);

        CheckCollect();
    }

    void OnClickCollectTotal()
    {
        CollectTotal.SetActive(false);
        NotCollectTotal.SetActive(false);
        // Setting the total as collected here lets CheckCollect reach the finished view once all
        // tasks are claimed too.
        m_ControlMgr.m_DBMgr.m_SettingDB.IsCollectAllTasks = "true";
        m_ControlMgr.m_DBMgr.m_SettingDB.F_GetDailyTasks(100);

        long point = m_ControlMgr.m_DBMgr.m_SettingDB.BonusAllTasks;

        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.OnlyAddCoinAdmin, point.ToString(), "true");

        m_ControlMgr.m_DBMgr.m_LvDB.F_ChangePlayerPointOnly(point);

        int missionId = 0;
        if (m_ControlMgr.m_DBMgr.m_slotsDB.m_NowMission != null)
        {
            missionId = m_ControlMgr.m_DBMgr.m_slotsDB.m_NowMission.Id;
        }

        m_ControlMgr.m_PhoneHelper.CallHolaAnalysislog("T0G", "U:" + m_ControlMgr.m_DBMgr.m_LvDB.V_UserId + "|M:" + 0 + "|G:" + missionId + "|E:" + 8 + "|I:" + 0 + "|C:" + point + "|A:" + m_ControlMgr.m_DBMgr.m_LvDB.V_GetNowPoint + "|O:" + 0);
  
        CheckCollect();
    }

    
    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        if (EventId == EM_GAMEEVENT.EscCloseAlert)
        {
            OnClickClose();
        }
    }

    void OnDestroy()
    {
        // Unregisters again here so the object leaves event handling even when destroyed without
        // going through OnClickClose.
        UnregisterObjEvent(this);
    }
}
