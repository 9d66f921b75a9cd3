using UnityEngine;

/// <summary>
/// Asks which of the machine's two jackpots (SlotsSet OneJackPot doubleJackPot) to play for. The
/// choice goes into V_SelectedDoubleJackPot, which the next spin sends as selJackpot; closing
/// without a choice takes the first.
/// </summary>
public class DoubleJackPot_pre : ViewBase, AlertHandler
{
    public void F_ShowAlert(string Parameter)
    {
        safeUseDB();
    }

    public void F_ClosedAlert()
    {
        OnClickClose();
    }

    void OnClickSelect0()
    {
        Select(0);
    }

    void OnClickSelect1()
    {
        Select(1);
    }

    void OnClickClose()
    {
        Select(0);
    }

    private void Select(int index)
    {
        m_ControlMgr.m_DBMgr.m_slotsDB.V_SelectedDoubleJackPot = index;
        m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.OK, string.Empty, string.Empty);
    }
}
