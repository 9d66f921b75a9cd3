// Stand-in for the game's server (not the real one): the actions, each answered in the XML shape the game's callback parses.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Xml.Linq;

namespace GameServer
{
    public partial class Server
    {
        // Error ids: 20001, 20004, 30003 and 30005 are the game's own (EM_ErrType), 1 is this stand-in's
        // plain refusal. The game skips the callback of any error reply (the purchase checks excepted);
        // 20001 also starts its not-enough-coins flow, with msg as the balance.
        const int ErrNotEnoughCoins = 20001, ErrLocked = 20004, ErrAccount = 30003, ErrBet = 30005, ErrRefused = 1;

        static DateTime Now { get { return DateTime.UtcNow; } }
        static DateTime Today { get { return DateTime.UtcNow.Date; } }

        static XElement Root(params object[] content) { return new XElement("root", content); }
        static XElement Node(string name, params object[] content) { return new XElement(name, content); }
        static XAttribute A(string name, object value) { return new XAttribute(name, value); }

        static XElement Error(int id, string msg)
        {
            return Root(Node("error", A("id", id), A("msg", msg)));
        }

        XElement Answer(string action, int id, Dictionary<string, string> form)
        {
            if (action == "loading2") return Loading(form);
            // the game's log upload: taken, not kept
            if (action == "debug") return Root(Node("result", A("status", "success")));
            Player p;
            m_Players.TryGetValue(id, out p);
            if (action == "getVersion") return Root(Node("game", A("version", p == null ? "0" : p.Version)));
            if (p == null) return Error(ErrAccount, "no player " + id);
            RollTasks(p);
            switch (action)
            {
                case "getSlotDynamicInfo": return FirstBuyOffer(p, Lobby(p));
                case "spin": return Spin(p, form);
                case "spinr": return SpinR(p, form);
                case "getTourNotice": return Root(m_TourNotices);
                case "getSlotClaim": return Claim(p, Get(form, "stu") == "1");
                case "getTargetBonus": return TargetBonus(p, form);
                case "timeBar": return TimeBarNow(p, form);
                case "getSlotLvlUp": return LevelUp(p);
                case "mall": return Mall(p);
                case "getMallFreeCoins": return MallFreeCoins(p);
                case "getMonthlyCoins": return MonthlyCoins(p);
                case "getPayVerify":
                case "getPiggyPay":
                case "tourSpinPay": return PayVerify(p, form);
                case "winMultiplyPay": return WinMultiplyPay(p, form);
                case "winMultiplySpin": return WinMultiplySpin(p, form);
                case "getWinMultiplyBonus": return WinMultiplyBonus(p);
                case "getMegaSpinPay": return MegaSpinPay(p, form);
                case "taskList": return Root(TasksXml(p));
                case "collectTaskBonus": return CollectTask(p, Num(form, "index"));
                case "resetTaskList": return ResetTasks(p);
                case "getRateBonus": return RateBonus(p);
                case "updateAvatar": p.Avatar = Get(form, "avatar") ?? p.Avatar; return Root();
                case "getPiggyInfo": return Root(PiggyXml(p));
                case "getCard": return Card(p, Get(form, "action"), Num(form, "card"));
                case "getFund": return Fund(p, Get(form, "action"), Num(form, "fund"));
                case "getPlayerRank": return VipXml(p);
                case "getJackpot": return Root(m_Pools.Select(kv => Node("pool", A("id", kv.Key), A("value", kv.Value))));
                case "getPlayerWins": return Wins(p);
                case "ranking": return Ranking(p, Get(form, "type") ?? "0");
                case "getActivities": return Root(m_Data.Shop.Elements("activity").Select(a => Hosted(a, "http://" + Address(null), "img", "btnbg", "closebg")));
                case "getNews": return Root(m_Data.Shop.Elements("news"));
                case "getMiniGameInfo": return MiniGame(p, form);
                case "speacial": return Speacial(p);
                case "doubleGame": return DoubleGameDraw(p, (int)Num(form, "color"));
                case "getAds": return Root(VideoXml());
                case "getAdBonus": return AdBonus(p, Get(form, "complete"));
                case "getAdBonusBag": return Root();
                case "friends":
                case "isSendGift": return Friends(p);
                case "getSendGift": return SendGift(p, Get(form, "friend") ?? "", (int)Num(form, "gid"));
                case "getGiftList": return Root(RateXml(p), p.Bag.Select(g => g.Xml()));
                case "getCollectGift": return CollectGift(p, (int)Num(form, "bid"));
                case "rAct": return Offer(p, Get(form, "type"));
                case "coinsTracker": return CoinsTracker(p);
                case "sendCoin": return SendCoin(p);
                case "fb": return FbBonus(Get(form, "bid") ?? "");
                case "getfb": return GetFbBonus(p, Get(form, "bid") ?? "");
                // Nothing of these exists on this server (no game notice); the last
                // three have callbacks that read nothing.
                case "getNotice":
                case "payTrack":
                case "showIntestitial":
                case "getReviewBonus": return Root();
            }
            return Error(ErrRefused, "unknown action " + action);
        }

