/// <summary>
/// Holds a request URL, a path name and its string-table callback.
/// </summary>
public class PostQueueInfo2
{
    public string url { get; set; }
    public string PathName { get; set; }
    public NetManager.RequestCallbackStringTable callBackFun { get; set; }
}
