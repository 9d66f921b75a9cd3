namespace NetManager
{
    /// <summary>
    /// Receives the text of a server reply (XML), or an empty string where the caller has no reply.
    /// </summary>
    public delegate void RequestCallbackStringTable(string xml);
}
