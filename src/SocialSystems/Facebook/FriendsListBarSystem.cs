/*
 * Groups the loading indicator systems. The show system runs first, then the offline hide on round
 * end, then the hide when the friends-list request returns to Idle.
 */
using Entitas;

namespace Zalvevex.SocialSystems.Facebook {
    public class FriendsListBarSystem : InjectableFeature {
        public FriendsListBarSystem(Contexts contexts) : base("FriendsListBarSystem") {
            Add(new Zalvevex.SocialSystems.Facebook.FriendsListBar.
                ShowLoadingIndicatorSystem(contexts));
            Add(new Zalvevex.SocialSystems.Facebook.FriendsListBar.HideLoadingIndicatorIfNoInternetSystem(contexts));
            Add(new Zalvevex.SocialSystems.Facebook.FriendsListBar.HideLoadingIndicatorOnListUpdateSystem(contexts));
        }
    }
}
