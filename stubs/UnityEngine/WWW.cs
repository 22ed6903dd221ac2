// Stand-in for Unity's API (UnityEngine.WWW, WWWForm): reads files (file:// URLs or plain paths)
// and loopback http URLs (127.0.0.1, localhost) through HttpClient; any other host is an error.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public sealed class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> m_Fields = new List<KeyValuePair<string, string>>();
        public void AddField(string fieldName, string value) => m_Fields.Add(new KeyValuePair<string, string>(fieldName, value));
    }

    public sealed class WWW : IDisposable
    {
        static readonly HttpClient s_Http = new HttpClient();
        volatile bool m_Done;
        byte[] m_Bytes;
        string m_Error;
        Texture2D m_Texture;
        AssetBundle m_Bundle;

        public WWW(string url) : this(url, null) { }

        public WWW(string url, WWWForm form)
        {
            this.url = url;
            Uri uri;
            if (!Uri.TryCreate(url, UriKind.Absolute, out uri) || uri.IsFile)
            {
                string path = uri != null && uri.IsFile ? uri.LocalPath : url;
                if (File.Exists(path)) m_Bytes = File.ReadAllBytes(path);
                else m_Error = "Couldn't open file " + path;
                m_Done = true;
            }
            else if ((uri.Scheme == "http" || uri.Scheme == "https") && uri.IsLoopback)
                _ = Fetch(uri, form);
            else
            {
                m_Error = "Cannot connect to destination host";
                m_Done = true;
            }
        }

        async Task Fetch(Uri uri, WWWForm form)
        {
            try
            {
                var resp = form == null ? await s_Http.GetAsync(uri).ConfigureAwait(false)
                                        : await s_Http.PostAsync(uri, new FormUrlEncodedContent(form.m_Fields)).ConfigureAwait(false);
                m_Bytes = await resp.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                if (!resp.IsSuccessStatusCode) m_Error = (int)resp.StatusCode + " " + resp.ReasonPhrase;
            }
            catch (Exception ex) { m_Error = ex.Message; }
            finally { m_Done = true; }
        }

        public string url { get; }
        public bool isDone => m_Done;
        /// <summary>
        /// progress here is only 0 or 1, while Unity's WWW reports the fraction downloaded so far.
        /// </summary>
        public float progress => m_Done ? 1f : 0f;
        public string error => m_Done ? m_Error : null;
        public byte[] bytes => m_Done ? m_Bytes ?? new byte[0] : null;
        public string text => m_Done && m_Bytes != null ? new StreamReader(new MemoryStream(m_Bytes), Encoding.UTF8, true).ReadToEnd() : "";

        /// <summary>A texture of the size a PNG's header gives; otherwise Unity's 8x8 "could not decode" one.</summary>
        public Texture2D texture
        {
            get
            {
                if (m_Texture != null || !m_Done) return m_Texture;
                var b = m_Bytes ?? new byte[0];
                bool png = b.Length >= 24 && b[1] == 'P' && b[2] == 'N' && b[3] == 'G';
                m_Texture = png ? new Texture2D(BigEndian(b, 16), BigEndian(b, 20)) : new Texture2D(8, 8);
                m_Texture.name = Path.GetFileNameWithoutExtension(url);
                return m_Texture;
            }
        }

        /// <summary>The downloaded data as a bundle whose main asset holds its bytes.</summary>
        public AssetBundle assetBundle
        {
            get
            {
                if (m_Bundle == null && m_Done && m_Error == null && m_Bytes != null)
                    m_Bundle = new AssetBundle(new TextAsset(m_Bytes) { name = Path.GetFileNameWithoutExtension(url) });
                return m_Bundle;
            }
        }

        static int BigEndian(byte[] b, int i) => (b[i] << 24) | (b[i + 1] << 16) | (b[i + 2] << 8) | b[i + 3];

        /// <summary>
        /// Dispose leaves a running Fetch going, and that fetch can set the bytes again when it
        /// ends. Unity's Dispose aborts a download in progress.
        /// </summary>
        public void Dispose()
        {
            m_Bytes = null;
            m_Bundle = null;
        }
    }
}
