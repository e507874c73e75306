/*
 * Whenever the friends-list request becomes Idle, gathers every FriendsListElement entity and
 * converts them through FriendsHelperService into one UserResult list. It then passes that same
 * list to every registered display. All displays share one list instance, so FacebookList sorting
 * it in place changes the order the others see.
 */
using System.Collections.Generic;
using Entitas;
using Zalvevex.Http;
using Zalvevex.GUI;
using Zalvevex.SocialSystems.Services;
using Zenject;

namespace Zalvevex.SocialSystems.Facebook {
    public class
        RefreshFriendsListDisplaysSystem : ReactiveSystem<MetaEntity> {
        private readonly Contexts _contexts;
        private readonly IGroup<UiEntity> _displaysGroup;
        private readonly IGroup<MetaEntity> _userResultGroup;

        [Inject]
        private FriendsHelperService _friendsHelper;

        public RefreshFriendsListDisplaysSystem(Contexts contexts) : base(contexts.meta) {
            _contexts = contexts;
            _displaysGroup = _contexts.ui.GetGroup(UiMatcher.FriendsListDisplay);
            _userResultGroup = _contexts.meta.GetGroup(MetaMatcher.FriendsListElement);
        }

        protected override ICollector<MetaEntity> GetTrigger(IContext<MetaEntity> context) {
            return context.CreateCollector(MetaMatcher.RequestFriendsListUpdate);
        }

        protected override bool Filter(MetaEntity entity) {
            // Reads the unique request state from the context rather than from the collected
            // entity, so the check reflects the state at run time.
            return _contexts.meta.requestFriendsListUpdate.state == RequestState.Idle;
        }

        protected override void Execute(List<MetaEntity> entities) {
            var displayEntities = _displaysGroup.GetEntities();
            // The new element entities are already in place here, because UpdateFriendsListSystem
            // sets Idle only after creating them.
            var userResultEntities = _userResultGroup.GetEntities();
            var friendsList = _friendsHelper.EntityToUserResult(userResultEntities);
            RefreshListDisplays(displayEntities, friendsList);
        }

        private static void RefreshListDisplays(UiEntity[] displayEntities, List<UserResult> friendsList) {
            foreach (var displayEntity in displayEntities) {
                displayEntity.friendsListDisplay.listener.FacebookFriendsListChanged(friendsList);
            }
        }
    }
}
