/*
 * Each test enters the catalogue machine for one feature and forces a spin whose icons trigger it.
 * It then waits for the feature's scene objects by path and drives them with click inputs until
 * play can resume. Payouts are checked two ways: the balance against one read before the spin, and
 * run.Server.FeaturePaid for the player's id, which holds the amount recorded for the feature.
 * Cells in the icon strings are numbered three per reel, so cell c sits on reel c / 3 and row c %
 * 3; the TNT tests derive their wild cells this way. PickHorses drives the horse pick for both
 * unicorn tests.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Game.Tests.FeatureTests;

namespace Game.Tests
{
    /// <summary>The wheels and pickers (miner's gold, unicorn magic, soaring eagle), each on the catalogue machine whose pack turns it on.</summary>
    public class WheelTests
    {
        [Fact]
        public void SoaringEagle_ThreeTwelvesShowTheMultiplierAndTheLineWinIsPaidFiveTimes()
        {
            using (GameRun run = GameTests.EnterGame("eagle"))
            {
                // EagleMutil5 is the ×5 multiplier that the three 12s on cells 1, 4 and 7 bring
                // up.
                const string mult = "Camera/SlotsAndReward/DiamondPlane/SoaringEagleObj/EagleMutil5(Clone)";
                long coins = Player(run).Coins;
                Spin(run, "6,12,2,6,12,4,6,12,2,4,5,3,1,2,3");
                run.RunUntil(() => GameObject.Find(mult) != null, 15);
                // Both must hold: the multiplier is gone and the machine is ready.
                run.RunUntil(() => GameObject.Find(mult) == null && CanSpin(), 20);
                // line 3 starts with three 6s: 4 times the line bet, times 5
                Assert.Equal(4 * 4 * 100, run.Server.FeaturePaid[Player(run).Id]);
                // The line pays 4 × 100 = 400, and times 5 the player gets 2,000. FeaturePaid
                // records only the extra 4 × 400 = 1,600, so the balance ends at coins − 900 +
                // 2,000.
                Assert.Equal(coins - 900 + 5 * 4 * 100, Player(run).Coins);
                Assert.Equal(Player(run).Coins, Db.m_LvDB.V_GetNowPoint);
                Assert.Empty(Engine.Exceptions);
            }
        }

        [Fact]
        public void UnicornMagic_ThreeTwelvesTurnTheWheelOntoTheHorsePickWhoseMultiplierOfTheTotalBetIsPaid()
        {
            using (GameRun run = GameTests.EnterGame("unicorn"))
            {
                const string wheel = "Camera/alertCamera/UnicornMagicTurntableBonus(Clone)", pick = "Camera/alertCamera/UnicornMagicMiniGame(Clone)";
                long coins = Player(run).Coins;
                // The 12s on cells 0, 4 and 8 start the wheel.
                Spin(run, "12,1,2,3,12,4,1,2,12,4,5,6,1,2,3");
                run.RunUntil(() => GameObject.Find(wheel) != null, 15);
                // Before it is closed, the wheel must show its xiaoyouxi object, the landing that
                // leads into the horse pick.
                Assert.True(GameObject.Find(wheel).GetComponent<UnicornMagicTurntableBonus_pre>().xiaoyouxi.activeSelf);
                run.Input("wait 2");
                run.Input("click " + wheel + " OnClickClose");
                run.RunUntil(() => GameObject.Find(pick) != null, 5);
                // The multiplier is read from the mission data, and the pick pays it times the 900
                // total bet; for example, 4 gives "3,600".
                int mult = int.Parse(Db.m_slotsDB.V_NowMission.UnicornMagicMiniGame[3]);
                Assert.Equal((mult * 900).ToString("n0"), PickHorses(run, pick));
                CloseAndAssertPaid(run, pick, coins, mult * 900);
                // the wheel no longer holds back the end of the next spin
                Spin(run, Lose);
                run.RunUntil(CanSpin, 20);
            }
        }

        [Fact]
        public void UnicornMagic_AutoSpinWaitsUnderTheHorsePickAndSpinsOnOnceItCloses()
        {
            using (GameRun run = GameTests.EnterGame("unicorn"))
            {
                const string wheel = "Camera/alertCamera/UnicornMagicTurntableBonus(Clone)", pick = "Camera/alertCamera/UnicornMagicMiniGame(Clone)";
                // Auto spin is started by holding the spin button for 2.5 seconds rather than
                // through Spin, so the icons are set on AdminTestValue directly.
                GameRun.Mgr.m_PhoneHelper.AdminTestValue = "12,1,2,3,12,4,1,2,12,4,5,6,1,2,3";
                run.Input("click Camera/GameConsole OnClickSpin");
                run.Input("wait 2.5");
                run.Input("click Camera/GameConsole OnClickedSpinRelease");
                run.RunUntil(() => GameObject.Find(wheel) != null, 15);
                // Later auto spins lose, so the feature does not trigger again during the test.
                GameRun.Mgr.m_PhoneHelper.AdminTestValue = Lose;
                run.Input("wait 2");
                run.Input("click " + wheel + " OnClickClose");
                run.RunUntil(() => GameObject.Find(pick) != null, 5);
                // The spin count is taken once the pick is up and must not change while horses are
                // picked.
                long spins = Player(run).Spins;
                Assert.NotEqual("", PickHorses(run, pick));
                Assert.Equal(spins, Player(run).Spins);
                run.Input("click " + pick + " OnClickClose");
                // Once the pick closes, auto spin carries on by itself, which shows as the count
                // rising with no further input.
                run.RunUntil(() => GameObject.Find(pick) == null && Player(run).Spins > spins, 20);
                Assert.Empty(Engine.Exceptions);
            }
        }

        /// <summary>Picks the horses in turn (a tap while the pick is locked is ignored) until a multiplier shows twice; the win shown.</summary>
        static string PickHorses(GameRun run, string pick)
        {
            UnicornMagicMiniGame_pre game = GameObject.Find(pick).GetComponent<UnicornMagicMiniGame_pre>();
            // At most 20 taps, stopping once BonusFei shows. picks % 14 + 1 cycles the handlers
            // OnClickUnicorn1 to 14, so the fifteenth tap is horse 1 again.
            for (int picks = 0; picks < 20 && !game.BonusFei.activeSelf; picks++)
            {
                run.Input("click " + pick + " OnClickUnicorn" + (picks % 14 + 1));
                // The 1.1-second wait covers the lock after each pick.
                run.Input("wait 1.1");
            }
            // The win label stays empty until the result, so the text returned is the final win.
            run.RunUntil(() => game.Win.text != "", 5);
            return game.Win.text;
        }

        [Fact]
        public void MinersGold_ATntBlastsItsReelWildAndFiveTwelvesClearTheMineWhoseWheelPaysItsTotal()
        {
            using (GameRun run = GameTests.EnterGame("miners"))
            {
                const string bar = "Camera/SlotsAndReward/DiamondPlane/MinersGoldBar";
                MinersGoldTurntable_pre mine = GameObject.Find(bar).GetComponent<MinersGoldTurntable_pre>();
                long coins = Player(run).Coins;
                // Five 12s sit on cells 0, 1, 4, 7 and 10, and the small TNT 19 sits on cell 12.
                Spin(run, "12,12,3,4,12,5,6,12,2,4,12,5,19,6,2");
                // the small TNT's blast shows at its cell, its reel's other cells turn wild
                const string blast = "Camera/RewardPanel/CollectEffs";
                // BoomUI[12] is the blast at the 19's cell.
                run.RunUntil(() => GameObject.Find(blast) != null && GameObject.Find(blast).GetComponent<Changing8_pre>().BoomUI[12].activeSelf, 10);
                // Cell 12 lies on reel 4 (cells 12 to 14). The TNT's own cell is left out, which
                // gives 13 and 14.
                Assert.Equal(new[] { 13, 14 }, Db.m_slotsDB.V_ChangeWildIndex);
                // the twenty covers are broken: the wheel turns until it lands on a prize
                run.RunUntil(() => mine.TurntableAll.activeSelf, 15);
                Assert.Equal("20", Db.m_slotsDB.V_NowMission.MinersBrokenNum);
                // At most 10 turns. The spin is clicked only when its button shows, and each round
                // waits for either the button to return or the collect to appear.
                for (int turns = 0; turns < 10 && !mine.BonusCollect.gameObject.activeSelf; turns++)
                {
                    if (mine.SpinObj.activeSelf) run.Input("click " + bar + " OnClickTurntableSpin");
                    run.RunUntil(() => mine.SpinObj.activeSelf || mine.BonusCollect.gameObject.activeSelf, 20);
                }
                long paid = run.Server.FeaturePaid[Player(run).Id];
                // The wheel's total label must equal the server's recorded feature pay.
                Assert.Equal(paid.ToString("n0"), mine.BonusWinAll.text);
                run.Input("click " + bar + " OnClickTurntableCollect");
                run.RunUntil(() => !mine.TurntableAll.activeSelf && CanSpin(), 10);
                // Collecting moves the mine on to "STAGE 2".
                Assert.Equal("STAGE 2", mine.MiniTurntableValue1.text);
                AssertFeaturePaid(run, coins, paid);
                // the wheel no longer holds back the end of the next spin
                Spin(run, Lose);
                run.RunUntil(CanSpin, 20);
            }
        }

        [Fact]
        public void MinersGold_EachTntBlastsOnlyItsOwnSpinsCellsTheBigOneItsReelAndItsRow()
        {
            using (GameRun run = GameTests.EnterGame("miners"))
            {
                Spin(run, "1,2,3,4,5,6,4,5,6,4,5,6,19,5,6");
                // The 19 on cell 12 turns cells 13 and 14 wild, so wildAnim_14 appears.
                run.RunUntil(() => GameObject.Find("Camera/RewardPanel/wildAnim_14") != null, 10);
                run.RunUntil(CanSpin, 20);
                // The big TNT 20 sits on cell 0.
                Spin(run, "20,2,3,4,5,6,4,5,6,4,5,6,4,5,6");
                run.RunUntil(() => GameObject.Find("Camera/RewardPanel").GetComponentsInChildren<Changing8_pre>().Any(c => c.BigBoomUI[0].activeSelf), 10);
                // Cell 0's reel gives cells 1 and 2, and its row (cells with c % 3 == 0) gives 3,
                // 6, 9 and 12. The TNT's own cell is excluded.
                Assert.Equal(new[] { 1, 2, 3, 6, 9, 12 }, Db.m_slotsDB.V_ChangeWildIndex);
                run.RunUntil(() => GameObject.Find("Camera/RewardPanel/wildAnim_12") != null, 10);
                run.RunUntil(CanSpin, 20);
                // The first spin's wild on cell 14 is not carried into the second spin.
                Assert.Null(GameObject.Find("Camera/RewardPanel/wildAnim_14"));
                Assert.Empty(Engine.Exceptions);
            }
        }
    }
}
