/*
 * At initialization, creates the friends-list request component as Idle so later systems can read
 * its state.
 */
using Entitas;

namespace Zalvevex.SocialSystems {
    public class InitSocialSystem : IInitializeSystem {
        private Contexts _contexts;

        public InitSocialSystem(Contexts contexts) {
            _contexts = contexts;
        }

        public void Initialize() {
            _contexts.meta.ReplaceRequestFriendsListUpdate(Facebook.RequestState.Idle);
        }
    }
}
