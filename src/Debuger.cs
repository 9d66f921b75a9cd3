using UnityEngine;

/// <summary>
/// Log switch for the game's own messages: writes through UnityEngine.Debug while EnableLog is set.
/// PhoneHelper sets EnableLog on start (on for the debug server, off otherwise).
/// </summary>
public static class Debuger
{
    public static bool EnableLog = true;

    public static void Log(string message)
    {
        if (EnableLog)
        {
            Debug.Log(message);
        }
    }

    public static void LogWarning(string message)
    {
        if (EnableLog)
        {
            Debug.LogWarning(message);
        }
    }

    public static void LogError(string message)
    {
        if (EnableLog)
        {
            Debug.LogError(message);
        }
    }
}
