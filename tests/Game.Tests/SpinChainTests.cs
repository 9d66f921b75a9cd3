/*
 * Drives whole game runs through what follows a spin: level-ups and their chain of pop-ups, the
 * big-win tiers, free spins and their counter, the start-up pop-ups of special machines, the
 * tutorial, the spin mission and the time bar. Each test enters a machine through
 * GameTests.EnterGame, or builds a GameRun directly, and forces spins with fixed grids through the
 * FeatureTests helpers. It steps game time with RunUntil until a pop-up appears or closes, clicks
 * it by its path, and then checks both the client's state in Db and the server's player record.
 * The coin checks assume 100,000 starting coins and a 900 bet per paid spin, so 99,100 is the
 * balance after one losing spin. Every test ends by asserting that the engine logged no
 * exceptions.
 */
using System.IO;
using System.Net.Http;
using UnityEngine;
using Xunit;
using static Game.Tests.FeatureTests;

namespace Game.Tests
{
    /// <summary>What a spin can lead to: level up, big wins, free spins, the machine's start-up chain.</summary>
    public class SpinChainTests
    {
        [Fact]
        public void LevelUp_ShowsTheNewLevelAndBonusThenTheOpenedMachineThenThePromptToRateThenSpinsOn()
        {
            using (GameRun run = GameTests.EnterGame())
            {
                // Five bets of 900 make 4,500 experience, which stays under level 1's 5,000, so no
                // level-up pop-up can interrupt these spins.
                for (int i = 0; i < 5; i++) Spin(run, Lose, true);
                Spin(run, Lose);   // the sixth bet passes level 1's 5,000 experience
                string up = Alert("PlayerLevelUpNew");
                // The pop-up comes only after the spin settles, so this waits on game time rather
                // than asserting straight after Spin.
                run.RunUntil(() => GameObject.Find(up) != null, 20);
                Assert.Contains(up + "/LvNum2: \"2\"", run.Screen());
                Assert.Contains(up + "/BonusNum2: \"4,000 COINS\"", run.Screen());
                Assert.Contains(up + "/BetNUm2: \"MAX BET 500\"", run.Screen());
                run.Input("click " + up + " OnClickShare");   // the sign-in stand-in refuses: nothing changes
                // Pins the refused share: the sign-in flag stays false and the pop-up is still
                // open, so the close click below is what moves the chain on.
                Assert.False(Db.m_LvDB.V_IsFbLogin);
                Assert.NotNull(GameObject.Find(up));
                run.Input("click " + up + " OnClickclose");
                // Closing the level-up records the machine that this level opens, and that
                // machine's notice follows.
                Assert.Equal("fruits", Db.m_LvDB.V_LvUpOpenMission);
                // the opened machine's notice moves in and closes by itself three seconds later
                Assert.NotNull(GameObject.Find(Alert("UnLockNewMissionNew")));
                run.RunUntil(() => GameObject.Find(Alert("UnLockNewMissionNew")) == null, 5);
                run.RunUntil(() => GameObject.Find(Alert("GoToRate")) != null, 10);   // the server's rate offer with the level
                Assert.Contains(Alert("GoToRate") + "/MoneyLab: \"5,000\"", run.Screen());
                run.Input("click " + Alert("GoToRate") + " OnClickClose");
                run.RunUntil(CanSpin, 20);
                // Worked balance: 100,000 - 6 × 900 + 4,000 level bonus = 98,600. The next check
                // waits for the gold label to count up to that figure, because the label lags the
                // stored coins.
                Assert.Equal(2, Db.m_LvDB.V_Level);
                Assert.Equal(100000 - 6 * 900 + 4000, Player(run).Coins);
                run.RunUntil(() => run.Screen().Contains("GoldNum: \"$98,600\""), 10);
                Assert.Empty(Engine.Exceptions);
            }
        }

