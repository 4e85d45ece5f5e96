// Stand-in for the Unity engine (WWW, WWWForm: real HTTP through HttpClient via the proxy in HTTP_PROXY) - not the real engine.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    /// <summary>Fields are sent url-encoded (UTF-8) as the body of a POST.</summary>
    public class WWWForm
    {
        readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        public void AddField(string fieldName, string value) => fields.Add(new KeyValuePair<string, string>(fieldName, value ?? ""));
        public void AddField(string fieldName, int i) => AddField(fieldName, i.ToString(System.Globalization.CultureInfo.InvariantCulture));
        public byte[] data
        {
            get
            {
                var sb = new StringBuilder();
                foreach (var f in fields)
                {
                    if (sb.Length > 0) sb.Append('&');
                    sb.Append(Uri.EscapeDataString(f.Key)).Append('=').Append(Uri.EscapeDataString(f.Value));
                }
                return Encoding.UTF8.GetBytes(sb.ToString());
            }
        }
    }

    /// <summary>
    /// The request starts in the constructor (a POST of the form). error is null on success,
    /// else the failure message or "code reason" for a non-2xx status. A coroutine yielding it resumes
    /// on a later frame, once the engine has waited (real time) for it to finish.
    /// </summary>
    public class WWW
    {
        static readonly Dictionary<string, HttpClient> clients = new Dictionary<string, HttpClient>();

        /// <summary>HTTP_PROXY (or http_proxy) is read for each request, so a test may point it at its own server.</summary>
        static HttpClient Client()
        {
            string proxy = Environment.GetEnvironmentVariable("HTTP_PROXY") ?? Environment.GetEnvironmentVariable("http_proxy") ?? "";
            lock (clients)
            {
                if (clients.TryGetValue(proxy, out HttpClient c)) return c;
                var handler = new HttpClientHandler { UseProxy = proxy != "" };
                if (proxy != "") handler.Proxy = new System.Net.WebProxy(proxy);
                return clients[proxy] = new HttpClient(handler) { Timeout = TimeSpan.FromSeconds(30) };
            }
        }
        readonly Task task;
        string body = "", err;
        byte[] raw = new byte[0];

        public WWW(string url, WWWForm form) : this(url, form.data) { }
        public WWW(string url, byte[] postData)
        {
            task = Fetch(url, postData);
        }

        async Task Fetch(string url, byte[] postData)
        {
            try
            {
                var content = new ByteArrayContent(postData);
                content.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/x-www-form-urlencoded");
                HttpResponseMessage r = await Client().PostAsync(url, content).ConfigureAwait(false);
                raw = await r.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                body = Encoding.UTF8.GetString(raw);
                if (!r.IsSuccessStatusCode) err = (int)r.StatusCode + " " + r.ReasonPhrase;
            }
            catch (Exception e) { err = e.InnerException?.Message ?? e.Message; }
        }

        internal void WaitDone() { try { task.Wait(); } catch { } }

        public bool isDone => task.IsCompleted;
        public string text => isDone ? body : "";
        public string error => isDone ? err : null;
    }
}
