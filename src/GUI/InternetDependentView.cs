/*
 * View that stays visible only while the server is reachable and, when NeedsTeamService is set,
 * the team service too. It listens for network status changes through a meta entity and also
 * registers as a UI internet-dependent view.
 */
using Zalvevex.Common;
using Zalvevex.Network;
using UnityEngine.UI;
using Zenject;

namespace Zalvevex.GUI
{
    public class InternetDependentView : Base, INetworkStatusListener, IInternetDependentView
    {
        /// <summary>
        /// When this is true, visibility also requires TeamServiceAvailable.
        /// </summary>
        public bool NeedsTeamService;
        [Inject]
        CurrentNetworkStatusService _networkStatus;

        [Inject]
        public void Inject(Contexts contexts)
        {
            var entity = contexts.meta.CreateEntity();
            entity.AddNetworkStatusListener(this);
            // If no network status is known yet, the view starts hidden.
            var active = _networkStatus.HasNetworkStatus() ? ShouldBeActive(_networkStatus.GetCurrent()) : false;
            gameObjectCached.SetActive(active);
            // HideIfNoInternetSystem shows or hides it as a round finishes.
            contexts.ui.CreateEntity().AddInternetDependentView(this);
        }

        public void Hide()
        {
            gameObjectCached.SetActive(false);
        }

        public void Show()
        {
            gameObjectCached.SetActive(true);
        }

        public void NetworkStatusChanged(NetworkStatus status)
        {
            var active = ShouldBeActive(status);
            gameObjectCached.SetActive(active);
        }

        bool ShouldBeActive(NetworkStatus status)
        {
            return status.ServerAvailable && (!NeedsTeamService || status.TeamServiceAvailable);
        }
    }
}
