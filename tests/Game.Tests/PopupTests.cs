/*
 * Opens the settings menu's pop-ups in the lobby, mostly by calling the alert manager directly
 * with the menu's style. Each test checks the page's content and its effect on LevelDB,
 * PlayerPrefs and the server's player. It also checks that closing the page leaves no alert. The
 * last test opens the same pop-ups through the menu's own buttons.
 */
using UnityEngine;
using Xunit;
using static Game.Tests.FeatureTests;

namespace Game.Tests
{
    /// <summary>
    /// Issue 6, job 4: the settings menu's pop-ups, opened in the lobby as the menu's buttons open them
    /// (AlertManager.F_ShowAlert with the menu's style).
    /// </summary>
    public class PopupTests
    {
        const string Alerts = "Camera/alertCamera/";

        static SettingDB Settings { get { return GameRun.Mgr.m_DBMgr.m_SettingDB; } }

        static void Open(GameRun run, EM_AlertStyle style, string param = "")
        {
            // Shows the pop-up as the menu does, then waits 0.2 s so the page has laid out before
            // a test reads the screen.
            GameRun.Mgr.m_AlertMgr.F_ShowAlert(style, param, null, string.Empty, true);
            run.Input("wait 0.2");
        }

        [Fact]
        public void Inbox_ListsTheNewsOfTheLoginReply()
        {
            using (GameRun run = new GameRun().Lobby())
            {
                Open(run, EM_AlertStyle.InBoxInfo);
                string screen = run.Screen();
                // The news items come from the login reply, and only the second one has a button.
                Assert.Contains("InBoxInfo(Clone)/ListRoot/News_0/Title: \"Welcome\"", screen);
                Assert.Contains("InBoxInfo(Clone)/ListRoot/News_1/BtnLab: \"RATE\"", screen);
                Assert.DoesNotContain("News_0/BtnLab", screen);
                run.Input("click " + Alerts + "InBoxInfo(Clone) OnClickClose");
                Assert.False(GameRun.Mgr.m_AlertMgr.F_IsHasAlert());
            }
        }

        [Fact]
        public void SettingGame_TogglesSoundTouchSpinAndNotifications_AndFacebookStaysUnlinked()
        {
            using (GameRun run = new GameRun().Lobby())
            {
                Open(run, EM_AlertStyle.SettingGame);
                const string page = Alerts + "SettingGame(Clone)";
                // The sound toggle starts on, with the SetNo sprite, and shows SetOf after its
                // click. Touch spin and notifications show SetNo after theirs.
                Assert.Contains(page + "/SoundBG: [SetNo]", run.Screen());
                run.Input("click " + page + " OnClickSound");
                run.Input("click " + page + " OnClickTouchSpin");
                run.Input("click " + page + " OnClickNotif");
                // The FB button leaves the account unlinked: its sprite stays FCbutton1 and
                // V_IsFbLogin stays false.
                run.Input("click " + page + " OnClickFB");
                string screen = run.Screen();
                Assert.Contains(page + "/SoundBG: [SetOf]", screen);
                Assert.Contains(page + "/TouchSpinBG: [SetNo]", screen);
                Assert.Contains(page + "/NotifBG: [SetNo]", screen);
                Assert.Contains(page + "/FBAccountBG: [FCbutton1]", screen);
                // Sound off is stored as 0 in the settings and applied to the lobby's music.
                Assert.Equal(0, Settings.V_Sound);
                Assert.Equal(0f, GameRun.Mgr.m_SoundMgr.GetComponent<AudioSource>().volume);   // the lobby's music is silenced as it plays
                // The touch spin setting is saved to PlayerPrefs as "open".
                Assert.Equal("open", PlayerPrefs.GetString("TouchSpin"));
                Assert.False(Lv.V_IsFbLogin);
                run.Input("click " + page + " OnClickClose");
                Assert.False(GameRun.Mgr.m_AlertMgr.F_IsHasAlert());
            }
        }

