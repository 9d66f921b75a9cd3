using UnityEngine;

/// <summary>
/// The animation over a big (combined) symbol on the reward panel, placed by the panel at the big
/// symbol's top-left corner. After m_EffTime seconds the function named in Init is called on the
/// given object; the reward panel then destroys this one.
/// </summary>
public class BigIconAnim_pre : MonoBehaviour
{
    public GameObject BigIconEff;

    private GameObject m_CallBackObj;
    private string m_CallBackFun = string.Empty;
    private bool m_IfPlay = false;
    private float m_EffTimeGo = 0;
    private float m_EffTime = 3.0f;

    /// <summary>
    /// One effect serves every big symbol size, so bigType changes nothing here.
    /// </summary>
    public void Init(EM_BigAdminType bigType, GameObject backObj, string backFun)
    {
        m_CallBackObj = backObj;
        m_CallBackFun = backFun;
        BigIconEff.SetActive(true);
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
                m_CallBackObj.SendMessage(m_CallBackFun);
            }
        }
    }
}
