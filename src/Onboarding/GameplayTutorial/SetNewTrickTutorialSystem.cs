/*
 * Points the new-trick tutorial at the trick of the current gameplay tutorial step whenever a step
 * component is added. The step is read from OnboardingService rather than from the collected
 * entity, and Replace overwrites any earlier tutorial trick.
 */
using Entitas;
using Zenject;

namespace Zalvevex.Onboarding.GameplayTutorial
{
    public class SetNewTrickTutorialSystem : ReactiveSystem<MetaEntity>
    {
        [Inject]
        OnboardingService _onboardingService;

        Contexts _contexts;

        public SetNewTrickTutorialSystem( Contexts contexts ) : base( contexts.meta )
        {
            _contexts = contexts;
        }

        protected override ICollector<MetaEntity> GetTrigger( IContext<MetaEntity> context )
        {
            // A plain matcher collects on Added only, which is the Entitas default.
            return context.CreateCollector( MetaMatcher.GameplayTutorialStep );
        }

        protected override bool Filter( MetaEntity entity )
        {
            return entity.hasGameplayTutorialStep;
        }

        protected override void Execute( System.Collections.Generic.List<MetaEntity> entities )
        {
            var step = _onboardingService.GetCurrentGameplayTutorialStep();
            // Replace also creates the component when it is absent, so the first step needs no
            // prior setup.
            _contexts.meta.ReplaceNewTrickTutorial( step.trickId );
        }
    }
}
