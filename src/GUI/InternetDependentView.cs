using Zalvevex.Common;
using Zalvevex.Network;
using UnityEngine.UI;
using Zenject;

namespace Zalvevex.GUI
{
    /// <summary>
    /// Active only while the server, and if required the team service, is reachable.
    /// </summary>
    public class InternetDependentView : Base, INetworkStatusListener
    {
        public bool NeedsTeamService;
        [Inject]
        CurrentNetworkStatusService _networkStatus;

        [Inject]
        public void Inject(Contexts contexts)
        {
            var entity = contexts.meta.CreateEntity();
            entity.AddNetworkStatusListener(this);
            // Starts hidden until a network status is known.
            var active = _networkStatus.HasNetworkStatus() ? ShouldBeActive(_networkStatus.GetCurrent()) : false;
            gameObjectCached.SetActive(active);
        }

        public void NetworkStatusChanged(NetworkStatus status)
        {
            var active = ShouldBeActive(status);
            gameObjectCached.SetActive(active);
        }

        bool ShouldBeActive(NetworkStatus status)
        {
            // NeedsTeamService adds the team service as a second requirement.
            return status.ServerAvailable && (!NeedsTeamService || status.TeamServiceAvailable);
        }
    }
}
