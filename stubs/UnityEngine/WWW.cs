// Stand-in for the Unity engine's legacy web API (WWW, WWWForm): real HTTP requests with HttpClient, which goes
// through the proxy that the http_proxy setting names (read at each request), so a run points the app's fixed
// hosts at this machine.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        internal readonly List<(string field, byte[] data, string file, string mime)> files = new List<(string, byte[], string, string)>();

        public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value ?? "")); }
        public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }

        public void AddBinaryData(string fieldName, byte[] contents, string fileName, string mimeType)
        {
            files.Add((fieldName, contents, fileName, mimeType));
        }

        internal HttpContent Content()
        {
            if (files.Count == 0) return new FormUrlEncodedContent(fields);
            MultipartFormDataContent m = new MultipartFormDataContent();
            foreach (var f in fields) m.Add(new StringContent(f.Value, Encoding.UTF8), f.Key);
            foreach (var f in files)
            {
                ByteArrayContent b = new ByteArrayContent(f.data);
                b.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue(f.mime ?? "application/octet-stream");
                m.Add(b, f.field, f.file ?? "file.dat");
            }
            return m;
        }
    }

    public class WWW : YieldInstruction, IDisposable
    {
        /// <summary>Follows the http_proxy setting at every request, so a test or a run can set it at any time.</summary>
        sealed class EnvProxy : IWebProxy
        {
            public ICredentials Credentials { get; set; }
            static string Setting()
            {
                return Environment.GetEnvironmentVariable("http_proxy") ?? Environment.GetEnvironmentVariable("HTTP_PROXY");
            }
            public Uri GetProxy(Uri destination) { return new Uri(Setting()); }
            public bool IsBypassed(Uri host) { return string.IsNullOrEmpty(Setting()); }
        }

        internal static readonly HttpClient client = new HttpClient(new SocketsHttpHandler
        {
            Proxy = new EnvProxy(),
            UseProxy = true,
            PooledConnectionLifetime = TimeSpan.Zero,
        }) { Timeout = TimeSpan.FromSeconds(60) };

        volatile bool done;
        byte[] body = new byte[0];
        string err;
        Texture2D tex;

        public string url { get; private set; }

        public WWW(string url) : this(url, (WWWForm)null) { }

        public WWW(string url, WWWForm form)
        {
            this.url = url;
            HttpRequestMessage msg = new HttpRequestMessage(form == null ? HttpMethod.Get : HttpMethod.Post, url);
            if (form != null) msg.Content = form.Content();
            Run(msg);
        }

        public WWW(string url, byte[] postData)
        {
            this.url = url;
            HttpRequestMessage msg = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, url);
            if (postData != null) msg.Content = new ByteArrayContent(postData);
            Run(msg);
        }

        async void Run(HttpRequestMessage msg)
        {
            try
            {
                using (HttpResponseMessage r = await client.SendAsync(msg).ConfigureAwait(false))
                {
                    body = await r.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                    if (!r.IsSuccessStatusCode) err = (int)r.StatusCode + " " + r.ReasonPhrase;
                }
            }
            catch (Exception e)
            {
                err = e.InnerException != null ? e.InnerException.Message : e.Message;
            }
            finally
            {
                done = true;
            }
        }

        public bool isDone { get { return done; } }
        /// <summary>
        /// Gives only 0 before the reply and 1 after it in this stub; Unity's WWW reports
        /// fractional download progress in between.
        /// </summary>
        public float progress { get { return done ? 1 : 0; } }
        public string error { get { return done ? err : null; } }
        public byte[] bytes { get { return done ? body : new byte[0]; } }
        /// <summary>The reply as UTF-8; a byte order mark stays in the text, as in the engine.</summary>
        public string text { get { return done ? new UTF8Encoding(false).GetString(body) : ""; } }
        public string data { get { return text; } }
        /// <summary>
        /// Always null in this stub, unlike Unity, which builds an AssetBundle from the downloaded
        /// bytes.
        /// </summary>
        public AssetBundle assetBundle { get { return null; } }

        public Texture2D texture
        {
            get
            {
                if (tex == null && done)
                {
                    tex = new Texture2D(2, 2);
                    tex.LoadImage(body);
                }
                return tex;
            }
        }

        public void LoadImageIntoTexture(Texture2D t) { if (done) t.LoadImage(body); }

        /// <summary>
        /// Empty in this stub; Unity's Dispose aborts a download that is still running and frees
        /// the request.
        /// </summary>
        public void Dispose() { }

        public static string EscapeURL(string s) { return WebUtility.UrlEncode(s); }
        public static string UnEscapeURL(string s) { return WebUtility.UrlDecode(s); }
    }
}
