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
            wheel.TurntableObj = Objects(Parts<Transform>(wheel, "TurntableObj", 2));
            wheel.Turntable_value = Parts<UILabel>(wheel, "Turntable_value", 8);
            wheel.Turntable_goldValue = Parts<UILabel>(wheel, "Turntable_goldValue", 8);
            wheel.SetAngles = new float[8];
            for (int i = 0; i < 8; i++) wheel.SetAngles[i] = i * 45f + 22.5f;
            wheel.BuyTurntable = Off(Objects(Parts<Transform>(wheel, "BuyTurntable", 10)));
            wheel.MiniGoldTurntable = Off(Objects(Parts<Transform>(wheel, "MiniGoldTurntable", 5)));
            wheel.MiniGoldTurntableLable = Parts<UILabel>(wheel, "MiniGoldTurntableLable", 5);
            Off(wheel.GoldTurntable, wheel.Out, wheel.Buy, wheel.HasSpinGold, wheel.LoadingAdmin, wheel.LockButton);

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
