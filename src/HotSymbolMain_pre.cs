using UnityEngine;

/// <summary>
/// Plays the hot-symbol trigger animation on the reward panel and ends with EndHotSymbol.
/// </summary>
public class HotSymbolMain_pre : RewardEffMain_pre
{
    protected override string V_EndMsg { get { return "EndHotSymbol"; } }
}
