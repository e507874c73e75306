/*
 * At startup, stores a new empty event chain queue in the unique meta component that the tutorial
 * systems enqueue into and FlushEventChainSystem notifies.
 */
using Entitas;
using Zalvevex.Common;
using Zenject;

namespace Zalvevex.Onboarding.GameplayTutorial
{
    public class InitEventChainSystem : IInitializeSystem
    {
        private Contexts _contexts;

        public InitEventChainSystem(Contexts contexts)
        {
            _contexts = contexts;
        }

        public void Initialize()
        {
            _contexts.meta.ReplaceGameplayTutorialEventChain(new EventChainQueue());
        }
    }
}
