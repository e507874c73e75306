/*
 * Shows the opening message when the endless powerup tutorial reaches InitialMessage and advances
 * the step once the player dismisses it. CheckIfPlayerAlreadyEquipedPowerupSystem reacts to the
 * same step and may set Done instead.
 */
using System.Collections.Generic;
using Entitas;
using Zenject;

namespace Zalvevex.Onboarding.PowerupTutorial
{
    public class ShowInitialMessageSystem : ReactiveSystem<MetaEntity>
    {
        [Inject]
        private readonly PowerupTutorialService _powerupTutorialService;

        private readonly Contexts _contexts;

        public ShowInitialMessageSystem(Contexts contexts) : base(contexts.meta)
        {
            _contexts = contexts;
        }

        protected override void Execute(List<MetaEntity> entities)
        {
            if (!_powerupTutorialService.IsEndlessModeAndPowerupTutorial())
                return;

            // Nothing advances until the talking head reports it has closed.
            TalkingHeadManager.Show("powerup_tutorial_initial", () => { _powerupTutorialService.AdvanceTutorialStep(); });
        }

        protected override bool Filter(MetaEntity entity)
        {
            return entity.powerupTutorialStep.step == PowerupTutorialStep.InitialMessage;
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
