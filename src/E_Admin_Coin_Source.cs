/// <summary>
/// Where added coins came from, the "E:" field of the "T0G" analysis log. Other callers write the
/// codes as numbers (3 piggy, 4 bag, 5 welcome, 7 video, 8 daily task, 9 turntable, 10 race, 12
/// shop, 13 big win); these two are not known, so they take the free codes 1 and 2.
/// </summary>
public enum E_Admin_Coin_Source
{
    RateUs = 1,
    GoogleAd = 2
}
