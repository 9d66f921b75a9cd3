using UnityEngine;

/// <summary>
/// Scene-change fade, created by AlertManager.F_PlayChangeAnim over the whole screen. F_ShowAAnim(true)
/// fades the screen out and then sends "OnChangeAnimPlayEnd" to CallObj (DBManager, which starts
/// loading the next scene); F_ShowAAnim(false), after the new scene is loaded, fades it in and
/// removes itself.
/// </summary>
public class ChangeScence_pre : ViewBase
{
    public GameObject CallObj;
    public float AnimTime = 0.5f;

    private UIWidget m_Widget;
    private bool m_IsChange;
    private bool m_IsPlay;
    private float m_TimeGo;

    public void F_ShowAAnim(bool isChange)
    {
        m_IsChange = isChange;
        m_IsPlay = true;
        m_TimeGo = 0f;
        m_Widget = GetComponentInChildren<UIWidget>();
        SetAlpha(0f);
    }

    void Update()
    {
        if (!m_IsPlay)
        {
            return;
        }
        m_TimeGo += Time.deltaTime;
        if (m_TimeGo < AnimTime)
        {
            SetAlpha(m_TimeGo / AnimTime);
            return;
        }
        SetAlpha(1f);
        m_IsPlay = false;
        if (m_IsChange)
        {
            if (CallObj != null)
            {
                CallObj.SendMessage("OnChangeAnimPlayEnd");
            }
        }
        else
        {
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Share of the fade played: the screen is covered as it goes out and uncovered as it comes in.
    /// </summary>
    private void SetAlpha(float played)
    {
        if (m_Widget != null)
        {
            Color color = m_Widget.color;
            color.a = m_IsChange ? played : 1f - played;
            m_Widget.color = color;
        }
    }
}