        // ---- getMiniGameInfo (the game's RedoubleDB.F_GetMiniGameInfo; src names no action): stu 0 answers
        // the panels' layout ("x,y" positions), stu 1 plays: the machine's last bet times 2, 3 or 5, paid at
        // once. It does not check that a spin awarded one (Server.MiniGame.cs). ----

        XElement MiniGame(Player p, Dictionary<string, string> form)
        {
            Machine m = m_Data.MachineById((int)Num(form, "sid"));
            if (m == null) return Error(ErrRefused, "no machine " + Get(form, "sid"));
            if (Get(form, "stu") != "1")
                return Root(Node("start", A("startBtn", "0,-200")), Node("game", A("ScoreLabPos", "0,150")),
                    Node("end", A("startBtn", "0,-200"), A("scorePos", "0,0")));
            long bet = p.LastBet.ContainsKey(m.Sid) ? p.LastBet[m.Sid] : m_Data.Bets[0].Key;
            long win = bet * new[] { 2, 3, 5 }[m_Random.Next(3)];
            p.Coins += win;
            return Root(Node("result", A("win", win), A("plg", p.Coins)));
        }

        static string Get(Dictionary<string, string> form, string key)
        {
            string v;
            return form.TryGetValue(key, out v) ? v : null;
        }

        static long Num(Dictionary<string, string> form, string key)
        {
            long v;
            return long.TryParse(Get(form, key), out v) ? v : 0;
        }

        string Address(Player p) { return "127.0.0.1:" + Port + (p == null ? "" : "/p/" + p.Id); }

        // ---- loading2: the version check and login ----

        XElement Loading(Dictionary<string, string> form)
        {
            int id = (int)Num(form, "id");
            string uuid = Get(form, "uuid") ?? "";
            Player p;
            if (!m_Players.TryGetValue(id, out p))
                p = m_Players.Values.FirstOrDefault(x => uuid != "" && x.Uuid == uuid);
            if (p == null)
            {
                p = new Player { Id = m_NextId++, Uuid = uuid, Created = Now, Coins = m_Data.StartCoins, Diam = m_Data.StartDiam };
                // the first timed bonus is ready at once
                p.LastClaim = Now.AddSeconds(-BonusEvery);
                m_Players[p.Id] = p;
            }
            p.Name = Get(form, "acc") ?? p.Name;
            p.Version = Get(form, "v") ?? p.Version;
            RollTasks(p);
            XElement reply = Root(
                Node("game", A("version", p.Version), A("server", Address(p)), A("fbapp", ""), A("fbfans", ""), Guide ? A("guide", "0") : null,
                    A("rate", m_Data.ShopRow("rate").Attribute("url").Value)),
                Node("player", A("id", p.Id), A("gold", p.Coins), A("diam", p.Diam), A("isRate", p.Rated ? "1" : "0"), A("lv", p.Level),
                    A("cutexp", p.Exp - m_Data.LevelStart(p.Level)), A("exp", p.Exp),
                    A("expup", m_Data.LevelStart(p.Level + 1)), A("cutexpup", m_Data.LevelExp * p.Level),
                    A("isfb", "0"), A("isfblike", "0"), A("isnew", p.IsNew ? "1" : "0"),
                    A("bet", string.Join(",", m_Data.BetsFor(p.Level)))),
                DiamsXml(),
                VipXml(p),
                FirstPurchXml(p),
                // the inbox's news (SettingDB reads them from this reply, then asks getNews every 30 min)
                m_Data.Shop.Elements("news"),
                // feature switch 6 (tournaments): on when a test sets Race (Server.Race.cs)
                Node("ctrls", A("detail", Race ? "6:1_0" : "6:0_0")));
            p.IsNew = false;
            return reply;
        }

