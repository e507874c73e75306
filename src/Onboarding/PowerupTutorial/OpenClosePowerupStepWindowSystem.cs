/*
 * Shows the ui window for the current powerup tutorial step. On every step change during the
 * endless powerup tutorial, it opens each ui entity whose PowerupTutorialStepView step equals the
 * meta step and closes all the others. Each such entity must also carry a view whose instance
 * implements IPanelView.
 */
using System.Collections.Generic;
using Entitas;
using Zenject;

namespace Zalvevex.Onboarding.PowerupTutorial
{
    public class OpenClosePowerupStepWindowSystem : ReactiveSystem<MetaEntity>
    {
        [Inject]
        private readonly PowerupTutorialService _powerupTutorialService;

        private readonly Contexts _contexts;

        public OpenClosePowerupStepWindowSystem(Contexts contexts)
            : base(contexts.meta)
        {
            _contexts = contexts;
        }

        protected override void Execute(List<MetaEntity> entities)
        {
            if (!_powerupTutorialService.IsEndlessModeAndPowerupTutorial())
                return;

            UiEntity[] panelViews = _contexts.ui.GetEntities(UiMatcher.PowerupTutorialStepView);
            foreach (var panelView in panelViews)
            {
                // SingleEntity requires exactly one collected meta entity and throws otherwise.
                // Windows already closed still receive Close on every change.
                if (panelView.powerupTutorialStepView.step == entities.SingleEntity().powerupTutorialStep.step)
                    ((IPanelView) panelView.view.instance).Open();
                else
                    ((IPanelView) panelView.view.instance).Close();
            }
        }

        protected override bool Filter(MetaEntity entity)
        {
            return entity.hasPowerupTutorialStep;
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
