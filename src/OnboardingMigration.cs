/*
 * Migration that, for saves older than its version, picks the start state. If the BasicHead trick
 * is unlocked the game starts in the main menu; otherwise it starts in the gameplay tutorial, with
 * onboarding set to its gameplay step. All dependencies are field-injected, so they are set only
 * after construction.
 */
using Zalvevex.Migration;
using Zenject;

namespace Zalvevex
{
	public class OnboardingMigration : IMigration
	{
		[Inject]
		private readonly TricksService _tricksService;
		[Inject]
		private readonly Contexts _contexts;
		[Inject]
		private readonly GameConfig _gameConfig;
		[Inject]
		private readonly GameStateService _gameStateService;

		public void DoMigration(int saveVersion)
		{
			if (Version() > saveVersion)
			{
				bool hasUnlockedHead = false;
				int basicBrinkHash = _gameConfig.trickConfig.TrickIdToHash("BasicHead");

				if (_tricksService.IsTrickUnlocked(basicBrinkHash, true))
				{
					hasUnlockedHead = true;
				}

				if (hasUnlockedHead)
				{
					_gameStateService.SetStartState(GameState.MainMenu);
				}
				else
				{
					_contexts.meta.ReplaceOnboardingState(OnboardingState.GamePlay);
					_gameStateService.SetStartState(GameState.GamePlayTutorial);
				}
			}
		}

		public int Version()
		{
			return 10328;
		}
	}
}
