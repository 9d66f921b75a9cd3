// Stand-in for the game's server (not the real one): starts it on a loopback port until Ctrl+C or SIGTERM.
using System;
using System.Runtime.InteropServices;
using System.Threading;

namespace GameServer
{
    public static class Program
    {
        /// <summary>Usage: GameServer [--port N] [--packs DIR] [--seed N] [DATA_DIR]</summary>
        public static int Main(string[] args)
        {
            int port = 0, seed = 1;
            string data = null, packs = null;
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--port" && i + 1 < args.Length) port = int.Parse(args[++i]);
                else if (args[i] == "--packs" && i + 1 < args.Length) packs = args[++i];
                else if (args[i] == "--seed" && i + 1 < args.Length) seed = int.Parse(args[++i]);
                else data = args[i];
            }
            Server server = new Server(data, packs, seed);
            server.Log = line => Console.WriteLine(line);
            server.Start(port);
            Console.WriteLine("game server stand-in on http://127.0.0.1:" + server.Port + "/slot/loading2");
            ManualResetEvent done = new ManualResetEvent(false);
            Console.CancelKeyPress += (s, e) => { e.Cancel = true; done.Set(); };
            using PosixSignalRegistration term = PosixSignalRegistration.Create(PosixSignal.SIGTERM, c => { c.Cancel = true; done.Set(); });
            done.WaitOne();
            server.Stop();
            return 0;
        }
    }
}
