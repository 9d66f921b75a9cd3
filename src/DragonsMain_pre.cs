using UnityEngine;

/// <summary>
/// Plays the dragons trigger animation on the reward panel. When it ends, DargonsEnd "999" makes
/// DragonsBar_pre reload all four counters from the latest spin data, and the object that created
/// this one (the "RewardPanel") is told with EndDragons, which destroys it.
/// </summary>
public class DragonsMain_pre : RewardEffMain_pre
{
    protected override string V_EndMsg { get { return "EndDragons"; } }

    protected override void F_EffEnd()
    {
        safeUseDB();
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.DargonsEnd, "999", null);
        base.F_EffEnd();
    }
}
