using UnityEngine;

/// <summary>
/// The jump wild bar above the reels. On hasJumpWild it plays the jump effect for m_JumpTime
/// seconds, holding the reels' stop as long (SlotsMachineDB.StopSpinTime, as the phoenix bar
/// does), and then hands back to the win display (SlotsWinLineMgr.JumpWildOK on "LinePanel").
/// </summary>
public class JumpWild_pre : ViewBase, EventHandler
{
    public GameObject JumpEff;

    private bool m_IfJump = false;
    private float m_JumpTimeGo = 0;
    private float m_JumpTime = 1.5f;

    public void InitScr(GameObject father)
    {
        safeUseDB();
        RegisterEventHandle(EM_GAMEEVENT.hasJumpWild, this);
    }

    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        if (EventId == EM_GAMEEVENT.hasJumpWild)
        {
            JumpEff.SetActive(true);
            m_ControlMgr.m_DBMgr.m_slotsDB.StopSpinTime = m_JumpTime;
            m_JumpTimeGo = 0;
            m_IfJump = true;
        }
    }

    void Update()
    {
        if (m_IfJump)
        {
            m_JumpTimeGo += Time.deltaTime;
            if (m_JumpTimeGo >= m_JumpTime)
            {
                m_IfJump = false;
                JumpEff.SetActive(false);
                m_ControlMgr.m_DBMgr.m_slotsDB.StopSpinTime = 0f;
                GameObject.Find("LinePanel").GetComponent<SlotsWinLineMgr>().JumpWildOK();
            }
        }
    }

    void OnDestroy()
    {
        UnregisterObjEvent(this);
    }
}
