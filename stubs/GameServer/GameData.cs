// Stand-in for the game's server (not the real one): the catalogue, shop and tasks it reads from data/*.xml.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace GameServer
{
    public class Machine
    {
        public int Sid;
        public string Name;
        public int Level;
        public int Lines;
        public long Jackpot;
        public string Btc = "";   // the bet picker's buttons, "level-bet,..." (none: the machine opens at once)
        public List<int[]> Reels = new List<int[]>();
        // symbol -> pay (multiple of the line bet) for 3, 4 and 5 in a row: index 3..5
        public Dictionary<int, long[]> Pays = new Dictionary<int, long[]>();

        public IEnumerable<int> Symbols
        {
            get { return Reels.SelectMany(r => r).Distinct().OrderBy(s => s); }
        }
    }

    public class Product
    {
        public string Kind;   // coins, diam, monthly, piggy
        public XElement Row;
        public string Pid { get { return (string)Row.Attribute("pid"); } }
        public string Price { get { return (string)Row.Attribute("price"); } }
        public long Vippo { get { return (long?)Row.Attribute("vippo") ?? 0; } }
    }

    public class GameData
    {
        public long StartCoins, StartDiam, LevelExp, LevelBonus;
        public List<KeyValuePair<long, int>> Bets = new List<KeyValuePair<long, int>>();   // bet, from level
        public Dictionary<int, int[]> Lines = new Dictionary<int, int[]>();
        public List<Machine> Machines = new List<Machine>();
        public XElement Shop;
        public List<Product> Products = new List<Product>();
        public XElement Tasks;

        public GameData(string dir)
        {
            XElement slots = XElement.Load(Path.Combine(dir, "slots.xml"));
            StartCoins = (long)slots.Element("start").Attribute("coins");
            StartDiam = (long)slots.Element("start").Attribute("diam");
            LevelExp = (long)slots.Element("levels").Attribute("exp");
            LevelBonus = (long)slots.Element("levels").Attribute("bonus");
            foreach (XElement b in slots.Elements("bet"))
                Bets.Add(new KeyValuePair<long, int>((long)b.Attribute("value"), (int)b.Attribute("level")));
            foreach (XElement l in slots.Elements("line"))
                Lines[(int)l.Attribute("id")] = Ints((string)l.Attribute("pos"));
            foreach (XElement m in slots.Elements("machine"))
            {
                Machine machine = new Machine
                {
                    Sid = (int)m.Attribute("sid"),
                    Name = (string)m.Attribute("name"),
                    Level = (int)m.Attribute("level"),
                    Lines = (int)m.Attribute("lines"),
                    Jackpot = (long)m.Attribute("jackpot"),
                    Btc = (string)m.Attribute("btc") ?? ""
                };
                foreach (XElement r in m.Elements("reel"))
                    machine.Reels.Add(Ints(r.Value));
                foreach (XElement p in m.Elements("pay"))
                    machine.Pays[(int)p.Attribute("symbol")] = new long[] { 0, 0, 0, (long)p.Attribute("n3"), (long)p.Attribute("n4"), (long)p.Attribute("n5") };
                Machines.Add(machine);
            }

            Shop = XElement.Load(Path.Combine(dir, "shop.xml"));
            foreach (XElement e in Shop.Elements())
            {
                string kind = e.Name.LocalName == "pay" ? "coins" : e.Name.LocalName;
                if (kind == "coins" || kind == "diam" || kind == "monthly" || kind == "piggy")
                    Products.Add(new Product { Kind = kind, Row = e });
            }
            Tasks = XElement.Load(Path.Combine(dir, "tasks.xml"));
        }

        public static int[] Ints(string csv)
        {
            return csv.Split(',').Select(s => int.Parse(s.Trim())).ToArray();
        }

        public Machine MachineById(int sid)
        {
            return Machines.FirstOrDefault(m => m.Sid == sid);
        }

        public List<long> BetsFor(int level)
        {
            return Bets.Where(b => b.Value <= level).Select(b => b.Key).ToList();
        }

        // Experience at which level L starts: the sum of exp*k for k below L.
        public long LevelStart(int level)
        {
            return LevelExp * level * (level - 1) / 2;
        }

        public XElement ShopRow(string name)
        {
            return Shop.Element(name);
        }

        // The VIP step reached with the given points (the last one whose points are not above them).
        public XElement VipFor(long points)
        {
            return Shop.Elements("vip").Where(v => (long)v.Attribute("points") <= points).Last();
        }
    }
}
