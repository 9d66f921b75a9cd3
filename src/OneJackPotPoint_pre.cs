using UnityEngine;

/// <summary>
/// One collect point of OneJackPotBar_pre: it shows the amount it carries, flies from its cell to
/// the bar's head in the bar's space, then tells the bar EndWalletPoint and removes itself.
/// </summary>
public class OneJackPotPoint_pre : MonoBehaviour
{
    public UILabel NumLab;

    private Vector3 m_StartPos;
    private Vector3 m_EndPos;
    private bool m_IfFly = false;
    private float m_FlyTimeGo = 0;
    private float m_FlyTime = 0.8f;

    public void F_Init(float fromX, float fromY, float toX, float toY, int num)
    {
        NumLab.text = num.ToString();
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
                transform.parent.gameObject.SendMessage("EndWalletPoint");
                Destroy(gameObject);
            }
            else
            {
                transform.localPosition = Vector3.Lerp(m_StartPos, m_EndPos, m_FlyTimeGo / m_FlyTime);
            }
        }
    }
}
