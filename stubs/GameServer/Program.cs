// Stand-in for the game's server (not the real one): starts it on a loopback port until Ctrl+C or SIGTERM.
using System;
using System.Runtime.InteropServices;
using System.Threading;

namespace GameServer
{
    public static class Program
    {
        /// <summary>Usage: GameServer [--port N] [--packs DIR] [--seed N] [--race N] [--tutorial] [--bonus-every SECONDS] [DATA_DIR]</summary>
        public static int Main(string[] args)
        {
            int port;
            Server server = Create(args, out port);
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

        /// <summary>
        /// The server the options ask for, not yet started (port: --port's, 0 for a free one). What the real server
        /// decides: --race N runs a tournament that ends once its entrants have made N spins; --tutorial leaves the
        /// tutorial to a new install (loading2 without `guide`); --bonus-every SECONDS spaces the timed bonuses
        /// (the data's interval without it, 0: each ready at once).
        /// </summary>
        public static Server Create(string[] args, out int port)
        {
            int seed = 1, race = 0, bonusEvery = -1;
            bool tutorial = false;
            string data = null, packs = null;
            port = 0;
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--port" && i + 1 < args.Length) port = int.Parse(args[++i]);
                else if (args[i] == "--packs" && i + 1 < args.Length) packs = args[++i];
                else if (args[i] == "--seed" && i + 1 < args.Length) seed = int.Parse(args[++i]);
                else if (args[i] == "--race" && i + 1 < args.Length) race = int.Parse(args[++i]);
                else if (args[i] == "--tutorial") tutorial = true;
                else if (args[i] == "--bonus-every" && i + 1 < args.Length) bonusEvery = int.Parse(args[++i]);
                else data = args[i];
            }
            Server server = new Server(data, packs, seed);
            server.Race = race > 0;
            server.RaceSpins = race;
            server.Guide = !tutorial;
            if (bonusEvery >= 0) server.BonusEvery = bonusEvery;
            return server;
        }
    }
}
