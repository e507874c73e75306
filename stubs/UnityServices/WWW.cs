// Stand-in for UnityEngine.WWW (the Unity engine is not available here): a real HTTP GET through
// HttpClient, but only to http://127.0.0.1 or http://localhost; any other address answers with an
// error and nothing is sent.
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction
    {
        static readonly HttpClient Client = new HttpClient();

        readonly Task _request;
        byte[] _bytes = new byte[0];
        string _error;
        Texture2D _texture;

        public WWW(string url)
        {
            this.url = url;
            Uri uri;
            if (!Uri.TryCreate(url, UriKind.Absolute, out uri) || uri.Scheme != "http" || !(uri.Host == "127.0.0.1" || uri.Host == "localhost"))
            {
                _error = "Cannot connect to destination host: only this machine may be reached";
                _request = Task.CompletedTask;
                return;
            }
            _request = Get(uri);
        }

        public string url { get; private set; }

        public bool isDone
        {
            get { return _request.IsCompleted; }
        }

        public override bool keepWaiting
        {
            get { return !isDone; }
        }

        public string error
        {
            get { return isDone ? _error : null; }
        }

        public byte[] bytes
        {
            get { return isDone ? _bytes : new byte[0]; }
        }

        public string text
        {
            get { return System.Text.Encoding.UTF8.GetString(bytes); }
        }

        public Texture2D texture
        {
            get
            {
                if (_texture == null && isDone)
                {
                    // Only the size is read (from a PNG header); what can't be read is Unity's 8x8.
                    var png = _bytes.Length >= 24 && _bytes[1] == 'P' && _bytes[2] == 'N' && _bytes[3] == 'G';
                    _texture = png ? new Texture2D(BigEndian(16), BigEndian(20)) : new Texture2D(8, 8);
                }
                return _texture;
            }
        }

        int BigEndian(int offset)
        {
            return (_bytes[offset] << 24) | (_bytes[offset + 1] << 16) | (_bytes[offset + 2] << 8) | _bytes[offset + 3];
        }

        async Task Get(Uri uri)
        {
            try
            {
                using (var response = await Client.GetAsync(uri))
                {
                    _bytes = await response.Content.ReadAsByteArrayAsync();
                    if (!response.IsSuccessStatusCode)
                    {
                        _error = (int)response.StatusCode + " " + response.ReasonPhrase;
                    }
                }
            }
            catch (HttpRequestException e)
            {
                _error = e.Message;
            }
        }
    }
}
