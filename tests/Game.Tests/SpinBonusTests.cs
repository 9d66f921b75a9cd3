/*
 * Each test enters a named setup through GameTests.EnterGame and forces the reels with a
 * comma-separated string of icon codes. It then works the pop-ups by sending "click <path>
 * <handler>" and "wait" inputs, and polls with RunUntil until a condition holds or its limit runs
 * out. Where the balance is checked against a literal, it is the starting 100,000 less 900 per
 * paid spin, plus the feature's payout. SpinTo and WheelTurned are shared openings, and
 * WheelTurned hands back a live run that its caller must dispose with using. Every test ends by
 * asserting that Engine.Exceptions is empty.
 */
using UnityEngine;
using Xunit;
using static Game.Tests.FeatureTests;

namespace Game.Tests
{
    /// <summary>The spin's small bonuses (free bet, two-scatter pick, spin bonus, daily bar), the win multiplier wheel, and a spin in the high-roller room.</summary>
    public class SpinBonusTests
    {
        /// <summary>Spins and waits for the pop-up the spin opens.</summary>
        static string SpinTo(GameRun run, string icons, string popup)
        {
            Spin(run, icons, false, 30);
            // Polls the scene for the pop-up by its alert path instead of using a fixed wait, so
            // the call returns as soon as the spin's result has opened it.
            run.RunUntil(() => GameObject.Find(Alert(popup)) != null, 30);
            // Returning the path lets callers pass it straight to GameObject.Find or to click
            // inputs.
            return Alert(popup);
        }

        [Fact]
        public void HighRoller_SpinsAfterTheNoticeAtTheRoomsFixedBet()
        {
            using (GameRun run = GameTests.EnterGame("highroller"))
            {
                // The room opens with a HighRoller notice. It is closed and CanSpin is awaited
                // first, so no spin is sent while the notice is up.
                run.RunUntil(() => GameObject.Find(Alert("HighRoller")) != null, 10);
                run.Input("click " + Alert("HighRoller") + " OnClickClose");
                run.RunUntil(CanSpin, 10);
                Spin(run, Lose, true, 30);
                Spin(run, Lose, true, 30);
                // Two losing spins at the room's 900 bet: 100,000 − 1,800 = 98,200, so neither
                // spin was charged more than the fixed bet.
                Assert.Equal(100000 - 2 * 900, Player(run).Coins);
                // In this room the bet-raise background must show the "addNot" sprite.
                Assert.Equal("addNot", GameObject.Find("Camera/GameConsole/AddBG").GetComponent<UISprite>().spriteName);
                Assert.Empty(Engine.Exceptions);
            }
        }

        /// <summary>Enters "sbwheel", wins 1,600 and turns the wheel's given spin.</summary>
        static GameRun WheelTurned(out SpinTurntable_pre wheel)
        {
            GameRun run = GameTests.EnterGame("sbwheel");
            // The out parameter gets the wheel's component before the spin is clicked, so callers
            // inspect the same instance after the turn.
            wheel = GameObject.Find(SpinTo(run, FourLines, "SpinTurntable")).GetComponent<SpinTurntable_pre>();
            run.Input("click " + Alert("SpinTurntable") + " OnClickSpin");
            // C# lambdas cannot capture an out parameter, so the wheel is copied into a local for
            // the RunUntil condition.
            SpinTurntable_pre turned = wheel;
            // The turn has ended once the collect button is active.
            run.RunUntil(() => turned.CollectButtonObj.activeSelf, 30);
            // The run is returned still open, and the caller's using block disposes it.
            return run;
        }

        [Fact]
        public void WinMultiply_AWinOffersTheWheelWhoseGivenSpinMultipliesItAndTheClosePaysIt()
        {
            SpinTurntable_pre wheel;
            using (GameRun run = WheelTurned(out wheel))
            {
                // The multiplier is read from the stored setting rather than fixed. With m = 3,
                // for example, the label must read "4,800".
                long coins = Player(run).Coins, m = long.Parse(Db.m_SettingDB.SpinTurntable_m);
                Assert.Equal((1600 * m).ToString("n0"), wheel.TotalWin.text);
                // After the single given turn, the collect label reads "1/2".
                Assert.Equal("1/2", wheel.collect.text);
                run.Input("click " + Alert("SpinTurntable") + " OnClickCollect");
                run.RunUntil(CanSpin, 20);
                Assert.Null(GameObject.Find(Alert("SpinTurntable")));
                // Collect pays 1,600 × m on top of the balance read before the click, and by then
                // the pop-up is gone.
                Assert.Equal(coins + 1600 * m, Player(run).Coins);
                // The gold label is awaited separately from Coins; its text is "$" followed by the
                // n0-formatted balance.
                run.RunUntil(() => run.Screen().Contains("GoldNum: \"$" + Player(run).Coins.ToString("n0") + "\""), 10);
                Assert.Empty(Engine.Exceptions);
            }
        }

