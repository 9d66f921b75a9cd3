/*
 * Each fact enters a catalogue machine, forces a reel result (through Spin, or through the phone
 * helper's AdminTestValue during free spins), then runs frames until named objects appear or
 * CanSpin holds. Each fact ends by checking coins. The worked pays use a line bet of 100 and a
 * total bet of 900, or 1800 once the bet is raised. Reel strings hold fifteen symbols, reel by
 * reel, three to a reel, so index 9 is the first cell of reel 3.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Game.Tests.FeatureTests;

namespace Game.Tests
{
    /// <summary>The big icon and collect features, each on the catalogue machine whose pack turns it on, triggered by the server's reply.</summary>
    public class CollectTests
    {
        /// <summary>The game shows the server's coins, which are the start less the bets plus the feature's pay; nothing threw.</summary>
        static void AssertPaid(GameRun run, long coins, long paid)
        {
            // The caller passes coins already reduced by its bets; for example, one spin at the
            // 900 total bet with no pay passes coins - 900 and 0.
            Assert.Equal(coins + paid, Player(run).Coins);
            Assert.Equal(Player(run).Coins, Db.m_LvDB.V_GetNowPoint);
            Assert.Empty(Engine.Exceptions);
        }

        [Fact]
        public void BigIcon_AFourteenGrowsIntoATwoByTwoIconThatFliesInAndItsLinesPay()
        {
            using (GameRun run = GameTests.EnterGame("bigicon"))
            {
                const string bar = "Camera/SlotsAndReward/DiamondPlane/BigIconFlyBar";
                long coins = Player(run).Coins;
                Spin(run, "14,2,3,4,5,6,1,14,3,4,5,6,1,2,3");
                run.RunUntil(() => GameObject.Find(bar + "/BigIconFather/BigIconX") != null, 10);
                // The grown icon's tween must end at the position the reward config gives for icon
                // index 0.
                Assert.Equal(Db.m_RewardConfig.F_GetPosByIconIndex(0), GameObject.Find(bar + "/BigIconFather/BigIconX").GetComponent<TweenPosition>().to);
                Assert.NotNull(GameObject.Find(bar + "/BigIconFlyEff0(Clone)"));
                run.RunUntil(CanSpin, 20);
                // The fly effect lives only while the spin plays out, and StopSpinTime is back at
                // 0 once spinning is possible again.
                Assert.Null(GameObject.Find(bar + "/BigIconFlyEff0(Clone)"));
                Assert.Equal(0f, Db.m_slotsDB.StopSpinTime);
                // lines 1, 7 and 9 start with three 14s once the block has grown: 10 times the line bet each
                AssertFeaturePaid(run, coins, 3 * 1000);
            }
        }

        [Fact]
        public void ChWildDouble_AFifteenTurnsWildReelByReelThenItsDoubleShowsAndItsLinePaysTwice()
        {
            using (GameRun run = GameTests.EnterGame("colchwild"))
            {
                long coins = Player(run).Coins;
                Spin(run, "4,5,3,1,15,6,2,5,3,6,4,2,1,2,3");
                // The 15 sits at index 4, so the wild animation and then the double marker are
                // awaited for cell 4, in that order.
                run.RunUntil(() => GameObject.Find("Camera/RewardPanel/wildAnim_4") != null, 15);
                run.RunUntil(() => GameObject.Find("Camera/RewardPanel/ChWildDouble/ChWildDouble_4") != null, 15);
                run.RunUntil(CanSpin, 20);
                // line 1: 5, wild, 5 pays 5 times the line bet, doubled
                AssertPaid(run, coins - 900, 2 * 5 * 100);
            }
        }

        [Fact]
        public void ChWildDouble_TheNextSpinChangesOnlyItsOwnFifteens()
        {
            using (GameRun run = GameTests.EnterGame("colchwild"))
            {
                Spin(run, "4,5,3,1,15,6,2,5,3,6,4,2,1,2,3");
                run.RunUntil(CanSpin, 30);
                // The second spin's 15 is at index 10. Its marker appears while the markers for
                // cell 4 from the first spin are gone.
                Spin(run, "1,2,3,4,5,6,1,2,3,4,15,6,1,2,3");
                run.RunUntil(() => GameObject.Find("Camera/RewardPanel/ChWildDouble/ChWildDouble_10") != null, 20);
                Assert.Null(GameObject.Find("Camera/RewardPanel/wildAnim_4"));
                Assert.Null(GameObject.Find("Camera/RewardPanel/ChWildDouble/ChWildDouble_4"));
                run.RunUntil(CanSpin, 20);
                Assert.Empty(Engine.Exceptions);
            }
        }

        [Fact]
        public void SpriteBar_FifteensOutsideFreeSpinsAreNotCollectedAndTheSpinEnds()
        {
            using (GameRun run = GameTests.EnterGame("colsprite"))
            {
                long coins = Player(run).Coins;
                // Here the three 15s, at indexes 0, 4 and 8, land in the base game: the bar object
                // is never made, and only the 900 bet leaves the coins.
                Spin(run, "15,2,3,4,15,5,1,2,15,3,4,5,1,2,3");
                run.RunUntil(CanSpin, 20);
                Assert.Null(GameObject.Find("Camera/SlotsAndReward/DiamondPlane/SpriteBarObj"));
                AssertPaid(run, coins - 900, 0);
            }
        }

        [Fact]
        public void SpriteBar_InFreeSpinsThreeFifteensFlyToTheBarAndPayFiveTotalBets()
        {
            using (GameRun run = GameTests.EnterGame("colsprite"))
            {
                const string bar = "Camera/SlotsAndReward/DiamondPlane/SpriteBarObj";
                long coins = Player(run).Coins;
                // The 10s at indexes 0, 6 and 12 are expected to bring up the FreeSpinStart
                // pop-up.
                Spin(run, "10,2,3,4,1,5,10,1,2,3,4,5,10,1,2");
                run.RunUntil(() => GameObject.Find("Camera/alertCamera/FreeSpinStart") != null, 20);
                // The next result is set straight on the phone helper before the start click,
                // rather than through Spin.
                GameRun.Mgr.m_PhoneHelper.AdminTestValue = "15,2,3,4,15,5,1,2,15,3,4,5,1,2,3";
                run.Input("click Camera/alertCamera/FreeSpinStart OnClickStart");
                // The free spin is the player's second spin. By then the server has already
                // recorded 5 × 900 = 4500 as the feature's pay.
                run.RunUntil(() => Player(run).Spins == 2, 20);
                Assert.Equal(5 * 900, run.Server.FeaturePaid[Player(run).Id]);
                run.RunUntil(() => GameObject.Find(bar + "/CollectSpriteIcon") != null, 15);
                SpriteBar_pre sprites = GameObject.Find(bar).GetComponent<SpriteBar_pre>();
                // Three 15s light SpriteCollects9 indexes 0 to 2 and must leave index 3 dark.
                run.RunUntil(() => sprites.SpriteCollects9[2].activeSelf, 10);
                Assert.False(sprites.SpriteCollects9[3].activeSelf);
                string end = "Camera/alertCamera/FreeSpinEnd(Clone)";
                // Losing spins are run until the end pop-up appears, within 120 seconds; its win
                // text must read 4,500.
                RunSpinning(run, Lose, () => GameObject.Find(end) != null, 120);
                Assert.Contains("FreeSpinEnd(Clone)/FreeSpinWin: \"4,500\"", run.Screen());
                run.Input("click " + end + " OnClickCollect");
                run.RunUntil(CanSpin, 20);
                Assert.Null(GameObject.Find(bar));   // gone with the round (EndFreeSpin)
                // Only the base spin's 900 is charged; the free spins add the 4500 and cost
                // nothing.
                AssertPaid(run, coins - 900, 5 * 900);
            }
        }

        [Fact]
        public void OnlyWildTwo_WildsLightTheirReelsWhichHoldBigWildsOnTheNextSpinAndDoubleTheLines()
        {
            using (GameRun run = GameTests.EnterGame("colwild"))
            {
                const string bar = "Camera/SlotsAndReward/DiamondPlane/OnlyWildTwoBar";
                long coins = Player(run).Coins;
                // 11s at indexes 3 and 9 fall on reels 1 and 3, which is why the lights read
                // false, true, false, true, false.
                Spin(run, "1,2,3,11,5,6,4,5,6,11,2,3,1,2,3");
                run.RunUntil(CanSpin, 20);
                OnlyWildTwoBar_pre lights = GameObject.Find(bar).GetComponent<OnlyWildTwoBar_pre>();
                Assert.Equal(new[] { false, true, false, true, false }, lights.chWildFristEff1.Select(o => o.activeSelf));
                Spin(run, "6,2,3,1,4,5,6,5,4,2,3,1,1,2,3");
                // This is checked straight after the second Spin: one big wild object per lit
                // reel, two in all.
                Assert.Equal(2, GameObject.Find("Camera/RewardPanel").GetComponentsInChildren<Transform>().Count(t => t.name == "FreeSpinBigWildPre(Clone)"));
                run.RunUntil(() => GameObject.Find(bar + "/WildMultLong2(Clone)") != null, 15);
                run.RunUntil(CanSpin, 20);
                // line 3: 6, wild, 6, wild pays 15 times the line bet, doubled by the two held reels
                Assert.Equal(2 * 15 * 100, run.Server.FeaturePaid[Player(run).Id]);
                AssertPaid(run, coins - 2 * 900, 3000);
            }
        }

        [Fact]
        public void OnlyWildTwo_ABetChangeLosesTheLitReels()
        {
            using (GameRun run = GameTests.EnterGame("colwild"))
            {
                long coins = Player(run).Coins;
                Spin(run, "1,2,3,11,5,6,4,5,6,11,2,3,1,2,3");
                run.RunUntil(CanSpin, 20);
                // OnClickAdd raises the bet, so the next spin costs 1800, as the final coins check
                // shows (900 + 1800 spent, nothing paid).
                run.Input("click Camera/GameConsole OnClickAdd");
                Spin(run, "6,2,3,1,4,5,6,5,4,2,3,1,1,2,3");
                // After the bet change, no big wild is placed on the second spin, though the first
                // spin lit reels 1 and 3.
                Assert.DoesNotContain(GameObject.Find("Camera/RewardPanel").GetComponentsInChildren<Transform>(), t => t.name == "FreeSpinBigWildPre(Clone)");
                run.RunUntil(CanSpin, 20);
                Assert.Null(GameObject.Find("Camera/SlotsAndReward/DiamondPlane/OnlyWildTwoBar/WildMultLong2(Clone)"));
                AssertPaid(run, coins - 900 - 1800, 0);
            }
        }
    }
}
