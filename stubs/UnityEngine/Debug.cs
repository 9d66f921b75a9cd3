// Stand-in for UnityEngine.Debug: log lines go to standard output and to the registered log callback.
using System;

namespace UnityEngine
{
    /// <summary>
    /// Unity's LogType also has an Assert member (value 1), which this stub leaves out; the other
    /// four members keep Unity's values.
    /// </summary>
    public enum LogType { Error = 0, Warning = 2, Log = 3, Exception = 4 }

    public static class Debug
    {
        public static void Log(object message) { Write(LogType.Log, message, null); }
        public static void LogWarning(object message) { Write(LogType.Warning, message, null); }
        public static void LogError(object message) { Write(LogType.Error, message, null); }
        public static void LogException(Exception exception)
        {
            lock (Engine.Exceptions) Engine.Exceptions.Add(exception);
            Write(LogType.Exception, exception.GetType().Name + ": " + exception.Message, exception.StackTrace);
        }

        static bool s_InCallback;
        static void Write(LogType type, object message, string stack)
        {
            string text = message == null ? "Null" : message.ToString();
            string line = (type == LogType.Log ? "" : type + ": ") + text;
            if (Engine.LogToConsole) Console.WriteLine(type == LogType.Exception && stack != null ? line + "\n" + stack : line);
            Application.LogCallback cb = Application.s_LogCallback;
            // like the engine's RegisterLogCallback, only lines logged on the main (frame) thread reach the callback
            if (cb == null || s_InCallback || Engine.s_MainThread != 0 && System.Threading.Thread.CurrentThread.ManagedThreadId != Engine.s_MainThread) return;
            s_InCallback = true;
            try { cb(text, stack ?? "", type); }
            catch (Exception e) { Console.WriteLine("Exception in log callback: " + e); }
            finally { s_InCallback = false; }
        }
    }
}
