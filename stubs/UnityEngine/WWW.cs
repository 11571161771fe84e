// Stand-in for Unity's WWW: a real HTTP GET (HttpClient with its default handler, so the standard
// http_proxy variable applies), its text, error and texture (width and height read from the PNG),
// and EscapeURL's form encoding.
using System;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW
    {
        private static HttpClient _client;
        private readonly Task<(byte[] body, string error)> _request;
        private Texture2D _texture;

        public WWW(string url)
        {
            _client ??= new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
            _request = Task.Run(() => Get(url));
        }

        private static async Task<(byte[], string)> Get(string url)
        {
            try
            {
                using HttpResponseMessage response = await _client.GetAsync(url).ConfigureAwait(false);
                byte[] body = await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                return (body, response.IsSuccessStatusCode ? null : (int)response.StatusCode + " " + response.ReasonPhrase);
            }
            catch (Exception e)
            {
                return (Array.Empty<byte>(), e.Message);
            }
        }

        public bool isDone => _request.IsCompleted;

        // null when the download succeeded or is not done.
        public string error => isDone ? _request.Result.error : null;

        public string text => isDone ? Encoding.UTF8.GetString(_request.Result.body) : "";

        // A PNG's size from its IHDR chunk; anything else gives Unity's 8 x 8 question-mark texture.
        public Texture2D texture
        {
            get
            {
                if (_texture == null)
                {
                    byte[] png = isDone ? _request.Result.body : Array.Empty<byte>();
                    bool isPng = png.Length >= 24 && png[0] == 0x89 && png[1] == 'P' && png[2] == 'N' && png[3] == 'G';
                    _texture = isPng ? new Texture2D(BigEndian(png, 16), BigEndian(png, 20)) : new Texture2D(8, 8);
                }
                return _texture;
            }
        }

        private static int BigEndian(byte[] bytes, int at) => bytes[at] << 24 | bytes[at + 1] << 16 | bytes[at + 2] << 8 | bytes[at + 3];

        internal void WaitUntilDone() => _request.Wait();

        // Form encoding: "a b" becomes "a+b".
        public static string EscapeURL(string s) => WebUtility.UrlEncode(s);
    }
}
