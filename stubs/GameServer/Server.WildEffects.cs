// Stand-in for the game's server (not the real one): more wild and icon effects of the spin reply (icon to wild, standing wild, wild prop, jump wild, middle big icon, scatter prizes, big icon, locked icons, Medusa respin), as the pack's SlotsSet turns them on.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace GameServer
{
    public partial class Server
    {
        // The wild (11, Server.Collect) stands in for any symbol on a line. Icon to wild (pack element IconWild, read by
        // this stand-in only): each 14 turns wild. Standing wild (pack element StandWild): an 11 fills its reel with
        // wilds. Wild prop (pack element WildProp, read by this stand-in only): a 19 uses a wild prop, which turns the
        // middle cells of reels 2 to 4 wild. Jump wild (pack element JumpWild): the frog (21) lands on its cell as a wild.
        // Middle big icon (pack element MiddleBigIcon): a 15 on the middle reel grows over it; with one more 15 elsewhere
        // its event pays the total bet times MiddleEventPer. Scatter prizes (pack element ScattarExtra): each 13 carries
        // the total bet times its reel's number; three or more 13s pay their prizes. Big icon (pack element BigAdmin3_3):
        // a 3x3 block of one symbol on three reels side by side plays as one big icon. Locked icons (pack element
        // LockIcon, read by this stand-in only): in free spins each 1 locks its cell for the rest of the round, which then
        // keeps its 1. Medusa respin (pack element ALLTopCollect allTopCollect="MedusaRespinGame"): two or more 16s turn
        // their reels to stone, each a long wild, and give one free respin that keeps them.
        const int IconWildSymbol = 14, PropSymbol = 19, FrogSymbol = 21, MiddleSymbol = 15, ExtraSymbol = 13;
        const int MiddleEventPer = 5, PlayIconWild = 25, PlayMiddleBigIcon = 32, PlayScattarExtra = 47, WildPropId = 1001;
        const int LockSymbol = 1, MedusaSymbol = 16, PlayMedusaRespin = 31, PlayPoseidonTreasure = 40;
        static readonly int[] PropCells = { 4, 7, 10 };

        readonly Dictionary<int, int[]> m_MedusaReels = new Dictionary<int, int[]>();   // player id -> the stone reels of the coming respin
        readonly Dictionary<int, SortedSet<int>> m_LockedIcons = new Dictionary<int, SortedSet<int>>();   // player id -> locked cells

        /// <summary>Called by Features after the others: the grid changes first, the lines are paid again once, then the prizes.</summary>
        void WildEffects(Player p, Machine m, long bet, long cost, int[] icons, XElement result)
        {
            HashSet<string> on = PackFeatures(m);
            if (TopCollect(m) == "MedusaRespinGame") MedusaRespin(p, m, bet, cost, icons, result);
            int[] drawn = icons.ToArray();
            int rows = icons.Length / 5;
            bool middle = on.Contains("MiddleBigIcon") && Enumerable.Range(rows * 2, rows).Any(i => icons[i] == MiddleSymbol);
            if (middle)
            {
                // play 32 "cells_event": the big icon's cells, and 1 when its event pays
                int[] cells = Enumerable.Range(rows * 2, rows).ToArray();
                foreach (int pos in cells) icons[pos] = MiddleSymbol;
                AddPlay(result, PlayMiddleBigIcon + ":" + string.Join(",", cells) + "_" + (drawn.Count(i => i == MiddleSymbol) > 1 ? 1 : 0));
            }
            else if (on.Contains("MiddleBigIcon")) AddPlay(result, PlayMiddleBigIcon + ":");
            if (on.Contains("StandWild"))
            {
                // isExpWild: the first wild's cell of each reel it fills
                int[] starts = Enumerable.Range(0, 5).Select(r => Array.FindIndex(icons, r * rows, rows, s => s == WildSymbol)).Where(i => i >= 0).ToArray();
                foreach (int pos in starts)
                    for (int i = pos / rows * rows; i < pos / rows * rows + rows; i++) icons[i] = WildSymbol;
                if (starts.Length > 0) result.SetAttributeValue("isExpWild", string.Join(",", starts));
            }
            if (on.Contains("IconWild"))
            {
                // play 25 "cells_icon": the 14s and the wild they turn into
                int[] at = Cells(icons, IconWildSymbol);
                foreach (int pos in at) icons[pos] = WildSymbol;
                AddPlay(result, PlayIconWild + ":" + (at.Length > 0 ? string.Join(",", at) + "_" + WildSymbol : ""));
            }
            int frog = Array.IndexOf(icons, FrogSymbol);
            if (on.Contains("JumpWild") && frog >= 0)
            {
                // frog "cell-symbol": where the frog lands and what it leaves there
                icons[frog] = WildSymbol;
                result.SetAttributeValue("frog", frog + "-" + WildSymbol);
            }
            int[] shown = icons.ToArray();
            if (on.Contains("WildProp") && icons.Contains(PropSymbol))
            {
                // props "id:cells": the wild prop used and the cells it turns wild (shown by its animation, not on the grid)
                foreach (int pos in PropCells) icons[pos] = WildSymbol;
                result.SetAttributeValue("props", WildPropId + ":" + string.Join(",", PropCells));
            }
            if (!icons.SequenceEqual(drawn))
            {
                RepayWild(p, m, bet, icons, result, 1);
                result.SetAttributeValue("icons", string.Join(",", shown));
            }
            if (middle && drawn.Count(i => i == MiddleSymbol) > 1) Pay(p, result, bet * m.Lines * MiddleEventPer);
            if (on.Contains("ScattarExtra")) ScattarExtra(p, m, bet, icons, result);
            // isCombi "video_width_height_cell_0_effect": the big icon's top cell
            int block = Enumerable.Range(0, 3).FirstOrDefault(r => shown.Skip(r * rows).Take(rows * 3).Distinct().Count() == 1, -1);
            if (on.Contains("BigAdmin3_3") && block >= 0) result.SetAttributeValue("isCombi", "1_3_3_" + block * rows + "_0_0");
            if (on.Contains("LockIcon")) LockIcons(p, m, bet, icons, result);
        }

        /// <summary>
        /// play 40 "reels_reels" (their run effect and their long icons) and play 31 "true_cells_16" on the spin that turns
        /// reels to stone; the respin after it is free, keeps them and answers play 31 "false" (as does any other spin).
        /// </summary>
        void MedusaRespin(Player p, Machine m, long bet, long cost, int[] icons, XElement result)
        {
            int rows = icons.Length / 5;
            int[] reels;
            bool respin = m_MedusaReels.TryGetValue(p.Id, out reels);
            m_MedusaReels.Remove(p.Id);
            if (respin) p.Coins += cost;
            else reels = Enumerable.Range(0, 5).Where(r => icons.Skip(r * rows).Take(rows).Contains(MedusaSymbol)).ToArray();
            if (!respin && reels.Length < 2)
            {
                AddPlay(result, PlayMedusaRespin + ":false");
                return;
            }
            int[] cells = reels.SelectMany(r => Enumerable.Range(r * rows, rows)).ToArray();
            foreach (int pos in cells) icons[pos] = WildSymbol;
            RepayWild(p, m, bet, icons, result, 1);
            if (respin)
            {
                AddPlay(result, PlayMedusaRespin + ":false");
                return;
            }
            m_MedusaReels[p.Id] = reels;
            AddPlay(result, PlayPoseidonTreasure + ":" + string.Join(",", reels) + "_" + string.Join(",", reels));
            AddPlay(result, PlayMedusaRespin + ":true_" + string.Join(",", cells) + "_" + MedusaSymbol);
        }

        /// <summary>
        /// iconLock "cells": the cells locked so far in the round's free spins (not the spin that starts it); the lines
        /// are paid again with the locked 1s, the round's total too (freerst). The round's last spin ends the locks.
        /// </summary>
        void LockIcons(Player p, Machine m, long bet, int[] icons, XElement result)
        {
            SortedSet<int> held;
            if (!m_LockedIcons.TryGetValue(p.Id, out held)) m_LockedIcons[p.Id] = held = new SortedSet<int>();
            string[] rst = ((string)result.Attribute("freerst") ?? "0,0").Split(',');
            int left = (int?)result.Attribute("free") ?? 0;
            if (result.Attribute("free") == null || left >= int.Parse(rst[0]))
            {
                held.Clear();
                return;
            }
            foreach (int pos in held) icons[pos] = LockSymbol;
            long more = Repay(p, m, bet, icons, result);
            FeaturePaid[p.Id] += more;
            FreeRound round;
            if (m_FreeRounds.TryGetValue(p.Id, out round)) round.Win += more;
            result.SetAttributeValue("freerst", rst[0] + "," + (long.Parse(rst[1]) + more));
            for (int i = 0; i < icons.Length; i++)
                if (icons[i] == LockSymbol) held.Add(i);
            result.SetAttributeValue("iconLock", string.Join(",", held));
            if (left == 0) held.Clear();
        }

        /// <summary>play 47 "cells_prizes" for the 13s on the grid (empty without one); three or more are paid (to the balance and the spin's win).</summary>
        void ScattarExtra(Player p, Machine m, long bet, int[] icons, XElement result)
        {
            int rows = icons.Length / 5;
            int[] at = Cells(icons, ExtraSymbol);
            long[] prizes = at.Select(i => bet * m.Lines * (i / rows + 1)).ToArray();
            AddPlay(result, PlayScattarExtra + ":" + (at.Length > 0 ? string.Join(",", at) + "_" + string.Join(",", prizes) : ""));
            if (at.Length >= 3) Pay(p, result, prizes.Sum());
        }
    }
}
