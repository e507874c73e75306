/*
 * Turns on every friends-list bar loading indicator while a friends-list request is Pending or
 * InProgress. It does so only if the device is online and FacebookUtil reports the player is
 * logged in; otherwise the indicator is left as it is.
 */
using System.Collections.Generic;
using Entitas;
using Zalvevex.Endless.UI.ResultScreen.Facebook;
using Zalvevex.Network;
using Zenject;

namespace Zalvevex.SocialSystems.Facebook.FriendsListBar {
    public class ShowLoadingIndicatorSystem : ReactiveSystem<MetaEntity> {
        private readonly Contexts _contexts;
        private readonly IGroup<UiEntity> _loadingIndicator;

        [Inject]
        private FacebookUtil _fbUtil;

        [Inject]
        private CurrentNetworkStatusService _networkStatus;

        public ShowLoadingIndicatorSystem(Contexts context) : base(context.meta) {
            _contexts = context;
            _loadingIndicator = _contexts.ui.GetGroup(UiMatcher.FriendsListBarLoadingIndicator);
        }

        protected override ICollector<MetaEntity> GetTrigger(IContext<MetaEntity> context) {
            return context.CreateCollector(MetaMatcher.RequestFriendsListUpdate);
        }

        /// <summary>
        /// Both states pass, so a request that moves from Pending to InProgress before this system
        /// runs still shows the indicator once. If the request is already Idle by then, nothing
        /// turns on.
        /// </summary>
        protected override bool Filter(MetaEntity entity) {
            return entity.hasRequestFriendsListUpdate &&
                   (entity.requestFriendsListUpdate.state == RequestState.InProgress ||
                   entity.requestFriendsListUpdate.state == RequestState.Pending);
        }

        protected override void Execute(List<MetaEntity> entities) {
            if (CanDownloadFriendsList()) {
                ShowLoadingIndicator();
            }
        }

        private bool CanDownloadFriendsList() {
            // Example: online but logged out gives false, so a round-end request does not show the
            // indicator.
            return _networkStatus.IsOnline && _fbUtil.IsLoggedIn;
        }

        private void ShowLoadingIndicator() {
            var loadingIndicators = _loadingIndicator.GetEntities();

            if (loadingIndicators.Length > 0) {
                foreach (var entity in loadingIndicators) {
                    entity.friendsListBarLoadingIndicator.indicator.On();
                }
            }
        }
    }
}
