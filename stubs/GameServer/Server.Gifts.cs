// Stand-in for the game's server (not the real one): rewarded videos, gifts between players and the gift bag.
using System;
using System.Linq;
using System.Xml.Linq;

namespace GameServer
{
    public partial class Server
    {
        // ---- rewarded videos: the bonus of one watched video ----

        XElement VideoXml()
        {
            return Node("video", A("bonus", (long)m_Data.ShopRow("video").Attribute("bonus")));
        }

        // paid only for a video the phone reported complete
        XElement AdBonus(Player p, string complete)
        {
            long bonus = complete == "true" ? (long)m_Data.ShopRow("video").Attribute("bonus") : 0;
            p.Coins += bonus;
            return Root(Node("ad", A("bonus", bonus)));
        }

        // ---- gifts: this server keeps no Facebook friends, so every other player it keeps is a friend ----

        void RollGifts(Player p)
        {
            if (p.GiftDay == Today) return;
            p.GiftDay = Today;
            p.GiftsSent.Clear();
        }

        XElement Friends(Player p)
        {
            RollGifts(p);
            XElement gift = m_Data.ShopRow("gift");
            return Root(
                Node("friends", A("all", (int)gift.Attribute("daily")), A("has", p.GiftsSent.Count), A("inviteBonus", (long)gift.Attribute("inviteBonus")),
                    m_Players.Values.Where(f => f != p).Select(f => Node("player", A("id", f.Id), A("aid", "0"), A("acc", f.Name),
                        A("lvl", f.Level), A("vipid", (int)m_Data.VipFor(f.VipPoints).Attribute("level")), A("sort", 0),
                        A("isSend", p.GiftsSent.Contains(f.Id) ? "true" : "false")))),
                Node("gift", A("i", 0), A("gid", (int)gift.Attribute("gid")), A("gtype", (int)gift.Attribute("gtype")), A("gvalue", (long)gift.Attribute("gvalue"))));
        }

        // friend: the ids the game joins with ','; each friend gets one gift a day, within the day's limit
        XElement SendGift(Player p, string friends, int gid)
        {
            RollGifts(p);
            XElement gift = m_Data.ShopRow("gift");
            int sent = 0;
            foreach (string s in friends.Split(','))
            {
                int id;
                Player f;
                if (gid != (int)gift.Attribute("gid") || !int.TryParse(s, out id) || !m_Players.TryGetValue(id, out f) || f == p) continue;
                if (p.GiftsSent.Contains(id) || p.GiftsSent.Count >= (int)gift.Attribute("daily")) continue;
                p.GiftsSent.Add(id);
                f.Bag.Add(new Gift { Bid = m_NextGift++, From = p.Name, Coins = (long)gift.Attribute("gvalue"), Time = Now });
                sent++;
            }
            return Root(Node("result", A("suc", sent > 0 ? 1 : 0)));
        }

        // suc "0" is the game's success; a gift is collected once
        XElement CollectGift(Player p, int bid)
        {
            Gift g = p.Bag.FirstOrDefault(x => x.Bid == bid);
            if (g == null) return Root(Node("result", A("suc", "1")));
            p.Bag.Remove(g);
            p.Coins += g.Coins;
            return Root(Node("result", A("suc", "0"), A("bonus", g.Coins), A("plg", p.Coins)));
        }

        int m_NextGift = 1;
    }

    public class Gift
    {
        public int Bid;
        public string From;
        public long Coins;
        public DateTime Time;

        public XElement Xml()
        {
            return new XElement("bag", new XAttribute("i", Bid), new XAttribute("bid", Bid), new XAttribute("type", 1),
                new XAttribute("from", From), new XAttribute("aid", "0"), new XAttribute("btype", 1),
                new XAttribute("msg", "A gift from " + From), new XAttribute("dt", Time.ToString("yyyy-MM-dd HH:mm:ss")),
                new XAttribute("btn", "COLLECT"), new XAttribute("bonus", Coins));
        }
    }
}
