using UnityEngine;

/// <summary>
/// Plays the compass-wild trigger animation on the reward panel: Init shows EffObj, and m_EffTime
/// seconds later the object that created this one (the "RewardPanel") is told with EndCompassWild.
/// The panel destroys this object when it gets EndCompassWild.
/// </summary>
public class CompassWildMain_pre : MonoBehaviour
{
    public GameObject EffObj;

    private GameObject m_Father;
    private bool m_IfPlay = false;
    private float m_EffTimeGo = 0;
    private float m_EffTime = 2.0f;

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
                EffObj.SetActive(false);
                m_Father.SendMessage("EndCompassWild");
            }
        }
    }
}