        [Fact]
        public void LevelUp_TheOpenedMachinesPlayEntersItWhenItsPackIsOnDisk()
        {
            // Writes the pack into the client's resource folder before any spin, fetched from the
            // run's own server. The level-up's play button can then enter the machine without
            // starting a download.
            using (GameRun run = GameTests.EnterGame())
            {
                // the pack as an earlier download left it
                using (HttpClient http = new HttpClient())
                    File.WriteAllBytes(Path.Combine(Db.V_ResPath, "ms", "fruits.assetbundle"),
                        http.GetByteArrayAsync("http://127.0.0.1:" + run.Server.Port + "/ms/fruits.assetbundle").Result);
                // The same five-then-one spin pattern as the test above: six losing bets that
                // cross into level 2.
                for (int i = 0; i < 6; i++) Spin(run, Lose, i < 5);
                run.RunUntil(() => GameObject.Find(Alert("PlayerLevelUpNew")) != null, 20);
                run.Input("click " + Alert("PlayerLevelUpNew") + " OnClickclose");
                run.Input("click " + Alert("UnLockNewMissionNew") + " OnClickToPlay");
                // Waits for both the scene change and the current machine. The scene can load
                // before m_NowMission is set, and checking only one of them could pass too early.
                run.RunUntil(() => Application.loadedLevelName == "Game" && Db.m_slotsDB.m_NowMission.name == "fruits", 30);
                // The pack index and resource name must follow the entered machine. The name is
                // built as the machine name, an underscore and its IconType.
                Assert.Equal(Db.m_slotsDB.m_NowMission.Index, Db.Packindex);
                Assert.Equal("fruits_" + Db.m_slotsDB.m_NowMission.IconType, Db.PackNameRes);
                run.Input("wait 2");
                // A spin after entering shows that the machine loaded from the on-disk pack can
                // play.
                Spin(run, Lose, true);
                Assert.Empty(Engine.Exceptions);
            }
        }

        [Fact]
        public void BigWin_AtTenTimesTheBetCountsTheWinUpThenSpinsOn()
        {
            using (GameRun run = GameTests.EnterGame())
            {
                // 10,000 on a 900 bet is just over 11 times the bet, past the ten-times line in
                // the test name, so the big-win pop-up and not the small counter is expected.
                Spin(run, "2,1,3,4,1,5,6,1,2,3,1,4,5,6,6");   // line 1: four 1s, 10,000 (11 x the bet)
                string big = Alert("BigWinNew");
                run.RunUntil(() => GameObject.Find(big) != null, 20);
                run.RunUntil(() => run.Screen().Contains(big + "/WinNum: \"$10,000\""), 15);
                // EffShow[0] is the effect the pop-up shows for this win. The five-of-a-kind test
                // expects EffShow[2] for its larger 50,000 win.
                Assert.True(GameObject.Find(big).GetComponent<BigWinNew_pre>().EffShow[0].activeSelf);
                Assert.Contains(big + "/LineBonus: \"10,000\"", run.Screen());
                // Spinning stays blocked while the big win is up.
                Assert.False(CanSpin());
                // Two close clicks: the test relies on the second one to dismiss the pop-up and
                // give the spin button back.
                run.Input("click " + big + " OnClickClose");
                run.Input("click " + big + " OnClickClose");
                run.RunUntil(CanSpin, 10);
                Assert.Null(GameObject.Find(big));
                // Worked balance: 99,100 after the bet + 10,000 won = 109,100.
                Assert.Equal(109100, Player(run).Coins);
                run.RunUntil(() => run.Screen().Contains("GoldNum: \"$109,100\""), 10);
                Assert.Empty(Engine.Exceptions);
            }
        }

        [Fact]
        public void FiveOfAKind_ShowsFiveInARowBeforeTheBigWinsTier()
        {
            using (GameRun run = GameTests.EnterGame())
            {
                Spin(run, "2,1,3,4,1,5,6,1,2,3,1,4,5,1,6");   // line 1: five 1s, 50,000 (55 x the bet)
                run.RunUntil(() => GameObject.Find(Alert("FiveInARow")) != null, 20);
                Assert.Null(GameObject.Find(Alert("BigWinNew")));
                string big = Alert("BigWinNew");
                run.RunUntil(() => GameObject.Find(big) != null, 5);
                // The larger win selects the third effect, EffShow[2], where the 10,000 win showed
                // EffShow[0].
                Assert.True(GameObject.Find(big).GetComponent<BigWinNew_pre>().EffShow[2].activeSelf);
                run.Input("click " + big + " OnClickClose");
                run.Input("click " + big + " OnClickClose");
                run.RunUntil(CanSpin, 10);
                Assert.Empty(Engine.Exceptions);
            }
        }

