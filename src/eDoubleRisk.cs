/// <summary>
/// Activity type ids read as plain ints. ActiveLimit is the time-limited offer: activity type 12,
/// which carries a product id in SettingDB's activity reply and which EM_ActiveType skips.
/// </summary>
public static class eDoubleRisk
{
    public const int ActiveLimit = 12;
}
