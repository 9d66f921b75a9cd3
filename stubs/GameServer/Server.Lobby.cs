// Stand-in for the game's server (not the real one): the lobby's small items (coins tracker, Facebook bonus links).
using System.Collections.Generic;
using System.Xml.Linq;

namespace GameServer
{
    public partial class Server
    {
        // ---- coinsTracker: where the player's coins came from, by the totals this server keeps ----

        XElement CoinsTracker(Player p)
        {
            return Root(Node("trackers",
                Node("tracker", A("title", "Spin wins"), A("coins", p.Won)),
                Node("tracker", A("title", "Biggest win"), A("coins", p.BiggestWin))));
        }

        // ---- fb / getfb: the bonus of a Facebook bonus link (bid), offered until the player collects it once ----

        readonly HashSet<string> m_FbCollected = new HashSet<string>();

        XElement FbBonus(string bid)
        {
            XElement row = m_Data.ShopRow("fbbonus");
            return Root(Node("result", A("coins", (long)row.Attribute("coins")), A("bid", bid), A("desc", (string)row.Attribute("desc"))));
        }

        XElement GetFbBonus(Player p, string bid)
        {
            long coins = (long)m_Data.ShopRow("fbbonus").Attribute("coins");
            if (bid == "" || !m_FbCollected.Add(p.Id + "/" + bid)) return Root(Node("result", A("suc", "false")));
            p.Coins += coins;
            return Root(Node("result", A("suc", "true"), A("gold", coins), A("plg", p.Coins)));
        }
    }
}
