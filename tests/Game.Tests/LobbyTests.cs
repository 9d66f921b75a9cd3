/*
 * Checks the lobby scene "Scence" against the test server. It covers the tiles and top bar, the
 * timed bonus with its daily wheel, opening a locked, open or undownloadable machine, and the
 * lobby's buttons. Each test builds a GameRun and works through input lines and the printed
 * screen. The shared Lobby helper first waits for the server's player 1001 and then for the
 * welcome pop-ups to close. Its atLogin hook changes that server record before the lobby goes on.
 * Its server parameter lets a test supply its own server on the run's port.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using static Game.Tests.FeatureTests;

namespace Game.Tests
{
    /// <summary>Issue 4: the lobby's content, the timed bonus and daily wheel, opening a machine, the lobby's buttons.</summary>
    public class LobbyTests
    {
        /// <summary>
        /// Path prefix of the pop-ups, which open under the alert camera as clones.
        /// </summary>
        const string Alerts = "Camera/alertCamera/";
        /// <summary>
        /// Path prefix of the machine tiles inside the lobby's scroll panel.
        /// </summary>
        const string Tiles = "Camera/Center/ScencePanelFather/ScencePanel/ChildRoot/";

        /// <summary>A new guest's lobby, shown, once the welcome pop-ups have closed by themselves and the coins counted up.</summary>
        static GameRun Lobby(GameRun run, Action<GameServer.Player> atLogin = null, GameServer.Server server = null)
        {
            server = server ?? run.Server;
            // Waiting until the server holds player 1001 means the guest's login has reached the
            // server before atLogin touches the record.
            run.RunUntil(() => server.FindPlayer(1001) != null);
            // Runs as soon as the record exists and before run.Lobby() steps the game on, so the
            // lobby's later requests see the change.
            if (atLogin != null) atLogin(server.FindPlayer(1001));
            return run.Lobby();
        }

        [Fact]
        public void Lobby_ShowsATilePerMachineWithItsLockAndJackpots_AndTheTopBarFromLevelDB()
        {
            using (GameRun run = new GameRun())
            {
                // This check runs before the welcome pop-ups close: the welcome bonus is shown
                // while the gold label still reads $0.
                run.RunUntil(() => GameObject.Find("ScencePanel") != null);
                Assert.True(GameRun.Mgr.m_PhoneHelper.HasCheckMission && GameRun.Mgr.m_PhoneHelper.HasCheckActivity && GameRun.Mgr.m_PhoneHelper.AutoCheckMission);
                Assert.Contains(Alerts + "WelcomeBonus(Clone)/CoinLab: \"$ 100,000\"", run.Screen());
                Assert.Contains("GoldNum: \"$0\"", run.Screen());
                // Once the pop-ups have closed, the 100,000 welcome coins have reached the top
                // bar.
                Lobby(run);
                string screen = run.Screen();
                Assert.Contains("TopBar/GoldGiftsFriendBox/GoldNum: \"$100,000\"", screen);
                Assert.Contains("TopBar/LvExpShow/LvNum: \"1\"", screen);
                Assert.DoesNotContain("CheckMisInfoBg", screen);
                MissionBox_pre[] tiles = Enumerable.Range(0, 3).Select(i => GameObject.Find("MissionBox_" + i).GetComponent<MissionBox_pre>()).ToArray();
                // MissionBox_0 is classic, the only tile without a lock at level 1. Fruits and
                // gold show their unlock levels, 2 and 4.
                Assert.Equal(new[] { "classic", "fruits", "gold" }, tiles.Select(t => t.m_missionInfo.name));
                Assert.DoesNotContain(Tiles + "MissionBox_0/LockObj", screen);
                Assert.Contains(Tiles + "MissionBox_1/LockObj/UnLockInfo: \"2\"", screen);
                Assert.Contains(Tiles + "MissionBox_2/LockObj/UnLockInfo: \"4\"", screen);
                Assert.Contains(Tiles + "MissionBox_2/UnionJackpot(Clone)/GrandValue: \"", screen);
                Assert.Equal(new long[] { 10000, 50000, 200000, 1000000 }, tiles[2].m_missionInfo.JackPotFourAdd);
                Assert.Contains(Tiles + "Activity_1/ActivityRoot/ActivityPre_0", screen);
            }
        }

        [Fact]
        public void TimedBonus_PaysThenCountsDownWithTheDaysOffer_AndEveryFifthIsTheDailyWheel()
        {
            // Setting the server's claim count to 3 at login makes the next collect the fourth, so
            // the one after it is the fifth: the daily wheel.
            using (GameRun run = Lobby(new GameRun(), p => p.ClaimCount = 3))
            {
                Assert.Contains("CollectBox/ContionNumNew: \"COLLECT\"", run.Screen());
                run.Input("click CollectBox");
                run.Input("wait 6");
                // Only the prefix 00:14:5 is matched: 6 s have run off the countdown, and its last
                // digit depends on step timing.
                Assert.Contains("CollectBox/TimeObjs1/ContionNum: \"NEXT BONUS IN 00:14:5", run.Screen());
                // The timed bonus pays 1,000, so 100,000 becomes 101,000.
                Assert.Contains("GoldNum: \"$101,000\"", run.Screen());
                Assert.Equal(101000, Db.m_LvDB.V_GetNowPoint);
                Assert.Equal(101000, Player(run).Coins);
                // the day's first bonus brings the server's offer: the piggy bank at its price
                Assert.Contains(Alerts + "RandomActiveInfoBox(Clone)/Price: \"$ 1.99\"", run.Screen());
                // Escape closes the offer, so the bonus box can be clicked again later.
                run.Input("key Escape");

                // the server's clock moves on; the lobby's two-minute sync brings the wheel
                Player(run).LastClaim = DateTime.MinValue;
                run.RunUntil(() => run.Screen().Contains("CollectBox/ContionNumNew: \"SPIN\""), 130);
                run.Input("click CollectBox");
                const string wheel = Alerts + "DayBonusNew8(Clone)";
                run.RunUntil(() => GameObject.Find(wheel + "/First") != null, 5);
                Assert.Contains(wheel + "/TurntablePre/Prize15: \"50,000\"", run.Screen());
                run.Input("click " + wheel + " OnClickSpin");
                run.Input("wait 16");
                // The prize is wherever the wheel stopped, so it is taken from the balance. It is
                // then checked to be one of the wheel's listed values and the number its label
                // shows.
                long prize = Player(run).Coins - 101000;
                Assert.Contains(prize.ToString(), Db.m_LvDB.V_PlayerDayPayBonus.dayBonus);
                Assert.Contains(wheel + "/AllBonusText: \"" + prize.ToString("n0") + "\"", run.Screen());
                run.Input("click " + wheel + " OnClickCollect");
                run.Input("wait 6");
                Assert.Equal(101000 + prize, Db.m_LvDB.V_GetNowPoint);
                Assert.Contains("GoldNum: \"$" + (101000 + prize).ToString("n0") + "\"", run.Screen());
                // The wheel sets the server's claim count back to 0, starting the next cycle of
                // five.
                Assert.Equal(0, Player(run).ClaimCount);
                // the paid wheel's page, and, closed, its offer of the paid wheel's top prize
                Assert.Contains(wheel + "/TurntablePre2/Prize15: \"150,000\"", run.Screen());
                run.Input("click " + wheel + " OnClickCloseSecond");
                Assert.Contains(wheel + "/ThirdLab1: \"Win up to 150,000 coins!\"", run.Screen());
            }
        }

        [Fact]
        public void TimedBonus_WithTheServerOptionBonusEvery0EachIsReadyAtOnce_TheFifthIsTheDailyWheel()
        {
            // With --bonus-every 0 each bonus is due at once, so the loop can collect four in a
            // row without waiting.
            using (GameRun run = Lobby(new GameRun(serverOptions: new[] { "--bonus-every", "0" })))
            {
                for (int i = 0; i < 4; i++)
                {
                    Assert.Contains("CollectBox/ContionNumNew: \"COLLECT\"", run.Screen());
                    run.Input("click CollectBox");
                    run.Input("wait 6");
                    if (i == 0) run.Input("key Escape");   // the day's offer
                }
                // Four bonuses of 1,000 make 100,000 + 4 × 1,000 = 104,000, and the fifth claim is
                // the wheel.
                Assert.Equal(104000, Player(run).Coins);
                Assert.Contains("CollectBox/ContionNumNew: \"SPIN\"", run.Screen());
                run.Input("click CollectBox");
                run.RunUntil(() => GameObject.Find(Alerts + "DayBonusNew8(Clone)/First") != null, 5);
            }
        }

        [Fact]
        public void Tile_OpensTheMachineThroughTheBetPickerAndThePackDownload()
        {
            using (GameRun run = Lobby(new GameRun()))
            {
                // Clicking tile 0 opens the bet picker, not the machine.
                run.Input("click MissionBox_0");
                string screen = run.Screen();
                Assert.Contains(Alerts + "NewLoadingResBag(Clone)/ClickBetLable2: \"PLAY 1,800\"", screen);
                Assert.Contains(Alerts + "NewLoadingResBag(Clone)/Lock3/LockLable3: \"2\"", screen);
                // The third bet shows a lock with 2 and the second bet has no lock entry.
                Assert.DoesNotContain("Lock2/", screen);
                // SetBetClick1 picks the second bet, 200, which the loaded machine then keeps as
                // its bet.
                run.Input("click " + Alerts + "NewLoadingResBag(Clone) SetBetClick1");
                // "test" is the pack-loading scene the download passes through before "Game".
                run.RunUntil(() => Application.loadedLevelName == "test", 5);
                run.RunUntil(() => Application.loadedLevelName == "Game", 10);
                Assert.True(GameRun.Mgr.m_ResHelper.F_IsLoadResPack("classic"));
                // The downloaded pack is saved under the run's own data folder, at
                // ms/classic.assetbundle.
                Assert.True(File.Exists(Path.Combine(run.DataPath, "ms", "classic.assetbundle")));
                Assert.Equal("classic", Db.m_slotsDB.V_NowMission.name);
                Assert.Contains("Camera: <GameView>", run.Screen());
                Assert.Equal(200f, Db.m_LvDB.V_UseBet);
            }
        }

        [Fact]
        public void LockedTile_ShakesItsLockAndStaysInTheLobby()
        {
            using (GameRun run = Lobby(new GameRun()))
            {
                // MissionBox_1 is locked until level 2, so the click only plays the lock
                // animation. The scene does not change, no pop-up opens, and no machine is queued
                // (-1).
                run.Input("click MissionBox_1");
                run.Input("wait 1");
                Assert.NotNull(GameObject.Find(Tiles + "MissionBox_1/LockObj/LockAnim(Clone)"));
                Assert.Equal("Scence", Application.loadedLevelName);
                Assert.False(GameRun.Mgr.m_AlertMgr.F_IsHasAlert());
                Assert.Equal(-1, Db.m_MissionDB.V_WantEnterMission);
            }
        }

        [Fact]
        public void MissingPack_TheFailedDownloadGoesBackToTheLobby()
        {
            // An empty folder serves as the server's pack folder, so the classic pack cannot be
            // downloaded.
            string packs = Directory.CreateTempSubdirectory("no-packs").FullName;
            // Without a started server the run points at a free port, which this test's own server
            // then takes.
            using (GameRun run = new GameRun(startServer: false))
            {
                GameServer.Server server = new GameServer.Server(null, packs);
                server.Start(int.Parse(Engine.ServerAddress.Split(':')[1]));
                try
                {
                    // The helper waits on this server's player, not on the run's unstarted server.
                    Lobby(run, null, server);
                    run.Input("click MissionBox_0");
                    run.Input("click " + Alerts + "NewLoadingResBag(Clone) SetBetClick1");
                    run.RunUntil(() => Application.loadedLevelName == "test", 5);
                    // After the failed download the loading scene leads back to the lobby, with no
                    // pack saved and no machine queued.
                    run.RunUntil(() => Application.loadedLevelName == "Scence", 10);
                    Assert.False(GameRun.Mgr.m_ResHelper.F_IsLoadResPack("classic"));
                    Assert.False(File.Exists(Path.Combine(run.DataPath, "ms", "classic.assetbundle")));
                    Assert.Equal(-1, Db.m_MissionDB.V_WantEnterMission);
                }
                finally { server.Stop(); Directory.Delete(packs); }
            }
        }

        [Fact]
        public void LobbyButtons_OpenTop100VipAboutQuitTheActivityAndTheDiamondsShop_AndEscapeClosesEach()
        {
            using (GameRun run = Lobby(new GameRun()))
            {
                // Top100 is filled from a server reply, so its first row is awaited, then 0.1 s
                // more for the labels. As the only player, the guest ranks first.
                run.Input("click Camera OnClickRank");
                run.RunUntil(() => GameObject.Find(Alerts + "Top100(Clone)/Grid/TopInfo_0") != null, 5);
                run.Input("wait 0.1");
                Assert.Contains(Alerts + "Top100(Clone)/Grid/TopInfo_0/RankNum: \"1\"", run.Screen());
                Assert.Contains(Alerts + "Top100(Clone)/SelfRank: \"1\"", run.Screen());
                run.Input("key Escape");
                // Each pair holds the input that opens a pop-up and that pop-up's name. In the
                // lobby, Escape with nothing open asks to quit.
                foreach (string[] button in new[] { new[] { "click Camera OnClickOpenVip", "VipShowInfo" }, new[] { "click Camera OnClickAbout", "ContactUs" },
                    new[] { "key Escape", "QuitConfirm" }, new[] { "click Activity_1", "ActiveInfoBox" },
                    new[] { "click Camera/Center/TopBar/GoldGiftsFriendBox OnClickBuyDiam", "ShopNew" } })
                {
                    run.Input("wait 0.5");
                    // Each round must start with no pop-up open, so the previous round's Escape
                    // has to have closed its pop-up; the name says which round failed.
                    Assert.False(GameRun.Mgr.m_AlertMgr.F_IsHasAlert(), button[1]);
                    run.Input(button[0]);
                    run.Input("wait 0.5");
                    Assert.Contains(Alerts + button[1] + "(Clone): <" + button[1] + "_pre>", run.Screen());
                    run.Input("key Escape");
                }
                run.Input("wait 0.5");
                Assert.False(GameRun.Mgr.m_AlertMgr.F_IsHasAlert());
            }
        }
    }
}
