// Stand-in for the game's server (not the real one): answers the game's posts on a loopback port, from in-memory player state.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using System.Xml.Linq;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Logging;

namespace GameServer
{
    /// <summary>
    /// Requests: the game posts a form (WWWForm fields) to "http://host/slot/&lt;action&gt;". The
    /// first post, loading2, goes to the address built into the game; its reply names this server
    /// as "127.0.0.1:&lt;port&gt;/p/&lt;player id&gt;", so every later post arrives at
    /// "/p/&lt;id&gt;/slot/&lt;action&gt;" and tells which player it is for. Mission packs are
    /// served at ".../ms/&lt;name&gt;.assetbundle" as a ZIP of the files in packs/&lt;name&gt;/, and any
    /// ".png" picture as a blank one.
    /// The framework's own web server listens on 127.0.0.1 only and answers whatever host name
    /// the request carries.
    /// </summary>
    public partial class Server
    {
        readonly GameData m_Data;
        readonly string m_PacksDir;
        readonly Random m_Random;
        readonly object m_Lock = new object();
        readonly Dictionary<int, Player> m_Players = new Dictionary<int, Player>();
        readonly Dictionary<int, long> m_Pools = new Dictionary<int, long>();   // sid -> jackpot pool (shown in the lobby, grows with bets, never paid)
        int m_NextId = 1001;
        WebApplication m_App;

        public int Port { get; private set; }
        public Action<string> Log;

        public Server(string dataDir = null, string packsDir = null, int seed = 1)
        {
            m_Data = new GameData(dataDir ?? Path.Combine(AppContext.BaseDirectory, "data"));
            m_PacksDir = packsDir ?? Path.Combine(AppContext.BaseDirectory, "packs");
            m_Random = new Random(seed);
            BonusEvery = (int)m_Data.ShopRow("claim").Attribute("seconds");
            m_BonusRandom = new Random(seed);
            foreach (Machine m in m_Data.Machines)
                m_Pools[m.Sid] = m.Jackpot;
        }

        public static int FreePort()
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        /// <summary>Listens on 127.0.0.1 only; port 0 picks a free one (see Port).</summary>
        public void Start(int port = 0)
        {
            Port = port == 0 ? FreePort() : port;
            WebApplicationBuilder builder = WebApplication.CreateSlimBuilder();
            builder.Logging.ClearProviders();
            builder.WebHost.ConfigureKestrel(k => k.Listen(IPAddress.Loopback, Port));
            m_App = builder.Build();
            m_App.Run(Handle);
            m_App.StartAsync().GetAwaiter().GetResult();
        }

        public void Stop()
        {
            if (m_App == null) return;
            m_App.StopAsync().GetAwaiter().GetResult();
            m_App.DisposeAsync().AsTask().GetAwaiter().GetResult();
            m_App = null;
        }

        public Player FindPlayer(int id)
        {
            lock (m_Lock)
            {
                Player p;
                return m_Players.TryGetValue(id, out p) ? p : null;
            }
        }

        async Task Handle(HttpContext ctx)
        {
            string[] parts = ctx.Request.Path.Value.Trim('/').Split('/');
            string last = parts[parts.Length - 1];
            if (parts.Length >= 2 && parts[parts.Length - 2] == "ms" && last.EndsWith(".assetbundle"))
            {
                byte[] zip = Pack(last.Substring(0, last.Length - ".assetbundle".Length));
                if (zip == null) ctx.Response.StatusCode = 404;
                else await Send(ctx, zip, "application/zip");
            }
            else if (last.EndsWith(".png"))
            {
                // the game's pictures (machine icons, activity images): no art is kept, each is a blank 1x1 PNG
                await Send(ctx, BlankPng, "image/png");
            }
            else if (parts.Length >= 2 && parts[parts.Length - 2] == "slot")
            {
                int id = 0;
                if (parts.Length >= 4 && parts[0] == "p") int.TryParse(parts[1], out id);
                Dictionary<string, string> form = new Dictionary<string, string>();
                foreach (KeyValuePair<string, Microsoft.Extensions.Primitives.StringValues> kv in ctx.Request.Query)
                    form[kv.Key] = kv.Value.ToString();
                if (ctx.Request.HasFormContentType)
                    foreach (KeyValuePair<string, Microsoft.Extensions.Primitives.StringValues> kv in await ctx.Request.ReadFormAsync())
                        form[kv.Key] = kv.Value.ToString();
                string xml;
                lock (m_Lock)
                    xml = Answer(last, id, form).ToString(SaveOptions.DisableFormatting);
                if (Log != null) Log(last + " (player " + id + ") -> " + xml);
                await Send(ctx, Encoding.UTF8.GetBytes(xml), "text/xml; charset=utf-8");
            }
            else
            {
                ctx.Response.StatusCode = 404;
            }
        }

        static readonly byte[] BlankPng = Convert.FromHexString("89504E470D0A1A0A0000000D49484452000000010000000108060000001F15C489" +
            "0000000A49444154789C63000100000500010D0A2DB40000000049454E44AE426082");

        static Task Send(HttpContext ctx, byte[] bytes, string type)
        {
            ctx.Response.ContentType = type;
            ctx.Response.ContentLength = bytes.Length;
            return ctx.Response.Body.WriteAsync(bytes, 0, bytes.Length);
        }

        /// <summary>A ZIP of the files in packs/&lt;name&gt;/ (entry = file name), or null.</summary>
        byte[] Pack(string name)
        {
            string dir = Path.Combine(m_PacksDir, name);
            if (name.IndexOfAny(new[] { '/', '\\' }) >= 0 || name.StartsWith(".") || !Directory.Exists(dir))
                return null;
            using (MemoryStream ms = new MemoryStream())
            {
                using (ZipArchive zip = new ZipArchive(ms, ZipArchiveMode.Create, true))
                    foreach (string file in Directory.GetFiles(dir).OrderBy(f => f))
                        zip.CreateEntryFromFile(file, Path.GetFileName(file));
                return ms.ToArray();
            }
        }
    }
}
