using System.Collections.Generic;
using Entitas;
using Entitas.CodeGeneration.Attributes;
using Zalvevex.Http;
using Zalvevex.GUI;

namespace Zalvevex.SocialSystems.Facebook
{
    /// <summary>
    /// Receives the rebuilt friends list each time a request returns to Idle.
    /// Receives a whole list each call, not the entries that were added or removed.
    /// </summary>
    public interface IFriendsListDisplay
    {
        void FacebookFriendsListChanged(List<UserResult> facebookUsersList);
    }

    [Ui]
    public class FriendsListDisplayComponent : IComponent
    {
        public IFriendsListDisplay listener;
    }
}
