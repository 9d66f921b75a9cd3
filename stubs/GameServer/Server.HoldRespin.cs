// Stand-in for the game's server (not the real one): the hold-and-respin coins of the spin reply, as the pack's SlotsSet turns them on.
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace GameServer
{
    public partial class Server
    {
        // Hold and respin (pack element ALLTopCollect allTopCollect="ReSpinNew"): three or more coins (symbol 20)
        // hold their prizes; the respins are free and keep the held coins on the grid; a new coin sets the spins
        // left back to HoldSpins; when none are left (or the grid is full) the held prizes are paid.
        const int HoldSymbol = 20, HoldSpins = 3, HoldCount = 3;
        const int PlayReSpinNew = 42;   // EM_NewPlayType.ReSpinNew

        /// <summary>A running hold-and-respin: spins left, and the prize held by each cell.</summary>
        class HoldRespin { public int Left; public SortedDictionary<int, long> Held = new SortedDictionary<int, long>(); }

        readonly Dictionary<int, HoldRespin> m_HoldRespins = new Dictionary<int, HoldRespin>();   // player id -> running round

        /// <summary>Called by Features once the others are in the reply.</summary>
        void HoldRespinFeatures(Player p, Machine m, long bet, long cost, int[] icons, XElement result)
        {
            if (TopCollect(m) == "ReSpinNew") ReSpinNew(p, m, bet, cost, icons, result);
        }

        /// <summary>
        /// play 42 "minor,major,grand_now_all[_cell-0-prize,...[_paid]]": the three prizes shown on the bar (the total
        /// bet times 10, 20, 50), the respins left and given, each coin's cell and prize on this grid (0: a coin
        /// prize), and on the last respin the held prizes' sum, paid to the balance (the game shows it as the win).
        /// </summary>
        void ReSpinNew(Player p, Machine m, long bet, long cost, int[] icons, XElement result)
        {
            long total = bet * m.Lines;
            string play = PlayReSpinNew + ":" + string.Join(",", JackpotTiers(total));
            HoldRespin h;
            if (m_HoldRespins.TryGetValue(p.Id, out h))
            {
                p.Coins += cost;
                foreach (int pos in h.Held.Keys) icons[pos] = HoldSymbol;
                Repay(p, m, bet, icons, result);
            }
            else if (icons.Count(i => i == HoldSymbol) >= HoldCount) h = new HoldRespin();
            Dictionary<int, long> shown = new Dictionary<int, long>();
            int added = 0;
            for (int i = 0; i < icons.Length; i++)
            {
                if (icons[i] != HoldSymbol) continue;
                long prize;
                if (h == null || !h.Held.TryGetValue(i, out prize)) { prize = total * (1 + m_Random.Next(3)); added++; }
                if (h != null) h.Held[i] = prize;
                shown[i] = prize;
            }
            if (h == null)
            {
                play += "_0_0";
                if (shown.Count > 0) play += "_" + string.Join(",", shown.Select(c => c.Key + "-0-" + c.Value));
                AddPlay(result, play);
                return;
            }
            h.Left = added > 0 ? HoldSpins : h.Left - 1;
            if (h.Held.Count == icons.Length) h.Left = 0;
            m_HoldRespins[p.Id] = h;
            play += "_" + h.Left + "_" + HoldSpins + "_" + string.Join(",", h.Held.Select(c => c.Key + "-0-" + c.Value));
            if (h.Left == 0)
            {
                m_HoldRespins.Remove(p.Id);
                long sum = h.Held.Values.Sum();
                Pay(p, result, sum, false);
                play += "_" + sum;
            }
            AddPlay(result, play);
        }
    }
}
