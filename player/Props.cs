// The spin pop-ups of the panda scatter and the collect drops: the parts their prefabs hold in lists or animate.
using UnityEngine;

namespace HeadlessPlayer
{
    public static partial class Scenes
    {
        /// <summary>
        /// The panda pop-up's five flying icons (each a sprite and a position tween, switched on one by one at the
        /// prefab's times, the sixth closing it); the collect drop's opening animation, which tells the pop-up
        /// OnStartCollect, and its last view switched off.
        /// </summary>
        static void WirePropPopups()
        {
            PandaAnim_pre panda = Popup<PandaAnim_pre>("PandaAnim");
            panda.PandaIcon = Parts<UISprite>(panda, "PandaIcon", 5);
            panda.PandaTween = Parts<TweenPosition>(panda, "PandaTween", 5);
            foreach (TweenPosition tween in panda.PandaTween) tween.gameObject.SetActive(false);
            panda.m_DelayEffTime1 = 0.2f;
            panda.m_DelayEffTime2 = 0.4f;
            panda.m_DelayEffTime3 = 0.6f;
            panda.m_DelayEffTime4 = 0.8f;
            panda.m_DelayEffTime5 = 1f;
            panda.m_DelayEffTime6 = 2f;

            AddCollectMis_pre drop = Popup<AddCollectMis_pre>("AddCollectMis");
            TweenScale opening = drop.First.AddComponent<TweenScale>();
            opening.eventReceiver = drop.gameObject;
            opening.callWhenFinished = "OnStartCollect";
            drop.Third.SetActive(false);
        }
    }
}
