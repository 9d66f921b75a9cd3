/*
 * Follows the start of the program from the splash through login to the lobby, as a new and a
 * returning user see it. It also covers the ways out: the quit prompts, help, and a missing
 * server. A returning user is made by running a second GameRun on the first run's data folder, so
 * the second run logs in with what the first run saved there.
 */
using UnityEngine;
using Xunit;
using static Game.Tests.FeatureTests;

namespace Game.Tests
{
    /// <summary>Issue 3: the start and the login, as a new user runs them.</summary>
    public class LoginTests
    {
        [Fact]
        public void Start_BringsUpTheLoginSceneAndFillsThePlayerFromLoading2()
        {
            using (GameRun run = new GameRun())
            {
                GameObject root = GameObject.FindGameObjectWithTag("ControlManager");
                Assert.NotNull(root.GetComponent<DBManager>());
                Assert.NotNull(GameRun.Mgr.m_PhoneHelper);
                Assert.DoesNotContain("UserLoginView", run.Screen());   // the splash first
                // After 4.1 s of game time the splash has given way to the loading panel.
                run.Input("wait 4.1");
                Assert.Contains("InitPanel: <UserInitMgr>", run.Screen());
                UISlider bar = GameObject.Find("InitPanel").GetComponent<UserInitMgr>().prog_Load;
                float start = bar.sliderValue;
                // A user id other than "0" means the login reply has filled LevelDB, and the
                // progress bar must have moved meanwhile.
                run.RunUntil(() => Lv.V_UserId != "0");
                GameServer.Player p = Player(run);
                Assert.Equal(p.Coins, Lv.V_GetNowPoint);
                Assert.Equal(p.Level, Lv.V_Level);
                Assert.True(bar.sliderValue > start);
            }
        }

        [Fact]
        public void GuestLogin_NewPlayerReachesTheLobbyAndAReturningOneIsAskedForFacebookFirst()
        {
            string data, id;
            using (GameRun run = new GameRun())
            {
                run.RunUntil(() => Application.loadedLevelName == "Scence");
                Assert.Same(GameRun.Mgr, GameObject.FindGameObjectWithTag("ControlManager").GetComponent<ControlManager>());
                data = run.DataPath;
                // The data folder and the guest id outlive the first run, so the second run can
                // reuse them.
                id = Lv.V_UserId;
            }
            using (GameRun run = new GameRun(dataPath: data))
            {
                // A returning guest is asked for the FB login first, and closing that prompt logs
                // in as the same guest.
                run.RunUntil(() => run.Screen().Contains("FacebookLogin(Clone)"));
                run.Input("click Camera/alertCamera/FacebookLogin(Clone) OnClickClose");
                run.RunUntil(() => Application.loadedLevelName == "Scence");
                Assert.Equal(id, Lv.V_UserId);
            }
        }

        [Fact]
        public void FacebookLogin_IsNotAvailableAndTheSavedFacebookStateLogsInAsBefore()
        {
            string data;
            using (GameRun run = new GameRun())
            {
                run.Input("wait 4.1");
                // The FB login button still leads to the lobby, but as a guest.
                run.Input("click LoginPanel OnClickFBLogin");
                run.RunUntil(() => Application.loadedLevelName == "Scence");
                Assert.False(Lv.V_IsFbLogin);
                // This state is saved to the data folder and read back by the next run, which
                // again ends up not logged in with FB.
                GameRun.Mgr.m_DBMgr.m_SettingDB.V_FBState = EM_AccoutStyle.FaceBook;
                data = run.DataPath;
            }
            using (GameRun run = new GameRun(dataPath: data))
            {
                run.RunUntil(() => Application.loadedLevelName == "Scence");
                Assert.Equal(EM_AccoutStyle.FaceBook, GameRun.Mgr.m_DBMgr.m_SettingDB.V_FBState);
                Assert.False(Lv.V_IsFbLogin);
            }
        }

        [Fact]
        public void LoginScreen_EscapeAsksToQuitAndHelpOpensContactUs()
        {
            using (GameRun run = new GameRun())
            {
                run.Input("wait 4.1");
                run.Input("key Escape");
                Assert.Contains("QuitConfirm(Clone)", run.Screen());
                run.Input("click Camera/alertCamera/QuitConfirm(Clone) OnClickClose");
                Assert.DoesNotContain("QuitConfirm", run.Screen());
                run.Input("click UserLoginView OnClickHelp");
                run.Input("wait 0.1");
                Assert.Contains("ContactUs(Clone)", run.Screen());
            }
        }

        [Fact]
        public void QuitConfirm_YesEndsTheProgram()
        {
            using (GameRun run = new GameRun())
            {
                run.Input("wait 4.1");
                run.Input("key Escape");
                // Escape only asks; the quit request comes from the Yes button.
                Assert.False(Engine.QuitRequested);
                run.Input("click Camera/alertCamera/QuitConfirm(Clone) OnClickYes");
                Assert.True(Engine.QuitRequested);
            }
        }

        [Fact]
        public void LobbyQuit_LoadsTheQuitSceneThatEndsTheProgram()
        {
            using (GameRun run = new GameRun().Lobby())
            {
                // The lobby's quit button loads a quit scene, which ends the program within 5 s.
                run.Input("click Camera OnClickQuit");
                run.RunUntil(() => Engine.QuitRequested, 5);
            }
        }

        [Fact]
        public void NoServer_ShowsTheConnectionLostError()
        {
            using (GameRun run = new GameRun(startServer: false))
            {
                // With nothing listening on the port, the login ends in the connection error,
                // leaving user id "0" and the login scene.
                run.RunUntil(() => run.Screen().Contains("GameSysErr(Clone)"), 10);
                Assert.Equal("0", Lv.V_UserId);
                Assert.Equal("UserLogin", Application.loadedLevelName);
            }
        }
    }
}
