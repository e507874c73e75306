/*
 * When RoundState becomes Finished, calls Refresh on the view of every UI entity that has a
 * friends-list display; for FacebookList, this clears its panel. Each such entity must also carry
 * a View whose instance implements IFrameView, as FacebookList registers.
 */
using System.Collections.Generic;
using Entitas;
using Zalvevex.Network;
using Zenject;

namespace Zalvevex.SocialSystems.Facebook.FriendsListBar {
    public class HideFriendsListDisplayOnRoundEndSystem : ReactiveSystem<MetaEntity> {
        private readonly Contexts _contexts;
        private readonly IGroup<UiEntity> _displays;
        
        [Inject]
        private CurrentNetworkStatusService _networkStatus;

        public HideFriendsListDisplayOnRoundEndSystem(Contexts context) : base(context.meta) {
            _contexts = context;
            _displays = _contexts.ui.GetGroup(UiMatcher.FriendsListDisplay);
        }

        protected override ICollector<MetaEntity> GetTrigger(IContext<MetaEntity> context) {
            return context.CreateCollector(MetaMatcher.RoundState);
        }

        protected override bool Filter(MetaEntity entity) {
            return entity.hasRoundState &&
                   entity.roundState.value == RoundState.Finished;
        }

        protected override void Execute(List<MetaEntity> entities) {
            HideDisplays();
        }
        
        private void HideDisplays() {
            // GetEntities hands back an array, so a Refresh that changes the group does not
            // disturb this loop.
            var displays = _displays.GetEntities();
            foreach (var display in displays)
            {
                IFrameView f = (IFrameView) display.view.instance;
                f.Refresh();
            }
        }
    }

}
