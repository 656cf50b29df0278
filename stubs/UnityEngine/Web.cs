// Stand-in for the Unity engine: WWW and WWWForm over System.Net.Http (file:// reads the local file).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWWForm
    {
        internal List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value ?? "")); }
        public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
        public byte[] data { get { return new FormUrlEncodedContent(fields).ReadAsByteArrayAsync().Result; } }
    }

    public class WWW : IDisposable
    {
        static readonly HttpClient client = new HttpClient();
        readonly Task<byte[]> task;
        string m_error;

        public WWW(string url) : this(url, (WWWForm)null) { }
        public WWW(string url, WWWForm form)
        {
            task = Fetch(url, form);
        }

        public bool isDone { get { return task.IsCompleted; } }
        /// <summary>
        /// Progress jumps from 0 to 1 on completion, where Unity reports values in between during a
        /// download.
        /// </summary>
        public float progress { get { return isDone ? 1f : 0f; } }
        public string error { get { return isDone ? m_error : null; } }
        public byte[] bytes { get { return task.IsCompleted && task.Status == TaskStatus.RanToCompletion ? task.Result ?? new byte[0] : new byte[0]; } }
        public string text { get { return new UTF8Encoding(false).GetString(bytes).TrimStart('\uFEFF'); } }
        /// <summary>
        /// Dispose does nothing, so the request still runs to its end, where Unity's Dispose aborts
        /// it.
        /// </summary>
        public void Dispose() { }

        async Task<byte[]> Fetch(string url, WWWForm form)
        {
            try
            {
                if (url.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
                {
                    string path = Uri.UnescapeDataString(url.Substring(7));
                    if (File.Exists(path)) return await File.ReadAllBytesAsync(path).ConfigureAwait(false);
                    m_error = "Couldn't open file " + path;
                    return null;
                }
                HttpResponseMessage res = form == null ? await client.GetAsync(url).ConfigureAwait(false)
                    : await client.PostAsync(url, new FormUrlEncodedContent(form.fields)).ConfigureAwait(false);
                byte[] body = await res.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                if (!res.IsSuccessStatusCode) m_error = (int)res.StatusCode + " " + res.ReasonPhrase;
                return body;
            }
            catch (Exception e)
            {
                m_error = (e.InnerException ?? e).Message;
                return null;
            }
        }
    }
}
