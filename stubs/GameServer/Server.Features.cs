// Stand-in for the game's server (not the real one): the machines' own features in the spin reply (play, isJackpot, game), as the pack's SlotsSet turns them on.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace GameServer
{
    public partial class Server
    {
        // Feature symbols of this stand-in: three or more 9s start a respin (pack element Respin), three or
        // more 7s win the machine's jackpot pool (pack element JackPot); each 8 lights a phoenix spark and three
        // or more 8s award the egg-pick bonus (pack element Alight), played through "speacial".
        const int RespinSymbol = 9, JackpotSymbol = 7, RespinCount = 3, PhoenixSymbol = 8, EggPicks = 3;
        // play type ids of the game's EM_NewPlayType
        const int PlayRespin = 44, PlayAlight = 3, PlayOneJackPot = 37, PlayOnceJackPot = 36, PlayAllJackPot = 28, PlayAllJackPotDia = 4;
        // pack element OneJackPot: each 7 adds a point to the bar; a full bar (OneJackPotAll points) wins a tier of
        // the three (minor, major, grand: 3, 4, 5 or more 7s on the spin that fills it), picked in its pop-up.
        const int OneJackPotAll = 3;

        const int DiamondSymbol = 16, DiamondsFull = 3;
        readonly Dictionary<int, int> m_Diamonds = new Dictionary<int, int>();   // player id -> diamonds on the collect bar

        readonly Dictionary<int, int> m_OneJackPotGo = new Dictionary<int, int>();   // player id -> points on the bar

        readonly Dictionary<int, long> m_EggBonus = new Dictionary<int, long>();   // player id -> the awarded egg pick's total bet

        /// <summary>A running respin: spins left, the round's total (respins + the trigger spin), locked cells, bet.</summary>
        class Respin { public int Left, All; public long Bet; public SortedSet<int> Locked = new SortedSet<int>(); }

        readonly Dictionary<int, Respin> m_Respins = new Dictionary<int, Respin>();   // player id -> running respin

        /// <summary>The coins the last spin's feature paid (respin or jackpot), per player.</summary>
        public readonly Dictionary<int, long> FeaturePaid = new Dictionary<int, long>();

        readonly Dictionary<string, XElement> m_PackSets = new Dictionary<string, XElement>();   // machine name -> its SlotsSet (null: none)

        /// <summary>The root of the machine's pack's SlotsSet.xml (null: none), read from disk once.</summary>
        XElement PackSet(Machine m)
        {
            XElement set;
            if (!m_PackSets.TryGetValue(m.Name, out set))
            {
                string file = Path.Combine(m_PacksDir, m.Name, "SlotsSet.xml");
                m_PackSets[m.Name] = set = File.Exists(file) ? XElement.Load(file) : null;
            }
            return set;
        }

        /// <summary>The feature elements of the machine's pack (SlotsSet.xml's root children), by name.</summary>
        HashSet<string> PackFeatures(Machine m)
        {
            XElement set = PackSet(m);
            return set == null ? new HashSet<string>() : new HashSet<string>(set.Elements().Select(e => e.Name.LocalName));
        }

        /// <summary>The first element of that name in the machine's pack (null: none).</summary>
        XElement PackElement(Machine m, string name)
        {
            XElement set = PackSet(m);
            return set == null ? null : set.Element(name);
        }

        /// <summary>An attribute of the first element of that name in the machine's pack (null: none).</summary>
        string PackAttribute(Machine m, string element, string attribute)
        {
            XElement e = PackElement(m, element);
            return e == null ? null : (string)e.Attribute(attribute);
        }

        /// <summary>The pack's top collect bar (ALLTopCollect's allTopCollect), or "".</summary>
        string TopCollect(Machine m)
        {
            return PackAttribute(m, "ALLTopCollect", "allTopCollect") ?? "";
        }

        /// <summary>
        /// Called by the spin handler once the plain reply is made: a running respin is free (the bet is
        /// given back), keeps its locked 9s on the grid and locks new ones; its last spin pays each locked 9
        /// the total bet. A jackpot pays the machine's pool and starts it again.
        /// </summary>
        void Features(Player p, Machine m, long bet, long cost, int[] icons, XElement result)
        {
            HashSet<string> on = PackFeatures(m);
            FeaturePaid[p.Id] = 0;
            Respin r = null;
            if (on.Contains("Respin") && m_Respins.TryGetValue(p.Id, out r))
            {
                p.Coins += cost;
                foreach (int pos in r.Locked) icons[pos] = RespinSymbol;
                Repay(p, m, bet, icons, result);
                r.Left--;
                Lock(r, icons);
                if (r.Left == 0)
                {
                    m_Respins.Remove(p.Id);
                    Pay(p, result, r.Locked.Count * r.Bet * m.Lines);
                }
            }
            else if (on.Contains("Respin") && icons.Count(i => i == RespinSymbol) >= 3)
            {
                r = new Respin { Left = RespinCount, All = RespinCount + 1, Bet = bet };
                Lock(r, icons);
                m_Respins[p.Id] = r;
            }
            if (r != null) AddPlay(result, PlayRespin + ":" + r.Left + "_" + r.All + "_" + RespinSymbol + "-" + string.Join(",", r.Locked));
            if (on.Contains("JackPot"))
            {
                int[] at = Cells(icons, JackpotSymbol);
                long pool = m_Pools[m.Sid];
                if (at.Length >= 3)
                {
                    Pay(p, result, pool);
                    JackpotNotice(p, m, pool);
                    m_Pools[m.Sid] = pool = m.Jackpot;
                }
                // positions won (none: empty) | id_progress_total_value_bonus
                result.SetAttributeValue("isJackpot", (at.Length >= 3 ? string.Join(",", at) : "") + "|1_" + Math.Min(at.Length, 3) + "_3_" + pool + "_0");
            }
            if (on.Contains("OneJackPot")) OneJackPot(p, m, bet, icons, result);
            if (on.Contains("OnceJackPotBar")) OnceJackPot(p, m, bet, icons, result);
            if (on.Contains("ALLJackPot")) AllJackPot(p, m, icons, result);
            if (on.Contains("Diamonds")) Diamonds(p, m, bet, icons, result);
            HoldRespinFeatures(p, m, bet, cost, icons, result);
            SymbolEffects(p, m, bet, icons, result);
            CuddlyWildRose(p, m, bet, icons, result);
            CollectBars(p, m, bet, icons, result);
            PoseidonFeatures(p, m, bet, icons, result);
            SpinBonusFeatures(p, m, bet, icons, result);
            BonusGames(p, m, bet, icons, result);
            Wheels(p, m, bet, icons, result);
            DragonsBirds(p, m, bet, icons, result);
            FeaturesCollect(p, m, bet, icons, result);
            PropFeatures(p, m, icons, result);
            WildEffects(p, m, bet, cost, icons, result);
            FreeSpinStarts(p, m, icons, result);
            BonusGame(m, icons, result);
            int[] eggs = Cells(icons, PhoenixSymbol);
            if (on.Contains("Alight") && eggs.Length > 0)
            {
                // sparks from these cells (none of the extra free-spin kind), and the bonus as a scatter win
                AddPlay(result, PlayAlight + ":" + string.Join(",", eggs) + "_0");
                if (eggs.Length >= 3)
                {
                    m_EggBonus[p.Id] = bet * m.Lines;
                    result.SetAttributeValue("special", "0," + PhoenixSymbol + "," + string.Join("_", eggs));
                    result.SetAttributeValue("game", 1);
                }
            }
        }

        /// <summary>
        /// "speacial": the egg pick of an awarded phoenix bonus, played at once. num: each pick's result in
        /// order (coins, M_n: the total times n, P_n: n more picks), numFlag: the picks, win: the total paid,
        /// gold: the new balance. Without an awarded bonus it plays nothing.
        /// </summary>
        XElement Speacial(Player p)
        {
            long total;
            if (!m_EggBonus.TryGetValue(p.Id, out total)) return Error(ErrRefused, "no bonus");
            m_EggBonus.Remove(p.Id);
            List<string> picks = new List<string>();
            long sum = 0, mult = 1;
            for (int left = EggPicks; left > 0; left--)
            {
                int draw = m_Random.Next(6);
                if (draw == 0 && mult == 1) { mult = 2; picks.Add("M_2"); }
                else if (draw == 1 && picks.Count < EggPicks + 2) { left += 1; picks.Add("P_1"); }
                else { long c = total * (1 + m_Random.Next(5)); sum += c; picks.Add(c.ToString()); }
            }
            p.Coins += sum * mult;
            FeaturePaid[p.Id] = sum * mult;
            return Node("result", A("num", string.Join(",", picks)), A("numFlag", EggPicks), A("win", sum * mult), A("gold", p.Coins));
        }

        /// <summary>
        /// The one-jackpot bar: play 37 "go_all_minor,major,grand[_cell-points,...[_tier_value]]": the points on
        /// the bar, the bar's size, the three prizes (the total bet times 10, 20, 50), the cells whose 7 adds a
        /// point, and the tier won when the bar is full (the bar then starts again). The prize is paid to the
        /// balance; the pop-up counts it into the coins shown.
        /// </summary>
        void OneJackPot(Player p, Machine m, long bet, int[] icons, XElement result)
        {
            int[] at = Cells(icons, JackpotSymbol);
            long total = bet * m.Lines;
            long[] tiers = JackpotTiers(total);
            int go;
            m_OneJackPotGo.TryGetValue(p.Id, out go);
            go += at.Length;
            string play = PlayOneJackPot + ":" + Math.Min(go, OneJackPotAll) + "_" + OneJackPotAll + "_" + string.Join(",", tiers);
            if (at.Length > 0) play += "_" + string.Join(",", at.Select(i => i + "-1"));
            if (go >= OneJackPotAll)
            {
                int tier = Math.Max(1, Math.Min(3, at.Length - 2));
                Pay(p, result, tiers[tier - 1], false);
                play += "_" + tier + "_" + tiers[tier - 1];
                go = 0;
            }
            m_OneJackPotGo[p.Id] = go;
            AddPlay(result, play);
        }

        /// <summary>
        /// The one-time jackpot bar (pack element OnceJackPotBar): play 36 "minor,major,grand[_cells[_prize]]": the
        /// three prizes (the total bet times 10, 20, 50), the cells whose 7 lights a mark, and, with 3, 4, 5 or more
        /// 7s, the prize won (minor, major, grand), paid to the balance; its pop-up counts it into the coins shown.
        /// </summary>
        void OnceJackPot(Player p, Machine m, long bet, int[] icons, XElement result)
        {
            int[] at = Cells(icons, JackpotSymbol);
            long total = bet * m.Lines;
            long[] tiers = JackpotTiers(total);
            string play = PlayOnceJackPot + ":" + string.Join(",", tiers);
            if (at.Length > 0) play += "_" + string.Join(",", at);
            if (at.Length >= 3)
            {
                long prize = tiers[Math.Min(3, at.Length - 2) - 1];
                Pay(p, result, prize, false);
                play += "_" + prize;
            }
            AddPlay(result, play);
        }

        /// <summary>The machine's three jackpot pools (pack element ALLJackPot): its pool, a quarter and a tenth of it.</summary>
        static long[] AllJackPools(Machine m) { return new[] { m.Jackpot, m.Jackpot / 4, m.Jackpot / 10 }; }

        /// <summary>
        /// The tile's extra plays after its jackpots: with the pack element ALLJackPot, play 28
        /// "pool id_value,value,value" (the pool id is kept apart from the getJackpot pools).
        /// </summary>
        string TilePlays(Machine m)
        {
            return (PackFeatures(m).Contains("ALLJackPot") ? ";" + PlayAllJackPot + ":" + (100 + m.Sid) + "_" + string.Join(",", AllJackPools(m)) : "") + TileCollectBars(m) + TileWheels(m) + TileCollect(m);
        }

        /// <summary>
        /// The three-pool jackpot: play 28 "values[_type_prize]": 3, 4, 5 or more 7s win pool 3, 2, 1 (type), paid to
        /// the balance (its pop-up counts it into the coins shown); with the win, play 4 gives the 16 gems of its
        /// pick in the order they are picked: the won type comes up a third time on the seventh pick, the others twice.
        /// </summary>
        void AllJackPot(Player p, Machine m, int[] icons, XElement result)
        {
            int count = icons.Count(i => i == JackpotSymbol);
            long[] pools = AllJackPools(m);
            string play = PlayAllJackPot + ":" + string.Join(",", pools);
            if (count >= 3)
            {
                int type = Math.Max(1, 6 - count);
                Pay(p, result, pools[type - 1], false);
                play += "_" + type + "_" + pools[type - 1];
                int a = type % 3 + 1, b = a % 3 + 1;
                int[] gems = { a, type, b, a, type, b, type, a, b, a, b, a, b, a, b, type };
                AddPlay(result, PlayAllJackPotDia + ":" + string.Join(",", gems));
            }
            AddPlay(result, play);
        }

        /// <summary>
        /// The collect bar (pack element Diamonds): each diamond (symbol 16) on the grid adds one to the bar
        /// (ic_num: the count, ic_nums: the count that fills it); the spin that fills it pays the total bet
        /// times 5 (ic_coll, paid to the balance; the bonus pop-up counts it into the coins shown), and the bar
        /// starts again.
        /// </summary>
        void Diamonds(Player p, Machine m, long bet, int[] icons, XElement result)
        {
            int now;
            m_Diamonds.TryGetValue(p.Id, out now);
            now += icons.Count(i => i == DiamondSymbol);
            long coll = 0;
            if (now >= DiamondsFull)
            {
                coll = bet * m.Lines * 5;
                Pay(p, result, coll, false);
                now = 0;
            }
            m_Diamonds[p.Id] = now;
            result.SetAttributeValue("ic_nums", DiamondsFull);
            result.SetAttributeValue("ic_coll", coll);
            result.SetAttributeValue("ic_num", now);
        }

        static void Lock(Respin r, int[] icons)
        {
            for (int i = 0; i < icons.Length; i++)
                if (icons[i] == RespinSymbol) r.Locked.Add(i);
        }

        /// <summary>The cells of the grid showing that symbol.</summary>
        static int[] Cells(int[] icons, int symbol)
        {
            return Enumerable.Range(0, icons.Length).Where(i => icons[i] == symbol).ToArray();
        }

        /// <summary>The minor, major and grand prizes of the jackpot bars and wheels: the total bet times 10, 20, 50.</summary>
        static long[] JackpotTiers(long total)
        {
            return new[] { total * 10, total * 20, total * 50 };
        }

        static void AddPlay(XElement result, string play)
        {
            string old = (string)result.Attribute("play");
            result.SetAttributeValue("play", string.IsNullOrEmpty(old) ? play : old + ";" + play);
        }

        /// <summary>coins to the balance (plg); with win, also to the spin's win (a prize its pop-up shows is not).</summary>
        void Pay(Player p, XElement result, long coins, bool win = true)
        {
            p.Coins += coins;
            FeaturePaid[p.Id] += coins;
            if (win) result.SetAttributeValue("win", (long)result.Attribute("win") + coins);
            result.SetAttributeValue("plg", p.Coins);
        }

        /// <summary>
        /// The wins of the first lines lines on the grid, each paid one "id,symbol,count,coins" into paid: a run of three or
        /// more from the line's first cell pays its multiple of the bet; a wild (none: -1) stands for the line's first
        /// other symbol, and a run holding one pays mult times.
        /// </summary>
        long LineWins(Machine m, long bet, int lines, int[] icons, List<string> paid, int wild = -1, int mult = 1)
        {
            long win = 0;
            for (int id = 1; id <= lines; id++)
            {
                int[] pos = m_Data.Lines[id];
                int symbol = pos.Select(i => icons[i]).FirstOrDefault(s => s != wild);
                int count = 0;
                while (count < pos.Length && (icons[pos[count]] == symbol || icons[pos[count]] == wild)) count++;
                long[] pay;
                if (count < 3 || !m.Pays.TryGetValue(symbol, out pay) || pay[count] == 0) continue;
                long line = pay[count] * bet * (pos.Take(count).Any(i => icons[i] == wild) ? mult : 1);
                win += line;
                paid.Add(id + "," + symbol + "," + count + "," + line);
            }
            return win;
        }

        /// <summary>
        /// The grid was changed after the lines were paid: the lines are paid again on the new grid (a wild as LineWins
        /// says); returns the difference to the lines paid before, added to the balance and to the spin's win (which
        /// keeps what other features paid).
        /// </summary>
        long Repay(Player p, Machine m, long bet, int[] icons, XElement result, int wild = -1, int mult = 1)
        {
            List<string> paid = new List<string>();
            long before = ((string)result.Attribute("line")).Split('|', StringSplitOptions.RemoveEmptyEntries).Sum(l => long.Parse(l.Substring(l.LastIndexOf(',') + 1)));
            long more = LineWins(m, bet, m.Lines, icons, paid, wild, mult) - before;
            p.Coins += more;
            result.SetAttributeValue("icons", string.Join(",", icons));
            result.SetAttributeValue("line", string.Join("|", paid));
            result.SetAttributeValue("win", (long)result.Attribute("win") + more);
            result.SetAttributeValue("plg", p.Coins);
            return more;
        }
    }
}