        XElement DiamsXml()
        {
            return Node("diams", m_Data.Products.Where(x => x.Kind == "diam")
                .Select(x => Node("diam", A("diam", (long)x.Row.Attribute("diam")), A("pid", x.Pid), A("price", x.Price))));
        }

        XElement VipXml(Player p)
        {
            XElement now = m_Data.VipFor(p.VipPoints);
            XElement next = now.ElementsAfterSelf("vip").FirstOrDefault() ?? now;
            return Node("vip", A("vipid", (int)now.Attribute("level")),
                A("vipvalue", p.VipPoints + "," + now.Attribute("disc").Value + "," + now.Attribute("addExp").Value + "," + now.Attribute("race").Value),
                A("nextvip", next.Attribute("points").Value + "," + next.Attribute("disc").Value + "," + next.Attribute("addExp").Value + "," + next.Attribute("race").Value));
        }

        // ---- the lobby: profile, timed bonus, jackpots, tasks and the slot catalogue ----

        XElement Lobby(Player p)
        {
            string host = "http://" + Address(null);
            p.MostCoins = Math.Max(p.MostCoins, p.Coins);
            return Root(
                Node("profile", A("startDate", p.Created.ToString("yyyy-MM-dd HH:mm:ss")), A("coins", p.Coins), A("spins", p.Spins),
                    A("wins", p.Won), A("gw", p.BiggestWin), A("htw", p.MostCoins), A("avatar", p.Avatar)),
                Node("hasMallFreeCoins", A("value", MallFreeReady(p) ? "true" : "false")),
                ClaimXml(p, 0, false),
                Node("pools", m_Pools.Select(kv => Node("pool", A("id", kv.Key), A("value", kv.Value)))),
                m_JackpotNotices,
                TasksXml(p),
                VideoXml(),
                // the player's open bets (the game's bet lists for the machines without bets of their own)
                Node("maxBet", A("value", string.Join(",", m_Data.BetsFor(p.Level)))),
                Node("base", A("rs", host + "/ms/"), A("is", host + "/icon/")),
                Node("slots", A("type", "0"), m_Data.Machines.Select((m, i) => Node("s",
                    A("sid", m.Sid), A("n", m.Name), A("i", i), A("it", 1), A("r", m.Lines),
                    A("ic", string.Join(",", m.Symbols)), A("res", m.Name + ".assetbundle"), A("si", m.Name + ".png"),
                    A("d", p.LastBet.ContainsKey(m.Sid) ? p.LastBet[m.Sid] : m_Data.Bets[0].Key),
                    A("f", 0), A("fn", 0), A("fb", 0), A("g", 0),
                    A("rq", 0), A("a", m.Level), A("io", p.Level >= m.Level ? 1 : 0), A("itm", 0), A("sv", 0),
                    A("btc", m.Btc), A("jt", 1), A("pl", UnionJackpot(m) + TilePlays(m) + TileDragons(p, m)), TileExtras(m), TileFreeSpinOffer(p, m)))),
                Node("activities", m_Data.Shop.Elements("activity").Select(a => Hosted(a, host, "img", "btnbg", "closebg"))),
                Node("propagandas", m_Data.Shop.Elements("propaganda").Where(a => (string)a.Attribute("type") != "4" || p.Purchases.Count == 0)
                    .Select(a => Hosted(a, host, "image"))));
        }

        /// <summary>
        /// The tile's four jackpots (play 22, "mini,minor,major,grand added _ per total bet"): parts of the
        /// machine's pool, plus 1, 2, 5 and 10 times the total bet.
        /// </summary>
        string UnionJackpot(Machine m)
        {
            long pool = m_Pools[m.Sid];
            return PlayGlorious + ":" + (pool / 100) + "," + (pool / 20) + "," + (pool / 5) + "," + pool + "_1,2,5,10";
        }

        /// <summary>A data row with its image paths made into this server's addresses.</summary>
        static XElement Hosted(XElement row, string host, params string[] images)
        {
            XElement copy = new XElement(row);
            foreach (string name in images) copy.SetAttributeValue(name, host + "/" + (string)row.Attribute(name));
            return copy;
        }

        // ---- spin: a grid drawn from the reel strips, the played lines paid from the pay table ----

        // Three or more scatters (symbol 10, on the machines whose reels carry it) give FreeSpins free spins,
        // played at the bet without taking it; more scatters during them add as many again.
        const int ScatterSymbol = 10, FreeSpins = 5;

        /// <summary>A running free-spin round: spins left, spins given in all, the round's win so far.</summary>
        class FreeRound { public int Left, All; public long Win; }

