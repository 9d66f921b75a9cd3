using UnityEngine;

/// <summary>
/// The middle big icon on the reward panel. Init plays the icon growing (IconObj) and then tells
/// the object that created this one (the "RewardPanel") EndMiddleBigIcon. When the spin has a
/// middle big icon event, the panel later calls StartEff, which plays the event effect (EffObj)
/// and then tells it EndMiddleBigIconEff; the panel destroys this object there.
/// </summary>
public class MiddleBigIconMain_pre : MonoBehaviour
{
    public GameObject IconObj;
    public GameObject EffObj;

    private GameObject m_Father;

    private bool m_IfPlay = false;
    private float m_PlayTimeGo = 0;
    private float m_PlayTime = 2.0f;

    private bool m_IfEff = false;
    private float m_EffTimeGo = 0;
    private float m_EffTime = 2.0f;

    public void Init(GameObject father)
    {
        m_Father = father;
        IconObj.SetActive(true);
        m_PlayTimeGo = 0;
        m_IfPlay = true;
    }

    public void StartEff()
    {
        EffObj.SetActive(true);
        m_EffTimeGo = 0;
        m_IfEff = true;
    }

    void Update()
    {
        if (m_IfPlay)
        {
            m_PlayTimeGo += Time.deltaTime;
            if (m_PlayTimeGo >= m_PlayTime)
            {
                m_IfPlay = false;
                m_Father.SendMessage("EndMiddleBigIcon");
            }
        }

        if (m_IfEff)
        {
            m_EffTimeGo += Time.deltaTime;
            if (m_EffTimeGo >= m_EffTime)
            {
                m_IfEff = false;
                EffObj.SetActive(false);
                m_Father.SendMessage("EndMiddleBigIconEff");
            }
        }
    }
}
