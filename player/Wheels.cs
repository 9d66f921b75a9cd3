// The wheel bars and pop-ups of the slot machine (miner's gold, unicorn magic, soaring eagle): the parts their prefabs hold in lists.
using System;
using UnityEngine;

namespace HeadlessPlayer
{
    public static partial class Scenes
    {
        /// <summary>
        /// The miner's gold bar ("GameBarResources/MinersGoldTurntable"): its twenty mine covers (each a sprite
        /// animation played when it breaks) and carts, the wheel's eight slots (rest angle and place of each) with
        /// its three rings, and one label prefab per slot type (jackpot, multiplier, coins, free spins); the parts
        /// its own steps switch on start switched off, its multiplier at "1".
        /// </summary>
        static GameObject MinersGoldBar(GameObject prefabs)
        {
            MinersGoldTurntable_pre bar = Child(prefabs, "MinersGoldTurntable").AddComponent<MinersGoldTurntable_pre>();
            bar.Gai = new GameObject[20];
            bar.MinersCar = new GameObject[20];
            for (int i = 0; i < 20; i++)
            {
                bar.Gai[i] = Child(bar.gameObject, "Gai" + i);
                bar.Gai[i].AddComponent<UISprite>();
                bar.Gai[i].AddComponent<UISpriteAnimation>().enabled = false;
                bar.MinersCar[i] = Off(Child(bar.gameObject, "MinersCar" + i));
            }
            bar.SetAngles = new float[8];
            bar.TurntableLable = new GameObject[8];
            for (int i = 0; i < 8; i++)
            {
                bar.SetAngles[i] = i * 45f;
                bar.TurntableLable[i] = Child(bar.gameObject, "TurntableLable" + i);
            }
            bar.TurntableBg = Children(bar.gameObject, "TurntableBg", 3);
            bar.TurntableLablePre = Children(prefabs, "MinersLable", 4);
            foreach (GameObject lable in bar.TurntableLablePre)
            {
                Child(lable, "Sprite").AddComponent<UISprite>();
                Child(lable, "Label").AddComponent<UILabel>();
            }
            Wire(bar);
            bar.BonusMult.text = "1";
            Off(bar.FingerEff, bar.FingerEff1, bar.FingerEff2, bar.MinersCarEff, bar.MiniTurntableEff, bar.TurntableAll, bar.SpinObj, bar.BonusCollect.gameObject);
            return bar.gameObject;
        }

        /// <summary>The soaring eagle bar ("GameBarResources/SoaringEaglePlayer"): one multiplier prefab each for 5, 8, 18, 38, 88.</summary>
        static GameObject SoaringEagleBar(GameObject prefabs)
        {
            SoaringEaglePlayer_pre bar = Child(prefabs, "SoaringEaglePlayer").AddComponent<SoaringEaglePlayer_pre>();
            bar.MutilPre = Array.ConvertAll(new[] { "5", "8", "18", "38", "88" }, n => Child(prefabs, "EagleMutil" + n));
            Wire(bar);
            return bar.gameObject;
        }

        /// <summary>
        /// The unicorn wheel's result (its four looks start switched off, its start button off until its own
        /// Invoke) and the horse pick: fourteen horses (a sprite, a tap mark, a label, an arrow, a collider each),
        /// the arrows and level lights, the levels' win effects and captions. The eighth wild-change effect
        /// ("AllEff/ChangingCollectEff/7_ChangingCollectEffPrefab", Changing8_pre): one small and one big blast per cell.
        /// </summary>
        static void WireWheelPopups()
        {
            UnicornMagicTurntableBonus_pre wheel = Popup<UnicornMagicTurntableBonus_pre>("UnicornMagicTurntableBonus");
            Off(wheel.Wild, wheel.Gril, wheel.Man, wheel.xiaoyouxi);
            wheel.STARTCollider.enabled = false;

            UnicornMagicMiniGame_pre pick = Popup<UnicornMagicMiniGame_pre>("UnicornMagicMiniGame");
            pick.Unicorn = Objects(Parts<BoxCollider>(pick, "Unicorn", 14));
            foreach (GameObject horse in pick.Unicorn)
            {
                Child(horse, "Sprite").AddComponent<UISprite>();
                Off(Child(horse, "dianji"));
                Child(horse, "Label").AddComponent<UILabel>();
                Off(Child(horse, "jiantou"));
            }
            pick.jiantou = Off(Objects(Parts<Transform>(pick, "jiantou", 4)));
            pick.jihuo = Off(Objects(Parts<Transform>(pick, "jihuo", 3)));
            pick.BonusFeiEff = Off(Objects(Parts<Transform>(pick, "BonusFeiEff", 3)));
            pick.MultTitle = Parts<UILabel>(pick, "MultTitle", 3);
            pick.MultTitle2 = Parts<UILabel>(pick, "MultTitle2", 3);
            Off(pick.BonusFei, pick.CollectEff1, pick.CollectEff2, pick.CollectEff3);
            pick.CollectAnim.enabled = false;

            const string blast = "AllEff/ChangingCollectEff/7_ChangingCollectEffPrefab";
            Engine.RegisterPrefab(blast, typeof(Changing8_pre));
            Changing8_pre blasts = ((GameObject)Resources.Load(blast)).GetComponent<Changing8_pre>();
            blasts.BoomUI = Off(Objects(Parts<Transform>(blasts, "BoomUI", 15)));
            blasts.BigBoomUI = Off(Objects(Parts<Transform>(blasts, "BigBoomUI", 15)));
        }
    }
}
