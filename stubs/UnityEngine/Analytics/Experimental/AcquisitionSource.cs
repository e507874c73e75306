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
