// Stand-in for UnityEngine.WWW and WWWForm: real HTTP (every http(s) host goes to Engine.ServerAddress) and file:// reads.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : IDisposable
    {
        static readonly HttpClient s_Http = new HttpClient(new HttpClientHandler { UseCookies = false, UseProxy = false }) { Timeout = TimeSpan.FromSeconds(60) };
        static readonly List<WWW> s_Pending = new List<WWW>();

        readonly string m_Url;
        readonly int m_Frame;
        Task<Reply> m_Task;
        bool m_Done;
        byte[] m_Bytes = new byte[0];
        string m_Error;
        AssetBundle m_Bundle;
        Texture2D m_Texture;

        class Reply { public byte[] Bytes; public string Error; }

        public WWW(string url) : this(url, (byte[])null) { }
        public WWW(string url, WWWForm form) : this(url, form.data) { }
        WWW(string url, byte[] postData)
        {
            m_Url = url;
            m_Frame = Time.s_FrameCount;
            m_Task = Start(url, postData);
            if (m_Task.IsCompleted && !IsHttp(url)) Finish(m_Task.Result);
            else s_Pending.Add(this);
        }

        static Task<Reply> Start(string url, byte[] postData)
        {
            Uri uri;
            if (!Uri.TryCreate(url, UriKind.Absolute, out uri)) return Task.FromResult(new Reply { Error = "Malformed URL: " + url });
            if (uri.IsFile)
            {
                try { return Task.FromResult(new Reply { Bytes = File.ReadAllBytes(uri.LocalPath) }); }
                catch (Exception e) { return Task.FromResult(new Reply { Error = "Couldn't open file " + uri.LocalPath + ": " + e.Message }); }
            }
            if (uri.Scheme != "http" && uri.Scheme != "https") return Task.FromResult(new Reply { Error = "Unsupported protocol: " + uri.Scheme });
            if (string.IsNullOrEmpty(Engine.ServerAddress)) return Task.FromResult(new Reply { Error = "Cannot resolve destination host (no server address set)" });
            // Unlike Unity, which contacts the named host, this stub sends every http or https
            // request over plain http to Engine.ServerAddress, keeping only the path and query.
            Uri target = new Uri("http://" + Engine.ServerAddress + uri.PathAndQuery);
            HttpRequestMessage req = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, target);
            if (postData != null)
            {
                req.Content = new ByteArrayContent(postData);
                req.Content.Headers.TryAddWithoutValidation("Content-Type", "application/x-www-form-urlencoded");
            }
            return Send(req);
        }
        static async Task<Reply> Send(HttpRequestMessage req)
        {
            Reply r = new Reply();
            try
            {
                using (HttpResponseMessage resp = await s_Http.SendAsync(req).ConfigureAwait(false))
                {
                    r.Bytes = await resp.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                    if ((int)resp.StatusCode >= 400) r.Error = (int)resp.StatusCode + " " + resp.ReasonPhrase;
                }
            }
            catch (Exception e) { r.Error = e.InnerException != null ? e.InnerException.Message : e.Message; }
            return r;
        }

        /// <summary>Called at the start of each frame: requests begun on an earlier frame are completed (waiting for the reply).</summary>
        internal static void CompleteRequests()
        {
            foreach (WWW w in s_Pending.ToArray())
            {
                if (w.m_Frame >= Time.s_FrameCount) continue;
                s_Pending.Remove(w);
                if (w.m_Task.Wait(TimeSpan.FromSeconds(Engine.HttpWaitSeconds))) w.Finish(w.m_Task.Result);
                else w.Finish(new Reply { Error = "Request timeout" });
            }
        }
        void Finish(Reply r)
        {
            m_Bytes = r.Bytes ?? new byte[0];
            m_Error = r.Error;
            m_Done = true;
        }
        /// <summary>Local reads (and bad URLs) finish at once, as the game busy-waits on one; HTTP replies show on a later frame.</summary>
        static bool IsHttp(string url)
        {
            Uri uri;
            return Uri.TryCreate(url, UriKind.Absolute, out uri) && (uri.Scheme == "http" || uri.Scheme == "https");
        }
        internal static void Reset() { s_Pending.Clear(); }

        public string url { get { return m_Url; } }
        public bool isDone { get { return m_Done; } }
        /// <summary>
        /// This stub reports only 0 or 1. Unity's progress moves through fractions as data arrives.
        /// </summary>
        public float progress { get { return m_Done ? 1f : 0f; } }
        public string error { get { return m_Done ? m_Error : null; } }
        public byte[] bytes { get { return m_Done ? m_Bytes : new byte[0]; } }
        public int bytesDownloaded { get { return bytes.Length; } }
        /// <summary>A blank sound named after the URL's file.</summary>
        public AudioClip GetAudioClip(bool threeD) { return new AudioClip { name = Path.GetFileNameWithoutExtension(m_Url) }; }
        public string text { get { return TextAsset.Decode(bytes); } }
        public Texture2D texture
        {
            get
            {
                if (m_Texture == null) { m_Texture = new Texture2D(2, 2); m_Texture.LoadImage(bytes); }
                return m_Texture;
            }
        }
        public AssetBundle assetBundle
        {
            get
            {
                if (m_Bundle == null && m_Done && m_Error == null) m_Bundle = AssetBundle.FromBytes(m_Bytes, m_Url);
                return m_Bundle;
            }
        }
        public void Dispose() { s_Pending.Remove(this); }

        public static string EscapeURL(string s) { return WebUtility.UrlEncode(s); }
    }

    public class WWWForm
    {
        readonly StringBuilder m_Body = new StringBuilder();
        public void AddField(string fieldName, string value)
        {
            if (m_Body.Length > 0) m_Body.Append('&');
            m_Body.Append(WWW.EscapeURL(fieldName)).Append('=').Append(WWW.EscapeURL(value ?? ""));
        }
        public byte[] data { get { return Encoding.UTF8.GetBytes(m_Body.ToString()); } }
    }
}