        readonly Dictionary<int, FreeRound> m_FreeRounds = new Dictionary<int, FreeRound>();   // player id -> round

        XElement Spin(Player p, Dictionary<string, string> form)
        {
            Machine m = m_Data.MachineById((int)Num(form, "sid"));
            if (m == null) return Error(ErrRefused, "no machine " + Get(form, "sid"));
            if (p.Level < m.Level) return Error(ErrLocked, "machine opens at level " + m.Level);
            long bet = Num(form, "bet");
            if (!m_Data.BetsFor(p.Level).Contains(bet) && !JackpotBets(m).Contains(bet)) return Error(ErrBet, "bet " + bet + " not open");
            int lines = (int)Math.Max(1, Math.Min(m.Lines, Num(form, "line")));
            long cost = lines * bet;
            ChooseFreeSpins(p, m, form);
            FreeRound round;
            bool free = m_FreeRounds.TryGetValue(p.Id, out round);
            // event flag 1: the game answers with its not-enough-coins box (0 would open the shop first)
            if (!free && p.Coins < cost)
                return Root(Node("error", A("id", ErrNotEnoughCoins), A("msg", p.Coins)), Node("event", A("flag", 1)),
                    m_Data.Products.Where(x => x.Kind == "coins").Select(x =>
                        Node("pay", A("pid", x.Pid), A("value", x.Row.Attribute("value").Value), A("price", x.Price), A("vippo", x.Vippo))));

            if (!free) p.Coins -= cost;
            p.LastBet[m.Sid] = bet;
            int[] icons = Grid(m, Get(form, "icons"));
            List<string> paid = new List<string>();
            long win = LineWins(m, bet, lines, icons, paid);
            p.Coins += win;
            p.Spins++;
            p.Won += win;
            p.BiggestWin = Math.Max(p.BiggestWin, win);
            p.BestRatio = Math.Max(p.BestRatio, win / cost);
            m_Pools[m.Sid] += cost / 100;
            p.Piggy += (long)(cost * (double)m_Data.ShopRow("piggy").Attribute("rate"));
            foreach (XElement t in m_Data.Tasks.Elements("task"))
            {
                string kind = (string)t.Attribute("kind");
                long add = kind == "spins" ? 1 : kind == "bet" ? cost : kind == "win" ? win : 0;
                int index = (int)t.Attribute("index");
                p.TaskDone[index] = (p.TaskDone.ContainsKey(index) ? p.TaskDone[index] : 0) + add;
            }

            XElement result = Node("result", A("icons", string.Join(",", icons)), A("line", string.Join("|", paid)),
                A("special", ""), A("win", win));
            if (!free) p.Exp += cost;
            bool levelUp = false;
            while (p.Exp >= m_Data.LevelStart(p.Level + 1))
            {
                if (!levelUp) p.LevelBonus = 0;
                p.Level++;
                p.LevelBonus += m_Data.LevelBonus * p.Level;
                p.Coins += m_Data.LevelBonus * p.Level;
                levelUp = true;
            }
            p.MostCoins = Math.Max(p.MostCoins, p.Coins);
            result.Add(A("plg", p.Coins));
            // free: spins left (with freerst: spins given, round's win); newfree: spins just given
            if (free) { round.Left--; round.Win += win; }
            if (icons.Count(i => i == ScatterSymbol) >= 3)
            {
                if (!free) m_FreeRounds[p.Id] = round = new FreeRound();
                round.Left += FreeSpins;
                round.All += FreeSpins;
                result.Add(A("newfree", FreeSpins));
            }
            if (round != null) result.Add(A("free", round.Left), A("freerst", round.All + "," + round.Win));
            if (round != null && round.Left == 0) m_FreeRounds.Remove(p.Id);
            if (levelUp) result.Add(A("isLvlUp", "1"));
            else result.Add(A("exp", p.Exp), A("cutexp", p.Exp - m_Data.LevelStart(p.Level)));
            Features(p, m, bet, cost, icons, result);
            SendCoinOffer(p, cost, result);
            // the round's last spin carries no free count (none left): the game ends the round there (EndFreeSpin)
            if ((string)result.Attribute("free") == "0") result.Attribute("free").Remove();
            // a level gained: the prompt to rate, until the player has; the race as `spinr` would answer it now (the game
            // reads the spin reply with the same reader): the standing follows each spin, the spin that ends it tells its end
            return Root(result, TasksXml(p), Chain(p, m, win, result), WinMultiplyXml(p), levelUp ? RateXml(p) : null, SpinR(p, form).Elements());
        }

