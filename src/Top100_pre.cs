using UnityEngine;

/// <summary>
/// Top 100 pop-up: asks SettingDB for the ranking and, on its reply (AllRankOk), lists this week's
/// rows (one TopInfo_pre each) with the player's own rank under them.
/// </summary>
public class Top100_pre : ViewBase, AlertHandler, EventHandler
{
    public GameObject TopInfoObj;   //排名条目Prefab
    public Transform Grid;          //排名条目父物件
    public UILabel SelfRank;        //自己的名次
    public UILabel SelfScore;       //自己的成绩
    public GameObject loading;      //等待排名返回

    void Start()
    {
        safeUseDB();
        RegisterEventHandle(EM_GAMEEVENT.AllRankOk, this);
        RegisterEventHandle(EM_GAMEEVENT.EscCloseAlert, this);
        loading.SetActive(true);
        m_ControlMgr.m_DBMgr.m_SettingDB.F_GetAllPlayerRank((int)EM_TopStyle.ThisWeek);
    }

    public void F_ShowAlert(string Parameter)
    {
    }

    public void F_ClosedAlert()
    {
        safeUseDB();
        OnClickClose();
    }

    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        if (EventId == EM_GAMEEVENT.AllRankOk)
        {
            ShowRank();
        }
        else if (EventId == EM_GAMEEVENT.EscCloseAlert)
        {
            OnClickClose();
        }
    }

    /// <summary>
    /// One row per week rank, placed top down; each row reads its own entry in Start.
    /// </summary>
    void ShowRank()
    {
        loading.SetActive(false);
        for (int i = 0; i < m_ControlMgr.m_DBMgr.m_SettingDB.V_WeekRankInfoNum; i++)
        {
            GameObject row = (GameObject)Instantiate(TopInfoObj);
            row.name = "TopInfo_" + i;
            row.transform.parent = Grid;
            row.transform.localPosition = new Vector3(0, -90 * i, 0);
            row.transform.localScale = Vector3.one;
            row.GetComponent<TopInfo_pre>().F_initTopInfo(i, EM_TopStyle.ThisWeek, EM_TopStyle.ThisWeek);
        }
        SettingDB.RankInfo self = m_ControlMgr.m_DBMgr.m_SettingDB.F_GetWeekRankByIndexSelf();
        SelfRank.text = self.Index;
        SelfScore.text = self.info;
    }

    void OnClickClose()
    {
        UnregisterObjEvent(this);
        m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.forgo, string.Empty, string.Empty);
    }
}
