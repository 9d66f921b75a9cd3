// Stand-in for the game's server (not the real one): the spin reply's mini-game award ("game"), on machines whose pack has a MiniGameType element.
using System.Xml.Linq;

namespace GameServer
{
    public partial class Server
    {
        // three or more 13s award the mini game: a scatter special win of those cells, and game="1"
        const int BonusGameSymbol = 13;

        /// <summary>Called by Features: awards the mini game, which getMiniGameInfo then plays.</summary>
        void BonusGame(Machine m, int[] icons, XElement result)
        {
            int[] at = Cells(icons, BonusGameSymbol);
            if (at.Length < 3 || !PackFeatures(m).Contains("MiniGameType")) return;
            result.SetAttributeValue("special", "0," + BonusGameSymbol + "," + string.Join("_", at));
            result.SetAttributeValue("game", 1);
        }
    }
}
