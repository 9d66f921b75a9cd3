// Stand-in for the game's server (not the real one): the dragons bar and the two-bird wild of the spin reply, as the pack's SlotsSet turns them on.
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace GameServer
{
    public partial class Server
    {
        // Dragons bar (pack element Dragons dragons="DragonsBar"): four counters, one per dragon symbol (8, 9, 10, 20, the
        // game's EM_DraGonsType); each dragon on the grid adds one to its counter. A counter reaching its target pays the
        // total bet times its multiplier (to the balance and the spin's win) and starts again on the next spin.
        const int PlayDragons = 17;   // EM_NewPlayType.DragonsBar
        static readonly int[] DragonSymbols = { 8, 9, 10, 20 };
        static readonly int[] DragonTargets = { 3, 4, 5, 5 };
        static readonly int[] DragonMults = { 2, 3, 5, 10 };

        readonly Dictionary<int, int[]> m_Dragons = new Dictionary<int, int[]>();   // player id -> the four counters

        // Two-bird wild (pack element FlyWildRank flyWildRank="2"): 14s on two or more reels send the two birds to the
        // first two of those reels, which turn into wilds (1s); the lines are then paid on the new grid.
        const int BirdSymbol = 14, BirdWild = 1, PlayTwoBird = 27;   // EM_NewPlayType.IconWild3

        /// <summary>Called by Features after the others: the birds first (they change the grid), then the dragons.</summary>
        void DragonsBirds(Player p, Machine m, long bet, int[] icons, XElement result)
        {
            if (PackAttribute(m, "FlyWildRank", "flyWildRank") == "2") TwoBird(p, m, bet, icons, result);
            if (PackAttribute(m, "Dragons", "dragons") == "DragonsBar") Dragons(p, m, bet, icons, result);
        }

        /// <summary>The tile's play 17 with the player's counters (a machine without the bar: none).</summary>
        string TileDragons(Player p, Machine m)
        {
            if (PackAttribute(m, "Dragons", "dragons") != "DragonsBar") return "";
            int[] go;
            return ";" + PlayDragons + ":" + DragonsBar(m_Dragons.TryGetValue(p.Id, out go) ? go : new int[4]) + "||0|0";
        }

        /// <summary>"index_all_go_multiplier,..." of the four counters.</summary>
        static string DragonsBar(int[] go)
        {
            return string.Join(",", Enumerable.Range(0, 4).Select(i => DragonSymbols[i] + "_" + DragonTargets[i] + "_" + go[i] + "_" + DragonMults[i]));
        }

        /// <summary>
        /// play 17 "bar|cells|showBonus|bonus": the counters (a full one shows its target), the cells of the dragons drawn
        /// (empty: none, and the game plays nothing), what the four full counters would pay at this bet, and the coins paid.
        /// </summary>
        void Dragons(Player p, Machine m, long bet, int[] icons, XElement result)
        {
            int[] go;
            if (!m_Dragons.TryGetValue(p.Id, out go)) m_Dragons[p.Id] = go = new int[4];
            long total = bet * m.Lines, paid = 0;
            int[] shown = new int[4];
            for (int i = 0; i < 4; i++)
            {
                go[i] += icons.Count(c => c == DragonSymbols[i]);
                shown[i] = System.Math.Min(go[i], DragonTargets[i]);
                if (go[i] < DragonTargets[i]) continue;
                paid += total * DragonMults[i];
                go[i] = 0;
            }
            if (paid > 0) Pay(p, result, paid);
            int[] cells = Enumerable.Range(0, icons.Length).Where(c => DragonSymbols.Contains(icons[c])).ToArray();
            AddPlay(result, PlayDragons + ":" + DragonsBar(shown) + "|" + string.Join(",", cells) + "|" + total * DragonMults.Sum() + "|" + paid);
        }

        /// <summary>play 27 "reel,reel_wild" (empty: no birds); the lines are paid on the new grid.</summary>
        void TwoBird(Player p, Machine m, long bet, int[] icons, XElement result)
        {
            int[] reels = Cells(icons, BirdSymbol).Select(c => c / 3).Distinct().Take(2).ToArray();
            if (reels.Length < 2)
            {
                AddPlay(result, PlayTwoBird + ":");
                return;
            }
            foreach (int reel in reels)
                for (int row = 0; row < 3; row++) icons[reel * 3 + row] = BirdWild;
            Repay(p, m, bet, icons, result);
            AddPlay(result, PlayTwoBird + ":" + string.Join(",", reels) + "_" + BirdWild);
        }
    }
}