        [Fact]
        public void AboutUs_ShowsTheVersion()
        {
            using (GameRun run = new GameRun().Lobby())
            {
                Open(run, EM_AlertStyle.AboutUs);
                Assert.Contains(Alerts + "AboutUs(Clone)/CopyInfo: \"Version", run.Screen());
                run.Input("click " + Alerts + "AboutUs(Clone) OnClickClose");
                Assert.False(GameRun.Mgr.m_AlertMgr.F_IsHasAlert());
            }
        }

        [Fact]
        public void GoToRate_TheGiftBagsRateCardOpensTheStoreAndPaysTheRatingBonusOnce()
        {
            using (GameRun run = new GameRun().Lobby())
            {
                long coins = Lv.V_GetNowPoint;
                const string card = Alerts + "GiftSystem(Clone)/BagListRoot/bag_RATE";
                // The gift bag list is built after a reply, so the rate card is awaited before it
                // is clicked.
                run.Input("click Camera/Center/TopBar/GoldGiftsFriendBox OnClickGiftsSystem");
                run.RunUntil(() => GameObject.Find(card) != null, 5);
                run.Input("click " + card + " OnClickButton");
                run.Input("wait 1.5");
                // The card records the store page in Engine.OpenedUrls and opens the rate prompt.
                Assert.NotEmpty(Engine.OpenedUrls);
                run.Input("click " + Alerts + "GoToRate(Clone) OnClickCollect");
                run.Input("wait 3.5");
                Assert.False(GameRun.Mgr.m_AlertMgr.F_IsHasAlert());
                // Collecting pays the 5,000 rating bonus, and server and client agree on the new
                // balance.
                Assert.Equal(coins + 5000, Lv.V_GetNowPoint);
                Assert.Equal(Player(run).Coins, Lv.V_GetNowPoint);

                // Opened again, the prompt closes on OK without a second bonus, so the balance
                // stays at coins + 5,000.
                Open(run, EM_AlertStyle.GoToRate);
                run.Input("click " + Alerts + "GoToRate(Clone) OnClickOk");
                Assert.False(GameRun.Mgr.m_AlertMgr.F_IsHasAlert());
                Assert.Equal(coins + 5000, Lv.V_GetNowPoint);
            }
        }
    
        [Fact]
        public void Vip_ShowsLevelPerksAndStats_AndTheChosenAvatarIsSavedAndPosted()
        {
            using (GameRun run = new GameRun().Lobby())
            {
                Open(run, EM_AlertStyle.VipShowInfo);
                const string page = Alerts + "VipShowInfo(Clone)";
                string screen = run.Screen();
                Assert.Contains(page + "/NowVipLv: \"VIP 0\"", screen);
                Assert.Contains(page + "/NextVipLv: \"VIP 1\"", screen);
                Assert.Contains(page + "/spins: \"0\"", screen);
                // Opens the avatar picker, pages on once, picks the third icon on that page and
                // closes the picker. The chosen avatar is then saved as "13" both in PlayerPrefs
                // and on the server.
                run.Input("click " + page + " OnClickChangeIcon");
                run.Input("click " + page + " OnClickNextIcon");
                run.Input("click " + page + " OnClickIcon3");
                run.Input("click " + page + " OnClickChangeIconClose");
                run.Input("wait 0.2");
                Assert.Equal("13", PlayerPrefs.GetString("PlayIconNum"));
                Assert.Equal("13", Player(run).Avatar);
                run.Input("click " + page + " OnClickClose");
                Assert.False(GameRun.Mgr.m_AlertMgr.F_IsHasAlert());
            }
        }
    
