/// <summary>
/// 账号类型
/// </summary>
public enum EM_AccoutStyle
{
    /// <summary>
    /// 游客
    /// </summary>
    Guest = 0,
    /// <summary>
    /// Face
    /// </summary>
    FaceBook = 1,
    /// <summary>
    /// 未初始化
    /// </summary>
    None=2,
    /// <summary>
    /// 邮箱
    /// </summary>
    Emial=3
}
