using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace Zalvevex.GUI
{
	/// <summary>
	/// Button that asks the game state service for a state: Endless, from the main menu.
	/// </summary>
	public class PlayButton : MonoBehaviour
	{
		public GameState state = GameState.Endless;

		private GameStateService _gameStateService;

		[Inject]
		private void Init(GameStateService gameStateService)
		{
			_gameStateService = gameStateService;
		}

		private void Start()
		{
			GetComponent<Button>().onClick.AddListener(OnClick);
		}

		public void OnClick()
		{
			_gameStateService.RequestStateChange(state);
		}
	}
}
