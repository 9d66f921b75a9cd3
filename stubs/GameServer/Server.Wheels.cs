// Stand-in for the game's server (not the real one): more wheels and pickers of the spin reply (miner's gold, unicorn magic, soaring eagle), as the pack's SlotsSet turns them on.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace GameServer
{
    public partial class Server
    {
        // Miner's gold (pack element ALLTopCollect allTopCollect="MinersGoldGame"): each 12 breaks MinersPerGold of the
        // mine's MinersCovers covers; the spin that breaks the last one turns the wheel, which lands on multipliers (they
        // add up, and it turns again) until it lands on coins or on the mine's jackpot (mines 0, 1, 2: the minor, major,
        // grand, the total bet times MinersJackpots). The prize times the multiplier is paid to the balance, the covers
        // come back and the next mine starts. A TNT (19: its reel, 20: its reel and its row) turns the cells it blasts
        // into wilds (1s); the lines are then paid on the new grid.
        const int MinersGold = 12, MinersPerGold = 4, MinersCovers = 20, SmallTnt = 19, BigTnt = 20, TntWild = 1;
        const int PlayMinersTnt = 33, PlayMinersWheel = 34;   // EM_NewPlayType.MinersGoldTNT, MinersGoldTurntable
        static readonly long[] MinersJackpots = { 10, 20, 50 };
        // the wheel's slots: type 0 the jackpot, 1 a multiplier, 2 coins (the total bet times the value)
        static readonly int[,] MinersWheel = { { 0, 0 }, { 2, 2 }, { 1, 2 }, { 2, 5 }, { 1, 3 }, { 2, 3 }, { 1, 2 }, { 2, 10 } };

        /// <summary>A player's mine: the covers broken, and which of the three mines it is.</summary>
        class Mine { public SortedSet<int> Broken = new SortedSet<int>(); public int Stage; }

        readonly Dictionary<int, Mine> m_Mines = new Dictionary<int, Mine>();   // player id -> mine

        /// <summary>Called by Features after the others: the TNT first (it changes the grid), then the features on the grid it leaves.</summary>
        void Wheels(Player p, Machine m, long bet, int[] icons, XElement result)
        {
            string top = TopCollect(m);
            if (top == "MinersGoldGame") Miners(p, m, bet, icons, result);
            if (top == "UnicornMagic") Unicorn(p, m, bet, icons, result);
            if (top == "SoaringEagle") Eagle(p, icons, result);
        }

        /// <summary>The tile's extra plays of these features (after TileCollectBars): a new mine, play 34 "fixed_per total bet_covers_broken_mine".</summary>
        string TileWheels(Machine m)
        {
            if (TopCollect(m) != "MinersGoldGame") return "";
            return ";" + PlayMinersWheel + ":0,0,0_" + string.Join(",", MinersJackpots) + "__0_0";
        }

        /// <summary>
        /// play 33 "tnt_cells|..." (empty without a TNT): each TNT's cell and the cells it turns wild. play 34
        /// "0,0,0_covers_broken_paid_slots_landings_mult_mine": the jackpots' fixed parts, every cover broken so far
        /// and their count, and when the mine is cleared the wheel: its paid total, its slots ("type-value"), the slots
        /// it lands on in turn, the multiplier; the mine the wheel (or the bar) is at.
        /// </summary>
        void Miners(Player p, Machine m, long bet, int[] icons, XElement result)
        {
            int breaks = icons.Count(i => i == MinersGold) * MinersPerGold;
            List<string> tnts = new List<string>();
            List<int> blasted = new List<int>();
            for (int c = 0; c < icons.Length; c++)
            {
                if (icons[c] != SmallTnt && icons[c] != BigTnt) continue;
                int[] cells = Enumerable.Range(0, icons.Length).Where(i => i != c && (i / 3 == c / 3 || icons[c] == BigTnt && i % 3 == c % 3)).ToArray();
                tnts.Add(c + "_" + string.Join(",", cells));
                blasted.AddRange(cells);
            }
            foreach (int cell in blasted)
                if (icons[cell] != SmallTnt && icons[cell] != BigTnt) icons[cell] = TntWild;
            if (tnts.Count > 0) Repay(p, m, bet, icons, result);
            AddPlay(result, PlayMinersTnt + ":" + string.Join("|", tnts));

            Mine mine;
            if (!m_Mines.TryGetValue(p.Id, out mine)) m_Mines[p.Id] = mine = new Mine();
            for (int cover = 0; cover < MinersCovers && breaks > 0; cover++)
                if (mine.Broken.Add(cover)) breaks--;
            string play = PlayMinersWheel + ":0,0,0_" + string.Join(",", mine.Broken) + "_" + mine.Broken.Count;
            if (mine.Broken.Count < MinersCovers)
            {
                AddPlay(result, play + "_0___1_" + mine.Stage);
                return;
            }
            long total = bet * m.Lines, mult = 1, prize;
            List<int> landings = new List<int>();
            while (true)
            {
                int slot = m_Random.Next(MinersWheel.GetLength(0));
                landings.Add(slot);
                if (MinersWheel[slot, 0] != 1)
                {
                    prize = total * (MinersWheel[slot, 0] == 0 ? MinersJackpots[mine.Stage] : MinersWheel[slot, 1]);
                    break;
                }
                mult = mult == 1 ? MinersWheel[slot, 1] : mult + MinersWheel[slot, 1];
            }
            Pay(p, result, prize * mult, false);
            string slots = string.Join(",", Enumerable.Range(0, MinersWheel.GetLength(0))
                .Select(s => MinersWheel[s, 0] + "-" + (MinersWheel[s, 0] == 2 ? total * MinersWheel[s, 1] : MinersWheel[s, 1])));
            AddPlay(result, play + "_" + prize * mult + "_" + slots + "_" + string.Join(",", landings) + "_" + mult + "_" + mine.Stage);
            m_Mines[p.Id] = new Mine { Stage = (mine.Stage + 1) % MinersJackpots.Length };
        }

        // Unicorn magic (pack element ALLTopCollect allTopCollect="UnicornMagic"): three or more 12s turn the wheel onto
        // the horse pick (result 3). Its levels are played here as the pop-up plays them: each pick shows the next entry
        // of the level's list, one of the level's multipliers or an arrow (0); two arrows lead to the next level (the
        // last has none), a multiplier shown a second time ends the game and is the one won. The total bet times it is
        // paid to the balance; the pop-up counts it into the coins shown.
        const int UnicornSymbol = 12, PlayUnicorn = 57;   // EM_NewPlayType.UnicornMagicTurntable
        static readonly int[][] UnicornLevels = { new[] { 2, 3, 5 }, new[] { 5, 8, 10 }, new[] { 10, 20, 50 } };

        /// <summary>play 57 "3_level lists_levels_mult_captions" (empty below three 12s): the lists ('|' between levels), the levels played, the multiplier won, each level's top multiplier.</summary>
        void Unicorn(Player p, Machine m, long bet, int[] icons, XElement result)
        {
            if (icons.Count(i => i == UnicornSymbol) < 3)
            {
                AddPlay(result, PlayUnicorn + ":");
                return;
            }
            List<string> lists = new List<string>();
            int won = 0;
            for (int level = 0; won == 0; level++)
            {
                List<int> picks = new List<int>();
                bool last = level == UnicornLevels.Length - 1;
                while (true)
                {
                    int draw = m_Random.Next(last ? 3 : 4);
                    picks.Add(draw == 3 ? 0 : UnicornLevels[level][draw]);
                    if (draw == 3 && picks.Count(v => v == 0) == 2) break;
                    if (draw < 3 && picks.Count(v => v == picks.Last()) == 2) { won = picks.Last(); break; }
                }
                lists.Add(string.Join(",", picks));
            }
            Pay(p, result, won * bet * m.Lines, false);
            AddPlay(result, PlayUnicorn + ":3_" + string.Join("|", lists) + "_" + lists.Count + "_" + won + "_" + string.Join(",", UnicornLevels.Select(l => l.Last())));
        }

        // Soaring eagle (pack element ALLTopCollect allTopCollect="SoaringEagle"): three, four, five, six or more 12s
        // multiply a spin's line win by 5, 8, 18, 38 or 88.
        const int EagleSymbol = 12, PlayEagle = 49;   // EM_NewPlayType.SoaringEagleMutil
        static readonly int[] EagleMults = { 5, 8, 18, 38, 88 };

        /// <summary>play 49 "mult" (empty without a multiplied win); the win times the multiplier is the spin's win.</summary>
        void Eagle(Player p, int[] icons, XElement result)
        {
            int count = icons.Count(i => i == EagleSymbol);
            long win = (long)result.Attribute("win");
            if (count < 3 || win == 0)
            {
                AddPlay(result, PlayEagle + ":");
                return;
            }
            int mult = EagleMults[Math.Min(count - 3, EagleMults.Length - 1)];
            Pay(p, result, win * (mult - 1));
            AddPlay(result, PlayEagle + ":" + mult);
        }
    }
}
