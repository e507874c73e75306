/*
 * Top-level Endless feature: entering and exiting Endless, the Endless UI, then the highscore
 * update. The update runs after the result-screen systems in the same frame.
 */
using Entitas;
using Zenject;

namespace Zalvevex
{
    public class EndlessModeSystem : InjectableFeature
    {
        public EndlessModeSystem(Contexts contexts, GameConfig config)
            : base("EndlessMode")
        {
            Add(new EnterEndlessModeSystem(contexts));
            Add(new ExitEndlessModeSystem(contexts));
            Add(new EndlessModeUISystem(contexts, config));
            Add(new UpdateHighscoreAfterRoundSystem(contexts));
        }
    }
}
