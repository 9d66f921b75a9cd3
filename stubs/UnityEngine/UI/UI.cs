// Stand-in for the UnityEngine.UI namespace: the game names it in using lines but calls none of its types.
namespace UnityEngine.UI
{
    internal static class NamespaceMarker { }
}
