using UnityEngine;

/// <summary>
/// The jackpot bar below the reels: for each jackpot of the mission (MissionInfo.JackPot) its value
/// and how far its bar has filled. The entries are read in the layout of the spin reply's jackpot
/// list (SlotsMachineDB.SpinResult.cs: "id_go_all_value_bonus", comma separated), in order, one per label.
/// </summary>
public class JackPotBar_pre : ViewBase
{
    public UILabel[] JackPotLab;
    public UISlider[] JackPotSlide;

    private MissionDB.MissionInfo m_myMission;

    public void InitJackPot()
    {
        safeUseDB();
        m_myMission = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission;
        if (m_myMission.JackPot == string.Empty)
        {
            return;
        }
        string[] allJackPot = m_myMission.JackPot.Split(',');
        for (int i = 0; i < allJackPot.Length && i < JackPotLab.Length; i++)
        {
            string[] value = allJackPot[i].Split('_');
            int jackPotGo = int.Parse(value[1]);
            int jackPotAll = int.Parse(value[2]);
            JackPotLab[i].text = float.Parse(value[3]).ToString("n0");
            if (jackPotAll > 0)
            {
                JackPotSlide[i].sliderValue = (float)jackPotGo / jackPotAll;
            }
        }
    }
}
