/*
 * Gem reward that credits gems when shown, doubling the amount if a micropayment was purchased. It
 * records the gain in analytics and plays the single-award animation. Double credits more gems for
 * a rewarded ad. The _isDoubled flag appends x2 to the description.
 */
using Zalvevex.AR;
using Zalvevex.Common;
using UnityEngine;
using UnityEngine.Analytics.Experimental;

namespace Zalvevex
{
	[System.Serializable]
	public class GemsAward : Award
	{
		[SerializeField]
		protected int _amount;

		private bool _isDoubled;

		public GemsAward(int points, string reason)
			: base (reason, true)
		{
			_amount = points;
		}

		public override void Show(System.Action callback = null)
		{
			var gems = _amount;
			if (Manager<RemoveAdsManager>.Instance.MicropaymentPurchased)
			{
				_isDoubled = true;
				// Example: an _amount of 5 credits 10, and analytics reports the 10.
				gems = 2 * _amount;
				CurrencyManager.AddGems(gems, GainSource.Default);
			}
			else
			{
				CurrencyManager.AddGems(gems, GainSource.Default);
			}
			
			Manager<NewUnityAnalyticsManager>.Instance.AcquiredCurrency("Gems", AcquisitionType.Premium, AcquisitionSource.Gift, gems, CurrencyManager.Gems);
			
			SplashAnimation<Award>.CreateAndStart<OneAwardAnimation>(ShrekinhioAlertManager.Instance.oneAwardAnimationPrefab, this, callback);
		}

		public override void Double()
		{
			_isDoubled = true;
			// Adds one more _amount on top of whatever Show credited.
			CurrencyManager.AddGems(_amount, GainSource.Default);
			Manager<NewUnityAnalyticsManager>.Instance.AcquiredCurrency("Gems", AcquisitionType.Premium, AcquisitionSource.RewardedAd, _amount, CurrencyManager.Gems);
		}

		public int Amount
		{
			get { return _amount; }
		}

		public override string ToString()
		{
			return LocalizedDescription;
		}

		public override string LocalizedDescription
		{
			get
			{
				// The base description is a format string whose placeholder receives the base
				// amount, not the doubled total.
				var result = string.Format(base.LocalizedDescription, _amount);
				if (_isDoubled)
				{
					result += " x2";
				}

				return result;
			}
		}
	}
}
