/*
 * Advances onboarding past the stall-trick step when the new-trick tutorial component is removed
 * from the meta context. The injected OnboardingService moves the state forward only while it
 * equals StallTrickTutorial.
 */
using System.Collections.Generic;
using Entitas;
using Zenject;
using Zalvevex.Common;

namespace Zalvevex
{
    public class CompleteStallTrickTutorialSystem : ReactiveSystem<MetaEntity>
    {
        readonly Contexts _contexts;

        [Inject]
        readonly OnboardingService _onboardingUtil;

        public CompleteStallTrickTutorialSystem(Contexts contexts) : base(contexts.meta)
        {
            _contexts = contexts;
        }

        protected override ICollector<MetaEntity> GetTrigger(IContext<MetaEntity> context)
        {
            // Fires on removal, so the collected entity no longer has the component, and Filter
            // therefore accepts everything.
            return context.CreateCollector(MetaMatcher.NewTrickTutorial.Removed());
        }

        protected override bool Filter(MetaEntity entity)
        {
            return true;
        }

        protected override void Execute(List<MetaEntity> entities)
        {
            // In any other onboarding state the removal has no effect.
            if (_contexts.meta.hasOnboardingState && _contexts.meta.onboardingState.value == OnboardingState.StallTrickTutorial)
            {
                _onboardingUtil.AdvanceOnboardingState();
            }
        }
    }
}
