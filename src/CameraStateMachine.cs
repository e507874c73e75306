/*
 * Switches the camera between menu, customization and in-game behaviours as the game state
 * changes. It ticks the active behaviour every LateUpdate unless AR mode is on. Initialize binds
 * each behaviour to this machine, enters the menu behaviour and registers for game state changes.
 * _initialized holds LateUpdate back until then, because CurrentState is null before that point.
 */
using Zalvevex;
using Zalvevex.AR;
using UnityEngine;
using Zenject;

namespace Zalvevex
{
	public class CameraStateMachine : Zalvevex.Common.Manager<CameraStateMachine>, IGameStateListener
	{
		[SerializeField]
		protected CameraState _inGameState;

		[SerializeField]
		protected CameraState _menuState;

		[SerializeField]
		protected CameraState _customizationState;

		private GameStateService _gameStateService;

		[Inject]
		private ARService _arService;
		
		public CameraState CurrentState { get; private set; }

		private bool _initialized;

		[Inject]
		protected void Init(GameStateService gameStateService)
		{
			_gameStateService = gameStateService;
		}

		protected override void Initialize()
		{
			_inGameState.Init(this);
			_menuState.Init(this);
			_customizationState.Init(this);
			
			SwitchState(_menuState);
			
			_gameStateService.AddGameStateListener(this);

			_initialized = true;
		}

		void LateUpdate()
		{
			if (!_arService.IsAR && _initialized)
			{
				CurrentState.OnUpdate();
			}
		}

		protected override void OnDestroy()
		{
			base.OnDestroy();
			
			_gameStateService.RemoveGameStateListener(this);
		}

		public void StateChanged(GameState prev, GameState next)
		{
			// Character selection shares the customization view, and tutorial play shares the
			// in-game view. Any other game state leaves the current camera state as it is.
			switch (next)
			{
				case GameState.MainMenu:
					SwitchState(_menuState);
					break;
				case GameState.Customization:
					SwitchState(_customizationState);
					break;
				case GameState.Endless:
					SwitchState(_inGameState);
					break;
				case GameState.GamePlayTutorial:
					SwitchState(_inGameState);
					break;
				case GameState.CharacterSelection:
					SwitchState(_customizationState);
					break;
			}
		}

		private void SwitchState(CameraState newState)
		{
			if (CurrentState != null)
			{
				CurrentState.OnExit();
			}

			CurrentState = newState;
			// The old state's OnExit runs before the new state's OnEnter. Switching to the state
			// that is already current calls both on the same object.
			newState.OnEnter();
		}
	}
}
