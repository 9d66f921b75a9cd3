/*
 * Drives the slot machine scene end to end through a GameRun. Each test enters a machine from a
 * new guest's lobby and sets the spin result through the FeatureTests helpers. It then sends the
 * same input lines a player would and compares the client's databases, the printed screen and the
 * server's player record. EnterGame and OpenMachine are shared with the mini-game tests. Reel
 * reads what a reel shows from sprite positions, not from reel state. Each test ends by checking
 * that the engine logged no exceptions.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Game.Tests.FeatureTests;

namespace Game.Tests
{
    /// <summary>The slot machine: spin, bets, auto spin and fast mode, not enough coins, back to the lobby.</summary>
    public class GameTests
    {
        /// <summary>A new guest's lobby; the machine's tile, its lowest bet in the bet picker, the pack download.</summary>
        internal static GameRun EnterGame(string machine = "classic")
        {
            // Lobby() waits out the welcome pop-ups, so the tile click below lands on an idle
            // lobby and not under an alert.
            GameRun run = new GameRun().Lobby();
            OpenMachine(run, machine);
            // Opening a machine passes through the pack-loading scene, so 15 s of game time has to
            // cover the download before "Game" is loaded.
            run.RunUntil(() => Application.loadedLevelName == "Game", 15);
            // One more second lets the machine's scene finish laying out before a test clicks its
            // console.
            run.Input("wait 1");
            return run;
        }

        /// <summary>Clicks the lobby's tile of the machine, found by its pack name, and its lowest bet in the bet picker.</summary>
        internal static void OpenMachine(GameRun run, string machine)
        {
            // Tiles are named MissionBox_0, MissionBox_1, ... in lobby order, and the loop walks
            // them until one's pack name matches. The machine must therefore have a tile: past the
            // last one Find returns null and the test throws.
            int tile = 0;
            while (GameObject.Find("MissionBox_" + tile).GetComponent<MissionBox_pre>().m_missionInfo.name != machine) tile++;
            run.Input("click MissionBox_" + tile);
            // SetBetClick0 is the picker's first and lowest bet, 100. A first spin therefore costs
            // 900: nine times the bet, as the 1,800 total at bet 200 in the bets test shows.
            run.Input("click Camera/alertCamera/NewLoadingResBag(Clone) SetBetClick0");
        }

        /// <summary>The icons reel r shows in its window (the three cells around the reel's middle), bottom up.</summary>
        static string Reel(int r)
        {
            // Reels are numbered from 1 in the scene, so reel 0 is Row_1.
            Transform reel = GameObject.Find("Row_" + (r + 1)).transform;
            float pitch = Db.m_slotsDB.V_RowPexW;
            // Keeps only sprites within 1.5 pitches of the reel's centre. With a pitch of 100,
            // offsets -100, 0 and 100 pass and ±200 do not, which leaves the three visible cells.
            // They are then ordered by height, bottom first.
            return string.Join(",", reel.GetComponentsInChildren<UISprite>()
                .Select(s => new { s.spriteName, y = s.transform.position.y - reel.position.y })
                .Where(s => System.Math.Abs(s.y) < pitch * 1.5f).OrderBy(s => s.y).Select(s => s.spriteName));
        }

        static string Sprite(string path) { return GameObject.Find(path).GetComponent<UISprite>().spriteName; }

        [Fact]
        public void Spin_ThatLosesTakesTheBetAndStopsEveryReelOnTheServersGrid()
        {
            using (GameRun run = EnterGame())
            {
                // A losing spin at bet 100 costs 900, so the 100,000 starting coins become 99,100
                // on the server, in LevelDB and in the gold label.
                Spin(run, Lose, true, 15);
                Assert.Equal(99100, Player(run).Coins);
                Assert.Equal(99100, Db.m_LvDB.V_GetNowPoint);
                Assert.Contains("Camera/GameConsole/GoldNum: \"$99,100\"", run.Screen());
                // Each reel's three cells must match the grid the server sent, which shows that
                // every reel stopped in place and not mid-scroll.
                Assert.Equal(new[] { "1,2,3", "4,5,6", "1,2,3", "4,5,6", "1,2,3" }, Enumerable.Range(0, 5).Select(Reel));
                Assert.Empty(Engine.Exceptions);
            }
        }

        [Fact]
        public void Spin_ThatWinsShowsEachLineAndCountsTheLabelsToTheServersValues()
        {
            using (GameRun run = EnterGame())
            {
                // Four winning lines of 400 each make a 1,600 win. After the 900 stake the balance
                // is 100,000 - 900 + 1,600 = 100,700.
                Spin(run, FourLines, true, 15);
                Assert.Equal(new[] { 1, 2, 6, 8 }, Enumerable.Range(0, 4).Select(Db.m_slotsDB.F_GetLineIdByIndex));
                Assert.All(Enumerable.Range(0, 4), i => Assert.Equal("400", Db.m_slotsDB.F_GetLineBonusByIndex(i)));
                Assert.Equal(EM_RewardStyle.multiGoldReward, Db.m_slotsDB.V_RewardStyle);
                Assert.Equal("5,6,6", Reel(0));
                foreach (int line in new[] { 1, 2, 6, 8 })
                    run.RunUntil(() => Label("Camera/LineFather/LinePanel/SlotLineIdLab") == "LINE " + line + " WIN 400", 10);
                Assert.Equal(100700, Player(run).Coins);
                Assert.Contains("Camera/GameConsole/GoldNum: \"$100,700\"", run.Screen());
                Assert.Contains("Camera/GameConsole/WinNum: \"$1,600\"", run.Screen());
                Assert.Contains("RewardFather/reward_3/LineBonusLab: \"400\"", run.Screen());
                Assert.Empty(Engine.Exceptions);
            }
        }

        [Fact]
        public void Bets_MoveWithinTheAllowedBetsAndTheNextSpinCostsThatBet()
        {
            using (GameRun run = EnterGame())
            {
                // This machine allows only bets 100 and 200, so add and minus wrap between them,
                // as the clicks below show.
                Assert.Equal(new[] { 100f, 200f }, new[] { Db.m_LvDB.V_MinBet, Db.m_LvDB.V_MaxBet });
                run.Input("click Camera/GameConsole OnClickAdd");
                Assert.Equal("200", Label("Camera/GameConsole/Bet"));
                // The total is nine times the bet: 200 × 9 = 1,800, which the next spin takes from
                // 100,000.
                Assert.Equal("1,800", Label("Camera/GameConsole/TotalBet"));
                Spin(run, Lose, true, 15);
                Assert.Equal(100000 - 1800, Player(run).Coins);
                Assert.Equal(200, Player(run).LastBet[1]);

                run.Input("click Camera/GameConsole OnClickMinus");
                Assert.Equal("100", Label("Camera/GameConsole/Bet"));
                // Minus at the lowest bet wraps up to the highest, and the next click, add at the
                // highest, wraps down to the lowest.
                run.Input("click Camera/GameConsole OnClickMinus");
                Assert.Equal("200", Label("Camera/GameConsole/Bet"));
                run.Input("click Camera/GameConsole OnClickAdd");
                Assert.Equal("100", Label("Camera/GameConsole/Bet"));
                // Max bet jumps straight to 200 and sets the play cost to 200 × 9 = 1,800.
                run.Input("click Camera/GameConsole OnClickMaxBet");
                Assert.Equal("200", Label("Camera/GameConsole/Bet"));
                Assert.Equal(1800, Db.m_slotsDB.V_PlayCost);
                Assert.Empty(Engine.Exceptions);
            }
        }

        [Fact]
        public void AutoSpin_ALongPressSpinsOnUntilStoppedAndFastModeShortensTheReels()
        {
            using (GameRun run = EnterGame())
            {
                // Engine.Frame counts stepped frames, so the frames one spin takes measure its
                // length in game time.
                int start = Engine.Frame;
                Spin(run, Lose, true, 15);
                int normal = Engine.Frame - start;
                run.Input("click Camera/GameConsole OnClickFast");
                start = Engine.Frame;
                Spin(run, Lose, true, 15);
                // Fast mode must finish the same losing spin in fewer frames than the normal spin
                // measured above.
                Assert.True(Engine.Frame - start < normal, "fast " + (Engine.Frame - start) + " normal " + normal);

                // This is a press without a release: held for 2.5 s, the press turns into auto
                // spin and the button shows AutoStop.
                run.Input("click Camera/GameConsole OnClickSpin");
                run.Input("wait 2.5");
                Assert.Equal("AutoStop", Sprite("Camera/GameConsole/SpinBG"));
                run.Input("click Camera/GameConsole OnClickedSpinRelease");
                // Two spins were already played above, so reaching four shows that auto spin kept
                // going after the release.
                run.RunUntil(() => Player(run).Spins == 4, 20);   // two spins on its own
                // A second press and release stops auto spin. After 5 s any spin still running has
                // ended, and the count must not move over the next 10 s.
                run.Input("click Camera/GameConsole OnClickSpin");
                run.Input("click Camera/GameConsole OnClickedSpinRelease");
                run.Input("wait 5");
                long spins = Player(run).Spins;
                run.Input("wait 10");
                Assert.Equal(spins, Player(run).Spins);
                Assert.Equal("UISpin", Sprite("Camera/GameConsole/SpinBG"));
                Assert.Empty(Engine.Exceptions);
            }
        }

        [Fact]
        public void NotEnoughCoins_TheServerRefusesTheSpinAndTheNotEnoughCoinsBoxOpens()
        {
            using (GameRun run = EnterGame())
            {
                // 500 coins are below the 900 a spin costs at the lowest bet, so the server
                // refuses the spin. The winning grid is set as well, to show that no win is paid
                // either.
                Player(run).Coins = 500;
                GameRun.Mgr.m_PhoneHelper.AdminTestValue = FourLines;
                run.Input("click Camera/GameConsole OnClickSpin");
                run.Input("click Camera/GameConsole OnClickedSpinRelease");
                run.Input("wait 10");
                string screen = run.Screen();
                Assert.Contains("NotEnoughCoinsBox(Clone)", screen);
                Assert.Equal(500, Player(run).Coins);
                // No spin is counted, and the balance stays at 500 on both sides.
                Assert.Equal(0, Player(run).Spins);
                Assert.Equal(500, Db.m_LvDB.V_GetNowPoint);
                Assert.Contains("Camera/GameConsole/GoldNum: \"$500\"", screen);
                Assert.True(Db.m_slotsDB.V_NotEnoughMoney);
                Assert.Equal("UISpin", Sprite("Camera/GameConsole/SpinBG"));
                run.Input("click Camera/alertCamera/NotEnoughCoinsBox(Clone) OnClickClose");
                Assert.DoesNotContain("NotEnoughCoinsBox", run.Screen());
                Assert.Empty(Engine.Exceptions);
            }
        }

        [Fact]
        public void SendCoins_ASpinLeavingTooFewCoinsOffersTheFreeCoinsAndCollectPaysThem()
        {
            using (GameRun run = EnterGame())
            {
                // 1,000 coins less the 900 stake leaves 100, too few to spin again, so the
                // free-coins gift opens.
                Player(run).Coins = 1000;
                GameRun.Mgr.m_PhoneHelper.AdminTestValue = Lose;
                run.Input("click Camera/GameConsole OnClickSpin");
                run.Input("click Camera/GameConsole OnClickedSpinRelease");
                const string gift = "Camera/alertCamera/SendCoins(Clone)";
                // The gift box is awaited, then given half a second for its labels before they are
                // read.
                run.RunUntil(() => GameObject.Find(gift) != null, 10);
                run.Input("wait 0.5");
                Assert.Equal("Gifts today: 1/3", Label(gift + "/InfoLab3"));
                run.Input("click " + gift + " OnClickCollect");
                // Collect adds 10,000, so 100 + 10,000 = 10,100. The test also waits for the spin
                // button to be usable again.
                run.RunUntil(() => Db.m_LvDB.V_GetNowPoint == 10100 && Sprite("Camera/GameConsole/SpinBG") == "UISpin", 10);
                Assert.Equal(10100, Player(run).Coins);
                Assert.Null(GameObject.Find(gift));
                Assert.Empty(Engine.Exceptions);
            }
        }

        [Fact]
        public void BackToLobby_TheHomeButtonReturnsToTheLobbyWithTheNewBalance()
        {
            using (GameRun run = EnterGame())
            {
                Spin(run, FourLines, true, 15);
                // Escape in the machine opens the back-to-lobby prompt, and closing that prompt
                // must leave the player in "Game".
                run.Input("key Escape");
                Assert.Contains("alertCamera/BackToLobby(Clone): <BackToLobby_pre>", run.Screen());
                run.Input("click Camera/alertCamera/BackToLobby(Clone) OnClickClose");
                Assert.DoesNotContain("BackToLobby(Clone)", run.Screen());
                Assert.Equal("Game", Application.loadedLevelName);

                // The home button is the way back to "Scence", the lobby scene, whose gold label
                // must show the balance after the 1,600 win.
                run.Input("click Camera/RaceingPanel OnClickBackHome");
                run.RunUntil(() => Application.loadedLevelName == "Scence", 10);
                run.RunUntil(() => run.Screen().Contains("TopBar/GoldGiftsFriendBox/GoldNum: \"$100,700\""), 20);
                Assert.Equal(100700, Db.m_LvDB.V_GetNowPoint);
                Assert.Equal(100700, Player(run).Coins);
                run.Input("click Camera/Center/LobbyItems/CoinsTrack OnClickTrack");
                run.RunUntil(() => run.Screen().Contains("CoinsTrack/Father/Value1: \"+1,600\""), 20);   // the spin wins so far
                Assert.Empty(Engine.Exceptions);
            }
        }
    }
}
