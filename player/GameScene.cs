// The slot machine ("Game") scene builder.
using UnityEngine;

namespace HeadlessPlayer
{
    public static partial class Scenes
    {
        static void BuildGame()
        {
            BuildPlaceholder();
        }
    }
}
