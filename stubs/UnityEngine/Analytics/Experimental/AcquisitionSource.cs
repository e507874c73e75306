// The game's own copy of Unity Analytics types, moved here from src/UnityEngine so the analytics stand-in can use them.
namespace UnityEngine.Analytics.Experimental
{
        /// <summary>
        /// None is 0, so an unset source reads as None.
        /// </summary>
        public enum AcquisitionSource
        {

            None,

            Store,

            Earned,

            Promotion,

            Gift, 

            RewardedAd,

            TimedReward,

            SocialReward
        }
}
