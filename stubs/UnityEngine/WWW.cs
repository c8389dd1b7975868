// Stand-in for Unity's WWW (UnityEngine): the real HTTP request through HttpClient; a coroutine waits on it with yield.
using System;
using System.Collections;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        readonly Task task;
        byte[] data = new byte[0];

        public string url;
        /// <summary>Null on success, else the failure's text ("404 Not Found" for an HTTP status).</summary>
        public string error;

        public WWW(string url) : this(url, null, null) { }

        /// <summary>POST of the given body, with the given request headers.</summary>
        public WWW(string url, byte[] postData, Hashtable headers)
        {
            this.url = url;
            task = Task.Run(() => Fetch(postData, headers));
        }

        async Task Fetch(byte[] postData, Hashtable headers)
        {
            try
            {
                var request = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, url);
                if (postData != null) request.Content = new ByteArrayContent(postData);
                if (headers != null)
                    foreach (DictionaryEntry h in headers)
                        if (!request.Headers.TryAddWithoutValidation((string)h.Key, (string)h.Value))
                            request.Content?.Headers.TryAddWithoutValidation((string)h.Key, (string)h.Value);
                using var response = await client.SendAsync(request).ConfigureAwait(false);
                data = await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
            }
            catch (Exception e)
            {
                error = e.Message;
            }
        }

        public bool isDone => task.IsCompleted;
        public string text => System.Text.Encoding.UTF8.GetString(data);
        public Texture2D texture => new Texture2D { name = url, bytes = data };

        public static string EscapeURL(string s) => System.Web.HttpUtility.UrlEncode(s);
    }
}
