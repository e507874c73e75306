/*
 * Requests a friends-list refresh when a round finishes by setting the request to Pending, which
 * UpdateFriendsListSystem then acts on.
 */
using System.Collections.Generic;
using Entitas;

namespace Zalvevex.SocialSystems.Facebook {
    public class RequestFriendsListUpdateOnRoundEndSystem : ReactiveSystem<MetaEntity> {
        private readonly Contexts _contexts;

        public RequestFriendsListUpdateOnRoundEndSystem(Contexts contexts) : base(contexts.meta) {
            _contexts = contexts;
        }

        protected override ICollector<MetaEntity> GetTrigger(IContext<MetaEntity> context) {
            return context.CreateCollector(MetaMatcher.RoundState);
        }

        protected override bool Filter(MetaEntity entity) {
            // Only an Idle request is restarted. If a round finishes while a download is
            // InProgress, the state is left alone and no second download starts.
            return entity.hasRoundState &&
                   entity.roundState.value == RoundState.Finished &&
                   _contexts.meta.requestFriendsListUpdate.state == RequestState.Idle;
        }

        protected override void Execute(List<MetaEntity> entities) {
            SetRequestAs(RequestState.Pending);
        }

        private void SetRequestAs(RequestState newState) {
            _contexts.meta.ReplaceRequestFriendsListUpdate(newState);
        }
    }
}
