using UnityEngine;

/// <summary>
/// Plays the icon-to-wild change trigger animation on the reward panel and ends with EndIconWild. It stays shown until the panel's next StartSpin.
/// </summary>
public class IconWildMain_pre : RewardEffMain_pre
{
    protected override string V_EndMsg { get { return "EndIconWild"; } }
    protected override bool V_KeepShown { get { return true; } }
}
