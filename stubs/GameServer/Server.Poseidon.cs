// Stand-in for the game's server (not the real one): the bonus games shown as pop-ups in the spin reply (Poseidon's pick), as the pack's SlotsSet turns them on.
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace GameServer
{
    public partial class Server
    {
        // Poseidon's pick (pack element PoseidonMiniGame, read by this stand-in only): three or more 11s award it. Twelve
        // prizes (the total bet times PoseidonPrizes) are revealed in a drawn order, PoseidonPicks picks; the tiers
        // (the total bet times their threshold) add picks and set the multiplier of the total, paid by its pop-up.
        const int PoseidonSymbol = 11, PoseidonPicks = 3, PlayPoseidon = 39;   // EM_NewPlayType.PoseidonMiniGame
        static readonly int[] PoseidonPrizes = { 1, 2, 3, 1, 2, 5, 1, 3, 2, 1, 4, 2 };
        static readonly int[,] PoseidonTiers = { { 4, 2, 1 }, { 8, 3, 1 }, { 12, 5, 0 } };   // threshold, multiplier, extra picks

        /// <summary>Called by Features after the others.</summary>
        void PoseidonFeatures(Player p, Machine m, long bet, int[] icons, XElement result)
        {
            if (PackFeatures(m).Contains("PoseidonMiniGame") && icons.Count(i => i == PoseidonSymbol) >= 3)
            {
                // a scatter special win of those cells: without it a spin with no line win never opens the pop-up
                result.SetAttributeValue("special", "0," + PoseidonSymbol + "," + string.Join("_", Cells(icons, PoseidonSymbol)));
                Poseidon(p, m, bet, result);
            }
        }

        /// <summary>
        /// play 39 "tiers_prizes_picks_order_picksAll_mult_win": tiers "threshold-multiplier-picks" (commas), the twelve
        /// prizes, the first picks, the order prizes are revealed in, and the picks, multiplier and total of the game
        /// played as the pop-up plays it (each pick reveals the next prize in order; then the first tier reached and not
        /// yet used adds its picks and sets the multiplier; no picks left ends it). The total is paid to the balance.
        /// </summary>
        void Poseidon(Player p, Machine m, long bet, XElement result)
        {
            long total = bet * m.Lines;
            long[] prizes = PoseidonPrizes.Select(x => x * total).ToArray();
            List<int> order = Enumerable.Range(0, prizes.Length).OrderBy(i => m_Random.Next()).ToList();
            bool[] used = new bool[3];
            long won = 0, mult = 1;
            int picks = PoseidonPicks, all = PoseidonPicks;
            for (int index = 0; picks > 0; index++)
            {
                picks--;
                won += prizes[order[index]];
                for (int t = 0; t < 3; t++)
                {
                    if (used[t] || won < PoseidonTiers[t, 0] * total) continue;
                    used[t] = true;
                    picks += PoseidonTiers[t, 2];
                    all += PoseidonTiers[t, 2];
                    mult = PoseidonTiers[t, 1];
                    break;
                }
            }
            string tiers = string.Join(",", Enumerable.Range(0, 3).Select(t => PoseidonTiers[t, 0] * total + "-" + PoseidonTiers[t, 1] + "-" + PoseidonTiers[t, 2]));
            Pay(p, result, won * mult, false);
            AddPlay(result, PlayPoseidon + ":" + tiers + "_" + string.Join(",", prizes) + "_" + PoseidonPicks + "_" + string.Join(",", order)
                + "_" + all + "_" + mult + "_" + won * mult);
        }
    }
}
