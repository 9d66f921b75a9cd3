using UnityEngine;

/// <summary>
/// One jackpot row of the gem pick bonus in AllJackPotReward_pre: it shows the jackpot's value and
/// lights one of its three marks each time a gem of that jackpot is picked.
/// </summary>
public class AllJackPotValue_pre : MonoBehaviour
{
    public UILabel ValueLab;
    public GameObject[] ValueMark;

    /// <summary>
    /// value is the jackpot amount as text. The row needs neither the bonus object nor its row
    /// number (counted from 1), since the bonus drives it through SetValueTrue.
    /// </summary>
    public void InitAllJackpotValue(GameObject father, int index, string value)
    {
        ValueLab.text = value;
    }

    /// <summary>
    /// markIndex is the number of gems of this jackpot picked so far minus one (0 to 2).
    /// </summary>
    public void SetValueTrue(int markIndex)
    {
        ValueMark[markIndex].SetActive(true);
    }
}
