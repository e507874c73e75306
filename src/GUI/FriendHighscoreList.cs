/*
 * Pooled scroll list of Facebook friends' highscores, registered during injection on a UI entity
 * as the friends list display and as a view. A new friends list is stored and redrawn. Refresh
 * also runs on enable and on username change, shows the connect prompt when online but not logged
 * in to Facebook, and falls back to a one-row list of the logged user with the stored high score.
 */
using UnityEngine;
using Zalvevex.Common;
using Zalvevex.Common.GUI;
using Zalvevex.Network;
using System.Collections.Generic;
using Zalvevex.Http;
using System;
using System.Linq;
using UnityEngine.UI;
using Zenject;

namespace Zalvevex.GUI
{
	public class FriendHighscoreList : ScrollListPooled<UserResult>, IGameRestart, Zalvevex.SocialSystems.Facebook.IFriendsListDisplay, IView, IFrameView
	{
		[SerializeField]
		protected GameObject _connectFb;		
		public float visibleElements;
		public float selectedPosition;
		[Inject]
		CurrentNetworkStatusService _currentStatus;
		protected ScrollRect _scrollRect;
		GameStateService _gameStateService;

		List<UserResult> _currentUserList;

		[Inject]
		void Inject(Contexts contexts, GameStateService gameStateService)
		{
			_gameStateService = gameStateService;
			_scrollRect = GetComponent<ScrollRect>();
			UiEntity uiEntity = contexts.ui.CreateEntity();
			uiEntity.AddFriendsListDisplay(this);
			uiEntity.AddView(this);
		}

		protected override void Awake()
		{
			base.Awake();
			Manager<UserManager>.Instance.UsernameChanged += Refresh;
		}

		public void OnGameRestart()
		{
			Manager<UserManager>.Instance.UsernameChanged -= Refresh;
		}

		public void FacebookFriendsListChanged(List<UserResult> facebookUsersList)
		{
			_currentUserList = facebookUsersList;
			Refresh();
		}

		void OnEnable()
		{
			Refresh();
		}

		public void Refresh()
		{
			_connectFb.SetActive(false);
			var usersList = _currentUserList;

			//connect with FB if you are not logged at all
			if (!Manager<UserManager>.Instance.IsLoggedInToFb && _currentStatus.IsOnline)
			{
				_connectFb.SetActive(true);
			}

			if(usersList == null || usersList.Count == 0)
			{
				UserResult me = new UserResult(Manager<UserManager>.Instance.LoggedUser);
				me.HighScore = Manager<UserManager>.Instance.HighScore.Value;
				usersList = new List<UserResult>() { me };
			}

			LoadView(usersList);
		}

		void SetScrollRectPositionOnPlayer(List<UserResult> elements)
		{
			if (elements == null)
			{
				return;
			}

			// The index is one-based, and First throws if the logged user is not in the list.
			var index = 1 + elements.IndexOf(elements.First(x => x.UserId == Manager<UserManager>.Instance.LoggedUser.UserId));

			// E.g. 20 rows, 5 visible, selected position 0.5 and player index 10 give (10 - 2.5) /
			// 15 = 0.5, which is clamped and then inverted because a vertical normalized position
			// of 1 is the top.
			var normalizedPosition = (index - visibleElements * selectedPosition) / ((float)elements.Count() - visibleElements);
			_scrollRect.verticalNormalizedPosition = (1f - Mathf.Clamp01(normalizedPosition));
		}
	}
}
