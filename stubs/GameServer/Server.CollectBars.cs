// Stand-in for the game's server (not the real one): the collect-icon jackpot bar and the two-wild collect bar of the spin reply, as the pack's SlotsSet turns them on.
using System;
using System.Linq;
using System.Xml.Linq;

namespace GameServer
{
    public partial class Server
    {
        // Collect-icon jackpot bar (pack element ALLTopCollect allTopCollect="CollectIconJackPot"): six prizes, one
        // per count of 7s (3 to 8); three or more 7s on the grid win the prize of their count.
        const int PlayCollectIconJackPot = 10, CollectIconSymbol = 7, CollectIconFirst = 3, CollectIconPrizes = 6;

        /// <summary>The bar's six prizes: the machine's jackpot / 200 doubled for each further count.</summary>
        static long[] CollectIconBonus(Machine m)
        {
            return Enumerable.Range(0, CollectIconPrizes).Select(i => (m.Jackpot / 200) << i).ToArray();
        }

        /// <summary>play 10 "count*symbol|..._prizes" (what the bar shows), on the lobby tile and each spin.</summary>
        static string CollectIconPlay(Machine m)
        {
            return PlayCollectIconJackPot + ":" + string.Join("|", Enumerable.Range(0, CollectIconPrizes).Select(i => (CollectIconFirst + i) + "*" + CollectIconSymbol))
                + "_" + string.Join(",", CollectIconBonus(m));
        }

        /// <summary>The tile's extra plays of these features (after TilePlays).</summary>
        string TileCollectBars(Machine m)
        {
            string top = TopCollect(m);
            if (top == "CollectWildTwo") return ";" + PlayCollectWildTwo + ":0,0,0,0,0_0,0,0,0,0";
            return top == "CollectIconJackPot" ? ";" + CollectIconPlay(m) : "";
        }

        /// <summary>Called by Features after the others.</summary>
        void CollectBars(Player p, Machine m, long bet, int[] icons, XElement result)
        {
            if (TopCollect(m) == "CollectIconJackPot") CollectIconJackPot(p, m, icons, result);
            if (TopCollect(m) == "CollectWildTwo") CollectWildTwo(p, m, bet, icons, result);
        }

        /// <summary>
        /// play 10 "bar[_prize_pos_cells]": with three or more 7s the prize of their count (pos 0..5) is paid to the
        /// balance (its pop-up counts it into the coins shown), and the 7s' cells light up.
        /// </summary>
        void CollectIconJackPot(Player p, Machine m, int[] icons, XElement result)
        {
            int[] at = Cells(icons, CollectIconSymbol);
            string play = CollectIconPlay(m);
            if (at.Length >= CollectIconFirst)
            {
                int pos = Math.Min(at.Length - CollectIconFirst, CollectIconPrizes - 1);
                long prize = CollectIconBonus(m)[pos];
                Pay(p, result, prize, false);
                play += "_" + prize + "_" + pos + "_" + string.Join(",", at);
            }
            AddPlay(result, play);
        }
    
        // Two-wild collect bar (pack element ALLTopCollect allTopCollect="CollectWildTwo"): each 1 flies to its
        // reel's slots; one 1 on a reel lights its first slot, two or more light both, which locks the reel's big
        // wild and pays the total bet. The tile's play 14 starts the bar empty.
        const int PlayCollectWildTwo = 14, CollectWildSymbol = 1;

        /// <summary>c62 "levels_cells_levels": each reel's level (0..2), the 1s' cells, and the reels kept (the same levels).</summary>
        void CollectWildTwo(Player p, Machine m, long bet, int[] icons, XElement result)
        {
            int rows = icons.Length / 5;
            int[] at = Cells(icons, CollectWildSymbol);
            string levels = string.Join(",", Enumerable.Range(0, 5).Select(r => Math.Min(at.Count(i => i / rows == r), 2)));
            foreach (string level in levels.Split(','))
                if (level == "2") Pay(p, result, bet * m.Lines);
            result.SetAttributeValue("c62", levels + "_" + string.Join(",", at) + "_" + levels);
        }
    }
}
