/*
 * Turns the unique round-start request on the requests context into a round reset. The round state
 * moves to Idle only when it is Finished or None. The request flag is cleared in every case, so
 * the next request triggers again.
 */
using System.Collections.Generic;
using Entitas;
using Entitas.CodeGeneration.Attributes;
using Zalvevex.Revive;

namespace Zalvevex.Round
{

    public class HandleRoundStartRequestSystem : ReactiveSystem<RequestsEntity>
    {
        private readonly Contexts _contexts;

        public HandleRoundStartRequestSystem(Contexts contexts) : base(contexts.requests)
        {
            _contexts = contexts;
        }

        protected override ICollector<RequestsEntity> GetTrigger(IContext<RequestsEntity> context)
        {
            return context.CreateCollector(RequestsMatcher.RoundStartRequest);
        }

        protected override bool Filter(RequestsEntity entity)
        {
            return entity.isRoundStartRequest && !entity.flagDestroy;
        }

        protected override void Execute(List<RequestsEntity> entities)
        {
            
            // Any other state, such as Running or Stopped, leaves the round untouched and the
            // request is dropped.
            if (_contexts.meta.roundState.value == RoundState.Finished || _contexts.meta.roundState.value == RoundState.None)
            {
                _contexts.meta.ReplaceRoundState(RoundState.Idle);
            }

            _contexts.requests.isRoundStartRequest = false;
        }
    }

}
