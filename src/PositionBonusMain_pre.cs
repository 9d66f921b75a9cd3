using UnityEngine;

/// <summary>
/// Plays the position bonus on the reward panel: one PositionBonusAnim_pre is placed on every cell
/// of V_PositionBonusPos, and after m_EffTime seconds the object that created this one (the
/// "RewardPanel") is told with EndPositionBonus, which destroys it. The cell animations remove
/// themselves when their frames have run.
/// </summary>
public class PositionBonusMain_pre : ViewBase
{
    public GameObject PositionBonusAnimPre;

    private GameObject m_Father;
    private bool m_IfPlay = false;
    private float m_EffTimeGo = 0;
    private float m_EffTime = 2.5f;

    public void Init(GameObject father)
    {
        safeUseDB();
        m_Father = father;
        foreach (int index in m_ControlMgr.m_DBMgr.m_slotsDB.V_PositionBonusPos)
        {
            CreatePositionBonusAnim(index);
        }
        m_EffTimeGo = 0;
        m_IfPlay = true;
    }

    void CreatePositionBonusAnim(int index)
    {
        Vector3 tmpPos = m_ControlMgr.m_DBMgr.m_RewardConfig.F_GetPosByIconIndex(index);
        GameObject tmpObj = (GameObject)Instantiate(PositionBonusAnimPre);
        tmpObj.name = "PositionBonusAnim_" + index;
        tmpObj.transform.parent = this.transform;
        tmpObj.transform.localPosition = new Vector3(tmpPos.x, tmpPos.y, -1f);
        tmpObj.transform.localScale = new Vector3(1f, 1f, 1f);
    }

    void Update()
    {
        if (m_IfPlay)
        {
            m_EffTimeGo += Time.deltaTime;
            if (m_EffTimeGo >= m_EffTime)
            {
                m_IfPlay = false;
                m_Father.SendMessage("EndPositionBonus");
            }
        }
    }
}