        [Fact]
        public void SmallWin_FiveToTenTimesTheBetPlaysTheWinCounterOnly()
        {
            using (GameRun run = GameTests.EnterGame())
            {
                // 6,000 on a 900 bet is about 6.7 times, inside the five-to-ten band, so only the
                // win counter's effect plays and no big-win pop-up is made.
                Spin(run, "3,2,3,4,2,5,6,2,1,3,2,4,5,6,6");   // line 1: four 2s, 6,000
                run.RunUntil(() => GameObject.Find("Camera/LineFather/WinNumFather").GetComponent<WinNumFather_pre>().EffObj.activeSelf, 20);
                run.RunUntil(CanSpin, 10);
                Assert.Null(GameObject.Find(Alert("BigWinNew")));
                // Worked balance: 99,100 + 6,000 = 105,100, paid without any pop-up to collect.
                Assert.Equal(99100 + 6000, Player(run).Coins);
                Assert.Empty(Engine.Exceptions);
            }
        }

        const string Scatters = "10,2,3,4,1,5,10,1,2,3,4,5,10,1,2";   // machine "free": three 10s, no line

        /// <summary>Enters "free", spins three scatters and starts the five free spins from their start pop-up.</summary>
        static GameRun StartFreeSpins()
        {
            // Returns the run still open: the caller owns it and disposes it through its using
            // block.
            GameRun run = GameTests.EnterGame("free");
            Spin(run, Scatters);
            run.RunUntil(() => GameObject.Find("Camera/alertCamera/FreeSpinStart") != null, 20);
            Assert.Contains("FreeSpinStart/FreeMoreNum: \"5\"", run.Screen());
            // Both the pop-up label and the stored free-spin count must say 5 before the start
            // click, so a later drop in V_FreeSpinNum can be traced to played spins.
            Assert.Equal(5, Db.m_slotsDB.V_FreeSpinNum);
            run.Input("click Camera/alertCamera/FreeSpinStart OnClickStart");
            return run;
        }

        [Fact]
        public void FreeSpins_ThreeScattersStartFiveThatTakeNoBetAndTheEndShowsTheirTotal()
        {
            using (GameRun run = StartFreeSpins())
            {
                RunSpinning(run, FourLines, () => GameObject.Find(Alert("FreeSpinEnd")) != null, 120);
                // Six spins on the server: the one paid scatter spin plus the five free ones.
                Assert.Equal(6, Player(run).Spins);
                Assert.Equal(99100 + 5 * 1600, Player(run).Coins);   // only the first spin's bet was taken
                Assert.Contains("FreeSpinEnd(Clone)/FreeSpinNum: \"5\"", run.Screen());
                // The end pop-up's total is 5 × 1,600 = 8,000, the four-line win of each free
                // spin.
                Assert.Contains("FreeSpinEnd(Clone)/FreeSpinWin: \"8,000\"", run.Screen());
                run.Input("click " + Alert("FreeSpinEnd") + " OnClickCollect");
                run.RunUntil(CanSpin, 20);
                // The free-spin count is back to 0 once the round is collected. The next spin is
                // then a normal paid one, taking 900 from 107,100 to leave 106,200.
                Assert.Equal(0, Db.m_slotsDB.V_FreeSpinNum);
                Spin(run, Lose, true);
                Assert.Equal(99100 + 8000 - 900, Player(run).Coins);
                Assert.Empty(Engine.Exceptions);
            }
        }

        [Fact]
        public void FreeSpinCounter_ShowsTheSpinPlayedOfTheRoundsSpinsAndTheirWinUntilTheRoundEnds()
        {
            using (GameRun run = StartFreeSpins())
            {
                // The counter object is kept across the round so its scale can be read after the
                // round ends. Scale one means it is shown, and scale zero means it is hidden.
                Transform counter = GameObject.Find("Camera/FreeSpinNum").transform;
                // Spins == 3 means the paid spin plus two free ones. FreeNumLab therefore reads 2
                // out of FreeNumAllLab's 5.
                RunSpinning(run, FourLines, () => Player(run).Spins == 3, 30);
                Assert.Equal("2", Label("Camera/FreeSpinNum/FreeNumLab"));
                Assert.Equal("5", Label("Camera/FreeSpinNum/FreeNumAllLab"));
                Assert.Equal("1,600", Label("Camera/FreeSpinNum/FreeBonusAllLab"));
                Assert.Equal(Vector3.one, counter.localScale);
                RunSpinning(run, FourLines, () => GameObject.Find(Alert("FreeSpinEnd")) != null, 120);
                run.Input("click " + Alert("FreeSpinEnd") + " OnClickCollect");
                run.RunUntil(CanSpin, 20);
                Assert.Equal(Vector3.zero, counter.localScale);
                Assert.Empty(Engine.Exceptions);
            }
        }

