/*
 * Awards coins for tricks. Each trick rolls a chance scaled by its points, and successes are
 * counted during the round. The count is paid out, with an analytics event, when the round
 * finishes. Activate and Deactivate add and remove the three round handlers.
 */
using System;
using Zalvevex.Common;
using UnityEngine;
using UnityEngine.Analytics.Experimental;

namespace Zalvevex
{
	public class CoinBuff : BuffBase
	{
		/// <summary>
		/// Starts with an empty handler so it can be raised without a null check.
		/// </summary>
		public static event Action CoinAwarded = () => {};

		private float _chance;
		private int _coinsToAdd;

		public CoinBuff(float chance)
		{
			_chance = chance;
		}

		public override void Activate()
		{
			RoundManager.TrickMade.Add(HandleTrickMade);
			RoundManager.Started.Add(HandleRoundStart);
			RoundManager.Finished.Add(HandleRoundFinish);
		}

		private void HandleRoundFinish()
		{
			CurrencyManager.AddCoins(_coinsToAdd, GainSource.Default);
			Manager<NewUnityAnalyticsManager>.Instance.AcquiredCurrency("Coins", AcquisitionType.Soft, AcquisitionSource.Earned, _coinsToAdd, CurrencyManager.Coins);
			_coinsToAdd = 0;
		}

		private void HandleRoundStart()
		{
			_coinsToAdd = 0;
		}

		public override void Deactivate()
		{
			RoundManager.TrickMade.Remove(HandleTrickMade);
			RoundManager.Started.Remove(HandleRoundStart);
			RoundManager.Finished.Remove(HandleRoundFinish);
		}

		private void HandleTrickMade(RoundManager.TrickMadeData data)
		{
			// Example: a chance of 0.05 and a 4-point trick give a probability of 0.2. Any product
			// of 1 or more always awards a coin.
			if (UnityEngine.Random.value <= _chance * data.points)
			{
				_coinsToAdd++;
				CoinAwarded();
			}
		}

		public override float Value { get { return _chance; } }
	}
}
