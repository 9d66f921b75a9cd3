using UnityEngine;

/// <summary>
/// Plays the compass-wild trigger animation on the reward panel and ends with EndCompassWild.
/// </summary>
public class CompassWildMain_pre : RewardEffMain_pre
{
    protected override string V_EndMsg { get { return "EndCompassWild"; } }
}