        [Fact]
        public void FreeSpins_ScattersDuringThemAddFiveMore()
        {
            using (GameRun run = StartFreeSpins())
            {
                // Stops after the first free spin (server spin count 2), which itself lands three
                // scatters.
                RunSpinning(run, Scatters, () => Player(run).Spins == 2, 20);
                run.RunUntil(() => GameObject.Find("Camera/alertCamera/FreeSpinStart") != null, 20);
                // Worked count: 5 - 1 played + 5 added = 9 left to play.
                Assert.Equal(9, Db.m_slotsDB.V_FreeSpinNum);
                run.Input("click Camera/alertCamera/FreeSpinStart OnClickStart");
                RunSpinning(run, FourLines, () => GameObject.Find(Alert("FreeSpinEnd")) != null, 200);
                // 11 spins on the server: one paid and ten free. The end pop-up counts all ten,
                // not just the first five.
                Assert.Equal(11, Player(run).Spins);
                Assert.Contains("FreeSpinEnd(Clone)/FreeSpinNum: \"10\"", run.Screen());
                Assert.Empty(Engine.Exceptions);
            }
        }

        [Fact]
        public void StartUpChain_ShowsTheRuleThenTheJackpotBetsThenTheJackpotChoiceThenSpins()
        {
            using (GameRun run = GameTests.EnterGame("chain"))
            {
                // The three start-up pop-ups come in this order and each appears only after the
                // previous one is closed. That is why each click is followed by a wait for the
                // next.
                string rule = Alert("ShowSpecRule"), bets = Alert("JackPotBet"), pick = Alert("DoubleJackPot");
                run.RunUntil(() => GameObject.Find(rule) != null, 10);
                run.Input("click " + rule + " OnClickClose");
                run.RunUntil(() => GameObject.Find(bets) != null, 10);
                Assert.Contains(bets + "/BetLab: \"500, 1,000\"", run.Screen());
                // The jackpot-bet offer adds its 1,000 multiple to the player's bet list as well
                // as listing it on the pop-up.
                Assert.Contains(1000L, Db.m_LvDB.m_Multiple);
                run.Input("click " + bets + " OnClickClose");
                run.RunUntil(() => GameObject.Find(pick) != null, 10);
                run.Input("click " + pick + " OnClickSelect1");
                // The choice is held until the next spin. The later check expects -1 once the spin
                // has used it.
                Assert.Equal(1, Db.m_slotsDB.V_SelectedDoubleJackPot);
                run.Input("wait 2");
                // Checked after two seconds of game time, so that a rule pop-up re-shown by the
                // chain would already be there.
                Assert.Null(GameObject.Find(rule));   // shown once: its close does not show it again
                Spin(run, Lose, true);
                Assert.Equal(-1, Db.m_slotsDB.V_SelectedDoubleJackPot);   // sent with the spin as selJackpot
                Assert.Empty(Engine.Exceptions);
            }
        }

        [Fact]
        public void JackPotBet_TheMachinesJackpotBetOfferedAtLevel1IsPlayed()
        {
            using (GameRun run = GameTests.EnterGame("chain"))
            {
                string rule = Alert("ShowSpecRule"), bets = Alert("JackPotBet"), pick = Alert("DoubleJackPot");
                run.RunUntil(() => GameObject.Find(rule) != null, 10);
                run.Input("click " + rule + " OnClickClose");
                run.RunUntil(() => GameObject.Find(bets) != null, 10);
                run.Input("click " + bets + " OnClickClose");
                run.RunUntil(() => GameObject.Find(pick) != null, 10);
                run.Input("click " + pick + " OnClickSelect1");
                run.Input("wait 2");
                // Max bet now uses the 1,000 multiple that the offer added at level 1.
                run.Input("click Camera/GameConsole OnClickMaxBet");
                Spin(run, Lose);
                // The expected experience is written as 9 × 1,000, tying it to that added multiple
                // rather than to the 900 default bet.
                Assert.Equal(9 * 1000, Player(run).Exp);   // the bet taken (and a level gained)
                Assert.Empty(Engine.Exceptions);
            }
        }