        [Fact]
        public void WinMultiply_AnUnpaidPurchaseAddsNoSpinAndThePaidOnesOpenTheGoldWheel()
        {
            SpinTurntable_pre wheel;
            using (GameRun run = WheelTurned(out wheel))
            {
                string path = Alert("SpinTurntable");
                run.Input("click " + path + " OnClickSpin");   // no spin left: the buy view
                // The buy view must be showing before any purchase is tried.
                Assert.True(wheel.Buy.activeSelf);
                run.Input("click " + path + " OnClickBuy");
                // The wait lets the unpaid attempt settle; it still moves buyCount to "1".
                run.Input("wait 1");
                Assert.Equal("1", Db.m_SettingDB.SpinTurntable_buyCount);
                // From here on, the test store reports purchases as paid.
                AndroidJavaObject.TestStorePaid = true;
                run.Input("click " + path + " OnClickBuy");
                // The paid purchase takes buyCount to "4" and shows the fourth BuyTurntable entry
                // (index 3).
                run.RunUntil(() => Db.m_SettingDB.SpinTurntable_buyCount == "4", 5);
                Assert.True(wheel.BuyTurntable[3].activeSelf);
                run.Input("click " + path + " OnCloseI");
                run.Input("click " + path + " OnClickSpin");
                // "2_2" in SpinTurntable_collect and a hidden lock button mark the bought spin as
                // done before the gold wheel is opened.
                run.RunUntil(() => Db.m_SettingDB.SpinTurntable_collect == "2_2" && !wheel.LockButton.activeSelf, 30);
                run.Input("click " + path + " OnClickGold");
                Assert.True(wheel.GoldTurntable.activeSelf);
                // The balance is read before the gold spin, so the later check isolates what
                // closing pays.
                long coins = Player(run).Coins;
                run.Input("click " + path + " OnClickSpinGold");
                run.RunUntil(() => wheel.HasSpinGold.activeSelf, 30);
                // The multiplier is read again after the gold spin, and the close is checked
                // against that value.
                long m = long.Parse(Db.m_SettingDB.SpinTurntable_m);
                run.Input("click " + path + " OnClickClose");
                run.RunUntil(CanSpin, 20);
                Assert.Equal(coins + 1600 * m, Player(run).Coins);
                Assert.Empty(Engine.Exceptions);
            }
        }

        [Fact]
        public void TwoScatterSelect_TwoScattersOpenThePickAndOnlyAPickedScatterStartsTheFreeSpins()
        {
            using (GameRun run = GameTests.EnterGame("sbscatter"))
            {
                // Spins repeat until a pick reveals the scatter. Each earlier pick must leave 0
                // free spins.
                bool scatter = false;
                while (!scatter)
                {
                    // The two 10s on cells 0 and 6 open the two-scatter pick.
                    string pick = SpinTo(run, "10,2,3,4,1,5,10,1,2,3,4,5,6,1,2", "TwoScatterSelect");
                    // The first prepared icon is the one the tapped box shows; "13" is the scatter
                    // case.
                    string first = Db.m_slotsDB.ScatterSelectIcon[0];
                    scatter = first == "13";
                    run.Input("wait 3");   // the boxes open after the pick's start
                    run.Input("click " + pick + " ClickIcon3");
                    // Tapping the third box puts the first prepared icon into IconSprite[2].
                    Assert.Equal(first, GameObject.Find(pick).GetComponent<TwoScatterSelect_pre>().IconSprite[2].spriteName);
                    run.RunUntil(() => GameObject.Find(pick) == null, 10);
                    // Only the no-scatter branch waits for CanSpin, because after a scatter the
                    // free spins start instead.
                    if (!scatter) run.RunUntil(CanSpin, 20);
                    // A scatter pick grants 5 free spins, and any other pick grants 0.
                    Assert.Equal(scatter ? 5 : 0, Db.m_slotsDB.V_FreeSpinNum);
                }
                Assert.True(Player(run).Spins > 1);   // a pick without the scatter came first
                // The free-spin start pop-up follows the scatter pick.
                run.RunUntil(() => GameObject.Find("Camera/alertCamera/FreeSpinStart") != null, 30);
                Assert.Empty(Engine.Exceptions);
            }
        }

