/*
 * Runs the friends-list download. A Pending request is marked InProgress and FriendsManager is
 * asked for the friends. Its callback replaces all FriendsListElement entities with one per
 * returned user and marks the request Idle, which the display and indicator systems react to.
 */
using System.Collections.Generic;
using Entitas;
using Zalvevex.Http;
using Zalvevex.Common;

namespace Zalvevex.SocialSystems.Facebook {
    public class UpdateFriendsListSystem : ReactiveSystem<MetaEntity> {
        private readonly Contexts _contexts;
        private readonly IGroup<MetaEntity> _userResultGroup;

        public UpdateFriendsListSystem(Contexts contexts) : base(contexts.meta) {
            _contexts = contexts;
            _userResultGroup = _contexts.meta.GetGroup(MetaMatcher.FriendsListElement);
        }

        protected override ICollector<MetaEntity> GetTrigger(IContext<MetaEntity> context) {
            return context.CreateCollector(MetaMatcher.RequestFriendsListUpdate);
        }

        protected override bool Filter(MetaEntity entity) {
            return entity.hasRequestFriendsListUpdate &&
                   entity.requestFriendsListUpdate.state == RequestState.Pending;
        }

        protected override void Execute(List<MetaEntity> entities) {
            // InProgress is set before the download starts. Because Filter accepts only Pending,
            // this change does not trigger the system again.
            SetRequestAs(RequestState.InProgress);
            Manager<FriendsManager>.Instance.DownloadFriendsInfo((List<UserResult> facebookUsersList) => {
                    FriendsInfoDownloaded(facebookUsersList);
                }
            );
        }

        private void SetRequestAs(RequestState newState) {
            _contexts.meta.ReplaceRequestFriendsListUpdate(newState);
        }

        private void FriendsInfoDownloaded(List<UserResult> facebookUsersList) {
            // Old entities are removed and new ones created before Idle is set, so systems
            // reacting to Idle see the fresh set. For example, 5 old entries and 3 downloaded
            // users leave 3.
            ClearOldResults();
            PushNewEntities(facebookUsersList);
            SetRequestAs(RequestState.Idle);
        }

        private void ClearOldResults() {
            var entities = _userResultGroup.GetEntities();

            foreach (var entity in entities) {
                entity.Destroy();
            }
        }

        private void PushNewEntities(List<UserResult> facebookUsersList) {
            // A null list still clears the old results and ends as Idle, leaving no entries.
            if (facebookUsersList == null) {
                return;
            }

            foreach (var facebookEntry in facebookUsersList) {
                var entity = _contexts.meta.CreateEntity();
                entity.AddFriendsListElement(facebookEntry);
            }
        }
    }
}
