/*
 * Seeds the meta context's unique revive components once at startup: revive state None, zero
 * consumed revives and zero paid revives, so other systems can read them directly.
 */
using Entitas;

namespace Zalvevex
{

    public class InitReviveSystem : IInitializeSystem
    {
        private Contexts _contexts;
        
        public InitReviveSystem(Contexts contexts)
        {
            _contexts = contexts;
        }

        public void Initialize()
        {
            _contexts.meta.ReplaceReviveState(ReviveState.None);
            _contexts.meta.ReplaceConsumedRevives(0);
            _contexts.meta.ReplaceReviveHCPurchaseCount(0);
        }
    }
}
