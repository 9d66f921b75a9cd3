using UnityEngine;

/// <summary>
/// The Medusa respin bar over the reels. Openjihuo lights its activation effect. OpenLongIcon
/// expands the reels listed in the mission's ExpandingRowArr: their long wilds (LongIconObj, one
/// per reel) show, the reels go into SlotsMachineDB.ExpandingRowListNext (whose symbols then skip
/// their own win animation), and m_LongIconTime seconds later the win display goes on
/// (SpinEndShowWinRule on "LinePanel"). The expanded reels stay while the mission's Medusa respin
/// runs (HasMedusaRespin); the first StartSpin without one folds them back.
/// </summary>
public class MedusaRespinGame_pre : ViewBase, EventHandler
{
    public GameObject JihuoEff;
    public GameObject[] LongIconObj;

    private MissionDB.MissionInfo m_myMission;
    private float m_LongIconTime = 2.0f;

    public void InitScr(GameObject father)
    {
        safeUseDB();
        m_myMission = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission;
        RegisterEventHandle(EM_GAMEEVENT.StartSpin, this);
    }

    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        if (EventId == EM_GAMEEVENT.StartSpin && !m_myMission.HasMedusaRespin)
        {
            JihuoEff.SetActive(false);
            for (int i = 0; i < LongIconObj.Length; i++)
            {
                LongIconObj[i].SetActive(false);
            }
            m_ControlMgr.m_DBMgr.m_slotsDB.ExpandingRowListNext.Clear();
        }
    }

    public void Openjihuo()
    {
        JihuoEff.SetActive(true);
    }

    public void OpenLongIcon()
    {
        foreach (string row in m_myMission.ExpandingRowArr)
        {
            if (!m_ControlMgr.m_DBMgr.m_slotsDB.ExpandingRowListNext.Contains(row))
            {
                m_ControlMgr.m_DBMgr.m_slotsDB.ExpandingRowListNext.Add(row);
            }
            LongIconObj[int.Parse(row)].SetActive(true);
        }
        Invoke("LongIconEnd", m_LongIconTime);
    }

    private void LongIconEnd()
    {
        GameObject.Find("LinePanel").SendMessage("SpinEndShowWinRule");
    }

    void OnDestroy()
    {
        UnregisterObjEvent(this);
    }
}
