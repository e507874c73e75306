/*
 * Posts a JSON body to the REST server from a coroutine and reports through one callback taking
 * error and result. Service classes call Post with a path, and Run joins it to BaseUrl, sends the
 * request and sorts the outcome into three cases: a transport failure marks the server as down, an
 * HTTP error reads the server's code, and a success deserializes the text into T. Whenever error
 * is set, result stays default(T).
 */
using System;
using System.Collections;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.Networking;
using Zalvevex.Common;

namespace Zalvevex.Http
{
    /// <summary>
    /// Sends a request body as JSON to the REST server in a coroutine and hands the parsed answer,
    /// or the error, to the handler. A refused request's error is the server's error code.
    /// </summary>
    public class RequestRunner : Manager<RequestRunner>
    {
        public delegate void RequestFinishedHandler<T>(string error, T result);

        /// <summary>
        /// Passed to UnityWebRequest.timeout, in seconds.
        /// </summary>
        public const int TimeoutSeconds = 10;

        /// <summary>
        /// Cached after the first lookup; while no settings asset is found it stays null and is
        /// looked up again on each read.
        /// </summary>
        private static string _baseUrl;

        private static readonly JsonSerializerSettings _jsonSettings = new JsonSerializerSettings
        {
            // Dates stay strings; the models parse them themselves.
            DateParseHandling = DateParseHandling.None,
            NullValueHandling = NullValueHandling.Ignore
        };

        /// <summary>
        /// Taken from Resources/RestSettings unless set.
        /// </summary>
        public static string BaseUrl
        {
            get
            {
                if (string.IsNullOrEmpty(_baseUrl))
                {
                    RestSettings settings = Resources.Load<RestSettings>(RestSettings.ResourcePath);
                    _baseUrl = settings != null ? settings.baseUrl : null;
                }
                return _baseUrl;
            }
            set { _baseUrl = value; }
        }

        /// <summary>
        /// False after a request could not reach the server, true again after one did.
        /// </summary>
        public bool ServerRunning { get; private set; }

        protected override void Initialize()
        {
            base.Initialize();
            // Starts true, so nothing reads as offline before a request has failed.
            ServerRunning = true;
        }

        public void Post<T>(string path, object body, RequestFinishedHandler<T> callback)
        {
            // The callback runs only after the coroutine's first yield, so it never runs inside
            // Post.
            StartCoroutine(Run(path, body, callback));
        }

        private IEnumerator Run<T>(string path, object body, RequestFinishedHandler<T> callback)
        {
            // Joins with exactly one slash, e.g. "base/" and "/TeamService/GetTeam" give
            // "base/TeamService/GetTeam".
            string url = BaseUrl.TrimEnd('/') + "/" + path.TrimStart('/');
            string error = null;
            T result = default(T);

            // The request is disposed before the callback runs, so everything the callback needs
            // is first copied into error and result.
            using (UnityWebRequest request = new UnityWebRequest(url, RestMethods.POST.ToString()))
            {
                request.uploadHandler = new UploadHandlerRaw(Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(body)));
                request.downloadHandler = new DownloadHandlerBuffer();
                request.SetRequestHeader("Content-Type", RestHeadersValues.ApplicationJson);
                request.SetRequestHeader("Accept", RestHeadersValues.ApplicationJson);
                request.timeout = TimeoutSeconds;

                yield return request.SendWebRequest();

                // Only a transport failure marks the server as down; any HTTP status answer shows
                // it was reached.
                if (request.isNetworkError)
                {
                    ServerRunning = false;
                    error = string.IsNullOrEmpty(request.error) ? "NETWORK_ERROR" : request.error;
                }
                else
                {
                    ServerRunning = true;
                    string text = request.downloadHandler.text;
                    if (request.isHttpError)
                    {
                        // Falls back to Unity's own error text when the body holds no string Error
                        // field.
                        error = ReadErrorCode(text) ?? request.error;
                    }
                    else
                    {
                        try
                        {
                            result = JsonConvert.DeserializeObject<T>(text, _jsonSettings);
                        }
                        catch (JsonException e)
                        {
                            Debug.LogWarning("Bad answer from " + path + ": " + e.Message);
                            // A body that does not fit T is logged and reported as SERVER_ERROR,
                            // with result left at default.
                            error = "SERVER_ERROR";
                        }
                    }
                }
            }

            // A null callback is allowed; the request still runs and still updates ServerRunning.
            if (callback != null)
                callback(error, result);
        }

        /// <summary>
        /// A refused request answers {"Error": "CODE"}.
        /// </summary>
        private static string ReadErrorCode(string text)
        {
            try
            {
                JObject answer = JObject.Parse(text);
                // Matched case-insensitively, so "error" also counts; a non-string value such as
                // {"Error": 5} gives null.
                JToken code = answer.GetValue("Error", StringComparison.OrdinalIgnoreCase);
                return code != null && code.Type == JTokenType.String ? (string)code : null;
            }
            catch (JsonException)
            {
                // Text that is not a JSON object, such as an HTML page, gives null so the caller
                // falls back.
                return null;
            }
        }
    }
}
