/*
 * Scrolled list of friends' results. On injection it registers itself as a UI display and view
 * entity, it sorts each list it receives by place, and it clears its panel on Refresh.
 */
using System.Collections.Generic;
using Zalvevex.Common.GUI;
using Zalvevex.Http;
using Zalvevex.SocialSystems.Facebook;
using Zenject;

namespace Zalvevex.Endless.UI.ResultScreen.Facebook {
    public class FacebookList : ScrolledList<UserResult, FacebookListElement>, IFriendsListDisplay, IView, IFrameView {
        [Inject]
        private void Inject(Contexts contexts) {
            var entity = contexts.ui.CreateEntity();
            entity.AddFriendsListDisplay(this);
            entity.AddView(this);
            Init();
        }

        public void FacebookFriendsListChanged(List<UserResult> facebookUsersList) {
            LoadView(facebookUsersList);
        }

        /// <summary>
        /// Sorts the caller's List in place by placeOnFriendsList, ascending. For example, places
        /// 3, 1, 2 become 1, 2, 3.
        /// </summary>
        public override void LoadView(IEnumerable<UserResult> elements) {
            ((List<UserResult>) elements).Sort((first, second) => first.placeOnFriendsList - second.placeOnFriendsList);
            base.LoadView(elements);
        }

        public void Refresh() {
            CacheAndClearPanel();
        }
    }
}
