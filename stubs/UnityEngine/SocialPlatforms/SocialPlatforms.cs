// Stand-in for the UnityEngine.SocialPlatforms namespace: the game names it in a using line but calls none of its types.
namespace UnityEngine.SocialPlatforms
{
    internal static class NamespaceMarker { }
}
