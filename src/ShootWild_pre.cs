using UnityEngine;

/// <summary>
/// A wild flying over the reward panel from where it was placed to the cell that turns wild. On
/// landing it tells its parent (the "RewardPanel") CleanShootWildObjAndCreatWild with that cell,
/// which puts the wild there and, once every flight has landed, destroys the flyers.
/// </summary>
public class ShootWild_pre : MonoBehaviour
{
    private int m_Index;
    private Vector3 m_StartPos;
    private Vector3 m_EndPos;
    private bool m_IfFly = false;
    private float m_FlyTimeGo = 0;
    private float m_FlyTime = 0.6f;

    public void F_Init(int index, float endX, float endY)
    {
        m_Index = index;
        m_StartPos = transform.localPosition;
        m_EndPos = new Vector3(endX, endY, m_StartPos.z);
        m_FlyTimeGo = 0;
        m_IfFly = true;
    }

    void Update()
    {
        if (m_IfFly)
        {
            m_FlyTimeGo += Time.deltaTime;
            if (m_FlyTimeGo >= m_FlyTime)
            {
                m_IfFly = false;
                transform.localPosition = m_EndPos;
                transform.parent.gameObject.SendMessage("CleanShootWildObjAndCreatWild", m_Index);
            }
            else
            {
                transform.localPosition = Vector3.Lerp(m_StartPos, m_EndPos, m_FlyTimeGo / m_FlyTime);
            }
        }
    }
}
