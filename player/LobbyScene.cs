// The lobby ("Scence") and pack-loading ("test") scene builders.
using UnityEngine;

namespace HeadlessPlayer
{
    public static partial class Scenes
    {
        static void BuildLobby()
        {
            BuildPlaceholder();
        }

        static void BuildPackLoading()
        {
            BuildPlaceholder();
        }
    }
}
