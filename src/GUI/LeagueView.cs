/*
 * League tab that switches between the in-team and not-in-team views. On injection it registers
 * itself as the team view on a UI context entity, and Refresh, run at Start and callable later,
 * reads team membership once and passes it to both child views.
 */
using UnityEngine;
using Zenject;
using Zalvevex.Common;
using Zalvevex.Common.GUI;
using Zalvevex.Http;
using Zalvevex.Matches;

namespace Zalvevex.GUI
{
	public class LeagueView : Tab, IView, IFrameView
	{
		[SerializeField]
		protected LeagueUserInTeam _userInTeamView;
		[SerializeField]
		protected LeagueUserNotInTeam _userNotInTeamView;


		GameStateService _gameStateService;
		UiContext _uiContext;

		[Inject]
		TeamHelperService _teamService;
		[Inject]
		RefreshScoreService _refresh;

		/// <summary>
		/// Caches the game object that Open and Close toggle, and adds a team view component that
		/// points back to this tab.
		/// </summary>
		[Inject]
		private void Init(GameStateService gameStateService, Contexts contexts)
		{
			_gameStateService = gameStateService;
			_gameObject = gameObject;
			_uiContext = contexts.ui;
			_uiContext.CreateEntity().AddTeamView(this);
		}

		void Start()
		{
			Refresh();
		}

		/// <summary>
		/// One read of IsInTeam feeds both children, so exactly one of the two views ends up
		/// active.
		/// </summary>
		public void Refresh()
		{
			bool inTeam = _teamService.IsInTeam;
			_userInTeamView.Refresh(inTeam);
			_userNotInTeamView.Refresh(inTeam);
		}

		public override void Open()
		{
			gameObjectCached.SetActive(true);
		}

		public override void Close()
		{
			gameObjectCached.SetActive(false);
		}
	}

}
