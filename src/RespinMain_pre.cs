using UnityEngine;

/// <summary>
/// The respin lock on one cell of the reward panel, showing the locked symbol. Each run of its
/// animation tells the object that created it (the "RewardPanel") FirstEndRespin after
/// m_FirstTime seconds, which shows the respins left, and EndRespin after m_EndTime seconds, which
/// goes on with the win display. The panel acts on the first report of each and destroys the
/// locks in CleanAllRespin.
/// </summary>
public class RespinMain_pre : MonoBehaviour
{
    public UISprite IconSprite;

    private GameObject m_Father;
    private bool m_IfPlay = false;
    private bool m_IfFirstEnd = false;
    private float m_PlayTimeGo = 0;
    private float m_FirstTime = 1.0f;
    private float m_EndTime = 2.0f;

    public void Init(int icon, GameObject father)
    {
        m_Father = father;
        IconSprite.spriteName = icon.ToString();
        IconSprite.enabled = true;
        StartAdmin();
    }

    /// <summary>
    /// Plays the lock animation again from the start, for a respin that adds to the locked cells.
    /// </summary>
    public void StartAdmin()
    {
        m_PlayTimeGo = 0;
        m_IfFirstEnd = false;
        m_IfPlay = true;
    }

    void Update()
    {
        if (m_IfPlay)
        {
            m_PlayTimeGo += Time.deltaTime;
            if (!m_IfFirstEnd && m_PlayTimeGo >= m_FirstTime)
            {
                m_IfFirstEnd = true;
                m_Father.SendMessage("FirstEndRespin");
            }
            if (m_PlayTimeGo >= m_EndTime)
            {
                m_IfPlay = false;
                m_Father.SendMessage("EndRespin");
            }
        }
    }
}
