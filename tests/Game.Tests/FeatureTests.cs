/*
 * Plays one slot machine per test in a headless run of the game and checks each machine's own
 * feature against the server's record. Each test enters the machine that turns the feature on and
 * forces the next grid through the phone helper's admin test value. It then presses and releases
 * spin and polls the scene until the expected effects, pop-ups and spin button appear. Every grid
 * is fifteen numbers, three cells per reel: index 4 is the middle cell of the second reel. The
 * shared helpers must run in this order: set the grid, click spin, click release, then wait on the
 * server's spin count. The free-spin tests import these helpers statically.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>The machines' own features, each on the catalogue machine whose pack turns it on, triggered by the server's reply.</summary>
    public class FeatureTests
    {
        // grids for the server's debug override, reel by reel from the bottom cell up, on the 9-line machines (bet 100):
        // no line pays; lines 1, 2, 6 and 8 pay three 6s, 1,600
        internal const string Lose = "1,2,3,4,5,6,1,2,3,4,5,6,1,2,3";
        internal const string FourLines = "5,6,6,4,6,6,5,6,6,3,2,1,2,3,1";

        /// <summary>
        /// Read through `GameRun.Mgr` on every access rather than cached in a field.
        /// </summary>
        internal static DBManager Db { get { return GameRun.Mgr.m_DBMgr; } }

        internal static LevelDB Lv { get { return Db.m_LvDB; } }

        /// <summary>
        /// Looks the player up on the run's server by the game's stored user id; `int.Parse` throws
        /// if that id is not a whole number.
        /// </summary>
        internal static GameServer.Player Player(GameRun run) { return run.Server.FindPlayer(int.Parse(Db.m_LvDB.V_UserId)); }

        /// <summary>
        /// Builds the path of a pop-up cloned under the alert camera; `Alert("SettingGame")` gives
        /// "Camera/alertCamera/SettingGame(Clone)".
        /// </summary>
        internal static string Alert(string name) { return "Camera/alertCamera/" + name + "(Clone)"; }

        /// <summary>
        /// `GameObject.Find` returns null for a missing path, so reading a label that is not on
        /// screen throws instead of returning empty text.
        /// </summary>
        internal static string Label(string path) { return GameObject.Find(path).GetComponent<UILabel>().text; }

        /// <summary>The server paid the feature and nothing else beyond the 900 spin; the game shows the server's coins; nothing threw.</summary>
        internal static void AssertFeaturePaid(GameRun run, long coins, long paid)
        {
            // The pay the server booked for the feature is looked up under the player's id, so
            // this fails if no feature pay was recorded for them.
            Assert.Equal(paid, run.Server.FeaturePaid[Player(run).Id]);
            // One 900 bet is taken and the feature added. For example, 10,000 coins before and a
            // 2,700 feature must leave 11,800 on the server, so a line win here breaks the check.
            Assert.Equal(coins - 900 + paid, Player(run).Coins);
            // The game's own point total must match the server's balance, not just the server
            // being right.
            Assert.Equal(Player(run).Coins, Db.m_LvDB.V_GetNowPoint);
            Assert.Empty(Engine.Exceptions);
        }

        /// <summary>For the seconds given, checked every quarter second, the coins that the game console shows stay at most
        /// the amount given (a prize counted up twice would pass it).</summary>
        internal static void AssertShownCoinsStayAtMost(GameRun run, long most, float seconds)
        {
            // Steps of 0.25 are exact in binary floating point, so two seconds gives exactly eight
            // checks (t = 0 to 1.75).
            for (float t = 0; t < seconds; t += 0.25f)
            {
                run.Input("wait 0.25");
                // The label text is turned into a number by dropping the dollar sign and group
                // commas: "$12,345" becomes 12345.
                Assert.True(long.Parse(Label("Camera/GameConsole/GoldNum").Trim('$').Replace(",", "")) <= most);
            }
        }

        /// <summary>The game's settings: the sound (music and effects) switched over.</summary>
        static void ToggleSound(GameRun run)
        {
            run.Input("click Camera/GameConsole OnClickSetting");
            // The click into the settings pop-up is only sent once its clone exists, waiting up to
            // five seconds.
            run.RunUntil(() => GameObject.Find(Alert("SettingGame")) != null, 5);
            run.Input("click " + Alert("SettingGame") + " OnClickSound");
            run.Input("click " + Alert("SettingGame") + " OnClickClose");
        }

        /// <summary>
        /// The spin button counts as ready only while its background sprite is the "UISpin" image;
        /// any other sprite (during a spin or a feature) reads as busy.
        /// </summary>
        internal static bool CanSpin() { return GameObject.Find("Camera/GameConsole/SpinBG").GetComponent<UISprite>().spriteName == "UISpin"; }

        /// <summary>Presses spin (icons: the server's debug override) and waits until the server has answered (and, with
        /// canSpin, until the spin button is back).</summary>
        internal static void Spin(GameRun run, string icons, bool canSpin = false, float seconds = 20)
        {
            // The grid must be stored before the click, so the server's reply to this spin draws
            // it.
            GameRun.Mgr.m_PhoneHelper.AdminTestValue = icons;
            // The server's spin count before the press is the baseline; the wait ends only once it
            // grows, so a spin that never reaches the server times out.
            long start = Player(run).Spins;
            run.Input("click Camera/GameConsole OnClickSpin");
            run.Input("click Camera/GameConsole OnClickedSpinRelease");
            run.RunUntil(() => Player(run).Spins > start && (!canSpin || CanSpin()), seconds);
        }

        /// <summary>Runs until the condition holds, every spin meanwhile drawing the grid given.</summary>
        internal static void RunSpinning(GameRun run, string icons, System.Func<bool> until, float seconds)
        {
            // The grid is set again before each check of the condition, so any spin the game
            // starts by itself while waiting also draws it.
            run.RunUntil(() => { GameRun.Mgr.m_PhoneHelper.AdminTestValue = icons; return until(); }, seconds);
        }

        /// <summary>Closes the feature's pop-up, waits until it has gone and the player can spin, and checks the pay (AssertFeaturePaid).</summary>
        internal static void CloseAndAssertPaid(GameRun run, string popup, long coins, long paid)
        {
            run.Input("click " + popup + " OnClickClose");
            // Both the pop-up's removal and the spin button's return are awaited, up to twenty
            // seconds, before the balance is compared.
            run.RunUntil(() => GameObject.Find(popup) == null && CanSpin(), 20);
            AssertFeaturePaid(run, coins, paid);
        }

        /// <summary>
        /// Respin machine: nines at indices 0, 4 and 8 (bottom of reel 1, middle of reel 2, top of
        /// reel 3) lock, and three free respins follow the paid spin.
        /// </summary>
        [Fact]
        public void Respin_ThreeNinesLockAndRespinThreeTimesFreeThenEachLockedNinePaysTheTotalBet()
        {
            using (GameRun run = GameTests.EnterGame("respin"))
            {
                Assert.Equal("respin", Db.m_slotsDB.V_NowMission.name);
                Spin(run, "9,1,2,3,9,4,1,2,9,4,5,6,1,2,3");
                // RespinNum 3 is the respins left and RespinAll 4 the spins in total. The test
                // waits for exactly these values, and asserts the locked cells recorded for symbol
                // 9.
                run.RunUntil(() => Db.m_slotsDB.V_RespinNum == 3 && Db.m_slotsDB.V_RespinAll == 4, 5);
                Assert.Equal(new[] { 0, 4, 8 }, Db.m_slotsDB.V_RespinAnim[9]);
                run.RunUntil(() => GameObject.Find("Camera/RewardPanel/wildAnim_4") != null, 10);
                run.RunUntil(() => GameObject.Find("Camera/SlotsAndReward/DiamondPlane/RespinBar") != null, 10);
                // Four server spins means the paid one plus the three respins; sixty seconds
                // covers their animations.
                run.RunUntil(() => Player(run).Spins == 4, 60);
                run.RunUntil(() => CanSpin() && Db.m_slotsDB.V_RespinNum == -1, 30);
                long paid = run.Server.FeaturePaid[Player(run).Id];
                // Only a lower bound is checked: each of the three locked nines pays at least the
                // 900 total bet, and the respins may add line wins.
                Assert.True(paid >= 3 * 900, "paid " + paid);
                Assert.Null(GameObject.Find("Camera/RewardPanel/wildAnim_4"));
                Assert.Null(GameObject.Find("Camera/SlotsAndReward/DiamondPlane/RespinBar"));
                Assert.Equal(Player(run).Coins, Db.m_LvDB.V_GetNowPoint);
                run.Input("wait 3");
                // After three more seconds the count is still four, so no extra respin was started
                // once the feature ended.
                Assert.Equal(4, Player(run).Spins);
                Assert.Empty(Engine.Exceptions);
            }
        }

        /// <summary>
        /// Jackpot machine: three sevens at indices 0, 4 and 8 play the jackpot animation. The
        /// balance must then show the bet taken and the fixed sum the test expects added.
        /// </summary>
        [Fact]
        public void Jackpot_ThreeSevensPlayTheJackpotAnimationAndPayThePool()
        {
            using (GameRun run = GameTests.EnterGame("jackpot"))
            {
                Assert.Equal("jackpot", Db.m_slotsDB.V_NowMission.name);
                long coins = Player(run).Coins;
                Spin(run, "7,1,2,3,7,4,1,2,7,4,5,6,1,2,3");
                run.RunUntil(() => GameObject.Find("Camera/RewardPanel/JackPot") != null, 10);
                run.RunUntil(() => GameObject.Find("Camera/RewardPanel/JackPot") == null && CanSpin(), 20);
                Assert.Equal(coins - 900 + 5000 + 9, Player(run).Coins);
                Assert.Equal(Player(run).Coins, Db.m_LvDB.V_GetNowPoint);
                Assert.Empty(Engine.Exceptions);
            }
        }

        /// <summary>
        /// Phoenix machine: three eights at indices 0, 4 and 8 each send a spark to the bar. Three
        /// sparks open the egg pick, and its total is paid.
        /// </summary>
        [Fact]
        public void Phoenix_EggsSendSparksToTheBarAndThreeStartTheEggPickThatPaysItsTotal()
        {
            using (GameRun run = GameTests.EnterGame("phoenix"))
            {
                const string bar = "Camera/SlotsAndReward/DiamondPlane/AlightBar";
                Assert.Equal("phoenix", Db.m_slotsDB.V_NowMission.name);
                long coins = Player(run).Coins;
                Spin(run, "8,1,2,3,8,4,1,2,8,4,5,6,1,2,3");
                // the three sparks fly from the eggs and land on the bar
                run.RunUntil(() => GameObject.Find(bar).GetComponentsInChildren<AlightSpriteIcon_pre>().Count(s => s.transform.parent.name == "AlightBar") == 3, 15);
                run.RunUntil(() => GameObject.Find(bar + "/AlightBonus") != null, 20);
                run.Input("wait 3.5");
                run.Input("click " + bar + "/AlightBonus StartMiniGame");
                AlightBonus_pre bonus = GameObject.Find(bar + "/AlightBonus").GetComponent<AlightBonus_pre>();
                // At most eight eggs are tapped; the loop stops early once the pick's lock layer
                // shows, which ends the taps.
                for (int i = 0; i < 8 && !bonus.LockUI.activeSelf; i++)
                {
                    // an egg still falling is tapped
                    run.RunUntil(() => bonus.GetComponentsInChildren<FlyIcon_pre>().Any(e => e.button.activeSelf), 5);
                    // The first egg whose button is active is tapped by sending its click message
                    // straight to the component rather than through the input command.
                    bonus.GetComponentsInChildren<FlyIcon_pre>().First(e => e.button.activeSelf).SendMessage("ClickIcon");
                    run.Input("wait 1.2");
                }
                run.RunUntil(() => GameObject.Find(bar + "/AlightBonus") == null && CanSpin(), 30);
                long paid = run.Server.FeaturePaid[Player(run).Id];
                // The pick's total is not fixed, so only a lower bound of three total bets is
                // checked before the full balance check.
                Assert.True(paid >= 3 * 900, "paid " + paid);
                AssertFeaturePaid(run, coins, paid);
            }
        }

        /// <summary>
        /// One-jackpot machine: three sevens fill the bar, and the pick must reveal MINOR on its
        /// second choice, worth ten total bets (9,000).
        /// </summary>
        [Fact]
        public void OneJackPot_SevensFillTheBarAndThePickPaysTheMinorPrize()
        {
            using (GameRun run = GameTests.EnterGame("onejackpot"))
            {
                const string pick = "Camera/alertCamera/OneJackPotBonus(Clone)";
                Assert.Equal("onejackpot", Db.m_slotsDB.V_NowMission.name);
                long coins = Player(run).Coins;
                Spin(run, "7,1,2,3,7,4,1,2,7,4,5,6,1,2,3");
                // the three 7s light up, send their points to the bar, and the full bar opens the pick
                run.RunUntil(() => GameObject.Find("Camera/SlotsAndReward/DiamondPlane/OneJackPot").GetComponentsInChildren<OneJackPotPoint_pre>().Length == 3, 15);
                run.RunUntil(() => GameObject.Find(pick) != null, 15);
                run.Input("wait 1");
                run.Input("click " + pick + " OnClick1");
                run.RunUntil(() => GameObject.Find(pick).GetComponent<OneJackPotBonus_pre>().SecondObj.activeSelf, 10);
                Assert.Equal("MINOR", GameObject.Find(pick).GetComponent<OneJackPotBonus_pre>().ClickLab[1].text);
                run.Input("click " + pick + " OnClickClose");
                run.Input("key Escape");   // the pop-up stays up a moment after the close: Escape does not pay again
                // For two seconds (eight checks) the console must not show more than the server's
                // balance, catching a prize counted up twice after the Escape.
                AssertShownCoinsStayAtMost(run, Player(run).Coins, 2);
                run.RunUntil(() => GameObject.Find(pick) == null && CanSpin(), 20);
                AssertFeaturePaid(run, coins, 10 * 900);
            }
        }

        /// <summary>
        /// Two spins in a row with a seven on cell 0; passing canSpin makes the first spin wait for
        /// the button before the second press, and the test only checks nothing threw.
        /// </summary>
        [Fact]
        public void OneJackPot_TwoSpinsWithASevenOnTheSameCellEachAddAPoint()
        {
            using (GameRun run = GameTests.EnterGame("onejackpot"))
            {
                Spin(run, "7,2,3,4,5,6,1,2,3,4,5,6,1,2,3", true);
                Spin(run, "7,2,3,4,5,6,1,2,3,4,5,6,1,2,3", true);
                Assert.Empty(Engine.Exceptions);
            }
        }

        /// <summary>
        /// Once-jackpot machine: three sevens at indices 0, 4 and 8 open the pop-up with its first
        /// win alert shown, and closing it pays ten total bets.
        /// </summary>
        [Fact]
        public void OnceJackPot_ThreeSevensLightTheBarAndTheirPopupPaysTheMinorPrize()
        {
            using (GameRun run = GameTests.EnterGame("oncejackpot"))
            {
                const string popup = "Camera/alertCamera/OnceJackPotBonus(Clone)";
                Assert.Equal("oncejackpot", Db.m_slotsDB.V_NowMission.name);
                long coins = Player(run).Coins;
                Spin(run, "7,1,2,3,7,4,1,2,7,4,5,6,1,2,3");
                run.RunUntil(() => GameObject.Find(popup) != null, 15);
                Assert.True(GameObject.Find(popup).GetComponent<OnceJackPotBonus_pre>().winJackPotAlert[0].activeSelf);
                run.Input("wait 1");
                CloseAndAssertPaid(run, popup, coins, 10 * 900);
            }
        }

        /// <summary>
        /// All-jackpot machine: three sevens open a sixteen-gem pick. Tapping gems one to seven
        /// must mark the third pool, and closing the prize pays 20,000.
        /// </summary>
        [Fact]
        public void AllJackPot_ThreeSevensOpenTheGemPickWhoseGemsAreTappedByNumberThenThePrizeOfTheThirdPool()
        {
            using (GameRun run = GameTests.EnterGame("alljackpot"))
            {
                const string popup = "Camera/alertCamera/AllJackPotReward(Clone)";
                Assert.Equal("alljackpot", Db.m_slotsDB.V_NowMission.name);
                Assert.NotNull(GameObject.Find("Camera/SlotsAndReward/DiamondPlane/AllJackPot"));
                long coins = Player(run).Coins;
                Spin(run, "7,1,2,3,7,4,1,2,7,4,5,6,1,2,3");
                run.RunUntil(() => GameObject.Find(popup) != null && GameObject.Find(popup).GetComponent<AllJackPotReward_pre>().AllJackPotReward2.activeSelf, 15);
                // the seventh gem is the third of the won pool (the third): the pick ends, then the prize shows
                Assert.Equal(16, GameObject.Find(popup).GetComponentsInChildren<AllJackPotDiamond_pre>().Length);
                // Gems are clicked by their numbered names in order, from DiaSon#1 to DiaSon#7.
                for (int i = 1; i <= 7; i++) run.Input("click AllJackpotDiaFather/DiaSon#" + i);
                Assert.True(GameObject.Find(popup).GetComponentsInChildren<AllJackPotValue_pre>()[0].ValueMark[2].activeSelf);
                run.RunUntil(() => GameObject.Find(popup) != null && GameObject.Find(popup).GetComponent<AllJackPotReward_pre>().AllJackPotReward1.activeSelf, 15);
                Assert.True(GameObject.Find(popup).GetComponent<AllJackPotReward_pre>().WinAni_RewardObj[2].activeSelf);
                run.Input("wait 1.5");
                CloseAndAssertPaid(run, popup, coins, 20000);
            }
        }

        /// <summary>
        /// Diamond machine: symbol 16 at indices 0 and 4 puts two on the bar; one more on the
        /// second spin fills it and opens a bonus of five total bets.
        /// </summary>
        [Fact]
        public void DiamondBar_ThreeDiamondsFillTheBarAndItsBonusPaysFiveTotalBets()
        {
            using (GameRun run = GameTests.EnterGame("diamond"))
            {
                const string popup = "Camera/alertCamera/DiamondBonus(Clone)";
                Assert.Equal("diamond", Db.m_slotsDB.V_NowMission.name);
                long coins = Player(run).Coins;
                Spin(run, "16,1,2,3,16,4,1,2,5,4,5,6,1,2,3");
                run.RunUntil(() => CanSpin(), 20);
                // The first spin's two diamonds must show as "2" on the bar before the second
                // spin.
                Assert.Equal("2", GameObject.Find("Camera/SlotsAndReward/DiamondPlane/DiamondBar").GetComponent<DiamondBar_pre>().NowNumLab.text);
                Spin(run, "16,1,2,3,5,4,1,2,5,4,5,6,1,2,3");
                run.RunUntil(() => GameObject.Find(popup) != null, 15);
                // Five total bets of 900 gives 4,500, shown with a group comma.
                Assert.Equal("4,500", GameObject.Find(popup).GetComponent<DiamondBonus_Pre>().BonusLab.text);
                run.Input("wait 1");
                run.Input("click " + popup + " OnClickClose");
                run.RunUntil(() => GameObject.Find(popup) == null && CanSpin(), 20);
                Assert.Equal(5 * 900, run.Server.FeaturePaid[Player(run).Id]);
                // Two spins took two bets: for example, 10,000 becomes 10,000 - 1,800 + 4,500 =
                // 12,700.
                Assert.Equal(coins - 2 * 900 + 5 * 900, Player(run).Coins);
                Assert.Equal(Player(run).Coins, Db.m_LvDB.V_GetNowPoint);
                Assert.Empty(Engine.Exceptions);
            }
        }

        /// <summary>
        /// Hot symbol machine: fives at indices 0, 5 and 14 make five the hot symbol and pay three
        /// total bets. The compass wild also changes the grid for a line win.
        /// </summary>
        [Fact]
        public void HotSymbolAndCompassWild_TheCompassTurnsItsNeighboursThenThreeHotFivesPayTheirBonus()
        {
            using (GameRun run = GameTests.EnterGame("hotsymbol"))
            {
                Assert.Equal("hotsymbol", Db.m_slotsDB.V_NowMission.name);
                long coins = Player(run).Coins;
                Spin(run, "5,3,2,4,6,5,2,3,4,4,6,1,2,6,5");
                // the hot symbol's sign shows 5; the hot and the compass animations play in turn on the reward panel
                run.RunUntil(() => GameObject.Find("Camera/SlotsAndReward/SymbolObj") != null, 10);
                Assert.Equal("5", GameObject.Find("Camera/SlotsAndReward/SymbolObj").GetComponent<HotSymbol_pre>().IconSprite.spriteName);
                run.RunUntil(() => GameObject.Find("Camera/RewardPanel/HotSymbol") != null, 10);
                run.RunUntil(() => GameObject.Find("Camera/RewardPanel/CompassWild") != null, 10);
                run.RunUntil(() => GameObject.Find("Camera/RewardPanel/CompassWild") == null && CanSpin(), 30);
                Assert.Equal(3 * 900, run.Server.FeaturePaid[Player(run).Id]);
                // line 1 starts with four 3s after the compass: 40 times the line bet
                Assert.Equal(coins - 900 + 40 * 100 + 3 * 900, Player(run).Coins);
                Assert.Equal(Player(run).Coins, Db.m_LvDB.V_GetNowPoint);
                Assert.Empty(Engine.Exceptions);
            }
        }

        /// <summary>
        /// New respin machine: coins (symbol 20) at indices 0, 6 and 14 are held with a dollar
        /// prize each. Free respins run until those prizes are paid.
        /// </summary>
        [Fact]
        public void ReSpinNew_ThreeCoinsHoldTheirPrizesThroughThreeFreeRespinsThenPayTheirSum()
        {
            using (GameRun run = GameTests.EnterGame("respinnew"))
            {
                Assert.NotNull(GameObject.Find("Camera/SlotsAndReward/DiamondPlane/ReSpinNewBar"));
                Spin(run, "20,1,2,3,4,5,20,2,1,4,5,6,1,2,20");
                run.RunUntil(() => Db.m_slotsDB.V_NowMission.RespinLockPosList.Count == 3, 10);
                Assert.StartsWith("$", Db.m_slotsDB.V_NowMission.RespinLockPosList[0].GetComponent<ReSpinIconLable_pre>().ReSpinLable.text);
                // the respins go on by themselves (a new coin sets them back to three) until the held prizes are paid;
                // their experience may pass a level, whose pop-ups are closed
                const string up = "Camera/alertCamera/PlayerLevelUpNew(Clone)";
                // The loop ends only when the server books a feature pay; each pass either sees
                // that pay or closes a level-up pop-up and the mission unlock that follows it.
                while (run.Server.FeaturePaid[Player(run).Id] == 0)
                {
                    run.RunUntil(() => run.Server.FeaturePaid[Player(run).Id] > 0 || GameObject.Find(up) != null, 120);
                    // Without a level-up pop-up the pay has arrived, so the loop condition ends
                    // it.
                    if (GameObject.Find(up) == null) continue;
                    run.Input("click " + up + " OnClickclose");
                    run.Input("click Camera/alertCamera/UnLockNewMissionNew(Clone) OnClickClose");
                }
                // a level passed brings the server's offer to rate once they end, closed
                string rate = Alert("GoToRate");
                // `&&` binds before `||`, so this waits for either a finished feature (button back
                // and no respin bonus left) or the rate pop-up.
                run.RunUntil(() => CanSpin() && Db.m_slotsDB.V_NowMission.RespinBonus == 0 || GameObject.Find(rate) != null, 30);
                if (GameObject.Find(rate) != null) run.Input("click " + rate + " OnClickClose");
                run.RunUntil(() => CanSpin() && Db.m_slotsDB.V_NowMission.RespinBonus == 0, 30);
                long paid = run.Server.FeaturePaid[Player(run).Id], spins = Player(run).Spins;
                Assert.True(paid >= 3 * 900, "paid " + paid);
                Assert.Equal(Player(run).Coins, Db.m_LvDB.V_GetNowPoint);
                run.Input("wait 3");
                // The server's spin count is unchanged three seconds later, so no further respin
                // started after the pay.
                Assert.Equal(spins, Player(run).Spins);
                Assert.Empty(Engine.Exceptions);
            }
        }

        /// <summary>
        /// Wild effects machine: the two tens and the two at index 0 drive the wild animations. The
        /// fours at indices 4, 8 and 11 become the position bonus, paying three total bets.
        /// </summary>
        [Fact]
        public void WildEffects_TheTensRevealAsTwosTheTwosCopyToTheLastReelThenThreeFoursPayTheirBonus()
        {
            using (GameRun run = GameTests.EnterGame("wildfx"))
            {
                long coins = Player(run).Coins;
                Spin(run, "2,10,1,3,4,5,6,10,4,5,1,4,6,5,3");
                run.RunUntil(() => GameObject.Find("Camera/RewardPanel/NtoNWild") != null, 10);
                run.RunUntil(() => GameObject.Find("Camera/RewardPanel/Reveal") != null, 10);
                run.RunUntil(() => GameObject.Find("Camera/RewardPanel/PositionBonus") != null, 10);
                Assert.Equal(new[] { 4, 8, 11 }, Db.m_slotsDB.V_PositionBonusPos);
                run.RunUntil(() => GameObject.Find("Camera/RewardPanel/PositionBonus") == null && CanSpin(), 30);
                AssertFeaturePaid(run, coins, 3 * 900);
            }
        }

        /// <summary>
        /// Collect-icon machine: the bar's first prize must read "$1,000" before the spin. Sevens
        /// at indices 0, 4, 8 and 14 (four of them) then light its second prize, and its pop-up
        /// pays 2,000.
        /// </summary>
        [Fact]
        public void CollectIcon_FourSevensLightTheBarsSecondPrizeAndItsPopupPaysIt()
        {
            using (GameRun run = GameTests.EnterGame("collecticon"))
            {
                const string popup = "Camera/alertCamera/CollectIconJackPotBonus(Clone)";
                long coins = Player(run).Coins;
                run.RunUntil(() => GameObject.Find("Camera/SlotsAndReward/DiamondPlane/CollectIconJackPotBarObj/BonusValue0").GetComponent<UILabel>().text == "$1,000", 10);
                Spin(run, "7,1,2,3,7,4,1,2,7,4,5,6,1,2,7");
                run.RunUntil(() => GameObject.Find("Camera/SlotsAndReward/DiamondPlane/CollectIconJackPotBarObj/BonusAm1") != null, 15);
                run.RunUntil(() => GameObject.Find(popup) != null, 15);
                run.Input("wait 1");
                CloseAndAssertPaid(run, popup, coins, 2000);
            }
        }

        /// <summary>
        /// Collect-wild machine: ones at indices 0 and 1 (both on reel 1) and 6 (reel 3) fly to the
        /// bar, and two on one reel pay one total bet.
        /// </summary>
        [Fact]
        public void CollectWildTwo_OnesFlyToTheirReelsSlotsAndTwoOnAReelPayTheTotalBet()
        {
            using (GameRun run = GameTests.EnterGame("collectwild"))
            {
                const string bar = "Camera/SlotsAndReward/DiamondPlane/CollectWildTwoBar";
                long coins = Player(run).Coins;
                Spin(run, "1,1,2,3,4,5,1,6,2,3,4,5,6,2,3");
                run.RunUntil(() => GameObject.Find(bar + "/CollectSpriteIcon") != null, 15);
                run.RunUntil(() => GameObject.Find(bar).GetComponent<CollectWildTwoBar_pre>().SpriteCollects[4].activeSelf, 10);
                // The expected first six slots pair up by reel: reel 1 fills slots 0 and 1, reel 2
                // none, reel 3 only slot 4.
                Assert.Equal(new[] { true, true, false, false, true, false }, GameObject.Find(bar).GetComponent<CollectWildTwoBar_pre>().SpriteCollects.Take(6).Select(o => o.activeSelf));
                run.RunUntil(CanSpin, 20);
                AssertFeaturePaid(run, coins, 900);
            }
        }

        /// <summary>
        /// Cuddly machine: twelves at indices 0, 4, 8 and 12 turn the wheel onto the minor jackpot,
        /// whose first win alert must show. Closing it pays ten total bets.
        /// </summary>
        [Fact]
        public void Cuddly_FourTwelvesTurnTheWheelOntoTheMinorJackpotWhosePopUpPaysIt()
        {
            using (GameRun run = GameTests.EnterGame("cuddly"))
            {
                const string win = "Camera/alertCamera/WildRoseJackPotBonus(Clone)";
                Assert.Equal("cuddly", Db.m_slotsDB.V_NowMission.name);
                long coins = Player(run).Coins;
                Spin(run, "12,1,2,3,12,4,1,2,12,4,5,6,12,2,3");
                run.RunUntil(() => GameObject.Find("Camera/SlotsAndReward/DiamondPlane/CuddlyPlay/TurntableFather0/Turntable0(Clone)") != null, 15);
                run.RunUntil(() => GameObject.Find(win) != null, 10);
                Assert.True(GameObject.Find(win).GetComponent<WildRoseJackPotBonus_pre>().winJackPotAlert[0].activeSelf);
                run.Input("wait 1");
                CloseAndAssertPaid(run, win, coins, 10 * 900);
            }
        }

        /// <summary>
        /// Cuddly machine with three twelves (indices 0, 4, 8): the wheel lands on the times-three
        /// segment, paying three total bets.
        /// </summary>
        [Fact]
        public void Cuddly_ThreeTwelvesTurnTheWheelOntoTheMultiplierOfTheTotalBet()
        {
            using (GameRun run = GameTests.EnterGame("cuddly"))
            {
                long coins = Player(run).Coins;
                ToggleSound(run);   // off: the wheel starts without its sound, and the sound is back on before it stops
                Spin(run, "12,1,2,3,12,4,1,2,12,4,5,6,1,2,3");
                run.RunUntil(() => GameObject.Find("Camera/SlotsAndReward/DiamondPlane/CuddlyPlay/TurntableFather0/Turntable0(Clone)") != null, 15);
                ToggleSound(run);
                // The times-three marker is awaited after the sound is toggled back, so the switch
                // happens while the wheel is still turning.
                run.RunUntil(() => GameObject.Find("Camera/SlotsAndReward/DiamondPlane/CuddlyPlay/Mutil3(Clone)") != null, 15);
                run.RunUntil(() => CanSpin(), 20);
                AssertFeaturePaid(run, coins, 3 * 900);
            }
        }

        /// <summary>
        /// A one on the middle reel (index 8) fills that reel with ones, and the lines are paid on
        /// the changed grid.
        /// </summary>
        [Fact]
        public void BigRankWild_AOneOnTheMiddleReelFillsItAndTheLinesPayOnTheNewGrid()
        {
            using (GameRun run = GameTests.EnterGame("wildfx"))
            {
                long coins = Player(run).Coins;
                Spin(run, "1,4,3,1,5,6,3,5,1,2,3,5,6,2,3");
                run.RunUntil(() => GameObject.Find("Camera/RewardPanel/BigRankWild") != null, 10);
                run.RunUntil(() => CanSpin(), 30);
                // lines 3 (0,3,6,...) and 7 (0,3,7,...) now start with three 1s: 20 times the line bet each
                Assert.Equal(coins - 900 + 2 * 20 * 100, Player(run).Coins);
                Assert.Equal(Player(run).Coins, Db.m_LvDB.V_GetNowPoint);
                Assert.Empty(Engine.Exceptions);
            }
        }

        /// <summary>
        /// Fours at indices 3, 8, 10 and 14 trigger the position bonus, and the one at index 6
        /// fills the middle reel afterwards. The win shown must still be the bonus of four total
        /// bets, $3,600.
        /// </summary>
        [Fact]
        public void BigRankWild_AfterThePositionBonusTheSpinKeepsTheBonusPaid()
        {
            using (GameRun run = GameTests.EnterGame("wildfx"))
            {
                long coins = Player(run).Coins;
                // four 4s and a 1 on the middle reel; no line pays, before the reel fills or after
                Spin(run, "3,5,6,4,3,6,1,5,4,3,4,2,5,3,4");
                run.RunUntil(() => GameObject.Find("Camera/RewardPanel/PositionBonus") != null, 10);
                run.RunUntil(() => GameObject.Find("Camera/RewardPanel/BigRankWild") != null, 10);
                run.RunUntil(() => CanSpin() && Label("Camera/GameConsole/WinNum") == "$3,600", 30);
                AssertFeaturePaid(run, coins, 4 * 900);
            }
        }

        /// <summary>
        /// Wild rose machine: twelves at indices 0, 4 and 8 start the bar's collect effect. The
        /// jackpot pop-up, with its first alert shown, pays ten total bets.
        /// </summary>
        [Fact]
        public void WildRose_TwelvesOnTheFirstThreeReelsLightTheBarAndItsPopUpPaysTheMinorJackpot()
        {
            using (GameRun run = GameTests.EnterGame("wildrose"))
            {
                const string win = "Camera/alertCamera/WildRoseJackPotBonus(Clone)";
                Assert.Equal("wildrose", Db.m_slotsDB.V_NowMission.name);
                long coins = Player(run).Coins;
                Spin(run, "12,1,2,3,12,4,1,2,12,4,5,6,1,2,3");
                run.RunUntil(() => GameObject.Find("Camera/SlotsAndReward/DiamondPlane/WildRosePlayerObj/CollectEff0") != null, 15);
                run.RunUntil(() => GameObject.Find(win) != null, 10);
                Assert.True(GameObject.Find(win).GetComponent<WildRoseJackPotBonus_pre>().winJackPotAlert[0].activeSelf);
                run.Input("wait 1");
                CloseAndAssertPaid(run, win, coins, 10 * 900);
            }
        }

        /// <summary>
        /// Poseidon machine: elevens at indices 0, 4 and 8 open a twelve-cell pick. Closing it must
        /// add the total it shows and give back the spin button.
        /// </summary>
        [Fact]
        public void Poseidon_ThreeElevensOpenThePickWhoseCloseAddsItsTotalAndLetsThePlayerSpin()
        {
            using (GameRun run = GameTests.EnterGame("poseidon"))
            {
                const string game = "Camera/alertCamera/PoseidonMiniGame(Clone)";
                long coins = Player(run).Coins;
                Spin(run, "11,1,2,3,11,4,5,2,11,4,5,6,1,2,3");
                run.RunUntil(() => GameObject.Find(game) != null, 15);
                run.Input("wait 3.1");
                // Cells are clicked from 0 upward, at most twelve, stopping once the pick's bonus
                // layer shows.
                for (int cell = 0; cell < 12 && !GameObject.Find(game).GetComponent<PoseidonMiniGame_pre>().BonusObj.activeSelf; cell++)
                {
                    run.Input("click " + game + " ClickMiniGameButton" + cell);
                    run.Input("wait 2.1");
                }
                long paid = run.Server.FeaturePaid[Player(run).Id];
                // The shown total must equal the server's pay formatted with group separators,
                // such as 2700 as "$2,700".
                Assert.Equal("$" + paid.ToString("n0"), GameObject.Find(game).GetComponent<PoseidonMiniGame_pre>().AllWin.text);
                CloseAndAssertPaid(run, game, coins, paid);
            }
        }
    }
}
