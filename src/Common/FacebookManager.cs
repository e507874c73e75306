/*
 * Wraps an injected FacebookUtil; most methods forward straight to it, so injection must happen
 * before any call. The extra work here is hosting coroutines: photo URLs resolved by FacebookUtil
 * are downloaded in coroutines started on this MonoBehaviour. The current user's photo reaches
 * UserManager.SetProfilePicture through ProfilePhotoCallback.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Facebook.Unity;
using MiniJSON;
using Zalvevex.Common;
using UnityEngine.SceneManagement;
using UnityEngine;
using Zenject;

namespace Zalvevex.Common
{
    /// <summary>
    /// High level manager for Facebook login/logout
    ///  and requests management.
    /// </summary>
    public class FacebookManager : Manager<FacebookManager>
    {
        FacebookUtil _fbUtil;

        [Inject]
        protected void Inject(FacebookUtil fbUtil)
        {
            _fbUtil = fbUtil;
        }

        /// <summary>
        /// Init this instance.
        /// </summary>
        public void Init()
        {
            _fbUtil.Initialize();
        }

        /// <summary>
        /// Logins the specified callback.
        /// Read permissions only. Use LinkFacebookAccount for publish permissions.
        /// </summary>
        /// <param name="callback">Callback.</param>
        public void Login(FacebookDelegate<ILoginResult> callback = null)
        {
            _fbUtil.Login(callback);
        }

        public void BasicInfo()
        {
            _fbUtil.BasicInfo();
        }

        public void AnalyticsInfo(FacebookDelegate<IGraphResult> callback = null)
        {
            _fbUtil.AnalyticsInfo(callback);   
        }

        public void DownloadMutualFriendsList(Action<List<string>> callback = null){
            _fbUtil.DownloadFriendList(true, callback);
        }

        public void ProfilePhoto(string id, Action<Sprite> callback)
        {
            // The URL callback starts the download coroutine on this object, so the manager's
            // GameObject has to be active for the sprite to arrive.
            _fbUtil.FriendProfilePhoto(id, (string photoUrl)=> 
                StartCoroutine(_fbUtil.DownloadProfilePic(photoUrl, callback)));
        }

        public void GetProfilePhotoUrl(string id, Action<string> callback){
            _fbUtil.FriendProfilePhoto(id, callback);
        }

        public void UserProfilePhoto(){
            _fbUtil.UserProfilePhoto(ProfilePhotoCallback);
        }

        public void BithdayInfo(FacebookDelegate<IGraphResult> callback = null)
        {
            _fbUtil.BirthdayInfo(callback);
        }

        public void ProfilePhotoCallback(IGraphResult result)
        {
            // An error or a cancelled request is dropped without any further callback.
            if (String.IsNullOrEmpty(result.Error) && !result.Cancelled){
                // The raw JSON is parsed only to check for a "data" key; the value itself is then
                // read from ResultDictionary.
                var dict = Json.Deserialize(result.RawResult) as Dictionary<string, object>;

                if (dict == null)
                    return;

                if (dict.ContainsKey("data"))
                {
                    var data = result.ResultDictionary["data"] as System.Collections.IDictionary;
                    // The nested "data" object is expected to hold a "url" string, whose
                    // downloaded sprite is passed to UserManager.
                    string url = data["url"] as string;
                    StartCoroutine(_fbUtil.DownloadProfilePic(url, UserManager.Instance.SetProfilePicture)); 
                }
            }
        }
    }
}
