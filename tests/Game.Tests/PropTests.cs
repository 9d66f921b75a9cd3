/*
 * Drives each of a spin's feature pop-ups end to end through a GameRun: a forced reel layout,
 * waits on scene objects found by hierarchy path with time limits, simulated clicks, then checks
 * of labels and of the coin balance. Each test enters its own machine pack through
 * GameTests.EnterGame and disposes the run when it ends. OpenDoubleGame is the shared opening for
 * both double-game tests. Coin checks are worked out from the balance read before the first spin,
 * and each one also compares Player(run).Coins with Db.m_LvDB.V_GetNowPoint, so a credit made on
 * only one side fails. Every test ends by requiring Engine.Exceptions to be empty.
 */
using UnityEngine;
using Xunit;
using static Game.Tests.FeatureTests;

namespace Game.Tests
{
    /// <summary>The spin's own pop-ups on the machines whose packs turn them on: the panda scatter, the collect drop, the
    /// 3x3 block's movie and the double game.</summary>
    public class PropTests
    {
        /// <summary>
        /// The console is looked up again on every call rather than cached, and the button's
        /// activeSelf is what tells whether the double offer is showing.
        /// </summary>
        static GameObject DoubleButton() { return GameObject.Find("Camera/GameConsole").GetComponent<GameConsole_pre>().BtnDouble; }

        /// <summary>A spin paying three 6s on lines 1, 2, 6 and 8 (1,600), then the double game offered with it.</summary>
        static void OpenDoubleGame(GameRun run)
        {
            Spin(run, FourLines);
            // Both conditions are needed: waiting on CanSpin alone could let the click below land
            // before the double button has appeared.
            run.RunUntil(() => CanSpin() && DoubleButton().activeSelf, 20);
            run.Input("click Camera/GameConsole OnClickDouble");
            // The pop-up is instantiated from a prefab, so its path ends in "(Clone)"; the helper
            // returns once it exists, leaving the tests to find it again by path.
            run.RunUntil(() => GameObject.Find("Camera/alertCamera/DoubleGame(Clone)") != null, 5);
        }

        [Fact]
        public void Panda_TheScattersThatStartFreeSpinsFlyInThePandaPopupThenTheFreeSpinsRunToTheirEnd()
        {
            using (GameRun run = GameTests.EnterGame("prpanda"))
            {
                const string popup = "Camera/alertCamera/PandaAnim(Clone)";
                // The three 10s sit at zero-based positions 0, 6 and 12 of the fifteen values,
                // which is why the tween check below expects the second tween to start at icon
                // index 6.
                Spin(run, "10,2,3,4,1,5,10,1,2,3,4,5,10,1,2");
                run.RunUntil(() => GameObject.Find(popup) != null, 10);
                PandaAnim_pre panda = GameObject.Find(popup).GetComponent<PandaAnim_pre>();
                // The icon sprites are read only after the first tween has been switched on, with
                // two seconds allowed for it.
                run.RunUntil(() => panda.PandaTween[0].gameObject.activeSelf, 2);
                Assert.All(new[] { 0, 1, 2 }, i => Assert.Equal("10", panda.PandaIcon[i].spriteName));
                // Worked check: the second 10 in the layout is at index 6, so PandaTween[1] must
                // start from that cell's position.
                Assert.Equal(Db.m_RewardConfig.F_GetPosByIconIndex(6), panda.PandaTween[1].from);
                run.RunUntil(() => GameObject.Find(popup) == null, 5);
                run.RunUntil(() => GameObject.Find("Camera/alertCamera/FreeSpinStart") != null, 20);
                run.Input("click Camera/alertCamera/FreeSpinStart OnClickStart");
                // Every free spin is forced to the Lose layout, so the run ends with no free-spin
                // winnings, and spinning stops as soon as the FreeSpinEnd pop-up exists, with 120
                // seconds allowed.
                RunSpinning(run, Lose, () => GameObject.Find("Camera/alertCamera/FreeSpinEnd(Clone)") != null, 120);
                run.Input("click Camera/alertCamera/FreeSpinEnd(Clone) OnClickCollect");
                run.RunUntil(CanSpin, 20);
                // The spin total covers the triggering spin together with every free spin played
                // before the end pop-up was collected.
                Assert.Equal(6, Player(run).Spins);
                Assert.Equal(Player(run).Coins, Db.m_LvDB.V_GetNowPoint);
                Assert.Empty(Engine.Exceptions);
            }
        }

        [Fact]
        public void CollectDrop_ThreeFifteensShowTheDroppedCardUntilCollected()
        {
            using (GameRun run = GameTests.EnterGame("prcollect"))
            {
                const string popup = "Camera/alertCamera/AddCollectMis(Clone)";
                // The three 15s sit at zero-based positions 0, 4 and 8; no other 15 is in the
                // layout.
                Spin(run, "15,1,2,3,15,4,1,2,15,4,5,6,1,2,3");
                run.RunUntil(() => GameObject.Find(popup) != null, 10);
                AddCollectMis_pre drop = GameObject.Find(popup).GetComponent<AddCollectMis_pre>();
                // First turning off is taken as the sign that the drop has moved on to showing the
                // card, so the card sprite is read only after it.
                run.RunUntil(() => !drop.First.activeSelf, 5);
                Assert.Equal("Card1", drop.MySprite1.spriteName);
                run.Input("click " + popup + " OnClickCollect");
                // This is checked straight after the click with no wait, so the Third state must
                // already be active when the click's handler returns.
                Assert.True(drop.Third.activeSelf);
                run.RunUntil(() => GameObject.Find(popup) == null && CanSpin(), 10);
                Assert.Empty(Engine.Exceptions);
            }
        }

