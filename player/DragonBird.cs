// The dragons bar and the two-bird wild bar of the slot machine: the parts their prefabs wire or hold in lists.
using UnityEngine;

namespace HeadlessPlayer
{
    public static partial class Scenes
    {
        /// <summary>
        /// The dragons bar ("GameBarResources/DragonsBar"): each of its four counters slides out and back by a tween
        /// that calls back MoveEndDragons1..4 at either end.
        /// </summary>
        static GameObject DragonsBar(GameObject prefabs)
        {
            DragonsBar_pre bar = Child(prefabs, "DragonsBar").AddComponent<DragonsBar_pre>();
            bar.TweenDragons1 = Tween<TweenPosition>(Child(bar.gameObject, "Dragons1"), bar.gameObject, "MoveEndDragons1");
            bar.TweenDragons2 = Tween<TweenPosition>(Child(bar.gameObject, "Dragons2"), bar.gameObject, "MoveEndDragons2");
            bar.TweenDragons3 = Tween<TweenPosition>(Child(bar.gameObject, "Dragons3"), bar.gameObject, "MoveEndDragons3");
            bar.TweenDragons4 = Tween<TweenPosition>(Child(bar.gameObject, "Dragons4"), bar.gameObject, "MoveEndDragons4");
            Wire(bar);
            return bar.gameObject;
        }

        /// <summary>The two-bird wild bar ("GameBarResources/TwoBirdWild"): its bird prefab holds one look per flight direction, both off.</summary>
        static GameObject TwoBirdWildBar(GameObject prefabs)
        {
            TwoBirdWild_pre bar = Child(prefabs, "TwoBirdWild").AddComponent<TwoBirdWild_pre>();
            TwoBirdFly_pre bird = Child(prefabs, "TwoBirdFly").AddComponent<TwoBirdFly_pre>();
            bird.BirdObj = Off(Children(bird.gameObject, "Bird", 2));
            bar.TwoBirdFlyPre = bird.gameObject;
            Wire(bar);
            return bar.gameObject;
        }
    }
}
