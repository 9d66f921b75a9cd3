// Stand-in for the game's server (not the real one): the tournament (race) the game asks about with `spinr`.
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace GameServer
{
    public partial class Server
    {
        /// <summary>Whether loading2 switches tournaments on (ctrls "6:1_0"); the game then asks `spinr`.</summary>
        public bool Race;

        /// <summary>Set by a test: the running race is over; the next `spinr` pays the player's prize and closes it.</summary>
        public bool RaceOver;

        /// <summary>The race's prize pool, paid whole to rank 1 (the stand-in's only entrant).</summary>
        public long RacePool = 50000;

        readonly Dictionary<int, long> m_RaceStart = new Dictionary<int, long>();   // player id -> spins when they joined

        /// <summary>
        /// root/tournament while the race runs (points: spins since joining), as RaceDB.RaceInfo_CallBack3
        /// reads it; once over, tid 0 and root/win with the player's rank, points, prize and new balance.
        /// </summary>
        XElement SpinR(Player p, Dictionary<string, string> form)
        {
            if (!Race) return Root();
            Machine m = m_Data.MachineById((int)Num(form, "sid"));
            string level = m == null ? "" : m.Name;
            if (!m_RaceStart.ContainsKey(p.Id)) m_RaceStart[p.Id] = p.Spins;
            long pts = p.Spins - m_RaceStart[p.Id];
            string me = string.Join(",", "0", "1", pts, RacePool, p.Name, p.Id, 0);   // fbid,rank,pts,reward,nick,uid,vip
            if (RaceOver)
            {
                Race = RaceOver = false;
                m_RaceStart.Remove(p.Id);
                p.Coins += RacePool;
                return Root(Node("tournament", A("tid", "0")),
                    Node("win", A("rank", 1), A("score", pts), A("bonus", RacePool), A("level", level), A("vipbonus", 0),
                        A("plg", p.Coins), A("topRank", me)));
            }
            return Root(Node("tournament", A("tid", "1"), A("times", 600), A("time", 600), A("players", 1), A("pool", RacePool),
                A("vipbonus", 0), A("rank", string.Join(",", "0", "1", pts, p.Name, p.Id, 0)), A("winplayers", me), A("range", level)));
        }
    }
}
