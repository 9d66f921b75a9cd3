// The pop-ups of the spin's small bonuses (the win multiplier wheel, the two-scatter pick, the free bet): the parts their prefabs hold in lists.
using System;
using UnityEngine;

namespace HeadlessPlayer
{
    public static partial class Scenes
    {
        /// <summary>
        /// The win multiplier wheel ("AllAlert/SpinTurntable"): its two wheels (main, gold) of eight values with each
        /// slot's rest angle, its ten bought-spin marks and the gold meter's five marks with their labels; the views its
        /// buttons switch to and the parts its steps switch on start switched off. The two-scatter pick
        /// ("AllAlert/TwoScatterSelect"): three boxes, each shrinking away when picked, and the icons they reveal. The
        /// free bet ("AllAlert/FreeBet") plays the free-bet icon's animation.
        /// </summary>
        static void WireSpinBonusPopups()
        {
            SpinTurntable_pre wheel = Popup<SpinTurntable_pre>("SpinTurntable");
            wheel.TurntableObj = Array.ConvertAll(Parts<Transform>(wheel, "TurntableObj", 2), t => t.gameObject);
            wheel.Turntable_value = Parts<UILabel>(wheel, "Turntable_value", 8);
            wheel.Turntable_goldValue = Parts<UILabel>(wheel, "Turntable_goldValue", 8);
            wheel.SetAngles = new float[8];
            for (int i = 0; i < 8; i++) wheel.SetAngles[i] = i * 45f + 22.5f;
            wheel.BuyTurntable = Array.ConvertAll(Parts<Transform>(wheel, "BuyTurntable", 10), t => Off(t.gameObject));
            wheel.MiniGoldTurntable = Array.ConvertAll(Parts<Transform>(wheel, "MiniGoldTurntable", 5), t => Off(t.gameObject));
            wheel.MiniGoldTurntableLable = Parts<UILabel>(wheel, "MiniGoldTurntableLable", 5);
            foreach (GameObject part in new[] { wheel.GoldTurntable, wheel.Out, wheel.Buy, wheel.HasSpinGold, wheel.LoadingAdmin, wheel.LockButton })
                part.SetActive(false);

            TwoScatterSelect_pre pick = Popup<TwoScatterSelect_pre>("TwoScatterSelect");
            pick.SelectBox = Array.ConvertAll(Parts<TweenScale>(pick, "SelectBox", 3), box =>
            {
                box.to = Vector3.zero;
                box.duration = 0.5f;
                box.enabled = false;
                return box.gameObject;
            });
            pick.IconSprite = Parts<UISprite>(pick, "IconSprite", 3);
            foreach (UISprite icon in pick.IconSprite) icon.gameObject.SetActive(false);

            Parts<FreeBetAnim_pre>(Popup<FreeBet_pre>("FreeBet"), "FreeBetAnim", 1);
        }
    }
}
