/// <summary>
/// Holds shared constants: a purchase loading timeout and the default icon count per cell.
/// </summary>
public static class Constant
{

    public const float purchaseLoadingTimeOut = 30f;

    public const int IconNum = 2; //默认单格图标数量
}
