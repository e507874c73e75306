/*
 * Sets the friends-list request to Pending each time UserManager raises FacebookDataChanged. It
 * has no per-frame work. The subscription is made in the constructor, so events raised earlier are
 * not seen.
 */
using Entitas;
using Zalvevex.Common;

namespace Zalvevex.SocialSystems.Facebook {
    public class RequestFriendsListUpdateOnLoggedInSystem : ISystem {
        private readonly Contexts _contexts;
        private FacebookUtil _fbUtil;

        public RequestFriendsListUpdateOnLoggedInSystem(Contexts contexts) {
            _contexts = contexts;

            Manager<UserManager>.Instance.FacebookDataChanged += SetRequestAsPending;
        }

        private void SetRequestAsPending() {
            _contexts.meta.ReplaceRequestFriendsListUpdate(RequestState.Pending);
        }
    }
}
