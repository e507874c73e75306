/*
 * Meta component holding one downloaded friend's result, with one entity per friend.
 */
using Entitas;
using Zalvevex.Http;

namespace Zalvevex.SocialSystems.Facebook {
    [MetaAttribute]
    public class FriendsListElementComponent : IComponent {
        public UserResult user;
    }
}
