/*
 * Creates the GameState component as None to None at start-up and defers setting the real start
 * state until BootStrapper.BootDone fires.
 */
using Entitas;
using Opencoding.Commandline.Attributes;
using Zalvevex.Common;
using Zenject;

namespace Zalvevex
{
    public class InitGameStateSystem : IInitializeSystem, ISystem
    {
        private Contexts _contexts;
        [Inject] private GameStateService _gameStateService;

        public InitGameStateSystem(Contexts contexts)
        {
            _contexts = contexts;
        }

        public void Initialize()
        {
            _contexts.meta.SetGameState(GameState.None, GameState.None);

            BootStrapper.BootDone += () =>
            {
                // Stored by GameStateService.SetStartState; when the key is absent, the default 1
                // is cast to GameState.
                var startGameState = (GameState) PersistentStorage.GetInt("tbs.startingGameState", 1);
                _gameStateService.SetState(startGameState);
            };
        }
    }
}
