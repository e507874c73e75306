/*
 * Tab showing the leaderboard in two lists divided by a separator: the top ten positions and the
 * teams further down. It reloads when the team manager raises TopTeamsCacheUpdated and, on Start,
 * from any cache already present. Network status changes show or hide all three parts.
 */
using System.Collections.Generic;
using System.Linq;
using Zalvevex.Common;
using Zalvevex.GUI;
using Zalvevex.Http;
using Zalvevex.Network;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace Zalvevex.GUI
{
public class TopTeamsView : Tab, INetworkStatusListener, IGameRestart
	{
		[SerializeField] protected TopTeamsList _topTeamsList;
		[SerializeField] protected TopTeamsList _nearUserTeamList;
		[SerializeField] protected GameObject _separator;
		protected bool _opened;
		
		[Inject] private CurrentNetworkStatusService _networkStatus;
		
		[Inject]
		public void Inject(Contexts contexts)
		{
			// Registers this view as a network status listener through a new meta entity, and
			// applies the current status at once when one is already known.
			var entity = contexts.meta.CreateEntity();
			entity.AddNetworkStatusListener(this);
			if (_networkStatus.HasNetworkStatus())
			{
				NetworkStatusChanged(_networkStatus.GetCurrent());
			}
		}

		public void NetworkStatusChanged(NetworkStatus status)
		{
			if (status.IsOnline)
			{
				ShowAll();
			}
			else
			{
				HideAll();
			}
		}
		
		protected virtual void Awake()
		{
			Manager<TeamManager>.Instance.TopTeamsCacheUpdated += Instance_TopTeamsCacheUpdated;
		}
		
		public void OnGameRestart()
		{
			Manager<TeamManager>.Instance.TopTeamsCacheUpdated -= Instance_TopTeamsCacheUpdated;
		}

		private void Instance_TopTeamsCacheUpdated(List<Team> topTeams)
		{
			LoadView( topTeams );
		}

		public override void Open()
		{
			gameObjectCached.SetActive(true);
		}

		public override void Close()
		{
			gameObjectCached.SetActive(false);
		}

		void Start()
		{
			//Hide and if teams cache exists then show the list
			Rebuild();
		}

		protected void Rebuild()
		{
			HideAll();
			
			if( Manager<TeamManager>.Instance.TopTeamsCache != null )
			{
				LoadView(Manager<TeamManager>.Instance.TopTeamsCache.TopTeams);
			}
		}

		public void LoadView(List<Team> topTeams)
		{
			HideAll();

			_topTeamsList.gameObject.SetActive(true);
			_nearUserTeamList.gameObject.SetActive(true);

			if (topTeams?.Count > 0)
			{
				// firstTen takes the ten lowest positions whatever their values, while restOfTeams
				// keeps every team with Position above 10; with positions 1 to 10 plus 57 to 61,
				// the second list gets 57 to 61 and the separator is shown.
				var firstTen = topTeams.OrderBy(x => x.Position).Take(10).ToList();
				var restOfTeams = topTeams.OrderBy(x => x.Position).Where(x => x.Position > 10).ToList();

				_separator.SetActive(restOfTeams.Count > 0);
				_topTeamsList.LoadView(firstTen);
				_nearUserTeamList.LoadView(restOfTeams);
			}
			else
			{
				// Null or empty input leaves both lists active but loads no new data into them,
				// and hides the separator.
				_separator.SetActive(false);
			}
		}
		
		private void HideAll()
		{
			_topTeamsList.gameObject.SetActive(false);
			_nearUserTeamList.gameObject.SetActive(false);
			_separator.SetActive(false);
		}
		
		private void ShowAll()
		{
			_topTeamsList.gameObject.SetActive(true);
			_nearUserTeamList.gameObject.SetActive(true);
			_separator.SetActive(true);
		}
	}
}