        /// <summary>
        /// Reel r shows three symbols from a random stop; positions run reel by reel (r*3 + row).
        /// The game's debug override "icons" (15 symbols of this machine) is used as given.
        /// </summary>
        int[] Grid(Machine m, string forced)
        {
            if (forced != null)
            {
                try
                {
                    int[] given = GameData.Ints(forced);
                    HashSet<int> symbols = new HashSet<int>(m.Symbols);
                    if (given.Length == m.Reels.Count * 3 && given.All(symbols.Contains)) return given;
                }
                catch (FormatException) { }
            }
            int[] icons = new int[m.Reels.Count * 3];
            for (int r = 0; r < m.Reels.Count; r++)
            {
                int[] reel = m.Reels[r];
                int stop = m_Random.Next(reel.Length);
                for (int row = 0; row < 3; row++)
                    icons[r * 3 + row] = reel[(stop + row) % reel.Length];
            }
            return icons;
        }

        // ---- level up (asked for after a spin that said isLvlUp) ----

        XElement LevelUp(Player p)
        {
            return Root(Node("player", A("lv", p.Level), A("cutexp", p.Exp - m_Data.LevelStart(p.Level)), A("exp", p.Exp),
                    A("expup", m_Data.LevelStart(p.Level + 1)), A("cutexpup", m_Data.LevelExp * p.Level),
                    A("pay", (long)m_Data.ShopRow("claim").Attribute("gold")), A("lvbonus", p.LevelBonus),
                    A("openLevel", string.Join(",", m_Data.Machines.Where(x => x.Level == p.Level).Select(x => x.Name))),
                    A("ntlvlbonus", m_Data.LevelBonus * (p.Level + 1)), A("ntlvlbet", m_Data.BetsFor(p.Level + 1).Max()),
                    A("bet", string.Join(",", m_Data.BetsFor(p.Level)))),
                TasksXml(p));
        }

        // ---- the timed bonus ----

        /// <summary>Seconds from one timed bonus to the next (the data's claim seconds, or option --bonus-every; 0: each ready at once).</summary>
        public int BonusEvery;

        /// <summary>
        /// Every fifth ready bonus is the daily wheel: progress (collected / 5) reaches 0.8, the game's mark
        /// for the wheel, and collecting then pays one of the wheel's prizes and starts over.
        /// </summary>
        XElement Claim(Player p, bool collect)
        {
            bool wheel = p.ClaimCount == 4;
            long bonus = 0;
            if (collect && (Now - p.LastClaim).TotalSeconds >= BonusEvery)
            {
                long[] prizes = Array.ConvertAll(((string)m_Data.ShopRow("wheel").Attribute("prizes")).Split(','), long.Parse);
                bonus = wheel ? prizes[m_Random.Next(prizes.Length)] : (long)m_Data.ShopRow("claim").Attribute("gold");
                p.Coins += bonus;
                p.LastClaim = Now;
                p.ClaimCount = wheel ? 0 : p.ClaimCount + 1;
            }
            // the day's first plain bonus comes with an offer (ract: the game asks rAct for it)
            XElement offer = null;
            if (bonus > 0 && !wheel && p.OfferDay != Today)
            {
                p.OfferDay = Today;
                offer = Node("ract", A("type", 2));
            }
            return Root(ClaimXml(p, bonus, collect, wheel), offer);
        }

        /// <summary>The offer of type 2, the piggy bank (value price_coins: what breaking it pays), in the data's ract picture.</summary>
        XElement Offer(Player p, string type)
        {
            XElement piggy = m_Data.ShopRow("piggy");
            if (type != "2") return Root();
            XElement offer = new XElement("activity", Hosted(m_Data.ShopRow("ract"), "http://" + Address(null), "bg", "btn", "close").Attributes());
            offer.Add(A("value", piggy.Attribute("price").Value + "_" + p.Piggy * (long)piggy.Attribute("multiply")));
            return Root(offer);
        }

