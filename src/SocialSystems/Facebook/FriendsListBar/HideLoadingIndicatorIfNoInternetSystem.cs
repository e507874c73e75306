/*
 * When RoundState becomes Finished while CurrentNetworkStatusService reports offline, switches off
 * the friends-list bar loading indicator. When online it does nothing and leaves the indicator to
 * the systems that follow the friends-list request state.
 */
using System.Collections.Generic;
using System.Linq;
using Entitas;
using Zalvevex.Endless.UI.ResultScreen.Facebook;
using Zalvevex.Network;
using Zenject;

namespace Zalvevex.SocialSystems.Facebook.FriendsListBar {
    public class HideLoadingIndicatorIfNoInternetSystem : ReactiveSystem<MetaEntity> {
        private readonly Contexts _contexts;
        private readonly IGroup<UiEntity> _loadingIndicator;

        [Inject]
        private CurrentNetworkStatusService _networkStatus;

        public HideLoadingIndicatorIfNoInternetSystem(Contexts context) : base(context.meta) {
            _contexts = context;
            _loadingIndicator = _contexts.ui.GetGroup(UiMatcher.FriendsListBarLoadingIndicator);
        }

        protected override ICollector<MetaEntity> GetTrigger(IContext<MetaEntity> context) {
            return context.CreateCollector(MetaMatcher.RoundState);
        }

        protected override bool Filter(MetaEntity entity) {
            return entity.hasRoundState &&
                   entity.roundState.value == RoundState.Finished;
        }

        protected override void Execute(List<MetaEntity> entities) {
            // Example: a round finishes with IsOnline false, so the indicator goes off. With
            // IsOnline true, this Execute returns without any change.
            if (_networkStatus.IsOnline == false) {
                HideLoadingIndicator();
            }
        }

        private void HideLoadingIndicator() {
            var loadingIndicators = _loadingIndicator.GetEntities();

            // Only the first registered indicator is switched off, and with none registered
            // nothing happens.
            if (loadingIndicators.Length > 0) {
                loadingIndicators.First().friendsListBarLoadingIndicator.indicator.Off();
            }
        }
    }
}
