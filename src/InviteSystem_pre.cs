using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The invite pop-up (AllAlert/InviteSystem): one InviteInfo_pre row per Facebook friend who can
/// be invited (LevelDB.V_Friend: id to [name, picture url]). The rows add and remove friends from
/// the invite list; the invite button sends the Facebook request to the friends on it.
/// </summary>
public class InviteSystem_pre : ViewBase, AlertHandler, EventHandler
{
    public GameObject InviteInfoPre;
    public GameObject ListRoot;

    private List<string> m_InviteList = new List<string>();
    private float m_RowHeight = 100f;

    public void F_ShowAlert(string Parameter)
    {
        safeUseDB();
        RegisterEventHandle(EM_GAMEEVENT.EscCloseAlert, this);
        m_InviteList.Clear();
        Dictionary<string, List<string>> friends = m_ControlMgr.m_DBMgr.m_LvDB.V_Friend;
        if (friends != null)
        {
            int index = 0;
            foreach (KeyValuePair<string, List<string>> kv in friends)
            {
                CreateInviteInfo(index, kv.Key, kv.Value[0], kv.Value[1]);
                index++;
            }
        }
    }

    private void CreateInviteInfo(int index, string FBID, string name, string url)
    {
        GameObject go = (GameObject)Instantiate(InviteInfoPre);
        go.name = "Invite_" + index;
        go.transform.parent = ListRoot.transform;
        go.transform.localScale = new Vector3(1, 1, 1);
        go.transform.localPosition = new Vector3(0, -index * m_RowHeight, -10);
        InviteInfo_pre infoScr = go.GetComponent<InviteInfo_pre>();
        if (infoScr != null)
        {
            infoScr.F_initInviteInfo(FBID, name, url, this.gameObject);
            // Every friend starts picked; OnClickAdd sets the row's buttons and this list to match.
            infoScr.OnClickAdd();
            infoScr.F_StartGetIcon();
        }
    }

    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        if (EventId == EM_GAMEEVENT.EscCloseAlert)
        {
            OnClickClose();
        }
    }

    public void OnAddInvite(string FBID)
    {
        if (!m_InviteList.Contains(FBID))
        {
            m_InviteList.Add(FBID);
        }
    }

    public void OnRemoveInvite(string FBID)
    {
        m_InviteList.Remove(FBID);
    }

    void OnClickInvite()
    {
        if (m_InviteList.Count > 0)
        {
            m_ControlMgr.m_PhoneHelper.F_FBInvitFriend(m_InviteList.ToArray());
        }
        OnClickClose();
    }

    void OnClickClose()
    {
        UnregisterObjEvent(this);
        m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.forgo, string.Empty, string.Empty);
    }
}
