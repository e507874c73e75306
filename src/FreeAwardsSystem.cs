/*
 * Top-level free-award feature: the core timing and persistence systems run before the alert-panel
 * UI systems.
 */
using Entitas;
using Zenject;

namespace Zalvevex
{
    public class FreeAwardsSystem : InjectableFeature
    {
        public FreeAwardsSystem(Contexts contexts, GameConfig config) : base("Free Awards System")
        {
            Add(new FreeAwardsCoreSystem(contexts, config));
            Add(new FreeAwardsUISystem(contexts, config));
        }
    }
}
