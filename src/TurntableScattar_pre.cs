using UnityEngine;

/// <summary>
/// The scatter turntable (SlotsSet TurntableType): its wheel of SegmentCount segments turns to the
/// one the spin reply landed on (V_TurntableScattarResult), stays a moment and closes; the chain goes
/// on through its callback (the free-spin start, or the win rule).
/// </summary>
public class TurntableScattar_pre : ViewBase, AlertHandler
{
    public Transform Wheel;

    private const int SegmentCount = 6;
    private float m_TurnTime = 3f;
    private float m_ShowTime = 1f;

    public void F_ShowAlert(string Parameter)
    {
        safeUseDB();
        TweenRotation turn = Wheel.gameObject.AddComponent<TweenRotation>();
        turn.to = new Vector3(0, 0, -720f - 360f / SegmentCount * m_ControlMgr.m_DBMgr.m_slotsDB.V_TurntableScattarResult);
        turn.duration = m_TurnTime;
        turn.eventReceiver = gameObject;
        turn.callWhenFinished = "OnTurnEnd";
    }

    public void F_ClosedAlert()
    {
    }

    void OnTurnEnd()
    {
        Invoke("Close", m_ShowTime);
    }

    void Close()
    {
        m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.OK, string.Empty, string.Empty);
    }
}
