// Stand-in for the game's server (not the real one): the panda's scatter win, the collect drops, the 3x3 block and the double game of the spin reply, as the pack's SlotsSet turns them on, and the double game's draw.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace GameServer
{
    public partial class Server
    {
        // Collect drops (pack element DropBox cards, read by this stand-in only): three or more 15s drop a card.
        const int CardDropSymbol = 15;

        readonly Dictionary<int, List<string>> m_Cards = new Dictionary<int, List<string>>();   // player id -> cards of the set held
        readonly Dictionary<int, long> m_DoubleOffer = new Dictionary<int, long>();   // player id -> the win the double game may stake

        /// <summary>Called by Features after the others.</summary>
        void PropFeatures(Player p, Machine m, int[] icons, XElement result)
        {
            HashSet<string> on = PackFeatures(m);
            // pack element FreeSpinEff freeSpinEff="2" (the panda): the spin that gives free spins shows its scatters as a special win
            if (PackAttribute(m, "FreeSpinEff", "freeSpinEff") == "2" && result.Attribute("newfree") != null) PandaScatter(m, icons, result);
            string cards = PackAttribute(m, "DropBox", "cards");
            if (cards != null && icons.Count(i => i == CardDropSymbol) >= 3) CardDrop(p, cards.Split(','), result);
            if (on.Contains("Comb3x3")) SymbolBlock(icons, result);
            // pack element DoubleGame (read by this stand-in only): a won spin outside free spins offers its win (wm)
            m_DoubleOffer.Remove(p.Id);
            long win = (long)result.Attribute("win");
            if (on.Contains("DoubleGame") && win > 0 && result.Attribute("free") == null)
            {
                m_DoubleOffer[p.Id] = win;
                result.SetAttributeValue("wm", 1);
            }
        }

        /// <summary>special "0,10,cells": the first scatter of each reel showing one.</summary>
        static void PandaScatter(Machine m, int[] icons, XElement result)
        {
            List<int> cells = new List<int>();
            for (int r = 0; r < m.Reels.Count; r++)
            {
                int cell = Array.IndexOf(icons, ScatterSymbol, r * 3, 3);
                if (cell >= 0) cells.Add(cell);
            }
            result.SetAttributeValue("special", "0," + ScatterSymbol + "," + string.Join("_", cells));
        }

        /// <summary>dropBox "card_flag": the first card of the set the player lacks; flag 1 when it completes the set, which then starts again.</summary>
        void CardDrop(Player p, string[] cards, XElement result)
        {
            List<string> held;
            if (!m_Cards.TryGetValue(p.Id, out held) || held.Count == cards.Length) m_Cards[p.Id] = held = new List<string>();
            string card = cards.First(c => !held.Contains(c));
            held.Add(card);
            result.SetAttributeValue("dropBox", card + "_" + (held.Count == cards.Length ? 1 : 0));
        }

        /// <summary>isSymbol "1_cell": three neighbouring reels showing one symbol in all their cells; cell: its top-left one.</summary>
        static void SymbolBlock(int[] icons, XElement result)
        {
            for (int r = 0; (r + 3) * 3 <= icons.Length; r++)
            {
                if (!icons.Skip(r * 3).Take(9).All(i => i == icons[r * 3])) continue;
                result.SetAttributeValue("isSymbol", "1_" + (r * 3 + 2));
                return;
            }
        }

        /// <summary>
        /// "doubleGame" {color: 0 red, 1 black}: draws a card (0-51, the first 26 red); the offered win is doubled
        /// when the colour is guessed and lost when not. result@card, value (the win now), plg.
        /// </summary>
        XElement DoubleGameDraw(Player p, int color)
        {
            long stake;
            if (!m_DoubleOffer.TryGetValue(p.Id, out stake)) return Error(ErrRefused, "no win to double");
            m_DoubleOffer.Remove(p.Id);
            int card = m_Random.Next(52);
            bool won = card / 26 == color;
            p.Coins += won ? stake : -stake;
            return Root(Node("result", A("card", card), A("value", won ? 2 * stake : 0), A("plg", p.Coins)));
        }
    }
}
