/*
 * Gives a chance of one extra point each time RoundManager adds score during Endless games. It
 * listens for game state changes, adds its callback to RoundManager on entering Endless and
 * removes it on leaving. Deactivate also removes the callback if a RoundManager still exists.
 */
using System;
using Zalvevex.Common;
using UnityEngine;

namespace Zalvevex
{
	public class PointBuff : BuffBase, IGameStateListener
	{
		/// <summary>
		/// Starts with an empty handler so it can be raised without a null check.
		/// </summary>
		public static event Action PointAwarded = () => {};

		private float _chance;
		private int _pointBonus;

		private readonly GameStateService _gameStateService;

		public PointBuff(GameStateService gameStateService, float chance)
		{
			_gameStateService = gameStateService;
			_chance = chance;
			_pointBonus = 1;
		}

		public override void Activate()
		{
			_gameStateService.AddGameStateListener(this);
		}

		public override void Deactivate()
		{
			_gameStateService.RemoveGameStateListener(this);

			if (Manager<RoundManager>.HasInstance)
			{
				Manager<RoundManager>.Instance.RemoveAddScoreCallback(AddScoreCallback);
			}
		}

		public void StateChanged(GameState prev, GameState next)
		{
			if (next == GameState.Endless)
			{
				Manager<RoundManager>.Instance.AddScoreAddCallback(AddScoreCallback);
			}
			else if (prev == GameState.Endless)
			{
				Manager<RoundManager>.Instance.RemoveAddScoreCallback(AddScoreCallback);
			}
		}

		private int AddScoreCallback()
		{
			// Example: a chance of 0.3 adds a point on about 30% of calls, and each success raises
			// PointAwarded.
			var pointsToAdd = UnityEngine.Random.value <= _chance ? 1 : 0;

			if (pointsToAdd > 0)
			{
				PointAwarded();
			}

			return pointsToAdd;
		}

		public override float Value { get { return _chance; } }
	}
}
