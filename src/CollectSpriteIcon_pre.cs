using UnityEngine;

/// <summary>
/// A collected symbol flying into its collect bar (SpriteBar_pre, CollectWildTwoBar_pre). It
/// moves from the start to the end point in its parent's space, then tells the parent
/// EndWalletPoint and removes itself. OneJackPotPoint_pre and ShootWild_pre fly the same way.
/// </summary>
public class CollectSpriteIcon_pre : MonoBehaviour
{
    private Vector3 m_StartPos;
    private Vector3 m_EndPos;
    private bool m_IfFly = false;
    private float m_FlyTimeGo = 0;
    protected float m_FlyTime = 0.8f;

    public void F_Init(float fromX, float fromY, float toX, float toY)
    {
        m_StartPos = new Vector3(fromX, fromY, transform.localPosition.z);
        m_EndPos = new Vector3(toX, toY, transform.localPosition.z);
        transform.localPosition = m_StartPos;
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
                F_FlyEnd();
            }
            else
            {
                transform.localPosition = Vector3.Lerp(m_StartPos, m_EndPos, m_FlyTimeGo / m_FlyTime);
            }
        }
    }

    protected virtual void F_FlyEnd()
    {
        transform.parent.gameObject.SendMessage("EndWalletPoint");
        Destroy(gameObject);
    }
}
