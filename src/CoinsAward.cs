/*
 * An award that grants coins. The amount is 100 unless it comes from the (int, string)
 * constructor. Show credits the coins, doubling them when the micropayment was bought, then
 * reports the gain to analytics and plays the splash. Double credits the amount once more and
 * marks the award as doubled. The description inserts the amount and appends " x2" when doubled.
 */
using System;
using Zalvevex.Common;
using UnityEngine.Analytics.Experimental;

namespace Zalvevex
{
    [Serializable]
    public class CoinsAward : Award
    {
        private bool _isDoubled;
        [UnityEngine.SerializeField] public int amount = 100;

        public CoinsAward(string reason)
            : base(reason)
        {
        }

        public CoinsAward(int points, string reason)
            : base(reason)
        {
            amount = points;
        }

        public override void Show(System.Action callback = null)
        {
            int totalAmount = amount;
            if (Manager<RemoveAdsManager>.Instance.MicropaymentPurchased)
            {
                // With an amount of 100, a buyer is credited 200, and analytics reports 200.
                totalAmount = 2 * amount;
                CurrencyManager.AddCoins(totalAmount);
                _isDoubled = true;
            }
            else
            {
                CurrencyManager.AddCoins(amount);
            }

            // The amount reported is the one actually credited; CurrencyManager.Coins is read
            // after the credit.
            Manager<NewUnityAnalyticsManager>.Instance.AcquiredCurrency("Coins", AcquisitionType.Soft, AcquisitionSource.Gift, totalAmount, CurrencyManager.Coins);

            SplashAnimation<Award>.CreateAndStart<OneAwardAnimation>(ShrekinhioAlertManager.Instance.oneAwardAnimationPrefab,
                this,
                callback);
        }

        public override void Double()
        {
            _isDoubled = true;
            CurrencyManager.AddCoins(amount);
            // The extra amount is reported as a rewarded-ad gain, separate from the gift.
            Manager<NewUnityAnalyticsManager>.Instance.AcquiredCurrency("Coins", AcquisitionType.Soft, AcquisitionSource.RewardedAd, amount, CurrencyManager.Coins);
        }

        public override string ToString()
        {
            return LocalizedDescription;
        }

        public override string LocalizedDescription
        {
            get
            {
                // The amount fills {0} of the localized text.
                string description = string.Format(base.LocalizedDescription, amount);
                if (_isDoubled)
                {
                    description += " x2";
                }

                return description;
            }
        }
    }
}