        /// <summary>While the wheel is due, or was just spun, the reply carries its prizes (megagold), the paid
        /// wheel's (extragold) and its product (extraprice: pid_price_rate).</summary>
        XElement ClaimXml(Player p, long bonus, bool collect, bool wheel = false)
        {
            XElement claim = m_Data.ShopRow("claim"), spin = m_Data.ShopRow("wheel");
            // the game divides by the interval: with none (0), one second, already passed
            int interval = Math.Max(1, BonusEvery);
            int passed = BonusEvery == 0 ? interval : (int)Math.Min(interval, (Now - p.LastClaim).TotalSeconds);
            XElement reply = Node("playerclaim", A("claimtime", interval), A("lasttime", passed), A("onetime", interval),
                A("claimgold", claim.Attribute("gold").Value), A("onegold", claim.Attribute("gold").Value),
                A("bonus", bonus), A("stu", collect ? "1" : "0"), A("gold", p.Coins), A("progress", p.ClaimCount / 5.0));
            if (wheel || p.ClaimCount == 4)
                reply.Add(A("megagold", spin.Attribute("prizes").Value), A("extragold", spin.Attribute("paid").Value),
                    A("extraprice", spin.Attribute("pid").Value + "_" + spin.Attribute("price").Value + "_" + spin.Attribute("rate").Value));
            return reply;
        }

        // ---- the shop ----

        bool MallFreeReady(Player p)
        {
            return (Now - p.LastMallFreeCoins).TotalHours >= (double)m_Data.ShopRow("freeCoins").Attribute("hours");
        }

        bool MonthlyOwned(Player p) { return Today < p.MonthlyUntil; }

        XElement Mall(Player p)
        {
            XElement monthly = m_Data.ShopRow("monthly");
            return Root(
                DiamsXml(),
                // the shop's background picture (the stand-in serves no pictures: the game keeps its own)
                Node("payinfo", A("desc", ""), A("bg", "http://" + Address(null) + "/icon/shop.png"), A("id", "1")),
                MallFreeReady(p) ? Node("freeCoins", A("value", m_Data.ShopRow("freeCoins").Attribute("value").Value)) : null,
                MonthlyOwned(p)
                    ? Node("monthly", A("type", "get"), A("canGet", p.MonthlyCollected != Today ? "true" : "false"), A("coins", monthly.Attribute("value").Value))
                    : Node("monthly", A("type", "buy"), A("pid", monthly.Attribute("pid").Value), A("value", monthly.Attribute("value").Value),
                        A("vippo", monthly.Attribute("vippo").Value), A("price", monthly.Attribute("price").Value)),
                m_Data.Products.Where(x => x.Kind == "coins").Select(x => Node("pay", A("index", x.Row.Attribute("index").Value),
                    A("pid", x.Pid), A("price", x.Price), A("value", x.Row.Attribute("value").Value), A("free", x.Row.Attribute("free").Value),
                    A("pvalue", x.Row.Attribute("pvalue").Value), A("vippo", x.Vippo))));
        }

        XElement Credit(Player p, bool ok, long gold)
        {
            if (ok) p.Coins += gold;
            return Root(Node("result", A("suc", ok ? "true" : "false"), A("gold", ok ? gold : 0), A("plg", p.Coins)));
        }

        XElement MallFreeCoins(Player p)
        {
            bool ok = MallFreeReady(p);
            if (ok) p.LastMallFreeCoins = Now;
            return Credit(p, ok, (long)m_Data.ShopRow("freeCoins").Attribute("value"));
        }

        XElement MonthlyCoins(Player p)
        {
            bool ok = MonthlyOwned(p) && p.MonthlyCollected != Today;
            if (ok) p.MonthlyCollected = Today;
            return Credit(p, ok, (long)m_Data.ShopRow("monthly").Attribute("value"));
        }

        /// <summary>
        /// Every store purchase comes here with the store's answer that the game forwards:
        /// status "0" with the purchase data (field pay or str1) when the store said paid, "1" when
        /// it said not paid. Only a purchase whose data is the store's record of a completed
        /// purchase of this product (JSON with productId = pid and purchaseState 0), not credited
        /// before, is credited.
        /// </summary>
        XElement PayVerify(Player p, Dictionary<string, string> form)
        {
            string pid = Get(form, "pid");
            if (Get(form, "status") != "0")
                return Root(VipXml(p), Node("result", A("isSuc", "1"), A("gold", 0), A("plg", p.Coins)));
            Product product = m_Data.Products.FirstOrDefault(x => x.Pid == pid);
            string token = PaidToken(Get(form, "pay") ?? Get(form, "str1"), pid);
            if (product == null || token == null)
                return Error(ErrRefused, "purchase of " + pid + " not paid");
            if (!p.Purchases.Add(token))
                return Root(VipXml(p), Node("result", A("repeat", "1"), A("gold", 0), A("plg", p.Coins), A("diam", p.Diam)));

            long gold = 0;
            XElement vipBefore = m_Data.VipFor(p.VipPoints);
            if (product.Kind == "coins") gold = (long)product.Row.Attribute("pvalue");
            else if (product.Kind == "diam") p.Diam += (long)product.Row.Attribute("diam");
            else if (product.Kind == "monthly") p.MonthlyUntil = Today.AddDays((int)product.Row.Attribute("days"));
            else if (product.Kind == "piggy") { gold = p.Piggy * (long)product.Row.Attribute("multiply"); p.Piggy = 0; }
            p.Coins += gold;
            p.VipPoints += product.Vippo;
            XElement vip = VipXml(p);
            vip.Add(A("vipadd", product.Vippo), A("isvip", m_Data.VipFor(p.VipPoints) != vipBefore ? "1" : "0"));
            return Root(vip, Node("result", A("isSuc", "0"), A("gold", gold), A("plg", p.Coins), A("diam", p.Diam),
                A("vipbonus", 0), A("isFirst", 0), A("price", product.Price)));
        }

