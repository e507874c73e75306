// Stand-in for the Facebook SDK for Unity (Facebook.Unity; not served by any registry): sign-in
// answers for the local user named in FB.StandIn, and Graph calls answer from that user's profile
// and friend list. Nothing is sent over the network; callbacks run at once. The access token is kept
// on the device, in its own file under Application.persistentDataPath, as the SDK keeps it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using MiniJSON;
using UnityEngine;

namespace Facebook.Unity
{
    /// <summary>
    /// Delegates, the FB facade and result types let game code sign in, share and query Graph data
    /// against the StandIn settings. A successful login writes the token file, Init reads it back
    /// and LogOut deletes it. Every Graph query goes through API, which refuses when no token is
    /// current; otherwise it builds an answer dictionary, serializes it with MiniJSON and parses it
    /// back, so RawResult and ResultDictionary always agree.
    /// </summary>
    public delegate void InitDelegate();

    public delegate void FacebookDelegate<T>(T result) where T : IResult;

    public enum HttpMethod
    {
        GET,
        POST,
        DELETE
    }

    public static class FB
    {
        // The stand-in's settings: the local user sign-in answers for, and what was shared.
        public static class StandIn
        {
            public static string UserId = "10000000000001";
            public static string Name = "Local Player";
            public static List<string> FriendIds = new List<string>();
            public static bool LoginSucceeds = true;
            public static string PictureUrl = string.Empty;
            public static readonly List<string> SharedLinks = new List<string>();
        }

        public static bool IsInitialized { get; private set; }

        public static bool IsLoggedIn
        {
            get { return AccessToken.CurrentAccessToken != null; }
        }

        static string TokenPath
        {
            get { return Path.Combine(Application.persistentDataPath, "facebook-access-token.txt"); }
        }

        // Restores the token a login kept (token, user id, permissions: a line each).
        public static void Init(InitDelegate onInitComplete)
        {
            var kept = File.Exists(TokenPath) ? File.ReadAllLines(TokenPath) : null;
            AccessToken.CurrentAccessToken = kept != null && kept.Length == 3
                ? new AccessToken(kept[0], kept[1], kept[2].Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).ToList())
                : null;
            IsInitialized = true;
            if (onInitComplete != null)
            {
                onInitComplete();
            }
        }

        public static void ActivateApp()
        {
        }

        public static void LogInWithReadPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
        {
            var result = new Result();
            if (StandIn.LoginSucceeds)
            {
                var granted = permissions != null ? new List<string>(permissions) : new List<string>();
                AccessToken.CurrentAccessToken = new AccessToken("standin-" + StandIn.UserId, StandIn.UserId, granted);
                File.WriteAllLines(TokenPath, new[] { AccessToken.CurrentAccessToken.TokenString, StandIn.UserId, string.Join(",", granted) });
                result.AccessToken = AccessToken.CurrentAccessToken;
                result.Set(new Dictionary<string, object> { { "user_id", StandIn.UserId }, { "access_token", AccessToken.CurrentAccessToken.TokenString }, { "granted_permissions", string.Join(",", granted) } });
            }
            else
            {
                result.Cancelled = true;
                result.Set(new Dictionary<string, object> { { "cancelled", true } });
            }
            Debug.Log("FB login " + (StandIn.LoginSucceeds ? "as " + StandIn.UserId : "cancelled"));
            if (callback != null)
            {
                callback(result);
            }
        }

        public static void LogOut()
        {
            AccessToken.CurrentAccessToken = null;
            if (File.Exists(TokenPath))
            {
                File.Delete(TokenPath);
            }
        }

        public static void ShareLink(Uri contentURL, string contentTitle, string contentDescription, Uri photoURL, FacebookDelegate<IShareResult> callback)
        {
            StandIn.SharedLinks.Add(contentURL.ToString());
            var result = new Result();
            result.PostId = StandIn.UserId + "_" + StandIn.SharedLinks.Count;
            result.Set(new Dictionary<string, object> { { "postId", result.PostId } });
            if (callback != null)
            {
                callback(result);
            }
        }

