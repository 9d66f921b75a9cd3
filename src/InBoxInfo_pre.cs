using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The inbox pop-up (AllAlert/InBoxInfo, opened from the settings menu): asks SettingDB for the
/// news and lists them in the server's index order, one InBoxListBox_pre row
/// each, stacked by the rows' heights. Close or Esc returns Cancel.
/// </summary>
public class InBoxInfo_pre : ViewBase, AlertHandler, EventHandler
{
    public InBoxListBox_pre InBoxListBoxPre;
    public GameObject ListRoot;

    private List<GameObject> m_Rows = new List<GameObject>();

    public void F_ShowAlert(string Parameter)
    {
        safeUseDB();
        RegisterEventHandle(EM_GAMEEVENT.EscCloseAlert, this);
        RegisterEventHandle(EM_GAMEEVENT.AllNewsOk, this);
        // Within SettingDB's 30 minutes no request is sent and the news already held are shown.
        ShowNews();
        m_ControlMgr.m_DBMgr.m_SettingDB.F_GetAllNews();
    }

    public void F_ClosedAlert()
    {
        OnClickClose();
    }

    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        if (EventId == EM_GAMEEVENT.EscCloseAlert)
        {
            OnClickClose();
        }
        else if (EventId == EM_GAMEEVENT.AllNewsOk)
        {
            ShowNews();
        }
    }

    void ShowNews()
    {
        foreach (GameObject row in m_Rows)
        {
            Destroy(row);
        }
        m_Rows.Clear();
        float y = 0;
        for (int i = 0; i < m_ControlMgr.m_DBMgr.m_SettingDB.V_NewInfoNum; i++)
        {
            InBoxListBox_pre row = Instantiate(InBoxListBoxPre);
            row.name = "News_" + i;
            row.transform.parent = ListRoot.transform;
            row.transform.localScale = new Vector3(1, 1, 1);
            row.transform.localPosition = new Vector3(0, -y, -1);
            row.gameObject.SetActive(true);
            row.F_InitInfo(i);
            y += row.V_BoxH;
            m_Rows.Add(row.gameObject);
        }
    }

    void OnClickClose()
    {
        UnregisterObjEvent(this);
        m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.Cancel, string.Empty, string.Empty);
    }
}
