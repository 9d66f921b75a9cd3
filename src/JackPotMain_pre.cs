using UnityEngine;

/// <summary>
/// Plays the jackpot trigger animation on the reward panel and ends with EndJackPot.
/// </summary>
public class JackPotMain_pre : RewardEffMain_pre
{
    protected override string V_EndMsg { get { return "EndJackPot"; } }
}
