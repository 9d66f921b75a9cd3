// Stand-in for the game's server (not the real one): the spin's small bonuses (free bet, two-scatter pick, spin bonus, daily bar) and the win multiplier wheel, as the pack's SlotsSet turns them on.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace GameServer
{
    public partial class Server
    {
        // Free bet (pack element Mulitiply, which the game reads too): each 9 on the grid plays the bet once more for
        // free, the line wins times the free bet (freebet). Two-scatter pick (pack element TwoScatterSelect, this
        // server's): exactly two 10s outside free spins draw the pick's three icons in the order it reveals them (play
        // 56); a scatter ("13") first starts FreeSpins free spins. Spin bonus (pack element SpinBonus): three or more 17s
        // pay the total bet times SpinBonusTimes for each 17 (littlebonus "1|prize,count,times|form": form 1 for three,
        // else the count), paid to the balance; its pop-up counts it into the coins shown.
        const int FreeBetSymbol = 9, SpinBonusSymbol = 17, SpinBonusTimes = 2, PlayTwoScatterSelect = 56;   // EM_NewPlayType.TwoScatterSelect

        /// <summary>A daily bar (pack element DailyBar: all spins of the day fill it and pay bonus): spins since it was last filled.</summary>
        class DailyGoal { public DateTime Day; public int Go; }

        readonly Dictionary<int, DailyGoal> m_DailyGoals = new Dictionary<int, DailyGoal>();   // player id -> today's bar

        /// <summary>The win multiplier wheel offered after a spin: its pack element, its base (the spin's win), the main wheel's
        /// landed values, the gold wheel's (0: not spun), and its spins (given or bought) and spins used.</summary>
        class WinWheel { public XElement Set; public long Base, Gold; public List<long> Landed = new List<long>(); public int Bought, Spun; }

        readonly Dictionary<int, WinWheel> m_WinWheels = new Dictionary<int, WinWheel>();   // player id -> wheel offered

        /// <summary>The pick's and the wheel's draws, from the server's seed but apart from the other features' so that their run is their own.</summary>
        readonly Random m_BonusRandom;

        /// <summary>Called by Features after the others.</summary>
        void SpinBonusFeatures(Player p, Machine m, long bet, int[] icons, XElement result)
        {
            HashSet<string> on = PackFeatures(m);
            long total = bet * m.Lines;
            int nines = icons.Count(i => i == FreeBetSymbol);
            if (on.Contains("Mulitiply") && nines > 0)
            {
                long win = (long)result.Attribute("win");
                string lines = string.Join("|", ((string)result.Attribute("line")).Split('|', StringSplitOptions.RemoveEmptyEntries)
                    .Select(l => l.Split(',')).Select(l => l[0] + "," + l[1] + "," + l[2] + "," + long.Parse(l[3]) * (nines + 1)));
                result.SetAttributeValue("line", lines);
                Pay(p, result, win * nines);
                result.SetAttributeValue("freebet", nines + 1);
            }
            if (on.Contains("TwoScatterSelect") && result.Attribute("free") == null && icons.Count(i => i == ScatterSymbol) == 2)
            {
                List<string> pick = new[] { "13", "5", "6" }.OrderBy(i => m_BonusRandom.Next()).ToList();
                AddPlay(result, PlayTwoScatterSelect + ":" + string.Join(",", pick));
                if (pick[0] == "13") GiveFreeSpins(p, FreeSpins, result);
            }
            int[] bonus = Cells(icons, SpinBonusSymbol);
            if (on.Contains("SpinBonus") && bonus.Length >= 3)
            {
                long prize = total * SpinBonusTimes * bonus.Length;
                Pay(p, result, prize, false);
                result.SetAttributeValue("special", "0," + SpinBonusSymbol + "," + string.Join("_", bonus));
                result.SetAttributeValue("littlebonus", "1|" + prize + "," + bonus.Length + "," + SpinBonusTimes + "|" + (bonus.Length == 3 ? 1 : bonus.Length));
            }
            XElement bar = PackElement(m, "DailyBar");
            if (bar != null) DailyBar(p, bar, result);
            WinMultiplyOffer(p, m, total, result);
        }

        /// <summary>The spin reply's task "type_go_all_bonus_bonusAll": type 1, today's spins on the bar, the spins that
        /// fill it, its bonus, and the bonus paid by this spin (0 unless it filled the bar, which then starts again).</summary>
        void DailyBar(Player p, XElement bar, XElement result)
        {
            DailyGoal g;
            if (!m_DailyGoals.TryGetValue(p.Id, out g) || g.Day != Today) m_DailyGoals[p.Id] = g = new DailyGoal { Day = Today };
            int all = (int)bar.Attribute("all");
            long bonus = (long)bar.Attribute("bonus"), paid = 0;
            if (++g.Go >= all)
            {
                paid = bonus;
                Pay(p, result, bonus, false);
                g.Go = 0;
            }
            result.SetAttributeValue("task", "1_" + g.Go + "_" + all + "_" + bonus + "_" + paid);
        }

        // ---- the win multiplier wheel (pack element WinMultiply: the wheels' values and goldValues, the spins given,
        // the spins a purchase adds and the most there may be, the main spins that open the gold wheel (collect), the
        // product pid and price). A spin that wins at least its total bet offers it for that win; the next spin ends it.

        /// <summary>The spin's offer: the wheel for its win (none: the wheel offered before ends).</summary>
        void WinMultiplyOffer(Player p, Machine m, long total, XElement result)
        {
            long win = (long)result.Attribute("win");
            XElement set = PackElement(m, "WinMultiply");
            m_WinWheels.Remove(p.Id);
            if (set != null && win >= total && result.Attribute("free") == null)
                m_WinWheels[p.Id] = new WinWheel { Set = set, Base = win, Bought = (int)set.Attribute("spins") };
        }

        /// <summary>The multiplier the wheel stands at: the main wheel's landed values added (1: none) times the gold wheel's.</summary>
        static long WheelMultiplier(WinWheel w)
        {
            return (w.Landed.Count == 0 ? 1 : w.Landed.Sum()) * (w.Gold == 0 ? 1 : w.Gold);
        }

        /// <summary>The multiplier node of the replies (the spin's, the wheel's, the purchase's); none without a wheel.</summary>
        XElement WinMultiplyXml(Player p)
        {
            WinWheel w;
            if (!m_WinWheels.TryGetValue(p.Id, out w)) return null;
            XElement set = w.Set;
            return Node("multiplier", A("base", w.Base), A("value", set.Attribute("values").Value), A("goldValue", set.Attribute("goldValues").Value),
                A("pid", set.Attribute("pid").Value), A("price", set.Attribute("price").Value), A("m", WheelMultiplier(w)),
                A("collect", Math.Min(w.Spun, (int)set.Attribute("collect")) + "_" + (int)set.Attribute("collect")),
                A("maxCount", set.Attribute("max").Value), A("buyCount", w.Bought), A("spinCount", w.Spun), A("goldSpinCount", w.Gold == 0 ? 0 : 1));
        }

        /// <summary>
        /// winMultiplySpin: type 0 turns the main wheel (one of the spins given or bought), type 1 the gold wheel (once,
        /// after collect main spins); result@type,index: the wheel and the value landed on, drawn here.
        /// </summary>
        XElement WinMultiplySpin(Player p, Dictionary<string, string> form)
        {
            WinWheel w;
            if (!m_WinWheels.TryGetValue(p.Id, out w)) return Error(ErrRefused, "no wheel");
            XElement set = w.Set;
            bool gold = Get(form, "type") == "1";
            if (gold ? w.Gold != 0 || w.Spun < (int)set.Attribute("collect") : w.Spun >= w.Bought)
                return Error(ErrRefused, "no wheel spin left");
            long[] values = GameData.Ints((string)set.Attribute(gold ? "goldValues" : "values")).Select(v => (long)v).ToArray();
            int index = m_BonusRandom.Next(values.Length);
            if (gold) w.Gold = values[index];
            else { w.Spun++; w.Landed.Add(values[index]); }
            return Root(WinMultiplyXml(p), Node("result", A("type", gold ? 1 : 0), A("index", index)));
        }

        /// <summary>getWinMultiplyBonus: pays the wheel's base times its multiplier (nothing while no wheel was turned); the wheel ends.</summary>
        XElement WinMultiplyBonus(Player p)
        {
            WinWheel w;
            long paid = 0;
            if (m_WinWheels.TryGetValue(p.Id, out w) && w.Landed.Count > 0) paid = w.Base * WheelMultiplier(w);
            p.Coins += paid;
            m_WinWheels.Remove(p.Id);
            return Root(Node("result", A("win", paid), A("plg", p.Coins)));
        }

        /// <summary>
        /// winMultiplyPay: the wheel's spins bought. As every purchase, only the store's record of a completed purchase of
        /// the wheel's product, not credited before, adds the pack's buy spins (up to max); the reply carries the wheel.
        /// </summary>
        XElement WinMultiplyPay(Player p, Dictionary<string, string> form)
        {
            WinWheel w;
            m_WinWheels.TryGetValue(p.Id, out w);
            XElement set = w == null ? null : w.Set;
            string token = set == null || Get(form, "status") != "0" ? null : PaidToken(Get(form, "str1"), (string)set.Attribute("pid"));
            bool paid = token != null && p.Purchases.Add(token);
            if (paid) w.Bought = Math.Min((int)set.Attribute("max"), w.Bought + (int)set.Attribute("buy"));
            return Root(VipXml(p), WinMultiplyXml(p), Node("result", A("isSuc", paid ? "0" : "1"), A("gold", 0), A("plg", p.Coins)));
        }
    }
}
