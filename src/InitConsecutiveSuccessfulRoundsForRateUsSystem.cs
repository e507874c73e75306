/*
 * Sets the consecutive successful round count to zero at start, so it exists before any
 * round-state system reads it.
 */
using Entitas;
namespace Zalvevex {
    public class InitConsecutiveSuccessfulRoundsForRateUsSystem : IInitializeSystem {
        private Contexts _contexts;

        public InitConsecutiveSuccessfulRoundsForRateUsSystem(Contexts contexts) {
            _contexts = contexts;
        }

        public void Initialize() {
            _contexts.meta.ReplaceConsecutiveSuccessfulRoundsForRateUs(0);
        }
    }
}