        static string PaidToken(string data, string pid)
        {
            if (string.IsNullOrEmpty(data)) return null;
            try
            {
                using (JsonDocument doc = JsonDocument.Parse(data))
                {
                    JsonElement root = doc.RootElement, e;
                    if (!root.TryGetProperty("productId", out e) || e.GetString() != pid) return null;
                    if (!root.TryGetProperty("purchaseState", out e) || e.ValueKind != JsonValueKind.Number || e.GetInt32() != 0) return null;
                    if (root.TryGetProperty("purchaseToken", out e) || root.TryGetProperty("orderId", out e)) return e.GetString();
                    return data;
                }
            }
            catch (Exception) { return null; }
        }

        XElement PiggyXml(Player p)
        {
            XElement piggy = m_Data.ShopRow("piggy");
            return Node("piggy", A("pid", piggy.Attribute("pid").Value), A("price", piggy.Attribute("price").Value),
                A("coins", p.Piggy), A("multiply", piggy.Attribute("multiply").Value));
        }

        /// <summary>The bonus for rating the game, offered until the player has rated: the gift bag's rate card, and after a
        /// spin that gains a level the prompt to rate (loading2's `rate` is the store's address).</summary>
        XElement RateXml(Player p)
        {
            return p.Rated ? null : Node("rate", A("bonus", (long)m_Data.ShopRow("rate").Attribute("bonus")));
        }

        XElement RateBonus(Player p)
        {
            if (p.Rated) return Root();
            p.Rated = true;
            long bonus = (long)m_Data.ShopRow("rate").Attribute("bonus");
            p.Coins += bonus;
            return Root(Node("ad", A("bonus", bonus)));
        }

        // ---- bonus cards: action 0 buys one with diamonds, 1 collects today's coins, none asks ----

        XElement Card(Player p, string action, long id)
        {
            List<XElement> cards = m_Data.Shop.Elements("card").ToList();
            XElement card = cards.FirstOrDefault(c => (long)c.Attribute("id") == id);
            long bonus = 0;
            if (action == "0" && card != null && p.Diam >= (long)card.Attribute("diam") && id > p.Card)
            {
                p.Diam -= (long)card.Attribute("diam");
                p.Card = (int)id;
                p.CardDaysLeft = (int)card.Attribute("duration");
                p.CardCollected = DateTime.MinValue;
            }
            else if (action == "1" && p.Card != 0 && p.Card == id && p.CardDaysLeft > 0 && p.CardCollected != Today)
            {
                bonus = (long)card.Attribute("bonus");
                p.Coins += bonus;
                p.CardDaysLeft--;
                p.CardCollected = Today;
            }
            if (p.CardDaysLeft == 0) p.Card = 0;
            bool canCollect = p.Card != 0 && p.CardCollected != Today;
            return Root(Node("player", A("diam", p.Diam), A("bonus", bonus), A("gold", p.Coins)),
                Node("cards", Node("info", A("card", p.Card), A("duration", p.CardDaysLeft), A("collect", canCollect ? "0" : "1")),
                    cards.Select(c => Node("card", A("id", c.Attribute("id").Value), A("bonus", c.Attribute("bonus").Value),
                        A("diam", c.Attribute("diam").Value), A("duration", c.Attribute("duration").Value)))));
        }

        // ---- daily tasks ----

        void RollTasks(Player p)
        {
            if (p.TaskDay == Today) return;
            p.TaskDay = Today;
            p.TaskResetUsed = false;
            ClearTasks(p);
        }

