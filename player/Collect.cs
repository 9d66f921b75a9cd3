// The big icon and collect bars of the slot machine (big icon, sprite bar, lit wild reels) and the doubled wilds: the parts their prefabs hold in lists.
using System;
using UnityEngine;

namespace HeadlessPlayer
{
    public static partial class Scenes
    {
        /// <summary>
        /// The big icon bar ("GameBarResources/BigIconFly"): one fly effect prefab per FlyEffNum, the holder of a spin's
        /// icons, and one big icon prefab per size (1x1, 1x3, 2x2, 3x3), each moving by tween with its picture fading by tween.
        /// </summary>
        static GameObject BigIconFlyBar(GameObject prefabs)
        {
            BigIconFly_pre bar = Child(prefabs, "BigIconFly").AddComponent<BigIconFly_pre>();
            bar.FlyEff = Children(prefabs, "BigIconFlyEff", 2);
            bar.BigIconFather = Child(prefabs, "BigIconFather");
            bar.BigIconXArr = Array.ConvertAll(new[] { "1x1", "1x3", "2x2", "3x3" }, n =>
            {
                GameObject icon = Child(prefabs, "BigIcon" + n);
                Tween<TweenPosition>(icon, null, null);
                GameObject picture = Child(icon, "Sprite");
                picture.AddComponent<UISprite>();
                Tween<TweenAlpha>(picture, null, null);
                return icon;
            });
            Wire(bar);
            return bar.gameObject;
        }

        /// <summary>
        /// The sprite bar ("GameBarResources/SpriteBar"): its slots for a bar of 9 and the two bars of 12, switched off,
        /// the sprite that flies to it (CollectSpriteIcon_pre), and its slide out by tween.
        /// </summary>
        static GameObject SpriteBar(GameObject prefabs)
        {
            SpriteBar_pre bar = Child(prefabs, "SpriteBar").AddComponent<SpriteBar_pre>();
            bar.SpriteCollects9 = Off(Children(bar.gameObject, "SpriteCollect9_", 9));
            bar.SpriteCollects12_1 = Off(Children(bar.gameObject, "SpriteCollect12_1_", 12));
            bar.SpriteCollects12_2 = Off(Children(bar.gameObject, "SpriteCollect12_2_", 12));
            bar.CollectSpriteIcon = Child(prefabs, "SpriteBarIcon");
            bar.CollectSpriteIcon.AddComponent<CollectSpriteIcon_pre>();
            Tween<TweenPosition>(bar.gameObject, null, null);
            Wire(bar);
            return bar.gameObject;
        }

        /// <summary>The lit wild reels bar ("GameBarResources/OnlyWildTwoBar"): each reel's light (two looks), switched off, and one multiplier prefab per value 1 to 5.</summary>
        static GameObject OnlyWildTwoBar(GameObject prefabs)
        {
            OnlyWildTwoBar_pre bar = Child(prefabs, "OnlyWildTwoBar").AddComponent<OnlyWildTwoBar_pre>();
            bar.chWildFristEff1 = Off(Children(bar.gameObject, "chWildFristEff1_", 5));
            bar.chWildFristEff2 = Off(Children(bar.gameObject, "chWildFristEff2_", 5));
            bar.WildMultLong = Array.ConvertAll(new[] { 1, 2, 3, 4, 5 }, i => Child(prefabs, "WildMultLong" + i));
            Wire(bar);
            return bar.gameObject;
        }

        /// <summary>The doubled wilds (SlotsRewardMgr's ChWildDouble_pre): one wild prefab per multiplier (2, 3, 5).</summary>
        static GameObject ChWildDouble(GameObject prefabs)
        {
            ChWildDouble_pre wilds = Child(prefabs, "ChWildDouble").AddComponent<ChWildDouble_pre>();
            wilds.ChWildDoubleNum = Array.ConvertAll(new[] { 2, 3, 5 }, i => Child(prefabs, "ChWildDouble" + i));
            return wilds.gameObject;
        }
    }
}
