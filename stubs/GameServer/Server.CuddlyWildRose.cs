// Stand-in for the game's server (not the real one): the wheels and pickers of the spin reply (cuddly wheel, wild rose jackpot bar), as the pack's SlotsSet turns them on.
using System;
using System.Linq;
using System.Xml.Linq;

namespace GameServer
{
    public partial class Server
    {
        // Cuddly wheel (pack element ALLTopCollect allTopCollect="CuddlyPlay"): three 12s turn the wheel of level 0 onto
        // the multiplier CuddlyMult (the total bet times it is the spin's win); four, five or more land on the minor,
        // major or grand jackpot (the total bet times 10, 20, 50), paid to the balance; its pop-up counts it into the coins shown.
        const int CuddlySymbol = 12, CuddlyMult = 3, PlayCuddly = 16;   // EM_NewPlayType.CuddlyPlay
        const string CuddlyMults = "2,3|5,8|20,20";   // the wheel's multipliers, per level

        /// <summary>Called by Features after the others.</summary>
        void CuddlyWildRose(Player p, Machine m, long bet, int[] icons, XElement result)
        {
            if (TopCollect(m) == "CuddlyPlay") Cuddly(p, m, bet, icons, result);
            if (TopCollect(m) == "WildRose") WildRose(p, m, bet, icons, result);
        }

        /// <summary>
        /// play 16 "minor,major,grand_0,0,0_level[_multipliers_mult_tier_paid]": the three jackpots (no part grows with
        /// the bet), the wheel's level (0 when it does not turn; 1 after a turn), and for a turn the multipliers of
        /// each level, the one won (or -1), the jackpot won (0 minor, 1 major, 2 grand; -1 none) and the coins paid.
        /// </summary>
        void Cuddly(Player p, Machine m, long bet, int[] icons, XElement result)
        {
            long total = bet * m.Lines;
            long[] tiers = JackpotTiers(total);
            int count = icons.Count(i => i == CuddlySymbol);
            string play = PlayCuddly + ":" + string.Join(",", tiers) + "_0,0,0_";
            if (count < 3)
            {
                AddPlay(result, play + "0");
                return;
            }
            int tier = count == 3 ? -1 : Math.Min(count - 4, 2);
            long paid = tier < 0 ? total * CuddlyMult : tiers[tier];
            Pay(p, result, paid, tier < 0);
            AddPlay(result, play + "1_" + CuddlyMults + "_" + (tier < 0 ? CuddlyMult : -1) + "_" + tier + "_" + paid);
        }

        // Wild rose jackpot bar (pack element ALLTopCollect allTopCollect="WildRose"): a 12 on each of the first three,
        // four or five reels wins the minor, major or grand jackpot (the total bet times 10, 20, 50), paid to the
        // balance; its pop-up counts it into the coins shown.
        const int WildRoseSymbol = 12, PlayWildRose = 61;   // EM_NewPlayType.WildRosePlayer

        /// <summary>play 61 "minor,major,grand[_reels_tier]": the three jackpots, and for a win the reels it lit ("0,1,2") and its tier.</summary>
        void WildRose(Player p, Machine m, long bet, int[] icons, XElement result)
        {
            long total = bet * m.Lines;
            long[] tiers = JackpotTiers(total);
            int reels = 0;
            while (reels < m.Reels.Count && icons.Skip(reels * 3).Take(3).Contains(WildRoseSymbol)) reels++;
            string play = PlayWildRose + ":" + string.Join(",", tiers);
            if (reels < 3)
            {
                AddPlay(result, play);
                return;
            }
            int tier = Math.Min(reels - 3, 2);
            Pay(p, result, tiers[tier], false);
            AddPlay(result, play + "_" + string.Join(",", Enumerable.Range(0, reels)) + "_" + tier);
        }
    }
}
