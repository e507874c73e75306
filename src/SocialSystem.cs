/*
 * Feature grouping the social systems. Initialization sets the friends-list request to Idle; after
 * it come the login and round-end triggers, the downloader, the UI systems, and logout after cloud
 * sync. The systems run in the order added.
 */
using Entitas;

namespace Zalvevex {
    public class SocialSystem : InjectableFeature {
        public SocialSystem(Contexts contexts, GameConfig config) : base("SocialSystem") {
            Add(new Zalvevex.SocialSystems.InitSocialSystem(contexts));
            Add(new Zalvevex.SocialSystems.Facebook.RequestFriendsListUpdateOnLoggedInSystem(contexts));
            Add(new Zalvevex.SocialSystems.Facebook.UpdateFriendsListSystem(contexts));
            Add(new Zalvevex.SocialSystems.Facebook.RequestFriendsListUpdateOnRoundEndSystem(contexts));
            Add(new Zalvevex.SocialSystems.Facebook.SocialUiSystem(contexts));
            Add(new LogOutOnDeviceSyncSystem(contexts));
        }
    }
}
