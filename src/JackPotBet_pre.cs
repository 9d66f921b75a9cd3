using UnityEngine;

/// <summary>
/// Tells the player, on entering the machine, the bets that play for its jackpot (the mission's
/// JackpotBet, already added to the bet list). Closing it returns Cancel.
/// </summary>
public class JackPotBet_pre : ViewBase, AlertHandler
{
    public UILabel BetLab;

    public void F_ShowAlert(string Parameter)
    {
        safeUseDB();
        string bets = string.Empty;
        foreach (long bet in m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.JackpotBet)
        {
            bets += (bets == string.Empty ? "" : ", ") + bet.ToString("n0");
        }
        BetLab.text = bets;
    }

    public void F_ClosedAlert()
    {
        OnClickClose();
    }

    void OnClickClose()
    {
        m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.Cancel, string.Empty, string.Empty);
    }
}
