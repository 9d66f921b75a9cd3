// Stand-in for NGUI's UISlider: holds its value between 0 and 1.
using UnityEngine;

public class UISlider : MonoBehaviour
{
    float m_Value = 1f;

    public float sliderValue
    {
        get { return m_Value; }
        set { m_Value = Mathf.Clamp01(value); }
    }
}