        [Fact]
        public void DailyTasks_ListsTheTasks_CollectsAFinishedOneOnce_AndResetsTheListOnce()
        {
            using (GameRun run = new GameRun().Lobby())
            {
                GameServer.Player player = Player(run);
                // Setting the server's count for task 1 to 20 finishes that task before the page
                // asks for the tasks.
                player.TaskDone[1] = 20;   // the day's spins, as the server counts them
                Open(run, EM_AlertStyle.DailyTasks);
                const string page = Alerts + "DailyTasks(Clone)/ChildRoot/MissionTask_";
                run.RunUntil(() => GameObject.Find(page + "1") != null, 5);
                // Task 2 still shows no progress: 0 of 50,000.
                Assert.Contains(page + "2/ProgressLable: \"0/50000\"", run.Screen());
                DailyMission_pre row = GameObject.Find(page + "1").GetComponent<DailyMission_pre>();
                Assert.True(row.FinshedState.activeSelf);
                long coins = Lv.V_GetNowPoint;
                // Collect pays 1,000, and the row switches from finished to collected.
                run.Input("click " + page + "1 OnClickCollect");
                run.Input("wait 0.5");
                Assert.Equal(coins + 1000, Lv.V_GetNowPoint);
                Assert.Equal(player.Coins, Lv.V_GetNowPoint);
                Assert.True(row.HasCollectState.activeSelf && !row.FinshedState.activeSelf);

                // Refresh rebuilds the list: the old row is destroyed, which Unity's == null
                // reports, and a new row 1 starts out working. The balance does not change.
                run.Input("click " + Alerts + "DailyTasks(Clone) OnClickResh");
                run.RunUntil(() => row == null && GameObject.Find(page + "1") != null, 5);
                Assert.True(GameObject.Find(page + "1").GetComponent<DailyMission_pre>().WorkingState.activeSelf);
                // The refresh offer is hidden afterwards, so the list can be reset only once.
                Assert.False(GameObject.Find(Alerts + "DailyTasks(Clone)").GetComponent<DailyTasks_pre>().Adobj3.activeSelf);
                Assert.Equal(player.Coins, Lv.V_GetNowPoint);
            }
        }

        [Fact]
        public void DailyTaskTips_ShowsTheTasksLeft_AndEveryTaskReplyRefreshesIt()
        {
            using (GameRun run = new GameRun().Lobby())
            {
                // Three tasks are left at first. Once the finished task shows in the tasks reply,
                // the tip counts two.
                Assert.Contains("Center/DailyTaskTips/Working/WorkingLable: \"3\"", run.Screen());
                Assert.DoesNotContain("DailyTaskTips/Locking", run.Screen());
                Player(run).TaskDone[1] = 20;
                Open(run, EM_AlertStyle.DailyTasks);
                run.Input("wait 0.5");
                Assert.Contains("Center/DailyTaskTips/Working/WorkingLable: \"2\"", run.Screen());
            }
        }

        [Fact]
        public void SettingMenu_InTheLobbyOpensTheInboxSettingsAboutQuitAndRate()
        {
            using (GameRun run = new GameRun().Lobby())
            {
                const string menu = "Camera/Center/SettingPanel";
                string[] buttons = { "OnClickInBox", "OnClickSetting", "OnClickAbout", "OnClickQuit" };
                string[] opened = { "InBoxInfo", "SettingGame", "AboutUs", "QuitConfirm" };
                // Each round opens the menu and clicks one of its buttons. The menu panel must
                // then be gone and the pop-up open. The pop-up is cancelled through the alert
                // manager before the next round.
                for (int i = 0; i < buttons.Length; i++)
                {
                    run.Input("click " + menu + " OnClickSet");
                    run.Input("wait 0.5");
                    Assert.Contains(menu + "/TS/RateUsLab", run.Screen());
                    run.Input("click " + menu + " " + buttons[i]);
                    run.Input("wait 0.5");
                    Assert.DoesNotContain(menu + "/TS", run.Screen());
                    Assert.NotNull(GameObject.Find(Alerts + opened[i] + "(Clone)"));
                    GameRun.Mgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.Cancel);
                    run.Input("wait 0.5");
                }
                // rate: the login reply names the store page, which the button opens
                run.Input("click " + menu + " OnClickSet");
                Assert.Contains(menu + "/TS/RateUsLab: \"RATE US\"", run.Screen());
                run.Input("click " + menu + " OnClickRate");
                // Exactly one URL is opened: the store page named by the login reply.
                Assert.Equal("https://play.google.com/store", Assert.Single(Engine.OpenedUrls));
            }
        }
    }
}
