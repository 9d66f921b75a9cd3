// Stand-in for the Facebook SDK's FB class: sign-in is not rebuilt, so the player is never logged in; Init reports done, and every request answers with an error through the game's callback, a frame later as the SDK would.
using System.Collections.Generic;
using Facebook;

public static class FB
{
    const string NotLoggedIn = "Facebook is not available: not logged in";

    static bool s_Initialized;

    public static bool IsInitialized { get { return s_Initialized; } }
    public static bool IsLoggedIn { get { return false; } }
    public static string UserId { get { return string.Empty; } }
    public static string AccessToken { get { return string.Empty; } }

    public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity = null, string authResponse = null)
    {
        PluginRunner.Later(() =>
        {
            s_Initialized = true;
            if (onInitComplete != null) onInitComplete();
        });
    }

    public static void Login(string scope = "", FacebookDelegate callback = null)
    {
        Fail(callback, "Facebook sign-in is not available");
    }

    // Nobody is logged in, so there is nothing to end.
    public static void Logout() { }

    public static void API(string query, HttpMethod method, FacebookDelegate callback = null, Dictionary<string, string> formData = null)
    {
        Fail(callback, NotLoggedIn);
    }

    public static void Feed(string toId, string link, string linkName, string linkCaption, string linkDescription, string picture,
        string mediaSource, string actionName, string actionLink, string reference, Dictionary<string, string[]> properties,
        FacebookDelegate callback)
    {
        Fail(callback, NotLoggedIn);
    }

    public static void AppRequest(string message, string[] to, List<object> filters, string[] excludeIds, int? maxRecipients,
        string data, string title, FacebookDelegate callback)
    {
        Fail(callback, NotLoggedIn);
    }

    static void Fail(FacebookDelegate callback, string error)
    {
        if (callback == null) return;
        PluginRunner.Later(() => callback(new FBResult(string.Empty, error)));
    }

    // App analytics go to Facebook's servers, which are not reached; events are dropped.
    public static class AppEvents
    {
        public static void LogEvent(string logEvent, float? valueToSum = null, Dictionary<string, object> parameters = null) { }
    }
}
