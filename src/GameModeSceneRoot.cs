/*
 * Marks a scene subtree as belonging to one game state, and turns state changes into Enabled and
 * Disabled events for its children.
 */
using Zalvevex.Common;
using UnityEngine;
using Zenject;

namespace Zalvevex{
	
	public class GameModeSceneRoot : MonoBehaviour, IGameStateListener {
		
		public GameState state;
		public BetterEvent Enabled;
		public BetterEvent Disabled;

		private void Awake()
		{
			Enabled = new BetterEvent(10);
			Disabled = new BetterEvent(10);
		}

		private GameStateService _gameStateService;

		[Inject]
		private void Init(GameStateService gameStateService){
			_gameStateService = gameStateService;
			gameStateService.AddGameStateListener(this);
		}

		private void OnDestroy()
		{
			_gameStateService.RemoveGameStateListener(this);
		}

		public void StateChanged(GameState prev, GameState next){

			// Set before the events fire, so handlers read the new value. With state Endless, a
			// change from Menu to Endless fires Enabled and a change from Endless to Menu fires
			// Disabled. A change between two other states fires neither.
			IsModeActive = next == state;
			
			if(next == state)
				Enabled.Invoke();
			else if (prev == state)
				Disabled.Invoke();
		}
		
		public bool IsModeActive {get; protected set;}
	}
}
