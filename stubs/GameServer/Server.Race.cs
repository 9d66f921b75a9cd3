// Stand-in for the game's server (not the real one): the tournament (race) the game asks about with `spinr`, its end
// paying the places, the players' race history (`getPlayerWins`) and the notices of races and jackpots won.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;

namespace GameServer
{
    public partial class Server
    {
        /// <summary>Whether loading2 switches tournaments on (ctrls "6:1_0"); the game then asks `spinr`. Option --race.</summary>
        public bool Race;

        /// <summary>Set by a test: the running race is over; the next spin or `spinr` closes it, paying every entrant's place.</summary>
        public bool RaceOver;

        /// <summary>Option --race N: the race is over once its entrants have made N spins in all (0: only RaceOver ends it).</summary>
        public int RaceSpins;

        /// <summary>The race's prize pool, paid to places 1, 2 and 3 (RaceShares).</summary>
        public long RacePool = 50000;

        /// <summary>Set by a test: the race's other entrants (name -> points), standing for other players.</summary>
        public readonly Dictionary<string, long> RaceRivals = new Dictionary<string, long>();

        static readonly int[] RaceShares = { 50, 30, 20 };   // percent of the pool for places 1, 2, 3

        class Entrant { public Player P; public long Start; public string Name; public long Pts; }
        class RaceResult { public int Rank; public long Pts, Prize; public string Level, Top; }

        readonly List<Entrant> m_Entrants = new List<Entrant>();   // the players in the running race, by joining
        Machine m_RaceMachine;                                     // where the running race is played (its first entrant's machine)
        int m_RaceId = 1;
        readonly Dictionary<int, RaceResult> m_RaceResults = new Dictionary<int, RaceResult>();   // player id -> result not yet told
        readonly Dictionary<int, List<string>> m_RaceWins = new Dictionary<int, List<string>>();  // player id -> "machine,rank,prize,date"
        readonly List<XElement> m_TourNotices = new List<XElement>(), m_JackpotNotices = new List<XElement>();
        int m_NoticeId;

        /// <summary>
        /// root/tournament while the race runs (points: spins since joining; rank: every entrant; winplayers: the paid
        /// places), as RaceDB.RaceInfo_CallBack3 reads it; once over, tid 0 and root/win with the player's place: rank,
        /// points, prize and new balance when paid, else only the standings (topRank).
        /// </summary>
        XElement SpinR(Player p, Dictionary<string, string> form)
        {
            RaceResult r;
            if (m_RaceResults.TryGetValue(p.Id, out r))
            {
                m_RaceResults.Remove(p.Id);
                return Root(Node("tournament", A("tid", "0")), Node("win", r.Prize == 0 ? null : new object[] { A("rank", r.Rank), A("score", r.Pts),
                    A("bonus", r.Prize), A("vipbonus", 0), A("plg", p.Coins) }, A("level", r.Level), A("topRank", r.Top)));
            }
            if (!Race) return Root();
            if (!m_Entrants.Any(e => e.P == p)) m_Entrants.Add(new Entrant { P = p, Start = p.Spins, Name = p.Name });
            if (m_RaceMachine == null) m_RaceMachine = m_Data.MachineById((int)Num(form, "sid"));
            if (RaceOver || RaceSpins > 0 && m_Entrants.Sum(e => e.P.Spins - e.Start) >= RaceSpins)
            {
                EndRace();
                return SpinR(p, form);
            }
            List<Entrant> all = Standings();
            return Root(Node("tournament", A("tid", m_RaceId), A("times", 600), A("time", 600), A("players", all.Count), A("pool", RacePool),
                A("vipbonus", 0), A("rank", string.Join("|", all.Select((e, i) => string.Join(",", "0", i + 1, e.Pts, e.Name, Uid(e), 0)))),
                A("winplayers", Places(all, RaceShares.Length)), A("range", m_RaceMachine == null ? "" : m_RaceMachine.Name)));
        }

        /// <summary>The entrants by points (spins since joining; the rivals' as set), the first joined first on a tie.</summary>
        List<Entrant> Standings()
        {
            foreach (Entrant e in m_Entrants) e.Pts = e.P.Spins - e.Start;
            return m_Entrants.Concat(RaceRivals.Select(kv => new Entrant { Name = kv.Key, Pts = kv.Value })).OrderByDescending(e => e.Pts).ToList();
        }

        static string Uid(Entrant e) { return e.P == null ? "0" : e.P.Id.ToString(); }

        long Prize(int rank) { return rank <= RaceShares.Length ? RacePool * RaceShares[rank - 1] / 100 : 0; }

        /// <summary>The first count places "fbid,rank,pts,reward,nick,uid,vip|...", the reward as the game shows it ("25K").</summary>
        string Places(List<Entrant> all, int count)
        {
            return string.Join("|", all.Take(count).Select((e, i) => string.Join(",", "0", i + 1, e.Pts,
                Prize(i + 1) >= 1000000 ? (Prize(i + 1) / 1000000m).ToString(CultureInfo.InvariantCulture) + "M"
                    : (Prize(i + 1) / 1000m).ToString(CultureInfo.InvariantCulture) + "K", e.Name, Uid(e), 0)));
        }

        /// <summary>Closes the race: pays every player's place, keeps their result for their next spin or `spinr`, the prize in
        /// their history, and the winner in the tournament notices.</summary>
        void EndRace()
        {
            List<Entrant> all = Standings();
            string top = Places(all, all.Count), level = m_RaceMachine == null ? "" : m_RaceMachine.Name;
            for (int i = 0; i < all.Count; i++)
            {
                if (all[i].P == null) continue;
                RaceResult r = new RaceResult { Rank = i + 1, Pts = all[i].Pts, Prize = Prize(i + 1), Level = level, Top = top };
                m_RaceResults[all[i].P.Id] = r;
                all[i].P.Coins += r.Prize;
                if (r.Prize == 0) continue;
                if (!m_RaceWins.ContainsKey(all[i].P.Id)) m_RaceWins[all[i].P.Id] = new List<string>();
                m_RaceWins[all[i].P.Id].Add(string.Join(",", level, r.Rank, r.Prize, Today.ToString("yyyy-MM-dd")));
            }
            if (all.Count > 0 && m_RaceMachine != null) Notice(m_TourNotices, all[0].Name, m_RaceMachine, Prize(1));
            Race = RaceOver = false;
            m_Entrants.Clear();
            m_RaceMachine = null;
            m_RaceId++;
        }

        void Notice(List<XElement> list, string name, Machine m, long bonus)
        {
            list.Add(Node("notice", A("id", ++m_NoticeId), A("type", list == m_TourNotices ? 2 : 1), A("sid", m.Sid), A("name", name), A("bonus", bonus)));
        }

        /// <summary>A jackpot paid: its notice, told in the lobby's reply (MissionDB.JackPot_CallBack2).</summary>
        void JackpotNotice(Player p, Machine m, long pool) { Notice(m_JackpotNotices, p.Name, m, pool); }

        /// <summary>getPlayerWins' t_history: the races the player won a prize in, "index,machine,rank,prize,date|...".</summary>
        string RaceHistory(Player p)
        {
            List<string> wins;
            return m_RaceWins.TryGetValue(p.Id, out wins) ? string.Join("|", wins.Select((w, i) => (i + 1) + "," + w)) : "";
        }

        /// <summary>getPlayerWins' t_win: the biggest race prize.</summary>
        long RaceBestWin(Player p)
        {
            List<string> wins;
            return m_RaceWins.TryGetValue(p.Id, out wins) ? wins.Max(w => long.Parse(w.Split(',')[2])) : 0;
        }
    }
}
