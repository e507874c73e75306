/*
 * Drops round-start and game-state-change requests while the meta context reports a poor network.
 * Requests are collected from the requests context and skipped entirely when the meta
 * flagBlockInterstitialAd flag is set. Game-state changes made while already in Endless always
 * pass.
 */
using System.Collections.Generic;
using Entitas;

namespace Zalvevex.PersistentNetwork
{
    public class BlockEndlessOnPoorNetworkSystem : ReactiveSystem<RequestsEntity>
    {
        private readonly Contexts _contexts;

        public BlockEndlessOnPoorNetworkSystem(Contexts contexts)
            : base(contexts.requests)
        {
            _contexts = contexts;
        }

        protected override ICollector<RequestsEntity> GetTrigger(IContext<RequestsEntity> context)
        {
            return context.CreateCollector(
                RequestsMatcher.AnyOf(
                    RequestsMatcher.GameStateChangeRequest,
                    RequestsMatcher.RoundStartRequest
                ));
        }

        protected override bool Filter(RequestsEntity entity)
        {
            // This is rechecked because a component may be removed between collection and
            // execution. The meta flag switches the whole check off.
            return (entity.isRoundStartRequest || entity.hasGameStateChangeRequest) &&
                   !_contexts.meta.flagBlockInterstitialAd;
        }

        protected override void Execute(List<RequestsEntity> entities)
        {
            // Every collected request in the batch is examined.
            foreach (RequestsEntity entity in entities)
            {
                // Requests made while the current state is Endless are let through, so this system
                // never blocks a change away from Endless.
                if (
                    entity.hasGameStateChangeRequest &&
                    _contexts.meta.gameState.current == GameState.Endless
                ) continue;

                if (_contexts.meta.hasPoorNetwork && _contexts.meta.poorNetwork.isPoor)
                {
                    // The request is marked with the destroy flag rather than destroyed here,
                    // leaving removal to whichever system handles that flag.
                    entity.flagDestroy = true;
                }
            }
        }
    }
}
