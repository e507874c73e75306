using System.Collections.Generic;
using Zalvevex.Http;

namespace Zalvevex.SocialSystems.Facebook {

    /// <summary>
    /// Receives a whole list each call, not the entries that were added or removed.
    /// </summary>
    public interface IFriendsListDisplay {
        void FacebookFriendsListChanged(List<UserResult> facebookUsersList);
    }
}
