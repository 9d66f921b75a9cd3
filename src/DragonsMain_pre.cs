using UnityEngine;

/// <summary>
/// Plays the dragons trigger animation on the reward panel. When it ends, DargonsEnd "999" makes
/// DragonsBar_pre reload all four counters from the latest spin data, and the object that created
/// this one (the "RewardPanel") is told with EndDragons, which destroys it.
/// </summary>
public class DragonsMain_pre : ViewBase
{
    public GameObject EffObj;

    private GameObject m_Father;
    private bool m_IfPlay = false;
    private float m_EffTimeGo = 0;
    private float m_EffTime = 2.0f;

    public void Init(GameObject father)
    {
        safeUseDB();
        m_Father = father;
        EffObj.SetActive(true);
        m_EffTimeGo = 0;
        m_IfPlay = true;
    }

    void Update()
    {
        if (m_IfPlay)
        {
            m_EffTimeGo += Time.deltaTime;
            if (m_EffTimeGo >= m_EffTime)
            {
                m_IfPlay = false;
                EffObj.SetActive(false);
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.DargonsEnd, "999", null);
                m_Father.SendMessage("EndDragons");
            }
        }
    }
}
