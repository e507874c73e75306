/*
 * Groups the UI-side social systems: the result-frame refresh on round end, the list display
 * refresh, then the loading indicator feature.
 */
using Entitas;

namespace Zalvevex.SocialSystems.Facebook {
    public class SocialUiSystem : InjectableFeature {
        public SocialUiSystem(Contexts contexts) : base("SocialUiSystem") {
            Add(new Zalvevex.SocialSystems.Facebook.FriendsListBar.HideFriendsListDisplayOnRoundEndSystem(contexts));
            Add(new RefreshFriendsListDisplaysSystem(contexts));

            Add(new FriendsListBarSystem(contexts));
        }
    }
}
