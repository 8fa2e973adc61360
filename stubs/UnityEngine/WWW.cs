// Stand-in for UnityEngine.WWW and WWWForm: real HTTP requests made in the background with HttpClient (HTTP_PROXY honoured).
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using UnityEngine.StandIn;

namespace UnityEngine
{
    /// <summary>
    /// Unity's WWW also has Dispose, which is absent here.
    /// </summary>
    public class WWW : IAwaitable
    {
        static readonly HttpClient sClient = new HttpClient();
        readonly Task mTask;
        byte[] mBytes = new byte[0];
        string mError;
        Dictionary<string, string> mHeaders = new Dictionary<string, string>();

        public WWW(string url) { mTask = Task.Run(() => Fetch(new HttpRequestMessage(HttpMethod.Get, url))); }
        public WWW(string url, WWWForm form)
        {
            var request = new HttpRequestMessage(HttpMethod.Post, url) { Content = new ByteArrayContent(form.data) };
            foreach (KeyValuePair<string, string> h in form.headers)
                if (!request.Headers.TryAddWithoutValidation(h.Key, h.Value)) request.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
            mTask = Task.Run(() => Fetch(request));
        }

        async Task Fetch(HttpRequestMessage request)
        {
            try
            {
                using (HttpResponseMessage response = await sClient.SendAsync(request).ConfigureAwait(false))
                {
                    var headers = new Dictionary<string, string>();
                    headers["STATUS"] = "HTTP/" + response.Version + " " + (int)response.StatusCode + " " + response.ReasonPhrase;
                    foreach (var h in response.Headers) headers[h.Key.ToUpperInvariant()] = string.Join(", ", h.Value);
                    foreach (var h in response.Content.Headers) headers[h.Key.ToUpperInvariant()] = string.Join(", ", h.Value);
                    mBytes = await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                    mHeaders = headers;
                    if (!response.IsSuccessStatusCode) mError = (int)response.StatusCode + " " + response.ReasonPhrase;
                }
            }
            catch (Exception e) { mError = e.Message; }
        }

        public bool isDone { get { return mTask.IsCompleted; } }
        bool IAwaitable.IsDone { get { return isDone; } }
        public string error { get { return isDone ? mError : null; } }
        public byte[] bytes { get { return isDone ? mBytes : new byte[0]; } }
        public string text { get { return Encoding.UTF8.GetString(bytes); } }
        public Dictionary<string, string> responseHeaders { get { return isDone ? mHeaders : new Dictionary<string, string>(); } }
    }

    /// <summary>
    /// Only text fields; Unity's AddBinaryData and multipart bodies are absent here.
    /// </summary>
    public class WWWForm
    {
        readonly StringBuilder mData = new StringBuilder();

        public void AddField(string fieldName, string value)
        {
            if (mData.Length > 0) mData.Append('&');
            mData.Append(WebUtility.UrlEncode(fieldName)).Append('=').Append(WebUtility.UrlEncode(value));
        }

        public byte[] data { get { return Encoding.UTF8.GetBytes(mData.ToString()); } }
        public Dictionary<string, string> headers
        {
            get { return new Dictionary<string, string> { { "Content-Type", "application/x-www-form-urlencoded" } }; }
        }
    }
}
