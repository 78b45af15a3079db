// Stand-in for Unity's engine: WWW and WWWForm, doing real HTTP (GET, or a urlencoded POST with a
// form) in the background. A status other than 2xx is reported in error as "<code> <reason>".
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

        public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value ?? "")); }

        public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
    }

    public class WWW : IDisposable
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };


        volatile bool done;
        byte[] body = new byte[0];
        string errorText;
        Dictionary<string, string> headers = new Dictionary<string, string>();
        readonly Texture2D textureValue = new Texture2D(2, 2);

        public WWW(string url) : this(url, (byte[])null, null) { }

        public WWW(string url, WWWForm form)
        {
            this.url = url;
            Task.Run(() => Fetch(url, form, null));
        }

        /// <summary>A GET with the given headers (posting raw data is not used by the game).</summary>
        public WWW(string url, byte[] postData, Dictionary<string, string> requestHeaders)
        {
            this.url = url;
            if (url.StartsWith("jar:"))
            {
                // The app package's assets are not here: a blank 2x2 image stands for any of them.
                body = new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G', 13, 10, 26, 10, 0, 0, 0, 13, (byte)'I', (byte)'H', (byte)'D', (byte)'R', 0, 0, 0, 2, 0, 0, 0, 2 };
                done = true;
                return;
            }
            Task.Run(() => Fetch(url, null, requestHeaders));
        }

        async Task Fetch(string url, WWWForm form, Dictionary<string, string> requestHeaders)
        {
            try
            {
                HttpRequestMessage request = new HttpRequestMessage(form == null ? HttpMethod.Get : HttpMethod.Post, url);
                if (form != null) request.Content = new FormUrlEncodedContent(form.fields);
                if (requestHeaders != null)
                    foreach (var h in requestHeaders)
                        request.Headers.TryAddWithoutValidation(h.Key, h.Value);
                using (HttpResponseMessage response = await client.SendAsync(request))
                {
                    body = await response.Content.ReadAsByteArrayAsync();
                    var all = response.Headers.Concat(response.Content.Headers);
                    Dictionary<string, string> received = new Dictionary<string, string>();
                    received["STATUS"] = "HTTP/1.1 " + (int)response.StatusCode + " " + response.ReasonPhrase;
                    foreach (var h in all) received[h.Key.ToUpperInvariant()] = string.Join(", ", h.Value);
                    headers = received;
                    if ((int)response.StatusCode < 200 || (int)response.StatusCode >= 300)
                        errorText = (int)response.StatusCode + " " + response.ReasonPhrase;
                }
            }
            catch (Exception e)
            {
                errorText = e is TaskCanceledException ? "Request timeout" : e.Message;
            }
            done = true;
        }

        public string url { get; private set; }
        public bool isDone { get { return done; } }
        /// <summary>
        /// Progress jumps from 0 to 1 when the request ends, while Unity reports partial progress
        /// during a download.
        /// </summary>
        public float progress { get { return done ? 1f : 0f; } }
        public string error { get { return done ? errorText : null; } }
        public byte[] bytes { get { return done ? body : new byte[0]; } }
        public string text { get { return done ? Encoding.UTF8.GetString(body) : ""; } }
        public Dictionary<string, string> responseHeaders { get { return done ? headers : new Dictionary<string, string>(); } }
        /// <summary>Images are not decoded: a blank placeholder texture.</summary>
        public Texture2D texture { get { return textureValue; } }

        /// <summary>
        /// This does nothing and lets the request run on, while Unity's Dispose aborts the request
        /// and frees its data.
        /// </summary>
        public void Dispose() { }
    }
}
