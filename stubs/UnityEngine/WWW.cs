// Stands in for the engine's WWW: real HTTP (and file://) requests a coroutine can wait for.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction, IDisposable
    {
        static readonly HttpClient client = new HttpClient();
        readonly Task<byte[]> request;
        string failure;

        // Starts the request at once.
        public WWW(string url)
        {
            this.url = url;
            request = Fetch(url);
        }

        async Task<byte[]> Fetch(string url)
        {
            try
            {
                Uri uri = new Uri(url);
                if (uri.IsFile)
                    return await File.ReadAllBytesAsync(uri.LocalPath);
                using HttpResponseMessage response = await client.GetAsync(uri);
                byte[] body = await response.Content.ReadAsByteArrayAsync();
                if (!response.IsSuccessStatusCode)
                    failure = (int)response.StatusCode + " " + response.ReasonPhrase;
                return body;
            }
            catch (Exception exception)
            {
                failure = exception is FileNotFoundException || exception is DirectoryNotFoundException ? "Couldn't open file " + url : exception.Message;
                return new byte[0];
            }
        }

        public string url { get; private set; }

        public bool isDone
        {
            get { return request.IsCompleted; }
        }

        public override bool keepWaiting
        {
            get { return !isDone; }
        }

        public float progress
        {
            // Only 0 or 1 here, unlike Unity, which reports partial download progress in between.
            get { return isDone ? 1f : 0f; }
        }

        // Null while running and when the request succeeded.
        public string error
        {
            get { return isDone ? failure : null; }
        }

        // The body once done (waiting for it if asked before).
        public byte[] bytes
        {
            get { return request.Result; }
        }

        public int size
        {
            get { return isDone ? bytes.Length : 0; }
        }

        public string text
        {
            get
            {
                byte[] body = bytes;
                int start = body.Length >= 3 && body[0] == 0xEF && body[1] == 0xBB && body[2] == 0xBF ? 3 : 0;
                return Encoding.UTF8.GetString(body, start, body.Length - start);
            }
        }

        public AssetBundle assetBundle
        {
            get { return error == null ? new AssetBundle { name = Path.GetFileName(url) } : null; }
        }

        public AudioClip audioClip
        {
            // Always an empty clip with no samples in this stub, while Unity decodes the
            // downloaded audio into the clip.
            get { return AudioClip.Create(url, 0, 1, 44100, false); }
        }

        public void Dispose()
        {
        }

        public static string EscapeURL(string s)
        {
            return Uri.EscapeDataString(s);
        }

        public static string UnEscapeURL(string s)
        {
            return Uri.UnescapeDataString(s);
        }
    }
}
