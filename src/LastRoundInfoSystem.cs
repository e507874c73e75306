/*
 * Feature with one reactive system. Whenever round state becomes Idle, it records whether a
 * NewTrickTutorial component is present in the unique WasLastRoundOnboarding flag.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;
using System.Collections.Generic;

namespace Zalvevex {
    public class LastRoundInfoSystem : InjectableFeature {
        public LastRoundInfoSystem(Contexts contexts, GameConfig config) : base("Last Round Info System System") {
            Add(new UpdateWasLastRoundOnboardingSystem(contexts));
        }
    }
}


namespace Zalvevex {
    public class UpdateWasLastRoundOnboardingSystem : ReactiveSystem<MetaEntity> {
        private Contexts _contexts;
        
        public UpdateWasLastRoundOnboardingSystem(Contexts contexts) : base(contexts.meta) {
            _contexts = contexts;
        }

        protected override ICollector<MetaEntity> GetTrigger(IContext<MetaEntity> context) {
            // A bare matcher defaults to an Added trigger; Filter then keeps only entities whose
            // round state is Idle.
            return context.CreateCollector(MetaMatcher.RoundState);
        }

        protected override bool Filter(MetaEntity entity) {
            return entity.hasRoundState && entity.roundState.value == Zalvevex.RoundState.Idle;
        }

        protected override void Execute(List<MetaEntity> entities) {
            // The flag is a snapshot taken at round end. Later tutorial changes do not update it
            // until the next Idle round state.
            _contexts.meta.flagWasLastRoundOnboarding = _contexts.meta.hasNewTrickTutorial;
        }
    }
}
