// Stand-in for the game's server (not the real one): the free spins that begin with a choice or a wheel (the choice, the turntable, the free-spin turn) in the spin reply, as the pack's SlotsSet turns them on.
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace GameServer
{
    public partial class Server
    {
        // Outside free spins only. The choice (pack element FreeSpinSelect spins="a,b,c", read by this stand-in only): three or
        // more 13s offer those free spins (selfree "index_bonus_spins" per option); the next spin carries the index picked
        // (selFree) and is the first of them. The turntable (pack element TurntableType, read by the game too): three or more 9s
        // turn it (play 54 "segment_cells"); the segment is the 9s past three (at most 2) and gives FreeSpins times (segment + 1)
        // free spins. The free-spin turn (pack element FreeSpinTurn, read by the game too): three or more 13s turn its wheel of
        // TurnSpins (play 20 "seconds_spins_offset_segments": the segment won is at offset in the segments), landing likewise.
        const int SelectSymbol = 13, TurntableSymbol = 9, TurnSymbol = 13, TurnSeconds = 2;
        const int PlayTurntableScattar = 54, PlayFreeSpinTurn = 20;   // EM_NewPlayType.TurntableScattar, FreeSpinTurn
        static readonly int[] TurnSpins = { 5, 10, 15 };

        /// <summary>A choice offered: its machine and the spins of each option.</summary>
        class FreeSpinOffer { public int Sid; public int[] Spins; }

        readonly Dictionary<int, FreeSpinOffer> m_FreeSpinOffers = new Dictionary<int, FreeSpinOffer>();   // player id -> choice offered

        /// <summary>Called by Spin before it looks for a running round: the next spin on the machine of an offer ends it; with
        /// selFree, an index offered, it starts the free spins of that option.</summary>
        void ChooseFreeSpins(Player p, Machine m, Dictionary<string, string> form)
        {
            FreeSpinOffer offer;
            if (!m_FreeSpinOffers.TryGetValue(p.Id, out offer) || offer.Sid != m.Sid) return;
            m_FreeSpinOffers.Remove(p.Id);
            long index = Num(form, "selFree");
            if (Get(form, "selFree") != null && index >= 0 && index < offer.Spins.Length)
                m_FreeRounds[p.Id] = new FreeRound { Left = offer.Spins[(int)index], All = offer.Spins[(int)index] };
        }

        /// <summary>The lobby tile of the machine of a choice not yet made offers it again (sf, as selfree).</summary>
        XAttribute TileFreeSpinOffer(Player p, Machine m)
        {
            FreeSpinOffer offer;
            return m_FreeSpinOffers.TryGetValue(p.Id, out offer) && offer.Sid == m.Sid ? A("sf", OfferText(offer.Spins)) : null;
        }

        /// <summary>"index_bonus_spins" per option, no bonus.</summary>
        static string OfferText(int[] spins)
        {
            return string.Join(",", spins.Select((n, i) => i + "_0_" + n));
        }

        /// <summary>Called by Features after the others.</summary>
        void FreeSpinStarts(Player p, Machine m, int[] icons, XElement result)
        {
            if (result.Attribute("free") != null) return;
            string spins = PackAttribute(m, "FreeSpinSelect", "spins");
            int[] select = Cells(icons, SelectSymbol);
            int[] wheel = Cells(icons, TurntableSymbol);
            if (spins != null && select.Length >= 3)
            {
                m_FreeSpinOffers[p.Id] = new FreeSpinOffer { Sid = m.Sid, Spins = GameData.Ints(spins) };
                result.SetAttributeValue("special", "0," + SelectSymbol + "," + string.Join("_", select));
                result.SetAttributeValue("selfree", OfferText(m_FreeSpinOffers[p.Id].Spins));
            }
            else if (PackFeatures(m).Contains("TurntableType") && wheel.Length >= 3)
            {
                int segment = System.Math.Min(wheel.Length - 3, 2);
                AddPlay(result, PlayTurntableScattar + ":" + segment + "_" + string.Join(",", wheel));
                GiveFreeSpins(p, FreeSpins * (segment + 1), result);
            }
            else if (PackFeatures(m).Contains("FreeSpinTurn") && icons.Count(i => i == TurnSymbol) >= 3)
            {
                int segment = System.Math.Min(icons.Count(i => i == TurnSymbol) - 3, 2);
                AddPlay(result, PlayFreeSpinTurn + ":" + TurnSeconds + "_" + string.Join(",", TurnSpins) + "_" + segment + "_"
                    + string.Join(",", Enumerable.Range(0, TurnSpins.Length)));
                GiveFreeSpins(p, TurnSpins[segment], result);
            }
        }

        /// <summary>A new round of that many free spins, in the reply as the plain scatters' (newfree, free, freerst).</summary>
        void GiveFreeSpins(Player p, int spins, XElement result)
        {
            m_FreeRounds[p.Id] = new FreeRound { Left = spins, All = spins };
            result.SetAttributeValue("newfree", spins);
            result.SetAttributeValue("free", spins);
            result.SetAttributeValue("freerst", spins + ",0");
        }
    }
}
