/*
 * Pooled list row for one user's highscore entry: name, score, place, avatar, a frame chosen by
 * recent activity, and a highlight row for the current user. SetData stores the user and fills the
 * row, OnEnable refills it once data exists, and the info button opens that user's details.
 */
using UnityEngine;
using Zalvevex;
using Zalvevex.Common;
using Zalvevex.Network;
using Zalvevex.GUI;
using TMPro;
using UnityEngine.UI;
using Zalvevex.Http;
using Zenject;

namespace Zalvevex.GUI
{
	public class FriendHighscoreElement : Common.GUI.ScrolledListElement<UserResult>
	{
		protected const string ME_CODE = "me";

		[SerializeField]
		protected Text _userName;
		[SerializeField]
		protected TMPro.TextMeshProUGUI _score;
		[SerializeField]
		protected TMPro.TextMeshProUGUI _placeNo;
		[SerializeField]
		protected Image _avatar;
		[SerializeField]
		protected Image _greenRow;
		[SerializeField]
		protected UserDetailsPanel _userDetails;
		[SerializeField]
		protected Image _frame;
		[SerializeField]
		protected Sprite _activeFrame;
		[SerializeField]
		protected Sprite _inactiveFrame;

		[Inject]
		CurrentNetworkStatusService _networkStatus;
		

		void OnEnable()
		{
			// Rows enabled before SetData have no data yet, so refreshing is skipped.
			if (DataCache == null)
				return;

			Refresh();
		}

		public override void SetData(UserResult user, Transform parentTransform)
		{
			base.SetData(user, parentTransform);
			Refresh();
		}

		void Refresh()
		{
			// An empty name falls back to the localized text for the me key.
			_userName.text = string.IsNullOrEmpty(DataCache.Name) ? LocalizationManager.GetLocalizedText(ME_CODE) : DataCache.Name;
			_score.text = DataCache.HighScore.ToString();
			_placeNo.text = Manager<FriendsManager>.Instance.GetPlaceInHighscores(DataCache).ToString() + ".";
			_avatar.sprite = Manager<FriendsManager>.Instance.GetAvatarByFbId(DataCache.FacebookId);
			bool myElement = Manager<UserManager>.Instance.IsMe(DataCache.UserId);
			// The current user's own row gets the active frame whether or not they were recently
			// active.
			_frame.sprite = (DataCache.RecentlyActive || myElement) ? _activeFrame : _inactiveFrame;

			SetGreenRow();
			this.Show();
		}

		void SetGreenRow()
		{
			if (Manager<UserManager>.Instance.IsMe(DataCache.UserId))
				_greenRow.Show();
			else
				_greenRow.Hide();
		}

		public void InfoClickFriend()
		{
			_userDetails.ShowUser(DataCache.UserId, false, true);
		}
	}
}
