// Stand-in for NGUI's UIScrollBar: holds its scroll position between 0 and 1.
using UnityEngine;

public class UIScrollBar : MonoBehaviour
{
    float m_Value;

    public float scrollValue
    {
        get { return m_Value; }
        set { m_Value = Mathf.Clamp01(value); }
    }
}
