/*
 * Plays the mini-game round trip. A spin with a fixed grid awards the mini game, and the
 * "MiniGame" scene is laid out from the server. The start click plays it and pays the reward, and
 * the end click returns to the machine through the pack-loading scene. Coins are compared on the
 * server's player record and in LevelDB along the way.
 */
using UnityEngine;
using Xunit;
using static Game.Tests.FeatureTests;

namespace Game.Tests
{
    /// <summary>Issue 9: the mini-game scene "MiniGame" (the double-up scenes hold no logic in src/).</summary>
    public class MiniGameTests
    {
        [Fact]
        public void MiniGame_LaysOutFromTheServerPlaysPaysTheRewardAndGoesBackToTheMachine()
        {
            using (GameRun run = GameTests.EnterGame("minigame"))
            {
                // three 13s: the spin reply awards the mini game; SlotsWinLineMgr shows the win and then
                // CloseMiniGame loads "MiniGame" (the machine's GameType is 0)
                GameRun.Mgr.m_PhoneHelper.AdminTestValue = "13,1,2,3,13,4,1,2,13,4,5,6,1,2,3";
                run.Input("click Camera/GameConsole OnClickSpin");
                run.Input("click Camera/GameConsole OnClickedSpinRelease");
                run.RunUntil(() => Application.loadedLevelName == "MiniGame", 30);

                run.RunUntil(() => GameObject.Find("Camera/MiniPlayMgr/GameBaseStart") != null);
                run.Input("wait 0.1");
                // The start button's height is part of the layout the scene builds from the
                // server's reply.
                Assert.Equal(-200f, GameObject.Find("Camera/MiniPlayMgr/GameBaseStart/StartBtn").transform.localPosition.y);
                GameServer.Player p = Player(run);
                long before = p.Coins;
                run.Input("click Camera/MiniPlayMgr/GameBaseStart OnClickStart");
                run.RunUntil(() => GameObject.Find("Camera/MiniPlayMgr/OnlyEndResult") != null);
                run.Input("wait 0.1");

                // The reward is whatever the mini game drew, so it is read from RedoubleDB. The
                // same amount is then checked on the server, in both labels and as the mini game's
                // gain.
                long win = Db.m_RedoubleDB.V_GetAllReward;
                Assert.True(win > 0);
                Assert.Equal(before + win, p.Coins);
                Assert.Equal(p.Coins, Db.m_LvDB.V_GetNowPoint);
                Assert.Equal(win, Db.m_RedoubleDB.V_PlayMiniGameGet);
                string screen = run.Screen();
                Assert.Contains("OnlyEndResult/Lab_Score: \"" + win.ToString("n0") + "\"", screen);
                Assert.Contains("InfoGetScore/AllScoreLab: \"" + win.ToString("n0") + "\"", screen);
                Assert.DoesNotContain("GameBaseStart", screen);

                run.Input("click Camera/MiniPlayMgr/OnlyEndResult OnClickEnd");
                // back to "Game" through the pack-loading scene
                run.RunUntil(() => Application.loadedLevelName == "Game", 15);
                run.RunUntil(CanSpin, 30);
                Assert.Equal(p.Coins, Db.m_LvDB.V_GetNowPoint);
                // The machine's mini-game field is 0 again once the player is back in the machine.
                Assert.Equal(0, Db.m_slotsDB.V_NowMission.MiniGame);
                Assert.Empty(Engine.Exceptions);
            }
        }
    }
}