        [Fact]
        public void Movie_AThreeByThreeBlockPlaysTheMachinesMovieThenShowsTheFreezeBox()
        {
            using (GameRun run = GameTests.EnterGame("prmovie"))
            {
                const string popup = "Camera/alertCamera/PlayGameMovie(Clone)";
                // Precondition: the movie is only expected when the machine's current mission
                // lists CombBlock among its movie triggers.
                Assert.Contains(EM_PlayMovieTrigger.CombBlock, Db.m_slotsDB.V_NowMission.requireMovie);
                long coins = Player(run).Coins;
                // The first nine values are all 5, forming the 3x3 block; the remaining six hold
                // no 5.
                Spin(run, "5,5,5,5,5,5,5,5,5,1,2,3,4,6,1");
                run.RunUntil(() => GameObject.Find(popup) != null, 10);
                run.RunUntil(() => GameObject.Find(popup) == null, 5);
                run.RunUntil(() => GameObject.Find("Camera/RewardPanel/block") != null && CanSpin(), 20);
                // The block is recorded as starting at icon index 2.
                Assert.Equal(2, Db.m_slotsDB.V_BlockStartIconIndex);
                // Worked example: from 100,000 the spin's 900 is taken and the nine 5s pay 9 × 500
                // = 4,500, leaving 103,600.
                Assert.Equal(coins - 900 + 9 * 500, Player(run).Coins);
                Assert.Equal(Player(run).Coins, Db.m_LvDB.V_GetNowPoint);
                Assert.Empty(Engine.Exceptions);
            }
        }

        [Fact]
        public void DoubleGame_TheCardsColourDoublesOrTakesTheWinOnTheServerAndInTheGame()
        {
            using (GameRun run = GameTests.EnterGame("prdouble"))
            {
                const string popup = "Camera/alertCamera/DoubleGame(Clone)";
                long coins = Player(run).Coins;
                OpenDoubleGame(run);
                // The win label must show the 1,600 paid by the opening spin.
                Assert.Equal("1,600", GameObject.Find(popup).GetComponent<DoubleGame_pre>().WinLab.text);
                run.Input("click " + popup + " OnClickRed");
                run.RunUntil(() => GameObject.Find(popup).GetComponent<DoubleGame_pre>().CardLab.text != "", 5);
                // The card's colour is not forced: a number below 26 counts as red, so the
                // assertion below works for either outcome of the draw.
                bool red = int.Parse(GameObject.Find(popup).GetComponent<DoubleGame_pre>().CardLab.text) < 26;
                run.RunUntil(() => GameObject.Find(popup) == null, 5);
                // Red doubles the 1,600 to 3,200; any other card takes the win, leaving only the
                // 900 deducted for the spin.
                Assert.Equal(coins - 900 + (red ? 3200 : 0), Player(run).Coins);
                Assert.Equal(Player(run).Coins, Db.m_LvDB.V_GetNowPoint);
                // The on-screen gold label is matched in the Screen() dump with a "$" and
                // thousands separators, and it is polled because the display can lag the balance.
                run.RunUntil(() => run.Screen().Contains("Camera/GameConsole/GoldNum: \"$" + Player(run).Coins.ToString("n0") + "\""), 10);
                Assert.True(CanSpin());
                Assert.Empty(Engine.Exceptions);
            }
        }

        [Fact]
        public void DoubleGame_ALosingSpinHidesTheOfferAndCollectingKeepsTheWin()
        {
            using (GameRun run = GameTests.EnterGame("prdouble"))
            {
                long coins = Player(run).Coins;
                OpenDoubleGame(run);
                run.Input("click Camera/alertCamera/DoubleGame(Clone) OnClickCollect");
                run.RunUntil(() => GameObject.Find("Camera/alertCamera/DoubleGame(Clone)") == null, 5);
                // Collecting keeps the 1,600, so the balance is the start less 900 plus 1,600, a
                // net gain of 700.
                Assert.Equal(coins - 900 + 1600, Player(run).Coins);
                Assert.Equal(Player(run).Coins, Db.m_LvDB.V_GetNowPoint);
                Spin(run, FourLines);
                // After a second paying spin the offer is shown again, so the later check that it
                // is hidden reflects the losing spin alone.
                run.RunUntil(() => CanSpin() && DoubleButton().activeSelf, 20);
                Spin(run, Lose);
                run.RunUntil(CanSpin, 20);
                // A losing spin must leave the double button hidden even though the spin before it
                // offered the game.
                Assert.False(DoubleButton().activeSelf);
                Assert.Empty(Engine.Exceptions);
            }
        }
    }
}
