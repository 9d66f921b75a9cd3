/// <summary>
/// Plays the reveal trigger animation on the reward panel and ends with EndReveal.
/// </summary>
public class RevealMain_pre : RewardEffMain_pre
{
    protected override string V_EndMsg { get { return "EndReveal"; } }
}
