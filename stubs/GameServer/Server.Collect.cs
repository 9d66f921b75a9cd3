// Stand-in for the game's server (not the real one): the big icon, the sprite collect bar, the lit wild reels and the doubled change wilds of the spin reply, as the pack's SlotsSet turns them on.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace GameServer
{
    public partial class Server
    {
        // Big icon (pack element BigIcon): the first 14 whose 2x2 block fits on the grid (its row and the one above, on
        // its reel and the next) grows into that block, which flies in as one big icon; the lines are paid on the new grid.
        const int BigIconSymbol = 14, BigIconChunk = 11;
        // Change wilds (pack element ChangeWild): each 15 turns into a wild (11), and the lines a wild stands on pay 2,
        // 3 or 5 times for one, two, three or more changed cells.
        const int WildSymbol = 11, ChWildSymbol = 15;
        static readonly int[] ChWildMults = { 2, 3, 5 };
        // Sprite bar (pack element CollectChangeWild, CollectTitleNum sprites): in free spins each 15 is collected onto
        // the bar; every third one collected pays the total bet times SpritePay. The bar starts again with each round.
        const int SpriteSymbol = 15, SpritePay = 5;
        // Lit wild reels (pack element ALLTopCollect allTopCollect="OnlyWildTwo"): a wild (11) on a reel lights it; on the
        // player's next spin at the same bet each lit reel holds a big wild, and two or more share the multiplier
        // OnlyWildMult (play 13). On this machine the 11 is a wild on every spin.
        const int PlayCollectWildSame = 13, OnlyWildMult = 2;

        readonly Dictionary<int, int> m_Sprites = new Dictionary<int, int>();   // player id -> sprites on the bar
        readonly Dictionary<int, KeyValuePair<long, int[]>> m_LitReels = new Dictionary<int, KeyValuePair<long, int[]>>();   // player id -> bet, reels lit

        /// <summary>Called by Features after the others.</summary>
        void FeaturesCollect(Player p, Machine m, long bet, int[] icons, XElement result)
        {
            HashSet<string> on = PackFeatures(m);
            if (on.Contains("BigIcon")) BigIcon(p, m, bet, icons, result);
            if (on.Contains("ChangeWild")) ChangeWild(p, m, bet, icons, result);
            if (on.Contains("CollectChangeWild")) SpriteBar(p, m, bet, icons, result);
            if (TopCollect(m) == "OnlyWildTwo") OnlyWildTwo(p, m, bet, icons, result);
        }

        /// <summary>The tile's extra plays of these features: play 13 "reels held_their bets" starts the lit reels empty.</summary>
        string TileCollect(Machine m)
        {
            return TopCollect(m) == "OnlyWildTwo" ? ";" + PlayCollectWildSame + ":0,0,0,0,0_0,0,0,0,0" : "";
        }

        /// <summary>chunkIconChange "11_2*2-cells" when a 14 grows into its block.</summary>
        void BigIcon(Player p, Machine m, long bet, int[] icons, XElement result)
        {
            int at = Enumerable.Range(0, icons.Length).FirstOrDefault(i => icons[i] == BigIconSymbol && i % 3 < 2 && i / 3 < m.Reels.Count - 1, -1);
            if (at < 0) return;
            int[] block = { at, at + 1, at + 3, at + 4 };
            foreach (int i in block) icons[i] = BigIconSymbol;
            RepayWild(p, m, bet, icons, result, 1);
            result.SetAttributeValue("chunkIconChange", BigIconChunk + "_2*2-" + string.Join(",", block));
        }

        /// <summary>isWildCh "cells" and wildMul67 "cells_multiplier" when the grid holds a 15.</summary>
        void ChangeWild(Player p, Machine m, long bet, int[] icons, XElement result)
        {
            int[] at = Cells(icons, ChWildSymbol);
            if (at.Length == 0) return;
            int mult = ChWildMults[Math.Min(at.Length, ChWildMults.Length) - 1];
            foreach (int i in at) icons[i] = WildSymbol;
            RepayWild(p, m, bet, icons, result, mult);
            result.SetAttributeValue("isWildCh", string.Join(",", at));
            result.SetAttributeValue("wildMul67", string.Join(",", at) + "_" + mult);
        }

        /// <summary>
        /// collect54 "count_cells" on a free spin (not the one that starts the round nor its last): the sprites on the bar and the
        /// cells of this spin's 15s. A pay is added to the spin's win and the round's.
        /// </summary>
        void SpriteBar(Player p, Machine m, long bet, int[] icons, XElement result)
        {
            string[] round = ((string)result.Attribute("freerst") ?? "").Split(',');
            if (round.Length < 2 || (int)result.Attribute("free") >= int.Parse(round[0])) return;
            // the round's last spin collects none: the game takes the bar down as that reply arrives (EndFreeSpin)
            if ((int)result.Attribute("free") == 0) { m_Sprites.Remove(p.Id); return; }
            int title = int.Parse(PackAttribute(m, "CollectChangeWild", "CollectTitleNum"));
            int[] at = Cells(icons, SpriteSymbol);
            int had;
            m_Sprites.TryGetValue(p.Id, out had);
            int now = Math.Min(had + at.Length, title);
            long coins = (now / 3 - had / 3) * bet * m.Lines * SpritePay;
            if (coins > 0)
            {
                Pay(p, result, coins);
                FreeRound free;
                if (m_FreeRounds.TryGetValue(p.Id, out free)) free.Win += coins;
                result.SetAttributeValue("freerst", round[0] + "," + (long.Parse(round[1]) + coins));
            }
            m_Sprites[p.Id] = now;
            result.SetAttributeValue("collect54", now + "_" + string.Join(",", at));
        }

        /// <summary>c63 "levels": each reel lit for the next spin (2) or not (0); play 13 "reels_multiplier" when two or more are held.</summary>
        void OnlyWildTwo(Player p, Machine m, long bet, int[] icons, XElement result)
        {
            int reels = m.Reels.Count, rows = icons.Length / reels;
            KeyValuePair<long, int[]> lit;
            int[] held = m_LitReels.TryGetValue(p.Id, out lit) && lit.Key == bet ? Enumerable.Range(0, reels).Where(r => lit.Value[r] == 2).ToArray() : new int[0];
            foreach (int r in held)
                for (int row = 0; row < rows; row++) icons[r * rows + row] = WildSymbol;
            int[] levels = Enumerable.Range(0, reels).Select(r => !held.Contains(r) && icons.Skip(r * rows).Take(rows).Contains(WildSymbol) ? 2 : 0).ToArray();
            m_LitReels[p.Id] = new KeyValuePair<long, int[]>(bet, levels);
            int mult = held.Length >= 2 ? OnlyWildMult : 1;
            if (icons.Contains(WildSymbol)) RepayWild(p, m, bet, icons, result, mult);
            if (mult > 1) AddPlay(result, PlayCollectWildSame + ":" + string.Join(",", held) + "_" + mult);
            result.SetAttributeValue("c63", string.Join(",", levels));
        }

        /// <summary>
        /// The grid was changed after the lines were paid: the lines are paid again, a wild (11) standing for the line's
        /// first other symbol, and a line whose run holds a wild paying mult times. The difference is the feature's pay.
        /// </summary>
        void RepayWild(Player p, Machine m, long bet, int[] icons, XElement result, int mult)
        {
            FeaturePaid[p.Id] += Repay(p, m, bet, icons, result, WildSymbol, mult);
        }
    }
}
