/*
 * Four facts cover two catalogue machines, each forcing reel results with Spin and running frames
 * until objects appear or CanSpin holds. The dragons facts read the counter texts on the
 * DragonsBar object, and the second one leaves for the lobby and reopens the machine to see the
 * counters kept. The twobird facts count wild animation cells and check the coins against the
 * level DB's point. Reel strings hold three cells per reel, so indexes 0 to 2 are reel 0.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Game.Tests.FeatureTests;

namespace Game.Tests
{
    /// <summary>The dragons bar and the two-bird wild, each on the catalogue machine whose pack turns it on, triggered by the server's reply.</summary>
    public class DragonBirdTests
    {
        const string Bar = "Camera/SlotsAndReward/DiamondPlane/DragonsBar";

        /// <summary>
        /// The bar is looked up afresh on every call. After the second test re-enters the level,
        /// this finds the newly built bar and not the one from before.
        /// </summary>
        static DragonsBar_pre DragonsBar() { return GameObject.Find(Bar).GetComponent<DragonsBar_pre>(); }

        [Fact]
        public void Dragons_ThreeEightsFillTheFirstCounterWhichPaysTwiceTheTotalBet()
        {
            using (GameRun run = GameTests.EnterGame("dragons"))
            {
                // Before any spin, the first counter reads 0 of 3.
                Assert.Equal(new[] { "0", "3" }, new[] { DragonsBar().Dragons1Go.text, DragonsBar().Dragons1All.text });
                long coins = Player(run).Coins;
                // The 8s at indexes 0, 4 and 8 fall on reels 0, 1 and 2, filling the first counter
                // to 3.
                Spin(run, "8,1,2,3,8,4,1,2,8,4,5,6,1,2,3");
                run.RunUntil(() => GameObject.Find("Camera/RewardPanel/Dragons") != null, 10);
                // The Dragons panel must first appear and then be removed before the bar's counter
                // and ring are checked.
                run.RunUntil(() => GameObject.Find("Camera/RewardPanel/Dragons") == null && CanSpin(), 20);
                run.RunUntil(() => DragonsBar().Dragons1Go.text == "3" && DragonsBar().Dragons1Around.activeSelf, 5);
                // The pay is twice the 900 total bet, 1800.
                AssertFeaturePaid(run, coins, 2 * 900);
            }
        }

        [Fact]
        public void Dragons_AFullCounterStartsAgainAndASpinWithoutDragonsPlaysNothing()
        {
            using (GameRun run = GameTests.EnterGame("dragons"))
            {
                Spin(run, "8,1,2,3,8,4,1,2,8,4,5,6,1,2,3");
                run.RunUntil(() => CanSpin() && DragonsBar().Dragons1Go.text == "3", 30);
                // After the full count of 3, a single 8 at index 0 starts counter 1 again at "1",
                // and counter 2 also reads "1".
                Spin(run, "8,1,2,3,9,4,1,2,5,4,5,6,1,2,3");
                run.RunUntil(() => CanSpin() && DragonsBar().Dragons1Go.text == "1", 30);
                Assert.Equal(new[] { "1", "1" }, new[] { DragonsBar().Dragons1Go.text, DragonsBar().Dragons2Go.text });
                Assert.False(DragonsBar().Dragons1Around.activeSelf);
                Assert.Equal(0, run.Server.FeaturePaid[Player(run).Id]);
                // A losing spin leaves the dragons flag false, opens no panel and keeps counter 1
                // at "1".
                Spin(run, Lose);
                run.RunUntil(CanSpin, 20);
                Assert.False(Db.m_slotsDB.V_DragonsValue);
                Assert.Null(GameObject.Find("Camera/RewardPanel/Dragons"));
                Assert.Equal("1", DragonsBar().Dragons1Go.text);
                // back in the lobby, the machine's tile brings the player's counters to the bar built on entering again
                run.Input("click Camera/RaceingPanel OnClickBackHome");
                // "Scence" is the lobby's level name as the game loads it; the three-second wait
                // comes before the tile is opened.
                run.RunUntil(() => Application.loadedLevelName == "Scence", 10);
                run.Input("wait 3");
                GameTests.OpenMachine(run, "dragons");
                run.RunUntil(() => Application.loadedLevelName == "Game" && GameObject.Find(Bar) != null, 15);
                // On re-entry the bar shows the counters kept from before: 1, 1 and 0.
                Assert.Equal(new[] { "1", "1", "0" }, new[] { DragonsBar().Dragons1Go.text, DragonsBar().Dragons2Go.text, DragonsBar().Dragons3Go.text });
                Assert.Empty(Engine.Exceptions);
            }
        }

        [Fact]
        public void TwoBird_FourteensOnTwoReelsSendTheBirdsWhoseWildReelsPayTheLines()
        {
            using (GameRun run = GameTests.EnterGame("twobird"))
            {
                Assert.NotNull(GameObject.Find("Camera/SlotsAndReward/DiamondPlane/TwoBirdWildBar"));
                long coins = Player(run).Coins;
                // 14s at indexes 0 and 4 lie on reels 0 and 1, so the six wild animations awaited
                // are cells 0 to 5.
                Spin(run, "14,4,3,5,14,6,1,5,2,2,3,5,6,2,3");
                run.RunUntil(() => GameObject.Find("Camera/SlotsAndReward/DiamondPlane/TwoBirdWildBar/TwoBirdFly") != null, 10);
                Assert.Equal(6, Enumerable.Range(0, 6).Count(i => GameObject.Find("Camera/RewardPanel/wildAnim_" + i) != null));
                Assert.Empty(Db.m_slotsDB.V_FlyRankNum);
                run.RunUntil(CanSpin, 30);
                // lines 3 (0,3,6,...) and 4 (2,4,6,...) now start with three 1s: 20 times the line bet each
                Assert.Equal(coins - 900 + 2 * 20 * 100, Player(run).Coins);
                Assert.Equal(Player(run).Coins, Db.m_LvDB.V_GetNowPoint);
                Assert.Empty(Engine.Exceptions);
            }
        }

        [Fact]
        public void TwoBird_TheWildsGoAtTheNextSpinAndFourteensOnOneReelSendNoBirds()
        {
            using (GameRun run = GameTests.EnterGame("twobird"))
            {
                Spin(run, "14,4,3,5,14,6,1,5,2,2,3,5,6,2,3");
                run.RunUntil(CanSpin, 30);
                long coins = Player(run).Coins;
                // Both 14s, at indexes 0 and 1, lie on reel 0. No bird flies, the earlier wild at
                // cell 0 is gone, and only the 900 bet is lost.
                Spin(run, "14,14,3,5,4,6,1,5,2,2,3,5,6,2,3");
                run.RunUntil(CanSpin, 20);
                Assert.Null(GameObject.Find("Camera/SlotsAndReward/DiamondPlane/TwoBirdWildBar/TwoBirdFly"));
                Assert.Null(GameObject.Find("Camera/RewardPanel/wildAnim_0"));
                Assert.Equal(coins - 900, Player(run).Coins);
                Assert.Equal(Player(run).Coins, Db.m_LvDB.V_GetNowPoint);
                Assert.Empty(Engine.Exceptions);
            }
        }
    }
}
