// Stand-in for the game's server (not the real one): the wild and icon effects of the spin reply (hot symbol, compass wild, reveal, N-to-N wild, position bonus, big reel wild), as the pack's SlotsSet turns them on.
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
        void SymbolEffects(Player p, Machine m, long bet, int[] icons, XElement result)
        {
            HashSet<string> on = PackFeatures(m);
            if (on.Contains("CompassWild")) CompassWild(p, m, bet, icons, result);
            if (on.Contains("HotSymbol")) HotSymbol(p, m, bet, icons, result);
            if (on.Contains("Reveal")) Reveal(p, m, bet, icons, result);
            if (on.Contains("NtoNWild")) NtoNWild(p, m, bet, icons, result);
            if (on.Contains("PositionBonus")) PositionBonus(p, m, bet, icons, result);
            if (on.Contains("BigRankWild")) BigRankWild(p, m, bet, icons, result);
        }

        // Big reel wild (pack element BigRankWild): a 1 on the middle reel fills that whole reel with 1s.
        const int BigRankSymbol = 1, PlayBigRankWild = 6;
        static readonly int[] BigRankReel = { 6, 7, 8 };

        /// <summary>play 6 "cells_symbol" when the middle reel holds a 1 (empty otherwise); the lines are paid on the new grid.</summary>
        void BigRankWild(Player p, Machine m, long bet, int[] icons, XElement result)
        {
            if (!BigRankReel.Any(i => icons[i] == BigRankSymbol))
            {
                AddPlay(result, PlayBigRankWild + ":");
                return;
            }
            foreach (int pos in BigRankReel) icons[pos] = BigRankSymbol;
            Repay(p, m, bet, icons, result);
            AddPlay(result, PlayBigRankWild + ":" + string.Join(",", BigRankReel) + "_" + BigRankSymbol);
        }

        // Reveal (pack element Reveal): the mystery symbol's cells all show one symbol, the grid's first other one.
        // N-to-N wild (pack element NtoNWild): each 2 in the first column turns the cell of its row in the last
        // column into a 2. Position bonus (pack element PositionBonus): three or more 4s pay each the total bet.
        const int MysterySymbol = 10, NtoNSymbol = 2, PositionSymbol = 4, PlayNtoNWild = 35, PlayPositionBonus = 41;

        /// <summary>isReveal "cells_symbol" when the grid holds the mystery symbol; the lines are paid on the revealed grid.</summary>
        void Reveal(Player p, Machine m, long bet, int[] icons, XElement result)
        {
            int[] at = Cells(icons, MysterySymbol);
            if (at.Length == 0) return;
            int symbol = icons.Where(i => i != MysterySymbol).DefaultIfEmpty(1).First();
            foreach (int pos in at) icons[pos] = symbol;
            Repay(p, m, bet, icons, result);
            result.SetAttributeValue("isReveal", string.Join(",", at) + "_" + symbol);
        }

        /// <summary>play 35 "starts_ends" (empty without a 2 in the first column); the lines are paid on the new grid.</summary>
        void NtoNWild(Player p, Machine m, long bet, int[] icons, XElement result)
        {
            int[] starts = Enumerable.Range(0, 3).Where(i => icons[i] == NtoNSymbol).ToArray();
            if (starts.Length == 0)
            {
                AddPlay(result, PlayNtoNWild + ":");
                return;
            }
            int[] ends = starts.Select(i => icons.Length - 3 + i).ToArray();
            foreach (int pos in ends) icons[pos] = NtoNSymbol;
            Repay(p, m, bet, icons, result);
            AddPlay(result, PlayNtoNWild + ":" + string.Join(",", starts) + "_" + string.Join(",", ends));
        }

        /// <summary>play 41 "cells_bonus" with three or more 4s (the bonus paid to the balance and the spin's win), empty otherwise.</summary>
        void PositionBonus(Player p, Machine m, long bet, int[] icons, XElement result)
        {
            int[] at = Cells(icons, PositionSymbol);
            if (at.Length < 3)
            {
                AddPlay(result, PlayPositionBonus + ":");
                return;
            }
            long bonus = at.Length * bet * m.Lines;
            Pay(p, result, bonus);
            AddPlay(result, PlayPositionBonus + ":" + string.Join(",", at) + "_" + bonus);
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
            int[] at = Cells(icons, HotSymbolIcon);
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
