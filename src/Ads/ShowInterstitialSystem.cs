/*
 * Reacts to round-start and game-state-change requests by scheduling an interstitial ad when the
 * ad flow allows it, unless the meta flagBlockInterstitialAd is set. A state change counts only
 * when the game is in Endless. When an ad is scheduled, the request is marked with flagDestroy and
 * meta AdDisplaying records what to do when the ad closes.
 */
using System.Collections.Generic;
using Entitas;
using Zalvevex.Common;
using Zenject;

namespace Zalvevex.Ads
{
    public class ShowInterstitialSystem : ReactiveSystem<RequestsEntity>
    {
        private readonly Contexts _contexts;

        [Inject]
        private readonly AdFlowController _adFlowController;

        public ShowInterstitialSystem(Contexts contexts) : base(contexts.requests)
        {
            _contexts = contexts;
        }

        protected override ICollector<RequestsEntity> GetTrigger(IContext<RequestsEntity> context)
        {
            return context.CreateCollector(RequestsMatcher.AnyOf(RequestsMatcher.GameStateChangeRequest,
                RequestsMatcher.RoundStartRequest));
        }

        protected override bool Filter(RequestsEntity entity)
        {
            return (entity.isRoundStartRequest || entity.hasGameStateChangeRequest) &&
                   !_contexts.meta.flagBlockInterstitialAd;
        }

        protected override void Execute(List<RequestsEntity> entities)
        {
            // Only the first request in the batch decides; any others collected in the same pass
            // are left untouched.
            var e = entities[0];

            if (e.hasGameStateChangeRequest && _contexts.meta.gameState.current != GameState.Endless)
            {
                // dont show interstitial on game state other than endless
                return;
            }

            if (_adFlowController.ShouldDisplayInterstitial())
            {
                // The ad is triggered 0.3 seconds later through Timer, while the request flag and
                // the close action are set right away.
                Timer.InvokeDelayed(0.3f, _adFlowController.TriggerInterstitial, false);
                e.flagDestroy = true;
                _contexts.meta.ReplaceAdDisplaying(GetAction(e));
            }
        }

        protected AdCloseAction GetAction(RequestsEntity e)
        {
            // A round-start request maps to StartRound; any other request, which here means a
            // game-state change, maps to MainMenu.
            return e.isRoundStartRequest ? AdCloseAction.StartRound : AdCloseAction.MainMenu;
        }
    }
}
