/*
 * Toggles an info panel. OnClickFirst opens it by hiding FirstObj and playing SecondTween forward,
 * or closes it by playing the tween back. Update closes an open panel once it has been open longer
 * than m_showTime seconds, and MoveEnd brings FirstObj and RaceBox back after it closes.
 */
using UnityEngine;

public class ShowInfo_pre : MonoBehaviour
{
    public GameObject FirstObj;
    public TweenPosition SecondTween;
    public BoxCollider RaceBox;

    bool m_IfShowInfo = false;

    bool m_IfShowInfo1 = true;
    bool m_IfShowInfo2 = true;

    float m_showGo = 0;
    float m_showTime = 6;

    void Start()
    {

    }

    void Update()
    {
        // The auto-close timer starts from zero each time the panel opens.
        if (m_IfShowInfo && m_IfShowInfo1 && m_IfShowInfo2)
        {
            m_showGo += Time.deltaTime;
            if (m_showGo > m_showTime)
            {
                m_showGo = 0;
                OnClickFirst();
            }
        }
    }

    void MoveEnd()
    {
        // MoveEnd acts only when the panel is closed, so a tween that finishes in the open state
        // leaves FirstObj hidden.
        if (!m_IfShowInfo)
        {
            FirstObj.SetActive(true);
            RaceBox.enabled = true;
        }
    }

    void OnClickFirst()
    {
      
        if (m_IfShowInfo) 
        {
            m_IfShowInfo = false;
            SecondTween.Play(false);
        }
        else 
        {
            m_IfShowInfo = true;
            m_showGo = 0;
            FirstObj.SetActive(false);
            SecondTween.Play(true);

        }
    }

}
