// Stand-in for NGUI's UITweener: base of the tweens; moves a factor between 0 and 1 over duration seconds of game time after delay, then reports its finish.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public float duration = 1f;
    public float delay;
    // The finish target as the prefab wires it: callWhenFinished is sent to eventReceiver.
    public GameObject eventReceiver;
    public string callWhenFinished;

    float m_Factor;
    float m_Direction = 1f;
    bool m_Started;
    float m_DelayLeft;

    void Update()
    {
        float dt = Time.deltaTime;
        if (!m_Started)
        {
            m_Started = true;
            m_DelayLeft = delay;
        }
        if (m_DelayLeft > 0f)
        {
            m_DelayLeft -= dt;
            if (m_DelayLeft > 0f) return;
            dt = -m_DelayLeft;
        }

        m_Factor += (duration > 0f ? dt / duration : 1f) * m_Direction;

        if (m_Factor >= 1f || m_Factor <= 0f)
        {
            m_Factor = Mathf.Clamp01(m_Factor);
            Sample(m_Factor);
            enabled = false;
            if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
                eventReceiver.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
        }
        else
        {
            Sample(m_Factor);
        }
    }

    public void Play() { Play(true); }

    // Plays towards `to` (forward) or back towards `from`, from where the factor stands.
    public void Play(bool forward)
    {
        m_Direction = forward ? 1f : -1f;
        enabled = true;
    }

    // Back to the start of the current direction, with the delay to wait again.
    public void Reset()
    {
        m_Started = false;
        m_Factor = m_Direction < 0f ? 1f : 0f;
        Sample(m_Factor);
    }

    // Applies the value at factor f (0 = from, 1 = to).
    protected abstract void Sample(float f);
}
