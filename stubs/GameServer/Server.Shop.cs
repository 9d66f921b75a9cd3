// Stand-in for the game's server (not the real one): the fund bought with diamonds, the first-purchase deal of the lobby reply, and the daily wheel's paid spin.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace GameServer
{
    public partial class Server
    {
        // ---- the fund: action 0 buys one with diamonds, 1 collects the day's coins, none asks (answered
        // with "fund" as the document element). A refusal is an empty root. ----

        XElement Fund(Player p, string action, long id)
        {
            XElement fund = m_Data.Shop.Elements("fund").FirstOrDefault(f => (long)f.Attribute("id") == (p.Fund != 0 ? p.Fund : id));
            if (action == null) return FundXml(p, null);
            if (action == "0" && p.Fund == 0 && fund != null && p.Diam >= (long)fund.Attribute("diam"))
            {
                p.Diam -= (long)fund.Attribute("diam");
                p.Fund = (int)id;
                p.FundBought = Today;
                p.FundCollected.Clear();
                return Root(FundXml(p, null));
            }
            int day = FundDay(p);
            XElement row = fund?.Elements("day").FirstOrDefault(d => (int)d.Attribute("index") == day);
            if (action == "1" && p.Fund != 0 && p.Fund == id && row != null && p.FundCollected.Add(day))
            {
                p.Coins += (long)row.Attribute("coin");
                p.Diam += (long)row.Attribute("diam");
                return Root(FundXml(p, Node("rewards", A("gold", p.Coins), A("diam", p.Diam), A("props", ""))));
            }
            return Root();
        }

        /// <summary>The bought fund's day to collect today (the last one once they have passed); -1 without a fund.</summary>
        int FundDay(Player p)
        {
            XElement fund = m_Data.Shop.Elements("fund").FirstOrDefault(f => (long)f.Attribute("id") == p.Fund);
            if (fund == null) return -1;
            return Math.Min(fund.Elements("day").Count(), (int)(Today - p.FundBought).TotalDays + 1);
        }

        /// <summary>The bought fund (info: today's day and the days collected), or every fund on offer.</summary>
        XElement FundXml(Player p, XElement rewards)
        {
            Func<XElement, XElement> item = f => Node("item", A("id", f.Attribute("id").Value), A("diam", f.Attribute("diam").Value), f.Elements("day"));
            if (p.Fund == 0) return Node("fund", m_Data.Shop.Elements("fund").Select(item));
            return Node("fund", rewards, Node("info", A("max_collect", FundDay(p)), A("collects", string.Join(",", p.FundCollected.OrderBy(d => d)))),
                item(m_Data.Shop.Elements("fund").First(f => (long)f.Attribute("id") == p.Fund)));
        }

        // ---- the daily wheel's paid spin (getMegaSpinPay): verified as every purchase; paid, it credits one of
        // the paid wheel's prizes as gold, with vipbonus the multiplier the wheel divides gold by to find the
        // prize it stops on (1: no VIP multiplier here). ----

        XElement MegaSpinPay(Player p, Dictionary<string, string> form)
        {
            XElement wheel = m_Data.ShopRow("wheel");
            string pid = Get(form, "pid");
            if (Get(form, "status") != "0" || pid != (string)wheel.Attribute("pid")) return PayVerify(p, form);
            string token = PaidToken(Get(form, "str1"), pid);
            if (token == null) return Error(ErrRefused, "purchase of " + pid + " not paid");
            if (!p.Purchases.Add(token))
                return Root(VipXml(p), Node("result", A("repeat", "1"), A("isSuc", "1"), A("gold", 0), A("plg", p.Coins)));
            long[] prizes = Array.ConvertAll(((string)wheel.Attribute("paid")).Split(','), long.Parse);
            long gold = prizes[m_Random.Next(prizes.Length)];
            p.Coins += gold;
            return Root(VipXml(p), Node("result", A("isSuc", "0"), A("gold", gold), A("plg", p.Coins), A("vipbonus", 1),
                A("isFirst", 0), A("price", wheel.Attribute("price").Value)));
        }

        // ---- the first-purchase packs (FirstPurch, opened by the lobby's banner of type 4): the coin packs, offered in
        // the login reply to a player who has never bought, bought as any pack. ----

        XElement[] FirstPurchXml(Player p)
        {
            if (p.Purchases.Count > 0) return new XElement[0];
            return new[] { Node("firstPurchase", A("id", 1), A("firstBg", "")) }.Concat(m_Data.Products.Where(x => x.Kind == "coins")
                .Select(x => Node("firstPay", A("pid", x.Pid), A("value", x.Row.Attribute("pvalue").Value), A("price", x.Price),
                    A("vippo", x.Vippo)))).ToArray();
        }

        // ---- the first-purchase deal: while offered, the lobby reply carries it (the first coin pack,
        // bought as a FIRST purchase), with the seconds left today. ----

        XElement FirstBuyOffer(Player p, XElement lobby)
        {
            Product pack = m_Data.Products.First(x => x.Kind == "coins");
            if (p.FirstBuyOffer)
                lobby.Add(Node("first", A("pid", pack.Pid), A("vippo", pack.Vippo), A("value", pack.Row.Attribute("pvalue").Value),
                    A("price", pack.Price), A("remainder", (int)(Today.AddDays(1) - Now).TotalSeconds)));
            return lobby;
        }
    }
}
