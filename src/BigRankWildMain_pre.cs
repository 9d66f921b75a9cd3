using UnityEngine;

/// <summary>
/// Plays the big rank wild animation on the reward panel and ends with EndBigRankWild. It stays
/// shown until the panel's next StartSpin (CleanBigRankWild).
/// </summary>
public class BigRankWildMain_pre : RewardEffMain_pre
{
    protected override string V_EndMsg { get { return "EndBigRankWild"; } }
    protected override bool V_KeepShown { get { return true; } }

    /// <summary>
    /// bigRankWild is the machine's BigRankWild setting (SlotsMachineDB.V_BigRankWild); the
    /// animation here is the same whatever it holds.
    /// </summary>
    public void Init(GameObject father, string bigRankWild)
    {
        Init(father);
    }
}
