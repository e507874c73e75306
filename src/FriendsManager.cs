/*
 * Keeps a cache of the player's friends' results and their avatar sprites, filled from Facebook
 * and the user service. DownloadFriendsInfo gets the mutual friend ids from FacebookManager and
 * adds the logged user's id. It then requests those users' results and starts an avatar download
 * for each id. Results are stored in FriendsCache sorted by high score, and avatars go into a
 * dictionary keyed by Facebook id. Avatar, place and next-friend lookups read those two stores and
 * fall back to AvatarPlaceholder. A username-change handler keeps the logged user's cached name
 * current, and a game restart unhooks it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Opencoding.CommandHandlerSystem;
using Zalvevex.Common;
using Zalvevex.Http;
using UnityEngine;
using Zenject;

namespace Zalvevex
{
	public class AvatarData
	{
		public string FacebookId { get; set; }
		public Sprite Avatar { get; set; }
	}

	public class FriendsManager : Manager<FriendsManager>, IGameRestart
	{
		[SerializeField]
		public Sprite AvatarPlaceholder;

		public List<UserResult> FriendsCache { get; private set; }
		public event Action FriendsUpdated = () => { };
		public BetterEvent OnAvatarsDownloaded = new BetterEvent(10);

		private FacebookUtil _fbUtil;
		/// <summary>
		/// Null until the first avatar batch arrives; each batch replaces the whole dictionary
		/// instead of merging into it.
		/// </summary>
		private Dictionary<string, Sprite> FriendsAvatars;
		private List<string> _fakeFriendsIds;

		private static string saveKey = "tbs.facebook.friendsIds";

		[Inject]
		protected void Inject(FacebookUtil fbUtil)
		{
			_fbUtil = fbUtil;
			_fbUtil.Initialize();
		}

		protected override void Initialize()
		{
			// Registers this object's [CommandHandler] methods, such as AddFakeFriendId.
			CommandHandlers.RegisterCommandHandlers(this);
			UserManager.Instance.UsernameChanged += Instance_UsernameChanged;
			_fakeFriendsIds = new List<string>();
			GameRestartService.GameRestart.Add(OnDestroy);
		}

		public void OnGameRestart()
		{
			// Checked first so that unsubscribing doesn't depend on UserManager still existing
			// during a restart.
			if (UserManager.HasInstance)
			{
				UserManager.Instance.UsernameChanged -= Instance_UsernameChanged;
			}
			GameRestartService.GameRestart.Remove(OnDestroy);
		}

		#region public

		public bool IsMe(string facebookId)
		{
			return UserManager.Instance.IsLoggedIn && facebookId == UserManager.Instance.LoggedUser.FacebookId;
		}

		public Sprite GetAvatarByFbId(string facebookId)
		{
			bool isPlaceholder;
			return GetAvatarByFbId(facebookId, out isPlaceholder);
		}

		/// <summary>
		/// Resolution order: an empty id gives the placeholder; the logged user's own id gives
		/// their profile photo when one is loaded; any other id gives its downloaded avatar, or the
		/// placeholder if there is none. isPlaceholder is true only when the placeholder is
		/// returned.
		/// </summary>
		public Sprite GetAvatarByFbId(string facebookId, out bool isPlaceholder)
		{
			isPlaceholder = false;

			if (string.IsNullOrEmpty(facebookId))
			{
				isPlaceholder = true;
				return AvatarPlaceholder;
			}

			if (IsMe(facebookId))
			{
				if (UserManager.Instance.ProfilePhoto != null)
				{
					return UserManager.Instance.ProfilePhoto;
				}
			}

			isPlaceholder = FriendsAvatars == null || !FriendsAvatars.ContainsKey(facebookId);
			return isPlaceholder ? AvatarPlaceholder : FriendsAvatars[facebookId];
		}

		public int GetPlaceInHighscores(UserResult user)
		{
			// Returns the 1-based position in the score-sorted cache, so the third entry gives 3;
			// a user not in the cache, or an empty cache, also yields place 1.
			return FriendsCache == null || FriendsCache.IndexOf(user) == -1 ? 1 : FriendsCache.IndexOf(user) + 1;
		}

		public void DownloadFriendsInfo(Action<List<UserResult>> callback)
		{
			FacebookManager.Instance.DownloadMutualFriendsList((fbIds) => DownloadFriendsInfo(fbIds, callback));
		}

		private void DownloadFriendsInfo(List<string> fbIds, Action<List<UserResult>> callback = null)
		{
			// A null id list means the friend list couldn't be fetched, so the caller receives
			// null.
			if (fbIds == null)
			{
				callback(null);
				return;
			}

			if (UserManager.Instance.IsLoggedIn)
			{
				fbIds.Add(UserManager.Instance.LoggedUser.FacebookId);
			}

			// Drops null and empty ids, including the logged user's id when they have none, before
			// both requests use the list.
			fbIds.RemoveAll((i) => string.Empty == i || null == i);

			Manager<UserService>.Instance.GetFacebookFriends(fbIds.ToArray(), (error, result) => GetFriendsCallback(error, result, callback));
			// Starts the avatar downloads right away, without waiting for the results request;
			// AvatarsDownloaded receives the collected AvatarData.
			AsyncHelper.ForEach<string, AvatarData>(fbIds, GetFacebookAvatar, AvatarsDownloaded);
		}

		/// <summary>
		/// On an error or a null result, the callback gets null and the cache is left as it was. On
		/// success, places are numbered and the cache is rebuilt, then FriendsUpdated is raised,
		/// and only then is the callback invoked.
		/// </summary>
		private void GetFriendsCallback(string error, UserResult[] result, Action<List<UserResult>> callback)
		{
			if (string.IsNullOrEmpty(error))
			{
				if (result == null)
				{
					callback(null);
				}
				else
				{
					var userResults = result.ToList();
					FillPlaceNumbers(userResults);
					FriendsCacheInit(userResults);
					FriendsUpdated();
					callback(userResults);
				}
			}
			else
			{
				callback(null);
			}
		}

		private void FillPlaceNumbers(List<UserResult> list)
		{
			// Sorts by score, highest first: scores 50, 80 and 20 give places 1 for 80, 2 for 50
			// and 3 for 20.
			list.Sort((r1, r2) => r2.HighScore - r1.HighScore);
			for (int i = 0; i < list.Count; i++)
			{
				list[i].placeOnFriendsList = i + 1;
			}
		}

		public UserResult GetFriendFbData(long userId)
		{
			if (FriendsCache == null || FriendsCache.Count <= 0) return null;
			return FriendsCache.FirstOrDefault(u => u.UserId == userId);
		}

		#endregion

		#region my friends highscores

		/// <summary>
		/// Picks the first cached entry, in high-score order, whose LastStage equals stageNo and
		/// who isn't the current user.
		/// </summary>
		public Sprite GetAvatarForStage(int stageNo)
		{
			if (FriendsCache == null || FriendsCache.Count == 0) return null;
			UserResult r = null;

			for (int i = 0; i < FriendsCache.Count; i++)
			{
				UserResult t = FriendsCache[i];
				if (t.LastStage == stageNo && t.UserId != UserManager.Instance.UserId)
				{
					r = t;
					break;
				}
			}
			if (r == null) return null;
			if (r.FacebookId == UserManager.Instance.UserFbID) return null;
			// When a friend matches but no avatars have arrived yet, the placeholder is returned,
			// never null.
			if (FriendsAvatars == null || FriendsAvatars.Count == 0) return AvatarPlaceholder;

			return GetAvatarByFbId(r.FacebookId);
		}

		/// <summary>
		/// Walks the cache from the lowest score upward to find the friend just above score. With
		/// scores 90, 60, 40 and score 50, the walk skips 40 and stops at 60, so nextFriendScore
		/// becomes 60. If no one is higher, it is set to -1 and null is returned.
		/// </summary>
		public Sprite GetAvatarForHighScore(int score, ref int nextFriendScore)
		{
			if (FriendsCache == null || FriendsCache.Count == 0) return null;
			UserResult r = null;

			for (int i = FriendsCache.Count - 1; i >= 0; i--)
			{
				if (FriendsCache[i].HighScore > score) { r = FriendsCache[i]; break; }
			}
			if (r == null) { nextFriendScore = -1; return null; }
			nextFriendScore = r.HighScore;
			if (FriendsAvatars == null || FriendsAvatars.Count == 0) return AvatarPlaceholder;

			return GetAvatarByFbId(r.FacebookId);
		}

		public void FriendsCacheInit(List<UserResult> friendsList = null)
		{
			FriendsCache = new List<UserResult>();
			// When the list is null or empty, the cache holds only the logged user, so rankings
			// still have one entry.
			if (friendsList == null || friendsList.Count == 0)
			{
				FriendsCache.Add(new UserResult(UserManager.Instance.LoggedUser));
			}
			if (friendsList != null) FriendsCache.AddRange(friendsList);

			FriendsCache = FriendsCache.OrderByDescending(x => x.HighScore).ToList();
		}

		public void SetHighscoreInCache(int score)
		{
			if (!UserManager.Instance.IsLoggedIn || FriendsCache == null) return;

			var user = FriendsCache.Find(u => u.UserId == UserManager.Instance.LoggedUser.UserId);
			if (user == null) return;
			user.HighScore = score;

			// Re-sorts after changing the score so that GetPlaceInHighscores, which reads list
			// order, reflects the new score.
			FriendsCache = FriendsCache.OrderByDescending(x => x.HighScore).ToList();
		}

		#endregion

		private void AvatarsDownloaded(ICollection<AvatarData> obj)
		{
			if (obj != null)
			{
				FriendsAvatars = new Dictionary<string, Sprite>();
				foreach (AvatarData data in obj)
				{
					// Assigns with the indexer, so a repeated id keeps its last avatar instead of
					// throwing.
					FriendsAvatars[data.FacebookId] = data.Avatar;
				}
				OnAvatarsDownloaded.Invoke();
			}
		}

		private IEnumerator GetFacebookAvatar(Action<AvatarData> callback, string fbId)
		{
			// Waits one frame before asking for the photo URL. An id whose URL is empty or whose
			// download returns null never invokes the callback.
			yield return null;

			FacebookManager.Instance.GetProfilePhotoUrl(fbId, (url) =>
			{
				if (string.IsNullOrEmpty(url)) return;
				StartCoroutine( _fbUtil.DownloadProfilePic(url, (obj) =>
			 {
				 if (obj != null) callback(new AvatarData { Avatar = obj, FacebookId = fbId });
			 }));
			});
		}

		private void Instance_UsernameChanged()
		{
			var friendData = GetFriendFbData(UserManager.Instance.LoggedUser.UserId);
			if (friendData != null) friendData.Name = UserManager.Instance.LoggedUser.Name;
		}

		[CommandHandler]
		private void AddFakeFriendId(params string[] ids)
		{
			foreach (string s in ids)
			{
				_fakeFriendsIds.Add(s);
			}

			// Re-requests friend info with every fake id added so far and ignores the result; the
			// cache and avatars still update.
			DownloadFriendsInfo(_fakeFriendsIds, res => { });
		}
	}
}
