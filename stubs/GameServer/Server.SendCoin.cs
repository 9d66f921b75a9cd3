// Stand-in for the game's server (not the real one): free coins for a player who has never bought and whose spin left
// too few coins for the bet.
using System.Xml.Linq;

namespace GameServer
{
    public partial class Server
    {
        const long SendCoinGift = 10000;
        const int SendCoinsADay = 3;

        /// <summary>
        /// Called by the spin handler: offers the gift (result's sendCoin "gift,number,of a day") while today's gifts last;
        /// `sendCoin` collects it.
        /// </summary>
        void SendCoinOffer(Player p, long cost, XElement result)
        {
            if (p.Purchases.Count > 0 || p.Coins >= cost) return;
            if (p.SendCoinDay != Today) { p.SendCoinDay = Today; p.SendCoins = 0; }
            if (p.SendCoins >= SendCoinsADay) return;
            p.SendCoinOffered = true;
            result.Add(A("sendCoin", SendCoinGift + "," + (p.SendCoins + 1) + "," + SendCoinsADay));
        }

        XElement SendCoin(Player p)
        {
            if (p.SendCoinOffered)
            {
                p.SendCoinOffered = false;
                p.SendCoins++;
                p.Coins += SendCoinGift;
            }
            return Root(Node("result", A("plg", p.Coins)));
        }
    }
}
