/*
 * Applies a pending game-state change request through GameStateService.SetState, then flags the
 * request entity for destruction. Requests that are already flagged are filtered out, so one
 * request is not applied twice.
 */
using System.Collections.Generic;
using Entitas;
using Zenject;

namespace Zalvevex
{
    public class HandleGameStateChangeRequest : ReactiveSystem<RequestsEntity>
    {
        private readonly Contexts _contexts;
        [Inject] private readonly GameStateService _gameStateService;

        public HandleGameStateChangeRequest(Contexts contexts) : base(contexts.requests)
        {
            _contexts = contexts;
        }

        protected override ICollector<RequestsEntity> GetTrigger(IContext<RequestsEntity> context)
        {
            return context.CreateCollector(RequestsMatcher.GameStateChangeRequest);
        }

        protected override bool Filter(RequestsEntity entity)
        {
            return entity.hasGameStateChangeRequest && !entity.flagDestroy;
        }

        protected override void Execute(System.Collections.Generic.List<RequestsEntity> entities)
        {
            // The request component is unique, so the batch holds the single request entity.
            RequestsEntity request = entities.SingleEntity();
            _gameStateService.SetState(request.gameStateChangeRequest.desiredState);
            request.flagDestroy = true;
        }
    }
}
