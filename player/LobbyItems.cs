// The lobby's small items: the coins tracker and the timed activity badges, as the lobby scene holds them.
using System.Collections.Generic;
using UnityEngine;

namespace HeadlessPlayer
{
    public static partial class Scenes
    {
        /// <summary>
        /// Under "Center/LobbyItems": the coins tracker (CoinsTrack_pre: a button, its panel "Father" with
        /// three title and value rows) and the badges of the timed activities (CollectFast_pre,
        /// CoolDownShopping_pre, DoubleVip_pre, TruBo_pre, WinDouble_pre), each hidden until its activity runs, and
        /// the video button (VideoCoins_pre).
        /// </summary>
        static void BuildLobbyItems(GameObject center)
        {
            GameObject items = Child(center, "LobbyItems");
            CoinsTrack_pre track = Part<CoinsTrack_pre>(items, "CoinsTrack");
            track.gameObject.AddComponent<BoxCollider>();
            track.Father = Off(Child(track.gameObject, "Father"));
            track.m_TrackTitleLab = new List<UILabel>();
            track.m_TrackValueLab = new List<UILabel>();
            for (int i = 1; i <= 3; i++)
            {
                track.m_TrackTitleLab.Add(Part<UILabel>(track.Father, "Title" + i));
                track.m_TrackValueLab.Add(Part<UILabel>(track.Father, "Value" + i));
            }

            CollectFast_pre fast = Part<CollectFast_pre>(items, "CollectFast");
            fast.CollBox = fast.gameObject.AddComponent<BoxCollider>();
            fast.TruboIsOn = Off(Child(fast.gameObject, "TruboIsOn"));
            fast.SpeedUp = Off(Child(fast.gameObject, "SpeedUp"));

            CoolDownShopping_pre sale = Part<CoolDownShopping_pre>(items, "CoolDownShopping");
            sale.CollBox = sale.gameObject.AddComponent<BoxCollider>();
            sale.CollDownBg = Part<UISprite>(sale.gameObject, "CollDownBg");
            sale.Title = Part<UILabel>(sale.CollDownBg.gameObject, "Title");
            sale.CoolDown = Part<UILabel>(sale.CollDownBg.gameObject, "CoolDown");

            DoubleVip_pre vip = Part<DoubleVip_pre>(items, "DoubleVip");
            vip.Father = Off(Child(vip.gameObject, "Father"));
            vip.Eff = Off(Child(vip.gameObject, "Eff"));

            TruBo_pre turbo = Part<TruBo_pre>(items, "TruBo");
            turbo.CollBox = turbo.gameObject.AddComponent<BoxCollider>();
            turbo.Father = Off(Child(turbo.gameObject, "Father"));
            turbo.Title = Part<UILabel>(turbo.Father, "Title");
            turbo.CoolDown = Part<UILabel>(turbo.Father, "CoolDown");
            turbo.Eff = Off(Child(turbo.gameObject, "Eff"));

            WinDouble_pre win = Part<WinDouble_pre>(items, "WinDouble");
            win.CollBox = win.gameObject.AddComponent<BoxCollider>();
            win.Father = Off(Child(win.gameObject, "Father"));
            win.Title = Part<UILabel>(win.Father, "Title");
            win.CoolDown = Part<UILabel>(win.Father, "CoolDown");
            win.Eff = Off(Child(win.gameObject, "Eff"));

            // the video button (GiftSystem_pre finds it by name), a plain ad button: no timed box is wired
            Part<VideoCoins_pre>(items, "VideoCoins");
        }
    }
}
