/*
 * Activates this object when the game enters state and deactivates it when the game leaves that
 * state.
 */
using UnityEngine;
using Zenject;

namespace Zalvevex
{
	public class SetActiveOnMode : MonoBehaviour, IGameStateListener
	{
		public GameState state;
		private GameStateService _gameStateUtil;

		[Inject]
		private void Init(GameStateService gameStateService)
		{
			_gameStateUtil = gameStateService;
		}

		public void StateChanged(GameState prev, GameState current)
		{
			// The activate check runs second, so a change from state to itself leaves the object
			// on.
			if (prev == state)
				gameObject.SetActive(false);
			if (current == state)
				gameObject.SetActive(true);
		}

		private void Awake()
		{
			_gameStateUtil.AddGameStateListener(this);
		}
	}
}
