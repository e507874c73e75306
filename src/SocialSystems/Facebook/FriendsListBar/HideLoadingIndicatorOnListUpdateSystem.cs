/*
 * Switches off every friends-list bar loading indicator whenever the friends-list request state is
 * replaced with Idle, for example after UpdateFriendsListSystem stores a finished download.
 * Pending and InProgress changes are ignored here; ShowLoadingIndicatorSystem handles them.
 */
using System.Collections.Generic;
using Entitas;
using Zalvevex.Endless.UI.ResultScreen.Facebook;
using Zalvevex.Network;
using Zenject;

namespace Zalvevex.SocialSystems.Facebook.FriendsListBar {
    public class HideLoadingIndicatorOnListUpdateSystem : ReactiveSystem<MetaEntity> {
        private readonly Contexts _contexts;
        private readonly IGroup<UiEntity> _loadingIndicator;

        [Inject]
        private CurrentNetworkStatusService _networkStatus;

        public HideLoadingIndicatorOnListUpdateSystem(Contexts context) : base(context.meta) {
            _contexts = context;
            _loadingIndicator = _contexts.ui.GetGroup(UiMatcher.FriendsListBarLoadingIndicator);
        }

        protected override ICollector<MetaEntity> GetTrigger(IContext<MetaEntity> context) {
            return context.CreateCollector(MetaMatcher.RequestFriendsListUpdate);
        }

        protected override bool Filter(MetaEntity entity) {
            // Filter checks the state at run time. A request that went Idle and then back to
            // Pending before this ran is therefore skipped.
            return entity.hasRequestFriendsListUpdate &&
                   entity.requestFriendsListUpdate.state == RequestState.Idle;
        }

        protected override void Execute(List<MetaEntity> entities) {
            HideLoadingIndicator();
        }

        private void HideLoadingIndicator() {
            var loadingIndicators = _loadingIndicator.GetEntities();

            if (loadingIndicators.Length > 0) {
                // Unlike the offline case, every registered indicator is turned off here.
                foreach (var entity in loadingIndicators) {
                    entity.friendsListBarLoadingIndicator.indicator.Off();
                }
            }
        }
    }
}