        [Fact]
        public void FreeBet_EachNinePlaysTheBetOnceMoreAndItsPopupShowsTheMultipliedWin()
        {
            using (GameRun run = GameTests.EnterGame("sbfreebet"))
            {
                string free = SpinTo(run, "5,6,6,4,6,6,5,6,6,3,2,1,2,9,1", "FreeBet");
                Assert.Contains(free + "/FreeBetNum: \"X2\"", run.Screen());
                Assert.Contains(free + "/WinNum: \"3,200\"", run.Screen());
                run.Input("click " + free + " OnClickClose");
                run.RunUntil(CanSpin, 20);
                // 100,000 − 900 + 3,200 = 102,300. The replayed bet is not charged again, and the
                // pop-up's win is the amount paid.
                Assert.Equal(100000 - 900 + 3200, Player(run).Coins);
                // The level's current points must equal the balance.
                Assert.Equal(Player(run).Coins, Db.m_LvDB.V_GetNowPoint);
                Assert.Empty(Engine.Exceptions);
            }
        }

        [Fact]
        public void FreeBet_WithoutAWinShowsNoPopup()
        {
            using (GameRun run = GameTests.EnterGame("sbfreebet"))
            {
                Spin(run, "1,2,3,4,5,6,1,2,3,4,5,6,1,9,3", true, 30);
                // The 9 still sets V_FreeBet to 2, but with nothing won no pop-up opens and only
                // the 900 bet is taken.
                Assert.Equal(2, Db.m_slotsDB.V_FreeBet);
                Assert.Null(GameObject.Find(Alert("FreeBet")));
                Assert.Equal(100000 - 900, Player(run).Coins);
                Assert.Empty(Engine.Exceptions);
            }
        }

        [Fact]
        public void SpinBonus_ThreeSeventeensPayTheirBonusCountedInByItsPopup()
        {
            using (GameRun run = GameTests.EnterGame("sbbonus"))
            {
                string bonus = SpinTo(run, "17,1,2,3,17,4,1,2,17,4,5,6,1,2,3", "SpinBonus");
                // The 5,400 is already in Coins before Collect is clicked; the pop-up only counts
                // it in.
                Assert.Contains(bonus + "/BonusNum: \"5,400\"", run.Screen());
                Assert.Equal(100000 - 900 + 5400, Player(run).Coins);
                run.Input("click " + bonus + " OnClickCollect");
                run.RunUntil(CanSpin, 20);
                // The gold label shows 100,000 − 900 + 5,400 = 104,500 after the pop-up closes.
                run.RunUntil(() => run.Screen().Contains("GoldNum: \"$104,500\""), 10);
                Assert.Empty(Engine.Exceptions);
            }
        }

        [Fact]
        public void SpinBonusNew_FourSeventeensShowTheirCountInTheNewerPopup()
        {
            using (GameRun run = GameTests.EnterGame("sbbonus"))
            {
                // A fourth 17, on cell 13, opens the newer pop-up instead of SpinBonus.
                string bonus = SpinTo(run, "17,1,2,3,17,4,1,2,17,4,5,6,1,17,3", "SpinBonusNew");
                // 5,400 for three and 7,200 for four both work out to 1,800 per 17 at this bet.
                Assert.Contains(bonus + "/BonusNum: \"7,200\"", run.Screen());
                Assert.Contains(bonus + "/CountNum: \"4\"", run.Screen());
                run.Input("click " + bonus + " OnClickCollect");
                run.RunUntil(CanSpin, 20);
                Assert.Equal(100000 - 900 + 7200, Player(run).Coins);
                Assert.Empty(Engine.Exceptions);
            }
        }

        [Fact]
        public void DailyBar_ThreeSpinsFillItAndItsPopupPaysTheBonusThenSpinsOn()
        {
            using (GameRun run = GameTests.EnterGame("sbdaily"))
            {
                Spin(run, Lose, true, 30);
                Spin(run, Lose, true, 30);
                // The third losing spin fills the bar and opens its pop-up.
                string daily = SpinTo(run, Lose, "DailyBarBonus");
                // The test waits for the bar's bonus label to reach its final "$5,000".
                run.RunUntil(() => run.Screen().Contains(daily + "/TimeBarT: \"$5,000\""), 5);
                run.Input("click " + daily + " OnClickClose");
                run.RunUntil(CanSpin, 20);
                // Closing pays the bar and resets its stored total to 0.
                Assert.Equal(0, Db.m_slotsDB.V_DailyBarBonusAll);
                // 100,000 − 3 × 900 + 5,000 = 102,300, which is then also awaited on the gold
                // label.
                Assert.Equal(100000 - 3 * 900 + 5000, Player(run).Coins);
                run.RunUntil(() => run.Screen().Contains("GoldNum: \"$102,300\""), 10);
                Assert.Empty(Engine.Exceptions);
            }
        }
    }
}
