/// <summary>
/// Called by OutLog once the log upload has finished, so the e-mail can be sent after it.
/// </summary>
public delegate void SendEmailJarHandle();
