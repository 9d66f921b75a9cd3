/*
 * Exercises tournaments on a GameRun whose server is started with --race and a spin count, and
 * whose RaceRivals, RaceOver and Race settings steer the standings and when a race ends or starts
 * again. RaceGame builds the run and enters the machine through Enter, which first waits for the
 * lobby to be idle; EndRace flags the end on the server and waits for a caller-chosen sign that
 * the client has heard of it. Tests then read the race panel, the end pop-ups found by their Alert
 * paths, the prize credited and the lobby's notices. The coin sums assume a 100,000 start with 900
 * taken per spin, as the assertions show.
 */
using UnityEngine;
using Xunit;
using static Game.Tests.FeatureTests;

namespace Game.Tests
{
    /// <summary>The tournament (race): its panel in the machine, its end, leaving it, the lobby's notices and history.</summary>
    public class RaceTests
    {
        /// <summary>
        /// Root path of the race panel in the machine scene; its child paths are built by appending
        /// to it.
        /// </summary>
        const string Panel = "Camera/RaceingPanel";

        /// <summary>Waits until the pop-up is shown and has started.</summary>
        static void Shown(GameRun run, string name, float seconds = 20)
        {
            run.RunUntil(() => GameObject.Find(Alert(name)) != null, seconds);
            // The short wait after the pop-up appears lets it run before labels are read; reading
            // at once could see it before it has started.
            run.Input("wait 0.1");
        }

        /// <summary>The machine "classic" with tournaments switched on (loading2's ctrls) by the server option --race: the race
        /// ends once its entrants have made that many spins (100: the test ends it); its race shown.</summary>
        static GameRun RaceGame(int spins, params string[] rivals)
        {
            // The spin count is passed as the option's own value, so RaceGame(2) starts the server
            // with "--race" and "2".
            GameRun run = new GameRun(serverOptions: new[] { "--race", spins.ToString() });
            // Rivals get descending scores 5 - i: with Ann, Bob and Cid they score 5, 4 and 3, so
            // a player on one point ranks fourth and falls outside the prizes.
            for (int i = 0; i < rivals.Length; i++) run.Server.RaceRivals[rivals[i]] = 5 - i;
            Enter(run.Lobby(), "classic");
            // Returns only once the client has recorded the race as open, so every test starts
            // with the race running.
            run.RunUntil(() => Db.m_RaceDB.V_IsOpenRace, 20);
            return run;
        }

        static void Enter(GameRun run, string machine)
        {
            // the lobby's checks done (their panel hides the tiles until then), no pop-up open
            run.RunUntil(() => GameObject.Find("Camera/CheckMisInfoBg") == null && !GameRun.Mgr.m_AlertMgr.F_IsHasAlert(), 20);
            GameTests.OpenMachine(run, machine);
            run.RunUntil(() => Application.loadedLevelName == "Game", 15);
        }

        /// <summary>Ends the race; the next `spinr` (asked after a minute without a spin) tells it.</summary>
        static void EndRace(GameRun run, System.Func<bool> told)
        {
            // The client only learns of the end at its next spinr, which comes a minute after the
            // last spin, hence the 70-second limit.
            run.Server.RaceOver = true;
            run.RunUntil(told, 70);
            // Once the caller's sign has been seen, the client must no longer hold the race as
            // open.
            Assert.False(Db.m_RaceDB.V_IsOpenRace);
        }