        static void ClearTasks(Player p)
        {
            p.TaskDone.Clear();
            p.TaskCollected.Clear();
            p.TaskTotalCollected = false;
        }

        bool TaskFinished(Player p, XElement t)
        {
            int index = (int)t.Attribute("index");
            return p.TaskDone.ContainsKey(index) && p.TaskDone[index] >= (long)t.Attribute("target");
        }

        XElement TasksXml(Player p)
        {
            List<XElement> tasks = m_Data.Tasks.Elements("task").ToList();
            return Node("dailyTasks", A("left", tasks.Count(t => !TaskFinished(p, t))), A("bonus", m_Data.Tasks.Attribute("total").Value),
                A("isCollect", p.TaskTotalCollected ? "true" : "false"), A("leftTime", (int)(Today.AddDays(1) - Now).TotalSeconds),
                A("pop", "false"), A("reset", p.TaskResetUsed ? "false" : "true"),
                tasks.Select(t =>
                {
                    int index = (int)t.Attribute("index");
                    long target = (long)t.Attribute("target");
                    return Node("task", A("index", index), A("icon", t.Attribute("icon").Value), A("content", t.Attribute("content").Value),
                        A("target", target), A("finish", Math.Min(target, p.TaskDone.ContainsKey(index) ? p.TaskDone[index] : 0)),
                        A("bonus", t.Attribute("bonus").Value), A("isFinish", TaskFinished(p, t) ? "true" : "false"),
                        A("isCollect", p.TaskCollected.Contains(index) ? "true" : "false"), A("pop", "false"));
                }));
        }

        /// <summary>Index 100 is the bonus for all tasks, once every task is finished.</summary>
        XElement CollectTask(Player p, long index)
        {
            List<XElement> tasks = m_Data.Tasks.Elements("task").ToList();
            XElement task = tasks.FirstOrDefault(t => (int)t.Attribute("index") == index);
            if (index == 100 && !p.TaskTotalCollected && tasks.All(t => TaskFinished(p, t)))
            {
                p.TaskTotalCollected = true;
                p.Coins += (long)m_Data.Tasks.Attribute("total");
            }
            else if (task != null && TaskFinished(p, task) && p.TaskCollected.Add((int)index))
            {
                p.Coins += (long)task.Attribute("bonus");
            }
            return Root(TasksXml(p));
        }

        XElement ResetTasks(Player p)
        {
            if (!p.TaskResetUsed)
            {
                p.TaskResetUsed = true;
                ClearTasks(p);
            }
            return Root(TasksXml(p));
        }

        // ---- the player's own figures (answered with "player" as the document element) ----

        XElement Wins(Player p)
        {
            return Node("player", A("highwin", p.BiggestWin), A("ration", p.BestRatio), A("freespin", 0), A("game", 0), A("t_win", RaceBestWin(p)),
                A("expup", m_Data.LevelStart(p.Level + 1) - p.Exp), A("ntlvlbonus", m_Data.LevelBonus * (p.Level + 1)),
                A("ntlvlbet", m_Data.BetsFor(p.Level + 1).Max()), A("t_history", RaceHistory(p)));
        }

        // ---- the Top 100: every player known here by coins won; the asker's own row (myself) last ----

        XElement Ranking(Player p, string type)
        {
            List<Player> top = m_Players.Values.OrderByDescending(x => x.Won).ThenBy(x => x.Id).Take(100).ToList();
            int myRank = m_Players.Values.Count(x => x.Won > p.Won || x.Won == p.Won && x.Id < p.Id) + 1;
            Func<Player, int, bool, XElement> row = (x, rank, mine) => Node("r", mine ? A("myself", "1") : null, A("rank", rank), A("fb", "0"),
                A("score", x.Won), A("p_name", x.Name), A("avatar", x.Avatar), A("bonus", ""));
            Func<string, int, XElement> list = (name, left) => Node(name, A("leftTime", left), A("type", type),
                top.Select((x, i) => row(x, i + 1, false)), row(p, myRank, true));
            DateTime weekEnd = Today.AddDays(7 - ((int)Today.DayOfWeek + 6) % 7), monthEnd = new DateTime(Today.Year, Today.Month, 1).AddMonths(1);
            return Root(list("week", (int)(weekEnd - Now).TotalSeconds), list("month", (int)(monthEnd - Now).TotalSeconds), list("all", 0));
        }
    }
}
