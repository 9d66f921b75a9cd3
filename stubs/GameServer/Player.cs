// Stand-in for the game's server (not the real one): one player's state, kept in memory only.
using System;
using System.Collections.Generic;

namespace GameServer
{
    public class Player
    {
        public int Id;
        public string Uuid = "";
        public string Name = "";
        public string Avatar = "-1";
        public string Version = "0";
        public DateTime Created;
        public bool IsNew = true;

        public long Coins, Diam, Exp, VipPoints;
        public int Level = 1;
        public long LevelBonus;   // coins paid for the levels gained by the last spin that gained any
        public Dictionary<int, long> LastBet = new Dictionary<int, long>();   // sid -> bet

        // profile figures
        public long Spins, Won, BiggestWin, BestRatio, MostCoins;

        public DateTime LastClaim;
        public int ClaimCount;   // timed bonuses collected since the last daily wheel (four fill it)
        public DateTime OfferDay;  // day of the last offer made with a timed bonus (one a day)
        public DateTime LastMallFreeCoins;
        public bool Rated;
        public long Piggy;
        public DateTime MonthlyUntil;        // the monthly pass runs while today is before this day
        public DateTime MonthlyCollected;    // day of the last collect
        public int Card, CardDaysLeft;
        public DateTime CardCollected;
        public int Fund;                     // the fund bought with diamonds (0: none), on FundBought's day
        public DateTime FundBought;
        public HashSet<int> FundCollected = new HashSet<int>();   // its days collected
        public bool FirstBuyOffer;           // the lobby offers the first-purchase deal (set by a test; the store stand-in never sells it)

        // daily tasks of TaskDay: progress by task index, collected flags, total collected, reset used
        public DateTime TaskDay;
        public Dictionary<int, long> TaskDone = new Dictionary<int, long>();
        public HashSet<int> TaskCollected = new HashSet<int>();
        public bool TaskTotalCollected, TaskResetUsed;

        // gifts: the bag of received ones, and the friends sent one on GiftDay
        public List<Gift> Bag = new List<Gift>();
        public DateTime GiftDay;
        public HashSet<int> GiftsSent = new HashSet<int>();

        // purchase tokens already credited
        public HashSet<string> Purchases = new HashSet<string>();

        // free coins given on SendCoinDay (SendCoins of them), and whether one is offered and not collected
        public DateTime SendCoinDay;
        public int SendCoins;
        public bool SendCoinOffered;
    }
}
