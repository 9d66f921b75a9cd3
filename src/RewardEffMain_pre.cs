using UnityEngine;

/// <summary>
/// Base of the reward panel's trigger animations that SlotsRewardMgr creates (the ...Main_pre
/// classes): Init shows EffObj, and m_EffTime seconds later the object that created it (the
/// "RewardPanel") is sent V_EndMsg. Effects with V_KeepShown stay shown until the panel destroys
/// them at its next StartSpin; the others hide first, and the panel destroys them on the message.
/// </summary>
public class RewardEffMain_pre : ViewBase
{
    public GameObject EffObj;

    protected GameObject m_Father;
    private bool m_IfPlay = false;
    private float m_EffTimeGo = 0;
    private float m_EffTime = 2.0f;

    protected virtual string V_EndMsg { get { return string.Empty; } }
    protected virtual bool V_KeepShown { get { return false; } }

    public void Init(GameObject father)
    {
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
                if (!V_KeepShown)
                {
                    EffObj.SetActive(false);
                }
                F_EffEnd();
            }
        }
    }

    protected virtual void F_EffEnd()
    {
        m_Father.SendMessage(V_EndMsg);
    }
}
