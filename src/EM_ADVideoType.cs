/// <summary>
/// 免费视频 视频类型
/// </summary>
public enum EM_ADVideoType
{
    /// <summary>
    /// Display offers
    /// </summary>
    DisplayOffers= 1,
    /// <summary>
    /// Not Display offers
    /// </summary>
    NoDisplayOffers=2,
    /// <summary>
    /// Display Success
    /// </summary>
    DisplaySuccess=3,
    /// <summary>
    /// Display Faild
    /// </summary>
    DisplayFaild=4,
    /// <summary>
    /// Offers ERROR
    /// </summary>
    OffersError=5,
    /// <summary>
    /// 首次启动 显示广告 显示
    /// </summary>
    FirstNoOffersYes=6,
    /// <summary>
    /// 首次启动 显示广告 不显示
    /// </summary>
    FirstNoOffersNo=7
}
