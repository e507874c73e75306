/*
 * On leaving the Endless state, removes FocusManager.ScoreHandler from the round manager's score
 * multiply callbacks, undoing the registration made on entry.
 */
using Zalvevex.Common;

namespace Zalvevex
{
    public class ExitEndlessModeSystem : ExitGameStateSystem
    {
        public ExitEndlessModeSystem(Contexts contexts) : base(contexts, GameState.Endless)
        {
        }

        protected override void OnExit(GameState current)
        {
            var roundManager = Manager<RoundManager>.Instance;
            roundManager.RemoveScoreMultiplyCallback(FocusManager.ScoreHandler);
        }
    }
}
