/*
 * Wraps the Facebook SDK for initialisation, login, logout, Graph API requests, sharing and avatar
 * downloads, and turns the JSON replies into state held elsewhere. Initialize starts FB.Init. Its
 * callback, or a successful Login, sends the analytics and basic-info requests. Login also sends
 * one full-profile request. Handlers parse each reply and push the results into UserManager,
 * AnalyticsManager, PersistentStorage, or a new meta entity carrying FacebookTD. Failures and
 * cancellations reach callers through the BetterEvent fields. All requests are asynchronous, so
 * results arrive in SDK callbacks after the public method has returned.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Zalvevex.Common;
using UnityEngine;
using Facebook.Unity;
using MiniJSON;
using System.Linq;
using System.Globalization;

namespace Zalvevex
{
    public class FacebookUtil
    {
        /// <summary>
        /// The contexts are kept only so HandleAllResult can create meta entities.
        /// </summary>
        protected FacebookUtil(Contexts contexts)
        {
            _contexts = contexts;
        }

        #region public fields
        /// <summary>
        /// Each string event carries a human-readable message describing what went wrong.
        /// </summary>
        public BetterEvent<string> UserCancelledLogin     = new BetterEvent<string>();
        public BetterEvent<string> FacebookLoginError     = new BetterEvent<string>();
        public BetterEvent<string> FacebookConnectionError= new BetterEvent<string>();
        public BetterEvent<string> FacebookPermissionError= new BetterEvent<string>();
		public BetterEvent UserLoggedIn = new BetterEvent ();
        #endregion

        #region private fields
        private Contexts _contexts;
        /// <summary>
        /// The enum value's name becomes the type= query parameter of both picture requests.
        /// </summary>
        private static string _avatarSize = FbAvatarSize.square.ToString();
        /// <summary>
        /// Storage key under which the last downloaded mutual-friend ids are kept.
        /// </summary>
        private static string saveKey = "tbs.facebook.friendsIds";
        /// <summary>
        /// Static, so it is shared by all instances: only the first Initialize in the process
        /// reaches the SDK.
        /// </summary>
        private static bool Initialized = false;
        #endregion

        #region public functions

		public void Initialize()
		{
			InitializeFacebookSDK ();
		}

        public bool IsLoggedIn
        {
            get
            {
                return (FB.IsInitialized && FB.IsLoggedIn);
            }
        }

        private void InitializeFacebookSDK()
        {
            // The flag is set as soon as init is started, not when it finishes, so a second call
            // returns even while FB.Init is still pending.
            if (Initialized)
            {
                return;
            }

            if (!FB.IsInitialized)
            {
                // FB.Init is asynchronous; activation and follow-up requests happen in
                // DefaultInitializeCallback.
                FB.Init(DefaultInitializeCallback);
            }
            else
            {
                FB.ActivateApp();
            }

            Initialized = true;
        }

        /// <summary>
        /// Runs once FB.Init finishes. A login restored from an earlier session triggers the
        /// profile requests straight away.
        /// </summary>
        private void DefaultInitializeCallback()
        {
            if (FB.IsInitialized)
            {
                FB.ActivateApp();
                if (FB.IsLoggedIn)
                {
                    RetriveFacebookInfos ();
                }

				AccessToken currentToken = AccessToken.CurrentAccessToken;
				if (currentToken != null)
				{
					// Records the user id with an empty name; HandleBasicInfo later supplies the
					// first name through the same call.
					Manager<UserManager>.Instance.SetFacebookData (currentToken.UserId, string.Empty);
				}

				// Raised whenever the SDK initialised, whether or not a user is logged in.
				UserLoggedIn.Invoke ();
            }
        }

        /// <summary>
        /// When useDefaultPermissions is false, customPerms is passed to the SDK exactly as given.
        /// </summary>
        public void Login(FacebookDelegate<ILoginResult> callback = null, bool useDefaultPermissions = true, List<string> customPerms = null)
		{
			List<string> requestedPermissions = useDefaultPermissions ?
				new List<string>() { "public_profile", "email", "user_friends" }
				: customPerms;
            FB.LogInWithReadPermissions(requestedPermissions, (res) => 
            {
                DefaultLoginCallback(res, callback);
            });
        }

        /// <summary>
        /// On success the data requests are only dispatched here, so the app callback and
        /// UserManager run before any reply arrives. Every other outcome, errors included, raises
        /// UserCancelledLogin and still hands the result to the app callback.
        /// </summary>
        private void DefaultLoginCallback(ILoginResult result, FacebookDelegate<ILoginResult> appCallback = null)
        {
            if (FB.IsLoggedIn)
            {
				AccessToken currentToken = AccessToken.CurrentAccessToken;

				CollectAllData ();
				RetriveFacebookInfos ();

                if (appCallback != null)
                {
                    appCallback(result);
                }

				Manager<UserManager>.Instance.LoggedInToFacebook (currentToken.UserId);
            }
            else
            {
                UserCancelledLogin.Invoke("User cancelled login");

                if (appCallback != null)
                {
                    appCallback(result);
                }
            }
        }

        public void CollectAllData()
        {
            // Permissions is empty while logged out, so this returns whenever no user is logged
            // in.
            if (!FB.IsLoggedIn)
            {
                if (!Permissions.Contains("public_profile") || !Permissions.Contains("user_friends")) {
                    return;
                }
            }

			// A single request gathers profile fields, mutual friends, picture and cover;
			// HandleAllResult parses the reply.
			FB.API ("me?fields=gender,age_range,email,context.fields(mutual_friends),picture,cover,name,first_name,last_name,link,locale,timezone,updated_time,verified", HttpMethod.GET, HandleAllResult);    
        }

        public void Logout(FacebookDelegate<ILoginResult> callback = null)
        {
			FB.LogOut();

			Manager<UserManager>.Instance.LoggedOutFromFacebook ();
        }

        public void BasicInfo()
        {
            // Because Permissions is empty while logged out, this condition holds whenever no one
            // is logged in, and the permission error is raised.
            if (!FB.IsLoggedIn && !Permissions.Contains("public_profile"))
            {
                FacebookPermissionError.Invoke("We have no permissions for public profile info");
                return;
            }

            FB.API("/me?fields=name,id", HttpMethod.GET, HandleBasicInfo);
        }

        void HandleBasicInfo(IGraphResult result)
        {
			// Errors and cancellations are dropped silently here; only an empty raw body raises
			// FacebookLoginError.
			if (RequestError (result)) 
			{
				return;
			}

			if (!string.IsNullOrEmpty (result.RawResult))
			{
				Dictionary<string, object> fbresult = Json.Deserialize (result.RawResult) as Dictionary<string, object>;
				if (fbresult == null)
				{
					return;
				}

				string fullName = string.Empty;
				string userId = string.Empty;

				if (fbresult.ContainsKey ("name"))
				{
					fullName = (string)fbresult ["name"];
				}

				if (fbresult.ContainsKey ("id"))
				{
					userId = (string)fbresult ["id"];
				}

	            // The first name is the text before the first space, e.g. "Ana Maria Lopez" gives
	            // "Ana". An empty full name yields an empty string, which the check below rejects.
	            string name = fullName.Split (' ') [0];
				if (!string.IsNullOrEmpty (fullName) && !string.IsNullOrEmpty (userId))
				{
					Manager<UserManager>.Instance.SetFacebookData (userId, name);
				}
			}
			else
			{
				FacebookLoginError.Invoke ("Error occurs in login facebook process");
			}
        }

		/// <summary>
		/// A supplied callback replaces HandleAnalyticsResult entirely.
		/// </summary>
		public void AnalyticsInfo (FacebookDelegate<IGraphResult> callback = null)
		{
			if (!FB.IsLoggedIn && !Permissions.Contains ("public_profile"))
			{
				return;
			}

			FB.API ("/me?fields=gender,age_range,email", HttpMethod.GET, callback != null ? callback : HandleAnalyticsResult);
		}

		void HandleAllResult (IGraphResult result)
		{
			if (result == null)
			{
				return;
			}

			if (!string.IsNullOrEmpty (result.RawResult))
			{
				Dictionary<string, object> fbresult = Json.Deserialize (result.RawResult) as Dictionary<string, object>;
				if (fbresult == null)
				{
					return;
				}

				FBData tdData = new FBData ();
				FriendList friendList = new FriendList ();
				List<FriendEntry> friends = new List<FriendEntry> ();

				if (fbresult.ContainsKey ("context"))
				{
					// Nested objects are read from the SDK's own parsed ResultDictionary, not from
					// fbresult, and are accessed as IDictionary.
					var contextField = result.ResultDictionary["context"] as IDictionary;
					if (contextField.Contains ("mutual_friends"))
					{
						var mutualFriends = contextField ["mutual_friends"] as IDictionary;
						if (mutualFriends.Contains ("data"))
						{
							var data = mutualFriends ["data"] as List<object>;
							FriendEntry entry = new FriendEntry ();

							foreach (var friend in data)
							{
								var friendData = friend as IDictionary;

								if (friendData.Contains ("id"))
								{
									entry.id = (string)friendData ["id"];
								}

								if (friendData.Contains ("name"))
								{
									entry.name = (string)friendData ["name"];
								}

								friends.Add (entry);
							}

						}
					}
				}

				if (fbresult.ContainsKey ("gender"))
				{
					// Gender is stored in persistent storage as well as in the profile data.
					PersistentStorage.SetString ("tbs.userInfo.gender", (string)fbresult ["gender"]);
					tdData.gender = (string)fbresult ["gender"];
				}

				if (fbresult.ContainsKey ("age_range"))
				{
					var ageRange = fbresult ["age_range"] as Dictionary <string, object>;
					if (ageRange.ContainsKey ("min"))
					{
						// The lower bound of the age range is used as the age, e.g. {"min":21}
						// stores 21 and puts "21" in tdData.
						PersistentStorage.SetInt ("tbs.userInfo.age", Convert.ToInt32 (ageRange ["min"]));
						tdData.age = Convert.ToInt32 (ageRange ["min"]).ToString ();
					}
				}

				if (fbresult.ContainsKey ("email"))
				{
					tdData.email = (string)fbresult ["email"];
				}

				if (fbresult.ContainsKey ("name"))
				{
					tdData.name = (string)fbresult ["name"];
				}

				if (fbresult.ContainsKey ("first_name"))
				{
					tdData.firstName = (string)fbresult ["first_name"];
				}

				if (fbresult.ContainsKey ("last_name"))
				{
					tdData.lastName = (string)fbresult ["last_name"];
				}

				if (fbresult.ContainsKey ("verified"))
				{
					tdData.verified = (bool)fbresult ["verified"];
				}

				if (fbresult.ContainsKey ("updated_time"))
				{
					tdData.updatedTime = (string)fbresult [ "updated_time"];
				}

				if (fbresult.ContainsKey ("timezone"))
				{
					// Convert.ToInt32 rounds a fractional offset to the nearest even integer on
					// ties, e.g. 5.5 becomes "6".
					tdData.timezone = Convert.ToInt32 (fbresult ["timezone"]).ToString ();
				}

				if (fbresult.ContainsKey ("locale"))
				{
					tdData.locale = (string)fbresult ["locale"];
				}

				if (fbresult.ContainsKey ("link"))
				{
					tdData.link = (string)fbresult [ "link"];
				}

				if (fbresult.ContainsKey ("cover"))
				{
					var coverField = result.ResultDictionary["cover"] as IDictionary;
					var cover = coverField ["source"] as string;
					tdData.coverUrl = cover;
				}

				if (fbresult.ContainsKey ("id"))
				{
					tdData.id = (string)fbresult [ "id"];
				}

				if (fbresult.ContainsKey ("picture"))
				{
					var pictureField = result.ResultDictionary["picture"] as IDictionary;
					var pictureData = pictureField ["data"] as IDictionary;
					var url = pictureData ["url"] as string;
					tdData.pictureUrl = url;
				}
					
				// UserManager receives the id and first name before the data is serialised.
				SetFacebookIdInDatabase (tdData);

				// Both objects are serialised with Unity's JsonUtility into the two strings stored
				// on the component.
				string json = UnityEngine.JsonUtility.ToJson(tdData);
				friendList.detail = friends;
				string friendsJson = UnityEngine.JsonUtility.ToJson (friendList);

				// Each parsed reply creates a new meta entity carrying FacebookTD; earlier
				// entities are not touched here.
				var entity = _contexts.meta.CreateEntity ();
				entity.AddFacebookTD (json, friendsJson);
			}
		}

		/// <summary>
		/// Passes the id and the first word of the name to UserManager, and only when both the name
		/// and the id are non-empty.
		/// </summary>
		static void SetFacebookIdInDatabase (FBData tdData)
		{
			if (!string.IsNullOrEmpty (tdData.name) && !string.IsNullOrEmpty (tdData.id)) 
			{
				string name = tdData.name.Split (' ') [0];
				Manager<UserManager>.Instance.SetFacebookData (tdData.id, name);
			}
		}

        /// <summary>
        /// Default handler for AnalyticsInfo: it forwards gender and an estimated birth year to
        /// AnalyticsManager.
        /// </summary>
        void HandleAnalyticsResult(IGraphResult result)
        {
            if (RequestError(result))
            {
                return;
            }

            if (!string.IsNullOrEmpty(result.RawResult))
            {
                Dictionary<string, object> fbresult = Json.Deserialize(result.RawResult) as Dictionary<string, object>;
				if (fbresult == null)
				{
					return;
				}

				int year = 0;
				string gender = string.Empty;
				string email = string.Empty;

				if (fbresult.ContainsKey ("gender"))
				{
					gender = (string)fbresult ["gender"];
					if (!string.IsNullOrEmpty (gender))
					{
						Manager<AnalyticsManager>.Instance.SetGender (gender);
					}
				}

				if (fbresult.ContainsKey ("age_range"))
				{
					var ageRange = fbresult ["age_range"] as Dictionary <string, object>;
					if (ageRange.ContainsKey ("min"))
					{
						int age = Convert.ToInt32 (ageRange ["min"]);
						// The birth year is estimated from the minimum age, e.g. a minimum age of
						// 25 gives the current year minus 25.
						year = DateTime.Today.Year - age;
						Manager<AnalyticsManager>.Instance.SetBirthYear (year);
					}
				}

				if (fbresult.ContainsKey ("email"))
				{
					email = (string)fbresult ["email"];
					if (!string.IsNullOrEmpty (email))
					{
					}
				}
            }
        }

        public void BirthdayInfo(FacebookDelegate<IGraphResult> callback = null)
        {
            // Permissions is empty while logged out, so this returns without a request whenever no
            // one is logged in.
            if (!FB.IsLoggedIn && !Permissions.Contains("user_birthday") && !Permissions.Contains("public_profile"))
            {
                return;
            }

            FB.API("/me?fields=birthday", HttpMethod.GET, callback != null ? callback : HandleBirthdayResult);
        }

        /// <summary>
        /// Default handler for BirthdayInfo: it sends the parsed birth year to AnalyticsManager.
        /// </summary>
        void HandleBirthdayResult(IGraphResult result)
        {
            if (RequestError(result))
            {
                return;
            }

            if (!string.IsNullOrEmpty(result.RawResult))
            {
                Dictionary<string, object> fbresult = Json.Deserialize(result.RawResult) as Dictionary<string, object>;
				if (fbresult == null)
				{
					return;
				}

				int year = 0;

				if (fbresult.ContainsKey ("birthday"))
				{
					var birthRaw = (string)fbresult ["birthday"];
					// The birthday is month-first and may be partial, so it is parsed with the
					// invariant culture. A value without a year is skipped.
					DateTime birthDate;
					if (DateTime.TryParseExact (birthRaw, new[] { "MM/dd/yyyy", "yyyy" }, CultureInfo.InvariantCulture, DateTimeStyles.None, out birthDate))
					{
						year = birthDate.Year;
						Manager<AnalyticsManager>.Instance.SetBirthYear (year);
					}
				}
            }
        }

        /// <summary>
        /// Constructing the Uri throws on a malformed url before the SDK is called.
        /// </summary>
        public void ShareLink(string url, FacebookDelegate<IShareResult> shareCallback = null)
        {
            var uri = new Uri(url);

            var callback = shareCallback != null ? shareCallback : DefaultShareLinkCallback;

            FB.ShareLink(uri, string.Empty, string.Empty, null, callback);
        }

        private void DefaultShareLinkCallback(IShareResult result)
        {
            // A cancellation and an error are both reported as a connection error.
            if (result.Cancelled || !string.IsNullOrEmpty(result.Error))
            {
                FacebookConnectionError.Invoke("Error occurs when connecting facebook");
            }
            else if (!string.IsNullOrEmpty(result.PostId))
            {
                
            }
        }

		/// <summary>
		/// Without user_friends, which is also the case whenever logged out, the callback receives
		/// null at once.
		/// </summary>
		public void DownloadFriendList(bool mutualFriends, Action<List<string>> callback)
		{
			if (!Permissions.Contains ("user_friends"))
			{
				callback (null);
				return;
			}

			if (mutualFriends)
			{
				FB.API ("/me?fields=context.fields(mutual_friends)", HttpMethod.GET, (IGraphResult res) => 
					{
						MutualFriendsCallback (res, callback);
					});
			}
			else
			{
				FB.API ("/me/friends.fields(id)", HttpMethod.GET, (IGraphResult res) => 
					{
						NonMutualFriendsCallback (res, callback);
					});
			}
		}

		void NonMutualFriendsCallback(IGraphResult res, Action<List<string>> callback)
		{
			if (!RequestError (res))
			{
				
			}

			callback (null);
		}

		/// <summary>
		/// Any request or parse failure gives the callback null. On success the ids are persisted
		/// under saveKey and then passed on.
		/// </summary>
		void MutualFriendsCallback (IGraphResult result, Action<List<string>> callback)
		{
			if (RequestError (result))
			{
				callback (null);
				return;
			}

            Dictionary<string, object> fbresult = Json.Deserialize(result.RawResult) as Dictionary<string, object>;
            if (fbresult == null)
            {
                callback(null);
				return;
			}

			List<string> ids = DeserializeFriendIds (result, fbresult);

			if (ids != null)
			{
				PersistentStorage.SetStringList (saveKey, ids);
			}

			callback (ids);
		}

		/// <summary>
		/// Returns null when context, mutual_friends or data is missing, which keeps failure apart
		/// from an empty friend list. Entries without an id are skipped, e.g. [{id:"1"},{name:"x"}]
		/// gives ["1"].
		/// </summary>
		static List<string> DeserializeFriendIds(IGraphResult result, Dictionary <string, object> fbresult)
		{
			List<string> ids = new List<string> ();
			bool success = false;

			if (fbresult.ContainsKey ("context"))
			{
				var contextField = result.ResultDictionary["context"] as IDictionary;
				if (contextField.Contains ("mutual_friends"))
				{
					var mutualFriends = contextField ["mutual_friends"] as IDictionary;
					if (mutualFriends.Contains ("data"))
					{
						var data = mutualFriends ["data"] as List<object>;
						foreach (var friend in data)
						{
							var friendData = friend as IDictionary;
							if (friendData.Contains ("id"))
							{
								ids.Add ((string)friendData ["id"]);
							}
						}
						success = true;
					}
				}
			}

			return success ? ids : null;
		}

        /// <summary>
        /// When logged out this returns without ever invoking the callback.
        /// </summary>
        public void FriendProfilePhoto(string id, Action<string> callback)
        {
            if (!FB.IsLoggedIn && !Permissions.Contains("public_profile"))
            {
                return;
            }

            // redirect=false makes the Graph API answer with JSON holding data.url rather than the
            // image itself.
            FB.API(string.Concat("/", id, "/picture?type=", _avatarSize, "&redirect=false"), HttpMethod.GET, (IGraphResult result) => 
                {
                    string url = ExtractPhotoUrl (result);
                    if (callback != null)
                    {
                        callback (url);
                    }
                });
        }

		/// <summary>
		/// Returns an empty string on error, on cancellation, on a non-object body, or when the
		/// body has no data field.
		/// </summary>
		string ExtractPhotoUrl(IGraphResult result)
		{
			if (string.IsNullOrEmpty(result.Error) && !result.Cancelled)
			{
				var dict = Json.Deserialize(result.RawResult) as Dictionary<string, object>;
                if (dict == null)
                {
                    return string.Empty;
                }

				if (dict.ContainsKey("data"))
				{
					var dataField = result.ResultDictionary["data"] as IDictionary;
					var pictureUrl = dataField["url"] as string;
					var url = pictureUrl;
					return url;
				}
			}

			return string.Empty;
		}

		public void UserProfilePhoto(FacebookDelegate<IGraphResult> callback)
		{
			if (!FB.IsLoggedIn && !Permissions.Contains("public_profile"))
			{
				return;
			}

			FB.API(string.Concat("/me/picture?type=", _avatarSize, "&redirect=false"), HttpMethod.GET, callback);
		}

		/// <summary>
		/// A coroutine, so it must be run through StartCoroutine. The result callback receives null
		/// when the download fails.
		/// </summary>
		public IEnumerator DownloadProfilePic(string url, Action<Sprite> result)
        {
            var www = new WWW(url);
            yield return www;

            Sprite profile = null;
            if (!www.isDone || !string.IsNullOrEmpty(www.error))
            {

            }
            else
            {
                // The sprite covers the whole texture, with its pivot at the bottom-left corner.
                profile = Sprite.Create(www.texture, new Rect(0, 0, www.texture.width, www.texture.height), new Vector2(0, 0));
            }

            if (result != null)
            {
                result(profile);
            }
        }

        /// <summary>
        /// This function will send basic_info and analytics_info requests
        /// </summary>
        private void RetriveFacebookInfos()
        {
            // Both requests are asynchronous, so their replies can arrive in either order.
            AnalyticsInfo();
            BasicInfo();
        }

        /// <summary>
        /// This function will check result for error and cancel
        /// </summary>
        /// <returns><c>true</c> if this instance request error the specified result; otherwise, <c>false</c>.</returns>
        /// <param name="result">Result.</param>
        private bool RequestError(IGraphResult result)
        {
            var error = false;
            if (result == null)
            {
                error = true;
            }
            else if (!string.IsNullOrEmpty(result.Error))
            {
                error = true;
            }
            else if (result.Cancelled)
            {
                error = true;
            }

            return error;
        }

		/// <summary>
		/// Returns an empty list whenever no user is logged in, which makes every Contains check
		/// above fail.
		/// </summary>
		List<string> Permissions
		{
			get 
            {
				if (FB.IsLoggedIn && AccessToken.CurrentAccessToken.Permissions != null)
				{
					return AccessToken.CurrentAccessToken.Permissions as List<string>;
				}
				return new List<string> ();
			}
		}

        #endregion
    }
}
