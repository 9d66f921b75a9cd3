// Stand-in for the game's server (not the real one): what the machine's start-up chain and the tutorial need from the lobby and login replies.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace GameServer
{
    public partial class Server
    {
        /// <summary>
        /// Whether loading2 carries the game's `guide` attribute. The game reads any value of it as
        /// "tutorial done" (SettingDB.V_NoviceTips 1); without it a new install plays the tutorial
        /// with its fixed first spin.
        /// </summary>
        public bool Guide = true;

        /// <summary>
        /// The lobby tile's own attributes for a machine (jackpot bets bj, room kind in, free-spin
        /// choice sf...), from the Tile element of its pack's SlotsSet, which only this server reads.
        /// </summary>
        IEnumerable<XAttribute> TileExtras(Machine m)
        {
            string file = Path.Combine(m_PacksDir, m.Name, "SlotsSet.xml");
            if (!File.Exists(file)) return Enumerable.Empty<XAttribute>();
            XElement tile = XElement.Load(file).Element("Tile");
            return tile == null ? Enumerable.Empty<XAttribute>() : tile.Attributes().Select(a => new XAttribute(a)).ToList();
        }
    }
}
