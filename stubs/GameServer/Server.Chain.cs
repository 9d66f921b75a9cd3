// Stand-in for the game's server (not the real one): what the machine's start-up chain and the tutorial need from the lobby and login replies.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace GameServer
{
    public partial class Server
    {
        /// <summary>
        /// Whether loading2 carries the game's `guide` attribute. The game reads any value of it as
        /// "tutorial done" (SettingDB.V_NoviceTips 1); without it a new install plays the tutorial
        /// with its fixed first spin. Option --tutorial sends it without.
        /// </summary>
        public bool Guide = true;

        /// <summary>
        /// The lobby tile's own attributes for a machine (jackpot bets bj, room kind in, free-spin
        /// choice sf...), from the Tile element of its pack's SlotsSet, which only this server reads.
        /// </summary>
        IEnumerable<XAttribute> TileExtras(Machine m)
        {
            XElement tile = PackElement(m, "Tile");
            return tile == null ? Enumerable.Empty<XAttribute>() : tile.Attributes().Select(a => new XAttribute(a)).ToList();
        }

        /// <summary>The machine's jackpot bets (its tile's bj), open at any level beside the level's bets.</summary>
        IEnumerable<long> JackpotBets(Machine m)
        {
            string bj = PackAttribute(m, "Tile", "bj");
            return string.IsNullOrEmpty(bj) ? Enumerable.Empty<long>() : GameData.Ints(bj).Select(b => (long)b);
        }

        /// <summary>A spin mission (pack element SpinMission: targetCount, targetWin, bonus): spins and coins won on its
        /// machine; its bonus is collectable after targetCount spins.</summary>
        class SpinTarget { public int Sid, Spins; public long Win; }

        readonly Dictionary<int, SpinTarget> m_Targets = new Dictionary<int, SpinTarget>();   // player id -> mission

        /// <summary>The spin reply's `target` on a machine with a spin mission: the spin and its win counted.</summary>
        XElement SpinMissionXml(Player p, Machine m, long win)
        {
            XElement set = PackElement(m, "SpinMission");
            if (set == null) return null;
            SpinTarget t;
            if (!m_Targets.TryGetValue(p.Id, out t) || t.Sid != m.Sid) m_Targets[p.Id] = t = new SpinTarget { Sid = m.Sid };
            t.Spins++;
            t.Win += win;
            return TargetXml(set, t);
        }

        XElement TargetXml(XElement set, SpinTarget t)
        {
            int count = (int)set.Attribute("targetCount");
            return Node("target", A("targetCount", count), A("spinCount", Math.Min(t.Spins, count)), A("bonus", (long)set.Attribute("bonus")),
                A("win", t.Win), A("targetWin", (long)set.Attribute("targetWin")), A("canCollect", t.Spins >= count ? "true" : "false"));
        }

        /// <summary>
        /// What a spin adds for the chain: on a machine with a time bar (pack element TimeBar: all spins within
        /// time seconds fill it and pay bonus), its play entry; the spin mission's target.
        /// </summary>
        XElement Chain(Player p, Machine m, long win, XElement result)
        {
            XElement bar = PackElement(m, "TimeBar");
            if (bar != null)
            {
                TimeBar t = Bar(p, m, bar);
                t.Go++;
                string entry = TimeBarText(t, bar);
                if (t.Go >= (int)bar.Attribute("all"))
                {
                    long bonus = (long)bar.Attribute("bonus");
                    Pay(p, result, bonus, false);
                    entry += "_" + bonus + "_0_" + bonus;
                    t.Go = 0;
                }
                AddPlay(result, PlayTimeBar + ":" + entry);
            }
            return SpinMissionXml(p, m, win);
        }

        const int PlayTimeBar = 52;   // EM_NewPlayType.TimeBar

        /// <summary>A time bar: spins since it was last filled, on its machine, until it runs out.</summary>
        class TimeBar { public int Sid, Go; public DateTime Ends; }

        readonly Dictionary<int, TimeBar> m_TimeBars = new Dictionary<int, TimeBar>();   // player id -> bar

        TimeBar Bar(Player p, Machine m, XElement set)
        {
            TimeBar t;
            if (!m_TimeBars.TryGetValue(p.Id, out t) || t.Sid != m.Sid || t.Ends <= Now)
                m_TimeBars[p.Id] = t = new TimeBar { Sid = m.Sid, Ends = Now.AddSeconds((int)set.Attribute("time")) };
            return t;
        }

        /// <summary>"time_type_go_all": seconds left, title type 0 (none), spins so far, spins needed.</summary>
        static string TimeBarText(TimeBar t, XElement set)
        {
            return (int)Math.Ceiling((t.Ends - Now).TotalSeconds) + "_0_" + t.Go + "_" + (int)set.Attribute("all");
        }

        /// <summary>timeBar: the machine's time bar as it stands (asked for on entering the machine).</summary>
        XElement TimeBarNow(Player p, Dictionary<string, string> form)
        {
            Machine m = m_Data.MachineById((int)Num(form, "sid"));
            XElement bar = m == null ? null : PackElement(m, "TimeBar");
            if (bar == null) return Root();
            return Root(Node("result", A("timeBar", TimeBarText(Bar(p, m, bar), bar))));
        }

        /// <summary>getTargetBonus: pays a finished mission's bonus and starts the next one.</summary>
        XElement TargetBonus(Player p, Dictionary<string, string> form)
        {
            Machine m = m_Data.MachineById((int)Num(form, "sid"));
            XElement set = m == null ? null : PackElement(m, "SpinMission");
            SpinTarget t;
            if (set == null || !m_Targets.TryGetValue(p.Id, out t) || t.Sid != m.Sid || t.Spins < (int)set.Attribute("targetCount"))
                return Error(ErrRefused, "no finished spin mission");
            p.Coins += (long)set.Attribute("bonus");
            m_Targets[p.Id] = t = new SpinTarget { Sid = m.Sid };
            return Root(TargetXml(set, t));
        }
    }
}
