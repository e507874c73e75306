/*
 * On entering the Endless state, resets the trick manager to a fresh state created from its start
 * state. It also registers FocusManager.ScoreHandler as a score multiply callback, which
 * ExitEndlessModeSystem removes, so the callback is active only while in Endless.
 */
using Zalvevex.Common;

namespace Zalvevex
{
    public class EnterEndlessModeSystem : EnterGameStateSystem
    {
        private Contexts _contexts;

        public EnterEndlessModeSystem(Contexts contexts) : base(contexts, GameState.Endless)
        {
            _contexts = contexts;
        }

        protected override void OnEnter(GameState previous)
        {
            var trickManager = Manager<TrickManager>.Instance;
            TrickManager.SetState(trickManager.startState.CreateState());
            var roundManager = Manager<RoundManager>.Instance;

            roundManager.AddScoreMultiplyCallback(FocusManager.ScoreHandler);
        }
    }
}
