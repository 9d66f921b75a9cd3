using UnityEngine;

/// <summary>
/// Plays the big rank wild animation on the reward panel: Init shows EffObj, and m_EffTime seconds
/// later the object that created this one (the "RewardPanel") is told with EndBigRankWild. The
/// effect stays shown; the panel destroys this object at its next StartSpin (CleanBigRankWild).
/// </summary>
public class BigRankWildMain_pre : MonoBehaviour
{
    public GameObject EffObj;

    private GameObject m_Father;
    private bool m_IfPlay = false;
    private float m_EffTimeGo = 0;
    private float m_EffTime = 2.0f;

    /// <summary>
    /// bigRankWild is the machine's BigRankWild setting (SlotsMachineDB.V_BigRankWild); the
    /// animation here is the same whatever it holds.
    /// </summary>
    public void Init(GameObject father, string bigRankWild)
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
                m_Father.SendMessage("EndBigRankWild");
            }
        }
    }
}
