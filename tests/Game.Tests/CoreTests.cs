/*
 * Runs the game's core services and checks the rules they keep: event bus registration and
 * delivery, how the alert manager is placed and how it queues popups, the order and error handling
 * of the web request queue, tab-separated config reading, and settings that survive a restart.
 * Every test but the config one opens a GameRun in a using block and reaches the managers through
 * GameRun.Mgr. Some drive the game with text commands to run.Input and read the scene back from
 * run.Screen().
 */
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using NetManager;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>The rules the jobs rest on: the event bus, the alert queue, the web request queue, the save files.</summary>
    public class CoreTests
    {
        /// <summary>
        /// Records each delivery as "Id:Parameter1:Parameter2", so an event sent with no parameters
        /// reads as "SendGiftsFriendOK::" in ExtrasTests, which reuses this class.
        /// </summary>
        internal class Recorder : EventHandler
        {
            public readonly List<string> Got = new List<string>();
            /// <summary>Set: the recorder leaves the event on hearing it, as a one-shot handler does.</summary>
            public EventManager LeaveFrom;
            public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
            {
                Got.Add(EventId + ":" + Parameter1 + ":" + Parameter2);
                // Unregistering inside the handler changes the bus's handler set while it is still
                // delivering, which the StartSpin check uses.
                if (LeaveFrom != null) LeaveFrom.UnregisterEvent(EventId, this);
            }
        }

        /// <summary>
        /// Answered has no caller in this code. F_ShowAlert gets its name as the string "Answered"
        /// along with the caller's GameObject, so the method name and that string must match.
        /// </summary>
        public class AlertAnswer : MonoBehaviour
        {
            public readonly List<EM_AlertRetVal> Got = new List<EM_AlertRetVal>();
            void Answered(EM_AlertRetVal val) { Got.Add(val); }
        }

        [Fact]
        public void EventBus_RegistersOnceDeliversAndForgetsEveryoneOnSceneLoad()
        {
            using (GameRun run = new GameRun())
            {
                EventManager bus = GameRun.Mgr.m_EventMgr;
                Recorder r = new Recorder();
                // The second RegisterEvent for the same handler and event returns false and does
                // not lead to a second delivery; r.Got holds one entry after the send.
                Assert.True(bus.RegisterEvent(EM_GAMEEVENT.CanSpin, r));
                Assert.False(bus.RegisterEvent(EM_GAMEEVENT.CanSpin, r));
                bus.RegisterEvent(EM_GAMEEVENT.SpinEnd, r);
                bus.SendEvent(EM_GAMEEVENT.CanSpin, "a", "b");
                Assert.Equal(new[] { "CanSpin:a:b" }, r.Got);

                // a handler that leaves during the delivery does not make the next one miss it
                Recorder leaver = new Recorder { LeaveFrom = bus }, next = new Recorder();
                bus.RegisterEvent(EM_GAMEEVENT.StartSpin, leaver);
                bus.RegisterEvent(EM_GAMEEVENT.StartSpin, next);
                bus.SendEvent(EM_GAMEEVENT.StartSpin);
                Assert.Single(leaver.Got);
                Assert.Single(next.Got);

                // One UnregisterObjForAllEvent call drops r from both CanSpin and SpinEnd, so
                // r.Got keeps only its first entry.
                bus.UnregisterObjForAllEvent(r);
                bus.SendEvent(EM_GAMEEVENT.CanSpin);
                bus.SendEvent(EM_GAMEEVENT.SpinEnd);
                Assert.Single(r.Got);

                bus.RegisterEvent(EM_GAMEEVENT.CanSpin, r);
                // Loading a scene clears every registration: r registers again just before, yet
                // once loadedLevelName reads "test", the CanSpin send adds nothing.
                Application.LoadLevel("test");
                run.RunUntil(() => Application.loadedLevelName == "test", 1);
                bus.SendEvent(EM_GAMEEVENT.CanSpin);
                Assert.Single(r.Got);
            }
        }

        [Fact]
        public void AlertManager_IsMadeFromItsPrefabByTheRootsAlertInstanceAndShowsThePopups()
        {
            using (GameRun run = new GameRun())
            {
                // The tagged root does not carry AlertManager itself; the manager's parent is the
                // transform of the AlertInstance found among the root's children.
                GameObject root = GameObject.FindGameObjectWithTag("ControlManager");
                Assert.Null(root.GetComponent<AlertManager>());
                Assert.Same(root.GetComponentInChildren<AlertInstance>().transform, GameRun.Mgr.m_AlertMgr.transform.parent);
                run.Input("wait 4.1");
                run.Input("key Escape");
                Assert.Contains("Camera/alertCamera/QuitConfirm(Clone)", run.Screen());
            }
        }

        [Fact]
        public void AlertQueue_ShowsOneAtATimeMergesARepeatAndAnswersTheCaller()
        {
            using (GameRun run = new GameRun())
            {
                AlertManager alerts = GameRun.Mgr.m_AlertMgr;
                AlertAnswer caller = new GameObject("Caller").AddComponent<AlertAnswer>();
                // QuitConfirm is queued first, with a caller to answer. ContactUs is queued twice
                // with no caller, and only the first popup in the queue is on screen.
                alerts.F_ShowAlert(EM_AlertStyle.QuitConfirm, "", caller.gameObject, "Answered");
                alerts.F_ShowAlert(EM_AlertStyle.ContactUs);
                alerts.F_ShowAlert(EM_AlertStyle.ContactUs);
                run.Input("wait 0.1");
                Assert.True(alerts.F_IsHasAlert());
                Assert.Contains("QuitConfirm(Clone)", run.Screen());
                Assert.DoesNotContain("ContactUs", run.Screen());

                run.Input("click Camera/alertCamera/QuitConfirm(Clone) OnClickClose");
                run.Input("wait 0.1");
                // Closing a popup answers its caller with forgo and brings up the next popup in
                // the queue.
                Assert.Equal(new[] { EM_AlertRetVal.forgo }, caller.Got);
                Assert.DoesNotContain("QuitConfirm", run.Screen());
                Assert.Contains("ContactUs(Clone)", run.Screen());

                run.Input("click Camera/alertCamera/ContactUs(Clone) OnClickClose");
                run.Input("wait 0.1");
                // The queue is empty after one ContactUs closes, so the repeated request was
                // merged; otherwise a second ContactUs would show here.
                Assert.False(alerts.F_IsHasAlert());
                Assert.DoesNotContain("ContactUs", run.Screen());
            }
        }

        [Fact]
        public void WebQueue_AnswersInOrderAndSkipsTheCallbackOfAnErrorReply()
        {
            using (GameRun run = new GameRun())
            {
                run.Lobby();
                List<string> got = new List<string>();
                WebHelper web = GameRun.Mgr.m_WebHelper;
                // Requests are answered one at a time in queue order. The error reply to
                // noSuchAction skips its callback and raises no alert. The extra second of waiting
                // lets a late callback appear before the asserts run.
                web.F_PostInfoGetResult("getVersion", null, xml => got.Add("first " + xml.Contains("version")));
                web.F_PostInfoGetResult("noSuchAction", null, xml => got.Add("error"));
                web.F_PostInfoGetResult("updateAvatar", null, xml => got.Add("third"));
                run.RunUntil(() => got.Count == 2, 5);
                run.Input("wait 1");
                Assert.Equal(new[] { "first True", "third" }, got);
                Assert.False(GameRun.Mgr.m_AlertMgr.F_IsHasAlert());
            }
        }

        [Fact]
        public void WebQueue_ARequestSentPastItLeavesItBusy_AndAReplyAfterTheTimeoutIsNotAnsweredAgain()
        {
            using (GameRun run = new GameRun())
            {
                run.Lobby();
                List<string> got = new List<string>();
                WebHelper web = GameRun.Mgr.m_WebHelper;
                // A full address passed to F_PostInfoGetResultFirst goes out past the queue and is
                // answered before the first queued request.
                web.F_PostInfoGetResultFirst("http://game.example/slot/getVersion", null, xml => got.Add("past the queue"));
                // When this callback runs, updateAvatar is still in ListQueue, so the count reads
                // 1: each queued request waits for the one before it.
                web.F_PostInfoGetResult("getVersion", null, xml => got.Add("first, " + web.ListQueue.Count + " waiting"));
                web.F_PostInfoGetResult("updateAvatar", null, xml => got.Add("second"));
                run.RunUntil(() => got.Count == 3, 5);
                Assert.Equal(new[] { "past the queue", "first, 1 waiting", "second" }, got);

                // a server that answers only after the 21 s timeout
                HttpListener slow = new HttpListener();
                int port = GameServer.Server.FreePort();
                slow.Prefixes.Add("http://127.0.0.1:" + port + "/");
                slow.Start();
                // The listener takes one request and holds its reply for 22 s, past the 21 s
                // timeout.
                slow.BeginGetContext(r =>
                {
                    HttpListenerResponse reply = slow.EndGetContext(r).Response;
                    Thread.Sleep(22000);
                    byte[] body = Encoding.UTF8.GetBytes("<root><version/></root>");
                    reply.OutputStream.Write(body, 0, body.Length);
                    reply.Close();
                }, null);
                Engine.ServerAddress = "127.0.0.1:" + port;
                got.Clear();
                web.F_PostInfoGetResult("getVersion", null, xml => got.Add(xml));
                // The timed-out request is answered exactly once, with an empty root element
                // instead of the server's body.
                run.Input("wait 2");
                slow.Stop();
                Assert.Equal(new[] { "<root></root>" }, got);
            }
        }

        [Fact]
        public void Config_AnEmptyCellKeepsTheCellsAfterItInTheirColumns()
        {
            // The row holds "1", an empty cell, "0" and "255". If empty cells were dropped, "0"
            // and "255" would land in columns 1 and 2; instead they are found at 2 and 3. The file
            // is deleted before the asserts, so its values are already held by the ConfigHelper.
            string file = Path.GetTempFileName();
            File.WriteAllText(file, "1\t\t0\t255\n");
            ConfigHelper config = new ConfigHelper();
            config.F_ReadConfig(file);
            File.Delete(file);
            Assert.Equal("0", config.F_GetInfo(0, 2));
            Assert.Equal("255", config.F_GetInfo(0, 3));
        }

        [Fact]
        public void SettingDB_SaveFilesComeBackOnTheNextStart()
        {
            // The first run changes both volumes and saves mission 3's bet and results. The second
            // run starts on the same data folder only after the first is disposed, and it reads
            // each value back. Mission 4 was never saved, so it answers -1.
            string data;
            using (GameRun run = new GameRun())
            {
                SettingDB s = GameRun.Mgr.m_DBMgr.m_SettingDB;
                s.V_Sound = 0;
                s.V_Effect = 0;
                s.F_SaveMissionUseBet(3, 250f);
                s.F_SaveMissionRes(3, new List<int> { 1, 2, 3 });
                data = run.DataPath;
            }
            using (GameRun run = new GameRun(dataPath: data))
            {
                SettingDB s = GameRun.Mgr.m_DBMgr.m_SettingDB;
                Assert.Equal(0, s.V_Sound);
                Assert.Equal(0, s.V_Effect);
                Assert.Equal(250f, s.F_GetMissionUseBet(3));
                Assert.Equal(new[] { 1, 2, 3 }, s.F_GetMissionRes(3));
                Assert.Equal(-1f, s.F_GetMissionUseBet(4));
            }
        }
    }
}
