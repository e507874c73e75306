/*
 * Grants a one-time reward for a Facebook login started from the button. The reward is built from
 * config at injection, and each Facebook-data change is checked against the button flag, the login
 * state and a stored marker.
 */
using Zenject;
using Zalvevex.Common;

namespace Zalvevex
{
	/// <summary>
	/// First fb login service.
	/// This service is handling the reward for first time login with
	/// facebook button
	/// </summary>
	public class FirstFbLoginService
	{
		Price _firstLoginReward;

		const string CONNECTED_TO_FACEBOOK_KEY = "connected_to_fb";

		/// <summary>
		/// Callers set this before a button login. It is cleared only after a reward, so it stays
		/// set when the callback bails out.
		/// </summary>
		public bool ButtonInvokedLoginInProgress;

		[Inject]
		public void Inject(GameConfig gameConfig)
		{
			_firstLoginReward = new Price
			{
				coins = gameConfig.connectFbRewardConfig.softCurrency,
				gems = gameConfig.connectFbRewardConfig.hardCurrency
			};

			Manager<UserManager>.Instance.FacebookDataChanged += ConnectedToFacebookCallback;

			ButtonInvokedLoginInProgress = false;
		}
		private void ConnectedToFacebookCallback()
		{
			if (!ButtonInvokedLoginInProgress ||
				!Manager<UserManager>.Instance.IsLoggedInToFb ||
				HasAlreadyConnectedToFb())
			{
				return;
			}

			// The marker is stored before the alerts are queued, so later data changes skip the
			// reward.
			SetAlreadyConnectedInStorage ();
			GrantReward ();

			ButtonInvokedLoginInProgress = false;
		}
		public bool HasAlreadyConnectedToFb()
		{
			return PersistentStorage.GetBool(CONNECTED_TO_FACEBOOK_KEY);
		}

		private void GrantReward()
		{
			// Zero amounts are skipped, e.g. 100 soft and 0 hard currency queues only a coins
			// alert.
			if (_firstLoginReward.coins > 0)
			{
				Manager<AlertManager>.Instance.EnqueueAlert(new CoinsAward(_firstLoginReward.coins, "FacebookLogin"));
			}
			if (_firstLoginReward.gems > 0)
			{
				Manager<AlertManager>.Instance.EnqueueAlert(new GemsAward(_firstLoginReward.gems, "FacebookLogin"));
			}

			Manager<AlertManager>.Instance.ShowAll ();
		}
		private void SetAlreadyConnectedInStorage()
		{
			PersistentStorage.SetBool (CONNECTED_TO_FACEBOOK_KEY, true);
		}
	}
}