        [Fact]
        public void Race_SpinrShowsTheRaceThenItsEndPaysThePrizeAndSpinsOn()
        {
            using (GameRun run = RaceGame(100))
            {
                // Straight after entering, before any spin, the race's start panel must be
                // showing.
                Assert.True(GameObject.Find(Panel).GetComponent<RaceingPanel_pre>().StartRacePanel.gameObject.activeSelf);
                Spin(run, Lose, true);
                // Waiting 61 seconds passes the minute after which spinr is asked, which brings
                // the player's standing of one point onto the panel.
                run.Input("wait 61");
                Assert.Equal("1", Label(Panel + "/StartRacePanel/Player1/PtsLab"));
                run.Input("click " + Panel + " OnClickMore");
                Assert.Equal("25K", Label(Panel + "/MorePanelControl/RaceReward/ListRoot/RewardBox_0/RewardLab"));
                run.Input("click " + Panel + "/MorePanelControl/RaceEndMove OnClickSend");
                // Clicking send on the race-end row must set the flag that asks for the player's
                // result to be sent.
                Assert.True(Db.m_RaceDB.V_IfSendMeResule);
                EndRace(run, () => Db.m_RaceDB.V_HasRankBonus());
                // The end pop-up with the prize appears only after a further spin, not as soon as
                // the end is known.
                Spin(run, Lose);
                Shown(run, "EndHasBonus");
                Assert.Equal("25K", Label(Alert("EndHasBonus") + "/ListRootBonus/RankBox_0/RewardLab"));
                run.Input("click " + Alert("EndHasBonus") + " OnClickClose2");
                run.RunUntil(CanSpin, 20);
                // Worked: two spins at 900 each plus the 25,000 prize gives 100,000 - 1,800 +
                // 25,000 = 123,200.
                Assert.Equal(100000 - 2 * 900 + 25000, Player(run).Coins);
                Assert.Empty(Engine.Exceptions);
            }
        }

        [Fact]
        public void RaceEndOnly_OutOfThePrizesTheEndIsToldAlone_AskingForResultsShowsTheNextEndsRanking()
        {
            using (GameRun run = RaceGame(100, "Ann", "Bob", "Cid"))
            {
                Spin(run, Lose, true);
                // With three rivals ahead the player wins nothing, so the end is told through
                // RaceEndOnly rather than the prize pop-up.
                EndRace(run, () => GameObject.Find(Alert("RaceEndOnly")) != null);
                run.Input("wait 0.1");
                Assert.False(Db.m_RaceDB.V_HasRankBonus());
                run.Input("click " + Alert("RaceEndOnly") + " OnClickSend");
                run.RunUntil(() => GameObject.Find(Alert("RaceEndOnly")) == null, 5);   // it closes by itself
                Assert.True(Db.m_RaceDB.V_IfSendMeResule);

                // Setting Race opens a new race on the server; the client sees it only at a later
                // spinr, hence the 70-second wait.
                run.Server.Race = true;   // the next race, again fourth
                run.RunUntil(() => Db.m_RaceDB.V_IsOpenRace, 70);
                Spin(run, Lose, true);
                // In the second race the end is told as ranking only, since the player again
                // places fourth.
                EndRace(run, () => Db.m_RaceDB.V_isOnlyRank);
                Spin(run, Lose);
                Shown(run, "EndHasBonus");
                // RankBox_3 is the fourth row, counting from zero, and it must hold the player's
                // rank of 4.
                Assert.Equal("4", Label(Alert("EndHasBonus") + "/ListRoot/RankBox_3/RankLab"));
                run.Input("click " + Alert("EndHasBonus") + " OnClickRankClose");
                run.RunUntil(CanSpin, 20);
                // Three spins at 900 and no prize: 100,000 - 2,700 = 97,300.
                Assert.Equal(100000 - 3 * 900, Player(run).Coins);
                Assert.Empty(Engine.Exceptions);
            }
        }

        [Fact]
        public void GoOutRank_LeavingInAPaidPlaceWarnsOfThePrize_PlayStaysAndLeaveGoesToTheLobby()
        {
            using (GameRun run = RaceGame(100))
            {
                Spin(run, Lose, true);
                string warn = Alert("GoOutRank");
                run.Input("click " + Panel + " OnClickBackHome");
                // Leaving with a race running in a paid place must raise the warning rather than
                // leave at once.
                Shown(run, "GoOutRank", 5);
                Assert.Equal("1", Label(warn + "/rankNum"));
                Assert.Equal("25,000", Label(warn + "/winNum"));
                run.Input("click " + warn + " OnClickPlay");
                run.RunUntil(() => GameObject.Find(warn) == null, 5);
                run.Input("click " + Panel + " OnClickBackHome");
                Shown(run, "GoOutRank", 5);
                // While the warning is showing, the player is still in the machine scene.
                Assert.Equal("Game", Application.loadedLevelName);
                run.Input("click " + warn + " OnClickLeave");
                // Leave goes to the lobby scene, whose level name is "Scence".
                run.RunUntil(() => Application.loadedLevelName == "Scence", 10);
                Assert.Empty(Engine.Exceptions);
            }
        }

