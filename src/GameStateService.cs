/*
 * Front end for game-state changes over the meta and requests contexts. RequestStateChange only
 * replaces the unique request, which HandleGameStateChangeRequest later turns into a SetState
 * call. SetState writes the GameState component directly, and that replacement is what the enter,
 * exit, listener and alert systems react to. The chosen start state is persisted for the next
 * boot.
 */
using Zalvevex.Common;
using UnityEngine;

namespace Zalvevex
{
    public class GameStateService
    {
        private Contexts _contexts;
        private GameConfig _config;

        protected GameStateService(Contexts contexts, GameConfig config)
        {
            _contexts = contexts;
            _config = config;
        }

        public void RequestStateChange(GameState desiredState)
        {
            _contexts.requests.ReplaceGameStateChangeRequest(desiredState);
        }

        public void SetState(GameState newState)
        {
            // Previous is None when no GameState exists yet; otherwise it is the old current
            // value, even when that equals newState.
            var previousState = (_contexts.meta.hasGameState)
                ? _contexts.meta.gameState.current
                : GameState.None;

            _contexts.meta.ReplaceGameState(previousState, newState);
        }

        public GameState CurrentState
        {
            get
            {
                var context = _contexts.meta;
                return context.hasGameState ? context.gameState.current : GameState.None;
            }
        }

        public void AddGameStateListener(IGameStateListener listener)
        {
            Contexts.sharedInstance.meta.CreateEntity().AddGameStateListener(listener);
        }

        public void RemoveGameStateListener(IGameStateListener listener)
        {
            // The primary-index lookup returns null for an unregistered listener, and the
            // null-conditional call turns that case into a no-op.
            var entityWithListener =
                Contexts.sharedInstance.meta.GetEntityWithGameStateListener(listener);
            entityWithListener?.Destroy();
        }
        
        public bool IsInGameplayMode()
        {
            return CurrentState == GameState.Endless || CurrentState == GameState.GamePlayTutorial;
        }

        public bool IsEndlessMode()
        {
            return CurrentState == GameState.Endless;
        }
        
        public void SetStartState(GameState newStartState)
        {
            // InitGameStateSystem reads this back after boot; the enum is stored as its integer
            // value.
            PersistentStorage.SetInt("tbs.startingGameState", (int)newStartState);
        }
    }
}
