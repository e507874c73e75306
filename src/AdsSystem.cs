/*
 * Groups the ad systems into one feature, which runs them each frame in the order they are added.
 * The round-state systems come before the display systems, muting comes before panel opening, and
 * HandleAdEndSystem comes before CloseAdPanelSystem, so a removed AdDisplaying closes the panel in
 * the same pass.
 */
using Zalvevex.Ads;

namespace Zalvevex
{
    public class AdsSystem : InjectableFeature
    {
        public AdsSystem(Contexts contexts, GameConfig config)
        {
            Add(new NotifyRoundFinishedSystem(contexts));

            Add(new UpdateBlockInterstitialAdSystem(contexts));
            Add(new ResetRecentlyWatchedRewardedAdSystem(contexts));
            Add(new ShowInterstitialSystem(contexts));
            Add(new MuteMusicSystem(contexts));
            Add(new OpenAdPanelSystem(contexts));
            Add(new HandleAdEndSystem(contexts));
            Add(new UnmuteMusicSystem(contexts));
            Add(new CloseAdPanelSystem(contexts));
            Add(new ConsumeAdStartEventsSystem(contexts));
        }
    }
}
