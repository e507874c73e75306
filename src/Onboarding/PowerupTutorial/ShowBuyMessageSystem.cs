/*
 * Shows the buy prompt at the BuyMessage step of the endless powerup tutorial. The localized text
 * is filled with the tutorial cash amount, and the step advances once the talking head closes.
 */
using System.Collections.Generic;
using Entitas;
using Zalvevex.Common;
using Zenject;

namespace Zalvevex.Onboarding.PowerupTutorial
{
    public class ShowBuyMessageSystem : ReactiveSystem<MetaEntity>
    {
        [Inject]
        private readonly PowerupTutorialService _powerupTutorialService;

        private readonly Contexts _contexts;

        public ShowBuyMessageSystem(Contexts contexts) : base(contexts.meta)
        {
            _contexts = contexts;
        }

        protected override void Execute(List<MetaEntity> entities)
        {
            if (!_powerupTutorialService.IsEndlessModeAndPowerupTutorial())
                return;

            // The localized text is used as a format string, and placeholder {0} receives the cash
            // amount. An unmatched placeholder index makes string.Format throw.
            string text = string.Format(LocalizationManager.GetLocalizedText("powerup_tutorial_buy"),
                _powerupTutorialService.GetTutorialCashAmount());
            // Advancing in the completion callback holds the tutorial at BuyMessage until the
            // player dismisses the message.
            TalkingHeadManager.ShowFormatted(text, () => { _powerupTutorialService.AdvanceTutorialStep(); });
        }

        protected override bool Filter(MetaEntity entity)
        {
            return entity.powerupTutorialStep.step == PowerupTutorialStep.BuyMessage;
        }

        protected override ICollector<MetaEntity> GetTrigger(IContext<MetaEntity> context)
        {
            return context.CreateCollector
                (
                    MetaMatcher.PowerupTutorialStep
                );
        }
    }
}
