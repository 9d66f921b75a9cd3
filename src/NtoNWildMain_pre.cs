/// <summary>
/// Plays the N-to-N wild trigger animation on the reward panel and ends with EndNtoNWild.
/// </summary>
public class NtoNWildMain_pre : RewardEffMain_pre
{
    protected override string V_EndMsg { get { return "EndNtoNWild"; } }
}
