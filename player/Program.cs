// The start: does the Unity player's part. Fills the scene registry, loads "UserLogin", runs frames (50 per
// second of game time) and reads input lines from standard input as the stand-in for touch and keys.
//
// Usage: dotnet run --project player -- [--server host:port] [--data DIR] [--resources DIR]
//   --server     the game server (stand-in) every game host name is sent to; default: env GAME_SERVER
//   --data       the persistent data folder (save files, PlayerPrefs); default: env GAME_DATA, else <temp>/game-data
//   --resources  the Resources folder; default: the repo's Resources/ found from the program or the current folder
// Input lines (each command is followed by 0.1 s of game time; end of input or Application.Quit ends the run):
//   click <object> [<handler>]   sends "OnClick" (or the handler) to the object, found by name or path; <object>#<n>
//                                is the n-th (from 1) active object of that name or path in the order `show` walks
//                                the screen (e.g. click AllJackpotDiaFather/DiaSon#3: the gem pick's third gem)
//   key <KeyCode>                the key is down for the next frame (e.g. key Escape)
//   wait <seconds>               runs that much game time
//   show                         the screen: active objects with their view scripts, label texts and sprite names
//   quit
using System;
using System.IO;
using System.Text;
using UnityEngine;

namespace HeadlessPlayer
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            Console.OutputEncoding = Encoding.UTF8;
            string server = Environment.GetEnvironmentVariable("GAME_SERVER");
            string data = Environment.GetEnvironmentVariable("GAME_DATA");
            string resources = null;
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                if (args[i] == "--server") server = args[i + 1];
                else if (args[i] == "--data") data = args[i + 1];
                else if (args[i] == "--resources") resources = args[i + 1];
                else { Console.Error.WriteLine("unknown option " + args[i] + " (see the top of player/Program.cs)"); return 2; }
            }
            if (args.Length % 2 != 0) { Console.Error.WriteLine("option " + args[args.Length - 1] + " needs a value"); return 2; }

            Engine.ServerAddress = server;
            if (!string.IsNullOrEmpty(data)) Engine.PersistentDataPath = Path.GetFullPath(data);
            Engine.ResourcesRoot = resources != null ? Path.GetFullPath(resources) : FindResources();
            Engine.SavePlayerPrefs = true;

            Scenes.Register();
            Engine.LoadScene(Scenes.First);
            Commands.Run(Commands.AfterCommand);

            string line;
            while (!Engine.QuitRequested && (line = Console.In.ReadLine()) != null)
                if (!Commands.Execute(line, Console.Out)) break;
            return 0;
        }

        /// <summary>The repo's Resources/ (holding Config/): looked for above the program, then above the current folder.</summary>
        static string FindResources()
        {
            foreach (string start in new[] { AppContext.BaseDirectory, Directory.GetCurrentDirectory() })
                for (DirectoryInfo d = new DirectoryInfo(start); d != null; d = d.Parent)
                    if (Directory.Exists(Path.Combine(d.FullName, "Resources", "Config"))) return Path.Combine(d.FullName, "Resources");
            return Path.GetFullPath("Resources");
        }
    }
}