        // Answers "me", "me/friends", "<id>/picture" and "me?fields=..." from StandIn.
        public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback)
        {
            var result = new Result();
            if (!IsLoggedIn)
            {
                result.Error = "An active access token must be used to query information about the current user.";
            }
            else
            {
                var parts = query.TrimStart('/').Split(new[] { '?' }, 2);
                var path = parts[0].Split('/');
                var id = path[0] == "me" ? StandIn.UserId : path[0];
                var fields = parts.Length > 1 ? QueryValue(parts[1], "fields") : null;
                if (id != StandIn.UserId && !StandIn.FriendIds.Contains(id))
                {
                    result.Error = "Unsupported get request. Object with ID '" + id + "' does not exist.";
                }
                else if (path.Length > 1 && path[1].StartsWith("friends"))
                {
                    result.Set(new Dictionary<string, object> { { "data", FriendList() } });
                }
                else if (path.Length > 1 && path[1] == "picture")
                {
                    result.Set(Picture());
                }
                else
                {
                    result.Set(Profile(id, fields));
                }
            }
            if (callback != null)
            {
                callback(result);
            }
        }

        static Dictionary<string, object> Profile(string id, string fields)
        {
            var profile = new Dictionary<string, object>();
            var isMe = id == StandIn.UserId;
            foreach (var field in SplitFields(fields ?? "id,name"))
            {
                if (isMe && field == "name")
                {
                    profile["name"] = StandIn.Name;
                }
                else if (isMe && field == "first_name")
                {
                    profile["first_name"] = StandIn.Name.Split(' ')[0];
                }
                else if (isMe && field == "last_name" && StandIn.Name.Contains(" "))
                {
                    profile["last_name"] = StandIn.Name.Substring(StandIn.Name.IndexOf(' ') + 1);
                }
                else if (field == "picture")
                {
                    profile["picture"] = Picture();
                }
                else if (isMe && field.StartsWith("context"))
                {
                    var mutual = new Dictionary<string, object> { { "data", FriendList() } };
                    profile["context"] = new Dictionary<string, object> { { "mutual_friends", mutual } };
                }
            }
            profile["id"] = id;
            return profile;
        }

        static List<object> FriendList()
        {
            return StandIn.FriendIds.Select(f => (object)new Dictionary<string, object> { { "id", f } }).ToList();
        }

        static Dictionary<string, object> Picture()
        {
            var data = new Dictionary<string, object> { { "url", StandIn.PictureUrl }, { "is_silhouette", true } };
            return new Dictionary<string, object> { { "data", data } };
        }

        static string QueryValue(string query, string key)
        {
            foreach (var pair in query.Split('&'))
            {
                if (pair.StartsWith(key + "="))
                {
                    return pair.Substring(key.Length + 1);
                }
            }
            return null;
        }

        // Splits "a,b.fields(c,d),e" at the commas outside parentheses.
        static List<string> SplitFields(string fields)
        {
            var list = new List<string>();
            int depth = 0, start = 0;
            for (int i = 0; i <= fields.Length; i++)
            {
                if (i == fields.Length || (fields[i] == ',' && depth == 0))
                {
                    list.Add(fields.Substring(start, i - start).Trim());
                    start = i + 1;
                }
                else if (fields[i] == '(')
                {
                    depth++;
                }
                else if (fields[i] == ')')
                {
                    depth--;
                }
            }
            return list;
        }

        class Result : ILoginResult, IGraphResult, IShareResult
        {
            public string Error { get; set; }
            public bool Cancelled { get; set; }
            public string RawResult { get; private set; }
            public IDictionary<string, object> ResultDictionary { get; private set; }
            public AccessToken AccessToken { get; set; }
            public string PostId { get; set; }

            // The raw text is what the SDK would have received; the dictionary is its parse.
            public void Set(Dictionary<string, object> answer)
            {
                RawResult = Json.Serialize(answer);
                ResultDictionary = Json.Deserialize(RawResult) as Dictionary<string, object>;
            }
        }
    }

    public interface IResult
    {
        string Error { get; }
        bool Cancelled { get; }
        string RawResult { get; }
        IDictionary<string, object> ResultDictionary { get; }
    }

    public interface ILoginResult : IResult
    {
        AccessToken AccessToken { get; }
    }

    public interface IGraphResult : IResult
    {
    }

    public interface IShareResult : IResult
    {
        string PostId { get; }
    }

    public class AccessToken
    {
        /// <summary>
        /// Holds only the token string, user id and permissions, unlike the SDK's AccessToken,
        /// which also carries an expiration time.
        /// </summary>
        public AccessToken(string tokenString, string userId, List<string> permissions)
        {
            TokenString = tokenString;
            UserId = userId;
            Permissions = permissions;
        }

        public static AccessToken CurrentAccessToken { get; internal set; }
        public string TokenString { get; private set; }
        public string UserId { get; private set; }
        public IEnumerable<string> Permissions { get; private set; }
    }
}
