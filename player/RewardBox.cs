// The win box of one reel cell (RewardBoxNew_pre), which the win display (ShowRewardRuleNew_pre) copies for each cell of a win.
using System.Reflection;
using UnityEngine;

namespace HeadlessPlayer
{
    public static partial class Scenes
    {
        /// <summary>
        /// The box prefab: what it copies onto its cell (the symbol's still sprite, the symbol and long-symbol
        /// animation sprites, the new-type frame, the multiplier effects) are prefabs of their own, each a sprite,
        /// and its animation atlases are shared blanks, all outside the box; the frame sprite is its own child.
        /// </summary>
        static GameObject RewardBox(GameObject prefabs)
        {
            RewardBoxNew_pre box = Child(prefabs, "RewardBoxNew").AddComponent<RewardBoxNew_pre>();
            foreach (FieldInfo f in typeof(RewardBoxNew_pre).GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
            {
                if (f.FieldType == typeof(UIAtlas)) f.SetValue(box, Child(prefabs, "RewardBox" + f.Name).AddComponent<UIAtlas>());
                if (f.FieldType == typeof(GameObject)) f.SetValue(box, Child(prefabs, "RewardBox" + f.Name).AddComponent<UISprite>().gameObject);
            }
            Wire(box);
            return box.gameObject;
        }
    }
}
