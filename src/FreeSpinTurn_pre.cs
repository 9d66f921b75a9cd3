using UnityEngine;

/// <summary>
/// The free-spin wheel (SlotsSet FreeSpinTurn): its segments show the free-spin counts of the spin
/// reply (V_FreeSpinTurnTimes, numbered as that list); it turns for V_FreeSpinTurnTime seconds to the
/// segment won (the first of V_FreeSpinTurnReSult), shows that count a moment and closes; the chain
/// goes on to the free-spin start through its callback.
/// </summary>
public class FreeSpinTurn_pre : ViewBase, AlertHandler
{
    public Transform Wheel;
    public UILabel[] TimesLab;
    public UILabel WinLab;

    private float m_ShowTime = 1f;

    public void F_ShowAlert(string Parameter)
    {
        safeUseDB();
        SlotsMachineDB db = m_ControlMgr.m_DBMgr.m_slotsDB;
        for (int i = 0; i < TimesLab.Length; i++)
        {
            TimesLab[i].text = db.V_FreeSpinTurnTimes[i].ToString();
        }
        TweenRotation turn = Wheel.gameObject.AddComponent<TweenRotation>();
        turn.to = new Vector3(0, 0, -720f - 360f / TimesLab.Length * db.V_FreeSpinTurnReSult[0]);
        turn.duration = db.V_FreeSpinTurnTime;
        turn.eventReceiver = gameObject;
        turn.callWhenFinished = "OnTurnEnd";
    }

    public void F_ClosedAlert()
    {
    }

    void OnTurnEnd()
    {
        SlotsMachineDB db = m_ControlMgr.m_DBMgr.m_slotsDB;
        WinLab.text = db.V_FreeSpinTurnTimes[db.V_FreeSpinTurnReSult[0]].ToString();
        Invoke("Close", m_ShowTime);
    }

    void Close()
    {
        m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.OK, string.Empty, string.Empty);
    }
}
