/*
 * Keeps the team-service part of the current network status in step with the team manager's
 * match-creation busy signal, and answers status queries. Inject must run before any use, since it
 * sets the contexts and subscribes the handler.
 */
using Zalvevex.Common;
using Zenject;

namespace Zalvevex.Network
{
	public class CurrentNetworkStatusService
	{
		private Contexts _contexts;

		[Inject]
		public void Inject(Contexts contexts)
		{
			_contexts = contexts;
			Manager<TeamManager>.Instance.ServerBusyCreatingMatchesChanged.Add(ChangeTeamServiceAvailable);
		}

		private void ChangeTeamServiceAvailable(bool currentlyCreatingMatches)
		{
			// Starts from the current status if one exists. Otherwise the team server has just
			// answered, so the internet and the server count as available.
			NetworkStatus status = HasNetworkStatus() ? _contexts.meta.currentNetworkStatus.status : new NetworkStatus { InternetConnectionAvailable = true, ServerAvailable = true };
			// Only the team-service flag changes: while matches are being created, the team
			// service counts as unavailable.
			_contexts.meta.ReplaceCurrentNetworkStatus(new NetworkStatus()
			{
				InternetConnectionAvailable = status.InternetConnectionAvailable,
				ServerAvailable = status.ServerAvailable,
				TeamServiceAvailable = !currentlyCreatingMatches
			});
		}

		/// <summary>
		/// Expects a status to exist, so check HasNetworkStatus first.
		/// </summary>
		public NetworkStatus GetCurrent()
        {
			return _contexts.meta.currentNetworkStatus.status;
        }

		public bool HasNetworkStatus()
        {
			return _contexts.meta.hasCurrentNetworkStatus;
        }

		/// <summary>
		/// False until a status exists; after that, true only when both the internet and the server
		/// are available.
		/// </summary>
		public bool IsOnline
        {
			get 
			{
				if(!HasNetworkStatus())
                {
					return false;
                }

				NetworkStatus status = _contexts.meta.currentNetworkStatus.status;

				return status.InternetConnectionAvailable && status.ServerAvailable;

            }
        }
	}
}
