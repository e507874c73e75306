/*
 * Shows a banner explaining why the connection is not ready, driven by network status changes.
 * SetConnectionMessage is recomputed on injection and on each status change: server not running
 * shows the server error label, a server busy creating matches shows the matching label, and
 * otherwise the indicator hides itself.
 */
using UnityEngine;
using Zenject;
using Zalvevex.Common;
using Zalvevex.Matches;
using Zalvevex.Network;

namespace Zalvevex.GUI
{
	public class ConnectionErrorIndicator : Common.Base, INetworkStatusListener
	{
		[SerializeField]
		protected Transform NoInternetLabel;

		[SerializeField]
		protected Transform ServerErrorLabel;

		[SerializeField]
		protected Transform CreatingMatchesLabel;

		[Inject]
		TeamHelperService _teamService;

		[Inject]
		CurrentNetworkStatusService _networkStatusService;

		[Inject]
		public void Inject(Contexts contexts, TeamHelperService teamService, CurrentNetworkStatusService networkStatusService)
		{
			_teamService = teamService;
			_networkStatusService = networkStatusService;

			var networkEntity = contexts.meta.CreateEntity();
			networkEntity.AddNetworkStatusListener(this);

			SetConnectionMessage();
		}

		public void NetworkStatusChanged(NetworkStatus status)
		{
			SetConnectionMessage();
		}

		/// <summary>
		/// Returns true only when a network status is known, the request runner reports the server
		/// running, and the team manager is not busy creating matches.
		/// </summary>
		public bool SetConnectionMessage()
		{
			HideAll();
			bool connectionReady = false;
			// With no known status, all labels stay hidden and the object's active state is left
			// as it was.
			if (!_networkStatusService.HasNetworkStatus())
				return connectionReady;
			if (!Common.Manager<Http.RequestRunner>.Instance.ServerRunning)
				ServerErrorLabel.Show();
			else if (Common.Manager<TeamManager>.Instance.ServerBusyCreatingMatches)
				CreatingMatchesLabel.Show();
			else
				connectionReady = true;

			// The indicator object stays active only while a label explains a problem.
			gameObject.SetActive(!connectionReady);
			return connectionReady;
		}

		private void HideAll()
		{
			NoInternetLabel.Hide();
			ServerErrorLabel.Hide();
			CreatingMatchesLabel.Hide();
		}
	}
}
