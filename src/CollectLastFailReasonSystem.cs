/*
 * When the meta RoundState component changes to Stopped, copies RoundManager.LastFailReason into
 * the unique CurrentFailReason component through the injected RoundInfoService. Any other round
 * state is ignored.
 */
using System.Collections.Generic;

using Entitas;
using Zalvevex.Stats;
using Zenject;

namespace Zalvevex {
    public class CollectLastFailReasonSystem : ReactiveSystem<MetaEntity> {
        private readonly Contexts _contexts;
        [Inject] private RoundInfoService _service;

        public CollectLastFailReasonSystem(Contexts contexts) : base(contexts.meta) {
            _contexts = contexts;
        }

        protected override ICollector<MetaEntity> GetTrigger(IContext<MetaEntity> context) {
            return context.CreateCollector(MetaMatcher.RoundState);
        }

        protected override bool Filter(MetaEntity entity) {
            return entity.hasRoundState;
        }

        protected override void Execute(List<MetaEntity> entities) {
            // Takes the state from the single collected entity. Filter has already dropped any
            // entity whose RoundState was removed before this ran.
            RoundState roundState = entities.SingleEntity().roundState.value;

            if (roundState == RoundState.Stopped) {
                _service.SetCurrentFailReason(RoundManager.LastFailReason);
            }
        }

    }

}