        [Fact]
        public void Race_EachSpinMovesTheStandingAndTheSpinThatEndsItTellsItsEnd_TheLobbysTickerTellsTheWinnerAndTheLevelBarsHistoryListsTheRacesWon()
        {
            // With a spin count of 2 the race ends on the player's second spin, with no RaceOver
            // flag set.
            using (GameRun run = RaceGame(2))
            {
                Spin(run, Lose, true);
                Assert.Equal("1", Label(Panel + "/StartRacePanel/Player1/PtsLab"));
                Spin(run, Lose);
                Shown(run, "EndHasBonus");
                // The second spin alone must close the race on the client.
                Assert.False(Db.m_RaceDB.V_IsOpenRace);
                run.Input("click " + Alert("EndHasBonus") + " OnClickClose2");
                run.RunUntil(CanSpin, 20);
                Assert.Equal(100000 - 2 * 900 + 25000, Player(run).Coins);
                Assert.Equal(Player(run).Coins, Lv.V_GetNowPoint);
                run.Input("click " + Panel + " OnClickBackHome");
                run.RunUntil(() => Application.loadedLevelName == "Scence", 10);
                string name = Player(run).Name;
                // The lobby ticker is polled because the winner's notice can arrive after the
                // scene has loaded.
                run.RunUntil(() => Label("Camera/Center/RaceMove/JackPotStr") == name + " had a big win in classic!", 20);
                Assert.Equal("25,000 COINS", Label("Camera/Center/RaceMove/JackPotBonus"));
                const string bar = "Camera/Center/TopBar/LvExpShow";
                run.Input("click " + bar);
                // Clicking the level bar opens its panel; CountLevel appearing shows it is ready
                // for the history click.
                run.RunUntil(() => GameObject.Find(bar + "/CountLevel") != null, 10);
                run.Input("click " + bar + " OnClickHistory");
                run.Input("wait 0.1");
                // The first history row must hold this race: rank 1, its 25,000 reward and the
                // machine name.
                Assert.Equal("RANK 1", Label(bar + "/History/ListRoot/HistoryBox_0/RankNum"));
                Assert.Equal("REWARD 25000", Label(bar + "/History/ListRoot/HistoryBox_0/RewardNum"));
                Assert.Equal("classic", Label(bar + "/History/ListRoot/HistoryBox_0/MissionName"));
                Assert.Empty(Engine.Exceptions);
            }
        }

        [Fact]
        public void JackPotMove_AJackpotWonIsNoticedInTheSlotRoomAfterTheLobby()
        {
            using (GameRun run = GameTests.EnterGame("jackpot"))
            {
                // The three 7s sit at zero-based positions 0, 4 and 8 of the layout in the jackpot
                // machine.
                Spin(run, "7,1,2,3,7,4,1,2,7,4,5,6,1,2,3", true);
                run.Input("click " + Panel + " OnClickBackHome");
                run.RunUntil(() => Application.loadedLevelName == "Scence", 10);
                // The notice is checked after going to the lobby and into a different machine, in
                // the machine scene's JackPotMove object.
                Enter(run, "classic");
                string name = Player(run).Name;
                run.RunUntil(() => Label("Camera/JackPotMove/JackPotStr") == name + " won the jackpot in jackpot!", 20);
                // The jackpot amount is shown with thousands separators and the word COINS.
                Assert.Equal("5,009 COINS", Label("Camera/JackPotMove/JackPotBonus"));
                Assert.Empty(Engine.Exceptions);
            }
        }
    }
}
