// Stand-in for the game's server (not the real one): the wild and icon effects of the spin reply (hot symbol, compass wild), as the pack's SlotsSet turns them on.
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace GameServer
{
    public partial class Server
    {
        // Hot symbol (pack element HotSymbol): symbol 5 is hot for HotSpins spins at a time; three or more on the grid
        // pay each the total bet times HotPer. Compass wild (pack element CompassWild): a 3 on the middle cell (7)
        // points east-west and turns its two neighbours in its row (line 1) into 3s; the lines are then paid on the new grid.
        const int HotSymbolIcon = 5, HotSpins = 10, HotPer = 1, CompassSymbol = 3, CompassCell = 7, CompassDir = 1;
        const int PlayHotSymbol = 24, PlayCompassWild = 15;   // EM_NewPlayType.HotSymBol, CompassWild
        static readonly int[] CompassRow = { 4, 10 };

        readonly Dictionary<int, int> m_HotLeft = new Dictionary<int, int>();   // player id -> spins the symbol stays hot

        /// <summary>Called by Features: the compass first (it changes the grid), then the hot symbol on the grid it leaves.</summary>
        void Features3(Player p, Machine m, long bet, int[] icons, XElement result)
        {
            HashSet<string> on = PackFeatures(m);
            if (on.Contains("CompassWild")) CompassWild(p, m, bet, icons, result);
            if (on.Contains("HotSymbol")) HotSymbol(p, m, bet, icons, result);
        }

        /// <summary>play 15 "start_dir_cells" when the middle cell holds a 3 (empty otherwise).</summary>
        void CompassWild(Player p, Machine m, long bet, int[] icons, XElement result)
        {
            if (icons[CompassCell] != CompassSymbol)
            {
                AddPlay(result, PlayCompassWild + ":");
                return;
            }
            foreach (int pos in CompassRow) icons[pos] = CompassSymbol;
            Repay(p, m, bet, icons, result);
            AddPlay(result, PlayCompassWild + ":" + CompassCell + "_" + CompassDir + "_" + string.Join(",", CompassRow));
        }

        /// <summary>
        /// play 24 "spins_symbol_per_cells_bonus": the spins the symbol stays hot, the symbol, its multiplier, and with
        /// three or more on the grid their cells and the bonus paid (to the balance and the spin's win).
        /// </summary>
        void HotSymbol(Player p, Machine m, long bet, int[] icons, XElement result)
        {
            int left;
            if (!m_HotLeft.TryGetValue(p.Id, out left) || left <= 0) left = HotSpins;
            m_HotLeft[p.Id] = left - 1;
            int[] at = Enumerable.Range(0, icons.Length).Where(i => icons[i] == HotSymbolIcon).ToArray();
            string play = PlayHotSymbol + ":" + left + "_" + HotSymbolIcon + "_" + HotPer + "_";
            if (at.Length >= 3)
            {
                long bonus = at.Length * bet * m.Lines * HotPer;
                Pay(p, result, bonus);
                play += string.Join(",", at) + "_" + bonus;
            }
            else play += "_";
            AddPlay(result, play);
        }
    }
}
