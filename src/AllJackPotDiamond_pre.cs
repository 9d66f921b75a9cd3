using UnityEngine;

/// <summary>
/// One of the 16 gems of the gem pick bonus in AllJackPotReward_pre. A click reports the gem's
/// index to the bonus (OnClickDiamond), which answers with DiamondResult and the jackpot number
/// the pick revealed. At the end of the game every gem not picked is shown greyed.
/// </summary>
public class AllJackPotDiamond_pre : MonoBehaviour
{
    public UISprite DiaSprite;
    public GameObject ValueObj;
    public UISprite ValueSprite;
    public GameObject NotPickObj;

    private GameObject m_Father;
    private int m_Index;
    private bool m_IsOpen = false;

    /// <summary>
    /// value is the jackpot number this gem's slot holds in the mission; the value shown on a pick
    /// is the one DiamondResult gives.
    /// </summary>
    public void InitAllJackpotDia(GameObject father, int index, string value)
    {
        m_Father = father;
        m_Index = index;
    }

    void OnClick()
    {
        if (!m_IsOpen)
        {
            m_Father.SendMessage("OnClickDiamond", m_Index);
        }
    }

    /// <summary>
    /// isPick true shows the picked jackpot on this gem; false, sent to every gem when the game
    /// ends, shows the value greyed on the gems that were never picked.
    /// </summary>
    public void DiamondResult(bool isPick, int value)
    {
        if (m_IsOpen)
        {
            return;
        }
        m_IsOpen = true;
        DiaSprite.enabled = false;
        ValueSprite.spriteName = "AllJackpot" + value;
        ValueObj.SetActive(true);
        if (!isPick)
        {
            NotPickObj.SetActive(true);
        }
    }
}
