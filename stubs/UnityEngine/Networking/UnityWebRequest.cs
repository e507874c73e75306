// Stand-in for UnityEngine.Networking.UnityWebRequest and its handlers (the Unity engine is not available here): real HTTP through HttpClient, only to this machine; the answer is taken on a later frame.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
    public class UploadHandler : IDisposable
    {
        internal byte[] _data;
        public byte[] data => _data;
        public string contentType { get; set; }
        public void Dispose() { }
    }

    public sealed class UploadHandlerRaw : UploadHandler
    {
        public UploadHandlerRaw(byte[] data) { _data = data; }
    }

    public class DownloadHandler : IDisposable
    {
        internal byte[] _data;
        public byte[] data => _data;
        public string text => _data == null ? null : Encoding.UTF8.GetString(_data);
        public void Dispose() { }
    }

    public sealed class DownloadHandlerBuffer : DownloadHandler { }

    public sealed class UnityWebRequestAsyncOperation : AsyncOperation
    {
        internal UnityWebRequestAsyncOperation(UnityWebRequest request) { webRequest = request; }
        public UnityWebRequest webRequest { get; }
        public override bool isDone
        {
            get
            {
                if (webRequest.isDone) Complete();
                return webRequest.isDone;
            }
        }
    }

    public class UnityWebRequest : IDisposable
    {
        sealed class Answer
        {
            public long Code;
            public byte[] Body;
            public string NetworkError;
        }

        static readonly HttpClient _client = new HttpClient(new SocketsHttpHandler { UseProxy = false })
        {
            Timeout = Timeout.InfiniteTimeSpan
        };

        readonly List<KeyValuePair<string, string>> _headers = new List<KeyValuePair<string, string>>();
        Task<Answer> _task;
        CancellationTokenSource _cancel;
        int _sentFrame;
        bool _done;

        public UnityWebRequest(string url, string method)
        {
            this.url = url;
            this.method = method;
        }

        public string url { get; set; }
        public string method { get; set; }
        // Seconds; 0 waits up to 30 s.
        public int timeout { get; set; }
        public UploadHandler uploadHandler { get; set; }
        public DownloadHandler downloadHandler { get; set; }
        public long responseCode { get; private set; }
        public string error { get; private set; }
        public bool isNetworkError { get; private set; }
        public bool isHttpError => !isNetworkError && responseCode >= 400;

        public void SetRequestHeader(string name, string value)
        {
            _headers.Add(new KeyValuePair<string, string>(name, value));
        }

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            if (_task != null) throw new InvalidOperationException("UnityWebRequest has already been sent");
            var message = new HttpRequestMessage(new HttpMethod(method), url);
            if (uploadHandler != null && uploadHandler.data != null)
                message.Content = new ByteArrayContent(uploadHandler.data);
            foreach (var header in _headers)
            {
                if (message.Content != null && header.Key.Equals("Content-Type", StringComparison.OrdinalIgnoreCase))
                    message.Content.Headers.ContentType = MediaTypeHeaderValue.Parse(header.Value);
                else
                    message.Headers.TryAddWithoutValidation(header.Key, header.Value);
            }
            _cancel = new CancellationTokenSource(TimeSpan.FromSeconds(timeout > 0 ? timeout : 30));
            _sentFrame = Time.frameCount;
            var token = _cancel.Token;
            // Only this machine may be reached: another host answers with a network error, unsent.
            _task = message.RequestUri.IsLoopback
                ? Task.Run(() => Exchange(message, token))
                : Task.FromResult(new Answer { NetworkError = "Only this machine may be reached: " + message.RequestUri.Host });
            return new UnityWebRequestAsyncOperation(this);
        }

        static async Task<Answer> Exchange(HttpRequestMessage message, CancellationToken token)
        {
            try
            {
                using (message)
                using (var response = await _client.SendAsync(message, token).ConfigureAwait(false))
                {
                    var body = await response.Content.ReadAsByteArrayAsync(token).ConfigureAwait(false);
                    return new Answer { Code = (long)response.StatusCode, Body = body };
                }
            }
            catch (OperationCanceledException)
            {
                return new Answer { NetworkError = "Request timeout" };
            }
            catch (Exception ex)
            {
                return new Answer { NetworkError = ex.InnerException != null ? ex.InnerException.Message : ex.Message };
            }
        }

        // Done from the frame after the send: that frame waits for the answer (a local server answers at once).
        public bool isDone
        {
            get
            {
                if (_done || _task == null || Time.frameCount == _sentFrame) return _done;
                // Reading isDone on a later frame blocks the calling thread until the answer has
                // arrived, whereas Unity's isDone only reports progress and never waits.
                var answer = _task.GetAwaiter().GetResult();
                _done = true;
                if (answer.NetworkError != null)
                {
                    isNetworkError = true;
                    error = answer.NetworkError;
                    return true;
                }
                responseCode = answer.Code;
                if (downloadHandler != null) downloadHandler._data = answer.Body;
                if (responseCode >= 400) error = "HTTP/1.1 " + responseCode;
                return true;
            }
        }

        public void Dispose()
        {
            if (_cancel != null) _cancel.Dispose();
            _cancel = null;
        }
    }
}
