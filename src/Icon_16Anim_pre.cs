using UnityEngine;

/// <summary>
/// The light-up of one jackpot symbol (icon 16) before OneJackPotBar_pre sends out its collect
/// points. The bar makes one per symbol; each plays for m_AnimTime seconds, and the last one to
/// finish tells the bar EndIcon16_Anim, so the points start once. Each removes itself when done.
/// </summary>
public class Icon_16Anim_pre : MonoBehaviour
{
    public GameObject AnimObj;

    private GameObject m_Father;
    private bool m_IfPlay = false;
    private bool m_IsEnd = false;
    private float m_AnimTimeGo = 0;
    private float m_AnimTime = 1.5f;

    public void F_Init2(GameObject father)
    {
        m_Father = father;
        AnimObj.SetActive(true);
        m_AnimTimeGo = 0;
        m_IsEnd = false;
        m_IfPlay = true;
    }

    void Update()
    {
        if (m_IfPlay)
        {
            m_AnimTimeGo += Time.deltaTime;
            if (m_AnimTimeGo >= m_AnimTime)
            {
                m_IfPlay = false;
                m_IsEnd = true;
                if (IsLastToEnd())
                {
                    m_Father.SendMessage("EndIcon16_Anim");
                }
                Destroy(gameObject);
            }
        }
    }

    private bool IsLastToEnd()
    {
        foreach (Icon_16Anim_pre other in m_Father.GetComponentsInChildren<Icon_16Anim_pre>())
        {
            if (!other.m_IsEnd)
            {
                return false;
            }
        }
        return true;
    }
}