        [Fact]
        public void Tutorial_WithoutTheServersGuideANewPlayerSpinsTheFixedResultThenRaisesAndLowersTheBet()
        {
            // server option --tutorial: loading2 without `guide`, the new install keeps its tutorial
            using (GameRun run = new GameRun(serverOptions: "--tutorial").Lobby())
            {
                // 0 means the tutorial has not been done. The server's --tutorial option leaves it
                // so, and the test later expects 1 once the tutorial ends.
                Assert.Equal(0, Db.m_SettingDB.V_NoviceTips);
                GameTests.OpenMachine(run, "classic");
                run.RunUntil(() => Application.loadedLevelName == "Game", 15);
                run.Input("wait 1");
                NoviceTipsGame_pre tips = GameObject.Find("Camera/GameConsole").GetComponent<GameConsole_pre>().NoviceTipScr;
                Assert.True(tips.SpinTips.activeInHierarchy);
                long coins = Player(run).Coins;
                run.Input("click Camera/GameConsole OnClickSpin");
                run.Input("click Camera/GameConsole OnClickedSpinRelease");
                // The spin tip hides as soon as the spin is released, before the reels stop.
                Assert.False(tips.SpinTips.activeSelf);
                run.RunUntil(() => tips.AddTips.activeInHierarchy, 20);
                // Row 0 of the grid is the tutorial's fixed start, which shows the grid came from
                // the client and not from the server.
                Assert.Equal("5,2,3", Db.m_slotsDB.F_GetSlotsRowInfo(0));   // the fixed grid "5,2,3,4,5,1,..."
                Assert.Equal(0, Player(run).Spins);   // the fixed result: nothing was asked of the server
                run.Input("click Camera/GameConsole OnClickAdd");
                Assert.True(tips.MinusTips.activeSelf);
                run.Input("click Camera/GameConsole OnClickMinus");
                // The bet raise and then the lower finish the tutorial: the setting flips to 1 and
                // the tips object is switched off.
                Assert.Equal(1, Db.m_SettingDB.V_NoviceTips);
                Assert.False(tips.gameObject.activeInHierarchy);
                run.RunUntil(CanSpin, 20);
                Spin(run, Lose, true);
                Assert.Equal(1, Player(run).Spins);
                // Only the real spin takes a bet: coins drop by exactly 900 from the value read
                // before the tutorial spin.
                Assert.Equal(coins - 900, Player(run).Coins);
                Assert.Empty(Engine.Exceptions);
            }
        }

        [Fact]
        public void SpinMission_ThreeSpinsMakeItsBonusCollectableAndCollectingPaysItAndStartsTheNext()
        {
            using (GameRun run = GameTests.EnterGame("mission"))
            {
                SpinMission_pre mission = GameObject.Find("Camera/SpinMission").GetComponent<SpinMission_pre>();
                Spin(run, Lose, true);
                Assert.True(mission.FatherObj.activeSelf);
                // The mission's target counts spins: 1 of 3 after the first.
                Assert.Equal("1/3", mission.targetCount1.text);
                Assert.Equal("Win another 10,000 to add 5,000 to your prize", mission.Details.text);
                Spin(run, Lose, true);
                Spin(run, Lose, true);
                // The collect button appears only after the third spin.
                Assert.True(mission.bonusCollect.activeSelf);
                Assert.Equal("5,000", mission.bonus.text);
                run.Input("click Camera/SpinMission OnClickBonus");
                run.RunUntil(() => mission.targetCount1.text == "0/3", 10);
                // Worked balance: 100,000 - 3 × 900 + 5,000 = 102,300. The same value must appear
                // in Db.m_LvDB.V_GetNowPoint.
                Assert.Equal(100000 - 3 * 900 + 5000, Player(run).Coins);
                Assert.Equal(100000 - 3 * 900 + 5000, Db.m_LvDB.V_GetNowPoint);
                Spin(run, Lose, true);
                // After collecting, the next mission starts from 0/3, and one more spin brings it
                // back to 1/3.
                Assert.Equal("1/3", mission.targetCount1.text);
                Assert.Empty(Engine.Exceptions);
            }
        }

