// Stand-in for the game's server (not the real one): the bonus games shown as pop-ups in the spin reply (the glorious pick, the move bar's pick), as the pack's SlotsSet turns them on.
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace GameServer
{
    public partial class Server
    {
        // The glorious bar (pack element ALLTopCollect allTopCollect="GloriousPlay"): its four jackpots are the tile's
        // play 22 (UnionJackpot); three or more 14s award its pick game, a scatter special win of those cells.
        const int GlorySymbol = 14, GloryHits = 3, PlayGlorious = 22;   // EM_NewPlayType.GloriousPlay
        static readonly int[] GloryChoices = { 5, 7, 9 };   // the picks on the three cards
        static readonly int[] GloryWeights = { 4, 3, 2, 1 };   // mini, minor, major, grand

        // The move bar (pack element ALLTopCollect allTopCollect="ALLTopCollect"): each 15 adds a point; the spin that
        // fills the bar (MoveBarAll points) awards its pick game: twelve tiles of x2, x3 and x5 (four each).
        const int MoveSymbol = 15, MoveBarAll = 5, MoveBarBase = 2, PlayTopCollectMove = 53;   // EM_NewPlayType.TopCollectMove
        readonly Dictionary<int, int> m_MoveBar = new Dictionary<int, int>();   // player id -> points on the bar

        /// <summary>Called by Features after the others.</summary>
        void BonusGames(Player p, Machine m, long bet, int[] icons, XElement result)
        {
            string top = TopCollect(m);
            if (top == "GloriousPlay") Glorious(p, m, bet, icons, result);
            if (top == "ALLTopCollect") MoveBar(p, m, bet, icons, result);
        }

        /// <summary>
        /// play 22 "adds_" (the four jackpots' fixed parts, no reveal), or with three or more 14s the pick game's ten
        /// fields "adds___tiers_outcomes_picks_choices_coins_jackpot_win": per tier (mini|minor|major|grand) its prize
        /// for 1, 2 and 3 picks "tier-picks-coins" (1 and 2: the total bet times the tier's base and the picks; 3: the
        /// tier's jackpot, fixed part + base times the total bet), the tier each pick opens (none more than 3 times),
        /// the picks (one of the three cards' counts), the three counts, the coins of the tiers picked once or twice,
        /// the jackpots of the tiers picked three times, and their sum, paid to the balance (its pop-up counts it in).
        /// </summary>
        void Glorious(Player p, Machine m, long bet, int[] icons, XElement result)
        {
            string[] four = UnionJackpot(m).Split(':')[1].Split('_');
            long[] adds = four[0].Split(',').Select(long.Parse).ToArray(), bases = four[1].Split(',').Select(long.Parse).ToArray();
            int[] at = Cells(icons, GlorySymbol);
            if (at.Length < 3)
            {
                AddPlay(result, PlayGlorious + ":" + four[0] + "_");
                return;
            }
            long total = bet * m.Lines;
            int picks = GloryChoices[m_Random.Next(GloryChoices.Length)];
            int[] hits = new int[4];
            List<int> outcomes = new List<int>();
            while (outcomes.Count < picks)
            {
                int draw = m_Random.Next(GloryWeights.Sum()), tier = 0;
                while (draw >= GloryWeights[tier]) draw -= GloryWeights[tier++];
                if (hits[tier] == GloryHits) continue;
                hits[tier]++;
                outcomes.Add(tier);
            }
            long[,] prize = new long[4, GloryHits + 1];
            long coins = 0, jackpot = 0;
            for (int t = 0; t < 4; t++)
            {
                for (int h = 1; h <= GloryHits; h++) prize[t, h] = h < GloryHits ? total * bases[t] * h : adds[t] + bases[t] * total;
                if (hits[t] == GloryHits) jackpot += prize[t, GloryHits];
                else coins += prize[t, hits[t]];
            }
            string tiers = string.Join("|", Enumerable.Range(0, 4).Select(t => string.Join(",", Enumerable.Range(1, GloryHits).Select(h => t + "-" + h + "-" + prize[t, h]))));
            Pay(p, result, coins + jackpot, false);
            result.SetAttributeValue("special", "0," + GlorySymbol + "," + string.Join("_", at));
            AddPlay(result, PlayGlorious + ":" + four[0] + "___" + tiers + "_" + string.Join(",", outcomes) + "_" + picks + "_" + string.Join(",", GloryChoices)
                + "_" + coins + "_" + jackpot + "_" + (coins + jackpot));
        }

        /// <summary>
        /// play 53 "all_now_0_cells" (the bar's points, the cells whose 15 adds one; an empty list when none), and on the
        /// spin that fills it "all_all_0_cells_1_base_mult_picks_tiles": the pick game's base (the total bet times
        /// MoveBarBase), the multiplier it ends on (the first of the tiles, in the order they are opened, to show three
        /// times), the picks that takes, and the tiles; base times multiplier is paid to the balance (its pop-ups count
        /// it in), and the bar starts again.
        /// </summary>
        void MoveBar(Player p, Machine m, long bet, int[] icons, XElement result)
        {
            int[] at = Cells(icons, MoveSymbol);
            int now;
            m_MoveBar.TryGetValue(p.Id, out now);
            now += at.Length;
            string play = PlayTopCollectMove + ":" + MoveBarAll + "_" + System.Math.Min(now, MoveBarAll) + "_0_" + string.Join(",", at);
            if (now >= MoveBarAll)
            {
                List<int> tiles = new[] { 2, 3, 5 }.SelectMany(x => Enumerable.Repeat(x, 4)).OrderBy(x => m_Random.Next()).ToList();
                int picks = 1;
                while (tiles.Take(picks).Count(x => x == tiles[picks - 1]) < 3) picks++;
                long baseCoins = bet * m.Lines * MoveBarBase;
                Pay(p, result, baseCoins * tiles[picks - 1], false);
                play += "_1_" + baseCoins + "_" + tiles[picks - 1] + "_" + picks + "_" + string.Join(",", tiles);
                now = 0;
            }
            m_MoveBar[p.Id] = now;
            AddPlay(result, play);
        }
    }
}
