using System;
using System.IO;
using HeadlessPlayer;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>
    /// One run of the game as the start joins it: the server stand-in (made from the server options, as its
    /// program does) on a free loopback port, a fresh data folder, the start's scene registry and the "UserLogin" scene.
    /// </summary>
    public sealed class GameRun : IDisposable
    {
        public readonly GameServer.Server Server;
        public readonly string DataPath = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));

        public GameRun(bool startServer = true, string dataPath = null, params string[] serverOptions)
        {
            int port;
            Server = GameServer.Program.Create(serverOptions, out port);
            if (dataPath != null) DataPath = dataPath;
            Engine.Reset();
            Engine.LogToConsole = false;
            if (startServer) Server.Start(0);
            Engine.ServerAddress = startServer ? "127.0.0.1:" + Server.Port : "127.0.0.1:" + GameServer.Server.FreePort();
            Engine.PersistentDataPath = DataPath;
            Engine.ResourcesRoot = Path.Combine(RepoRoot(), "Resources");
            Scenes.Register();
            Engine.LoadScene(Scenes.First);
        }

        public static ControlManager Mgr { get { return ViewBase.m_ControlMgr; } }

        /// <summary>Runs game time until the condition holds; fails after the limit.</summary>
        public void RunUntil(Func<bool> condition, float seconds = 30f)
        {
            for (int i = 0; i < seconds * 50 && !condition(); i++) Engine.Step();
            Assert.True(condition(), "not reached within " + seconds + " s of game time");
        }

        /// <summary>A new guest's lobby, once the welcome pop-ups have closed by themselves and the coins counted up.</summary>
        public GameRun Lobby()
        {
            RunUntil(() => GameObject.Find("Camera/alertCamera/WelcomeBonus3(Clone)") != null);
            RunUntil(() => !Mgr.m_AlertMgr.F_IsHasAlert(), 10);
            Input("wait 6");
            return this;
        }

        /// <summary>An input line of the start (click, key, wait...).</summary>
        public void Input(string line)
        {
            Commands.Execute(line, TextWriter.Null);
        }

        /// <summary>What the start's `show` prints: the screen.</summary>
        public string Screen()
        {
            StringWriter w = new StringWriter();
            Commands.Show(w);
            return w.ToString();
        }

        static string RepoRoot()
        {
            for (DirectoryInfo d = new DirectoryInfo(AppContext.BaseDirectory); d != null; d = d.Parent)
                if (Directory.Exists(Path.Combine(d.FullName, "Resources", "Config"))) return d.FullName;
            throw new DirectoryNotFoundException("Resources/Config");
        }

        public void Dispose()
        {
            Server.Stop();
            Engine.Reset();
        }
    }
}