        [Fact]
        public void TimeBar_ThreeSpinsFillItAndItsPopupPaysTheBonusThenSpinsOn()
        {
            using (GameRun run = GameTests.EnterGame("timebar"))
            {
                // The bar's time comes from the server when the machine is entered, before any
                // spin.
                Assert.Equal(600, Db.m_slotsDB.V_TimeBarTime);   // the server's bar, asked for on entering
                Spin(run, Lose, true);
                Spin(run, Lose, true);
                // Each spin moves the bar one step. The third spin fills it and brings up the
                // bonus pop-up.
                Assert.Equal(2, Db.m_slotsDB.V_TimeBarGo);
                Spin(run, Lose);
                string bonus = Alert("TimeBarBonus");
                run.RunUntil(() => GameObject.Find(bonus) != null, 20);
                run.RunUntil(() => run.Screen().Contains(bonus + "/TimeBarT: \"$5,000\""), 5);
                run.Input("click " + bonus + " OnClickClose");
                run.Input("key Escape");   // the pop-up stays up a moment after the close: Escape does not pay again
                // Watches the shown coins for three seconds and fails if they ever pass 102,300,
                // which would mean the bonus was paid twice.
                AssertShownCoinsStayAtMost(run, 102300, 3);
                run.RunUntil(CanSpin, 10);
                // The bar's stored bonus is cleared once paid.
                Assert.Equal(0, Db.m_slotsDB.V_TimeBarBonusAll);
                Assert.Equal(100000 - 3 * 900 + 5000, Player(run).Coins);
                run.RunUntil(() => run.Screen().Contains("GoldNum: \"$102,300\""), 10);
                Assert.Empty(Engine.Exceptions);
            }
        }

        [Fact]
        public void BeforeBigWin_ItsEffectPlaysFirstThenTheBigWinCountsUpThenSpinsOn()
        {
            using (GameRun run = GameTests.EnterGame("beforebig"))
            {
                Spin(run, "2,1,3,4,1,5,6,1,2,3,1,4,5,6,6");   // line 1: four 1s, 10,000 (11 x the bet)
                string before = Alert("BeforeBigWin"), big = Alert("BigWinNew");
                run.RunUntil(() => GameObject.Find(before) != null, 20);
                // The pre-effect pop-up comes alone. The big-win pop-up must not exist until the
                // pre-effect closes itself.
                Assert.True(GameObject.Find(before).GetComponent<BeforeBigWin_pre>().EffList[0].activeSelf);
                Assert.Null(GameObject.Find(big));
                run.RunUntil(() => GameObject.Find(big) != null, 10);   // it closes itself after its effect
                Assert.True(GameObject.Find(big).GetComponent<BigWinNew_pre>().EffShow[0].activeSelf);
                run.Input("click " + big + " OnClickClose");
                run.Input("click " + big + " OnClickClose");
                run.RunUntil(CanSpin, 10);
                // The same 109,100 as the plain big win: the extra effect changes nothing in the
                // payout.
                Assert.Equal(109100, Player(run).Coins);
                Assert.Empty(Engine.Exceptions);
            }
        }

        [Fact]
        public void HighRoller_TheRoomsNoticeOpensTheStartUpChainThenCanSpin()
        {
            using (GameRun run = GameTests.EnterGame("highroller"))
            {
                string high = Alert("HighRoller");
                run.RunUntil(() => GameObject.Find(high) != null, 10);
                // The notice is opened and then closed in one pass. After the close, the once-flag
                // is set and spinning becomes possible.
                run.Input("click " + high + " OnClickShow");
                run.Input("click " + high + " OnClickClose");
                Assert.True(Db.m_slotsDB.HighRollerOnce);
                run.RunUntil(CanSpin, 10);
                Assert.Null(GameObject.Find(high));
                Assert.Empty(Engine.Exceptions);
            }
        }
    }
}
